/*
 * One selectable item in the shop UI. PickUp un-picks every other picked ShopItem and fills the
 * shared name, description and cost texts. It then either shows the already-owned message or calls
 * CheckPrice, which enables the buy button only when the number in the Coins text covers the cost.
 * All shared UI is reached through GameObject.Find by name, so those objects must exist in the
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour
{
    [Header("State")]
    [Space(10)]
    public bool isPicked;
    public bool isSold;
    [Header("Item Attributes")]
    [Space(10)]
    public string name;
    public string description;
    [Space(3)]
    public int cost;
    [Header("Item Images")]
    [Space(10)]
    public Sprite pickedState;
    public Sprite normalState;



    void Start()
    {
        // An item marked isPicked in the Inspector runs the full pick logic on start, so the
        // shared texts show it from the beginning.
        if (isPicked)
        {
            PickUp();
        }
    }

    public void PickUp()
    {
        isPicked = true;
        GameObject[] shoItem_arr = GameObject.FindGameObjectsWithTag("ShopItem");

        foreach (GameObject item in shoItem_arr)
        {
            // Other items are told apart by GameObject name, so two items sharing a name would not
            // un-pick each other.
            if (item.GetComponent<ShopItem>().isPicked && item.name != gameObject.name)
            {
                item.GetComponent<ShopItem>().PickDown();
            }
        }
        GetComponent<Image>().sprite = pickedState;
        GameObject.Find("ItemName").GetComponent<Text>().text = name;
        GameObject.Find("ItemDescription").GetComponent<Text>().text = description;
        GameObject.Find("ItemCost").GetComponent<Text>().text = cost.ToString();
        GetComponent<Animator>().Play("pick_up");

        // Sold items hide the buy button and reuse the NeedMore text for the owned message,
        // skipping the price check.
        if (isSold)
        {
            GameObject.Find("ShopManager").GetComponent<ShopManager>().BuyItemBtn.SetActive(false);
            GameObject.Find("NeedMore").GetComponent<Text>().text = "You already have this item!";
            GameObject.Find("NeedMore").GetComponent<Text>().enabled = true;
            return;
        }

        CheckPrice();

    }

    public void CheckPrice()
    {
        if (isSold)
        {
            return;
        }
        // The balance is read back from the displayed Coins text, and int.Parse throws if that
        // text is not a plain integer.
        int player_coins = int.Parse(GameObject.Find("Coins").GetComponent<Text>().text);
        // For example, 100 coins against a cost of 100 enables buying, while 99 shows the
        // need-more message.
        if (player_coins >= cost)
        {
            GameObject.Find("ShopManager").GetComponent<ShopManager>().BuyItemBtn.SetActive(true);
            GameObject.Find("NeedMore").GetComponent<Text>().enabled = false;
        }
        else
        {
            GameObject.Find("ShopManager").GetComponent<ShopManager>().BuyItemBtn.SetActive(false);
            GameObject.Find("NeedMore").GetComponent<Text>().text = "You need more coins";
            GameObject.Find("NeedMore").GetComponent<Text>().enabled = true;
        }
    }

    public void PickDown()
    {
        isPicked = false;
        GetComponent<Image>().sprite = normalState;
        GetComponent<Animator>().Play("pick_down");
    }

    /// <summary>
    /// Marks the first picked, unsold item as sold and moves child 1 of its parent under Canvas. It
    /// then selects another item and destroys this component's GameObject after 0.1 s. Coins and
    /// PlayerPrefs are left untouched.
    /// </summary>
    public void BuyItem()
    {
        GameObject[] shoItem_arr = GameObject.FindGameObjectsWithTag("ShopItem");

        foreach (GameObject item in shoItem_arr)
        {
            if (item.GetComponent<ShopItem>().isPicked && !item.GetComponent<ShopItem>().isSold)
            {
                item.GetComponent<ShopItem>().isSold = true;
                GameObject temp = item.transform.parent.GetChild(1).gameObject;
                temp.SetActive(true);
                temp.transform.parent = GameObject.Find("Canvas").transform;
                PickRandomItem();
                Destroy(gameObject, 0.1f);
                break;
            }
        }
    }

    /// <summary>
    /// Picks the first unsold, unpicked item in the order FindGameObjectsWithTag returns; if none
    /// qualify, nothing is picked.
    /// </summary>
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
    /// This name field is separate from the GameObject name that serves as the PlayerPrefs key, so
    /// the saved ownership key is unchanged.
    /// </summary>
    public void SetAsSold()
    {
        isSold = true;
        name = "PURCHASED";
        description = "Item no longer available!";
    }
}
