// The archery scene as the scene file would hold it: objects, components and inspector values.
// The archer stands at the origin looking down +z; the first target board is 30 units ahead, a
// wall behind it catches misses, and a wood stand, a deer and a balloon stand aside (move them
// in front to try those hits).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class ArcheryScene
{
	public static void Build ()
	{
		// what the menus choose before this scene (they are not part of these scripts): the
		// settings MODE, DIFFICULTY, TUTORIAL=1, BOW and ARROW (1 to 3)
		StaticVariables.mGameMode = Choice ("MODE", eGameMode.CareerLevel);
		StaticVariables.mModeDifficulty = Choice ("DIFFICULTY", eModeDifficulty.Easy);
		StaticVariables.isTutorialMode = Environment.GetEnvironmentVariable ("TUTORIAL") == "1";
		StaticVariables.iSelectedBows = int.Parse (Environment.GetEnvironmentVariable ("BOW") ?? "1");
		StaticVariables.iSelectedArrows = int.Parse (Environment.GetEnvironmentVariable ("ARROW") ?? "1");

		// PlayerFinal > Archer: animator, bow and arrow variants, aiming camera, dummy arrow
		GameObject final = Host.Make ("PlayerFinal");
		GameObject archer = Host.Make ("Archer", final);
		archer.AddComponent<Animator> ();
		PlayerConfiguration conf = archer.AddComponent<PlayerConfiguration> ();
		conf.ca_Camera = Host.Make ("AimCamera", new Vector3 (0f, 1.6f, -0.5f), archer);
		conf.ca_Camera.AddComponent<Camera> ();
		conf.go_DummyArrow = Host.Make ("DummyArrow", new Vector3 (0f, 1.5f, 0.5f), archer);
		conf.ml_Bows = new List<GameObject> ();
		conf.ml_Arrows = new List<GameObject> ();
		GameObject[] flying = new GameObject[3];
		for (int i = 1; i <= 3; i++) {
			conf.ml_Bows.Add (Host.Make ("Bow" + i, archer));
			conf.ml_Arrows.Add (Host.Make ("Arrow" + i, conf.go_DummyArrow));
			flying [i - 1] = Arrow ("FlyingArrow" + i);
		}
		// the touch area's event trigger calls SetCamerapostion
		archer.AddComponent<CameraMovement_Script> ().MyCameraObj = conf.ca_Camera;

		// the HUD
		GameObject canvas = Host.Make ("Canvas");
		ArcheryUIHandler ui = canvas.AddComponent<ArcheryUIHandler> ();
		ui.ShotHUD = Host.Make ("ShotHUD", canvas);
		ui.ArrowPoint = Host.Make ("ArrowPoint", canvas, false);
		ui.WindArrow = Host.Make ("WindArrow", ui.ShotHUD);
		ui.WindPowerText = Host.Label ("WindPowerText", ui.ShotHUD);
		ui.ScoreText = Host.Label ("ScoreText", canvas);
		ui.InsPages = new GameObject[3];
		for (int i = 0; i < 3; i++)
			ui.InsPages [i] = Host.Make ("InsPage" + i, canvas, i == 0);

		// the career level's targets, one shown at a time
		GameObject managers = Host.Make ("Managers");
		managers.AddComponent<AchievementHandler> ();
		LevelManagerScript levels = managers.AddComponent<LevelManagerScript> ();
		levels.Targets = new List<GameObject> ();
		string[] tags = { "Target", "TargetSmall", "TargetGift" };
		float[] sizes = { 6f, 3f, 1f };
		GameObject board = null;
		for (int i = 0; i < 3; i++) {
			GameObject stand = Host.Make ("Stand" + (i + 1), new Vector3 (0f, 1.5f, 30f), null, i == 0);
			levels.Targets.Add (stand);
			GameObject b = Solid ("Board" + (i + 1), tags [i], Vector3.zero, new Vector3 (sizes [i], sizes [i], 0.2f), stand);
			board = board ?? b;
		}
		Solid ("Wall", "Envirionment", new Vector3 (0f, 10f, 60f), new Vector3 (80f, 60f, 1f), null);
		Solid ("Ground", "Untagged", new Vector3 (0f, -0.5f, 30f), new Vector3 (80f, 1f, 60f), null);
		Solid ("Woodstand", "Woodstand", new Vector3 (-8f, 1.5f, 30f), new Vector3 (1f, 3f, 0.5f), null);
		Solid ("Deer", "Animal", new Vector3 (8f, 1f, 30f), new Vector3 (1f, 1.5f, 2f), null);

		// the mini game's balloons
		GameObject mini = Host.Make ("MiniGame");
		mini.AddComponent<GiftBoxScript> ();
		GameObject group = Host.Make ("BalloonGroup", new Vector3 (0f, 8f, 30f), mini);
		mini.AddComponent<BalloonManager> ().Balloons = new List<GameObject> { group };
		Solid ("Balloon", "Target", Vector3.zero, Vector3.one, group);

		GamePlayController gc = Host.Make ("GamePlay").AddComponent<GamePlayController> ();
		gc.ml_Players = new List<GameObject> { archer };
		gc._goMyArrowArray = flying;
		gc.TargetBoard = board;
		gc._imLoadingImage = Host.Make ("LoadingImage", ui.ShotHUD).AddComponent<Image> ();
		gc.GamePlayTimerTxt = Host.Label ("TimeText", canvas);
		gc.GameplayTime = 120f;
		gc.mbTimerUpdate = true;
		gc.mf_MinWind = 0.5f;
		gc.mf_MaxWind = 1.5f;

		// sounds: placeholder clips; _BGSounds is indexed by eBGSoundSource (NOSound has none)
		GameObject sounds = Host.Make ("Sounds");
		SoundsHandler sh = sounds.AddComponent<SoundsHandler> ();
		Host.Set (sh, "_BGSoundsource", Host.Make ("Music", sounds).AddComponent<AudioSource> ());
		Host.Set (sh, "_EffectsSoundssource", Host.Make ("Effects", sounds).AddComponent<AudioSource> ());
		sh._BGSounds = new AudioClip[] { null, Host.Clip ("GameplayMusic") };
		sh._ArrowPull = Host.Clip ("ArrowPull");
		sh._ArrowRelease = Host.Clip ("ArrowRelease");
		sh._ArrowHit = Host.Clip ("ArrowHit");

		Host.Make ("Quality").AddComponent<QualitySettingsInGame> ();
		Host.Make ("FPS").AddComponent<FPSDisplay> ();
	}

	static T Choice<T> (string setting, T value) where T : struct => Enum.TryParse (Environment.GetEnvironmentVariable (setting), out T chosen) ? chosen : value;

	static GameObject Solid (string name, string tag, Vector3 position, Vector3 scale, GameObject parent)
	{
		GameObject go = Host.Make (name, parent);
		go.tag = tag;
		go.transform.localPosition = position;
		go.transform.localScale = scale;
		go.AddComponent<BoxCollider> ();
		go.AddComponent<MeshRenderer> ();
		return go;
	}

	// The flying arrow prefab: shaft (child 0), follow camera (child 1), two trails.
	static GameObject Arrow (string name)
	{
		GameObject arrow = Host.Make (name);
		arrow.AddComponent<BoxCollider> ().size = new Vector3 (0.1f, 0.1f, 0.6f);
		Host.Make ("Shaft", arrow).AddComponent<MeshRenderer> ();
		GameObject cam = Host.Make ("ArrowCamera", new Vector3 (0f, 0.3f, -1.5f), arrow);
		cam.AddComponent<Camera> ();
		cam.AddComponent<MotionBlur> ().enabled = false;
		cam.AddComponent<CameraFollowArrow> ();
		ArrowBehaviuor ab = arrow.AddComponent<ArrowBehaviuor> ();
		ab.myTrail = Host.Make ("Trail1", arrow, false);
		ab.myTrail2 = Host.Make ("Trail2", arrow, false);
		ab._Arrow = arrow;
		ab._hitParticle = EngineHost.Prefab (Host.Make ("HitParticle"));
		ab._goGiftSplash = EngineHost.Prefab (Host.Make ("GiftSplash"));
		return EngineHost.Prefab (arrow);
	}
}
