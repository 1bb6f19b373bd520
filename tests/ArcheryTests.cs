// The archery game: drawing, aiming and shooting, each kind of hit, the shot's cameras, the HUD's
// wind and timer, the menus' choices (mode, tutorial, bow and arrow), sounds, quality and FPS.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ArcheryTests
{
	/// <summary>
	/// One full shot as a command list: press, call Setpos, drag 20 pixels right of the press (960
	/// to 980), release, then wait three seconds, which the tests below treat as long enough for
	/// the arrow to land and the next turn to begin.
	/// </summary>
	static readonly string[] Shot = { "touch 960 300", "tap GamePlay Setpos", "drag 980 300", "lift", "wait 3" };

	/// <summary>A fresh start of the archery scene with the menus' choices: no arrow of an earlier run is still flying.</summary>
	static string Archery (string settings, params string[] commands)
	{
		StaticVariables.mb_IsArrowMoving = false;
		return Play.RunWith (settings, "archery", commands);
	}

	static string Text (string name) => Host.Find (name).GetComponent<Text> ().text;

	/// <summary>
	/// Matches by name over EngineHost.Objects; the tests use a false result to show an object was
	/// removed, not just hidden.
	/// </summary>
	static bool Exists (string name) => EngineHost.Objects.Any (o => o.name == name);

	[Fact]
	public void ReleasedShotStrikesTheBoardAndScores ()
	{
		string output = Archery ("", "wait 0.1", "touch 960 300", "tap GamePlay Setpos", "wait 0.5", "drag 980 300", "lift", "wait 3");
		Assert.Contains ("plays once ArrowRelease", output);
		Assert.Contains ("plays once ArrowHit", output);
		// The first board scores 10; the later tests build their totals on this value.
		Assert.Equal ("10", Text ("ScoreText"));
		// In the default mode TimeText stays empty; only the TimeBased test expects a clock there.
		Assert.Equal ("", Text ("TimeText"));
	}

	[Fact]
	public void EachBoardInTurnScoresByItsTagAfterTheReset ()
	{
		Archery ("", "wait 0.1");
		Play.Run (null, Shot);
		// After the first hit the first stand is switched off and the second on, so the next Shot
		// meets the next board.
		Assert.False (Host.Find ("Stand1").activeSelf);
		Assert.True (Host.Find ("Stand2").activeSelf);
		Play.Run (null, Shot);
		// 10 from the first board plus 15 from the second gives 25.
		Assert.Equal ("25", Text ("ScoreText"));
		// This shot waits only one second, so the state between the hit and the reset can be read:
		// board hidden, arrow hidden, splash at height 0.5.
		Play.Run (null, "touch 960 300", "tap GamePlay Setpos", "drag 980 300", "lift", "wait 1");
		Assert.False (Host.Find ("Board3").GetComponent<MeshRenderer> ().enabled);
		Assert.False (Host.Find ("OldArrow").GetComponentInChildren<MeshRenderer> ().enabled);
		Assert.Equal (0.5f, Host.Find ("GiftSplash(Clone)").transform.position.y, 3);
		Play.Run (null, "wait 1");
		// One more second adds the third board's 10: 25 + 10 = 35, and the board and its splash
		// are gone.
		Assert.Equal ("35", Text ("ScoreText"));
		Assert.False (Exists ("Board3"));
		Assert.False (Exists ("GiftSplash(Clone)"));
	}

	[Theory]
	[InlineData ("Wall", false, null, 0)]
	[InlineData ("Woodstand", true, "Woodstand", 0)]
	[InlineData ("Deer", true, "Deer", 1)]
	public void OtherHitsScoreNothing (string obstacle, bool sound, string stuckIn, int animalHits)
	{
		// The obstacle is moved to 0, 1.5, 20; each row expects the shot to strike it rather than
		// a board.
		Archery ("", "wait 0.1", "move " + obstacle + " 0 1.5 20");
		string output = Play.Run (null, Shot);
		Assert.Equal (sound, output.Contains ("plays once ArrowHit"));
		// FirstOrDefault gives null when no OldArrow exists, and ?. turns that into a null name,
		// which is what the Wall row expects.
		Assert.Equal (stuckIn, EngineHost.Objects.FirstOrDefault (o => o.name == "OldArrow")?.transform.parent.name);
		Assert.Equal ("0", Text ("ScoreText"));
		Assert.Equal (animalHits, PlayerPrefs.GetInt ("AnimalHits"));
		// A hit that scores nothing leaves the first stand in place, and the next press plays
		// ArrowPull, so another arrow can be drawn.
		Assert.True (Host.Find ("Stand1").activeSelf);
		Assert.Contains ("plays once ArrowPull", Play.Run (null, "touch 960 300"));
	}

	[Fact]
	public void MiniGameBalloonBurstsAndLeavesTheList ()
	{
		Archery ("MODE=MiniGame", "wait 0.1", "move BalloonGroup 0 1.5 20");
		Play.Run (null, Shot);
		// The burst balloon must leave the manager's list as well as the scene, while the board
		// sequence does not advance.
		Assert.Empty (BalloonManager.Instance.Balloons);
		Assert.False (Exists ("Balloon"));
		Assert.False (Host.Find ("OldArrow").GetComponentInChildren<MeshRenderer> ().enabled);
		Assert.True (Host.Find ("Stand1").activeSelf);
	}

	[Fact]
	public void CountdownShootsByItself ()
	{
		Archery ("", "wait 0.1", "touch 960 300", "tap GamePlay Setpos", "wait 9");
		// Nine seconds after Setpos nothing has been fired, so the score is still empty rather
		// than "0".
		Assert.Equal ("", Text ("ScoreText"));
		// The release comes by itself within the next two seconds, with no drag or lift given.
		Assert.Contains ("plays once ArrowRelease", Play.Run (null, "wait 2"));
		Play.Run (null, "wait 1");
		Assert.Equal ("10", Text ("ScoreText"));
	}

	[Theory]
	[InlineData (-1500, 340f)]
	[InlineData (1500, 20f)]
	public void AimIsClampedToTwentyDegrees (int dx, float yaw)
	{
		Archery ("", "wait 0.1", "touch 960 300", "tap GamePlay Setpos", "drag " + (960 + dx) + " 300", "wait 1");
		// Euler angles read back in the range 0 to 360, so a drag of 1500 pixels left (to x =
		// -540) clamps at -20 degrees and reads 340.
		Assert.Equal (yaw, Host.Find ("PlayerFinal").transform.eulerAngles.y, 2);
	}

	[Fact]
	public void AimingCameraDriftsUntilTheRelease ()
	{
		Archery ("", "wait 0.1", "touch 960 300", "tap Archer SetCamerapostion", "wait 3");
		Assert.True (Host.Find ("ArrowPoint").activeSelf);
		Vector3 drift = Host.Find ("AimCamera").transform.localEulerAngles;
		Assert.NotEqual (Vector3.zero, drift);
		// A small negative drift reads just under 360, so each axis passes if it lies within 1.5
		// degrees of zero on either side.
		Assert.All (new[] { drift.x, drift.y }, a => Assert.True (a < 1.5f || a > 358.5f));
		Play.Run (null, "lift");
		Assert.False (Host.Find ("ArrowPoint").activeSelf);
		// After the lift no iTween is left on the aiming camera, so its drift has been stopped.
		Assert.Null (Host.Find ("AimCamera").GetComponent<iTween> ());
	}

	[Fact]
	public void ArrowCameraPullsBackThenTurnsToTheHit ()
	{
		Archery ("", "wait 0.1", "touch 960 300", "tap GamePlay Setpos", "drag 980 300", "lift", "wait 0.6");
		Transform cam = Host.Find ("ArrowCamera").transform;
		// 0.6 seconds after the release the camera has pulled back to between 4 and 5.5 units
		// behind the arrow, with motion blur on.
		Assert.InRange (cam.localPosition.z, -5.5f, -4f);
		Assert.True (cam.GetComponent<UnityStandardAssets.ImageEffects.MotionBlur> ().enabled);
		Play.Run (null, "wait 0.6");
		// A yaw of 350 to 356 is a turn of 4 to 10 degrees to the left.
		Assert.InRange (cam.localEulerAngles.y, 350f, 356f);
		Assert.InRange (cam.localPosition.z, -4.5f, -3.5f);
	}

	[Fact]
	public void ZoomMovesThePlayerOnceUntilTheReset ()
	{
		Archery ("", "wait 0.1", "tap GamePlay ZoomButtonClick", "tap GamePlay ZoomButtonClick");
		Transform player = Host.Find ("PlayerFinal").transform;
		// The first tap moves the player a third of the way along 0, 1.5, 30: sqrt(2.25 + 900) / 3
		// is about 10.01; the second tap must not move it further.
		Assert.Equal (new Vector3 (0f, 1.5f, 30f).magnitude / 3f, player.position.z, 3);
		Play.Run (null, Shot);
		Assert.Equal ("10", Text ("ScoreText"));
		Assert.Equal (0f, player.position.z);
	}

	static Vector3 SecondArrow (bool windCancel)
	{
		Archery ("", "wait 0.1");
		Play.Run (null, Shot);
		// The second arrow is dragged left to 940, the same drag as the fresh shot it is compared
		// with.
		Play.Run (null, "touch 960 300", "tap GamePlay Setpos", windCancel ? "tap GamePlay WindCancelAction" : "wait 0", "drag 940 300", "lift", "wait 3");
		return EngineHost.Objects.Last (o => o.name == "OldArrow").transform.position;
	}

	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void WindCancelSendsTheArrowStraight (bool windCancel)
	{
		Archery ("", "wait 0.1", "touch 960 300", "tap GamePlay Setpos", "drag 940 300", "lift", "wait 3");
		// still is read before SecondArrow starts the scene again and replaces this arrow.
		Vector3 still = Host.Find ("OldArrow").transform.position;
		// Only with WindCancelAction tapped should the second arrow land within 0.001 of the
		// first.
		Assert.Equal (windCancel, Vector3.Distance (still, SecondArrow (windCancel)) < 0.001f);
	}

	[Theory]
	[InlineData ("", 0.5f, 1.5f)]
	[InlineData ("MODE=MiniGame", 1f, 1f)]
	[InlineData ("MODE=TimeBased DIFFICULTY=Easy", 0f, 0.5f)]
	[InlineData ("MODE=TimeBased DIFFICULTY=Medium", 1f, 2.2f)]
	[InlineData ("MODE=TimeBased DIFFICULTY=Hard", 2.5f, 3.5f)]
	[InlineData ("MODE=TimeBased DIFFICULTY=VeryHard", 5f, 7.5f)]
	public void WindPowerFollowsTheModeAndDifficulty (string settings, float min, float max)
	{
		Archery (settings, "wait 0.1");
		// Parsed with the invariant culture so a text such as "1.5" reads the same under any
		// locale.
		Assert.InRange (float.Parse (Text ("WindPowerText"), CultureInfo.InvariantCulture), min, max);
	}

	[Fact]
	public void TimeBasedCountdownStopsAtZero ()
	{
		Archery ("MODE=TimeBased", "wait 1.5");
		// The clock starts at two minutes: 120 - 1.5 = 118.5 seconds shows as 01 : 58.
		Assert.Equal ("01 : 58", Text ("TimeText"));
		string output = Play.Run (null, "wait 120");
		Assert.Equal ("00 : 00", Text ("TimeText"));
		// Splitting on the message and skipping the first piece leaves one piece per occurrence,
		// so the fail is logged exactly once although 120 more seconds pass.
		Assert.Single (output.Split ("LEVEL FAIL TIMER").Skip (1));
	}

	[Fact]
	public void TutorialShowsTheNextPageAfterEachShotAndEndsAfterThree ()
	{
		Archery ("TUTORIAL=1", "wait 0.1");
		Play.Run (null, Shot);
		Assert.False (Host.Find ("InsPage0").activeSelf);
		Assert.True (Host.Find ("InsPage1").activeSelf);
		Play.Run (null, Shot);
		Play.Run (null, Shot);
		Assert.False (Host.Find ("InsPage2").activeSelf);
		// After the third shot the tutorial is over, and a fourth draw gives no release.
		Assert.DoesNotContain ("ArrowRelease", Play.Run (null, "touch 960 300", "tap GamePlay Setpos", "drag 980 300", "lift"));
	}

	[Fact]
	public void ChosenBowAndArrowAreShown ()
	{
		Archery ("BOW=3 ARROW=2", "wait 0.1");
		Assert.Equal (new[] { false, false, true }, new[] { "Bow1", "Bow2", "Bow3" }.Select (b => Host.Find (b).activeSelf));
		Assert.Equal (new[] { false, true, false }, new[] { "Arrow1", "Arrow2", "Arrow3" }.Select (a => Host.Find (a).activeSelf));
		Assert.Equal (1.5f, Host.Find ("Archer").GetComponent<Animator> ().speed);
	}

	[Fact]
	public void MusicFadesInAndTheTogglesSilenceMusicAndSounds ()
	{
		try {
			// Music has started after 1.5 seconds, and its volume is still fading in.
			Assert.Contains ("[audio] Music plays GameplayMusic", Archery ("", "wait 0.1", "tap Sounds OnChangeBGSound 1", "wait 1.5"));
			AudioSource music = Host.Find ("Music").GetComponent<AudioSource> ();
			Assert.InRange (music.volume, 0.1f, 0.15f);
			Play.Run (null, "wait 2");
			Assert.Equal (0.25f, music.volume);
			// Both toggles turned off: the music's volume drops to 0 and the next draw sound plays
			// at volume 0.
			string output = Play.Run (null, "tap Sounds ChangeMusicState", "tap Sounds ChangeSoundState", "touch 960 300");
			Assert.Equal (0f, music.volume);
			Assert.Contains ("ArrowPull at volume 0", output);
			// the scene loaded again: its copy of the handler goes, the kept one still controls the music
			SoundsHandler kept = SoundsHandler.Instance;
			UnityEngine.Object.Instantiate (kept.gameObject);
			Play.Run (null, "tap Sounds ChangeMusicState");
			Assert.Same (kept, SoundsHandler.Instance);
			Assert.Single (EngineHost.Objects, o => o.name == "Sounds");
		} finally {
			// Both statuses are static and outlive this test, so they are set back to 1 even when
			// an assertion fails.
			StaticVariables.iMusicStatus = StaticVariables.iSoundStatus = 1;
		}
	}

	[Theory]
	[InlineData ("256", 0)]
	[InlineData ("1024", 3)]
	[InlineData ("4096", 5)]
	public void QualityTierFollowsGraphicsMemory (string mb, int level)
	{
		// The quality level must be the first line printed; the newline keeps "level 3" from
		// matching a longer number such as 30.
		Assert.StartsWith ("[quality] level " + level + Environment.NewLine, Archery ("GRAPHICS_MEMORY_MB=" + mb));
	}

	[Fact]
	public void FpsReadoutIsDrawn ()
	{
		// At 60 frames per second a frame takes 1000 / 60 = 16.67 ms, shown as 16.7.
		Assert.Contains ("[gui] label at (0, 0) size 21: 16.7 ms (60 fps)", Archery ("", "wait 2", "screen"));
	}
}
