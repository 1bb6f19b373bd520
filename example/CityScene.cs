// The city scene as the scene file would hold it: objects, components and inspector values.
// The player car C7(Clone) and the Tps player (its model chosen by the HERO setting, the normal
// player when unset) wait south of a row of triggers along z = 0; `move` one of them to x = 20
// (parking), 40 (drug dealer), 60 (fight club), 80 (repair), 100 and 120 (rooms), 140 (goal, with
// Ball1 beside it), 160 to 220 (Rex, Spino, Comp, Tric) or 240 (final camera shot).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class CityScene
{
	/// <summary>
	/// Maps a HERO setting value to the name of the model object that Build makes under TpsPlayer.
	/// Any value not listed here, an unset HERO included, gets the default model name in Build
	/// instead.
	/// </summary>
	static readonly Dictionary<string, string> models = new Dictionary<string, string>
	{
		{ "SpiderLady", "Spider_Lady_T_Pose" },
		{ "BlueJaint", "blue_gaint_T_pose" },
		{ "RockMan", "Rock Man T-Pose" },
	};

	/// <summary>
	/// Builds on the shared services. Services must run first: the two Host.Find calls below look
	/// up the "Audio" and "AdsManager" objects by name, and Find throws an ArgumentException when
	/// no object has that name.
	/// </summary>
	public static void Build ()
	{
		IntroMenuScenes.Services ();
		GameObject sounds = Host.Find ("Audio");
		Audio audio = sounds.GetComponent<Audio> ();
		audio.VehicleSound = Host.Make ("VehicleSound", sounds).AddComponent<AudioSource> ();
		audio.CameraPosChangeClip = Host.Clip ("CameraPosChangeClip");
		audio.CompClip = Host.Clip ("CompClip");
		audio.KunkleBreakClip = Host.Clip ("KunkleBreakClip");
		audio.RexClip = Host.Clip ("RexClip");
		audio.SpinoClip = Host.Clip ("SpinoClip");
		audio.YawnClip = Host.Clip ("YawnClip");
		// The more-games board gets a single entry whose image is a 1 by 1 texture.
		Host.Find ("AdsManager").GetComponent<AdsManager> ().moreGames = new[] {
			new AdsManager.MoreGame { moreGamesImage = new Texture2D (1, 1) { name = "MoreGameImage" }, packageName = "market://details?id=com.example.moregame" }
		};

		// the players: the car and the superhero on foot, each moved by physics
		GameObject car = Body ("C7(Clone)", "Player", new Vector3 (0f, 0f, -20f));
		// Freezing rotation keeps the car upright when physics pushes it. Body has already turned
		// gravity off, so the car does not fall through the level.
		car.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotation;
		car.AddComponent<PlayerMove> ();
		car.AddComponent<AiTargetChange> ().Health = 20f;
		GameObject tps = Body ("TpsPlayer", "Tps", new Vector3 (0f, 0f, -30f));
		// An unset HERO becomes an empty name, which misses the models lookup just as an unknown
		// name does. HERO=RockMan makes a child named "Rock Man T-Pose"; HERO=Batman makes
		// "character@T-Pose_New_V01".
		string hero = Environment.GetEnvironmentVariable ("HERO") ?? "";
		// The model is a child of TpsPlayer, so it moves with that body. It is kept in the static
		// AfterRamp.CurrentPlayer, which needs no AfterRamp component to exist yet.
		AfterRamp.CurrentPlayer = Host.Make (models.TryGetValue (hero, out string model) ? model : "character@T-Pose_New_V01", tps);

		GameObject world = Host.Make ("Cameras");
		// CamChange is handed both cameras. Each camera object gets its Camera component right
		// after it is assigned.
		CamChange cams = world.AddComponent<CamChange> ();
		cams.FirstCamera = Host.Make ("MainCamera", world);
		cams.FirstCamera.AddComponent<Camera> ();
		cams.SecondCamera = Host.Make ("TpsCamera", world);
		cams.SecondCamera.AddComponent<Camera> ();

		// the HUD and the pop-ups
		GameObject hud = Host.Make ("HUD");
		GameObject pops = Host.Make ("PopUps");
		// All four pop-ups start inactive, so none shows until one of UIHandler's Call methods
		// activates it.
		UIHandler ui = pops.AddComponent<UIHandler> ();
		ui.TaskComplete = Host.Make ("TaskComplete", pops, false);
		ui.DrugDelarPopUp = Host.Make ("DrugDealerPopUp", pops, false);
		DrugDelarPopUpHandler dealerPop = ui.DrugDelarPopUp.AddComponent<DrugDelarPopUpHandler> ();
		// Parts adds two active children named with the prefix: here DealerPart1 and DealerPart2.
		dealerPop.anims = Parts (ui.DrugDelarPopUp, "Dealer");
		dealerPop.TotalCash = Host.Label ("DealerCash", ui.DrugDelarPopUp);
		ui.FightClubEntrancePopUp = Host.Make ("FightClubEntrance", pops, false);
		FightClubEntrancePopUp entrance = ui.FightClubEntrancePopUp.AddComponent<FightClubEntrancePopUp> ();
		entrance.anims = Parts (ui.FightClubEntrancePopUp, "Entrance");
		entrance.TotalCash = Host.Label ("EntranceCash", ui.FightClubEntrancePopUp);
		ui.FightClubLevels = Host.Make ("FightClubLevels", pops, false);
		FightClubLevelsPopUpHandler levels = ui.FightClubLevels.AddComponent<FightClubLevelsPopUpHandler> ();
		levels.LevelStrips = new GameObject[5];
		levels.FightNowButtons = new Button[5];
		levels.TimerObject = new GameObject[5];
		levels.TimerTexts = new Text[5];
		// Each of the five levels gets a strip holding a fight button and a timer with its text.
		// Index i in all four arrays belongs to level i + 1.
		for (int i = 0; i < 5; i++) {
			levels.LevelStrips [i] = Host.Make ("Level" + (i + 1), ui.FightClubLevels);
			levels.FightNowButtons [i] = Host.Make ("FightButton" + (i + 1), levels.LevelStrips [i]).AddComponent<Button> ();
			// Host.OnClick lets a tap on FightButtonN reach FightClubLevelsPopUpHandler, because
			// the button object holds only a Button and no handler of its own.
			Host.OnClick [levels.FightNowButtons [i].gameObject] = levels;
			levels.TimerObject [i] = Host.Make ("Timer" + (i + 1), levels.LevelStrips [i]);
			levels.TimerTexts [i] = Host.Label ("TimerText" + (i + 1), levels.TimerObject [i]);
		}
		levels.Loading = Host.Make ("FightLoading", ui.FightClubLevels, false);
		Host.Make ("MapController").AddComponent<MapCanvasController> ().MapCanvas = Host.Make ("MapCanvas");
		Host.Make ("ZoneLock").AddComponent<LockSystem.ZoneLockHandler> ();

		AfterRamp ramp = Host.Make ("AfterRamp").AddComponent<AfterRamp> ();
		// TotalCashText must be assigned before UpdateTotalCash, which writes CostsManager's
		// available cash into that Text.
		ramp.TotalCashText = Host.Label ("TotalCash", hud);
		ramp.UpdateTotalCash ();
		ramp.SpecialButton = Host.Make ("SpecialButton", hud);
		ramp.SpecialButton.AddComponent<Button> ();
		ramp.RepairCarHelp = Host.Make ("RepairCarHelp", hud);
		GameObject exit = Host.Make ("CarExitButton", hud);
		// The exit button starts non-interactable, so tapping it is refused until a script turns
		// interactable on.
		exit.AddComponent<Button> ().interactable = false;
		Host.Make ("Dashboard").AddComponent<RCC_DashboardInputs> ().CarExitButton = exit;

		HelpHandler help = Host.Make ("HelpPanel", pops).AddComponent<HelpHandler> ();
		Host.Make ("HelpText", help.gameObject);
		Host.Make ("OkIcon", Host.Make ("OkButton", help.gameObject));
		help.CarControls = Host.Make ("CarControls", hud);
		help.PlayerControls = Host.Make ("PlayerControls", hud);

		// the triggers along z = 0
		CarParkingTrigger parking = Zone ("ParkingZone", 20f).AddComponent<CarParkingTrigger> ();
		parking.Arrow = Host.Make ("ParkingArrow", parking.gameObject);
		parking.ParkedCar = Host.Make ("ParkedCar", parking.gameObject);
		// The dealer stands at x = 40. Its trigger is made as its child and placed at the same
		// world point, so moving the dealer moves the trigger with it.
		ramp.DrugDealer = Host.Make ("DrugDealer", new Vector3 (40f, 0f, 0f));
		ramp.DrugDealer.AddComponent<MapMarker> ();
		Zone ("DealerZone", 40f, ramp.DrugDealer).AddComponent<DrugDealerTrigger> ();
		FightClubTriggerPlayer club = Zone ("FightClub", 60f).AddComponent<FightClubTriggerPlayer> ();
		club.TimerText = Host.Make ("ClubTimer", club.gameObject).AddComponent<TextMesh> ();
		RepairTrigger repair = Zone ("RepairZone", 80f).AddComponent<RepairTrigger> ();
		// The smoke parts start inactive, unlike the pop-up parts.
		repair.SmokeParticle = Parts (repair.gameObject, "Smoke", false);
		RoomTrigger room = Zone ("Room", 100f).AddComponent<RoomTrigger> ();
		room.Objs = new[] { Host.Make ("RoomLight", room.gameObject) };
		Zone ("Room2", 120f).AddComponent<RoomTriggers> ();
		Zone ("Goal", 140f).AddComponent<GoalTrigger> ();
		GameObject ball = Body ("Ball1", "Ball", new Vector3 (140f, 0f, -10f));
		Host.Make ("BallGlow", ball, false);
		string[] dinos = { "Rex", "Spino", "Comp", "Tric" };
		for (int i = 0; i < dinos.Length; i++) {
			// The dinosaur triggers go at x = 160, 180, 200 and 220 for i = 0 to 3.
			GameObject dino = Zone (dinos [i], 160f + 20f * i);
			dino.AddComponent<Animator> ();
			DinoTriggers react = dino.AddComponent<DinoTriggers> ();
			// Host.Set writes the bool field named after the dinosaur, so the Spino trigger gets
			// its Spino field set to true, even if that field is private. If DinoTriggers has no
			// such field, Set throws an ArgumentException.
			Host.Set (react, dinos [i], true);
			react.AnimTrigger = "Roar";
		}
		FinalCameraAngle final = Zone ("FinalShot", 240f).AddComponent<FinalCameraAngle> ();
		// The final camera starts inactive. TotalCanvas lists only the HUD, not the pop-ups.
		final.CameraToShow = Host.Make ("FinalCamera", final.gameObject, false);
		final.CameraToShow.AddComponent<Camera> ();
		final.TotalCanvas = new[] { hud };

		// the dummy car that can be blown up, the man at home and the more-games board
		ramp.DummyCars = Host.Make ("DummyCars", new Vector3 (-20f, 0f, 0f));
		// The dummy car is a child of DummyCars, tagged LiftableObject.
		GameObject dummy = Host.Make ("DummyCar", new Vector3 (-20f, 0f, 5f), ramp.DummyCars);
		dummy.tag = "LiftableObject";
		DummyCarsLiftBlast blast = dummy.AddComponent<DummyCarsLiftBlast> ();
		// NormalMat takes the material of the renderer added on this same line.
		blast.NormalMat = dummy.AddComponent<MeshRenderer> ().material;
		blast.BlastParticle = Host.Make ("BlastParticle", dummy, false);
		blast.CarSmoke = Host.Make ("CarSmoke", dummy, false);
		GameObject man = Host.Make ("ManAtHome", new Vector3 (-40f, 0f, 0f));
		man.AddComponent<Animator> ();
		man.AddComponent<ManStandAtHome> ();
		GameObject board = Host.Make ("MoreGamesBoard", new Vector3 (-60f, 3f, 0f));
		board.AddComponent<MeshRenderer> ();
		board.AddComponent<MoreGamesClick> ();
	}

	/// <summary>
	/// Makes a tagged physics body with a box collider and gravity off. It is used for the car, the
	/// Tps player and Ball1.
	/// </summary>
	static GameObject Body (string name, string tag, Vector3 position)
	{
		GameObject go = Host.Make (name, position);
		go.tag = tag;
		go.AddComponent<BoxCollider> ();
		go.AddComponent<Rigidbody> ().useGravity = false;
		return go;
	}

	/// <summary>
	/// Makes a 6 by 4 by 6 trigger box centred at (x, 0, 0). For x = 20 the box covers x from 17 to
	/// 23 and z from -3 to 3. A player moved to (20, 0, 0) is inside it; one waiting at z = -20 is
	/// not.
	/// </summary>
	static GameObject Zone (string name, float x, GameObject parent = null)
	{
		GameObject go = Host.Make (name, new Vector3 (x, 0f, 0f), parent);
		BoxCollider box = go.AddComponent<BoxCollider> ();
		box.isTrigger = true;
		box.size = new Vector3 (6f, 4f, 6f);
		return go;
	}

	/// <summary>
	/// Both children share the same active flag, named prefix plus Part1 and Part2.
	/// </summary>
	static GameObject[] Parts (GameObject parent, string prefix, bool active = true) =>
		new[] { Host.Make (prefix + "Part1", parent, active), Host.Make (prefix + "Part2", parent, active) };
}
