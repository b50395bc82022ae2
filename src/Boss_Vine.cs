/*
 * The vine attacks delayToAttack seconds after it starts, turning on its hitbox and playing the
 * burst animation. GoBack retracts the vine only after that attack has happened. Destroy removes
 * the vine's object.
 */
using UnityEngine;

public class Boss_Vine : MonoBehaviour
{
    public float delayToAttack;
    public GameObject HitBox;

    private bool finishedAttacking;



    // Start is called before the first frame update
    void Start()
    {
        Invoke("Attack", delayToAttack);
    }

    void Attack()
    {
        finishedAttacking = true;
        HitBox.SetActive(true);
        GetComponent<Animator>().Play("Vine_Burst_Attack");
    }

    void GoBack()
    {
        // finishedAttacking is set only in Attack, so a GoBack that comes earlier does nothing.
        if (finishedAttacking)
        {
            HitBox.SetActive(false);
            GetComponent<Animator>().Play("Vine_Burst_Back");
        }
    }

    void Destroy()
    {
        // The GameObject argument selects UnityEngine.Object.Destroy, so this call does not call
        // the parameterless method again.
        Destroy(this.gameObject);
    }

}
