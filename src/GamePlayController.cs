/*
 * Runs one shot at a time. At start the chosen player, bow and arrow are switched on. A press
 * starts a 10-second iTween countdown on the loading image and plays the draw animation, and
 * dragging a touch turns the player within ±20 degrees. Letting go, or the countdown reaching
 * zero, spawns a gravity-free physics arrow at the dummy arrow's pose and pushes it with a forward
 * force plus a wind force. The flags mbTap, mbShoot and mbAutoShoot gate these steps, and
 * ResetNextBow clears them and restores the saved poses before the next shot. Update does nothing
 * outside the GamePlay state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/* --------------------------------------------------------------------------
 * OPERATIONS INVOLVED :
 * 					1. HOLD THE BOW TO TAKE AIM (USER CAN LEFT RIGHT & UP DOWN)
 * 					2. WHILE PRESSING THE BOW, THE TIMER STARTS AUTOMATICALLY PULLING THE ARROW
 * 					3. IF THE USER DOESN'T RELEASE, THE ARROWS AUTOMATICALLY SHOOT
 * 					4. WIND WILL BE AFFECTING THE ARROW FOR SOME LEVELS (Which will be magnitude)
 * 					5. THE ARROW HAS A FIXED ROTATION VALUE WHICH CAN'T BE ALTERED
 * 					
 * ------------------------------------------------------------------------ */
public class GamePlayController : MonoBehaviour
{
	/// <summary>
	/// Awake always overwrites this, OnEnable fills it only if empty, and OnDisable clears it, so
	/// callers must expect null.
	/// </summary>
	public static GamePlayController Instance;
	/// <summary>
	/// Set by Setpos and cleared only by ResetNextBow. While it is true, dragging rotates the bow
	/// and the countdown can auto-shoot.
	/// </summary>
	[HideInInspector]
	public bool mbTap;		// NOT TO CONFUSE WITH ML_TAP!! THIS ONE IS TO CHECK IF THE TAP ANIM HAS PLAYED

	public GameObject goPlayer;
	/// <summary>
	/// Indexed by StaticVariables.iSelectedArrows - 1, so arrow numbers start at 1.
	/// </summary>
	public GameObject[] _goMyArrowArray;
	[HideInInspector]
	public GameObject targetCamara;
	public GameObject goArrowDummy;
	/// <summary>
	/// Set at start from the selected bow's _BowSpeed entry and multiplied by the camera's forward
	/// vector at launch.
	/// </summary>
	public float ForceSpeed;
	public float mfTotalDistace;

	public List<GameObject> OldArrows = new List<GameObject> ();

	public GameObject TargetBoard;

	// ANIMAT
	public Animator myanimator;

	// PRIVATE VARIABLES
	Vector3 mvStartPosArrow;
	Vector3 mvStartRotArrow;
	/// <summary>
	/// These four poses are captured once in InitializingPlayer and written back by ResetNextBow.
	/// </summary>
	Vector3 _SetCamaerapos;
	Vector3 SetCamrotation;
	Vector3 _setplayerRotation;
	Vector3 _setplayerPosition;
	GameObject _MyArrow;
	/// <summary>
	/// One third of mfTotalDistace. It is both the zoom jump and the depth at which wind and the
	/// follow camera start.
	/// </summary>
	float ZoomingDistance;
	bool mbZoom;
	bool mbWindEffect;
	bool mbShoot;

	GameObject MyPLayerChild;

	[Space]
	public List<GameObject> ml_Players;

	/// <summary>
	/// A drag of 100 pixels held for one frame at 60 fps turns the bow by 100 * 0.15 / 60 = 0.25
	/// degrees.
	/// </summary>
	private float mfRotationSpeed = 0.15f;


	// FUNCTIONS FOR BOW ROTATION
	[Header ("BowController")]
	bool mb_Touch;      // For checking if mouse/touch  is down or up.  It's updated once on every touch condition. 
	Vector2 VMouseStart;          
	Vector2 vMouseEnd;
	Vector2 mfDeltaPosition;
	public Image _imLoadingImage;
	Vector3 CurrentRotation;
	Vector3 LimitAngle;
	public float BowMaxRotAngle;

	bool mbAutoShoot;
	/// <summary>
	/// Length in seconds of the countdown before the arrow shoots itself.
	/// </summary>
	private float TimeForFill = 10f;
	float WindPowervalue = 1f;


	// WIND CONTROL
	[Header ("Wind Control")]
	private float mfWindSpeed;
	private float mfWind_X;
	private float mfWnind_Y;
	private float mfWind_XVAl;
	private float mfWind_YVAL;
	/// <summary>
	/// Scales the unit wind direction, so the wind components range from -3 to 3.
	/// </summary>
	private float mfWindPower = 3f;

	bool mbZoomOut;
	Vector3 ZoomedPosition;
	[HideInInspector]
	public float mfCamDirection;



	Coroutine Mycoroutine;

	#region Archery_Score_Generate_Function
	// SCORE GENERATION OF GAME
	[Header ("Score Prpertice")]
	int miScore;
	[HideInInspector]
	public int TargetScore;

	public float GameplayTime;
	public float mf_MinWind;
	public float mf_MaxWind; // 2.WIND MINIMUM, 3.WIND MAXIMUM
	public Text GamePlayTimerTxt;
	public bool mbTimerUpdate;
	#endregion

	void Awake ()
	{
		Instance = this;
	}
	void OnEnable ()
	{
		if (Instance == null) {
			Instance = this;
		}
		goPlayer = GameObject.Find ("PlayerFinal");
	}

	void OnDisable ()
	{
		if (Instance != null) {
			Instance = null;
		}
	}
	void Start ()
	{
		// The fields filled by InitializingPlayer, such as myanimator and targetCamara, stay null
		// for this 0.01 second delay.
		Invoke ("InitializingPlayer", 0.01f);
	}
	void InitializingPlayer ()
	{
		// Selections are 1-based. The camera and player poses must be saved before anything moves
		// them, because ResetNextBow restores exactly these values.
		MyPLayerChild = ActivatingPlayer (StaticVariables.iSelectedGloves);
		MyPLayerChild.GetComponent<PlayerConfiguration> ().ActivatingBows (StaticVariables.iSelectedBows);
		MyPLayerChild.GetComponent<PlayerConfiguration> ().ActivatingArrow (StaticVariables.iSelectedArrows);
		myanimator = MyPLayerChild.GetComponent<Animator> ();
		targetCamara = MyPLayerChild.GetComponent<PlayerConfiguration> ().ca_Camera.gameObject;
		goArrowDummy = MyPLayerChild.GetComponent<PlayerConfiguration> ().go_DummyArrow.gameObject;
		_SetCamaerapos = targetCamara.transform.position;
		SetCamrotation = targetCamara.transform.localEulerAngles;
		_setplayerRotation = goPlayer.transform.eulerAngles;
		_setplayerPosition = goPlayer.transform.position;
		FindingDistanceFromTarget ();
		WindEffectingArrow ();
		// Each per-item table is indexed by the selection minus one.
		myanimator.speed = StaticVariables._BowAnimationSpeed [StaticVariables.iSelectedBows - 1];
		ForceSpeed = StaticVariables._BowSpeed [StaticVariables.iSelectedBows - 1];
		mfWindSpeed = StaticVariables._ArrowWindResistance [StaticVariables.iSelectedArrows - 1];
	}

	/// <summary>
	/// Hides every player, then shows entry PlayerNo - 1. A value of 0 or one past the list size
	/// throws.
	/// </summary>
	GameObject ActivatingPlayer (int PlayerNo)
	{
		for(int i=0;i<ml_Players.Count;i++)
		{
			ml_Players [i].SetActive (false);
		}
		ml_Players [PlayerNo - 1].SetActive (true);
		return ml_Players [PlayerNo - 1].gameObject;
	}

	public void Setpos ()							// USED FOR UI EVENT TRIGGER
	{
		// Repeated UI triggers during one draw would otherwise start extra countdown tweens.
		if (mbTap) { // CHECKING TO AVOID MULTIPLE CALLS WHICH PRODUCE MULITPLE ANIMATIONS
			return;
		}

		mbTap = true;				// Just a Reference. This value will be updated once on Every Tap
		FreeBowRelease ();
		myanimator.SetBool ("Tap", true);
		myanimator.SetBool ("Idle", false);
	}

	void Update ()
	{
		if (StaticVariables.mGameState != eGameState.GamePlay) {
			return;
		}
		TouchCheckFOrShooting ();
		TapToAttack ();
		ApplyingForceTOArrow ();
		TimerReduce ();
	}

	#region TapBetweenIdleAndFire
	void TapToAttack ()
	{

		// By operator precedence this reads (upper half && !mbTap) || mbAutoShoot || arrow moving
		// || later tutorial page. So upper-half presses are ignored only before a draw has
		// started.
		if (Input.mousePosition.y >= (Screen.height / 2) && (!mbTap) || mbAutoShoot || StaticVariables.mb_IsArrowMoving || (StaticVariables.isTutorialMode && ArcheryUIHandler.Instance.currentInsPage > 2)) {
			return;
		}

		if (Input.GetMouseButtonDown (0)) {
			// mb_Touch is updated earlier in the same Update by TouchCheckFOrShooting.
			if (!mbTap && mb_Touch) {

				if (SoundsHandler.Instance) {
					SoundsHandler.Instance.OnPlayEffect (eEffectSoundSource.ArrowPull);
				}
				// ANIM WHILE TAPPING TO LOAD ARROW
				myanimator.SetBool ("Tap", true);
				myanimator.SetBool ("Idle", false);
			}
		} else if (Input.GetMouseButtonUp (0)) {
			
			if (mbTap && !mbShoot) {
				
				// The pose is read before MoveArrowFunction hides the dummy arrow.
				mvStartPosArrow = goArrowDummy.transform.position;
				mvStartRotArrow = goArrowDummy.transform.eulerAngles;
				MoveArrowFunction ();

				targetCamara.SetActive (false);
			} else if (!targetCamara.GetComponent<iTween>() && !myanimator.GetBool ("Idle")) {
				myanimator.SetBool ("Tap", false);
				myanimator.SetBool ("Idle", true);

			}
		}
	}
	/// <summary>
	/// mbShoot blocks a second release for this shot. Gravity is off, so the arrow's path comes
	/// only from the two launch forces. Continuous collision detection keeps a fast arrow from
	/// passing through the board between physics steps.
	/// </summary>
	private void MoveArrowFunction ()
	{

		if (SoundsHandler.Instance) {
			SoundsHandler.Instance.OnPlayEffect (eEffectSoundSource.ArrowRelease);
		}
		mbShoot = true;
		goArrowDummy.SetActive (false);
		_MyArrow = Instantiate (_goMyArrowArray [StaticVariables.iSelectedArrows - 1]);
		_MyArrow.transform.position = mvStartPosArrow;
		_MyArrow.transform.eulerAngles = mvStartRotArrow;
		_MyArrow.AddComponent<Rigidbody> ();
		_MyArrow.GetComponent<Rigidbody> ().collisionDetectionMode = CollisionDetectionMode.Continuous;
		_MyArrow.name = "_Arrow";
		_MyArrow.GetComponent<Rigidbody> ().useGravity = false;
		_MyArrow.GetComponent<Rigidbody> ().AddForce (targetCamara.transform.forward * ForceSpeed);
		// Uses whatever mfWind_XVAl and mfWind_YVAL hold at launch. These are set by
		// AddX_Direction and AddY_Direction, or zeroed by WindCancelAction. For example,
		// WindPowervalue 2, mfWind_XVAl 3 and mfWindSpeed 0.5 give an x force of 3.
		_MyArrow.GetComponent<Rigidbody> ().AddForce (new Vector3 (mfWind_XVAl * WindPowervalue, mfWind_YVAL * WindPowervalue, 0f) * mfWindSpeed);
		// While this is set, TapToAttack ignores input until the flag is cleared.
		StaticVariables.mb_IsArrowMoving = true;

		myanimator.SetBool ("Tap", false);
		myanimator.SetBool ("Idle", true);

		// Removing the countdown tween stops UpdateFillAmount from firing an automatic second
		// shot.
		if (_imLoadingImage.GetComponent<iTween>()) {
			Destroy (_imLoadingImage.GetComponent<iTween>());
		}
		ArcheryUIHandler.Instance.DeactivateUI ();
		ArcheryUIHandler.Instance.DeactivateArrowPoint ();
		goPlayer.GetComponentInChildren<CameraMovement_Script> ().StopmyCoroutine ();
	}

	/// <summary>
	/// Must run before the next shot, since mbTap and mbShoot otherwise stay true and block
	/// drawing.
	/// </summary>
	public void ResetNextBow ()
	{
		targetCamara.SetActive (true);
		goPlayer.transform.localEulerAngles = _setplayerRotation;
		goArrowDummy.SetActive (true);
		goPlayer.transform.position = _setplayerPosition;
		targetCamara.transform.position = _SetCamaerapos;
		targetCamara.transform.localEulerAngles = SetCamrotation;
		mbZoom = false;
		mbWindEffect = false;
		mbTap = false;
		mbAutoShoot = false;
		mbZoomOut = false;
		_imLoadingImage.fillAmount = 1f;
		_MyArrow = null;
		mbShoot = false;
		goPlayer.GetComponentInChildren<CameraMovement_Script> ().StopmyCoroutine ();
	}
	#endregion

	#region MOUSE_AND_TOUCH

	void TouchCheckFOrShooting ()
	{
		// Only the first touch is read. Positions come from Input.mousePosition, which Unity moves
		// with the first touch by default.
		if (Input.touchCount > 0) {
			Touch[] touch = Input.touches;
			if (touch [0].phase == TouchPhase.Began) {
				mb_Touch = true;
				VMouseStart = Input.mousePosition;
			} else if (touch [0].phase == TouchPhase.Ended || touch [0].phase == TouchPhase.Canceled) {
				mb_Touch = false;
			} else if (mb_Touch && mbTap) {				 // IF TOUCH IS TRUE

				// The offset is measured from where the touch began, not from the last frame.
				// Holding a dragged finger still therefore keeps turning the bow at a rate set by
				// the offset.
				mfDeltaPosition.y = VMouseStart.y - Input.mousePosition.y;
				mfDeltaPosition.x = VMouseStart.x - Input.mousePosition.x;

				RotateBowFunction (goPlayer, mfDeltaPosition);
			}
		}
	}

	// BOW ROTATION CALCULATION FUNCTON
	void RotateBowFunction (GameObject Obj, Vector2 val)
	{
		// A vertical drag pitches the bow around x, and a horizontal drag turns it around y in the
		// opposite sign.
		CurrentRotation = new Vector3 (val.y * mfRotationSpeed * Time.deltaTime, -(val.x * mfRotationSpeed) * Time.deltaTime, 0f);

		Obj.transform.Rotate (CurrentRotation, Space.World);

		LimitAngle = Obj.transform.eulerAngles;
		// World-space rotation can add roll, so z is forced back to zero.
		LimitAngle.z = 0;
		// Euler angles come back in the range 0 to 360. They are mapped to -180 to 180 so the
		// clamps work, for example 350 becomes -10.
		if (LimitAngle.y > 180) {
			LimitAngle.y -= 360;
		}
		if (LimitAngle.x > 180) {
			LimitAngle.x -= 360;
		}

		// Both axes are clamped to ±20 degrees, for example -27 becomes -20.
		if (LimitAngle.y < -20f) {
			LimitAngle.y = -20f;
		} else if (LimitAngle.y > 20f) {
			LimitAngle.y = 20f;
		}

		if (LimitAngle.x < -20f) {
			LimitAngle.x = -20f;
		} else if (LimitAngle.x > 20f) {
			LimitAngle.x = 20f;
		}
		Obj.transform.eulerAngles = LimitAngle;
	}

	void FreeBowRelease ()
	{
		// Counts linearly from 360 down to 0 over TimeForFill seconds, calling UpdateFillAmount on
		// this object each update.
		iTween.ValueTo (_imLoadingImage.gameObject, iTween.Hash ("from", 360,
			"to", 0,
			"time", TimeForFill,
			"easetype", iTween.EaseType.linear,
			"onupdate", "UpdateFillAmount",
			"onupdatetarget", gameObject));
	}

	void UpdateFillAmount (float Val)
	{
		// For example, a value of 180 gives a fill of 0.5.
		float FillVal = Val / 360;

		// Zero is reached only at the tween's end. The arrow then shoots with the same steps as a
		// release, and the fill is reset to full.
		if (FillVal == 0 && mbTap) {											// AUTO SHOOTING OCCURRING
			mbAutoShoot = true;
			mvStartPosArrow = goArrowDummy.transform.position;
			mvStartRotArrow = goArrowDummy.transform.eulerAngles;
			MoveArrowFunction ();

			targetCamara.SetActive (false);

			if (_imLoadingImage.GetComponent<iTween>()) {
				Destroy (_imLoadingImage.GetComponent<iTween>());
			}
			FillVal = 1f;
		}

		_imLoadingImage.fillAmount = FillVal;
	}


	#endregion


	#region WIND CALCULATION
	/// <summary>
	/// Other game modes keep the previous WindPowervalue, which starts at 1.
	/// </summary>
	void WindSettingsForArrow (float angleToRotate)
	{
		if (StaticVariables.mGameMode == eGameMode.TimeBased) {
			switch (StaticVariables.mModeDifficulty) {
			case eModeDifficulty.Easy:
				{
					WindPowervalue = UnityEngine.Random.Range (0, 0.5f);
					break;
				}
			case eModeDifficulty.Medium:
				{
					WindPowervalue = UnityEngine.Random.Range (1f, 2.2f);
					break;
				}
			case eModeDifficulty.Hard:
				{
					WindPowervalue = UnityEngine.Random.Range (2.5f, 3.5f);
					break;
				}
			case eModeDifficulty.VeryHard:
				{
					WindPowervalue = UnityEngine.Random.Range (5f, 7.5f);
					break;
				}
			}
		} else if (StaticVariables.mGameMode == eGameMode.CareerLevel) {
			// The career range comes from mf_MinWind and mf_MaxWind set in the inspector.
			WindPowervalue = UnityEngine.Random.Range (mf_MinWind, mf_MaxWind);
		}

		ArcheryUIHandler.Instance.SetWindEffect (WindPowervalue, angleToRotate);
	}

	public void WindEffectingArrow ()
	{
		// The integer overload returns a whole angle from 0 to 359.
		float angle = UnityEngine.Random.Range (0, 360);
		WindSettingsForArrow (angle);
		angle *= Mathf.Deg2Rad;
		// Produces a unit direction, for example 90 degrees gives (0, 1).
		mfWind_X = Mathf.Cos (angle);
		mfWnind_Y = Mathf.Sin (angle);
	}

	void FindingDistanceFromTarget ()
	{
		Debug.Log ("Target Obj ::" + TargetBoard.name);
		// Measured once at start from the player's starting position.
		mfTotalDistace = Vector3.Distance (TargetBoard.transform.position, goPlayer.transform.position);
		ZoomingDistance = mfTotalDistace / 3f;
		Debug.Log ("Target DIS ::" + ZoomingDistance);
	}

	// THIS FUNCTION IS BEING CALLED ON UI BUTTON Click
	public void ZoomButtonClick ()
	{

		// Zooms only once per shot. The player moves forward along world z from the saved start,
		// not from where it currently stands.
		if (!mbZoom) {
			ZoomedPosition = _setplayerPosition;
			ZoomedPosition.z += ZoomingDistance;

			goPlayer.transform.position = ZoomedPosition;

			mbZoom = true;
		}
	}

	public void WindCancelAction ()
	{
		// mbWindEffect stops ApplyingForceTOArrow from restarting the wind tweens. ResetNextBow
		// clears it.
		mbWindEffect = true;
		mfWind_XVAl = 0f;
		mfWind_YVAL = 0f;
	}

	/// <summary>
	/// Runs every frame while the arrow is past ZoomingDistance. The 0.01 second tweens end with
	/// the components equal to direction * mfWindPower, for example angle 0 gives (3, 0).
	/// </summary>
	void AddingForcetoArrow ()
	{
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0f,
			"to", mfWind_X,
			"time", 0.01f,
			"easetype", iTween.EaseType.linear,
			"onupdate", "AddX_Direction",
			"onupdatetarget", gameObject));

		iTween.ValueTo (gameObject, iTween.Hash ("from", 0f,
			"to", mfWnind_Y,
			"time", 0.01f,
			"easetype", iTween.EaseType.linear,
			"onupdate", "AddY_Direction",
			"onupdatetarget", gameObject));
	}

	void AddX_Direction (float Val)
	{
		mfWind_XVAl = Val * mfWindPower;
	}

	void AddY_Direction (float val)
	{
		mfWind_YVAL = val * mfWindPower;
	}

	void CheckCameraDirection ()
	{
		if (_MyArrow == null) {
			return;
		}
		// The sign is -1 when the arrow has drifted left of the start x, otherwise it is 1.
		if (_MyArrow.transform.position.x < _setplayerPosition.x) {
			mfCamDirection = -1f;
		} else {
			mfCamDirection = 1f;
		}
	}
	void ApplyingForceTOArrow ()
	{

		if (_MyArrow == null) {
			return;
		}

		if (!_MyArrow.GetComponentInChildren<iTween> ()) {
			// Sets mbZoomOut once the arrow is ahead of the player and has more than one child,
			// but only while no iTween is running on it.
			if (_MyArrow.transform.position.z > _setplayerPosition.z && _MyArrow.transform.childCount > 1) {
				if (!mbZoomOut) {
					mbZoomOut = true;
				}
			}
		}

		if (_MyArrow.transform.position.z > _setplayerPosition.z + ZoomingDistance) {

			if (!mbWindEffect) {
				AddingForcetoArrow ();
			}
			if (_MyArrow != null) {
				// GetChild(1) needs at least two children under the arrow.
				_MyArrow.transform.GetChild (1).GetComponent<CameraFollowArrow> ().Cameramovement (mfCamDirection);
			}
		}
		// The sign is updated after Cameramovement, so the camera uses the value from the previous
		// frame.
		CheckCameraDirection ();
	}
	#endregion

	#region SCORE CALCULATION

	/// <summary>
	/// The score comes from the board's half-width divided by the hit's distance from the board
	/// centre. With a half-width of 1, hitting 0.5 away on "Target" gives value 2 and a score of 3,
	/// while a hit closer than 0.25 scores 10. A tag that contains "Target" but matches none of the
	/// three names keeps the last score.
	/// </summary>
	public void ScoreCalcluation (GameObject TargetBoardObj, GameObject Arrow, string TagName)
	{
	
		if (TagName.Contains ("Target")) {
			float Target_Arrow_DIS = Vector3.Distance (TargetBoardObj.transform.position, Arrow.transform.position);
			// GetComponentInParent also searches the object itself first.
			float TargetScale = TargetBoardObj.GetComponentInParent<MeshRenderer> ().bounds.size.x / 2f;
			float value = TargetScale / Target_Arrow_DIS;
			if (TagName == "Target") {
				if (value > 4f) {
					miScore = 10;
				} else {
					miScore = (int)(value * 1.5f);
				}
			}
			if (TagName == "TargetSmall") {
				if (value > 3f) {
					miScore = 15;
				} else {
					miScore = (int)(value * 2f);
				}
			}
			if (TagName == "TargetGift") {
				miScore = 10;
			}
		} else {
			miScore = 0;
		}

		StartCoroutine (ArcheryUIHandler.Instance.OnUpdateScore (miScore));
	}
	void TimerGamePlay ()
	{
		GameplayTime -= ((int)Time.deltaTime) * 60;

		// For example, 125 seconds shows as "02 : 05".
		int Min = (int)(GameplayTime / 60f);
		int Sec = (int)(GameplayTime % 60f);

		GamePlayTimerTxt.text = string.Empty + Min.ToString ("00") + " : " + Sec.ToString ("00");
	}

	void TimerReduce ()
	{
		// Counts down only in the time-based mode while mbTimerUpdate is set, and stops at zero.
		// Other modes blank the timer text.
		if (StaticVariables.mGameMode == eGameMode.TimeBased) {
			if (mbTimerUpdate) {
				if (GameplayTime > 0) {
					GameplayTime -= Time.deltaTime;
					TimerGamePlay ();
				} else {
					Debug.Log ("LEVEL FAIL TIMER");
					mbTimerUpdate = false;
				}
			}
		} else {

			GamePlayTimerTxt.text = string.Empty;
		}
	}
	#endregion
}
