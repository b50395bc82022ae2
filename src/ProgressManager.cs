/*
 * Works out how much of the boss's health has been removed, as a percentage, when the object is
 * enabled. Each frame it then slides the cup along a horizontal UI track from a fixed start toward
 * a point proportional to that percentage.
 */
using UnityEngine;

public class ProgressManager : MonoBehaviour
{
    public float pourcentage;
    public float TimeToReach;
    public GameObject cup;
    public GameObject progress_point;

    private float t;
    bool reached = false;
    
    void OnEnable()
    {
        float removedHealth = DifficultyManager.Instance.currentDifficulty.boss_health - GameObject.Find("BossHealthManager").GetComponent<Enemy>().Health;

        pourcentage = (100 * removedHealth) / (DifficultyManager.Instance.currentDifficulty.boss_health);
    }

    private void Update()
    {
        PositionCup();
    }

    private void PositionCup()
    {
        Vector2 startPoint= new Vector2(-140f, -32.5f);
        // Each percent moves the target 2.36 units right of -140: 0% gives -140, 50% gives -22 and
        // 100% gives 96.
        float translate = 2.36f * pourcentage + startPoint.x;
        Vector2 nextPoint = new Vector2(translate, startPoint.y);

       if(cup.GetComponent<RectTransform>().anchoredPosition.x == nextPoint.x)
        {
            return;
        }

        // TimeToReach shrinks by 1.8 a second, so t grows faster each frame and the cup speeds up
        // as it approaches the target.
        TimeToReach -= 1.8f * Time.deltaTime;
        t += Time.deltaTime / TimeToReach;
        cup.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(startPoint, nextPoint, t);        
    }

   
}
