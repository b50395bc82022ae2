/*
 * Drops seeds from shuffled spawn points. SpawnSeeds shuffles the points and spawns one seed per
 * second, starting immediately. After the last point it resets its index and calls
 * Boss_AI_Behaviour.Seed_Shooting_Out. isShooting blocks a new run while set, and this class never
 * clears it, so another caller must reset it before reuse.
 */
using System;
using UnityEngine;

public class Seed_Shooter_Manager : MonoBehaviour
{
    [HideInInspector]
    public static Seed_Shooter_Manager Instance;
    [Header("Spawn Points")]
    [Space(10)]
    public Transform[] SpawnPoints;
    [Header("Seed Fall GameOjects")]
    [Space(10)]
    public GameObject[] Seed_Fall_Objs;
    [Header("Behaviour")]
    [Space(10)]
    public bool isShooting;
    int currentIndex = 0;

    void Start()
    {
        Instance = this;
    }

    public void SpawnSeeds()
    {
        if (isShooting)
        {
            return;
        }
        isShooting = true;
        Shuffle(SpawnPoints);

        InvokeRepeating("ShootSeed", 0f, 1);
    }

    void ShootSeed()
    {
        if (currentIndex == SpawnPoints.Length)
        {
            CancelInvoke("ShootSeed");
            currentIndex = 0;
            Boss_AI_Behaviour.Instance.Seed_Shooting_Out();
            return;
        }

        // Seed_Fall_Objs is read with the same index as SpawnPoints, so it needs at least as many
        // entries. Only the points are shuffled, so seed i pairs with whichever point landed at
        // index i.
        GameObject temp = Instantiate(Seed_Fall_Objs[currentIndex], SpawnPoints[currentIndex]);
        temp.transform.parent = null;
        currentIndex++;
    }

    /// <summary>
    /// Same in-place Fisher–Yates shuffle; Random.Range(0, i + 1) can return i itself.
    /// </summary>
    void Shuffle(Transform[] a)
    {
        for (int i = a.Length - 1; i > 0; i--)
        {
            int r = UnityEngine.Random.Range(0, i + 1);
            Transform tmp = a[i];
            a[i] = a[r];
            a[r] = tmp;
        }
    }
}
