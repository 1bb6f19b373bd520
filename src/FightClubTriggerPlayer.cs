/*
 * Handles the player walking into the fight club area. The first entry ever only records that the
 * zone has been seen and saves it. Later entries open the level list while the zone is still
 * locked. A player whose root is tagged "Tps" has its model name mapped to a fighter name kept in
 * static fields. Then either the level list or the entrance pop-up opens, depending on whether the
 * pass was bought.
 */
using UnityEngine;
using LockSystem;
public class FightClubTriggerPlayer : MonoBehaviour
{
    /// <summary>
    /// Static, so these values stay the same across scenes and across all trigger instances.
    /// </summary>
    public static bool PlayerIn;
    public static string FightClubPlayerName;
    public TextMesh TimerText;
    // Use this for initialization
    void Start()
    {

    }
    void OnTriggerEnter(Collider C)
    {
        // Only the player on foot, whose root is tagged "Tps", is handled.
        if (C.transform.root.tag != "Tps")
            return;
        if (!AdsManager._PlayerprogressRef.isZoneUnlockedAlready[0])
        {
            AdsManager._PlayerprogressRef.isZoneUnlockedAlready[0] = true;
            AdsManager.SaveData();
        }
        else
        {
            if (!ZoneLockHandler.Instance.IsZoneUnlocked(ZoneType.FightClub))
            {
                UIHandler.instance.CallFightClubLevels();
            }
        }
        // PlayerIn blocks repeated entries until OnTriggerExit clears it. It is set only when the
        // model name matches one of the four known names.
        if (C.transform.root.tag == "Tps" && !PlayerIn)
        {
            Debug.LogError(AfterRamp.CurrentPlayer.gameObject.name + "FightClubCurrentPlayer");
            if (AfterRamp.CurrentPlayer.gameObject.name == "character@T-Pose_New_V01")
            {
                PlayerIn = true;
                FightClubPlayerName = "NormalPlayer";
            }
            else if (AfterRamp.CurrentPlayer.gameObject.name == "Rock Man T-Pose")
            {
                PlayerIn = true;
                FightClubPlayerName = "RockMan";
            }
            else if (AfterRamp.CurrentPlayer.gameObject.name == "Spider_Lady_T_Pose")
            {
                PlayerIn = true;
                FightClubPlayerName = "SpiderLady";
            }
            else if (AfterRamp.CurrentPlayer.gameObject.name == "blue_gaint_T_pose")
            {
                PlayerIn = true;
                FightClubPlayerName = "BlueGaint";
            }
            Debug.Log("Fight Trigger");
            // A value of 1 is written when the pass is bought in the entrance pop-up.
            if (AdsManager._PlayerprogressRef.FightClubUnlock == 1)
            {
                VehicleInst.IsPlayerInsideTheFightClub = true;
                UIHandler.instance.CallFightClubLevels();
            }
            else
            {
                UIHandler.instance.CallFightClubEntrancePopUp();
            }
        }

        Debug.LogError(AfterRamp.CurrentPlayer + "NamePlayer");
    }
    void OnTriggerExit(Collider Col)
    {
        if (Col.transform.root.tag == "Tps")
        {
            PlayerIn = false;
        }
    }
    void CheckTimerText()
    {
        ZoneLockHandler.Instance.RemainingTimeToUnlock(ZoneType.FightClub);
    }
}
