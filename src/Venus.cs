/*
 * Venus enemy that always moves along its negative right axis at speed. After Attack, it waits
 * DelayToChangeDirection seconds and then steers toward the Player-tagged object each physics
 * step, setting angular velocity from a cross product. While its Enemy is inactive the body is
 * frozen as Static. Once the player is dead, it plays Death instead of moving.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class Venus : MonoBehaviour
{

    Transform target;
    Rigidbody2D rb;
    RigidbodyType2D bodyType;

    [Header("Enemy Behaviour")]
    [Space(5)]
    public bool isAttacking;
    public bool isTargeting;

    [Header("Attributes")]
    [Space(5)]
    public float speed;
    public float rotateSpeed;
    public float DelayToChangeDirection;

    // Use this for initialization
    void Start()
    {
        // Spawning after the player died skips setup, so target and rb stay unset and VenusNbr is
        // not incremented; FixedUpdate then returns before using them.
        if (PlayerControl.Instance.playerState == PlayerControl.PlayerState.die)
        {
            GetComponent<Animator>().Play("Death");
            return;
        }
        target = GameObject.FindWithTag("Player").transform;
        rb = GetComponent<Rigidbody2D>();
        // The starting body type is saved so FixedUpdate can restore it after freezing the body as
        // Static.
        bodyType = rb.bodyType;
        GameManager.Instance.VenusNbr++;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Attack()
    {
        isAttacking = true;
        Invoke("SetDirectionToPlayer", DelayToChangeDirection);
    }
    void SetDirectionToPlayer()
    {
        isTargeting = true;
    }

    void FixedUpdate()
    {
        if (PlayerControl.Instance.playerState == PlayerControl.PlayerState.die || transform == null)
        {
            GetComponent<Animator>().Play("Death");
            return;
        }

        // Every step with the Enemy inactive sets Static. Once it is active again, the saved type
        // is restored every step.
        if (!GetComponent<Enemy>().isActive)
        {
            rb.bodyType = RigidbodyType2D.Static;
            return;
        }
        rb.bodyType = bodyType;


        rb.velocity = -transform.right * speed;

        // Until SetDirectionToPlayer sets isTargeting, the enemy flies straight along its current
        // heading.
        if (!isTargeting && GetComponent<Enemy>().isActive)
        {
            return;
        }

        Vector2 direction = (Vector2)target.position - rb.position;
        direction.Normalize();

        // Both vectors are unit length, so z is the signed sine of the angle between them. A
        // target 90 degrees off gives magnitude 1, turning at rotateSpeed degrees per second, and
        // this falls to 0 when the enemy is aimed at the target.
        float rotateAmount = Vector3.Cross(direction, -transform.right).z;

        rb.angularVelocity = -rotateAmount * rotateSpeed;

        rb.velocity = -transform.right * speed;
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        // Contact damages the player only while the Enemy component is active.
        if (col.tag == "Player" && GetComponent<Enemy>().isActive)
        {
            PlayerControl.Instance.Hit(transform);
        }


    }
}
