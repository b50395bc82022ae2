/*
 * Drives the single player character as a state machine over PlayerState. It is fed by keyboard
 * and mobile input and by collision callbacks. Movement, duck, jump and shoot methods update the
 * flags isMovingLeft, isMovingRight, isDucking, isJumping and isHit, and they call each other to
 * pick the next state and animation. Hit disables control, knocks the player back and uses Invoke
 * timers to restore control and vulnerability. Landing, detected in OnCollisionEnter2D, resets the
 * state and replays the held movement. Awake publishes Instance so other scripts can call these
 * methods.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class PlayerControl : MonoBehaviour
{
    [Space(5)]
    [Header ("Debug Stuff")]
    public bool isMobileInput;
    public bool GOD_MODE;
    public bool isControlDisabled;

    [Space(10)]
    [Header ("Hit Effects")]    
    public float HitForce;
    public bool isHit;
    public bool isVulnerable;
    public float delayAfterVulnerable;

    [Space(10)]
    [Header ("States Box Colliders Sizes")]
    public BoxCollider2D Standing_Box;
    public BoxCollider2D Jumping_Box;
    public BoxCollider2D Duck_Box;

    [Space(10)]
    [Header ("Shooting Attributes")]
    public GameObject Bullet;
    /// <summary>
    /// Time.time after which the next pea bullet may fire. For example, a shot at t=2.0 with
    /// fireRate 0.5 blocks shots until after t=2.5.
    /// </summary>
    public float nextFire;
    public float fireRate = 0.5f;
    public GameObject Shooting_FX;

    [Space(5)]
    public GameObject SpreadBullet;
    public float SpreadnextFire;
    public float SpreadfireRate = 0.5f;

    [Space(5)]
    public ShootingType shootType;
    public bool isAutoShooting;

    /// <summary>
    /// The parity of this counter alternates the pea bullet's spawn offset: odd counts spawn 0.2
    /// above the point, even counts 0.2 below. Starting at 1 means the first bullet goes above.
    /// </summary>
    private int bulletCount = 1;

    [Space(10)]
    [Header ("Shooting Points")]
    public Transform Hand_Standing;
    public Transform Hand_Ducking;
    public Transform Hand_Running;
    public Transform [] SpreadPoints;
    [Space(5)]
    public Transform currentShootingPoint;
    public Vector3 Hand_Standing_Offset;
    public Vector3 Hand_Ducking_Offset;

    /// <summary>
    /// Assigned in Awake, so if several players exist the last one to wake is the one referenced.
    /// </summary>
    public static PlayerControl Instance;
    [Space (10)]
    [Header ("Bla bla !")]
    float timeStart;
    public GameObject dead_player;

    public Rigidbody2D _rig;
    public Animator _ani;

    public bool isMovingRight;
    public bool isMovingLeft;
    public bool isDucking;
    public bool isJumping;
    public bool isHoldingShoot;
    public float movementSpeed;
    public float inAirMovementSpeed;
    public float jumpForce;
    /// <summary>
    /// X coordinate of the first contact point from OnCollisionStay2D, compared with the player's x
    /// to re-enable horizontal movement.
    /// </summary>
    public float PosGround;

    /// <summary>
    /// Gates horizontal velocity in Update. It is cleared while touching a collider named Edge and
    /// set again once PosGround lies left of the player.
    /// </summary>
    public bool isMove;
    public bool isAttack;

    BoxCollider2D normalState;
    public BoxCollider2D duckState;

    public int health;
    public PlayerState playerState;

    public enum PlayerState
    {
        idle,
        run,
        jump,
        duck,
        die,
        outHit,
        shoot,
        shoot_run,
        shoot_duck
    }

    public enum ShootingType
    {
        peashot,
        spread
    }

    void Awake() {
        //set a static reference
        Instance = this;
    }

    void Start()
    {
        SoundManager.Instance.BossFight.Play();
        OutMoveLeft();
        OutMoveRight();
        isHoldingShoot = false;
        isAutoShooting = false;

        timeStart = Time.timeSinceLevelLoad;

        // A player named revive_player skips resetAll, so a revive keeps the current game state.
        if(this.gameObject.name != "revive_player")
        {
            GameManager.Instance.resetAll();
        }

        health = GameManager.Instance.baseHealth;
        HealthUI.Instance.UpdateHealth(health);

        // Any non-zero godmode preference turns on GOD_MODE, which skips health loss in Hit.
        if(PlayerPrefs.GetInt("godmode") != 0)
        {
            GOD_MODE = true;
        }

    }

    // Update is called once per frame
    void Update()
    {

        // While control is disabled, none of the input below is read, including the shoot buttons.
        if(isControlDisabled) return;

        // Horizontal speed is reapplied every frame while running or recovering from a hit, and
        // vertical velocity is kept. The sign of transform.right.x is -1 after OnMoveLeft turns
        // the player 180 degrees, so the same line moves either way.
        if(playerState == PlayerState.run || playerState == PlayerState.shoot_run || playerState == PlayerState.outHit) {
             if(isMove)
            {
               
                if(isJumping){
                    _rig.velocity = new Vector2(Mathf.Sign(transform.right.x) * inAirMovementSpeed, _rig.velocity.y );
                }else{
                    _rig.velocity = new Vector2(Mathf.Sign(transform.right.x) * movementSpeed, _rig.velocity.y);
                }
            }
        }

        if(isAutoShooting)
        {
            Shoot();
        }

        //Reseting the PlayerPrefs settings with the Reset input
        if(CrossPlatformInputManager.GetButtonDown("Reset"))
        {
            PlayerPrefs.DeleteAll();
        }

        if(CrossPlatformInputManager.GetButtonDown("Coins"))
        {
            PlayerPrefs.SetInt("coins",350);
            GameManager.Instance.PlayerCoins = 350;
        }

        if(CrossPlatformInputManager.GetButton("PeaShoot"))
        {
            shootType = ShootingType.peashot;
            isHoldingShoot = true;
            PlayerControl.Instance.Shoot();
        }

        if(CrossPlatformInputManager.GetButton("SpreadShoot"))
        {
            if(GameManager.Instance.SpreadItem)
            {
                shootType = ShootingType.spread;
                isHoldingShoot = true;
                PlayerControl.Instance.Shoot();
                
            }
            
        }

        // Releasing either shoot button removes the muzzle effect found by name and returns to
        // Idle.
        if(CrossPlatformInputManager.GetButtonUp("PeaShoot") || CrossPlatformInputManager.GetButtonUp("SpreadShoot"))
        {
            Destroy(GameObject.Find("Shooting_FX"));
            isHoldingShoot = false;
            Idle();
        }

         #region Mobile Input


        // Everything below runs only with mobile input. The shoot handling above already ran this
        // frame, so Shoot may be called twice, but the nextFire and SpreadnextFire checks allow
        // only one volley.
        if(!isMobileInput) return;

        var horizontalMove = CrossPlatformInputManager.GetAxis("Horizontal");
        var verticalMove = CrossPlatformInputManager.GetAxis("Vertical");

        if (horizontalMove > 0) {
            PlayerControl.Instance.OnMoveRight();
        }
        if (horizontalMove < 0) {
            PlayerControl.Instance.OnMoveLeft();
        }
        // Ducking needs the stick at -0.8 or lower, and standing needs -0.5 or higher. A value
        // such as -0.6 triggers neither, so the current stance holds.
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
        // A centred stick (0) releases both directions. A positive value calls OnMoveRight above
        // and then only releases left.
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
        if(CrossPlatformInputManager.GetButtonDown("Jump")) {
            //Player Jump
            PlayerControl.Instance.Jump();
        }

        if(CrossPlatformInputManager.GetButton("PeaShoot"))
        {
            shootType = ShootingType.peashot;
            isHoldingShoot = true;   
            PlayerControl.Instance.Shoot();
        }

        if(CrossPlatformInputManager.GetButton("SpreadShoot"))
        {
            if(GameManager.Instance.SpreadItem)
            {
                shootType = ShootingType.spread;
                isHoldingShoot = true;
                PlayerControl.Instance.Shoot();
            }
            
        }

        if(CrossPlatformInputManager.GetButtonUp("PeaShoot") || CrossPlatformInputManager.GetButtonUp("SpreadShoot"))
        {
            Destroy(GameObject.Find("Shooting_FX"));
            // While auto-shooting, releasing a button keeps isHoldingShoot true so firing
            // continues.
            if(!isAutoShooting)
            isHoldingShoot = false;
            Idle();
        }

        if(CrossPlatformInputManager.GetButtonDown("AutoShoot"))
        {
            if(GameManager.Instance.autoShootItem)
            {
                
                // The AutoShoot button toggles continuous fire and needs autoShootItem. Turning it
                // off also removes the effect and returns to Idle.
                isHoldingShoot = !isHoldingShoot;
                if(isHoldingShoot)
                {
                    isAutoShooting = true;
                }
                else
                {
                    isAutoShooting = false;
                    Destroy(GameObject.Find("Shooting_FX"));
                    Idle();
                }
            }

            
            
        }

        #endregion
    }

    /// <summary>
    /// Ignored while hit. Idle is promoted to run; then, in the run states, the player and its
    /// first child face 180 degrees. While jumping or recovering only the facing changes, and on
    /// the ground the running or run_shoot animation is chosen from isHoldingShoot.
    /// </summary>
    public void OnMoveLeft() {
        if(isHit) return;

        SetNormalCollier();
        isMovingLeft = true;

        //Determine whether or not he is on the Ground to move;
        if(!isMove)
        {
            if(PosGround < transform.position.x)
            {
                isMove = true;
            }
        }   

        #region 
        if(playerState == PlayerState.idle) {
            playerState = PlayerState.run;
        }

        if(playerState == PlayerState.run || playerState == PlayerState.shoot_run || playerState == PlayerState.outHit) {
            //"player" will no longer run -> "player_new" will run via facing a 180 degrees angle
            transform.eulerAngles = new Vector2(0,180);
            transform.GetChild (0).transform.eulerAngles = new Vector2(0,180);

            if(isJumping || playerState == PlayerState.outHit || isHit) {
                return;
            }

            if(isHoldingShoot) {
                playerState = PlayerState.shoot_run;
                _ani.Play("run_shoot");
            } else {
                playerState = PlayerState.run;
                _ani.Play("running");
            }
            
        }
        #endregion
    }
    public void OnMoveRight() {

        if(isHit) return;

        SetNormalCollier();

        isMovingRight = true;

        //Determine whether or not he is on the Ground to move;
        if(!isMove)
        {
            if(PosGround < transform.position.x)
            {
                isMove = true;
            }
        }   

        #region 
        if(playerState == PlayerState.idle) {
            playerState = PlayerState.run;
        }

        if(playerState == PlayerState.run || playerState == PlayerState.shoot_run || playerState == PlayerState.outHit) {
            transform.eulerAngles = new Vector2(0,0);
            transform.GetChild (0).transform.eulerAngles = new Vector2(0,0);
            if(isJumping || playerState == PlayerState.outHit || isHit) {
                return;
            }
            
            if(isHoldingShoot) {
                playerState = PlayerState.shoot_run;
                _ani.Play("run_shoot");
            } else {
                playerState = PlayerState.run;
                _ani.Play("running");
            }
            
        }
        #endregion
    }
    /// <summary>
    /// Acts only in the run states. It falls back to the other held direction, then to ducking, and
    /// otherwise to Idle.
    /// </summary>
    public void OutMoveLeft() {
        isMovingLeft = false;

        if(playerState == PlayerState.run || playerState == PlayerState.shoot_run) {
            if(isMovingRight) {
                OnMoveRight();
            } else if(isDucking) {
                Duck();
            } else {
                Idle();
            }
        }
    }
    public void OutMoveRight() {
        isMovingRight = false;

        if(playerState == PlayerState.run || playerState == PlayerState.shoot_run) {
            if(isMovingLeft) {
                OnMoveLeft();
            } else if(isDucking) {
                Duck();
            } else {
                Idle();
            }
        }
    }
    /// <summary>
    /// Sets idle and stops horizontal velocity before the duck check, so a held duck is handed to
    /// Duck with the player already stopped. The idle animation restarts from time 0 only when
    /// grounded.
    /// </summary>
    public void Idle() {

       if(isHit) return;

        SetNormalCollier();
        playerState = PlayerState.idle;
        _rig.velocity = new Vector2(0, _rig.velocity.y);

        if(isDucking) {
            Duck();
            return;
        }

        isMovingLeft = false;
        isMovingRight = false;
        isDucking = false;
        if(!isJumping)
            _ani.Play("idle",0,0);
    }
    /// <summary>
    /// Holding shoot selects shoot_duck, and Shoot then switches to the ducking hand. The player is
    /// stopped and the duck animation plays only on the ground, and only when not shooting.
    /// </summary>
    public void Duck() {

        if(isHit) return;

        if(isHoldingShoot) {
            playerState = PlayerState.shoot_duck;
        } else {
            playerState = PlayerState.duck;
        }

        SetDuckCollider();
        isDucking = true;
        if(!isJumping) {
            _rig.velocity = Vector2.zero;
            if(playerState == PlayerState.duck)
            _ani.Play("duck");
        }
    }
    /// <summary>
    /// isDucking is cleared before the state test, so a duck or shoot_duck state resolves to Idle.
    /// </summary>
    public void OutDuck() {
        if(!isDucking) return;

        isDucking = false;
        if(playerState == PlayerState.duck || playerState == PlayerState.shoot_duck) {
            if(isDucking) {
                Duck();
            } else {
                Idle();
            }
        }
    }

    /// <summary>
    /// Guarded so a second call in the same death does nothing. The corpse is spawned under the
    /// player, then detached and given a fixed scale.
    /// </summary>
    public void Die()
    {
        if(playerState == PlayerState.die)
            return;

        SoundManager.Instance.death.Play();
        GameObject ded= Instantiate(dead_player, transform);

        ded.transform.parent = null;
        ded.transform.localScale = new Vector3(0.01133334f,0.01133334f,0.01133334f);

        GameObject.Find("UI_Manager").GetComponent<UIManager>().ShowGameOver(); 

        // The death count persists in PlayerPrefs. The revive button appears on every fifth death,
        // for example when the stored 4 becomes 5, but never for revive_player.
        int deathNumber= PlayerPrefs.GetInt("death");
        deathNumber++;
        if(deathNumber%5==0 && this.gameObject.name != "revive_player")
        {
            GameObject.Find("UI_Manager").GetComponent<UIManager>().reviveBtn.SetActive(true);
        }
        else
        {
            GameObject.Find("UI_Manager").GetComponent<UIManager>().reviveBtn.SetActive(false);
        }
        PlayerPrefs.SetInt("death",deathNumber);

        OutMoveLeft();
        OutMoveRight();
        playerState = PlayerState.die;

        Destroy(gameObject);
    }

    /// <summary>
    /// A jump starts only from idle, run or shoot_run, and not while already jumping or hit. It
    /// replaces vertical velocity with jumpForce and keeps horizontal speed.
    /// </summary>
    public void Jump() {
        // Will not jump if hit
       

         if(playerState == PlayerState.run || playerState == PlayerState.idle || playerState == PlayerState.shoot_run ) {
            if(!isJumping && !isHit) {
                SetNormalCollier();
                isJumping = true;
                _rig.velocity = new Vector2(_rig.velocity.x, jumpForce);
                _ani.Play("jumping");
                SoundManager.Instance.jump.Play();
            }
        }
    }

    /// <summary>
    /// The parameter hides the component's own transform, so transform here is the hitting object.
    /// Reflect about up only negates y, so -dir.x is minus the source's right.x; a source facing
    /// right (1,0) pushes the player to x -1. Acorn and Boomerang hits always push x +2, and other
    /// tags add 11 to the upward force.
    /// </summary>
    public void Hit(Transform transform) {
        if(!isVulnerable) return;

        SoundManager.Instance.hit.Play();

        //destroy shot fx
        //revert to right direction
        //hit reaction
        //control input diabled
        //Slide move;
        GameObject shot_fx = GameObject.Find("Shooting_FX");
        
        if(shot_fx != null) {
            Destroy(GameObject.Find("Shooting_FX"));
        }

        // Controls come back after 0.5 seconds through EnableControls, while isHit stays true
        // until outHit runs.
        isControlDisabled = true;

        OutMoveLeft();
        OutMoveRight();
        Invoke("EnableControls", 0.5f);
        isHit = true;
        isVulnerable = false;
        isHoldingShoot = false;
        _ani.Play("invulnerable", 1);
        _ani.Play("on_hit");
        Vector2 dir = Vector2.Reflect(transform.right, Vector2.up);
        if(transform.gameObject.tag == "Enemy") {
            _rig.velocity = new Vector2(-dir.x, HitForce);
        } else if(transform.gameObject.tag == "Acorn" || transform.gameObject.tag == "Boomerang" ) {
            _rig.velocity = new Vector2(Vector2.right.x + 1, HitForce);
        } else {
             _rig.velocity = new Vector2(-dir.x, HitForce + 11);
        }

        //GOD_MODE
        if(GOD_MODE) return;

        health--;
        HealthUI.Instance.UpdateHealth(health);
        // Death is checked only at exactly zero, since each hit removes one point.
        if(health == 0) {
            Die();
        }
        Invoke("SetVulnerable", delayAfterVulnerable);
    }
    void EnableControls() {
        isControlDisabled = false;
    }
    void SetTriggerBack() {
        GetComponent<BoxCollider2D>().isTrigger = false;
    }
    void SetVulnerable() {
        _ani.Play("vulnerable", 1);
        isVulnerable = true;
    }
    /// <summary>
    /// If the player is still moving vertically, movement flags are cleared and gravity is raised
    /// to 12 in the outHit state; landing in OnCollisionEnter2D later restores gravity 5. Otherwise
    /// it resumes from whichever movement flag is still set.
    /// </summary>
    public void outHit() {
        //OutCHange Player's State
        isHit = false;
        isHoldingShoot = false;
        if(_rig.velocity.y != 0) {
            //On JUmp
            isMovingLeft = false;
            isMovingRight =  false;
            isDucking = false;
            _ani.Play("jumping");
            _rig.gravityScale = 12;
            playerState = PlayerState.outHit;
        } else {
           if(isMovingLeft) {
                OnMoveLeft();
            } else if(isMovingRight) {
                OnMoveRight();
            } else if(isDucking) {
                Duck();
            }else {
                Idle();
            }
        }
    }
    /// <summary>
    /// Blocked while hit. The shooting point is updated only when grounded and either stopped or
    /// idle: idle uses the standing hand and shoot_duck the ducking hand. Otherwise the previous
    /// currentShootingPoint is reused.
    /// </summary>
    public void Shoot() {
        //if Shoot
        //dealy Time
        //Instantiate
        //Animate

        //if hit you can't shoot
        if(isHit) return;

        isHoldingShoot = true;

        //Default Values
        if(_rig.velocity == Vector2.zero 
        || playerState == PlayerState.idle) {
            if(!isJumping) {
                if(playerState == PlayerState.idle) {
                    currentShootingPoint = Hand_Standing;
                    _ani.Play("player_shoot_stand");
                }

                if(playerState == PlayerState.shoot_duck) {
                    currentShootingPoint = Hand_Ducking;
                    _ani.Play("duck_shoot");
                }
            }
        }
 
        GameObject shot_fx = GameObject.Find("Shooting_FX");
        // Facing right gives the normal (1,0,0), which flips x, and the negation restores it.
        // Facing left clamps the normal to zero, so Reflect returns the offset unchanged and the
        // negation flips it. For an offset x of 0.3, that gives +0.3 facing right and -0.3 facing
        // left.
        Vector3 dir = Vector3.Reflect(Hand_Standing_Offset, new Vector3(  Mathf.Max(0f, transform.right.x) ,0,0 ));
        dir = new Vector3(dir.x*-1,0,0);
        if(!isJumping) {
            // The effect is created once and named Shooting_FX so input and hit code can find and
            // destroy it by name. Later calls only reposition it, and it is removed while jumping.
            if(shot_fx == null) {
            shot_fx = Instantiate(Shooting_FX, currentShootingPoint);
            shot_fx.gameObject.name = "Shooting_FX";
            } else {
                if(currentShootingPoint == Hand_Standing) {
                    shot_fx.transform.position = currentShootingPoint.position + dir;
                }
                if(currentShootingPoint == Hand_Ducking) {
                    shot_fx.transform.position = currentShootingPoint.position + Hand_Ducking_Offset;
                }
            }
        } else {
            if(shot_fx != null) {
            Destroy(GameObject.Find("Shooting_FX"));
            }
        }

        if(shootType == ShootingType.peashot)
        {
            if (Time.time > nextFire) {

            SoundManager.Instance.peaShoot.Play();

            nextFire = Time.time + fireRate;

            GameObject temp_bullet;

            if(bulletCount%2==0)
            {
                temp_bullet = Instantiate(Bullet, currentShootingPoint.position + new Vector3(0,-0.2f,0), transform.rotation);
                bulletCount++;
            }
            else
            {
                temp_bullet = Instantiate(Bullet, currentShootingPoint.position + new Vector3(0,0.2f,0), transform.rotation);
                bulletCount++;
            }
            temp_bullet.transform.parent =null;
            // Bullets are detached so they no longer follow the player, and they are removed after
            // one second.
            Destroy(temp_bullet,1f);
            }
        }

        if(shootType == ShootingType.spread)
        {
            if (Time.time > SpreadnextFire) {

            SoundManager.Instance.spreadShoot.Play();

            SpreadnextFire = Time.time + SpreadfireRate;
            
            // Each spread point spawns a detached bullet. Top and Bot bullets live 0.1 seconds
            // longer than the prefab value, and points whose name contains Middle 0.1 seconds
            // shorter.
            foreach(Transform spreadPoint in SpreadPoints)
            {
                GameObject spreadBullet= Instantiate(SpreadBullet,spreadPoint);
                if(spreadPoint.gameObject.name=="SpreadShootPointTop" || spreadPoint.gameObject.name=="SpreadShootPointBot")
                {
                    spreadBullet.GetComponent<SpreadBullet>().delayBeforeDestroy +=0.1f;
                }
                else if(spreadPoint.gameObject.name.Contains("Middle"))
                {
                    spreadBullet.GetComponent<SpreadBullet>().delayBeforeDestroy -=0.1f;
                }

                spreadBullet.transform.parent = null;
            }
            }
        }
    }

    /// <summary>
    /// Copies offset and size from template boxes into the player's own collider, which both
    /// collider setters resize.
    /// </summary>
    void SetDuckCollider() {
        GetComponent<BoxCollider2D>().offset = Duck_Box.offset;
        GetComponent<BoxCollider2D>().size = Duck_Box.size;
    }
    void SetNormalCollier() {
        GetComponent<BoxCollider2D>().offset = Standing_Box.offset;
        GetComponent<BoxCollider2D>().size   = Standing_Box.size;
    }

    void OnCollisionEnter2D(Collision2D col) {
        
        // Only a contact whose normal is exactly straight up on an Edge or Platform object counts
        // as landing.
        if(col.contacts[0].normal == new Vector2(0,1)) {
            if(col.gameObject.tag == "Edge" || col.gameObject.tag == "Platform" ) {
                // Undoes the gravity 12 set by outHit and re-enables control after a hit landing.
                if(_rig.gravityScale != 5) {
                    isControlDisabled = false;
                    _rig.gravityScale = 5;
                }
                isJumping = false;

                 //Turnover Isjumping & playerState
                if(playerState != PlayerState.die) {
                // Resetting to idle first lets the movement methods below, which promote idle to
                // run, reapply the held input.
                playerState = PlayerState.idle;

                if(isMovingLeft) {
                    OnMoveLeft();
                } else if(isMovingRight) {
                    OnMoveRight();
                } else if(isDucking) {
                    Duck();
                } else {
                     Idle();
                }   
                }
               
            }
        }
    }

    void OnCollisionStay2D(Collision2D col)
    {
        // This matches the collider's name, not its tag, so it can differ from the Edge tag test
        // used on landing.
        if(col.collider.name=="Edge")
        {
            isMove = false;
        }

        if(col.contacts.Length != 0)
        PosGround = col.contacts[0].point.x;
            
    }

    void OnCollisionExit2D(Collision2D col) {
            // Leaving any collider except bullets or objects named Sides marks the player
            // airborne, unless hit.
            if(isHit || col.gameObject.tag == "bullet" || col.gameObject.name.Contains("Sides")) return;
            isJumping = true;
            // Upwards Movement Animation
            _ani.Play("jumping");
    }
}
