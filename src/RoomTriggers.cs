/*
 * Disables the AfterRamp special button while a Tps-tagged object or anything under a
 * Player-tagged root is inside, and enables it again when such an object exits. Unlike
 * RoomTrigger, it toggles no other objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoomTriggers : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Tps" || col.gameObject.transform.root.tag == "Player")
        {
            AfterRamp.instance.SpecialButton.GetComponent<Button>().interactable = false;
        }
    }
    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Tps" || col.gameObject.transform.root.tag == "Player")
        {
            AfterRamp.instance.SpecialButton.GetComponent<Button>().interactable = true;
        }
    }
}
