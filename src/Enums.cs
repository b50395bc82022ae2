/*
 * Shared enumerations; EnemySpawnType picks whether a grown seed yields an MF or a Venus.
 */
using UnityEngine;

public enum Boss_State
{
    Idle,
    Attacking,
    Dead,
    FINAL_PHASE
}


public enum Boss_Attack_Type
{
    Hold_Attack,
    Seed_Attack,
    Face_Attack_Low,
    Face_Attack_High
}


public enum Hold_Attack_Type
{
    Boomerang,
    Acorn
}

public enum EnemySpawnType
{
    MF,
    Venus
}
