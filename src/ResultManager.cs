/*
 * Static fight results shared across scenes; GameManager.resetAll sets enemiesKilled back to 0.
 */
using UnityEngine;

public class ResultManager : MonoBehaviour
{
    public static float time = 62;
    public static int enemiesKilled = 5;
    public static string health = "4/5";
}
