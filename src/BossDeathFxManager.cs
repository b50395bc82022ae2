/*
 * Plays a boss-death effect: after StartBossFX, an explosion prefab spawns every half second at a
 * random entry of positions, and isLunched makes later calls do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossDeathFxManager : MonoBehaviour
{
    public static BossDeathFxManager Instance;
    public GameObject explosionPrefab;
    public Transform[] positions;
    bool isLunched;

    void Start()
    {
        Instance = this;
    }


    public void StartBossFX()
    {
        if (isLunched)
        {
            return;
        }
        isLunched = true;
        StartCoroutine(Explode());
    }


    IEnumerator Explode()
    {
        // The loop has no exit, so explosions continue until the coroutine is stopped or this
        // object is disabled or destroyed.
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            int random = Random.Range(0, positions.Length);
            // Passing the Transform as parent makes each explosion a child of the chosen point.
            Instantiate(explosionPrefab, positions[random]);
        }
    }
}
