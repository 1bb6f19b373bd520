// The intro and menu scenes, the ad, analytics and store services, and the small helpers.
using System;
using System.Linq;
using ExitGames.Client.GUI;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class IntroMenuTests
{
	/// <summary>
	/// Counts non-overlapping occurrences, because splitting yields one more piece than there are
	/// separators: splitting "a,b,a" on "a" gives three pieces, which counts as 2, and empty text
	/// gives a single piece, which counts as 0.
	/// </summary>
	static int Count (string text, string part) => text.Split (part).Length - 1;

	/// <summary>
	/// Collects what the action prints, for calls made outside scene commands; the finally block
	/// puts the old writer back even when the action throws, so a failing call cannot leave later
	/// tests writing into this buffer.
	/// </summary>
	static string Capture (Action action)
	{
		System.IO.StringWriter output = new System.IO.StringWriter ();
		System.IO.TextWriter old = Console.Out;
		Console.SetOut (output);
		try {
			action ();
		} finally {
			Console.SetOut (old);
		}
		return output.ToString ();
	}

	[Theory]
	[InlineData ("SpiderLady")]
	[InlineData ("BlueJaint")]
	[InlineData ("RockMan")]
	[InlineData ("Nobody")]
	public void IntroShowsOnlyTheChosenHerosAssets (string hero)
	{
		// RunWith sets HERO only for this run, then clears it; after the intro loads, all three
		// hero objects are shown so that each one's active state is printed.
		string shown = Play.RunWith ("HERO=" + hero, "intro", "show SpiderLady", "show BlueJaintBackdrop", "show RockMan");
		// Exactly the chosen hero's object must report active. BlueJaint's object carries a
		// Backdrop suffix, and the "Nobody" case expects none of them active.
		foreach (string h in new[] { "SpiderLady", "BlueJaint", "RockMan" })
			Assert.Equal (h == hero, shown.Contains (h + (h == "BlueJaint" ? "Backdrop" : "") + ": active"));
	}

	[Fact]
	public void SkipIsEnabledAfterTenSeconds ()
	{
		// Later Run calls pass a null scene, so they keep the loaded scene and its clock instead
		// of reloading. At 9.9 s the button is still disabled with text alpha 0.4, and one more
		// 0.1 s reaches the 10 s mark.
		Play.Run ("intro", "wait 9.9");
		Button skip = Host.Find ("SkipButton").GetComponent<Button> ();
		Assert.False (skip.interactable);
		Assert.Equal (0.4f, Host.Find ("SkipText").GetComponent<Text> ().color.a);
		Play.Run (null, "wait 0.1");
		Assert.True (skip.interactable);
		Assert.Equal (1f, Host.Find ("SkipText").GetComponent<Text> ().color.a);
	}

	[Fact]
	public void SkipShowsLoadingAndLoadsTheCity ()
	{
		// The first tap comes before 10 s and is refused, leaving Loading inactive. The second
		// tap, after the wait, sends both analytics events and loads the city.
		string output = Play.Run ("intro", "tap SkipButton OnSkipClick", "show Loading", "wait 10", "tap SkipButton OnSkipClick", "show Loading");
		Assert.Contains ("SkipButton cannot be tapped now" + Environment.NewLine + "Loading: inactive", output);
		Assert.Contains ("[answers] OnSkipClickInSuperheroZone", output);
		Assert.Contains ("[UnityAnalytics] OnSkipClickInSuperheroZone", output);
		Assert.Contains ("[scene] loads City _PlayerCust", output);
		// EndsWith checks that the final show is the last thing printed, with Loading placed at
		// the origin.
		Assert.EndsWith ("Loading: active, position (0.00, 0.00, 0.00)" + Environment.NewLine, output);
	}

	[Fact]
	public void UnlockAllShowsThePriceAndIsAnsweredUnpaid ()
	{
		// The default store does not pay, so only the click event and the declined-payment path
		// may appear, with no success line.
		string output = Play.Run ("intro", "show UnlockAllText", "tap IntroSetUp OnUnlockAllSuperHeros");
		Assert.Contains ("text \"$0.99\"", output);
		Assert.Contains ("[answers] UnlockAllSuperHeroClick", output);
		Assert.Contains ("[store] purchase of unlock_all_heroes not paid", output);
		Assert.Contains ("Purchase failed: unlock_all_heroes PaymentDeclined", output);
		Assert.DoesNotContain ("purchase unlock_all_heroes", output);
	}

	/// <summary>A store that pays: only this test hands it to the purchaser.</summary>
	class PaidStore : IStoreController
	{
		/// <summary>
		/// The initializer reads Purchaser.Instance when a PaidStore is created, so the intro scene
		/// must already be loaded.
		/// </summary>
		public ProductCollection products { get; } = new ProductCollection (Purchaser.Instance.productsDict.Values.ToArray ());
		/// <summary>
		/// Completes the purchase at once by calling ProcessPurchase synchronously, so its report
		/// is printed within the same tap.
		/// </summary>
		public void InitiatePurchase (Product product) => Purchaser.Instance.ProcessPurchase (new PurchaseEventArgs (product));
	}

	[Fact]
	public void PaidPurchaseReportsToAnswersAndKochava ()
	{
		Play.Run ("intro");
		// Hands the paying store to the purchaser after the intro has created it; the next tap
		// then goes through this store.
		Purchaser.Instance.OnInitialized (new PaidStore (), null);
		string output = Play.Run (null, "tap IntroSetUp OnUnlockAllSuperHeros");
		Assert.Contains ("[answers] purchase unlock_all_heroes 0.99 USD success=True", output);
		Assert.Contains ("[kochava] Purchase unlock_all_heroes $0.99 USD", output);
	}

	[Fact]
	public void UnknownProductIsNotAvailable ()
	{
		Play.Run ("intro");
		// The test relies on the unlock-all button reading entry 15 of productIds. Renaming that
		// entry makes the lookup fail before anything reaches the store.
		AdsManager.Instance.productIds [15].id = "retired_pack";
		string output = Play.Run (null, "tap IntroSetUp OnUnlockAllSuperHeros");
		Assert.Contains ("Product not available: retired_pack", output);
		Assert.DoesNotContain ("[store] purchase", output);
	}

	[Fact]
	public void DialogueLinePlaysTheChosenClip ()
	{
		// The argument 2 selects RockManLine as the clip.
		Assert.Contains ("[audio] IntroAudio plays RockManLine", Play.Run ("intro", "tap IntroAudio SuperHeroDialogue 2"));
	}

	[Fact]
	public void FirstBonusAddsCashOnceAndClosesThePopUp ()
	{
		// LanguagePopUp is shown once before the claim (inactive) and once after it (active).
		// CashText and the pref then show that the 1000 was added a single time.
		string output = Play.Run ("menu", "show LanguagePopUp", "tap FirstBonus OnCliaimClick", "show CashText", "show FirstBonus", "show LanguagePopUp", "show PlayerDetails");
		Assert.Contains ("LanguagePopUp: inactive", output);
		Assert.Contains ("Toast: 1000 Cash Added Successfully", output);
		Assert.Contains ("text \"1000\"", output);
		Assert.Contains ("FirstBonus: inactive", output);
		Assert.Contains ("LanguagePopUp: active", output);
		Assert.Contains ("PlayerDetails: active", output);
		Assert.Equal (1000, CostsManager.GetAvaliableCash ());
		Assert.Equal (1, PlayerPrefs.GetInt ("FirstBonus"));
	}

	[Fact]
	public void MenuAdShowsAndCloseLoadsTheNextLevel ()
	{
		Play.Run ("menu");
		MenuAdHandler.Instance.Enable (new Texture2D (4, 2), false);
		// 0.9 s after Close no scene has loaded yet; the extra 0.1 s wait below crosses the delay
		// and loads the next build index.
		string output = Play.Run (null, "show MenuAd", "tap MenuAd Close", "show MenuAd", "wait 0.9");
		Assert.Contains ("MenuAd: active", output);
		Assert.Equal (Vector3.one * 0.7f, Host.Find ("MenuAd").transform.localScale);
		Assert.Contains ("MenuAd: inactive", output);
		Assert.DoesNotContain ("[scene]", output);
		Assert.Contains ("[scene] loads build index", Play.Run (null, "wait 0.1"));
	}

	[Fact]
	public void IronSourceAndKochavaStartWithTheScene ()
	{
		string output = Play.Run ("menu");
		Assert.Contains ("[ironSource] init IRONSOURCE_APP_KEY (rewardedvideo, interstitial)", output);
		Assert.Contains ("[kochava] initialised YOUR_KOCHAVA_APP_GUID log none", output);
	}

	[Fact]
	public void RewardedVideoReportsOnceOnTheEventAndNotAgainOnResume ()
	{
		string output = Play.Run ("menu", "tap AdsManager ShowRewardedVideo 0");
		int rewarded = output.IndexOf ("RewardedVideoAdRewardedEvent");
		// The None reward is granted exactly once, and it must fall between the Rewarded and
		// Closed events; if Closed came first, Substring would throw on a negative length.
		Assert.Equal (1, Count (output, "Video reward granted: None"));
		Assert.Contains ("Video reward granted", output.Substring (rewarded, output.IndexOf ("RewardedVideoAdClosedEvent") - rewarded));
		Assert.Equal (0, CostsManager.GetAvaliableCash ());
		// Sending a resume to every object afterwards must print nothing, so no second grant
		// happens on resume.
		Assert.Equal ("", Capture (() => EngineHost.SendToAll ("OnApplicationPause", false)));
	}

	[Theory]
	[InlineData ("[unity ads] shows video", "tap IronSourceHandler ShowIntersitial")]
	[InlineData ("[ironSource] interstitial shown", "tap IronSourceHandler LoadInterstitial", "wait 1", "tap IronSourceHandler ShowIntersitial")]
	[InlineData ("Video reward granted: None", "tap IronSourceHandler ShowInterstitial2")]
	public void InterstitialFallsBackWhenNoneIsReady (string shown, params string[] commands)
	{
		// Each case loads the menu and then runs its own commands.
		Assert.Contains (shown, Play.Run ("menu", commands));
	}

	[Theory]
	[InlineData (ReachedPage.Menu, "[answers] Menu {reached=True}", "[kochava] Menu success")]
	[InlineData (ReachedPage.InGame, "[answers] Level_6InGame", "[kochava] Level_6_InGame success")]
	[InlineData (ReachedPage.LevelComplete, "[answers] Level_6_Complete", "[kochava] Level_6_Complete success")]
	[InlineData (ReachedPage.LevelFail, "[UnityAnalytics] Level_6_Fail", "[kochava] Level_6_Fail success")]
	public void StatusEventReachesAnalyticsThenShowsAnAd (ReachedPage page, string answers, string kochava)
	{
		Play.Run ("menu");
		// Both calls are queued with the same 1 s delay and level 6, so the single wait fires both
		// and each prints one event pair and one ad.
		AdsManager.Instance.SetStatusWithDelay (page, 1f, 6);
		AdsManager.Instance.SetStatusWithDelay (page, 1f, 6);
		string output = Play.Run (null, "wait 1");
		// Appending NewLine makes the match cover a whole line, so a longer event name that begins
		// with the same text is not counted.
		Assert.Equal (2, Count (output, answers + Environment.NewLine));
		Assert.Equal (2, Count (output, kochava));
		Assert.Equal (2, Count (output, "[unity ads] shows video"));
	}

	[Theory]
	[InlineData (GizmoType.Cube, "[gizmo] cube at (1.00, 2.00, 3.00) size (4.00, 4.00, 4.00)")]
	[InlineData (GizmoType.WireCube, "[gizmo] wire cube at (1.00, 2.00, 3.00) size (4.00, 4.00, 4.00)")]
	[InlineData (GizmoType.Sphere, "[gizmo] sphere at (1.00, 2.00, 3.00) size 2")]
	[InlineData (GizmoType.WireSphere, "[gizmo] wire sphere at (1.00, 2.00, 3.00) size 2")]
	public void GizmoDrawsTheShapeWithSizeAsEdgeOrDiameter (GizmoType type, string drawn)
	{
		// With size 4, cubes print an edge of 4 on each axis and spheres print 2, half the given
		// size. StartsWith checks only the opening of the output.
		Assert.StartsWith (drawn, Capture (() => GizmoTypeDrawer.Draw (new Vector3 (1, 2, 3), type, new Color (1f, 0f, 0f), 4f)));
		// Afterwards Gizmos.color must equal the colour that was passed in.
		Assert.Equal (new Color (1f, 0f, 0f), Gizmos.color);
	}

	class Friend : FriendInfo
	{
		public Friend (bool online, string room)
		{
			UserId = "ann";
			IsOnline = online;
			Room = room;
		}
	}

	[Theory]
	[InlineData (false, "r1", "ann\t is: offline")]
	[InlineData (true, "r1", "ann\t is: playing")]
	[InlineData (true, "", "ann\t is: on master")]
	public void FriendStatusText (bool online, string room, string text)
	{
		// Offline wins regardless of room; an online friend with a room is playing, and an online
		// friend with an empty room is on master.
		Assert.Equal (text, new Friend (online, room).ToString ());
	}

	[Fact]
	public void GetActiveIsFalseUnderAnInactiveParent ()
	{
		Play.Run ("menu");
		// Claiming deactivates FirstBonus, so BonusTitle keeps its own flag (activeSelf) but
		// GetActive turns false, which shows that BonusTitle sits under FirstBonus.
		Assert.True (Host.Find ("BonusTitle").GetActive ());
		Play.Run (null, "tap FirstBonus OnCliaimClick");
		Assert.False (Host.Find ("BonusTitle").GetActive ());
		Assert.True (Host.Find ("BonusTitle").activeSelf);
	}
}
