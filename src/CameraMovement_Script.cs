/*
 * Makes the aiming camera drift. SetCamerapostion records the camera's local angles and starts a
 * self-repeating coroutine. Each run picks a random x/y angle within mfRadius of that start and
 * rotates toward it over 4s. StopmyCoroutine ends the drift and removes any running tween.
 */
using UnityEngine;
using System.Collections;

public class CameraMovement_Script : MonoBehaviour {

	public GameObject MyCameraObj;
	public float mfRadius;
	public float Sensitivity;
	[HideInInspector]
	public bool MbSetpos;
	[HideInInspector]
	public Vector3 mvStartPos;
	[HideInInspector]
	public Vector3 mvStartROt;

	Coroutine Mycorotutine;
	Vector3 Targetpos;
	
	public void SetCamerapostion()
	{
		GamePlayController.Instance.Setpos ();
		Setpos ();
		if (ArcheryUIHandler.Instance) {
			ArcheryUIHandler.Instance.ActivateArrowPoint ();
		}
	}

	void OnEnable()
	{
		// The radius comes from the bow handling table, using iSelectedBows as a 1-based index.
		mfRadius = StaticVariables._BowHandlingSpeed [StaticVariables.iSelectedBows - 1];
	}
	
	// Update is called once per frame
	void Update () {
			FLoatingFunction ();
	}
	
	void Setpos()
	{
		MbSetpos = true;
		// Holds local Euler angles rather than a position; drift targets are offsets around them.
		mvStartPos = MyCameraObj.transform.localEulerAngles;
		Mycorotutine = StartCoroutine (FloatingEffectforBow (0.5f));
	}
	
	private IEnumerator FloatingEffectforBow(float Delay)
	{
		Targetpos =  mvStartPos - Random.insideUnitSphere * mfRadius ;
		Targetpos.z = mvStartPos.z;

		yield return new WaitForSeconds (Delay);
		// Each run schedules the next before tweening, so the first target comes after 0.5s and
		// later ones every 2s.
		Mycorotutine = StartCoroutine (FloatingEffectforBow (2.0f));
		iTween.RotateTo (MyCameraObj, iTween.Hash ("x", Targetpos.x , "y" , Targetpos.y  , 
		                                           "easetype", iTween.EaseType.linear ,
		                                           "time", 4.0f ,
		                                            "islocal" , true));
	}
	
	void FLoatingFunction()
	{
	}
	
	public void StopmyCoroutine()
	{
		MbSetpos = false;
		if (Mycorotutine != null)
			StopCoroutine (Mycorotutine);
		Mycorotutine = null;
		if (MyCameraObj.GetComponent <iTween>())
			Destroy (MyCameraObj.GetComponent <iTween>());
	}
}
