/*
 * Repairs a player car that stays in this zone. Entry starts a timed routine that waits 1.5
 * seconds and shows smoke for 3 seconds. It then resets health on the car root's AiTargetChange,
 * re-enables the car exit button and hides the repair hint. Leaving the zone hides the smoke and,
 * for the player, cancels the routine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class RepairTrigger : MonoBehaviour {
    public GameObject[] SmokeParticle;
    /// <summary>
    /// Root object of the player collider that started the routine; the routine repairs this car.
    /// </summary>
    GameObject T;
    Vector3 V1, V2;
    Coroutine standRoutine;
	// Use this for initialization
	void Start () {
        
	}
     void OnTriggerEnter(Collider col) {
        if (col.gameObject.transform.root.tag == "Player" && standRoutine == null) { 
            T= col.gameObject.transform.root.gameObject;
            standRoutine = StartCoroutine(CarStandTime());
        }
    }
    void OnTriggerExit(Collider col)
    {
        
            // The smoke is hidden for every leaving collider, not only for the player.
            for (int i = 0; i < SmokeParticle.Length; i++)
            {
                SmokeParticle[i].SetActive(false);
            }
            if (col.gameObject.transform.root.tag == "Player")
            {
               if (standRoutine != null)
                   StopCoroutine(standRoutine);
               standRoutine = null;
            }
        }

    public IEnumerator CarStandTime() {
        yield return new WaitForSeconds(1.5f);

        for (int i = 0; i < SmokeParticle.Length; i++)
        {
            SmokeParticle[i].SetActive(true);
        }
        yield return new WaitForSeconds(3f);
        for (int i = 0; i < SmokeParticle.Length; i++)
        {
            SmokeParticle[i].SetActive(false);
        }

        if(T.GetComponent<AiTargetChange>())
          T.GetComponent<AiTargetChange>().ResetAllHealthAndDamage();
        RCC_DashboardInputs.instance.CarExitButton.GetComponent<Button>().interactable = true;
        AfterRamp.instance.RepairCarHelp.SetActive(false);
    }
}
