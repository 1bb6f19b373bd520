/*
 * Opens the drug dealer pop-up only after the player has stood inside the trigger for two seconds.
 * Entering starts a timer coroutine, and leaving before it finishes stops it, so passing through
 * quickly shows nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DrugDealerTrigger : MonoBehaviour
{
    /// <summary>
    /// Holds the running timer so that OnTriggerExit can cancel that exact coroutine; it is null
    /// when no timer is pending.
    /// </summary>
    Coroutine standRoutine;

    void OnTriggerEnter(Collider Col)
    {
        if ((Col.gameObject.transform.root.tag == "Player" || Col.gameObject.transform.root.tag == "Tps") && standRoutine == null)
        {
            standRoutine = StartCoroutine(StandTime());
        }
    }

    void OnTriggerExit(Collider Col)
    {
        if (Col.gameObject.transform.root.tag == "Player" || Col.gameObject.transform.root.tag == "Tps")
        {
            if (standRoutine != null)
            {
                StopCoroutine(standRoutine);
                // Cleared so that a second exit does not try to stop a coroutine that has already
                // been stopped.
                standRoutine = null;
            }
        }
    }

    public IEnumerator StandTime()
    {
        yield return new WaitForSeconds(2f);
        UIHandler.instance.CallDrugDelarPopUp ();
    }
}
