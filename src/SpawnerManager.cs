/*
 * Holds the spawn prefabs and instantiates them for SpawnerCaller. Growing seeds stay parented to
 * the spawn point, while Venus, MF and chomper instances are created at the given transform and
 * then detached into the scene root with a fixed scale. Only MF spawning consults
 * DifficultyManager, and it may create nothing.
 */
using UnityEngine;

public class SpawnerManager : MonoBehaviour
{
    #region Variables
    [Header("Growing Seed Part")]
    [Space(10)]
    public GameObject Growing_Seed_Ground_Venus;

    public GameObject Venus_GameObject;
    public GameObject MF_GameObject;

    public GameObject Chomper_GameObject;

    [HideInInspector]
    public static SpawnerManager Instance;
    #endregion

    private void Awake()
    {
        Instance = this;
    }

    public void Spawn_Grow_Ground(Transform parentTranform ,EnemySpawnType enemy_type)
    {
        GameObject ground = Instantiate(Growing_Seed_Ground_Venus, parentTranform);
        ground.GetComponent<Vine>().enemyType = enemy_type; //set the spawntype to the infant enemy
    }

    public void Spawn_Venus(Transform _transform)
    {
        GameObject Venus = Instantiate(Venus_GameObject, _transform);
        // Clearing the parent keeps the world position, so the localScale set next becomes the
        // enemy's world scale and ignores the spawn point's own scale.
        Venus.transform.parent = null;
        Venus.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
    }

    public void Spawn_MF(Transform _transform)
    {
        if (!DifficultyManager.Instance.currentDifficulty.spawnMF) { return; }
        GameObject MF = Instantiate(MF_GameObject, _transform);
        MF.transform.parent = null;
        MF.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
    }

    public void Spawn_Chomper(Transform _transform)
    {
        GameObject chomper = Instantiate(Chomper_GameObject, _transform);
        chomper.transform.parent = null;
        chomper.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
    }
}
