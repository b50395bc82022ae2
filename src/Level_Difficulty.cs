/*
 * Serializable data for one difficulty stage: a name, boss health and an MF spawn flag.
 */
using UnityEngine;

[System.Serializable]
public class Level_Difficulty
{
    public string Name;
    public int boss_health;
    public bool spawnMF;
}
