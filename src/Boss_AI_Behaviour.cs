/*
 * Runs the boss fight. After an optional five-second delay, Attack picks a random attack type,
 * rerolls if it matches the previous one, starts it only when the boss is Idle, and schedules
 * itself again 6 or 11 seconds later. Hold attacks throw alternating boomerangs and acorns on a
 * repeating timer until the throw count reaches Attacks_nbr. The final phase cancels the Attack
 * loop and starts vine attacks and a pollen loop that repeats every four seconds. Die records
 * result stats, stops the attacks, freezes the player and shows the win screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class Boss_AI_Behaviour : MonoBehaviour
{
    [Header("Debug Attributes")]
    [Space(10)]
    public bool isPhase_3_IN;
    public bool isFINAL_FORM;
    public bool isStartAttacking;
    [Header("HitBox Face Attack")]
    [Space(10)]
    public GameObject LowFaceAttackHitBox;
    public GameObject HighFaceAttackHitBox;
    [Header("Place holders for AI Behaviour")]
    [Space(10)]
    public Boss_Attack_Type lastAttack;
    public Hold_Attack_Type lastHoldAttack;
    [Header("Types of Attack")]
    [Space(5)]
    public List<Boss_Attack_Type> Boss_Attacks_vars;
    public Hold_Attack_Type[] Attacks_Variations;
    [HideInInspector]
    public static Boss_AI_Behaviour Instance;
    [Header("Spawn Points")]
    [Space(10)]
    public Transform boomerangSpawnPoint;
    [Header("Objects Prefabas")]
    [Space(10)]
    public GameObject Boomerang;
    public GameObject Acorn;
    public GameObject Pollen;
    [Header("Missle Animator")]
    [Space(5)]
    public Animator missle_animator;
    [Header("Hold GamePlay Attributes")]
    [Space(10)]
    public int Attacks_nbr;
    public int Boomerang_nbr;
    public int Acorn_nbr;
    [Header("Boss Attribues")]
    [Space(10)]
    public Boss_State boss_state;
    public bool isVulnerable;
    [HideInInspector]
    public GameObject[] current_acorns;
    [HideInInspector]
    public Animator _anim;

    private Animator boom_animator;

    // Start is called before the first frame update
    void Start()
    {
        isVulnerable = true;
        _anim = GetComponent<Animator>();
        Instance = this;

        if (isStartAttacking)
            Invoke("StartAttacking", 5f);
    }

    public void StartAttacking()
    {
        // Goes through Invoke, so the loop uses the same named timer that CancelInvoke("Attack")
        // stops.
        Invoke("Attack", 0f);       
    }

    void Attack()
    {
        // In the final phase, the loop cancels any pending Attack and does not schedule another.
        if (boss_state == Boss_State.FINAL_PHASE)
        {
            CancelInvoke("Attack");
            return;
        }

        // The integer Random.Range excludes the upper bound, so any index from 0 to Count-1 can be
        // chosen.
        int i = Random.Range(0, Boss_Attacks_vars.Count);
        Boss_Attack_Type attackVar = Boss_Attacks_vars[i];

        // Random.Range(2,4) returns 2 or 3, so this path needs at least four entries in the list.
        // It plays the high face attack only if the chosen entry is Face_Attack_High and the low
        // one otherwise. It ignores boss_state and lastAttack.
        if ( isPhase_3_IN)
        {
            int y = Random.Range(2,4);
            Boss_Attack_Type attackVariant = Boss_Attacks_vars[y];

            if (attackVariant == Boss_Attack_Type.Face_Attack_High)
                GameObject.Find("Main_Boss").GetComponent<Animator>().Play("Face_Attack_High");
            else
                GameObject.Find("Main_Boss").GetComponent<Animator>().Play("Face_Attack_Low");

                // Clearing the flag means the forced face attack runs once each time the flag is
                // set.
                isPhase_3_IN = false;
            Invoke("Attack", 6f);
            return;
        }

        if (lastAttack == attackVar)
        {
            // The reroll happens immediately. Only the innermost call reaches the Invoke below, so
            // each chain schedules exactly one next Attack. With four distinct entries, each try
            // has a 3/4 chance of producing a different attack.
            Attack();
        }
        else
        {
            // If the boss is busy, nothing starts and lastAttack stays the same, but the loop
            // still schedules the next attempt below.
            if (boss_state == Boss_State.Idle && lastAttack != attackVar)
            {
                if (attackVar == Boss_Attack_Type.Hold_Attack)
                {
                    // The counts are reset here so the new hold attack starts from zero throws.
                    Boomerang_nbr = 0;
                    Acorn_nbr = 0;
                    GameObject.Find("Main_Boss").GetComponent<Animator>().Play("Creating_Objects_Intro");
                    lastAttack = Boss_Attack_Type.Hold_Attack;
                }
                else if (attackVar == Boss_Attack_Type.Seed_Attack)
                {
                    lastAttack = Boss_Attack_Type.Seed_Attack;
                    SeedAttack();
                }
                else if (attackVar == Boss_Attack_Type.Face_Attack_High)
                {
                    GameObject.Find("Main_Boss").GetComponent<Animator>().Play("Face_Attack_High");
                    lastAttack = Boss_Attack_Type.Face_Attack_High;
                }
                else if (attackVar == Boss_Attack_Type.Face_Attack_Low)
                {
                    GameObject.Find("Main_Boss").GetComponent<Animator>().Play("Face_Attack_Low");
                    lastAttack = Boss_Attack_Type.Face_Attack_Low;
                }
            }

            // The delay depends on the chosen type even when nothing started: 6 s for face attacks
            // and 11 s for hold and seed attacks.
            if (attackVar == Boss_Attack_Type.Face_Attack_High || attackVar == Boss_Attack_Type.Face_Attack_Low)
                Invoke("Attack", 6f);
            else
                Invoke("Attack", 11f);
        }
    }
    
    public void StartHoldAttack()
    {
        Boomerang_nbr = 0;
        Acorn_nbr = 0;
        // The first HoldAttack runs after 1 s and then repeats every 3 s until HoldAttack cancels
        // itself.
        InvokeRepeating("HoldAttack",1, 3f);
    }

    public void CallAttack()
    {
        Invoke("CallAnimationOpen", 1.5f);
    }

    void CallAnimationOpen()
    {
        GetComponent<Animator>().Play("Creating_Objects_Open");
    }

    void StartAnotherHoldAttack()
    {
        // Once the throws reach Attacks_nbr, the boss returns to Idle instead of playing the next
        // attack. For example, with Attacks_nbr 3, two boomerangs plus one acorn ends the
        // sequence.
        if (Attacks_nbr <= Boomerang_nbr + Acorn_nbr)
        {
            GetComponent<Animator>().Play("Idle");
            return;
        }
        GetComponent<Animator>().Play("Firing_Seeds_Next_Attack");       
        
    }

    void HoldAttack()
    {
        // The limit is checked before throwing, so no more than Attacks_nbr throws are made.
        if(Attacks_nbr <= Boomerang_nbr + Acorn_nbr)
        {
            CancelInvoke("HoldAttack");
            CancelInvoke("Creating_Objects");
            GetComponent<Animator>().Play("Idle");
            return;
        }

        // 1.5 s after each throw, StartAnotherHoldAttack chooses between the next-attack animation
        // and Idle.
        Invoke("StartAnotherHoldAttack", 1.5f);

        int i = Random.Range(0, 2);
        Hold_Attack_Type attackVar = Attacks_Variations[i];

        // When GameManager.VenusNbr is 2 or more, every throw is a boomerang.
        if (GameManager.Instance.VenusNbr >= 2)
        {
            BoomerangAttack();
            return;
        }

        // The throws alternate: after an acorn comes a boomerang, and after a boomerang comes an
        // acorn. lastHoldAttack is never reset, so the alternation carries over into the next hold
        // attack.
        if (lastHoldAttack == Hold_Attack_Type.Acorn)
        { 
            BoomerangAttack();
            return;
        }

        if(lastHoldAttack == Hold_Attack_Type.Boomerang)
        { 
            AcornAttack();
            return;
        }
    }

    public void BoomerangAttack()
    {
        Boomerang_nbr++;
        boss_state = Boss_State.Attacking;
        // Spawns at the spawn point and then detaches, so it keeps that world position but no
        // longer moves with the boss.
        GameObject boomerang = Instantiate(Boomerang, boomerangSpawnPoint);
        boom_animator = boomerang.transform.GetChild(0).gameObject.GetComponent<Animator>();
        boomerang.transform.parent = null;

        // boom_animator refers to the latest thrown object, and its travel animation starts 0.7 s
        // later.
        Invoke("LunchBoomerang", 0.7f);
        lastHoldAttack = Hold_Attack_Type.Boomerang;
    }

    public void AcornAttack()
    {
        Acorn_nbr++;
        boss_state = Boss_State.Attacking;
        GameObject acorn = Instantiate(Acorn, boomerangSpawnPoint);
        boom_animator = acorn.transform.GetChild(0).gameObject.GetComponent<Animator>();
        current_acorns = new GameObject[] { acorn.transform.GetChild(0).gameObject, acorn.transform.GetChild(1).gameObject, acorn.transform.GetChild(2).gameObject };
        acorn.transform.parent = null;
        // Detaching keeps the world scale taken from the spawn point. Setting a local scale of 1
        // with no parent gives the acorn a world scale of 1.
        acorn.transform.localScale = new Vector3(1, 1, 1);
        lastHoldAttack = Hold_Attack_Type.Acorn;
    }

    void LunchBoomerang()
    {
        boom_animator.Play("boomerang_Travel");
    }

    public void Die()
    {
        // Die runs only once; later calls return immediately.
        if (boss_state == Boss_State.Dead)
            return;
        ResultManager.time = Time.timeSinceLevelLoad;
        // Stores the player's health against the base health as text, for example "3/5".
        ResultManager.health = PlayerControl.Instance.health + "/" +   GameManager.Instance.baseHealth;
        BossDeathFxManager.Instance.StartBossFX();
        boss_state = Boss_State.Dead;
        _anim.Play("Death");
        Vine_Attack_Manager.Instance.StopAttacking();
        // Cancelling PollenAttack stops the pollen loop, which would otherwise reschedule itself
        // forever.
        CancelInvoke("PollenAttack");
        Destroy(GameObject.Find("PollenAttackPoint"));
        PlayerControl.Instance.isControlDisabled = true;
        PlayerControl.Instance.isAutoShooting = false;
        PlayerControl.Instance.isHoldingShoot = false;
        PlayerControl.Instance.GOD_MODE = true;
        PlayerControl.Instance.OutMoveLeft();
        PlayerControl.Instance.OutMoveRight();
        PlayerControl.Instance.Idle();
        GameObject.Find("UI_Manager").GetComponent<UIManager>().ShowWinScreen();
    }

    public void SeedAttack()
    {
        boss_state = Boss_State.Attacking;
        GameObject.Find("Main_Boss").GetComponent<Animator>().Play("Firing_Seeds_Intro");
    }

    public void SeedShoot()
    {
        missle_animator.Play("sending_missles");
        Seed_Shooter_Manager.Instance.SpawnSeeds();

        // Seeds are always spawned, but the gatling sound is skipped while a loading screen exists
        // or the player is dead.
        if (GameObject.Find("LoadingScreen") != null ||PlayerControl.Instance.playerState == PlayerControl.PlayerState.die)
            return;

        SoundManager.Instance.gattling.Play();
    }

    public void Seed_Shooting_Out()
    {
        // Resets the spawners now, then 2 s later stops the missile animation, clears the shooting
        // flag, plays the exit animation and stops the sound.
        SpawnerCaller.Instance.ResetAll();
        Invoke("InvokeShootingOut", 2f);
    }

    public void Face_Attack_Low_Out()
    {
        // After 1.2 s, both face hitboxes are turned off and the low exit animation plays;
        // Face_Attack_H_Out does the same with the high exit animation.
        Invoke("InvokeFaceAttackOut", 1.2f);
    }

    public void Face_Attack_H_Out()
    {
        Invoke("InvokeFaceAttackHighOut", 1.2f);
    }
    
    void InvokeShootingOut()
    {
        missle_animator.Play("None");
        Seed_Shooter_Manager.Instance.isShooting = false;
        GetComponent<Animator>().Play("Firing_Seeds_Out");
        SoundManager.Instance.gattling.Stop();
    }

    void InvokeFaceAttackOut()
    {
        LowFaceAttackHitBox.SetActive(false);
        HighFaceAttackHitBox.SetActive(false);
        GetComponent<Animator>().Play("Face_Attack_Low_Out");
    }

   void InvokeFaceAttackHighOut()
    {
        LowFaceAttackHitBox.SetActive(false);
        HighFaceAttackHitBox.SetActive(false);
        GetComponent<Animator>().Play("Face_Attack_High_Out");
    }


    void SetHighFaceAttackHitBox()
    {
        HighFaceAttackHitBox.SetActive(true);
    }

    void SetLowFaceAttackHitBox()
    {
        // The low hitbox is activated only when it is currently inactive.
        if(!LowFaceAttackHitBox.active)
            LowFaceAttackHitBox.SetActive(true);
    }

    public void ResetAttackVars()
    {
        Boomerang_nbr = 0;
        Acorn_nbr = 0;
    }

   public void setIdle()
    {
        boss_state = Boss_State.Idle;
    }

    /// <summary>
    /// Makes the same state change as Start_Final_Boss_Phase, but does not start vines or pollen.
    /// </summary>
    public void CancelAttacks()
    {
        CancelInvoke("Attack");
        boss_state = Boss_State.FINAL_PHASE;
    }

    void Start_Final_Boss_Phase()
    {
        CancelInvoke("Attack");
        boss_state = Boss_State.FINAL_PHASE;
        isFINAL_FORM = true;
        GameObject.Find("Vine_Final_Boss").GetComponent<Animator>().Play("Vines_Main");
        // Vines start 2 s into the final phase and pollen starts at 4 s.
        Invoke("VineAttack", 2f);
        Invoke("PollenAttack", 4f);
    }

    void VineAttack()
    {
        Vine_Attack_Manager.Instance.BurstVineAttack();
        Vine_Attack_Manager.Instance.StartAttacking();
    }

    void PollenAttack()
    {
        _anim.Play("Final_Form_Fire_Pollen");
        // Schedules itself again, so pollen fires every 4 s until Die cancels it.
        Invoke("PollenAttack", 4f);
    }

    void PollenSpawn()
    {
        // Spawns at PollenAttackPoint and then detaches, so each pollen keeps its spawn position.
        GameObject pollen = Instantiate(Pollen, GameObject.Find("PollenAttackPoint").transform);
        pollen.transform.parent = null;
    }
}
