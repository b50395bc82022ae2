/*
 * Enemy bullet that turns toward the player when it starts, or toward a fixed fallback point once
 * the player is dead. Each frame it moves along its negative right axis at a constant speed, and
 * it destroys itself after three seconds. Touching the player plays its death animation and
 * reports a hit.
 */
using UnityEngine;

public sealed class MonoPInvokeCallbackAttribute : System.Attribute {
    public MonoPInvokeCallbackAttribute (System.Type type) {
    }
}

public class MF_pink_bullet : MonoBehaviour
{
    Animator _anim;
    Rigidbody2D _rb;
    public float speed = 20f;

    // Start is called before the first frame update
    void Start()
    {
        _anim = GetComponent<Animator>();
        _rb = GetComponent<Rigidbody2D>();
        Shoot();
    }

    private void Update()
    {
        _rb.velocity = -transform.right * speed;
    }

    public void Shoot()
    {
        Transform PointToShoot;
        if (PlayerControl.Instance.playerState == PlayerControl.PlayerState.die)
            PointToShoot = GameObject.Find("DefaultAcornShootPoint").transform;
        else
            PointToShoot = GameObject.FindWithTag("Player").transform;

        // This vector points from the target to the bullet, so the angle turns transform.right
        // away from the target and -transform.right toward it. For example, a bullet at (5,0) and
        // a target at (0,0) give 0°, and the bullet moves left.
        Vector2 distance = transform.position - PointToShoot.position;
        float angle = Mathf.Atan2(distance.y, distance.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0, 0, angle);
        // The bullet is removed three seconds after aiming, whether or not it hits anything.
        Destroy(gameObject, 3f);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Player")
        {
            GetComponent<Animator>().SetTrigger("die");
            _rb.velocity = Vector2.zero;
            speed = 0;
            PlayerControl.Instance.Hit(transform);
        }
    }
}
