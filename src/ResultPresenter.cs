/*
 * Animates the results screen by counting up from zero. One coroutine handle is chained from time
 * to enemies to health, and each stage stops itself and starts the next when its counter reaches
 * the value stored in ResultManager. The last stage hands off to the CoinCalculator on the object
 * named Coins. ResultManager.health must hold "current/max" text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResultPresenter : MonoBehaviour {

    public float displayTimeSpeed;
    public float displayEnemiesSpeed;
    public float displayHealthSpeed;

    public Text TimeText;
    public Text EnemiesText;
    public Text HealthText;

    IEnumerator courtine;

    int time;
    int minutes;
    int seconds;

    int enemies;

    int health;

	void Start () {
        SoundManager.Instance.WinScreen.Play();

        // The max part of health is shown at once; for example, "7/10" gives "0/10" until the
        // health stage counts up to 7.
        HealthText.text = "0/" + ResultManager.health.Split('/')[1];
        courtine = DisplayTime();
        StartCoroutine(courtine);
	}

    IEnumerator DisplayTime()
    {
        while (true)
        {
            yield return new WaitForSeconds(displayTimeSpeed);
            time += 1;
            seconds += 1;
            // Seconds roll over into minutes, so a stored time of 75 ends on 01:15, with each tick
            // taking displayTimeSpeed seconds of scaled time.
            if(seconds >= 60)
            {
                seconds = 0;
                minutes += 1;
            }

            string min = minutes < 10 ? "0" + minutes.ToString() : minutes.ToString();
            string sec = seconds < 10 ? "0" + seconds.ToString() : seconds.ToString();

            TimeText.text = min + ":" + sec;

            if(time >= ResultManager.time)
            {
                // The stop must come before courtine is reassigned, or it would stop the new stage
                // instead of this one.
                StopCoroutine(courtine);
                TimeText.gameObject.GetComponent<Animator>().Play("popEffect");
                courtine = DisplayEnemies();
                StartCoroutine(courtine);
            }
        }
    }

    IEnumerator DisplayEnemies()
    {
        while (true)
        {
            yield return new WaitForSeconds(displayEnemiesSpeed);
            enemies = Mathf.Min(enemies + 1, ResultManager.enemiesKilled);

            string enem = enemies < 10 ? "0" + enemies.ToString() : enemies.ToString();

            

            EnemiesText.text = enem;

            // The count stops at the stored kills, so zero kills shows 00.
            if (enemies >= ResultManager.enemiesKilled)
            {
                StopCoroutine(courtine);
                EnemiesText.gameObject.GetComponent<Animator>().Play("popEffect");
                courtine = DisplayHealth();
                StartCoroutine(courtine);
            }
        }
    }

    IEnumerator DisplayHealth()
    {
        string[] healthParts = ResultManager.health.Split('/');
        while (true)
        {
            yield return new WaitForSeconds(displayHealthSpeed);
            health += 1;
            HealthText.text = health.ToString() + "/" + healthParts[1];
            if(health >= int.Parse(healthParts[0]))
            {
                HealthText.gameObject.GetComponent<Animator>().Play("popEffect");

                GameObject.Find("Coins").GetComponent<CoinCalculator>().ResultScene();
                
                StopCoroutine(courtine);
            }
        }
    }
}
