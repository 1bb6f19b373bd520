// The open city: triggers, pop-ups, the fight club and its time lock, and the scene's small parts.
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CityTests
{
	/// <summary>Loads the city over a saved game (the start's PREFS setting) and runs the commands.</summary>
	static string City (string prefs, params string[] commands)
	{
		// Both are static and outlive a scene, so they are cleared before each load to stop an
		// earlier test's player or balls from carrying over.
		FightClubTriggerPlayer.PlayerIn = false;
		GoalTrigger.BallCount = 0;
		// A null prefs string concatenates as empty, giving just "PREFS=".
		return Play.RunWith ("PREFS=" + prefs, "city", commands);
	}

	/// <summary>
	/// activeInHierarchy is false when any parent is inactive, so a panel under a hidden canvas
	/// counts as closed.
	/// </summary>
	static bool Active (string name) => Host.Find (name).activeInHierarchy;

	[Fact]
	public void ParkingTheCarCompletesTheTaskOnce ()
	{
		City (null, "move TpsPlayer 20 0 0");
		// On foot, the player at the parking spot completes nothing; only the car does.
		Assert.False (Active ("TaskComplete"));
		City (null, "move C7(Clone) 20 0 0");
		Assert.True (Active ("TaskComplete"));
		Assert.False (Active ("ParkingArrow"));
		Assert.Equal (1, AdsManager._PlayerprogressRef.Tasks [1]);
		// The completed task also raises HelpCount in the saved PlayerProgress JSON.
		Assert.Contains ("\"HelpCount\":1", PlayerPrefs.GetString ("PlayerProgress"));
		// Loading with task 1 already done shows the car parked and no arrow, so the task is not
		// offered again.
		City ("PlayerProgress={\"Tasks\":[0,1]}");
		Assert.True (Active ("ParkedCar"));
		Assert.False (Active ("ParkingArrow"));
	}

	[Fact]
	public void DrugDealerOpensAfterStandingTwoSeconds ()
	{
		City ("TotalCash=1500");
		GameObject player = Host.Find ("TpsPlayer");
		// The player gets a feet collider as a child, which the dealer zone needs to detect the
		// player.
		Host.Make ("TpsFeet", player.transform.position, player).AddComponent<BoxCollider> ();
		// 1.5 seconds in the zone, then leaving and waiting 2 seconds elsewhere: the stay must be
		// two unbroken seconds, so no pop-up opens.
		Play.Run (null, "move TpsPlayer 40 0 0", "wait 1.5", "move TpsPlayer 0 0 -30", "wait 2");
		Assert.False (Active ("DrugDealerPopUp"));
		Assert.Contains ("text \"1500\"", Play.Run (null, "move C7(Clone) 40 0 0", "wait 2", "show DealerCash"));
		Assert.True (Active ("DrugDealerPopUp"));
	}

	[Fact]
	public void BuyingFromTheDealerTakes1000AndMovesMission8To9 ()
	{
		// Cash 1500 and mission 8 meet both conditions: 1500 - 1000 leaves 500, and the mission
		// moves to 9.
		City ("TotalCash=1500;PlayerProgress={\"MissionsCount\":8}", "move TpsPlayer 40 0 0", "wait 2", "tap DrugDealerPopUp OnBuyClick");
		Assert.Equal (500, CostsManager.GetAvaliableCash ());
		Assert.Equal ("500", Host.Find ("TotalCash").GetComponent<Text> ().text);
		Assert.Equal (9, AdsManager._PlayerprogressRef.MissionsCount);
		Assert.False (Host.Find ("DealerZone").GetComponent<BoxCollider> ().enabled);
		Assert.False (Host.Find ("DrugDealer").GetComponent<MapMarker> ().isActive);
		Assert.False (Active ("DrugDealerPopUp"));
		Assert.True (Active ("TaskComplete"));
		Play.Run (null, "wait 2");
		// The dealer disappears two seconds after the sale, not at once.
		Assert.False (Active ("DrugDealer"));
	}

	[Theory]
	[InlineData ("TotalCash=999;PlayerProgress={\"MissionsCount\":8}", 999, 8)]
	[InlineData ("TotalCash=1500;PlayerProgress={\"MissionsCount\":7}", 1500, 7)]
	public void DealerPopUpStaysOpenWithoutEnoughCashOrAtAnotherMission (string prefs, int cash, int mission)
	{
		City (prefs, "move TpsPlayer 40 0 0", "wait 2", "tap DrugDealerPopUp OnBuyClick");
		Assert.Equal (cash, CostsManager.GetAvaliableCash ());
		Assert.Equal (mission, AdsManager._PlayerprogressRef.MissionsCount);
		Assert.True (Active ("DrugDealerPopUp"));
		Assert.False (Active ("TaskComplete"));
		Assert.True (Host.Find ("DrugDealer").GetComponent<MapMarker> ().isActive);
	}

	[Fact]
	public void DealerNotNowAndClose ()
	{
		City (null, "move TpsPlayer 40 0 0", "wait 2", "tap DrugDealerPopUp OnCloseClick", "wait 2");
		Assert.False (Active ("DrugDealerPopUp"));
		Assert.True (Active ("DrugDealer"));
		// Leaving and coming back opens the pop-up again; Not Now, unlike Close, removes the
		// dealer two seconds later.
		Play.Run (null, "move TpsPlayer 0 0 -30", "move TpsPlayer 40 0 0", "wait 2", "tap DrugDealerPopUp OnNotNowClick", "wait 2");
		Assert.False (Active ("DrugDealerPopUp"));
		Assert.False (Active ("DrugDealer"));
	}

	[Fact]
	public void FightClubPassOpensTheLevelsAndAFightLoadsFightingScene ()
	{
		Environment.SetEnvironmentVariable ("HERO", "RockMan");
		try {
			City ("TotalCash=1200;Help=1;PlayerProgress={\"MissionsCount\":4}", "move TpsPlayer 60 0 0", "move TpsPlayer 0 0 -30");
		} finally {
			Environment.SetEnvironmentVariable ("HERO", null);
		}
		Assert.True (AdsManager._PlayerprogressRef.isZoneUnlockedAlready [0]);
		Play.Run (null, "move TpsPlayer 60 0 0");
		// The fighter's name set while loading is still read after HERO is cleared.
		Assert.Equal ("RockMan", FightClubTriggerPlayer.FightClubPlayerName);
		Assert.True (Active ("FightClubEntrance"));
		Assert.False (Active ("MapCanvas"));
		string output = Play.Run (null, "tap FightClubEntrance OnGetPassClick", "wait 1", "tap FightClubLevels OnFightClick 1");
		Assert.Contains ("[answers] Level_6_Complete", output);
		// The pass costs 1000: 1200 - 1000 = 200, and the mission moves from 4 to 5.
		Assert.Equal (200, CostsManager.GetAvaliableCash ());
		Assert.Equal (1, AdsManager._PlayerprogressRef.FightClubUnlock);
		Assert.Equal (5, AdsManager._PlayerprogressRef.MissionsCount);
		Assert.True (Active ("Level1"));
		Assert.False (Active ("Level2"));
		// The fight's scene load must be the last line printed.
		Assert.EndsWith ("[scene] loads FightingScene" + Environment.NewLine, output);
		Assert.Equal (1, PlayerPrefs.GetInt (MyGamePrefs.Selected_Level));
		Assert.True (Active ("FightLoading"));
		Play.Run (null, "tap FightClubEntrance OnNotNowClick");
		Assert.True (Active ("MapCanvas"));
	}

	[Theory]
	[InlineData ("TotalCash=900;Help=1", false, 0)]
	[InlineData ("TotalCash=1000", false, 1)]
	[InlineData ("TotalCash=1000;Help=1", true, 1)]
	public void FightPassNeedsCashAndOpensLevelsOnlyWithHelp (string prefs, bool levels, int pass)
	{
		City (prefs + ";PlayerProgress={\"isZoneUnlockedAlready\":[true]}", "move TpsPlayer 60 0 0", "tap FightClubEntrance OnGetPassClick");
		Assert.Equal (levels, Active ("FightClubLevels"));
		Assert.Equal (pass, AdsManager._PlayerprogressRef.FightClubUnlock);
	}

	/// <summary>
	/// A future unlock time locks level 3; a past time leaves it open; with only level 1 unlocked
	/// the future time locks nothing.
	/// </summary>
	[Theory]
	[InlineData ("2999-01-01T00:00:00", 3, true)]
	[InlineData ("2000-01-01T00:00:00", 3, false)]
	[InlineData ("2999-01-01T00:00:00", 1, false)]
	public void LockedZoneShowsTheTimerOnTheNewestLevel (string unlockAt, int unlocked, bool timer)
	{
		string output = City ("Unlckd_Levels=" + unlocked + ";ZoneUnlockTime_FightClub=" + unlockAt + ";PlayerProgress={\"isZoneUnlockedAlready\":[true],\"FightClubUnlock\":1}",
			"move TpsPlayer 60 0 0", "tap FightButton" + unlocked + " OnFightClick " + unlocked);
		Assert.True (Active ("FightClubLevels"));
		Assert.Equal (timer, Active ("Timer" + unlocked));
		Assert.Equal (!timer, Host.Find ("FightButton" + unlocked).GetComponent<Button> ().interactable);
		if (timer)
			Assert.Matches (@"^\d+:\d\d:\d\d$", Host.Find ("TimerText" + unlocked).GetComponent<Text> ().text);
		Assert.False (Active ("Level" + (unlocked + 1)));
		// A locked button refuses the tap with a message, and no scene loads.
		Assert.Equal (timer, output.Contains ("FightButton" + unlocked + " cannot be tapped now"));
		Assert.Equal (!timer, output.Contains ("[scene] loads FightingScene"));
	}

	[Fact]
	public void LevelListOpensOnlyForThePlayerAndReopensWithTheLockOver ()
	{
		City ("Unlckd_Levels=3;ZoneUnlockTime_FightClub=2999-01-01T00:00:00;PlayerProgress={\"isZoneUnlockedAlready\":[true],\"FightClubUnlock\":1}", "move Ball1 60 0 0");
		// A ball in the zone does not open the level list; only the player does.
		Assert.False (Active ("FightClubLevels"));
		Play.Run (null, "move TpsPlayer 60 0 0", "tap FightClubLevels OffThisGameObj", "move TpsPlayer 0 0 -30");
		// The unlock time is moved into the past while the scene runs, and re-entering the zone
		// must pick up the new time.
		PlayerPrefs.SetString ("ZoneUnlockTime_FightClub", "2000-01-01T00:00:00");
		Assert.Contains ("[scene] loads FightingScene", Play.Run (null, "move TpsPlayer 60 0 0", "tap FightButton3 OnFightClick 3"));
	}

	[Fact]
	public void RepairZoneRestoresTheCarAfterSmoke ()
	{
		City (null);
		GameObject car = Host.Find ("C7(Clone)");
		// The car gets a wheels collider, which the repair zone needs to detect it.
		Host.Make ("Wheels", car.transform.position, car).AddComponent<BoxCollider> ();
		Play.Run (null, "move C7(Clone) 80 0 0", "wait 1", "move C7(Clone) 0 0 -20", "wait 4");
		// A one-second stop in the zone, then four seconds away, brings up the repair help.
		Assert.True (Active ("RepairCarHelp"));
		Play.Run (null, "move C7(Clone) 80 0 0", "wait 2");
		Assert.True (Active ("SmokePart1"));
		// Smoke appears two seconds into the stay and is gone three seconds later, when health is
		// back to 100 and the exit button works again.
		Play.Run (null, "wait 3");
		Assert.False (Active ("SmokePart1"));
		Assert.Equal (100f, Host.Find ("C7(Clone)").GetComponent<AiTargetChange> ().Health);
		Assert.True (Host.Find ("CarExitButton").GetComponent<Button> ().interactable);
		Assert.False (Active ("RepairCarHelp"));
	}

	[Theory]
	[InlineData (100, true)]
	[InlineData (120, false)]
	public void RoomsDisableTheSpecialButtonWhileInside (int x, bool lights)
	{
		City (null, "move TpsPlayer " + x + " 0 0");
		Button special = Host.Find ("SpecialButton").GetComponent<Button> ();
		Assert.False (special.interactable);
		Assert.Equal (lights, Active ("RoomLight"));
		Play.Run (null, "move TpsPlayer 0 0 -30");
		Assert.True (special.interactable);
		Assert.False (Active ("RoomLight"));
	}

	[Fact]
	public void GoalCountsBallsOnlyWithHelp ()
	{
		City (null, "move Ball1 140 0 0", "wait 1");
		Assert.True (Active ("Ball1"));
		// Without Help the ball stays after a second; with Help it glows at 0.7 seconds and is
		// gone by 0.8, counted once.
		City ("Help=1", "move Ball1 140 0 0", "wait 0.7");
		Assert.True (Active ("BallGlow"));
		Play.Run (null, "wait 0.1");
		Assert.False (Active ("Ball1"));
		Assert.Equal (1, GoalTrigger.BallCount);
	}

	[Fact]
	public void DinosaursReactAndRexWalks ()
	{
		// The player at 160 and the car at 180 each set off a dinosaur's sound; key A then moves
		// Rex.
		string output = City (null, "move TpsPlayer 160 0 0", "wait 1", "move C7(Clone) 180 0 0", "key A");
		Assert.Contains ("[audio] ButtonClick plays RexClip", output);
		Assert.Contains ("[audio] ButtonClick plays SpinoClip", output);
		Assert.Contains ("[animator] Comp trigger Roar", output);
		Assert.InRange (Host.Find ("Rex").transform.position.z, 9.9f, 11f);
	}

	[Fact]
	public void FinalShotHidesTheHudThenReturnsToTheMainCamera ()
	{
		City (null, "move C7(Clone) 240 0 0", "wait 1");
		Assert.False (Active ("HUD"));
		Assert.True (Active ("FinalCamera"));
		Assert.False (Host.Find ("MainCamera").GetComponent<Camera> ().enabled);
		Rigidbody car = Host.Find ("C7(Clone)").GetComponent<Rigidbody> ();
		// During the final shot the car's constraints are lifted; once the main camera is back its
		// velocity is zero.
		Assert.Equal (RigidbodyConstraints.None, car.constraints);
		Play.Run (null, "wait 0.5");
		Assert.False (Active ("FinalCamera"));
		Assert.True (Host.Find ("MainCamera").GetComponent<Camera> ().enabled);
		Assert.Equal (Vector3.zero, car.velocity);
	}

	[Fact]
	public void DummyCarBlastsAndResets ()
	{
		City (null, "move DummyCar 5 5 5", "tap DummyCar CanBlast");
		// The blasted car is found under its new name; car keeps the same object after the reset
		// renames it.
		GameObject car = Host.Find ("Blast");
		Assert.Equal (Color.black, car.GetComponent<MeshRenderer> ().material.color);
		Assert.Equal ("Untagged", car.tag);
		Assert.True (Active ("CarSmoke"));
		Play.Run (null, "tap Blast ResetCarToOriginalPos");
		Assert.Equal ("DummyCar", car.name);
		Assert.Equal ("LiftableObject", car.tag);
		// The reset puts the car at -20, 0, 5, not at 5, 5, 5 where the test placed it.
		Assert.Equal (new Vector3 (-20f, 0f, 5f), car.transform.position);
		Assert.Equal (Color.white, car.GetComponent<MeshRenderer> ().material.color);
		Assert.False (Active ("BlastParticle"));
	}

	[Fact]
	public void HelpPanelManAtHomeAndMoreGames ()
	{
		// Three independent taps in one run: help closes, the house sound plays, and the board
		// opens its store link.
		string output = City (null, "tap HelpPanel OnOkClick", "tap ManAtHome KunkleBreakSound", "tap MoreGamesBoard OnMouseDown");
		Assert.False (Active ("HelpPanel"));
		Assert.Contains ("[audio] ButtonClick plays KunkleBreakClip", output);
		Assert.Contains ("[url] opens market://details?id=com.example.moregame", output);
		Assert.Equal ("MoreGameImage", Host.Find ("MoreGamesBoard").GetComponent<MeshRenderer> ().material.mainTexture.name);
	}
}
