/*
 * Keeps the ad settings and the player's progress record. The record is loaded from PlayerPrefs
 * ("PlayerProgress", as JSON) and written back by SaveData. A rewarded video remembers its reward
 * until the video reports success.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AdsManager : MonoBehaviour
{
	[Serializable]
	public class PlayerProgress
	{
		/// <summary>
		/// These defaults apply only when nothing is saved: ten task slots and a single zone flag.
		/// </summary>
		public int[] Tasks = new int[10];
		public int HelpCount, MissionsCount, FightClubUnlock;
		public bool[] isZoneUnlockedAlready = new bool[1];
		public string PlayerName = "";
	}

	[Serializable]
	public class ProductId
	{
		public string id;
	}

	[Serializable]
	public class MoreGame
	{
		public Texture moreGamesImage;
		public string packageName;
	}

	const string ProgressKey = "PlayerProgress";
	public static AdsManager Instance;
	public static PlayerProgress _PlayerprogressRef;
	public string IronSourceId;
	public float nextSceneLoadingDelay = 1f, levelCompleteAdDelay = 1f;
	public ProductId[] productIds;
	public MoreGame[] moreGames;
	RewardType pendingReward = RewardType.None;

	void Awake ()
	{
		Instance = this;
		string saved = PlayerPrefs.GetString (ProgressKey, "");
		// With no saved string the record starts fresh; otherwise JsonUtility fills it from the
		// stored JSON. SaveData writes this same static record, so it relies on Awake having set
		// it.
		_PlayerprogressRef = saved == "" ? new PlayerProgress () : JsonUtility.FromJson<PlayerProgress> (saved);
	}

	public static void SaveData ()
	{
		PlayerPrefs.SetString (ProgressKey, JsonUtility.ToJson (_PlayerprogressRef));
	}

	public void ShowRewardedVideo (RewardType type)
	{
		// The reward is held until VideoRewardSuccess logs it and resets it to None. A second
		// request before then overwrites it.
		pendingReward = type;
		IronSource.Agent.showRewardedVideo ();
	}

	public void VideoRewardSuccess ()
	{
		Debug.Log ("Video reward granted: " + pendingReward);
		pendingReward = RewardType.None;
	}

	public void SetStatusWithDelay (ReachedPage page, float delay, int level)
	{
		StartCoroutine (StatusAfterDelay (page, delay, level));
	}

	/// <summary>
	/// Waits delay seconds, then tracks the page and level and shows an interstitial.
	/// </summary>
	IEnumerator StatusAfterDelay (ReachedPage page, float delay, int level)
	{
		yield return new WaitForSeconds (delay);
		CrashlyticsHandler.TrackEvent (page, level);
		IronSourceHandler.Instance.ShowIntersitial ();
	}

	/// <summary>
	/// This returns an iterator, so a caller has to start it as a coroutine. It loads the scene at
	/// the next build index.
	/// </summary>
	public IEnumerator LoadNextLevel (float delay)
	{
		yield return new WaitForSeconds (delay);
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex + 1);
	}
}
