/*
 * Shows the fight club level list. On enable, it reveals one strip for each level unlocked so far,
 * as stored in PlayerPrefs. When the fight club zone is still time-locked, the newest unlocked
 * level gets a visible timer and a disabled Fight button, and the timer text refreshes every 30
 * seconds until the pop-up is disabled. Choosing a level stores its number and loads the fighting
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using LockSystem;
using UnityEngine.SceneManagement;
public class FightClubLevelsPopUpHandler : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it points to the most recently awakened instance.
    /// </summary>
    public static FightClubLevelsPopUpHandler Instance;
    public GameObject[] LevelStrips;
    public Button[] FightNowButtons;
    public Text[] TimerTexts;
    public GameObject[] TimerObject;
    public GameObject Loading;
    [HideInInspector]
    public string _Time;
    int UnlockedLevels;

    // Use this for initialization
    public void Awake()
    {
        Instance = this;
    }
    void CheckTime()
    {
        ZoneLockHandler.Instance.RemainingTimeToUnlock(ZoneType.FightClub);
        // The label for the newest unlocked level shows _Time as it stands after the call; this
        // class never assigns _Time itself.
        TimerTexts[UnlockedLevels - 1].text = _Time;
    }
    void OnDisable()
    {
        // Stops the repeating refresh started in OnEnable so it does not keep running while the
        // pop-up is hidden.
        CancelInvoke("CheckTime");
    }

    public void OffThisGameObj()
    {
        VehicleInst.IsPlayerInsideTheFightClub = false;
        gameObject.SetActive(false);
    }
    void OnEnable()
    {
        VehicleInst.IsPlayerInsideTheFightClub = true;
        if (!PlayerPrefs.HasKey(MyGamePrefs.Unlckd_Levels))
        {
            // On first use, level 1 is stored as unlocked, so the list always shows at least one
            // strip.
            PlayerPrefs.SetInt(MyGamePrefs.Unlckd_Levels, 1);
        }
        UnlockedLevels = PlayerPrefs.GetInt(MyGamePrefs.Unlckd_Levels);
        Debug.Log("Unlocked Level " + UnlockedLevels);
        for (int i = 0; i < LevelStrips.Length; i++)
        {
            if (i < UnlockedLevels)
            {
                LevelStrips[i].SetActive(true);
            }
            else
            {
                LevelStrips[i].SetActive(false);
            }
            // Every timer starts hidden and every Fight button enabled; the lock check below may
            // show one timer and disable its button again.
            TimerObject[i].SetActive(false);
            FightNowButtons[i].interactable = true;
        }

        // For example, with 5 levels unlocked and the zone locked, strip index 4 (level 5) shows
        // its timer and its Fight button is disabled. With exactly 1 level unlocked, or 30 or
        // more, no timer is shown.
        if (ZoneLockHandler.Instance && !ZoneLockHandler.Instance.IsZoneUnlocked(ZoneType.FightClub) && UnlockedLevels < 30 && UnlockedLevels != 1)
        {
            LevelStrips[UnlockedLevels - 1].SetActive(true);
            TimerObject[UnlockedLevels - 1].SetActive(true);
            FightNowButtons[UnlockedLevels - 1].interactable = false;
            // A delay of 0 fills the timer text at once, before the first 30-second repeat.
            InvokeRepeating("CheckTime", 0f, 30f);
        }
    }
    public void OnFightClick(int _levelNumber)
    {
        PlayerPrefs.SetInt(MyGamePrefs.Selected_Level, _levelNumber);
        Loading.SetActive(true);
        SceneManager.LoadScene("FightingScene");
    }
}
