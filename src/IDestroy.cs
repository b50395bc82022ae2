/*
 * Provides a public method that destroys the GameObject this component is attached to.
 */
using UnityEngine;

public class IDestroy : MonoBehaviour
{
    public void Destroy()
    {
        Destroy(this.gameObject);
    }
}
