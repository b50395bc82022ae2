/*
 * Debug helper that checks its inputs every frame. On the object named DEBUG_HEALTH it writes the
 * boss health, the player's auto-shoot flag and the boss's vulnerability flag. Numpad keys give a
 * reward, slow time, force boss animations, burst vines, force a game over, kill the boss or
 * reload the scene. R sets coins to 200, and H clears all saved preferences.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class _DEBUG : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        // The name check lets this component sit on several objects while only one of them writes
        // the status text.
        if (this.gameObject.name == "DEBUG_HEALTH")
        {
            GetComponent<Text>().text = GameObject.Find("BossHealthManager").GetComponent<Enemy>().Health.ToString() + "/" + PlayerControl.Instance.isAutoShooting;
            GetComponent<Text>().text += "  " + Boss_AI_Behaviour.Instance.isVulnerable;
        }

        if (Input.GetKeyDown(KeyCode.Keypad1))
        {
            GameObject.Find("UI_Manager").GetComponent<UIManager>().GiveReward();
        }

        if (Input.GetKeyDown(KeyCode.Keypad2))
        {
            // Each press lowers the time scale by 0.2, so starting from 1, five presses bring it
            // to about 0.
            Time.timeScale -= 0.2f;
        }

        if (Input.GetKeyDown(KeyCode.Keypad3))
        {
            GameObject.Find("Main_Boss").GetComponent<Animator>().Play("Creating_Objects_Intro");
        }

        if (Input.GetKeyDown(KeyCode.Keypad4))
        {
            GameObject.Find("Main_Boss").GetComponent<Animator>().Play("Face_Attack_High");
        }

        if (Input.GetKeyDown(KeyCode.Keypad5))
        {
            Vine_Attack_Manager.Instance.BurstVineAttack();
        }

        if (Input.GetKeyDown(KeyCode.Keypad6))
        {
            GameObject.Find("Main_Boss").GetComponent<Animator>().Play("Final_Form_Intro");
        }

        if (Input.GetKeyDown(KeyCode.Keypad7))
        {
            // Sets the boss health to 40 before the game over screen, so that screen sees a fixed
            // boss health.
            GameObject.Find("BossHealthManager").GetComponent<Enemy>().Health = 40;
            UIManager.Instance.ShowGameOver();
        }
        if (Input.GetKeyDown(KeyCode.Keypad8))
        {
            Boss_AI_Behaviour.Instance.Die();
        }
        if (Input.GetKeyDown(KeyCode.Keypad9))
        {
            // Reloads whichever scene is active, using its build index.
            UnityEngine.SceneManagement.SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            // The saved value and the in-memory value are set together, so they stay equal.
            PlayerPrefs.SetInt("coins", 200);
            GameManager.Instance.PlayerCoins = 200;
        }

        if(Input.GetKeyDown(KeyCode.H))
        {
            // This removes every saved key, including coins. GameManager.PlayerCoins keeps its
            // current in-memory value.
            PlayerPrefs.DeleteAll();
        }
    }
}
