/*
 * Shows the current coin total and adds coins after a fight. In build index 1, it adds a tiered
 * bonus 1.3 s after start, based on how much of the boss's health was removed. ResultScene adds a
 * base of 50 plus bonuses for kills and speed. Both paths read the total from the displayed text
 * and write the new total to the text, to PlayerPrefs "coins" and to GameManager.PlayerCoins.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CoinCalculator : MonoBehaviour
{
    public Text coins;
    int coinToAdd;

    // Start is called before the first frame update
    void Start()
    {
        coins.text = GameManager.Instance.PlayerCoins.ToString();
        if(SceneManager.GetActiveScene().buildIndex == 1)
        {
            LostScene();
        }
    }

    void LostScene()
    {
        float removedHealth = DifficultyManager.Instance.currentDifficulty.boss_health - GameObject.Find("BossHealthManager").GetComponent<Enemy>().Health;

        // For example, with boss_health 200 and 110 health left, 90 has been removed, which is 45%
        // and earns 10 coins. Below 20%, no coins are added.
        float pourcentage = (100 * removedHealth) / (DifficultyManager.Instance.currentDifficulty.boss_health);


        if(pourcentage >= 50)
        {
            coinToAdd = 15;
            Invoke("AddCoins", 1.3f);
        }
        else if (pourcentage >= 35)
        {
            coinToAdd = 10;
            Invoke("AddCoins", 1.3f);
        }
        else if (pourcentage >= 25)
        {
            coinToAdd = 5;
            Invoke("AddCoins", 1.3f);
        }
        else if (pourcentage >= 20)
        {
            coinToAdd = 2;
            Invoke("AddCoins", 1.3f);
        }
    }

    public void ResultScene()
    {
        GetComponent<Animator>().Play("pop_up");

        // This local variable hides the field, so the amount used by AddCoins is not changed. For
        // example, 12 kills and a 45-second time give 50 + 10 + 20 = 80.
        int coinToAdd = 50;
        
        if(ResultManager.enemiesKilled >= 10)
        {
            coinToAdd += 10;
        }

        if (ResultManager.time <= 60)
        {
            coinToAdd += 20;
        }
        
        
        // The new total is parsed from the displayed text, which Start filled with the saved coin
        // count.
        coins.text = (int.Parse(coins.text) + coinToAdd).ToString();
        SoundManager.Instance.coinPickUp.Play();
        PlayerPrefs.SetInt("coins", int.Parse(coins.text));
        // Reading the value back from PlayerPrefs keeps the in-memory total equal to the saved
        // one.
        GameManager.Instance.PlayerCoins = PlayerPrefs.GetInt("coins");
    }

    void AddCoins()
    {
        // The pop animation plays on the text's parent, not on this object.
        coins.transform.parent.GetComponent<Animator>().Play("pop_up");


        coins.text = (int.Parse(coins.text) + coinToAdd).ToString();
        PlayerPrefs.SetInt("coins", int.Parse(coins.text));
        GameManager.Instance.PlayerCoins = PlayerPrefs.GetInt("coins");
    }
}
