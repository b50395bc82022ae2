/*
 * Registers a single event at time zero that calls DestroyObject, which removes the parent object.
 * The first call on each instance increments a static counter shared by all instances. From the
 * second such call onward, the event replaces the events of the animator controller's first clip.
 */
using UnityEngine;

public class AnimationInverterHandler : MonoBehaviour
{
    [HideInInspector]
    public static AnimationInverterHandler Instance;
    /// <summary>
    /// Static, so it counts calls across every instance, and this class never resets it.
    /// </summary>
    public static int spawnNbr;

    private bool isCalled;
    // Start is called before the first frame update
    void Start()
    {
        Instance = this;
    }

    public void PlayeReverseAnimation()
    {
        // Lets each instance add to the counter only once, however often it is called.
        if (isCalled)
            return;

        isCalled = true;
        spawnNbr++;

        Animator anim = GetComponent<Animator>();
        AnimationEvent evt = new AnimationEvent();

        evt.time = 0;
        evt.functionName = "DestroyObject";

        AnimationEvent[] evtArray = { evt };

        // The events are set on the clip asset that the controller shares, so every object using
        // this controller gets the destroy event.
        if(spawnNbr >= 2)
        anim.runtimeAnimatorController.animationClips[0].events = evtArray;
        
    
    }

    void DestroyObject()
    {
        Destroy(this.transform.parent.gameObject);
    }
}
