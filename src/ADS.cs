/*
 * Plays a Unity Ads rewarded video under the "rewardedVideo" placement, reached through the
 * Singleton Instance accessor. Only when the player watches to the end does it call
 * GameManager.GetReWard, which reloads the scene as a revive.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class ADS : Singleton<ADS>
{
    public void ShowRewardedAd()
    {
        // If the placement is not ready, nothing is shown and no result callback fires.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                GameManager.GetReWard();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
