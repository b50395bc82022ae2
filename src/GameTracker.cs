/*
 * Runs the fight intro from Start with chained Invoke calls: the start voice at 0.5 s, ready at 1
 * s, waloop at 1.5 s and its out animation at 3 s.
 */
using System;
using UnityEngine;

public class GameTracker : MonoBehaviour
{

    [HideInInspector]
    public static GameTracker Instance;
    public GameObject ready;
    public GameObject waloop;
    void Start()
    {
        Instance = this;
        Invoke("SetReady", 1);
        Invoke("VoiceStart", 0.5f);
    }


    void VoiceStart()
    {
        SoundManager.Instance.startFight.Play();
    }
    void SetReady()
    {
        ready.SetActive(true);
        Invoke("SetWaloop", 0.5f);
    }
    void SetWaloop()
    {
        waloop.SetActive(true);
        Invoke("WaloopOut", 1.5f);
    }
    void WaloopOut()
    {
        waloop.GetComponent<Animator>().Play("waloop_out");
    }

    /// <summary>
    /// Convert.ToBoolean turns a count of 0 into false and any other count into true, so this
    /// reports whether any MF-tagged object exists.
    /// </summary>
    public bool isMFinScene()
    {
        return Convert.ToBoolean(GameObject.FindGameObjectsWithTag("MF").GetLength(0));
    }
}
