/*
 * Runs the drug dealer purchase pop-up. On enable, its parts scale in one after another and the
 * player's current cash is shown. Buying costs 1000 cash, and the mission advances only when the
 * saved mission counter is exactly 8. Closing through Not Now also schedules the dealer object to
 * be switched off.
 */
using UnityEngine;
using UnityEngine.UI;

public class DrugDelarPopUpHandler : MonoBehaviour
{
    public GameObject[] anims;
    public Text TotalCash;

    void OnEnable()
    {
        float time = 0f;
        for (int i = 0; i < anims.Length; i++)
        {
            // Each element starts 0.15 s after the previous one: the first at 0, the second at
            // 0.15, the third at 0.3, and so on.
            iTween.ScaleFrom(anims[i], iTween.Hash("scale", Vector3.zero, "time", 0.5f, "delay", time, "easeType", iTween.EaseType.easeOutBack));
            time += 0.15f;
        }
        TotalCash.text = CostsManager.GetAvaliableCash().ToString();
    }
    public void OnBuyClick()
    {
        //Buy Option from Map
        if (CostsManager.GetAvaliableCash() >= 1000)
        {
            // When the counter is not 8, nothing is charged and the pop-up stays open.
            if (AdsManager._PlayerprogressRef.MissionsCount == 8)
            {
                AfterRamp.instance.DrugDealer.GetComponent<MapMarker>().isActive = false;
                CostsManager.DeductCash(1000);
                AdsManager._PlayerprogressRef.MissionsCount++;
                AdsManager.SaveData();
                // Disabling the dealer's child collider stops the stand timer from reopening this
                // pop-up after the mission moves on.
                AfterRamp.instance.DrugDealer.transform.GetChild(0).GetComponent<BoxCollider>().enabled = false;
                AfterRamp.instance.UpdateTotalCash();
                OnNotNowClick();
                UIHandler.instance.CallTaskComplete();
            }
        }
    }
    public void OnNotNowClick()
    {
        // DrugDelarOff runs on AfterRamp two seconds later, and only when the dealer object is
        // still active in the hierarchy.
        if (AfterRamp.instance.DrugDealer.activeInHierarchy)
            AfterRamp.instance.Invoke("DrugDelarOff",2f);
        gameObject.SetActive(false);
    }
    public void OnCloseClick()
    {
        gameObject.SetActive(false);
    }
}
