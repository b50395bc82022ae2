/*
 * Tracks health and a damage flash for ordinary enemies and for the boss. TakeDmg flashes the
 * sprite's material, lowers health and calls Die at zero. For the boss it also drives
 * GameManager's phase changes and Boss_AI_Behaviour's death. OutDmg, invoked 0.2 seconds later,
 * clears the flash.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    [Space(10)]
    [Header ("Enemy Attributes")]
    public float Health;
    public bool isActive;
    public bool isBoss;

    #region Flashing Effect 
    SpriteRenderer sprite;
    [Space(10)]
    [Header ("Flash Setting")]
    public float flashAmount;
    public bool isTakingDmg;
    #endregion

    void Start() {
        if(isBoss) {
            // The boss reads its flash sprite from the parent object and starts at the
            // difficulty's boss_health, overriding the Inspector value.
            sprite = transform.parent.gameObject.GetComponent<SpriteRenderer>();
            Health = DifficultyManager.Instance.currentDifficulty.boss_health;
        } else {
            sprite = GetComponent<SpriteRenderer>();
        }
        
    }

    public void SetHealth(int h) {
        Health = h;
    }

    void OnTriggerExit2D(Collider2D col) {
        if(col.gameObject.tag == "bullet") {
            sprite.material.SetFloat("_FlashAmount", 0f);
        }
    }

    public void TakeDmg(float _dmg) {

        //set immun mouth when mouth closed
        if(gameObject.tag == "MF" ) {
            // An object tagged MF ignores damage, including the flash, unless its base animator
            // layer is in a state tagged Opening_Mouth.
            if(!GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("Opening_Mouth") ) {
                return;
            }
        }

        sprite.material.SetFloat("_FlashAmount", flashAmount);
        isTakingDmg = true;
        // OutDmg checks isTakingDmg, so an overlapping hit still clears the flash.
        Invoke("OutDmg", 0.2f);

        

        if(this.gameObject.tag=="Boss")
        {
            if(Boss_AI_Behaviour.Instance.isVulnerable)
            {
                Health -= _dmg;
            }
        }
        else
        {
            Health -= _dmg;
        }
        // Health is clamped at zero, so the thresholds below compare a non-negative value.
        if(Health <= 0) {
            Health = 0;
            Die();
        }

        if(gameObject.tag == "Boss") {

             SoundManager.Instance.shootHit.Play();

            if(Health <= 0) 
            {
                Boss_AI_Behaviour.Instance.Die();
                return;
            }
        
            // The thresholds are not exclusive and are checked on every hit. With boss_health 100
            // and health 35, SetPhase_2, SetPhase_3 and SetPhase_4 all run, and they run again on
            // each later hit.
            if(Health <= 0.8 * DifficultyManager.Instance.currentDifficulty.boss_health)
            {
                GameManager.Instance.SetPhase_2();
            }
            if(Health <= 0.6 * DifficultyManager.Instance.currentDifficulty.boss_health)
            {
                GameManager.Instance.SetPhase_3();
            }
            if(Health <= 0.4 * DifficultyManager.Instance.currentDifficulty.boss_health)
            {
                Boss_AI_Behaviour.Instance.boss_state = Boss_State.FINAL_PHASE;
                GameManager.Instance.SetPhase_4();
            }
        }

    }

    void OutDmg() {
        if(!isTakingDmg) return;
        sprite.material.SetFloat("_FlashAmount", 0);
        isTakingDmg = false;
    }

    void Die() {
        isActive = false;

        if(gameObject.tag != "Boss") {
            GetComponent<Animator>().Play("Death");
        }
    }

    /// <summary>
    /// Decrements the Venus count for objects whose name contains Venus, counts the kill in
    /// ResultManager, then removes the object.
    /// </summary>
    void Destroy() {
        if(gameObject.name.Contains("Venus"))
            GameManager.Instance.VenusNbr--;
        ResultManager.enemiesKilled++;
        Destroy(gameObject);
    }
}
