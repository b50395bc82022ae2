/*
 * Handles the coupon entry window. OnConfirm reads the input field and runs two special commands.
 * It grants coins for either coupon field if that code has no redemption flag in PlayerPrefs under
 * the code itself. GiveCoins then updates the saved and in-memory coin total, refreshes the coin
 * display and plays feedback. It re-checks the price of the currently picked shop item before
 * closing the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class CouponManager : MonoBehaviour
{
    [Header("UI Elements")]
    [Space(10)]
    public GameObject Error;
    public InputField userInputField;
    [Space(10)]
    public GameObject CouponWindow;
    [Space(5)]
    public GameObject coinsUI;


    public string coupon = "creatorvideo";
    public string secretCoupon = "secretcreator";

    public void OnExit()
    {
        CouponWindow.SetActive(false);
    }

    public void OnConfirm()
    {
        string input = userInputField.text;

        // Both command checks are exact, case-sensitive matches and do not skip the coupon check
        // below, so the error panel is still shown after them.
        if (input == "clearkolchi")
        {
            PlayerPrefs.DeleteAll();
        }

        if (input == "godmode")
        {
            PlayerPrefs.SetInt("godmode", 1);
        }

        // Only the input is lowered, so the coupon fields must be stored in lowercase to match.
        // GetInt returns 0 for a missing key, which counts as not yet redeemed.
        if ((input.ToLower() == coupon && PlayerPrefs.GetInt("creatorvideo") == 0) ||
                    (input.ToLower() == secretCoupon && PlayerPrefs.GetInt("secretcreator") == 0))
        {
            Error.SetActive(false);
            GiveCoins(input);
        }
        else
        {
            Error.SetActive(true);
        }

    }

    void GiveCoins(string coupon)
    {
        // Writing 1 under the lowered code is what makes the OnConfirm condition fail on a second
        // attempt.
        PlayerPrefs.SetInt(coupon.ToLower(), 1);
        int coins = PlayerPrefs.GetInt("coins");
        if (coupon.ToLower() == "creatorvideo")
        {
            coins += 115;
        }
        if (coupon.ToLower() == "secretcreator")
        {
            coins += 420;
        }
        PlayerPrefs.SetInt("coins", coins);
        GameManager.Instance.PlayerCoins = coins;

        // Relies on the coin Text being child index 2 of coinsUI.
        coinsUI.transform.GetChild(2).GetComponent<Text>().text = coins.ToString();
        coinsUI.GetComponent<Animator>().Play("coinUpdate");
        SoundManager.Instance.coinPickUp.Play();
        GameObject[] shopItem_arr = GameObject.FindGameObjectsWithTag("ShopItem");
        foreach (GameObject shopItem in shopItem_arr)
        {
            // Re-running CheckPrice on the picked item updates the buy button and the need-more
            // text for that item.
            if (shopItem.GetComponent<ShopItem>().isPicked)
            {
                shopItem.GetComponent<ShopItem>().CheckPrice();
            }
        }
        CouponWindow.SetActive(false);
    }

    void ShowCouponWindow()
    {
        CouponWindow.SetActive(true);
    }
}
