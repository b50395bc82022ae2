/*
 * Shows health as text; for example, UpdateHealth(3) writes "HP. 3" to this object's Text and to
 * its first child's Text, and both must exist.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthUI : MonoBehaviour {

    #region Variables
    [HideInInspector]
    public static HealthUI Instance;
    #endregion

    private void Awake()
    {
        Instance = this;
    }

    public void UpdateHealth(int health)
    {
        this.GetComponent<Text>().text = "HP. " + health.ToString();
        this.transform.GetChild(0).GetComponent<Text>().text = "HP. " + health.ToString();
    }
}
