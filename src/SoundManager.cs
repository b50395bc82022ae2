/*
 * Persistent holder of audio sources, kept as a single instance across scene loads with the same
 * duplicate check as GameManager. FadeTrack lowers a track by fadeValue every fadeSpeed seconds
 * until it reaches zero. It then stops the track and restores the stored volume and a pitch of 1,
 * so the source can be replayed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    [Header("Announcer")]
    [Space(10)]
    public AudioSource KnockOut;
    public AudioSource startFight;

    [Header("Sounds FX")]
    [Space(10)]
    public AudioSource death;
    public AudioSource hit;
    public AudioSource jump;
    public AudioSource shootHit;
    public AudioSource peaShoot;
    public AudioSource spreadShoot;
    public AudioSource gattling;
    public AudioSource coinPickUp;

    [Header("MUSIC")]
    [Space(10)]
    public AudioSource BossFight;
    public AudioSource Shop;
    public AudioSource WinScreen;

    [Header("Settings")]
    [Space(10)]
    public float fadeSpeed;
    public float fadeValue;

    IEnumerator currentCourtine;

    float initialVolume;


    void Awake()
    {
        if (Instance != null)
        {
            if (FindObjectsOfType(GetType()).Length > 1)
            {
                Destroy(gameObject);
            }
            return;
        }
        Instance = this;

        DontDestroyOnLoad(gameObject);
    }

    public void FadeTrack(AudioSource track)
    {
        // initialVolume is shared by all fades, so overlapping fades restore whatever volume the
        // latest FadeTrack call captured.
        initialVolume = track.volume;

        // In build index 1, the restore volume is fixed at 0.255 rather than taken from the track.
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            initialVolume = 0.255f;
        }

        currentCourtine = Fade(track);
        StartCoroutine(currentCourtine);
    }


    IEnumerator Fade(AudioSource track)
    {
        while (true)
        {
            yield return new WaitForSeconds(fadeSpeed);
            // For example, volume 0.5 with fadeValue 0.25 and fadeSpeed 0.2 goes 0.25, then 0
            // after 0.4 s, when the track stops. A fadeValue of 0 never ends the loop.
            track.volume -= fadeValue;

            if (track.volume <= 0)
            {
                track.Stop();
                track.volume = initialVolume;
                track.pitch = 1;
                yield break;
            }

        }
    }
}
