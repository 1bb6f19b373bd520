/*
 * Counts balls entering a goal while the Help preference is nonzero. For each counted ball it
 * lifts the ball's first child five units over one second and hides the ball after 0.8 seconds.
 */
using UnityEngine;
using System.Collections;

public class GoalTrigger : MonoBehaviour {
    /// <summary>
    /// Static, so all goals share one count and it keeps its value across scene loads.
    /// </summary>
    public static int BallCount = 0;
	// Use this for initialization
	void Start () {
	
	}
    void OnTriggerEnter(Collider C) { 
        if ((C.gameObject.tag == "Ball")&& (PlayerPrefs.GetInt("Help") != 0))
        {
            // The check passes for counts 0 through 5, so six balls are counted and later balls go
            // to OnTaskComplete.
            if (BallCount <= 5)
            {
                BallCount++;
                C.gameObject.transform.GetChild(0).gameObject.SetActive(true);
                iTween.MoveTo(C.gameObject.transform.GetChild(0).gameObject, iTween.Hash("y", C.gameObject.transform.GetChild(0).transform.position.y + 5, "time", 1,
                "easetype", iTween.EaseType.linear));
                StartCoroutine(BallOff(C.gameObject));
            }
            else { 
              OnTaskComplete();
            }
        }
    }

    public IEnumerator BallOff(GameObject ball) {
        yield return new WaitForSeconds(0.8f);
        ball.SetActive(false);
    }
    public void OnTaskComplete()
    {
        if (PlayerPrefs.GetInt("Help") != 0)
        { 
        }
    }
}
