/*
 * Runs the fight club entrance pop-up, where the player buys a pass for 1000 cash. On enable, it
 * schedules a level-complete ad status, animates its elements in, shows the player's cash and
 * moves the map canvas out. Not Now moves the map canvas back and hides the pop-up.
 */
using UnityEngine;
using UnityEngine.UI;

public class FightClubEntrancePopUp : MonoBehaviour
{
    public GameObject[] anims;
    public Text TotalCash;
    void OnEnable()
    {
        // The status, the delay taken from AdsManager and the value 6 are passed straight through
        // to AdsManager.
        AdsManager.Instance.SetStatusWithDelay(ReachedPage.LevelComplete, AdsManager.Instance.levelCompleteAdDelay, 6);
        float time = 0f;
        for (int i = 0; i < anims.Length; i++)
        {
            iTween.ScaleFrom(anims[i], iTween.Hash("scale", Vector3.zero, "time", 0.5f, "delay", time, "easeType", iTween.EaseType.easeOutBack));
            time += 0.15f;
        }
        TotalCash.text = CostsManager.GetAvaliableCash().ToString();
        MapCanvasController.Instance.MoveOutScene_Cond_MapCanvas();
    }
    public void OnGetPassClick()
    {
        if (CostsManager.GetAvaliableCash() >= 1000)
        {
            CostsManager.DeductCash(1000);
            // The pass is recorded and saved before the Help check, so it stays bought even when
            // the level list is not opened here.
            AdsManager._PlayerprogressRef.FightClubUnlock = 1;
            AdsManager.SaveData();
            // GetInt returns 0 for a key that is missing, so the levels pop-up opens here only
            // after "Help" has been stored as a nonzero value.
            if (PlayerPrefs.GetInt("Help") != 0)
            {
                // Only a mission counter of exactly 4 advances, to 5; any other value is left
                // unchanged.
                if (AdsManager._PlayerprogressRef.MissionsCount == 4)
                {
                    AdsManager._PlayerprogressRef.MissionsCount++;
                    AdsManager.SaveData();
                }

                VehicleInst.IsPlayerInsideTheFightClub = true;
                UIHandler.instance.CallFightClubLevels();
            }
        }
    }
    public void OnNotNowClick()
    {
        MapCanvasController.Instance.MoveIntoScene_Cond_MapCanvas();
        gameObject.SetActive(false);
    }
}
