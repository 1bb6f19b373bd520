/*
 * Archery scene handlers: the shot HUD, the target list, balloons and gift boxes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ArcheryUIHandler : MonoBehaviour
{
	public static ArcheryUIHandler Instance;
	public GameObject ShotHUD, ArrowPoint, WindArrow;
	public Text WindPowerText, ScoreText;
	public GameObject[] InsPages;
	public int currentInsPage;
	public float scoreShowTime = 1f;
	int totalScore;

	void Awake ()
	{
		Instance = this;
	}

	public void DeactivateUI ()
	{
		ShotHUD.SetActive (false);
	}

	public void ActivateArrowPoint ()
	{
		ArrowPoint.SetActive (true);
	}

	public void DeactivateArrowPoint ()
	{
		ArrowPoint.SetActive (false);
	}

	public void SetWindEffect (float power, float angle)
	{
		// Shows the power with one decimal: 1.27 becomes "1.3". The angle turns the wind arrow
		// about z.
		WindPowerText.text = power.ToString ("0.0");
		WindArrow.transform.localEulerAngles = new Vector3 (0f, 0f, angle);
	}

	/// <summary>
	/// Being an iterator, nothing here runs, not even the score addition, unless it is started as a
	/// coroutine. The score shows at once; the HUD returns scoreShowTime seconds later.
	/// </summary>
	public IEnumerator OnUpdateScore (int score)
	{
		totalScore += score;
		ScoreText.text = totalScore.ToString ();
		yield return new WaitForSeconds (scoreShowTime);
		ShotHUD.SetActive (true);
	}

	public void ShowIns ()
	{
		// Only the page at currentInsPage is shown; an out-of-range value hides every page.
		for (int i = 0; i < InsPages.Length; i++)
			InsPages [i].SetActive (i == currentInsPage);
	}
}

public class LevelManagerScript : MonoBehaviour
{
	public static LevelManagerScript Instance;
	public List<GameObject> Targets;
	// the hit target stays up while the arrow sticks in it, until the next bow is ready
	public float changeDelay = 1.25f;

	void Awake ()
	{
		Instance = this;
	}

	public void TargetChanging (GameObject target)
	{
		StartCoroutine (ChangingAfterDelay (target));
	}

	IEnumerator ChangingAfterDelay (GameObject target)
	{
		yield return new WaitForSeconds (changeDelay);
		target.SetActive (false);
		// With Targets [Stand1, Stand2, Stand3]: hitting Stand1 (index 0) shows Stand2. Hitting
		// Stand3 gives next = 3, equal to Count, so nothing follows. A target not in the list
		// gives IndexOf -1, so next = 0 and the next > 0 check stops it.
		int next = Targets.IndexOf (target) + 1;
		if (next > 0 && next < Targets.Count)
			Targets [next].SetActive (true);
	}
}

public class BalloonManager : MonoBehaviour
{
	public static BalloonManager Instance;
	public List<GameObject> Balloons;

	void Awake ()
	{
		Instance = this;
	}

	public void DeleteingFromList (GameObject balloon)
	{
		// Removes the first match only; a balloon not in the list leaves it unchanged.
		Balloons.Remove (balloon);
	}
}

public class GiftBoxScript : MonoBehaviour
{
	public static GiftBoxScript Instance;
	public float openDelay = 0.5f;

	void Awake ()
	{
		Instance = this;
	}

	public IEnumerator GiftBoxCollission (GameObject box)
	{
		// Like the other iterators here, this only runs when started as a coroutine.
		yield return new WaitForSeconds (openDelay);
		box.SetActive (false);
	}
}
