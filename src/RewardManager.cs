/*
 * Requests a rewarded video at start and shows it on ShowRewardAd; the reward revives the player
 * through UIManager.GiveReward.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;

public class RewardManager : MonoBehaviour
{
    RewardBasedVideoAd rewardBasedVideo;


    // Start is called before the first frame update
    void Start()
    {
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        RequestRewardBasedVideo();
    }

    void OnDestroy()
    {
        RewardBasedVideoAd.Instance.OnAdRewarded -= HandleRewardBasedVideoRewarded;
    }

    private void RequestRewardBasedVideo()
    {
        rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), "");
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        GameObject.Find("UI_Manager").GetComponent<UIManager>().GiveReward();
    }

    public void ShowRewardAd()
    {
        if (rewardBasedVideo.IsLoaded())
            rewardBasedVideo.Show();
    }
}
