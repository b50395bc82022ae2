/*
 * Holds a rewarded video ad field, but every method is empty, so nothing is requested, shown or
 * rewarded.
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

    }

    private void RequestRewardBasedVideo()
    {
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
    }

    public void ShowRewardAd()
    {
    }
}
