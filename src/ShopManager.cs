/*
 * Runs the shop scene. On Start it plays the shop music, shows GameManager's coin total and marks
 * as sold every ShopItem whose GameObject name is saved as 1. BuyItem completes the purchase of
 * the picked item. It saves ownership under the item's GameObject name and subtracts the cost from
 * the displayed balance, writing the result to PlayerPrefs and GameManager. Ownership is read
 * elsewhere under keys such as HeartItem, so item GameObject names must match those keys.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour
{

    public GameObject BuyItemBtn;

    private void Start()
    {
        SoundManager.Instance.Shop.Play();

        GameObject.Find("Coins").GetComponent<Text>().text = GameManager.Instance.PlayerCoins.ToString();


        GameObject[] shoItem_arr = GameObject.FindGameObjectsWithTag("ShopItem");

        foreach (GameObject item in shoItem_arr)
        {
            if (PlayerPrefs.GetInt(item.name) == 1)
            {
                item.GetComponent<ShopItem>().SetAsSold();
            }
        }
    }

    public void BuyItem()
    {
        GameObject[] shoItem_arr = GameObject.FindGameObjectsWithTag("ShopItem");

        // The break limits each call to one item. The button visibility set by ShopItem.PickUp and
        // CheckPrice is what keeps this to affordable, unsold items.
        foreach (GameObject item in shoItem_arr)
        {
            if (item.GetComponent<ShopItem>().isPicked)
            {
                item.GetComponent<ShopItem>().isSold = true;
                PlayerPrefs.SetInt(item.name, 1);
                GameObject temp = item.transform.parent.GetChild(1).gameObject;
                temp.SetActive(true);
                temp.transform.parent = GameObject.Find("Canvas").transform;
                // CloseDoors runs after isSold is set, so its all-sold check counts this item.
                CloseDoors();

                // For example, a displayed 150 with a cost of 100 leaves 50, which is written to
                // PlayerPrefs, GameManager and the Coins text.
                int currentCoins = int.Parse(GameObject.Find("Coins").GetComponent<Text>().text);

                int remainingCoins = currentCoins - item.GetComponent<ShopItem>().cost;

                PlayerPrefs.SetInt("coins", remainingCoins);
                GameManager.Instance.PlayerCoins = remainingCoins;

                GameObject.Find("Coins").GetComponent<Text>().text = remainingCoins.ToString();
                // The bought item still exists here but is skipped because it is sold and picked;
                // it is destroyed 0.1 s later.
                PickRandomItem();
                GameObject.Find("CurrentPlayerCoins").GetComponent<Animator>().Play("coinUpdate");

                SoundManager.Instance.coinPickUp.Play();
                Destroy(item, 0.1f);
                break;
            }
        }
    }

    void PickRandomItem()
    {
        GameObject[] shoItem_arr = GameObject.FindGameObjectsWithTag("ShopItem");

        foreach (GameObject item in shoItem_arr)
        {
            if (!item.GetComponent<ShopItem>().isSold && !item.GetComponent<ShopItem>().isPicked)
            {
                item.GetComponent<ShopItem>().PickUp();
                break;
            }
        }
    }

    /// <summary>
    /// Plays both handle close animations on every purchase, and also sets their allSold parameter
    /// once no unsold ShopItem remains.
    /// </summary>
    public void CloseDoors()
    {
        bool allSold = true;

        GameObject[] shoItem_arr = GameObject.FindGameObjectsWithTag("ShopItem");

        foreach (GameObject item in shoItem_arr)
        {
            if (!item.GetComponent<ShopItem>().isSold)
            {
                allSold = false;
                break;
            }
        }

        if (allSold)
        {
            GameObject.Find("LeftHandle").GetComponent<Animator>().SetBool("allSold", true);
            GameObject.Find("RightHandle").GetComponent<Animator>().SetBool("allSold", true);
        }

        GameObject.Find("LeftHandle").GetComponent<Animator>().Play("closeLeftHandle");
        GameObject.Find("RightHandle").GetComponent<Animator>().Play("closeRightHandle");

    }
}
