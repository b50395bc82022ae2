/*
 * Moves the object along its local left by speed units every frame, not scaled by time.
 */
using UnityEngine;

public class Pollen : MonoBehaviour
{
    public float speed;

    void Update() {
        transform.Translate(Vector2.left * speed);
    }
}
