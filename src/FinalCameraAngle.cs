/*
 * Plays a finishing camera shot when the player's vehicle reaches this trigger. On entry, the
 * vehicle gets a forward push and its constraints are released. The HUD canvases are hidden, and a
 * dedicated camera follows the vehicle while Update keeps the two gameplay cameras off. After 1.5
 * seconds, MainCameraOn restores the main camera, ends the shot and stops the player's physics.
 */
using UnityEngine;

public class FinalCameraAngle : MonoBehaviour
{
    public GameObject CameraToShow;
    public GameObject TempObj;
    public bool FinalModeOn;
    public static FinalCameraAngle instance;
    public GameObject[] TotalCanvas;
    // Use this for initialization
    void Start()
    {
        // Assigned in Start, so access through instance before this object has started finds no
        // instance.
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        // TempObj is what the shot follows: it is set on trigger entry and cleared in
        // MainCameraOn, which ends the per-frame camera override.
        if (TempObj)
        {
            bool Temp = true;
            CamChange.G.GetComponent<Camera>().enabled = Temp;
            if (Temp == true)
            {
                // As written, each camera is enabled and then disabled in the same frame, so both
                // CamChange.G and CamChange.Go end up off while the shot runs.
                CamChange.G.GetComponent<Camera>().enabled = false;
            }
            Temp = true;
            CamChange.Go.GetComponent<Camera>().enabled = Temp;
            if (Temp == true)
            {
                CamChange.Go.GetComponent<Camera>().enabled = false;
            }
            CameraToShow.SetActive(true);
            // The camera aims at the root of the collider, that is the whole vehicle rather than
            // the part that touched the trigger.
            CameraToShow.transform.LookAt(TempObj.transform.root);
        }
    }

    public void MainCameraOn()
    {
        CamChange.G.GetComponent<Camera>().enabled = true;
        FinalModeOn = true;
        TempObj = null;
        CameraToShow.SetActive(false);
        PlayerMove.instance.StopAllPhysicsCal();
    }

    public void AllControlsOff()
    {
        for (int i = 0; i < TotalCanvas.Length; i++)
        {
            TotalCanvas[i].SetActive(false);
        }
    }

    void OnTriggerEnter(Collider Col)
    {
        if (Col.gameObject.transform.root.gameObject.tag == "Player" && TempObj == null)
        {
            TempObj = Col.gameObject;
            Rigidbody RealCar = TempObj.transform.root.GetComponent<Rigidbody>();
            // The root must carry a Rigidbody. The push uses world forward, not the vehicle's own
            // facing, and clearing the constraints lets the vehicle tumble freely.
            RealCar.AddForce(Vector3.forward * 5f, ForceMode.Impulse);
            RealCar.constraints = RigidbodyConstraints.None;
            if (Audio.instance)
            {
                Audio.instance.VehicleSound.clip = null;
                Audio.instance.OnButtonClick(Audio.instance.CameraPosChangeClip);
            }
            AllControlsOff();
            // The 1.5-second delay is how long the shot lasts before control returns to the main
            // camera.
            Invoke("MainCameraOn", 1.5f);
        }
    }
}
