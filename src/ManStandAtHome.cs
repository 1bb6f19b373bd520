/*
 * Plays KunkleBreakClip or YawnClip through the button handler of Audio.instance, and does nothing
 * when no Audio instance exists.
 */
using UnityEngine;

public class ManStandAtHome : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}	
    public void KunkleBreakSound()
    {
        if (Audio.instance)
            Audio.instance.OnButtonClick(Audio.instance.KunkleBreakClip);
    }
    public void YawnSoundPlay() {
        if (Audio.instance)
            Audio.instance.OnButtonClick(Audio.instance.YawnClip);
    }
}
