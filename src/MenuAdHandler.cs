/*
 * Shows a menu ad picture on a UI Image at full or reduced size. When the ad is closed or tapped,
 * it hides the ad and asks AdsManager to load the next level after nextSceneLoadingDelay. Instance
 * falls back to FindObjectOfType when Awake has not stored the instance yet.
 */
#region Namespaces

using UnityEngine.UI;
using UnityEngine;

#endregion

public class MenuAdHandler : MonoBehaviour
{
    #region Private Variables

    static MenuAdHandler _instance;

    #endregion

    #region Developer Variables

    [Header("Menu Ad Components")]
    public Image menuAdBg;

    #endregion

    #region Properties

    public static MenuAdHandler Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<MenuAdHandler>();
            }
            return _instance;
        }
    }

    #endregion

    #region Callback Functions

    void Awake()
    {
        _instance = this;

        //The object is disabled by default to make sure it doesn't show when the Scene is first loaded.
        Disable();
    }

    #endregion

    #region Public Helper Functions

    public void Enable(Texture2D tex, bool isFullScreen)
    {
        if (!isFullScreen)
        {
            // A reduced ad is scaled to 0.7 on each axis.
            transform.localScale = Vector3.one * 0.7f;
        }
        else
        {
            transform.localScale = Vector3.one;
        }
        // The sprite covers the whole texture and has its pivot at the bottom-left corner. A new
        // sprite is created on each call.
        menuAdBg.sprite = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), Vector2.zero);
        gameObject.SetActive(true);
    }

    public void Disable()
    {
        gameObject.SetActive(false);
    }

    public void Close()
    {
        Disable();
        // The coroutine runs on AdsManager because this object was just deactivated, and an
        // inactive object cannot start a coroutine.
        AdsManager.Instance.StartCoroutine(AdsManager.Instance.LoadNextLevel(AdsManager.Instance.nextSceneLoadingDelay));
    }

    public void ClickOnAd()
    {
        // Tapping the ad does exactly what closing it does.
        Close();
    }

    #endregion
}
