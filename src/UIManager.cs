/*
 * Drives the end-of-fight screens and scene changes. Game-over muffles the boss music and shows a
 * canvas whose card triggers ads. The win path stops the music and disables player control. Retry
 * and GoToShop fade the current scene's track before loading through SceneLoader. Revive asks for
 * a rewarded ad, and GiveReward spawns a new player. Instance is only assigned in Start, after
 * every Awake has run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    #region Variables

    [HideInInspector]
    public static UIManager Instance;


    [Header("GAME OVER UI")]
    [Space(10)]

    public GameObject GAME_OVER_CANVAS;
    public GameObject GAME_OVER_CARD;
    public GameObject WIN_CARD;
    public GameObject GAME_WIN_CANVAS;
    public GameObject Final_Background;
    public GameObject LoadingScreen;
    public GameObject canvasToHide;
    public GameObject playerPrefab;
    public GameObject reviveBtn;


    [Space(10)]
    public Sprite final_mugshot;

    IEnumerator coroutine;
    #endregion

    void Start() {
        Instance = this;
    }

    public void ShowGameOver()
    {

        // Lowering volume and pitch keeps the boss track playing, but quieter and slower, behind
        // the game-over canvas.
        SoundManager.Instance.BossFight.volume = 0.065f;
        SoundManager.Instance.BossFight.pitch = 0.64f;

        GAME_OVER_CANVAS.SetActive(true);
    }

    public void ShowWinScreen()
    {
        SoundManager.Instance.BossFight.Stop();
        PlayerControl.Instance.isControlDisabled = true;
        SoundManager.Instance.KnockOut.Play();
        GAME_WIN_CANVAS.SetActive(true);
    }

    public void ShowWinCard()
    {
        WIN_CARD.SetActive(true);
    }

    public void ShowCard()
    {
        GAME_OVER_CARD.SetActive(true);

        //Ads
        GameObject.Find("AdsManager").GetComponent<AdsManager>().ShowAds();

        // In the final boss form, the Image on the object named mugshot gets final_mugshot, read
        // from the object named UI_Manager.
        if (Boss_AI_Behaviour.Instance.isFINAL_FORM)
        {
            GameObject.Find("mugshot").GetComponent<Image>().sprite = GameObject.Find("UI_Manager").GetComponent<UIManager>().final_mugshot;
        }
    }

    void callInvoke()
    {
        Invoke("ResumeTime", 1.1f);
    }

    public void PauseTime()
    {
        coroutine = WaitAndResumeTime(0.005f);
        StartCoroutine(coroutine);
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so this loop only advances while timeScale is above zero,
    /// and it keeps setting timeScale to 1 for as long as the coroutine lives.
    /// </summary>
    IEnumerator WaitAndResumeTime(float waitTime)
    {
        while (true)
        {
            yield return new WaitForSeconds(waitTime);
            Time.timeScale = 1;
        }
    }

    void ResumeTime()
    {
        Time.timeScale = 1;
    }

    void RunFinalTransition()
    {
        Final_Background.GetComponent<Animator>().Play("final_background");
    }

    void ToResultScene()
    {
        LoadingScreen.SetActive(true);
        // The loading screen stays up for two seconds before scene 2 starts loading.
        Invoke("ShowResultScene", 2f);
    }


    void ShowResultScene()
    {
        GetComponent<SceneLoader>().LoadScene(2);
    }

    public void Retry()
    {
        // Each build index maps to its own track: 1 to BossFight, 2 to WinScreen and 3 to Shop;
        // any other index fades nothing.
        if (SceneManager.GetActiveScene().buildIndex == 1) { SoundManager.Instance.FadeTrack(SoundManager.Instance.BossFight); }
        if (SceneManager.GetActiveScene().buildIndex == 3) { SoundManager.Instance.FadeTrack(SoundManager.Instance.Shop); }
        if (SceneManager.GetActiveScene().buildIndex == 2) { SoundManager.Instance.FadeTrack(SoundManager.Instance.WinScreen); }

        LoadingScreen.SetActive(true);
        GetComponent<SceneLoader>().LoadScene(1);
    }

    public void GoToShop()
    {
        if (SceneManager.GetActiveScene().buildIndex == 1) { SoundManager.Instance.FadeTrack(SoundManager.Instance.BossFight); }
        if (SceneManager.GetActiveScene().buildIndex == 3) { SoundManager.Instance.FadeTrack(SoundManager.Instance.Shop); }
        if (SceneManager.GetActiveScene().buildIndex == 2) { SoundManager.Instance.FadeTrack(SoundManager.Instance.WinScreen); }
        LoadingScreen.SetActive(true);
        GetComponent<SceneLoader>().LoadScene(3);
    }

    public void Revive()
    {

        GameObject.Find("UI_Manager").GetComponent<UIManager>().reviveBtn.GetComponent<Text>().text = "CLICKED";
        GameObject.Find("RewardManager").GetComponent<RewardManager>().ShowRewardAd();

    }

    public void GiveReward()
    {
        // The player appears at ReviveSpawnPoint's position and is then detached, so it doesn't
        // move with that point.
        GameObject player = Instantiate(playerPrefab, GameObject.Find("ReviveSpawnPoint").transform);
        player.name = "revive_player";
        player.transform.parent = null;
        GAME_OVER_CANVAS.SetActive(false);
    }

}
