/*
 * Spins the object about Z; 6 degrees per second is one turn per minute, so 10 rpm turns 60
 * degrees a second.
 */
using UnityEngine;

public class Rotating : MonoBehaviour {

    #region Variables
    public float rotationsPerMinute;
    #endregion
    // Use this for initialization
    void Start () {
		
	}

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0, 0, 6.0f * rotationsPerMinute * Time.deltaTime);


    }
}
