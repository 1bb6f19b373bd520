/*
 * Lets a liftable dummy car be blown up and later restored. Start records the spawn pose, material
 * color and name. CanBlast blackens the material, retags and renames the car, and
 * ResetCarToOriginalPos undoes each change and moves the car back under the AfterRamp dummy-car
 * parent.
 */
using UnityEngine;

public class DummyCarsLiftBlast : MonoBehaviour {

    public Material NormalMat;
    Vector3 BeforePos;
    Quaternion BeforeRot;
    public GameObject BlastParticle;
    public GameObject CarSmoke;
    string CarName;
    Color saveColor;
	// Use this for initialization
	void Start () {
        BeforePos = gameObject.transform.position;
        BeforeRot = gameObject.transform.rotation;
        saveColor = NormalMat.color;
        CarName = name;
	}	
   public void PosNRotation() {
       gameObject.transform.position = BeforePos;
       gameObject.transform.rotation = BeforeRot;
       gameObject.transform.SetParent(AfterRamp.instance.DummyCars.transform);
    }
   public void CanBlast() {
       BlastParticle.SetActive(true);
       // This changes NormalMat itself, so every renderer sharing that material turns black until
       // the reset.
       NormalMat.color = Color.black;
       gameObject.tag = "Untagged";
       CarSmoke.SetActive(true);
       gameObject.name = "Blast";
  }
   public void ResetCarToOriginalPos() {
       BlastParticle.SetActive(false);
       gameObject.tag = "LiftableObject";
       PosNRotation();
       NormalMat.color = saveColor;
       CarSmoke.SetActive(false);
       gameObject.name = CarName;
   }
}
