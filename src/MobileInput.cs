using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class MobileInput : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
         var horizontalMove = CrossPlatformInputManager.GetAxis("Horizontal");
         var verticalMove = CrossPlatformInputManager.GetAxis("Vertical");

        if (horizontalMove > 0) {
            PlayerControl.Instance.OnMoveRight();
        }
        if (horizontalMove < 0) {
            PlayerControl.Instance.OnMoveLeft();
        }
        if (verticalMove <= -0.5f) {
            if (verticalMove <= -0.8f) {
                //Player Ducking
            PlayerControl.Instance.Duck();
            }
        }
        if (verticalMove >= -0.5) {
            //Player Standing Jumping
            PlayerControl.Instance.OutDuck();
        }
        if (horizontalMove >= 0)
        {
            //left now out
            PlayerControl.Instance.OutMoveLeft();
        }
        if (horizontalMove <= 0)
        {
            //right now out
            PlayerControl.Instance.OutMoveRight();
        }
    }
}
