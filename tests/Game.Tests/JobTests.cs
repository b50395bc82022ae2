/*
 * Drives each job of the game through GameTest's helpers: a fact starts a scene, then moves time
 * and input with text commands (run, key, button, axis, click, type) or with Engine.PressKey and
 * ReleaseKey. It then checks the returned screen text, the managers' singletons, found objects and
 * saved preferences. Preferences set before Start, such as items, coins or the death count, change
 * what that run shows. Steps inside a test keep their order because each run command advances the
 * timers that the next assertion depends on.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each job of the game, played through the start's scenes.</summary>
public class JobTests : GameTest
{
    /// <summary>
    /// The first frame must already show 4 health and a boss at 200 on both the Enemy and the
    /// GameManager. The intro texts then appear after 1.1 seconds and half a second later.
    /// </summary>
    [Fact]
    public void FightStarts()
    {
        string screen = Start();
        Assert.Contains("HP: HP. 4", screen);
        Assert.Equal(200, Boss.Health);
        Assert.Equal(200, GameManager.Instance.Boss_Health);
        Assert.True(SoundManager.Instance.BossFight.isPlaying);
        Assert.Contains("Ready: READY?", Do("run 1.1s"));
        Assert.Contains("Wallop: WALLOP!", Do("run 0.5s"));

        // Kept so that Assert.Same can check that Keypad9 and the frame after it leave this very
        // GameManager in place, with no second GameManager or SoundManager created.
        GameManager kept = GameManager.Instance;
        Do("key Keypad9");
        Do("run 1");
        Assert.Same(kept, GameManager.Instance);
        Assert.Single(Object.FindObjectsOfType(typeof(GameManager)));
        Assert.Single(Object.FindObjectsOfType(typeof(SoundManager)));
    }

    [Fact]
    public void KeyboardRunsDucksJumpsAndShoots()
    {
        // StartQuiet stops the boss's attacks and lets the player land, so only the input moves
        // the player here.
        StartQuiet();
        float x = Player.transform.position.x;
        Do("key RightArrow 30");
        // Holding right must carry the player more than two units. The state is idle afterwards,
        // so running is not reported as a state of its own.
        Assert.True(Player.transform.position.x > x + 2);
        Assert.Equal(PlayerControl.PlayerState.idle, Player.playerState);
        Do("key LeftArrow 5");
        // A negative transform.right.x means the player has turned to face left.
        Assert.True(Player.transform.right.x < 0);

        // PressKey keeps DownArrow held across the following runs, which is what makes the duck
        // state last until ReleaseKey.
        Engine.PressKey(KeyCode.DownArrow);
        Do("run 2");
        Assert.Equal(PlayerControl.PlayerState.duck, Player.playerState);
        Engine.ReleaseKey(KeyCode.DownArrow);
        Do("run 1");
        Assert.Equal(PlayerControl.PlayerState.idle, Player.playerState);
        Do("key RightArrow");

        Do("key Space");
        Assert.True(Player.isJumping);
        // The ground sits near -2.5, as the check after the jump shows, so a y above -2.4 right
        // after Space proves the jump lifted the player.
        Assert.True(Player.transform.position.y > -2.4f);
        Do("run 2s");
        Assert.False(Player.isJumping);
        // With precision 1, both values are rounded to one decimal, so the landing only needs to
        // be within that rounding of -2.5.
        Assert.Equal(-2.5f, Player.transform.position.y, 1);

        float health = Boss.Health;
        Do("key S 40");
        Assert.True(Boss.Health < health);
        Assert.Equal(PlayerControl.PlayerState.idle, Player.playerState);

        // Shooting while ducking must put the newest bullet within 0.25 of the ducking hand's
        // height, so low shots leave from the low hand.
        Do("key DownArrow+S 30");
        float low = Player.Hand_Ducking.position.y;
        Assert.InRange(Engine.LiveObjects().Last(g => g.name == "Bullet(Clone)").transform.position.y, low - 0.25f, low + 0.25f);
    }

    /// <summary>
    /// The mobile start cannot use StartQuiet, so the test repeats its steps by hand: CancelInvoke,
    /// then 30 runs. The AutoShootItem preference is saved before Start so that the auto shoot is
    /// available in this fight.
    /// </summary>
    [Fact]
    public void TouchControlsRunDuckJumpShootAndAutoShoot()
    {
        PlayerPrefs.SetInt("AutoShootItem", 1);
        Start(mobile: true);
        Boss_AI_Behaviour.Instance.CancelInvoke();
        Do("run 30");
        float x = Player.transform.position.x;
        Do("axis Horizontal 1");
        Do("run 30");
        Assert.True(Player.transform.position.x > x + 2);
        // The horizontal axis goes back to 0 before the vertical one is set; otherwise the player
        // would still be running while the duck check is made.
        Do("axis Horizontal 0");
        Do("axis Vertical -1");
        Do("run 2");
        Assert.Equal(PlayerControl.PlayerState.duck, Player.playerState);
        Do("axis Vertical 0");
        Do("run 1");
        Assert.Equal(PlayerControl.PlayerState.idle, Player.playerState);

        Do("button Jump");
        Assert.True(Player.isJumping);
        Do("run 2s");
        Assert.False(Player.isJumping);

        float health = Boss.Health;
        Do("button PeaShoot 40");
        Assert.True(Boss.Health < health);
        // AutoShoot toggles. The first press turns it on and lowers the boss's health over 60 runs
        // with no shoot button held; the second press turns it off.
        Do("button AutoShoot");
        Assert.True(Player.isAutoShooting);
        health = Boss.Health;
        Do("run 60");
        Assert.True(Boss.Health < health);
        Do("button AutoShoot");
        Assert.False(Player.isAutoShooting);
    }

    /// <summary>
    /// With SpreadItem saved, the boss must start at 300 health rather than the 200 checked in
    /// FightStarts.
    /// </summary>
    [Fact]
    public void BulletsAndSpreadBulletsHitTheBossOnlyWhileVulnerable()
    {
        PlayerPrefs.SetInt("SpreadItem", 1);
        StartQuiet();
        Assert.Equal(300, Boss.Health);
        Engine.PressKey(KeyCode.S);
        // Holding S for 25 runs must land at least one pea, which leaves a Hit_FX. The following
        // second lets the shots still in flight arrive before the health is read.
        Do("run 25");
        Assert.NotNull(GameObject.Find("Hit_FX(Clone)"));
        Engine.ReleaseKey(KeyCode.S);
        Do("run 1s");
        float afterPeas = Boss.Health;
        Assert.True(afterPeas < 300);

        Engine.PressKey(KeyCode.S);
        // A short press and release of S before the spread shot, then SpreadShoot must leave at
        // least one SpreadBullet in the scene.
        Do("run 2");
        Engine.ReleaseKey(KeyCode.S);
        Do("button SpreadShoot 2");
        Assert.NotNull(GameObject.Find("SpreadBullet(Clone)"));
        Do("run 1s");
        Assert.True(Boss.Health < afterPeas);

        // With the boss made invulnerable, 40 runs of S and a second of flight must leave its
        // health unchanged.
        Ai.isVulnerable = false;
        float health = Boss.Health;
        Do("key S 40");
        Do("run 1s");
        Assert.Equal(health, Boss.Health);

        // Facing left, the spread's rays follow each bullet's flight and meet the chomper's right edge.
        Do("key LeftArrow");
        // An empty object used only as the spawn point, placed at x -9 and y -2.3 so the chomper
        // stands to the player's left.
        GameObject at = new GameObject("At");
        at.transform.position = new Vector3(-9, -2.3f, 0);
        SpawnerManager.Instance.Spawn_Chomper(at.transform);
        Do("button SpreadShoot");
        Do("run 3");
        GameObject[] hits = Engine.LiveObjects().Where(g => g.name == "Hit_FX(Clone)").ToArray();
        // Exactly three Hit_FX, one for each spread bullet, all at x -8.22 to two decimals.
        Assert.Equal(3, hits.Length);
        Assert.All(hits, fx => Assert.Equal(-8.22f, fx.transform.position.x, 2));
    }

    /// <summary>
    /// GOD_MODE keeps the player alive through the long runs. 80.5 minus 0.6 is 79.9, just under
    /// 80, and that single hit must set phase 4, add the high face attack and make the boss
    /// invulnerable.
    /// </summary>
    [Fact]
    public void LosingHealthStartsTheLaterPhasesAndTheFinalForm()
    {
        StartQuiet();
        Player.GOD_MODE = true;
        Boss.Health = 80.5f;
        Boss.TakeDmg(0.6f);
        Assert.Equal(4, GameManager.Instance.currentPhase);
        Assert.Contains(Boss_Attack_Type.Face_Attack_High, Ai.Boss_Attacks_vars);
        Assert.False(Ai.isVulnerable);
        // The final form follows a timeline: its intro state after 5.1 seconds, the final phase 2
        // seconds later, a vine and renewed vulnerability 2.5 seconds after that, and pollen 2.5
        // seconds after the vine.
        Do("run 5.1s");
        Assert.Equal("Final_Form_Intro", BossState);
        Do("run 2s");
        Assert.True(Ai.isFINAL_FORM);
        Assert.Equal(Boss_State.FINAL_PHASE, Ai.boss_state);
        Do("run 2.5s");
        Assert.NotNull(GameObject.Find("Boss_Vine(Clone)"));
        Assert.True(Ai.isVulnerable);
        Do("run 2.5s");
        Assert.NotNull(GameObject.Find("Pollen(Clone)"));
    }

    [Fact]
    public void TheAttackLoopPicksHoldSeedAndFaceAttacksAndReturnsToIdle()
    {
        Start();
        Player.GOD_MODE = true;
        var seen = new HashSet<string>();
        // 3000 single runs, counted as frames. Each adds the boss's animator state and every live
        // object's name to one set, so Assert.Subset only needs each listed name to have appeared
        // at least once. GameTest seeds Random with 7, so the boss's choices repeat from run to
        // run.
        for (int frame = 0; frame < 50 * 60; frame++)
        {
            Do("run 1");
            seen.Add(BossState);
            foreach (GameObject g in Engine.LiveObjects()) seen.Add(g.name);
        }
        Assert.Subset(seen, new HashSet<string> { "Creating_Objects_Intro", "Creating_Objects_Open", "Acorns(Clone)", "Boomerang(Clone)",
            "Firing_Seeds_Intro", "Seed(Clone)", "Venus(Clone)", "Chomper(Clone)", "Firing_Seeds_Out", "Idle" });

        GameManager.Instance.SetPhase_3();
        // Runs until the boss enters a face attack, giving up after 900 runs. Half a second in,
        // one face hitbox must be active; three seconds later both must be off and the boss idle.
        for (int frame = 0; frame < 15 * 60 && !BossState.StartsWith("Face_Attack"); frame++) Do("run 1");
        Do("run 0.5s");
        Assert.True(Ai.LowFaceAttackHitBox.activeSelf || Ai.HighFaceAttackHitBox.activeSelf);
        Do("run 3s");
        Assert.False(Ai.LowFaceAttackHitBox.activeSelf || Ai.HighFaceAttackHitBox.activeSelf);
        Assert.Equal(Boss_State.Idle, Ai.boss_state);
    }

    [Fact]
    public void EnemiesChaseBiteAndSpitAndAKilledOneCounts()
    {
        PlayerPrefs.SetInt("HeartItem", 1);
        StartQuiet();
        // HeartItem gives the player 5 health, as the shop test shows with HP. 5. Ending at 4
        // after two runs therefore means the chomper, spawned on the player, bit once.
        SpawnerManager.Instance.Spawn_Chomper(Player.transform);
        Do("run 2");
        Assert.Equal(4, Player.health);
        GameObject.Find("Chomper(Clone)").GetComponent<Enemy>().TakeDmg(5);
        Do("run 0.5s");
        Assert.Null(GameObject.Find("Chomper(Clone)"));
        // GameTest sets enemiesKilled to 0 before each test, so 1 here counts only this chomper.
        Assert.Equal(1, ResultManager.enemiesKilled);

        Do("run 1s");
        Transform spawn = GameObject.Find("MF_Point_01").transform;
        SpawnerManager.Instance.Spawn_Venus(spawn);
        SpawnerManager.Instance.Spawn_MF(spawn);
        Enemy venus = GameObject.Find("Venus(Clone)").GetComponent<Enemy>();
        // The venus is held still for two runs, then released. A second later it must have moved
        // more than one unit left of its spawn point.
        venus.isActive = false;
        Do("run 2");
        venus.isActive = true;
        Do("run 1s");
        Assert.True(venus.transform.position.x < spawn.position.x - 1);
        Assert.Equal(1, GameManager.Instance.VenusNbr);
        Assert.True(GameObject.Find("MF(Clone)").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("Opening_Mouth"));
        Assert.NotNull(GameObject.Find("Pink_Bullet(Clone)"));
        Do("run 1.5s");
        // Within 1.5 seconds the spit or the bite must have cost the player at least one health.
        Assert.True(Player.health < 4);
        GameObject.Find("Venus(Clone)").GetComponent<Enemy>().TakeDmg(5);
        Do("run 0.5s");
        Assert.Null(GameObject.Find("Venus(Clone)"));
        Assert.Equal(2, ResultManager.enemiesKilled);
        // Killing the venus raises the kill count to 2 and brings the live venus count back to 0.
        Assert.Equal(0, GameManager.Instance.VenusNbr);
    }

    [Fact]
    public void AnAcornHitTakesHealthKnocksBackAndGivesAShortInvulnerableTime()
    {
        StartQuiet();
        Ai.AcornAttack();
        string screen = "";
        // Runs one frame at a time, for at most 120, until the acorn hit lowers the health from 4.
        // The screen from that frame must read HP. 3.
        for (int frame = 0; frame < 120 && Player.health == 4; frame++) screen = Do("run 1");
        Assert.Contains("HP: HP. 3", screen);
        // The knockback must push the player up and to the right, and the player stays
        // invulnerable for less than 1.6 seconds.
        Assert.True(Player._rig.velocity.x > 0 && Player._rig.velocity.y > 0);
        Assert.False(Player.isVulnerable);
        Do("run 1.6s");
        Assert.True(Player.isVulnerable);
        Assert.False(Player.isHit);

        Player.GOD_MODE = true;
        Ai.AcornAttack();
        Do("run 1");
        // Destroying one acorn by hand must not leave the others behind. Four seconds later no
        // object named Acorn… remains, and GOD_MODE has kept the health at 3.
        Object.Destroy(Ai.current_acorns[0]);
        Do("run 4s");
        Assert.Equal(3, Player.health);
        Assert.DoesNotContain(Engine.LiveObjects(), g => g.name.StartsWith("Acorn"));
    }

    [Fact]
    public void DeathShowsTheCardWithAnAdCoinsAndTheCup()
    {
        StartQuiet();
        // With the boss at 100 of its 200 health, the progress bar must read 50 once the player
        // dies.
        Boss.SetHealth(100);
        Assert.Contains("GameOverCanvas: YOU DIED!", Die());
        // The game-over card appears between 1 and 1.6 seconds after death, and an interstitial ad
        // is logged to the console by then.
        Assert.DoesNotContain("GAME OVER", Do("run 1s"));
        Assert.Contains("GameOverCard: GAME OVER", Do("run 0.6s"));
        Assert.Contains("[ad] interstitial", console.ToString());
        // On a first death there is no revive button. The card's coins count up to 15 and are
        // saved to the preferences.
        Assert.DoesNotContain("ReviveButton", Do("run 1"));
        Assert.Contains("CardCoins: 15", Do("run 1.5s"));
        Assert.Equal(15, PlayerPrefs.GetInt("coins"));
        Assert.True(Get<RectTransform>("Cup").anchoredPosition.x > -140);
        Assert.Equal(50, Get<ProgressManager>("ProgressBar").pourcentage);
    }

    [Fact]
    public void ReviveOnTheFifthDeathWatchesAVideoAndSpawnsAFullHealthPlayer()
    {
        // The death count is saved as 4, so this death is the fifth one, and the revive button
        // must appear on that card.
        PlayerPrefs.SetInt("death", 4);
        StartQuiet();
        Die();
        Assert.Contains("ReviveButton: REVIVE", Do("run 1.6s"));
        Do("click ReviveButton");
        Assert.Contains("[ad] rewarded video shown", console.ToString());
        string screen = Do("run 1");
        Assert.DoesNotContain("GameOverCanvas", screen);
        Assert.Contains("HP: HP. 4", screen);
        Assert.Equal("revive_player", Player.name);
        Assert.Equal(4, Player.health);
        Do("run 1s");
        // After the respawn, the player named revive_player lands at the revive spawn point's x,
        // within one decimal, and at ground height.
        Assert.Equal(GameObject.Find("ReviveSpawnPoint").transform.position.x, Player.transform.position.x, 1);
        Assert.Equal(-2.5f, Player.transform.position.y, 1);
    }

    [Fact]
    public void RetryAndGoToShopFadeTheTrackAndLoadTheScene()
    {
        StartQuiet();
        Die();
        Do("run 1.6s");
        Assert.Contains("LoadingScreen: LOADING...", Do("click RetryButton"));
        // A second click on Retry while loading must not throw, since GameTest's Dispose fails on
        // any logged exception.
        Do("click RetryButton");
        Do("run 0.5s");
        Assert.False(SoundManager.Instance.BossFight.isPlaying);
        // Half a second after Retry the fight music has stopped at volume 0.255. Scene 1 is loaded
        // 2.6 seconds later with full health, and the music starts again within the next second.
        Assert.Equal(0.255f, SoundManager.Instance.BossFight.volume);
        Assert.Contains("scene 1]", Do("run 2.6s"));
        Assert.Equal(4, Player.health);
        Do("run 1s");
        Assert.True(SoundManager.Instance.BossFight.isPlaying);

        Die();
        Do("run 1.6s");
        // The shop route: scene 3 loads about three seconds after ShopButton, and its FightButton
        // leads back to scene 1.
        Do("click ShopButton");
        Assert.Contains("scene 3]", Do("run 3.1s"));
        Do("click FightButton");
        Assert.Contains("scene 1]", Do("run 3.1s"));
    }

    [Fact]
    public void KillingTheBossShowsTheWinCardAndThenTheResults()
    {
        StartQuiet();
        // Phase 4 and 1 health, so 30 runs of S end the fight. The results must then hold 4/4
        // health and a time above zero, with control disabled and the boss in its Death state.
        GameManager.Instance.currentPhase = 4;
        Boss.SetHealth(1);
        Assert.Contains("WinCanvas: KNOCKOUT!", Do("key S 30"));
        Assert.Equal("4/4", ResultManager.health);
        Assert.True(ResultManager.time > 0);
        Assert.True(Player.isControlDisabled);
        Assert.True(SoundManager.Instance.KnockOut.isPlaying);
        Assert.Equal("Death", BossState);
        // The win card comes a second after the knockout, and the loading screen 1.5 seconds
        // later. The results scene 2 is loaded within five more seconds.
        Assert.Contains("WinCard: YOU WIN!", Do("run 1s"));
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Assert.Contains("LoadingScreen: LOADING...", Do("run 1.5s"));
        Assert.Contains("scene 2]", Do("run 5s"));
    }

    [Fact]
    public void ResultsCountUpTimeKillsAndHealthThenAddCoins()
    {
        // The results are static fields, set before Start(2) so that scene 2 reads them. Its first
        // frame still shows HealthText 0/5, counting up.
        ResultManager.time = 45;
        ResultManager.enemiesKilled = 12;
        ResultManager.health = "3/5";
        PlayerPrefs.SetInt("coins", 20);
        Assert.Contains("HealthText: 0/5", Start(2));
        string screen = Do("run 3s");
        Assert.Contains("TimeText: 00:45", screen);
        Assert.Contains("EnemiesText: 12", screen);
        Assert.Contains("HealthText: 3/5", screen);
        // Three seconds later every figure is shown in full. The coins go from the saved 20 to
        // 100, so this result is worth 80 coins, and that sum is written back to the preferences.
        Assert.Contains("Coins: 100", screen);
        Assert.Equal(100, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void TheShopSellsThePickedItemAndTheNextFightHasIt()
    {
        PlayerPrefs.SetInt("coins", 300);
        string screen = Start(3);
        Assert.Contains("Coins: 300", screen);
        Assert.Contains("ItemName: HEART", screen);
        Assert.Contains("ItemCost: 100", screen);
        Assert.Contains("BuyButton: BUY", screen);
        // Buying the heart for 100 of the 300 coins leaves 200. The next item, TWO HEARTS, is
        // shown without a Buy button and with the need-more-coins text, so it costs more than 200.
        screen = Do("click BuyButton");
        Assert.Contains("Coins: 200", screen);
        Assert.Contains("Sold: SOLD", screen);
        Assert.Contains("ItemName: TWO HEARTS", screen);
        Assert.Contains("NeedMore: You need more coins", screen);
        Assert.DoesNotContain("BuyButton", screen);
        Assert.Equal(1, PlayerPrefs.GetInt("HeartItem"));
        Assert.Equal(200, PlayerPrefs.GetInt("coins"));
        Do("click FightButton");
        // The fight that follows the shop must start at 5 health because HeartItem was saved.
        Assert.Contains("HP: HP. 5", Do("run 3.1s"));
    }

    [Fact]
    public void CouponsGiveTheirCoinsOnce()
    {
        Start(3);
        Do("click CouponButton");
        Do("type CouponInput creatorvideo");
        string screen = Do("click ConfirmButton");
        // The preferences file is fresh, so the first code raises the coins from 0 to 115 and
        // closes the input.
        Assert.Contains("Coins: 115", screen);
        Assert.DoesNotContain("CouponInput", screen);
        Do("click CouponButton");
        Do("type CouponInput creatorvideo");
        // Typing the same code again must give an error. The second code then adds 420, for 535 in
        // all, which is also saved.
        Assert.Contains("Error:", Do("click ConfirmButton"));
        Do("type CouponInput secretcreator");
        Assert.Contains("Coins: 535", Do("click ConfirmButton"));
        Assert.Equal(535, PlayerPrefs.GetInt("coins"));
        Do("click CouponButton");
        Assert.DoesNotContain("CouponInput", Do("click ExitButton"));
    }

    [Fact]
    public void DebugKeysAndButtons()
    {
        // The debug line on the first screen must read the boss's 200 health with False and True
        // after it.
        Assert.Contains("DEBUG_HEALTH: 200/False  True", StartQuiet());
        Do("key R");
        Assert.Equal(200, PlayerPrefs.GetInt("coins"));
        Do("button Coins");
        Assert.Equal(350, GameManager.Instance.PlayerCoins);
        Do("button Reset");
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
        PlayerPrefs.SetInt("coins", 5);
        Do("key H");
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
        Do("key Keypad2");
        // Keypad2 sets the time scale to 0.8. It is put back to 1 so that the keys after it run at
        // normal speed.
        Assert.Equal(0.8f, Time.timeScale, 3);
        Time.timeScale = 1;
        Do("key Keypad3");
        // Keypad3, 4 and 6 each force the boss straight into an animator state, and Keypad5 spawns
        // a vine.
        Assert.Equal("Creating_Objects_Intro", BossState);
        Do("key Keypad4");
        Assert.Equal("Face_Attack_High", BossState);
        Do("key Keypad6");
        Assert.Equal("Final_Form_Intro", BossState);
        Do("key Keypad5");
        Assert.NotNull(GameObject.Find("Boss_Vine(Clone)"));
        Do("key Keypad1");
        Assert.NotNull(GameObject.Find("revive_player"));
        Assert.Contains("GameOverCanvas: YOU DIED!", Do("key Keypad7"));
        // Keypad7 must show the death screen and also leave the boss at 40 health. Keypad8 shows
        // the win, and Keypad9 removes it by the next run.
        Assert.Equal(40, Boss.Health);
        Assert.Contains("WinCanvas: KNOCKOUT!", Do("key Keypad8"));
        Do("key Keypad9");
        Assert.DoesNotContain("KNOCKOUT", Do("run 1"));
    }

    [Fact]
    public void SceneEffectsScrollSpinAndRemoveThemselves()
    {
        // spawnNbr is static, so it is set back to 0 by hand, since GameTest does not clear it
        // between tests.
        AnimationInverterHandler.spawnNbr = 0;
        StartQuiet();
        Do("run 1.5s");
        // The background's texture offset must track the game time times 0.1, and the sun's z
        // angle the time times 60.
        Assert.Equal(Time.time * 0.1f, Get<Renderer>("Background").material.mainTextureOffset.x, 3);
        Assert.Equal(Time.time * 60, GameObject.Find("Sun").transform.eulerAngles.z, 0);

        Engine.PressKey(KeyCode.S);
        Do("run 25");
        Engine.ReleaseKey(KeyCode.S);
        Assert.NotNull(GameObject.Find("Hit_FX(Clone)"));
        Do("run 1s");
        // A Hit_FX must remove itself within one second.
        Assert.Null(GameObject.Find("Hit_FX(Clone)"));

        Player.GOD_MODE = true;
        Ai.BoomerangAttack();
        Do("run 2.5s");
        Assert.NotNull(GameObject.Find("Boomerang(Clone)"));
        Do("run 1.2s");
        // A boomerang must exist 2.5 seconds after the attack and be gone 1.2 seconds later. A
        // second attack shows none after 2.2 seconds, so the boomerang appears only after that
        // point.
        Assert.Null(GameObject.Find("Boomerang(Clone)"));
        Ai.BoomerangAttack();
        Do("run 2.2s");
        Assert.Null(GameObject.Find("Boomerang(Clone)"));
    }

    [Fact]
    public void PublicCallsSetHealthAskCanAttackAndRaiseThePlayerDeath()
    {
        StartQuiet();
        Boss.SetHealth(50);
        Assert.Equal(50, Boss.Health);
        Assert.True(GameManager.Instance.CanAttack());
        SpawnerManager.Instance.Spawn_Chomper(GameObject.Find("MF_Point_01").transform);
        Do("run 1");
        Assert.True(GameManager.Instance.CanAttack());
        SpawnerManager.Instance.Spawn_Venus(GameObject.Find("MF_Point_01").transform);
        Do("run 1");
        Assert.True(GameManager.Instance.CanAttack());
        SpawnerManager.Instance.Spawn_Venus(GameObject.Find("MF_Point_00").transform);
        Do("run 1");
        // CanAttack stays true with one chomper and one venus, and turns false once a second venus
        // is spawned at the other point.
        Assert.False(GameManager.Instance.CanAttack());

        int deaths = 0;
        IPlayerState.OnPlayerDeath count = () => deaths++;
        IPlayerState.onPlayerDeath += count;
        IPlayerState.RaisePlayerDeath();
        IPlayerState.onPlayerDeath -= count;
        IPlayerState.RaisePlayerDeath();
        // The handler counts only the raise that happened while it was subscribed. After removal
        // the second raise must not reach it, so deaths ends at 1.
        Assert.Equal(1, deaths);
    }
}
