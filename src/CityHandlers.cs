/*
 * City scene handlers: sounds, the pop-up switchboard, the player state and the zone time lock.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class Audio : MonoBehaviour
{
	public static Audio instance;
	public AudioSource ButtonClick, HeavyBreathAudioSo, VehicleSound;
	public AudioClip ButtonClip, CameraPosChangeClip, CompClip, KunkleBreakClip, RexClip, SpinoClip, YawnClip;

	void Awake ()
	{
		instance = this;
	}

	public void OnButtonClick (AudioClip clip)
	{
		// Swaps the clip before playing, so a new click cuts off the previous sound.
		ButtonClick.clip = clip;
		ButtonClick.Play ();
	}
}

public class UIHandler : MonoBehaviour
{
	public static UIHandler instance;
	public GameObject TaskComplete, DrugDelarPopUp, FightClubLevels, FightClubEntrancePopUp;

	void Awake ()
	{
		instance = this;
	}

	public void CallTaskComplete ()
	{
		TaskComplete.SetActive (true);
	}

	public void CallDrugDelarPopUp ()
	{
		DrugDelarPopUp.SetActive (true);
	}

	public void CallFightClubLevels ()
	{
		FightClubLevels.SetActive (true);
	}

	public void CallFightClubEntrancePopUp ()
	{
		FightClubEntrancePopUp.SetActive (true);
	}
}

public class AfterRamp : MonoBehaviour
{
	public static AfterRamp instance;
	/// <summary>
	/// These statics are set while the scenes are built, before any AfterRamp instance exists.
	/// </summary>
	public static GameObject CurrentPlayer;
	public static string SuperHeroName;
	public GameObject DrugDealer, DummyCars, RepairCarHelp, SpecialButton;
	public Text TotalCashText;

	void Awake ()
	{
		instance = this;
	}

	public void UpdateTotalCash ()
	{
		TotalCashText.text = CostsManager.GetAvaliableCash ().ToString ();
	}

	void DrugDelarOff ()
	{
		DrugDealer.SetActive (false);
	}
}

namespace LockSystem
{
	public class ZoneLockHandler : MonoBehaviour
	{
		public static ZoneLockHandler Instance;

		void Awake ()
		{
			Instance = this;
		}

		TimeSpan TimeLeft (ZoneType zone)
		{
			// With no stored entry for the zone, the time left is zero, so the zone counts as
			// unlocked.
			string stored = PlayerPrefs.GetString ("ZoneUnlockTime_" + zone, "");
			if (stored == "")
				return TimeSpan.Zero;
			// The stored time is parsed with the invariant culture. The difference to now turns
			// negative once that time has passed.
			return DateTime.Parse (stored, CultureInfo.InvariantCulture) - DateTime.Now;
		}

		public bool IsZoneUnlocked (ZoneType zone)
		{
			return TimeLeft (zone) <= TimeSpan.Zero;
		}

		public void RemainingTimeToUnlock (ZoneType zone)
		{
			TimeSpan left = TimeLeft (zone);
			// Clamping keeps the timer from showing negative values. One day, 2 h 3 m 4 s left
			// gives TotalHours 26, shown as "26:03:04".
			if (left < TimeSpan.Zero)
				left = TimeSpan.Zero;
			// Needs FightClubLevelsPopUpHandler.Instance to be set before this is called.
			FightClubLevelsPopUpHandler.Instance._Time = string.Format ("{0:00}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds);
		}
	}
}
