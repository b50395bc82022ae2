/*
 * Spawns vine attacks in bursts. StartAttacking repeats BurstVineAttack every 5.5 s after a 4 s
 * delay, until StopAttacking cancels it. Each burst shuffles the attack points and spawns vines at
 * the first two, 0.6 s apart.
 */
using UnityEngine;

public class Vine_Attack_Manager : MonoBehaviour
{
    [HideInInspector]
    public static Vine_Attack_Manager Instance;
    public Transform[] vine_attack_points;
    public GameObject Vine_Attack_Obj;
    int index = 1;

    void Start()
    {
        Instance = this;
    }

    public void BurstVineAttack()
    {
        index = 1;
        Shuffle(vine_attack_points);
        InvokeRepeating("SpawnVine", 0f, 0.6f);
    }

    public void StartAttacking()
    {
        InvokeRepeating("BurstVineAttack", 4, 5.5f);
    }

    public void StopAttacking()
    {
        CancelInvoke("BurstVineAttack");
    }

    void SpawnVine()
    {
        // index takes the values 1 and 2, spawning at points 0 and 1, and the call at index 3 ends
        // the burst, so vine_attack_points needs at least two entries.
        if (index == 3)
        {
            CancelInvoke("SpawnVine");
            return;
        }
        // Passing the point as parent keeps each vine attached to that point's transform.
        Instantiate(Vine_Attack_Obj, vine_attack_points[index - 1]);
        index++;
    }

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
