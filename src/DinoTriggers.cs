/*
 * Makes dinosaurs react when something enters their trigger. The collider must be tagged "Tps" or
 * sit under a root tagged "Player". Each species flag that is set plays its sound through the
 * shared Audio instance, when one exists, and fires the Animator trigger named in AnimTrigger. A
 * Rex also starts walking forward in Update. Pressing A fires the same animation trigger without
 * any collision.
 */
using UnityEngine;

public class DinoTriggers : MonoBehaviour
{
    /// <summary>
    /// More than one flag may be set; each set flag plays its own clip and fires AnimTrigger again.
    /// </summary>
    public bool Comp, Spino, Rex, Tric;
    public string AnimTrigger;
    bool Move;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Move is set only by a trigger entry and never cleared here, so a Rex keeps advancing at
        // 10 units per second along its local forward axis, scaled by deltaTime so speed does not
        // depend on frame rate.
        if (Rex)
            if (Move)
                transform.Translate(Vector3.forward * 10 * Time.deltaTime);
        if (Input.GetKeyDown(KeyCode.A))
        {
            gameObject.GetComponent<Animator>().SetTrigger(AnimTrigger);
        }
    }

    public void OnTriggerEnter(Collider Col)
    {
        Debug.LogError(Col.gameObject.transform.root.tag);
        if (Col.gameObject.tag == "Tps" || Col.gameObject.transform.root.tag == "Player")
        {
            if (Comp)
            {
                if (Audio.instance)
                {
                    Audio.instance.OnButtonClick(Audio.instance.CompClip);
                }
                gameObject.GetComponent<Animator>().SetTrigger(AnimTrigger);
            }
            if (Spino)
            {
                if (Audio.instance)
                {
                    Audio.instance.OnButtonClick(Audio.instance.SpinoClip);
                }
                gameObject.GetComponent<Animator>().SetTrigger(AnimTrigger);
            }
            if (Rex)
            {
                Move = true;
                if (Audio.instance)
                {
                    Audio.instance.OnButtonClick(Audio.instance.RexClip);
                }
                gameObject.GetComponent<Animator>().SetTrigger(AnimTrigger);
            }
            if (Tric)
            {
                if (Audio.instance)
                {
                    Audio.instance.OnButtonClick(Audio.instance.CompClip);
                }
                gameObject.GetComponent<Animator>().SetTrigger(AnimTrigger);
            }
        }
    }
}
