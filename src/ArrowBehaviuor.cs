/*
 * Reacts to an arrow's flight and impact: trails switch on when the arrow is enabled and off when
 * it hits something. On collision it asks its follow camera for the final-hit view, then branches
 * on the hit collider's tag: it plays sounds and effects, sticks the arrow to what it hit, hides
 * gift targets and records animal hits. Every collision ends by adding the arrow to the
 * controller's OldArrows, scoring it and freezing its physics. Timed Invokes then chain
 * ResetNextBow into StartTouchAfterHit, which clears the arrow-moving flag so the next shot can
 * start.
 */
using UnityEngine;
using System.Collections;

public class ArrowBehaviuor : MonoBehaviour {

	public GameObject myTrail;
	public GameObject myTrail2;
	public GameObject _hitParticle;
	public GameObject _Arrow;
	public GameObject _goGiftSplash;
	private Quaternion myQuaterion = Quaternion.identity;

	// Use this for initialization
	void OnEnable () {
		// A zero-delay Invoke runs ActivateParticle on a later frame rather than inside OnEnable.
		Invoke ("ActivateParticle", 0f);
	}

	void OnCollisionEnter(Collision col)
	{ 
		// Child index 1 is expected to hold the follow camera; ResetNextBow later destroys that
		// same child.
		if ( gameObject.transform.GetChild (1).GetComponent<CameraFollowArrow> () && GamePlayController.Instance) {
			gameObject.transform.GetChild (1).GetComponent<CameraFollowArrow> ().FinalHitShow (GamePlayController.Instance.mfCamDirection);
			
		}

		// Exact tags are tested first, then substring matches in order, so a tag containing both
		// "Target" and "Animal" takes the target branch.
		if (col.collider.tag == "Envirionment" || col.collider.tag == "Untagged") {
			DeactivateParticle ();
			// A miss readies the next bow after 0.05s but only removes the arrow after 1.06s.
			Invoke ( "DestroyingArrow" , 1.06f);
			Invoke ("ResetNextBow", 0.05f);
		} 
		else if (col.collider.tag.Contains ( "Target")) {
			if (SoundsHandler.Instance) {
				SoundsHandler.Instance.OnPlayEffect (eEffectSoundSource.ArrowHit);
			}
			DeactivateParticle ();
			GameObject hitParticleObj = Instantiate (_hitParticle);
			hitParticleObj.transform.position = gameObject.transform.position;
			Destroy (hitParticleObj , 0.5f);
			gameObject.name = "OldArrow";
			// Setting transform.parent keeps the world position, so the arrow stays where it hit
			// but then moves with the target's parent object.
			gameObject.transform.eulerAngles = new Vector3 (0, 0, 0);
			Invoke ("ResetNextBow" , 1.25f);
			gameObject.transform.parent = col.transform.parent;
			if ( StaticVariables.mGameMode == eGameMode.CareerLevel) {
				LevelManagerScript.Instance.TargetChanging ( col.transform.parent.gameObject);
			}
			// Outside the mini game, a gift hit hides the arrow and the target and puts a splash 1
			// unit below the target.
			if ( StaticVariables.mGameMode != eGameMode.MiniGame && col.collider.tag == "TargetGift") {
				this.gameObject.GetComponentInChildren <MeshRenderer>().enabled = false;
				// For an animal, the parent's renderer is hidden too and the hit counts towards
				// animal achievements.
				if ( col.gameObject.transform.parent.tag == "Animal") {
					col.gameObject.GetComponent <MeshRenderer>().enabled = false;
					col.gameObject.transform.parent.GetComponent <MeshRenderer>().enabled = false;
					if ( AchievementHandler.Instance) {
						AchievementHandler.Instance.HitAnimals ();
					}
				}
				else {
					col.gameObject.GetComponent <MeshRenderer>().enabled = false;
				}
				GameObject goSplash = Instantiate (_goGiftSplash);
				goSplash.transform.position = col.transform.position + new Vector3 (0 , -1f , 0 );	
				// The coroutine re-shows renderers after 2s only if the object still exists;
				// outside time-based mode it is destroyed at 1.26s, so the restore only takes
				// effect in time-based mode.
				StartCoroutine (ActivatingObjects (col.gameObject));
				if ( StaticVariables.mGameMode != eGameMode.TimeBased)
					Destroy ( col.gameObject , 1.26f);
				Destroy ( goSplash , 1.25f);
				
			}
			// In the mini game, every target hit hides the arrow and notifies the balloon and gift
			// box managers when they exist.
			if ( StaticVariables.mGameMode == eGameMode.MiniGame) {
				this.gameObject.GetComponentInChildren <MeshRenderer>().enabled = false;
				if ( BalloonManager.Instance)
					BalloonManager.Instance.DeleteingFromList ( col.transform.parent.gameObject);
				if ( GiftBoxScript.Instance)
					StartCoroutine ( GiftBoxScript.Instance.GiftBoxCollission ( col.transform.gameObject));
				

				// A target with children loses only its first child after 0.3s; a childless one is
				// hidden, splashed and destroyed.
				if (col.gameObject.transform.childCount > 0) {
					Destroy (col.gameObject.transform.GetChild (0).gameObject, 0.3f);
				} else {
					col.gameObject.GetComponent <MeshRenderer>().enabled = false;
					GameObject goSplash = Instantiate (_goGiftSplash);
					goSplash.transform.position = col.transform.position + new Vector3 (0, -1f, 0);
					Destroy (col.gameObject, 1.26f);
					Destroy (goSplash , 1.25f);
				}
				
			}
		} 
		else if (col.collider.tag.Contains ( "Woodstand")) {
			if (SoundsHandler.Instance) {
				SoundsHandler.Instance.OnPlayEffect (eEffectSoundSource.ArrowHit);
			}
			DeactivateParticle ();
			GameObject hitParticleObj = Instantiate (_hitParticle);
			hitParticleObj.transform.position = gameObject.transform.position;
			Destroy (hitParticleObj , 0.5f);
			gameObject.name = "OldArrow";
			gameObject.transform.eulerAngles = new Vector3 (0, 0, 0);
			Invoke ("ResetNextBow" , 1.25f);
			gameObject.transform.parent = col.transform;
		}
		else if ( col.collider.tag.Contains("Animal")) {
			if (SoundsHandler.Instance) {
				SoundsHandler.Instance.OnPlayEffect (eEffectSoundSource.ArrowHit);
			}
			DeactivateParticle ();
			GameObject hitParticleObj = Instantiate (_hitParticle);
			hitParticleObj.transform.position = gameObject.transform.position;
			Destroy (hitParticleObj , 0.5f);
			gameObject.name = "OldArrow";
			gameObject.transform.eulerAngles = new Vector3 (0, 0, 0);
			Invoke ("ResetNextBow" , 1.25f);
			gameObject.transform.parent = col.transform;
			if ( AchievementHandler.Instance) {
				AchievementHandler.Instance.HitAnimals ();
			}
		}
		// Runs after every branch, including tags matched by none, so each collision is recorded
		// and scored.
		GamePlayController.Instance.OldArrows.Add (this.gameObject);
		// Scores against the collider's first child when it has one, otherwise against the
		// collider object itself.
		if (col.gameObject.transform.childCount > 0) {
			GamePlayController.Instance.ScoreCalcluation (col.gameObject.transform.GetChild (0).gameObject, this.gameObject, col.collider.tag);
		} else {
			GamePlayController.Instance.ScoreCalcluation (col.gameObject, this.gameObject, col.collider.tag);			
		}
		// Kinematic stops physics, so the arrow stays stuck where it landed.
		GetComponent <Rigidbody>().isKinematic = true;
	}


	void Update () {
		if (myTrail != null) {
			// Adds the arrow's current Euler angles as a rotation every frame, so the trail's spin
			// accumulates.
			myTrail.transform.Rotate (_Arrow.transform.eulerAngles);
		}
		if(myTrail2 != null){
			myTrail2.transform.Rotate (_Arrow.transform.eulerAngles);
		}
	}

	void DestroyingArrow()
	{
		if (gameObject) {
			Destroy (this.gameObject);
		}
	}

	void ResetNextBow()
	{
		GamePlayController.Instance.ResetNextBow ();
		if (gameObject.transform.childCount > 0) {
			Destroy (gameObject.transform.GetChild (1).gameObject);
		}
		// For a target hit, input resumes at 1.25 + 0.5 = 1.75s after impact; for a miss, at 0.05
		// + 0.5 = 0.55s.
		Invoke ( "StartTouchAfterHit" ,0.5f);
	}

	void StartTouchAfterHit()
	{
		//Giving wind effect	
		GamePlayController.Instance.WindEffectingArrow();
		
		StaticVariables.mb_IsArrowMoving = false;
		if (StaticVariables.isTutorialMode) {
			// In the tutorial, each finished shot advances one instruction page.
			ArcheryUIHandler.Instance.currentInsPage++;
			ArcheryUIHandler.Instance.ShowIns ();
		}
	}



	void ActivateParticle()
	{
		myTrail.SetActive (true);
		myTrail2.SetActive (true);
	}

	public void DeactivateParticle()
	{
		myTrail.SetActive (false);
		myTrail2.SetActive (false);
	}

	IEnumerator ActivatingObjects (GameObject obj)
	{
		// Waits longer than the 1.26s destroy delay used outside time-based mode.
		yield return new WaitForSeconds (2f);
		if (obj != null) {
			obj.gameObject.GetComponent <MeshRenderer>().enabled = true;
			if ( obj.gameObject.transform.parent.tag == "Animal")
				obj.gameObject.transform.parent.GetComponent <MeshRenderer>().enabled = true;
		}
	}
}
