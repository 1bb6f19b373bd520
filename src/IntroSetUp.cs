/*
 * Runs the intro scene. Start shows only the assets for the hero named in AfterRamp.SuperHeroName
 * and keeps the skip button dimmed and disabled until SkipOn runs ten seconds later. It also fills
 * the unlock-all label from a preference keyed by product id 15. Skipping shows the loading panel
 * and loads the city scene, and the unlock button starts the purchase of product 15.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class IntroSetUp : MonoBehaviour {

    public GameObject[] SpiderLadyAsserts;
    public GameObject[] BlueJaintAsserts;
    public GameObject[] RockManAsserts;
    public GameObject Loading;
    public GameObject SkipButton;
    /// <summary>
    /// Set in Start so that other scripts can reach the running intro.
    /// </summary>
    public static IntroSetUp instance;
   
    public Text UnlockAllTxt;
    Color colo = new Color(255, 255, 255);
    Color colo2 = new Color(255, 255, 255);
	// Use this for initialization
	void Start () {
        instance = this;
        Loading.SetActive(false);
        SkipButton.GetComponent<Button>().interactable = false; ;
        // Only the alpha changes, which makes the skip label translucent while the button is
        // locked.
        colo.a = 0.4f;
        SkipButton.transform.GetChild(0).GetComponent<Text>().color = colo;
        SelectSuperHero();
        Invoke("SkipOn", 10);
        // Falls back to BUY when no string has been saved under that product id.
        UnlockAllTxt.text= PlayerPrefs.GetString(AdsManager.Instance.productIds[15].id, "BUY");
        Audio.instance.HeavyBreathAudioSo.clip = null;
	}	
    public void SkipOn() {
         SkipButton.GetComponent<Button>().interactable = true;
        colo2.a = 1;
        SkipButton.transform.GetChild(0).GetComponent<Text>().color = colo2;
    }
    public void OnSkipClick()
    {
        CrashlyticsHandler.TrackCustomEvent("OnSkipClickInSuperheroZone");
       
           Loading.SetActive(true);
           SceneManager.LoadScene("City _PlayerCust");
    }
    public void OnUnlockAllSuperHeros() {
        CrashlyticsHandler.TrackCustomEvent("UnlockAllSuperHeroClick");
        Purchaser.Instance.BuyProductID(15);
    }
    void SelectSuperHero()
    {
        // A name that matches no case enables no assets.
        switch (AfterRamp.SuperHeroName)
        {
            case "SpiderLady":
                for (int i = 0; i < SpiderLadyAsserts.Length; i++)
                {
                    SpiderLadyAsserts[i].SetActive(true);
                }
                break;
            case "BlueJaint":
                for (int i = 0; i < BlueJaintAsserts.Length; i++)
                {
                    BlueJaintAsserts[i].SetActive(true);
                }
                break;
            case "RockMan":
                for (int i = 0; i < RockManAsserts.Length; i++)
                {
                    RockManAsserts[i].SetActive(true);
                }
                break;
        }
    }
}
