// The intro and menu scenes as the scene files would hold them: objects, components and inspector values.
// The hero chosen before the intro (AfterRamp.SuperHeroName) comes from the HERO environment
// variable (SpiderLady, BlueJaint or RockMan; SpiderLady when unset).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class IntroMenuScenes
{
	/// <summary>
	/// The order matters: index 0, 1 and 2 feed SpiderLadyAsserts, BlueJaintAsserts and
	/// RockManAsserts, and set the order of the AllAudios clips. Index 0 is also the default hero.
	/// </summary>
	static readonly string[] heroes = { "SpiderLady", "BlueJaint", "RockMan" };

	public static void BuildIntro ()
	{
		// The HERO value is stored as given, without being checked against heroes.
		AfterRamp.SuperHeroName = Environment.GetEnvironmentVariable ("HERO") ?? heroes [0];
		Services ();
		GameObject canvas = Host.Make ("Canvas");
		GameObject skip = Host.Make ("SkipButton", canvas);
		skip.AddComponent<Button> ();
		Host.Label ("SkipText", skip).text = "SKIP";
		IntroSetUp intro = Host.Make ("IntroSetUp").AddComponent<IntroSetUp> ();
		intro.SkipButton = skip;
		// Maps the skip button to IntroSetUp, so a tap on SkipButton reaches the intro script.
		Host.OnClick [skip] = intro;
		intro.Loading = Host.Make ("Loading", canvas);
		intro.UnlockAllTxt = Host.Label ("UnlockAllText", canvas);
		// Each hero gets two inactive root objects: its model and its backdrop, e.g. "RockMan" and
		// "RockManBackdrop".
		GameObject[][] assets = heroes.Select (h => new[] { Host.Make (h, null, false), Host.Make (h + "Backdrop", null, false) }).ToArray ();
		intro.SpiderLadyAsserts = assets [0];
		intro.BlueJaintAsserts = assets [1];
		intro.RockManAsserts = assets [2];
		GameObject voice = Host.Make ("IntroAudio");
		IntroAudio lines = voice.AddComponent<IntroAudio> ();
		lines.AudioSou = voice.AddComponent<AudioSource> ();
		// The clips are named after each hero plus "Line", in the same order as heroes.
		lines.AllAudios = heroes.Select (h => Host.Clip (h + "Line")).ToArray ();
	}

	public static void BuildMenu ()
	{
		Services ();
		MenuHandler menu = Host.Make ("MenuHandler").AddComponent<MenuHandler> ();
		GameObject canvas = Host.Make ("Canvas");
		menu.LanguagePopUp = Host.Make ("LanguagePopUp", canvas);
		menu.CashText = Host.Label ("CashText", canvas);
		menu.CashText.text = "0";
		Host.Make ("CaltaVoLibHandler").AddComponent<CaltaVoLibHandler> ();
		// A single achievement id is configured.
		Host.Make ("PlayGameServicesHandler").AddComponent<PlayGameServicesHandler> ().AchievementIds = new[] { "first_bonus" };
		// The player details panel starts inactive.
		Host.Make ("PlayerDetailsPanel").AddComponent<PlayerDetailsPanel> ().Panel = Host.Make ("PlayerDetails", canvas, false);
		GameObject bonus = Host.Make ("FirstBonus", canvas);
		bonus.AddComponent<FirstBonus> ().anims = new[] { Host.Make ("BonusTitle", bonus), Host.Make ("ClaimButton", bonus) };
		GameObject ad = Host.Make ("MenuAd", canvas);
		ad.AddComponent<MenuAdHandler> ().menuAdBg = ad.AddComponent<Image> ();
	}

	/// <summary>The ad, analytics and store handlers and the audio the scenes reach through their instances.</summary>
	public static void Services ()
	{
		AdsManager ads = Host.Make ("AdsManager").AddComponent<AdsManager> ();
		ads.IronSourceId = "IRONSOURCE_APP_KEY";
		// Makes 16 product ids: indices 0 to 14 are "product_0" to "product_14", and index 15 is
		// "unlock_all_heroes".
		ads.productIds = Enumerable.Range (0, 16).Select (i => new AdsManager.ProductId { id = i == 15 ? "unlock_all_heroes" : "product_" + i }).ToArray ();
		Host.Make ("Purchaser").AddComponent<Purchaser> ();
		Host.Make ("IronSourceHandler").AddComponent<IronSourceHandler> ();
		Host.Make ("UnityVideoHandler").AddComponent<UnityVideoHandler> ();
		Host.Make ("CrashlyticsHandler").AddComponent<CrashlyticsHandler> ();
		Host.Make ("KochavaHandler").AddComponent<KochavaHandler> ();
		// The name "Audio" is what CityScene.Build looks up after calling Services.
		GameObject sounds = Host.Make ("Audio");
		Audio audio = sounds.AddComponent<Audio> ();
		audio.ButtonClick = Host.Make ("ButtonClick", sounds).AddComponent<AudioSource> ();
		audio.HeavyBreathAudioSo = Host.Make ("HeavyBreath", sounds).AddComponent<AudioSource> ();
		audio.ButtonClip = Host.Clip ("ButtonClip");
	}
}
