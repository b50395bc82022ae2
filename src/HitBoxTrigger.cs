/*
 * Hurts the player through PlayerControl.Hit, passing this transform, when a collider tagged
 * Player touches this 2D trigger. Entering hits at once. Staying inside hits again only when the
 * player is not already hit, is vulnerable and is not in the outHit state.
 */
using UnityEngine;

public class HitBoxTrigger : MonoBehaviour {

    #region Unity Methods
    // Update is called once per frame
    void Update()
    {
    }
    #endregion

    #region Collider Methods

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            //to check if the vine is chomper/plant closing
            if (this.gameObject.name.Contains("Chomper") && !this.GetComponent<Enemy>().isActive)
            {
                return;
            }

            PlayerControl.Instance.Hit(this.transform);
        }

    }

    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "Player" && !PlayerControl.Instance.isHit && PlayerControl.Instance.isVulnerable && PlayerControl.Instance.playerState != PlayerControl.PlayerState.outHit)
        {
            PlayerControl.Instance.Hit(this.transform);
        }

    }



    #endregion

}
