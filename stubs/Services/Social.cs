// Stand-ins for Google Play Games achievements (no player is signed in here, so every report is
// refused) and for the bought car-controller asset's dashboard (RCC_DashboardInputs), which only
// holds its car exit button.
using System;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();

        public void ReportProgress(string achievementId, double progress, Action<bool> callback)
        {
            Console.WriteLine("[play games] achievement " + achievementId + " " + progress + "% not reported: not signed in");
            callback?.Invoke(false);
        }
    }
}

public class RCC_DashboardInputs : MonoBehaviour
{
    public static RCC_DashboardInputs instance;
    public GameObject CarExitButton;

    void Awake()
    {
        instance = this;
    }
}
