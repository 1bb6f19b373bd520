/*
 * Tracks one parking task stored at index 1 of the saved task array. Start restores a finished
 * task by showing the parked car, while entry of the player car completes the task, saves progress
 * and switches this trigger off.
 */
using UnityEngine;

public class CarParkingTrigger : MonoBehaviour {

    public GameObject Arrow;
    public GameObject ParkedCar;
	// Use this for initialization
	void Start () {
        if (AdsManager._PlayerprogressRef.Tasks[1] == 1)
        {
            ParkedCar.SetActive(true);
            GetComponent<BoxCollider>().enabled = false;
            Arrow.SetActive(false);
        }
        else
        {
            ParkedCar.SetActive(false);
        }
	}

    void OnTriggerEnter(Collider Col)
    {
        if (Col.gameObject.transform.root.name == "C7(Clone)" && Col.gameObject.transform.root.tag=="Player")
        {
            // Only a task still at 0 raises the completion UI and hides the arrow, so a saved 1 is
            // not announced again.
            if (AdsManager._PlayerprogressRef.Tasks[1] == 0)
            {
                UIHandler.instance.CallTaskComplete();
                Arrow.SetActive(false);
            }
            AdsManager._PlayerprogressRef.Tasks[1] = 1;
            AdsManager.SaveData();
            GetComponent<BoxCollider>().enabled = false;
            AdsManager._PlayerprogressRef.HelpCount++;
            AdsManager.SaveData();
        }
     }
}
