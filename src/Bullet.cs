/*
 * Moves a bullet right each frame and casts a ray ahead of it. When the ray meets a Boss or Enemy
 * collider not named GameObject, or any MF collider, the bullet snaps to the hit point, spawns hit
 * FX and damages the Enemy component if there is one.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

    private Rigidbody2D _rb;

    #region Variables
    [Header("Bullet Attributes")]
    [Space(10)]

    public float speed;
    public float distance;

    public GameObject BulletOnHit_FX;

    #endregion
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        // Translate works in local space and ignores deltaTime, so speed is in units per frame
        // along the bullet's own right axis, and the ray below points the same way.
        transform.Translate(Vector2.right * speed);

        RaycastHit2D hitClosestHighest = Physics2D.Raycast(transform.position, transform.right, distance);
        if((hitClosestHighest.collider != null)){
            if(((hitClosestHighest.collider.tag == "Boss" && hitClosestHighest.collider.name != "GameObject") || (hitClosestHighest.collider.tag == "Enemy" && hitClosestHighest.collider.name != "GameObject") || hitClosestHighest.collider.tag == "MF"))
            {
                transform.position = hitClosestHighest.point;

                //check if there is an hitFX, some hitfx is on script cause of cloning use on chomper
                if (!hitClosestHighest.collider.name.Contains("Chomper"))
                {
                    GameObject hitFX = Instantiate(BulletOnHit_FX, this.transform);
                    hitFX.transform.parent = null;
                }

                Enemy anemy = hitClosestHighest.collider.gameObject.GetComponent<Enemy>();
                if(anemy != null)
                {
                    
                    if(hitClosestHighest.collider.tag == "Boss")
                    {
                        anemy.TakeDmg(0.6f);
                    }
                    else
                    {
                        anemy.TakeDmg(0.9f);
                    }
                }
                
            }
        }
	}
}
