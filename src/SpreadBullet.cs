/*
 * A short-lived bullet that flies and casts a ray like Bullet, but also stops on the Ground
 * object. It always destroys itself with an FX burst, on its first hit or after delayBeforeDestroy
 * seconds, whichever comes first. It deals 0.4 to bosses against Bullet's 0.6, and 1.5 to other
 * enemies against 0.9.
 */
using UnityEngine;

public class SpreadBullet : MonoBehaviour {
    
    public float speed;
    public float distance;

    public float delayBeforeDestroy;
    public GameObject FX;
    
    // Use this for initialization
    void Start () {
        // Invoke finds the parameterless Destroy below by name; if a hit destroys the object
        // first, this pending call is cancelled.
        Invoke("Destroy", delayBeforeDestroy);
    }
	
	// Update is called once per frame
	void Update () {
        transform.Translate(Vector2.right * speed);

        RaycastHit2D hitClosestHighest = Physics2D.Raycast(transform.position, transform.right, distance);
        if ((hitClosestHighest.collider != null))
        {
            if (((hitClosestHighest.collider.tag == "Boss" && hitClosestHighest.collider.name != "GameObject") || (hitClosestHighest.collider.tag == "Enemy" && hitClosestHighest.collider.name != "GameObject") || hitClosestHighest.collider.tag == "MF" || hitClosestHighest.collider.gameObject.name == "Ground"))
            {
                transform.position = hitClosestHighest.point;

                GameObject anim = Instantiate(FX, this.transform);
                anim.transform.parent = null;

                Enemy anemy = hitClosestHighest.collider.gameObject.GetComponent<Enemy>();
                if (anemy != null)
                {

                    if (hitClosestHighest.collider.tag == "Boss")
                    {
                        anemy.TakeDmg(0.4f);
                    }
                    else
                    {
                        anemy.TakeDmg(1.5f);
                    }
                }

                Destroy(this.gameObject);
            }
        }
    }

    void Destroy()
    {
        GameObject anim = Instantiate(FX, this.transform);
        anim.transform.parent = null;
        Destroy(this.gameObject);
    }
}
