/*
 * Configures the Kochava tracker when the component starts and offers static helpers that send
 * purchase events and page-reached events to it. Init sets the app GUID and the log level before
 * calling Initialize.
 */
#region Namespaces

using System.Collections.Generic;
using UnityEngine;

#endregion

public class KochavaHandler : MonoBehaviour
{
    #region Private Variables

    private static Dictionary<string, object> customAttributes = new Dictionary<string, object>();

    #endregion

    #region Callback functions

    private void Start()
    {
        Init();
    }

    #endregion

    #region Helper functions

    private void Init()
    {
        // Initiallize KochavaTracker with Kochava app_GUID
        Kochava.Tracker.Config.SetAppGuid("YOUR_KOCHAVA_APP_GUID");

        // Both settings are applied before Initialize, so they are in place when the tracker
        // starts.
        Kochava.Tracker.Config.SetLogLevel(Kochava.DebugLogLevel.none);

        Kochava.Tracker.Initialize();
    }

    #endregion

    #region Public Helper Functions

    /// <summary>
    /// The price is sent as the localized price string, while CrashlyticsHandler sends the numeric
    /// localizedPrice. Product IDs that are not known send nothing.
    /// </summary>
    public static void KochavaPurchaseEvent(string productId)
    {
        if (Purchaser.Instance.productsDict.ContainsKey(productId))
        {
            Kochava.Event eventToSend = new Kochava.Event(Kochava.EventType.Purchase);
            eventToSend.price = Purchaser.Instance.productsDict[productId].metadata.localizedPriceString;
            eventToSend.currency   = Purchaser.Instance.productsDict[productId].metadata.isoCurrencyCode;
            eventToSend.name       = Purchaser.Instance.productsDict[productId].metadata.localizedTitle;
            Kochava.Tracker.SendEvent(eventToSend);
                    }
    }

    public static void CustomPageEvents(string reachedPage)
    {
        // Every page event carries the same fixed value, "success".
        Kochava.Tracker.SendEvent(reachedPage, "success");
    }
    #endregion
}
