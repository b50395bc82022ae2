/*
 * Scrolls the texture sideways by Time.time * speed, so the offset is 13 after 10 s at speed 1.3.
 */
using UnityEngine;

public class ScrollScript : MonoBehaviour {

	public float speed = 1.3f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        Vector2 offset = new Vector2(Time.time * speed, 0);
        GetComponent<Renderer>().material.mainTextureOffset = offset;
	}
}
