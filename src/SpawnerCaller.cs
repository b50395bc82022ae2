/*
 * Turns seed and vine events into enemy spawns through SpawnerManager. Grow_Tree_Spawn either
 * spawns a chomper at the parent or plants a growing seed tagged with enemy_type. Spawn_Enemy
 * later reads that tag back from the Vine to create a Venus or an MF. Per-instance flags stop a
 * caller from spawning the same kind twice until ResetAll clears them.
 */
using UnityEngine;

public class SpawnerCaller : MonoBehaviour
{
    #region Variables
    bool isVanusSpawned;
    bool isMFSpawned;
    bool isChomperSpawned;

    [Header("Use only if its on grow_burst_obj")]
    public EnemySpawnType enemy_type;
    [HideInInspector]
    public static SpawnerCaller Instance;
    #endregion

    void Start()
    {
        Instance = this;
    }

    public void Grow_Tree_Spawn()
    {
        //check if chomper hole
        if (transform.parent.gameObject.name.Contains("Chomper")) { Spawn_Chomper(); }
        else
        {
            SpawnerManager.Instance.Spawn_Grow_Ground(transform.parent.transform, enemy_type);
        }
                
    }

    public void Spawn_Enemy()
    {

        // The Vine's enemyType is written by SpawnerManager.Spawn_Grow_Ground when the seed is
        // created.
        EnemySpawnType pref = this.GetComponent<Vine>().enemyType;

        if (pref == EnemySpawnType.MF)
        {
            Spawn_MF();
        }
        if (pref == EnemySpawnType.Venus)
        {
            Spawn_Vanus();
        }                
    }

    public void Spawn_Vanus()
    {
        if (isVanusSpawned) { return; }
        SpawnerManager.Instance.Spawn_Venus(transform.GetChild(0).transform);
        isVanusSpawned = true;
    }

    void Spawn_MF()
    {
        // The flag is set even when SpawnerManager skips the MF because the difficulty disables
        // it, so this caller won't try again before ResetAll.
        if (isMFSpawned || GameTracker.Instance.isMFinScene()) { return; }
        SpawnerManager.Instance.Spawn_MF(transform.GetChild(0).transform);
        isMFSpawned = true;
    }

    void Spawn_Chomper()
    {
        if (isChomperSpawned) { return; }
        SpawnerManager.Instance.Spawn_Chomper(transform.parent.transform);
        isChomperSpawned = true;

    }

    public void ResetAll()
    {
        isVanusSpawned = false;
        isMFSpawned = false;
        isChomperSpawned = false;
    }

    public void Destroy()
    {
        Debug.Log("Destory : " + gameObject.name);
        Destroy(gameObject);
    }

}
