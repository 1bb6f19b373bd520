/*
 * Small scene handlers the scripts call through a shared instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapMarker : MonoBehaviour
{
	public bool isActive = true;
}

public class VehicleInst : MonoBehaviour
{
	public static bool IsPlayerInsideTheFightClub;
}

public class MapCanvasController : MonoBehaviour
{
	public static MapCanvasController Instance;
	public GameObject MapCanvas;

	void Awake ()
	{
		// Each Awake overwrites Instance, so the last controller to wake is the one others reach.
		// Nothing clears it when the object is destroyed.
		Instance = this;
	}

	public void MoveOutScene_Cond_MapCanvas ()
	{
		MapCanvas.SetActive (false);
	}

	public void MoveIntoScene_Cond_MapCanvas ()
	{
		MapCanvas.SetActive (true);
	}
}

public class CamChange : MonoBehaviour
{
	public static GameObject G, Go;
	public GameObject FirstCamera, SecondCamera;

	void Awake ()
	{
		// G and Go hold the two cameras once Awake has run. Before that, or with no CamChange in
		// the scene, they are null.
		G = FirstCamera;
		Go = SecondCamera;
	}
}

public class PlayerMove : MonoBehaviour
{
	public static PlayerMove instance;

	void Awake ()
	{
		instance = this;
	}

	public void StopAllPhysicsCal ()
	{
		// Only linear velocity is zeroed; angular velocity is left as it is.
		Rigidbody body = GetComponent<Rigidbody> ();
		body.velocity = Vector3.zero;
	}
}

public class MenuHandler : MonoBehaviour
{
	public static MenuHandler instance;
	public GameObject LanguagePopUp;
	public Text CashText;

	void Awake ()
	{
		instance = this;
	}

	public void MenuHandlerCashUpdate ()
	{
		// This shows the balance stored through CostsManager, so it must be called again after
		// each AddCash or DeductCash to stay current.
		CashText.text = CostsManager.GetAvaliableCash ().ToString ();
	}
}

public class PlayerDetailsPanel : MonoBehaviour
{
	public static PlayerDetailsPanel Instance;
	public GameObject Panel;

	void Awake ()
	{
		Instance = this;
	}

	public void Open ()
	{
		Panel.SetActive (true);
	}
}

public class CaltaVoLibHandler : MonoBehaviour
{
	public static CaltaVoLibHandler Instance;

	void Awake ()
	{
		Instance = this;
	}

	public void ShowToast (string message)
	{
		// The message only goes to the log; nothing is shown on screen.
		Debug.Log ("Toast: " + message);
	}
}

public class PlayGameServicesHandler : MonoBehaviour
{
	public static PlayGameServicesHandler Instance;
	public string[] AchievementIds;

	void Awake ()
	{
		Instance = this;
	}

	public void UnlockAchievement (int index)
	{
		// index must be within AchievementIds. Progress 100.0 reports the achievement as fully
		// unlocked, and the success flag is only logged.
		GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress (AchievementIds [index], 100.0, success => Debug.Log ("Achievement " + AchievementIds [index] + " reported: " + success));
	}
}

public class AiTargetChange : MonoBehaviour
{
	public float MaxHealth = 100f, Health = 100f, Damage;

	public void ResetAllHealthAndDamage ()
	{
		// Health goes back to MaxHealth, not to its starting 100.
		Health = MaxHealth;
		Damage = 0f;
	}
}

public class UnityVideoHandler : MonoBehaviour
{
	public static UnityVideoHandler Instance;

	void Awake ()
	{
		Instance = this;
	}

	public void ShowSkippableAd ()
	{
		UnityEngine.Advertisements.Advertisement.Show ("video");
	}
}

public class AchievementHandler : MonoBehaviour
{
	public static AchievementHandler Instance;

	void Awake ()
	{
		Instance = this;
	}

	public void HitAnimals ()
	{
		// Each call counts one hit: with no key yet the read gives 0, so the first hit stores 1.
		PlayerPrefs.SetInt ("AnimalHits", PlayerPrefs.GetInt ("AnimalHits", 0) + 1);
	}
}
