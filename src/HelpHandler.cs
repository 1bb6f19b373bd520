/*
 * Shows a help panel whose OK element pulses in a loop while the panel is active and stops when OK
 * is pressed.
 */
using UnityEngine;

public class HelpHandler : MonoBehaviour
{
    public GameObject CarControls, PlayerControls;
    bool IsCarControls, IsPlayerControls;
    public bool IsPlayArea;
    GameObject OObj;

    void OnEnable()
    {
        // Requires the panel to have at least two children, with the second one having a child;
        // OObj is the second child's first child.
        OObj = gameObject.transform.GetChild(1).transform.GetChild(0).gameObject;
        iTween.PunchScale(OObj, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 2f, "looptype", iTween.LoopType.loop));
    }

    void OnDisable()
    {
    }
    void Start()
    {
    }

    public void OnOkClick()
    {
        // Stopping the tween before deactivating stops the looping pulse.
        iTween.Stop(OObj);
        gameObject.SetActive(false);
    }
}
