/*
 * Patrols an object between two tagged points and periodically fires an animator trigger that
 * opens its mouth. On its first arrival at a point it becomes active and starts the timer. After
 * that, each arrival swaps the target and every period seconds sets the open trigger.
 * Open_Mouth_ay spawns the prefab at the current position with z forced to 0.
 */
using UnityEngine;
using System;

public class MF : MonoBehaviour
{
    [Space(5)]
    [Header ("Interval Points")]
    public GameObject MF_POINT_RIGHT;
    public GameObject MF_POINT_LEFT;
    private Transform CurrentTarget;
    [Space(5)]
    [Header ("Interval Points")]
    public float speed;
    private float nextActionTime=0f;
    public float period = 5f;
    public GameObject prefab;

    public GameObject petal;
    public int Health;
    public bool isActive;
    void Start()
    {
        MF_POINT_LEFT =  GameObject.FindWithTag("MF_POINT_LEFT");
        MF_POINT_RIGHT =  GameObject.FindWithTag("MF_POINT_RIGHT");

        CurrentTarget = MF_POINT_RIGHT.transform;
    }

    // Update is called once per frame
    void Update()
    {
        float step = speed* Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position,CurrentTarget.position, step);

        // MoveTowards lands exactly on the target once the step covers the remaining distance, so
        // this comparison matches on arrival.
        if(transform.position == CurrentTarget.position)
        {   
            //start the boss attack timer
            if(!isActive)
            {
                isActive = true;
                // nextActionTime is still 0 here, so this becomes Time.time, and the first open
                // trigger fires on the next frame.
                nextActionTime = Time.time + nextActionTime;
            }
            SwitchTarget();
        }

        if(Time.time > nextActionTime && isActive) {
            Spawn_Now();
            // The timer advances from the scheduled time rather than from now, so later triggers
            // stay period seconds apart.
            nextActionTime += period;
        }
    }

    void SwitchTarget()
    {

        // A target whose name contains 01 sends the object to the left point; any other target
        // sends it to the right.
        if(CurrentTarget.gameObject.name.Contains("01")){
            CurrentTarget = MF_POINT_LEFT.transform;
        }
        else
        {CurrentTarget = MF_POINT_RIGHT.transform;}
    }
    public void Open_Mouth_ay()
    {
        Instantiate(prefab,new Vector3(transform.position.x,transform.position.y,0),Quaternion.identity);
    }

    public void Spawn_Now() {
        GetComponent<Animator>().SetTrigger("open");
    }

    void Destroy() {
        Destroy(gameObject);
    }
}
