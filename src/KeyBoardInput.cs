using UnityEngine;

public class KeyBoardInput : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.RightArrow)) {
            //right now holding
            PlayerControl.Instance.OnMoveRight();
        }
        if (Input.GetKey(KeyCode.LeftArrow)) {
            //left now holding
            PlayerControl.Instance.OnMoveLeft();
        }
        if (Input.GetKey(KeyCode.DownArrow)) {
            //Player Ducking
            PlayerControl.Instance.Duck();
        }
        if (Input.GetKeyUp(KeyCode.DownArrow)) {
            //Player Standing Jumping
            PlayerControl.Instance.OutDuck();
        }
        if (Input.GetKeyUp(KeyCode.LeftArrow))
        {
            //left now out
            PlayerControl.Instance.OutMoveLeft();
        }
        if (Input.GetKeyUp(KeyCode.RightArrow))
        {
            //right now out
            PlayerControl.Instance.OutMoveRight();
        }
        if (Input.GetKeyDown(KeyCode.Space)) {
            //Player Jump
            PlayerControl.Instance.Jump();
        }
        if (Input.GetKey(KeyCode.S)) {
            //Player Shooting
            PlayerControl.Instance.isHoldingShoot = true;
            PlayerControl.Instance.Shoot();
        }
        if (Input.GetKeyUp(KeyCode.S)) {
            //Player out of shooting
            Destroy(GameObject.Find("Shooting_FX"));
            PlayerControl.Instance.isHoldingShoot = false;
            PlayerControl.Instance.Idle();

        }
    }
}
