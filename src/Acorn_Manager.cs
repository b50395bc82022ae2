/*
 * Takes the boss's current acorns, shuffles them in place and detaches them from their parents. It
 * then fires one per second, starting after 0.4 s, and destroys its own GameObject once every
 * entry has been visited. Start both registers the static Instance and starts the volley.
 */
using System;
using UnityEngine;

public class Acorn_Manager : MonoBehaviour
{
    [HideInInspector]
    public static Acorn_Manager Instance;
    [HideInInspector]
    public GameObject[] Acorns_array;
    int currentIndex = 0;
    void Start()
    {
        Instance = this;
        ShootAcorns();
    }

    public void ShootAcorns()
    {
        Acorns_array = Boss_AI_Behaviour.Instance.current_acorns;
        Shuffle(Acorns_array);

        foreach (GameObject acorn in Acorns_array)
        {
            // Unparenting stops the acorns from following the parent transform once they are
            // fired.
            acorn.transform.parent = null;
        }
        InvokeRepeating("ShootAcorn", 0.4f, 1f);

    }

    void ShootAcorn()
    {
        // Equality check: with 4 acorns, calls at indices 0 to 3 fire, and the fifth call cancels
        // the repeat and removes this manager.
        if (currentIndex == Acorns_array.Length)
        {
            CancelInvoke("ShootAcorn");
            Destroy(this.gameObject);
            return;
        }

        if (Acorns_array[currentIndex].gameObject != null)
        {
            Acorns_array[currentIndex].GetComponent<Acorn>().Shoot();
        }
        currentIndex++;
    }
    /// <summary>
    /// Fisher–Yates shuffle in place. Integer Random.Range excludes its max, so passing i + 1 lets
    /// element i keep its slot; for example, i = 3 picks r from 0 to 3.
    /// </summary>
    void Shuffle(GameObject[] a)
    {
        for (int i = a.Length - 1; i > 0; i--)
        {
            int r = UnityEngine.Random.Range(0, i + 1);
            GameObject tmp = a[i];
            a[i] = a[r];
            a[r] = tmp;
        }
    }
}
