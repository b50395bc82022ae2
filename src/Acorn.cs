/*
 * Fires the acorn at the player, or at a fixed scene point once the player has died. Shoot aims
 * and launches it, Update keeps it moving, and it is destroyed 1.1 seconds after launch.
 */
using UnityEngine;

public class Acorn : MonoBehaviour
{
    Animator _anim;
    Rigidbody2D _rb;

    [Space(10)]
    [Header ("Attributes")]
    public bool isAttacking;
    public float speed = 20f;
    // Start is called before the first frame update
    void Start()
    {
        _anim = GetComponent<Animator>();
        _rb =  GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // Velocity is set again every frame while attacking, so physics forces cannot change its
        // path.
        if(isAttacking) {
            _rb.velocity = -transform.right * speed;
        }
    }

    public void Shoot() {
        Transform player;

        if(PlayerControl.Instance.playerState == PlayerControl.PlayerState.die)
        {
            player = GameObject.Find("DefaultAcornShootPoint").transform;
        }
        else
        {
            player = GameObject.FindWithTag("Player").transform;
        }

        

        _anim.Play("Shooting");
        // The direction points from the player to the acorn, and Update then moves along -right,
        // toward the player. For example, with the acorn at (5,0) and the player at (0,0), dir is
        // (5,0), rot is 0 and velocity is (-20,0).
        Vector2 dir = transform.position - player.position;

        float rot = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;

        transform.rotation = Quaternion.Euler(0, 0, rot);

        isAttacking = true;

        Destroy(gameObject, 1.1f);
    }
}
