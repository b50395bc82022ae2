/*
 * Holds an EnemySpawnType value on a vine object for other code to read.
 */
using UnityEngine;

public class Vine : MonoBehaviour {

    public EnemySpawnType enemyType;
}
