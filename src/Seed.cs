/*
 * A falling seed that passes through Platform-tagged colliders. On hitting an Edge-tagged
 * collider, it records the contact point and plays its pop animation. spawn_pop_up spawns the grow
 * prefab at the seed and detaches it.
 */
using UnityEngine;

public class Seed : MonoBehaviour
{
    [Header("Prefabs Import")]
    public GameObject Seed_Grow_Prefab;
    Animator _anim;
    Vector2 collisionPoint;

    void Start()
    {
        _anim = GetComponent<Animator>();

        GameObject[] platforms = GameObject.FindGameObjectsWithTag("Platform");

        foreach (GameObject platform in platforms)
        {
            // Only platforms that exist at Start are ignored; platforms created later still
            // collide.
            Physics2D.IgnoreCollision(platform.GetComponent<Collider2D>(), GetComponent<Collider2D>(), true);
        }
    }

    void Update()
    {

    }

    void OnCollisionEnter2D(Collision2D collider)
    {
        if (collider.gameObject.tag != "Edge")
        {
            return;
        }
        collisionPoint = collider.contacts[0].point;
        _anim.Play("Seed_Grow_Pop");
    }

    void spawn_pop_up()
    {
        // Instantiating under this transform places the prefab relative to the seed, and
        // unparenting keeps it independent of the seed afterwards.
        GameObject temp = Instantiate(Seed_Grow_Prefab, transform);
        temp.transform.parent = null;
    }
}
