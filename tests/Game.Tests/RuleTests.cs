/*
 * Xunit tests that drive the game through the GameTest helpers and check the rules for items, boss
 * phases, hold attacks, coins, results, revives, the shop and coupon codes. Each test first writes
 * PlayerPrefs keys or static fields, then starts a scene with Start or StartQuiet. It then
 * advances time or sends input with Do commands such as "run", "key", "click" and "type", and
 * asserts on the screen text Do and Start return or on live objects. Start(2) yields the results
 * texts and Start(3) the shop buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules that the jobs rest on: their branches, thresholds and error paths.</summary>
public class RuleTests : GameTest
{
    [Theory]
    [InlineData("", 4, 200)]
    [InlineData("HeartItem", 5, 230)]
    [InlineData("TwoHeartItem", 6, 260)]
    [InlineData("HeartItem TwoHeartItem SpreadItem", 7, 300)]
    [InlineData("AutoShootItem", 4, 200)]
    public void BoughtItemsSetTheHealthTheBossStageAndTheLitButtons(string items, int health, int bossHealth)
    {
        // RemoveEmptyEntries makes the empty row buy nothing, giving the base 4 health and 200
        // boss health. The three-item row adds up to 4 + 1 + 2 = 7 health. AutoShootItem changes
        // only its button.
        foreach (string item in items.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)) PlayerPrefs.SetInt(item, 1);
        Assert.Contains("HP: HP. " + health, Start());
        Assert.Equal(bossHealth, Boss.Health);
        // An alpha of 1 marks an owned item's button as lit and 0.5 as dimmed.
        Assert.Equal(items.Contains("SpreadItem") ? 1f : 0.5f, Get<Image>("SpreadShootButton").color.a);
        Assert.Equal(items.Contains("AutoShootItem") ? 1f : 0.5f, Get<Image>("AutoShootButton").color.a);
    }

    [Theory]
    [InlineData(160.7f, 1, 1, 0f)]
    [InlineData(160.5f, 1, 2, 3.5f)]
    [InlineData(120.5f, 2, 3, 4.5f)]
    [InlineData(80.5f, 3, 4, 10f)]
    public void EachHealthThresholdStartsItsPhaseAndAnInvulnerableSpell(float health, int fromPhase, int phase, float invulnerable)
    {
        StartQuiet();
        GameManager.Instance.currentPhase = fromPhase;
        Boss.Health = health;
        // The 0.6 hit decides whether a threshold is crossed. 160.7 drops to 160.1 and stays in
        // phase 1, while 160.5 drops to 159.9 and enters phase 2. 120.5 and 80.5 likewise fall
        // just under 120 and 80.
        Boss.TakeDmg(0.6f);
        Assert.Equal(phase, GameManager.Instance.currentPhase);
        Assert.Equal(phase == 3, Ai.isPhase_3_IN);
        Assert.Equal(invulnerable == 0, Ai.isVulnerable);
        // Stopping 0.1 s short of the spell length must leave the boss invulnerable, and the next
        // 0.2 s must pass its end.
        Do($"run {invulnerable - 0.1f}s");
        Assert.Equal(invulnerable == 0, Ai.isVulnerable);
        Do("run 0.2s");
        Assert.True(Ai.isVulnerable);
    }

    [Fact]
    public void AnMfTakesDamageOnlyWithItsMouthOpen()
    {
        PlayerPrefs.SetInt("HeartItem", 1);
        StartQuiet();
        SpawnerManager.Instance.Spawn_MF(GameObject.Find("MF_Point_00").transform);
        Do("run 1");
        Enemy mf = GameObject.Find("MF(Clone)").GetComponent<Enemy>();
        // Right after spawning, the hit leaves the health at 4.
        mf.TakeDmg(0.9f);
        Assert.Equal(4, mf.Health);
        mf.GetComponent<MF>().Spawn_Now();
        Do("run 1");
        mf.TakeDmg(0.9f);
        // After Spawn_Now and one frame the same hit lands: 4 - 0.9 = 3.1, compared to three
        // decimals.
        Assert.Equal(3.1f, mf.Health, 3);
    }

    [Fact]
    public void AHoldAttackThrowsAttacksNbrTimesAlternatingAcornsAndBoomerangsOrOnlyBoomerangsAmongVenuses()
    {
        StartQuiet();
        Player.GOD_MODE = true;
        Ai.Attacks_nbr = 3;
        var throws = new List<Hold_Attack_Type>();
        Ai.StartHoldAttack();
        // Each "run 1" is one step, so 720 steps are checked. A throw is recorded whenever the
        // summed boomerang and acorn counters rise during a step.
        for (int frame = 0; frame < 12 * 60; frame++)
        {
            int before = Ai.Boomerang_nbr + Ai.Acorn_nbr;
            Do("run 1");
            if (Ai.Boomerang_nbr + Ai.Acorn_nbr > before) throws.Add(Ai.lastHoldAttack);
        }
        Assert.Equal(new[] { Hold_Attack_Type.Acorn, Hold_Attack_Type.Boomerang, Hold_Attack_Type.Acorn }, throws);
        Assert.Equal("Idle", BossState);

        // With two venuses the hold attack still throws Attacks_nbr times. The counters read 3 and
        // 0 afterwards, so they restart with each StartHoldAttack.
        GameManager.Instance.VenusNbr = 2;
        Ai.StartHoldAttack();
        Do("run 12s");
        Assert.Equal(3, Ai.Boomerang_nbr);
        Assert.Equal(0, Ai.Acorn_nbr);
    }

    [Theory]
    [InlineData(100, 15)]
    [InlineData(130, 10)]
    [InlineData(150, 5)]
    [InlineData(160, 2)]
    [InlineData(161, 0)]
    public void TheGameOverCoinsFollowTheShareOfTheBossHealthRemoved(int healthLeft, int coins)
    {
        PlayerPrefs.SetInt("coins", 7);
        StartQuiet();
        // Without items the boss starts at 200. Leaving 100 removes half and pays 15, leaving 160
        // removes 40 and pays 2, and leaving 161 pays nothing.
        Boss.SetHealth(healthLeft);
        Die();
        // The card shows the new total 3.2 s after death, and the same total is saved.
        Assert.Contains("CardCoins: " + (7 + coins), Do("run 3.2s"));
        Assert.Equal(7 + coins, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void TheCupReachesItsPointWithSlowedTime()
    {
        StartQuiet();
        for (int i = 0; i < 4; i++) Do("key Keypad2");
        Boss.SetHealth(100);
        Die();
        Do("run 20s");
        // The cup's x must be within 0.1 of -22 after 20 s.
        Assert.Equal(-22, Get<RectTransform>("Cup").anchoredPosition.x, 1);
    }

    [Theory]
    [InlineData(9, 61, 50)]
    [InlineData(10, 61, 60)]
    [InlineData(9, 60, 70)]
    public void TheResultsAddFiftyCoinsAndBonusesForKillsAndSpeed(int kills, float time, int coins)
    {
        // The rows show a base of 50 coins. Ten kills add 10, and a time of 60 instead of 61 adds
        // 20.
        ResultManager.enemiesKilled = kills;
        ResultManager.time = time;
        ResultManager.health = "1/4";
        // The start text and the text after 4 s are joined, so the total may appear in either.
        Assert.Contains($"Coins: {coins}", Start(2) + Do("run 4s"));
        Assert.Equal(coins, GameManager.Instance.PlayerCoins);
    }

    [Fact]
    public void TheResultsRollSecondsIntoMinutesAndShowZeroKills()
    {
        ResultManager.time = 75;
        ResultManager.enemiesKilled = 0;
        ResultManager.health = "2/6";
        // The health text starts at 0/6 and reaches 2/6 within 3 s.
        Assert.Contains("HealthText: 0/6", Start(2));
        string screen = Do("run 3s");
        // 75 s shows as 01:15, and zero kills are padded to two digits.
        Assert.Contains("TimeText: 01:15", screen);
        Assert.Contains("EnemiesText: 00", screen);
        Assert.Contains("HealthText: 2/6", screen);
    }

    [Theory]
    [InlineData(3, false)]
    [InlineData(4, true)]
    public void TheReviveButtonShowsOnEveryFifthDeath(int deathsBefore, bool shown)
    {
        // Each death adds one to the "death" key. With 4 deaths stored, the fifth death shows the
        // revive button.
        PlayerPrefs.SetInt("death", deathsBefore);
        StartQuiet();
        Die();
        Assert.Equal(shown, Do("run 1.6s").Contains("ReviveButton"));
        Assert.Equal(deathsBefore + 1, PlayerPrefs.GetInt("death"));
    }

    [Fact]
    public void ARevivedPlayerGetsNoReviveButton()
    {
        PlayerPrefs.SetInt("death", 9);
        StartQuiet();
        Do("key Keypad1");
        Do("run 1");
        // Keypad1 replaces the player with one named revive_player.
        Assert.Equal("revive_player", Player.name);
        Die();
        Assert.DoesNotContain("ReviveButton", Do("run 1.6s"));
    }

    [Fact]
    public void AReviveAfterARetrySpawnsOnePlayer()
    {
        PlayerPrefs.SetInt("death", 3);
        StartQuiet();
        Die();
        Do("run 1.6s");
        Do("click RetryButton");
        Do("run 3.1s");
        // CancelInvoke stops every pending Invoke on the boss behaviour before the 30 steps run.
        Boss_AI_Behaviour.Instance.CancelInvoke();
        Do("run 30");
        // The count was 3, went to 4 on the first death and goes to 5 here, so the revive button
        // appears after the retry.
        Die();
        Do("run 1.6s");
        Do("click ReviveButton");
        Do("run 1");
        // Exactly one revive_player must exist among the live objects.
        Assert.Single(Engine.LiveObjects(), g => g.name == "revive_player");
    }

    [Theory]
    [InlineData(99, false)]
    [InlineData(100, true)]
    public void AnItemCanBeBoughtOnlyWithEnoughCoins(int coins, bool canBuy)
    {
        PlayerPrefs.SetInt("coins", coins);
        string screen = Start(3);
        // The price is 100, so 99 coins get the NeedMore text and 100 coins get BUY, leaving 0
        // after the click.
        Assert.Equal(canBuy, screen.Contains("BuyButton: BUY"));
        Assert.Equal(!canBuy, screen.Contains("NeedMore: You need more coins"));
        Assert.Equal(canBuy, Do("click BuyButton").Contains($"Coins: {coins - 100}"));
    }

    [Fact]
    public void ASoldItemCannotBeBoughtAgainAndTheDoorsCloseWhenAllAreSold()
    {
        PlayerPrefs.SetInt("coins", 1000);
        PlayerPrefs.SetInt("HeartItem", 1);
        PlayerPrefs.SetInt("TwoHeartItem", 1);
        string screen = Start(3);
        // Both heart items are owned, so the shop opens on a purchased item without a buy button.
        Assert.Contains("ItemName: PURCHASED", screen);
        Assert.Contains("NeedMore: You already have this item!", screen);
        Assert.DoesNotContain("BuyButton", screen);

        Do("click SpreadItem");
        Do("click BuyButton");
        // After the first new purchase the left handle opens. After the last item sells it closes.
        Assert.Equal("openLeftHandle", StateAfter("LeftHandle", "run 1.1s"));
        Do("click BuyButton");
        Assert.Equal("closeLeftHandle", StateAfter("LeftHandle", "run 1.1s"));
        // The second click, with no item picked, still ends with AutoShootItem owned. Spread and
        // AutoShoot together cost 1000 - 500 = 500.
        Assert.Equal(1, PlayerPrefs.GetInt("AutoShootItem"));
        Assert.Equal(500, PlayerPrefs.GetInt("coins"));
    }

    /// <summary>
    /// Runs the command, then returns the name of the animator's layer 0 state.
    /// </summary>
    string StateAfter(string name, string command)
    {
        Do(command);
        return Get<Animator>(name).CurrentState(0);
    }

    [Fact]
    public void OtherCodesShowAnErrorAndTheSpecialCodesTurnOnGodModeOrClearEverything()
    {
        PlayerPrefs.SetInt("coins", 40);
        Start(3);
        Do("click CouponButton");
        Do("type CouponInput CREATORVIDEO");
        // CREATORVIDEO turns 40 coins into 155.
        Assert.Contains("Coins: 155", Do("click ConfirmButton"));
        Do("click CouponButton");
        Do("type CouponInput creator");
        // An unknown code shows the error and leaves the coins unchanged.
        Assert.Contains("Error:", Do("click ConfirmButton"));
        Assert.Equal(155, PlayerPrefs.GetInt("coins"));

        Do("type CouponInput godmode");
        Do("click ConfirmButton");
        Do("click FightButton");
        Do("run 3.1s");
        Assert.True(Player.GOD_MODE);
        // With the boss's invokes cancelled, only the enabled low face hitbox is active when the
        // player is placed at (0, -2.5). The health must still read 4 after 10 steps.
        Boss_AI_Behaviour.Instance.CancelInvoke();
        Ai.LowFaceAttackHitBox.SetActive(true);
        Player.transform.position = new Vector3(0, -2.5f, 0);
        Assert.Contains("HP: HP. 4", Do("run 10"));

        Engine.LoadScene(3);
        Do("click CouponButton");
        Do("type CouponInput clearkolchi");
        Do("click ConfirmButton");
        // clearkolchi sets the coins and both code keys back to 0.
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
        Assert.Equal(0, PlayerPrefs.GetInt("creatorvideo"));
        Assert.Equal(0, PlayerPrefs.GetInt("godmode"));
    }
}
