/*
 * Gives the arrow-mounted camera its pull-back and final-hit moves. On enable it stores its local
 * position, snaps z back to it, and after 0.06s tweens a value from 0 to 4. Each update of that
 * value starts a 0.4s move to z minus the value, so the camera ends up 4 units behind its start.
 * FinalHitShow, called by the arrow on impact, eases the camera toward the hit view. High-end
 * devices also get motion blur.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class CameraFollowArrow : MonoBehaviour {

	private Vector3 FirstPos;
	private float Directionval;
	public GameObject myparent;
	private float mfMoveval ;
	private float targetval = 4f;
	private float MoveVAl = 0.5f;


	void OnEnable()
	{
		FirstPos = gameObject.transform.localPosition;
		MoveBackFirst ();
		Invoke ("ZoomOut", 0.06f);
		switch (StaticVariables.mDeviceQuality) {
		
		case eDEVICEQUALITY.Low:
			break;
		
		case eDEVICEQUALITY.Medium:
			break;
		
		case eDEVICEQUALITY.HighEnd :
			Debug.Log ("HIGH END");
			gameObject.GetComponent <MotionBlur>().enabled = true;
			break;
		}
	}

	void MoveBackFirst()
	{
		iTween.MoveTo (gameObject, iTween.Hash ("z", FirstPos.z , "time", 0.05f, "easetype", iTween.EaseType.linear , "islocal" , true));
	}

	public void FinalHitShow(float val)
	{
		if ( StaticVariables.mGameMode != eGameMode.MiniGame) {
			// With val = 1 the camera eases to FirstPos.z - 2, x = 0.5, and yaw -10 degrees over
			// 1s.
			iTween.MoveTo (gameObject, iTween.Hash ("z", FirstPos.z - (targetval - 2f), "x", val * 0.5f, "time", 1.0f, "easetype", iTween.EaseType.easeOutCubic, "islocal", true));
			iTween.RotateTo (gameObject, iTween.Hash ("y", -10f * val, "time", 1.0f, "easetype", iTween.EaseType.easeOutCubic, "islocal", true));
		}
	}

	public void ZoomOut()
	{
		Updateval ();
	}

	void Updateval()
	{
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0 , "to", targetval  , "time", 0.1f ,  
		                                         "easetype", iTween.EaseType.linear ,  "onupdate" , "Gettingval" , "onupdatetarget" , gameObject));
	}

	void Gettingval(float Val)
	{
		mfMoveval = Val;
		iTween.MoveTo (gameObject, iTween.Hash ("z", FirstPos.z - mfMoveval , "time", 0.4f ,
		                                        "easetype", iTween.EaseType.linear, "islocal" , true));
	}

	public void Cameramovement ( float val)
	{
	}
}
