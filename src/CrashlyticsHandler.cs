/*
 * Sends game progress and purchase events to Fabric Answers and Unity Analytics, and sends page
 * events to Kochava as well through KochavaHandler. TrackEvent builds an event name from the
 * reached page and level number, and only the Menu case attaches attributes. TrackPurchaseEvent
 * reads the price and currency from Purchaser.Instance.productsDict.
 */
#region Namespaces

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

#endregion

public class CrashlyticsHandler : MonoBehaviour
{
    #region Private Variables

    /// <summary>
    /// Shared by every TrackEvent call, so it is cleared at the start of each call.
    /// </summary>
    private static Dictionary<string, object> customAttributes = new Dictionary<string, object>();

    #endregion

    #region Public Heleper Functions

    public static void TrackEvent(ReachedPage page, int levelNum)
    {
        // Without this, a second Menu call would fail, because Dictionary.Add throws when
        // "reached" is already present.
        customAttributes.Clear();

        // A page value that matches none of these cases sends nothing. For example, LevelComplete
        // with levelNum 3 sends "Level_3_Complete" to all three services.
        switch (page)
        {
            case ReachedPage.Menu:
                customAttributes.Add("reached", true);
                Fabric.Answers.Answers.LogCustom(page.ToString(), customAttributes);
                Analytics.CustomEvent(page.ToString(), customAttributes);
                
                // Kochava
                KochavaHandler.CustomPageEvents(page.ToString());
                break;

            case ReachedPage.InGame:
                Fabric.Answers.Answers.LogCustom("Level_" + levelNum + "InGame");
                Analytics.CustomEvent("Level_" + levelNum + "InGame");

                // Kochava
                KochavaHandler.CustomPageEvents("Level_" + levelNum + "_InGame");
                break;

            case ReachedPage.LevelComplete:
                Fabric.Answers.Answers.LogCustom("Level_" + levelNum + "_Complete");
                Analytics.CustomEvent("Level_" + levelNum + "_Complete");

                // Kochava
                KochavaHandler.CustomPageEvents("Level_" + levelNum + "_Complete");
                break;

            case ReachedPage.LevelFail:
                Fabric.Answers.Answers.LogCustom("Level_" + levelNum + "_Fail");
                Analytics.CustomEvent("Level_" + levelNum + "_Fail");

                // Kochava
                KochavaHandler.CustomPageEvents("Level_" + levelNum + "_Fail");
                break;
        }
    }

    public static void TrackPurchaseEvent(string productId)
    {
        // A product ID that is not in the dictionary is skipped silently, with no event logged.
        if (Purchaser.Instance.productsDict.ContainsKey(productId))
        {
            Fabric.Answers.Answers.LogPurchase(
            Purchaser.Instance.productsDict[productId].metadata.localizedPrice,
            Purchaser.Instance.productsDict[productId].metadata.isoCurrencyCode,
            true, null, null, productId);
        }
    }

    /// <summary>
    /// The parameter hides the static field, so the calls below use only the caller's dictionary.
    /// </summary>
    public static void TrackCustomEvent(string eventName, Dictionary<string, object> customAttributes = null)
    {
        // A null dictionary selects the overloads that take no attributes.
        if (customAttributes != null)
        {
            Fabric.Answers.Answers.LogCustom(eventName, customAttributes);
            Analytics.CustomEvent(eventName, customAttributes);
        }
        else
        {
            Fabric.Answers.Answers.LogCustom(eventName);
            Analytics.CustomEvent(eventName);
        }
    }

    #endregion
}
