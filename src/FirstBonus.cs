/*
 * Shows the one-time first-play cash bonus. Awake creates the "FirstBonus" flag as 0 if it does
 * not exist, and claiming adds 1000 cash and sets the flag to 1. While the pop-up is open, the
 * language pop-up is hidden. When it closes, the language pop-up returns, and the player details
 * panel opens if no player name has been saved.
 */
using UnityEngine;

public class FirstBonus : MonoBehaviour {
	public GameObject[] anims;
	// Use this for initialization
	void Awake () {
		if (!PlayerPrefs.HasKey("FirstBonus")) {
			PlayerPrefs.SetInt ("FirstBonus", 0);
		}
	}
	void Start () {
		float time = 0f;
		// Elements scale in one after another, 0.15 s apart.
		for (int i = 0; i < anims.Length; i++) {
			iTween.ScaleFrom (anims [i], iTween.Hash ("scale", Vector3.zero, "time", 0.5f, "delay", time, "easeType", iTween.EaseType.easeOutBack));
			time += 0.15f;
		}
	}

	void OnEnable() {
		MenuHandler.instance.LanguagePopUp.SetActive(false);
	}

	void OnDisable() {
		// This runs on every deactivation, including the one at the end of OnCliaimClick.
		MenuHandler.instance.LanguagePopUp.SetActive(true);
		if (string.IsNullOrEmpty(AdsManager._PlayerprogressRef.PlayerName))
		{
			PlayerDetailsPanel.Instance.Open();
		}
	}
	
	public void OnCliaimClick () {
		if (Audio.instance) {
			Audio.instance.OnButtonClick (Audio.instance.ButtonClip);
		}
		CostsManager.AddCash (1000);
		CaltaVoLibHandler.Instance.ShowToast ("1000 Cash Added Successfully");
		PlayGameServicesHandler.Instance.UnlockAchievement (0);
		// The menu's cash display is refreshed so the added 1000 shows at once.
		MenuHandler.instance.MenuHandlerCashUpdate ();
		PlayerPrefs.SetInt ("FirstBonus", 1);
		gameObject.SetActive (false);
	}
}
