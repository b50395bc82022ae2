/*
 * Chooses the active Level_Difficulty from saved shop purchases in Awake. Start then copies its
 * boss health into GameManager, which must already be registered by then.
 */
using UnityEngine;

public class DifficultyManager : MonoBehaviour
{
    public Level_Difficulty[] Difficulty_Stages;
    public static DifficultyManager Instance;
    public Level_Difficulty currentDifficulty;

    private void Awake()
    {
        Instance = this;

        int index = 0;

        // Later checks override earlier ones; for example, owning HeartItem and SpreadItem gives
        // index 3. Difficulty_Stages therefore needs at least four entries.
        if (PlayerPrefs.GetInt("HeartItem") == 1)
        {
            index = 1;
        }

        if (PlayerPrefs.GetInt("TwoHeartItem") == 1)
        {
            index = 2;
        }

        if (PlayerPrefs.GetInt("SpreadItem") == 1)
        {
            index = 3;
        }

        currentDifficulty = Difficulty_Stages[index];
    }

    private void Start()
    {
        GameManager.Instance.Boss_Health = currentDifficulty.boss_health;
    }
}
