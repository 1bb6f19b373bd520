/*
 * While a Tps-tagged object or anything under a Player-tagged root is inside the room, the
 * AfterRamp special button is disabled and Objs are shown. Start hides Objs first.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoomTrigger : MonoBehaviour {
    public GameObject[] Objs;
	// Use this for initialization
	void Start () {
        for (int i = 0; i < Objs.Length;i++ )
            Objs[i].SetActive(false);
	}
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Tps"||col.gameObject.transform.root.tag=="Player")
        {
            AfterRamp.instance.SpecialButton.GetComponent<Button>().interactable = false;
            for (int i = 0; i < Objs.Length; i++)
            Objs[i].SetActive(true);
        }
    }
    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Tps"||col.gameObject.transform.root.tag == "Player")
        {
            Debug.LogError("TriggerExit");
            AfterRamp.instance.SpecialButton.GetComponent<Button>().interactable = true;

            // Leaving also clears the ButtonClick clip, but only when an Audio instance exists.
            if (Audio.instance)
                Audio.instance.ButtonClick.clip = null;
            for (int i = 0; i < Objs.Length; i++)
                Objs[i].SetActive(false);
        }
    }
}
