/*
 * Game-wide state that lives in a single instance surviving scene loads: boss phase, boss health,
 * player health, coins and item flags. resetAll rebuilds per-fight values from PlayerPrefs. The
 * SetPhase methods escalate the boss by editing Boss_AI_Behaviour fields and schedule its return
 * to vulnerability with Invoke. CanAttack counts Venus enemies to gate attacks.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using System;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{

    [HideInInspector]
    public static GameManager Instance;

    [Header("Level Phases")]
    public int currentPhase;
    public int hold_attack_number;

    [Header("Boss Public Attributes")]
    [Space(10)]
    // HEALTH
    public int Boss_Health;
    [Header("Value Tracker")]
    [Space(10)]
    public int VenusNbr;
    [Header("Player Attributes")]
    [Space(10)]
    public int baseHealth;
    public int PlayerCoins;

    [Header("Player Items")]
    [Space(10)]
    public bool SpreadItem;
    public bool autoShootItem;


    void Awake()
    {
        // A later duplicate destroys its own GameObject when more than one GameManager exists, and
        // it never replaces the registered Instance.
        if (Instance != null)
        {
            if (FindObjectsOfType(GetType()).Length > 1)
            {
                Destroy(gameObject);
            }
            return;
        }
        Instance = this;
        PlayerCoins = PlayerPrefs.GetInt("coins");

        // Keeps coins and item flags alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        currentPhase = 1;
        Instance.PlayerCoins = PlayerPrefs.GetInt("coins");
    }

    public void resetAll()
    {
        VenusNbr = 0;
        currentPhase = 1;
        hold_attack_number = 1;
        Boss_Health = 120;
        ResultManager.enemiesKilled = 0;

        // Health starts at 4; HeartItem adds 1 and TwoHeartItem adds 2, so owning both gives 7.
        int health = 4;

        if (PlayerPrefs.GetInt("HeartItem") != 0)
        {
            health += 1;
        }

        if (PlayerPrefs.GetInt("TwoHeartItem") != 0)
        {
            health += 2;
        }

        baseHealth = health;

        // The button lookups run only in build index 1. There, GameObject.Find must locate
        // SpreadShootButton and AutoShootButton, or GetComponent throws a NullReferenceException.
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            if (PlayerPrefs.GetInt("SpreadItem") == 1)
            {
                SpreadItem = true;
                GameObject.Find("SpreadShootButton").GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            }

            if (PlayerPrefs.GetInt("AutoShootItem") == 1)
            {
                autoShootItem = true;
                GameObject.Find("AutoShootButton").GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            }

        }
    }

    public void SetPhase_2()
    {
        // Each guard makes its phase change one-way: a call at or past that phase, or after the
        // boss has died, does nothing.
        if (currentPhase >= 2 || Boss_AI_Behaviour.Instance.boss_state == Boss_State.Dead)
        {
            return;
        }
        // Phase 2 raises the attack count to 2 and keeps the boss invulnerable for 3.5 s.
        hold_attack_number = 2;
        Boss_AI_Behaviour.Instance.isVulnerable = false;
        Boss_AI_Behaviour.Instance.Attacks_nbr = hold_attack_number;
        Invoke("SetToVulnerable", 3.5f);
        currentPhase = 2;
    }

    public void SetPhase_3()
    {
        if (currentPhase >= 3 || Boss_AI_Behaviour.Instance.boss_state == Boss_State.Dead)
        {
            return;
        }
        hold_attack_number = 3;
        Boss_AI_Behaviour.Instance.Attacks_nbr = hold_attack_number;
        // The phase guard is what stops these two face attacks from being added to the pool twice.
        Boss_AI_Behaviour.Instance.Boss_Attacks_vars.Add(Boss_Attack_Type.Face_Attack_Low);
        Boss_AI_Behaviour.Instance.Boss_Attacks_vars.Add(Boss_Attack_Type.Face_Attack_High);
        Boss_AI_Behaviour.Instance.isPhase_3_IN = true;
        Boss_AI_Behaviour.Instance.isVulnerable = false;
        Invoke("SetToVulnerable", 4.5f);
        currentPhase = 3;
    }

    public void SetPhase_4()
    {
        if (currentPhase >= 4 || Boss_AI_Behaviour.Instance.boss_state == Boss_State.Dead)
        {
            return;
        }
        Boss_AI_Behaviour.Instance.CancelAttacks();
        Boss_AI_Behaviour.Instance._anim.Play("Idle");
        Boss_AI_Behaviour.Instance.isVulnerable = false;
        // The invulnerability of 10 s outlasts the 5 s delay before the final form starts, so the
        // intro is playing before the boss can be hit again.
        Invoke("SetToVulnerable", 10);
        Invoke("StartFinalForm", 5);
        currentPhase = 4;
    }

    void SetToVulnerable()
    {
        Boss_AI_Behaviour.Instance.isVulnerable = true;
    }


    /// <summary>
    /// Replays the intro animation every 3 s until Boss_AI_Behaviour reports isFINAL_FORM, which
    /// this class never sets.
    /// </summary>
    void StartFinalForm()
    {
        if (Boss_AI_Behaviour.Instance.isFINAL_FORM)
        {
            return;
        }
        Boss_AI_Behaviour.Instance._anim.Play("Final_Form_Intro");
        Invoke("StartFinalForm", 3);
    }

    /// <summary>
    /// Returns true when there are no Enemy-tagged objects, or when fewer than two of their names
    /// contain Venus. For example, three enemies with two Venus names return false.
    /// </summary>
    public bool CanAttack()
    {
        int count = 0;

        count = GameObject.FindGameObjectsWithTag("Enemy").Length;

        if (count == 0)
        {
            return true;
        }

        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        count = 0;

        foreach (GameObject enemy in enemies)
        {
            if (enemy.name.Contains("Venus"))
            {
                count++;
            }
        }

        if (count >= 2)
        {
            return false;
        }

        return true;

    }

}
