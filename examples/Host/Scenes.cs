/*
 * The scenes that Unity would load, built in code from the game's own components: 1, the boss
 * fight; 2, the results; 3, the shop. Each builder creates the objects, names, tags and field
 * values that the scripts expect, the prefabs that they instantiate, and animator controllers
 * whose clip events chain the jobs. There is no art: objects carry no sounds, and the sprites that
 * the scripts swap in are blank placeholders named after what they stand for.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder adds the objects of one scene. Field values and prefabs are set before the scripts'
/// own Start calls could read them.
/// </summary>
public static class Scenes
{
    /// <summary>UI buttons by name: the object and the method that its OnClick calls.</summary>
    public static readonly Dictionary<string, (GameObject target, string method)> Buttons = new Dictionary<string, (GameObject, string)>();

    public static void Register(bool mobile)
    {
        // The lambda captures the mobile flag for the fight. The results and the shop take no flag
        // and are passed as method groups.
        Engine.RegisterScene(1, () => Fight(mobile));
        Engine.RegisterScene(2, Results);
        Engine.RegisterScene(3, Shop);
    }

    // ---- building blocks ----

    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, string tag = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        // worldPositionStays is false, so the child keeps local values instead of being moved to
        // hold its world place. The coordinates set next are therefore relative to the parent, or
        // to the world when there is none.
        if (parent != null) g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, y, 0);
        if (tag != null) g.tag = tag;
        // Activation is set last, so an object built inactive still gets its parent, position and
        // tag first.
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// The prefab starts as an ordinary object built with Obj at the origin, and the result of
    /// Engine.MakeAsset is what scripts are handed to instantiate.
    /// </summary>
    static GameObject Prefab(string name, string tag = null) => Engine.MakeAsset(Obj(name, tag: tag));

    static T Add<T>(GameObject g) where T : Component => g.AddComponent<T>();

    static Text Label(string name, string text, Transform parent, bool active = true)
    {
        Text t = Add<Text>(Obj(name, parent, active: active));
        t.text = text;
        return t;
    }

    static GameObject Button(string name, string text, Transform parent, GameObject target, string method, bool active = true)
    {
        GameObject button = Label(name, text, parent, active).gameObject;
        // Registering by object name means two buttons with the same name overwrite each other's
        // entry. The results scene's RetryButton and ShopButton replace those registered by the
        // fight.
        Buttons[name] = (target, method);
        return button;
    }

    static BoxCollider2D Box(GameObject g, float w, float h, bool trigger, float ox = 0, float oy = 0)
    {
        BoxCollider2D box = Add<BoxCollider2D>(g);
        box.size = new Vector2(w, h);
        // The offset moves the box away from the object's origin. The ducking box, 1 high with
        // offset -0.5, spans -1 to 0, which is the lower half of the 2-high standing box spanning
        // -1 to 1.
        box.offset = new Vector2(ox, oy);
        box.isTrigger = trigger;
        return box;
    }

    static Rigidbody2D Body(GameObject g, RigidbodyType2D type, float gravityScale = 1)
    {
        Rigidbody2D rb = Add<Rigidbody2D>(g);
        rb.bodyType = type;
        rb.gravityScale = gravityScale;
        return rb;
    }

    static AnimatorState State(string name, float length = 0, params (float time, string function)[] events)
    {
        AnimationClip clip = null;
        // With no length the state gets no clip at all. Otherwise each (time, function) pair
        // becomes an event. For example, ("ready", 1, (1, "Destroy")) makes a 1 s clip that calls
        // Destroy at its end.
        if (length > 0)
        {
            clip = new AnimationClip { name = name, length = length, events = new AnimationEvent[events.Length] };
            for (int i = 0; i < events.Length; i++) clip.events[i] = new AnimationEvent { time = events[i].time, functionName = events[i].function };
        }
        return new AnimatorState { name = name, clip = clip };
    }

    static Animator Anim(GameObject g, params AnimatorState[] states)
    {
        Animator a = Add<Animator>(g);
        // Each animator gets its own controller, named after the object, holding exactly the
        // states passed in their given order.
        a.runtimeAnimatorController = new RuntimeAnimatorController { name = g.name };
        a.runtimeAnimatorController.states.AddRange(states);
        return a;
    }

    /// <summary>An object that removes itself (IDestroy) when its one clip ends.</summary>
    static GameObject SelfDestroying(GameObject g, string clip, float length)
    {
        Add<IDestroy>(g);
        // The Destroy event is placed at the clip's full length, so the object removes itself at
        // the moment its one clip ends.
        Anim(g, State(clip, length, (length, "Destroy")));
        return g;
    }

    static void Common()
    {
        Add<GameManager>(Obj("GameManager"));
        GameObject sound = Obj("SoundManager");
        SoundManager sm = Add<SoundManager>(sound);
        // Reflection gives each public AudioSource field of SoundManager its own AudioSource
        // component on the same object, so none of them is left null even though none has a clip.
        foreach (var f in typeof(SoundManager).GetFields())
            if (f.FieldType == typeof(AudioSource)) f.SetValue(sm, Add<AudioSource>(sound));
        // BossFight can only be set after the loop, because the loop is what assigns that field.
        sm.BossFight.volume = 0.255f;
        sm.fadeSpeed = 0.05f;
        sm.fadeValue = 0.05f;
    }

    static (UIManager ui, GameObject canvas) Interface()
    {
        GameObject canvas = Obj("Canvas");
        GameObject manager = Obj("UI_Manager");
        UIManager ui = Add<UIManager>(manager);
        ui.LoadingScreen = Label("LoadingScreen", "LOADING...", canvas.transform, false).gameObject;
        // The UIManager and the SceneLoader share one LoadingScreen object, which starts inactive.
        Add<SceneLoader>(manager).LoadingScreen = ui.LoadingScreen;
        return (ui, canvas);
    }

    // ---- scene 1: the fight ----

    static void Fight(bool mobile)
    {
        Common();
        var (ui, canvas) = Interface();
        Transform c = canvas.transform;

        // The ground's box is 40 wide and 1 high at y = -4, so its top is at -3.5. The side walls
        // stand at x = -10 and 10.
        GameObject ground = Obj("Ground", null, 0, -4, "Edge");
        Box(ground, 40, 1, false);
        Box(Obj("Sides_Left", null, -10, 0), 1, 20, false);
        Box(Obj("Sides_Right", null, 10, 0), 1, 20, false);
        Box(Obj("Platform", null, -2, 0.5f, "Platform"), 2.5f, 0.3f, false);
        GameObject background = Obj("Background");
        Add<SpriteRenderer>(background);
        Add<ScrollScript>(background).speed = 0.1f;
        Add<Rotating>(Obj("Sun", null, -8, 6)).rotationsPerMinute = 10;
        // The revive point (-6, -2.4) is the same place where the live player is built below.
        Obj("ReviveSpawnPoint", null, -6, -2.4f);
        Obj("DefaultAcornShootPoint", null, -6, -3);
        Obj("MF_Point_00", null, -6, 2, "MF_POINT_LEFT");
        Obj("MF_Point_01", null, 4, 2, "MF_POINT_RIGHT");


        // HUD
        HealthUI hp = Add<HealthUI>(Label("HP", "HP. 4", c).gameObject);
        // The shadow is a child of the HP label and starts with the same text.
        Label("HP_Shadow", "HP. 4", hp.transform);
        Add<_DEBUG>(Label("DEBUG_HEALTH", "", c).gameObject);
        Add<Image>(Obj("SpreadShootButton", c)).color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        Add<Image>(Obj("AutoShootButton", c)).color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        GameTracker tracker = Add<GameTracker>(Obj("GameTracker"));
        // READY? starts inactive. Once shown, its 1 s "ready" clip ends by destroying it.
        tracker.ready = SelfDestroying(Label("Ready", "READY?", c, false).gameObject, "ready", 1);
        tracker.waloop = Label("Wallop", "WALLOP!", c, false).gameObject;
        Add<IDestroy>(tracker.waloop);
        // waloop_in has no clip, so no event fires until the 0.3 s waloop_out state runs and
        // destroys the label.
        Anim(tracker.waloop, State("waloop_in"), State("waloop_out", 0.3f, (0.3f, "Destroy")));

        // The player, and the same player at (0, 0) as the prefab that a revive spawns at ReviveSpawnPoint
        ui.playerPrefab = Engine.MakeAsset(Player(mobile));
        Player(mobile, -6, -2.4f);
        // Only one input object is created: touch controls when the flag is set, the keyboard
        // otherwise.
        if (mobile) Add<MobileInput>(Obj("MobileControls"));
        else Add<KeyBoardInput>(Obj("KeyBoardInput"));

        DifficultyManager difficulty = Add<DifficultyManager>(Obj("DifficultyManager"));
        // The four stages raise the boss's health from 200 to 300. Only Easy has spawnMF false.
        difficulty.Difficulty_Stages = new[]
        {
            new Level_Difficulty { Name = "Easy", boss_health = 200, spawnMF = false },
            new Level_Difficulty { Name = "Normal", boss_health = 230, spawnMF = true },
            new Level_Difficulty { Name = "Hard", boss_health = 260, spawnMF = true },
            new Level_Difficulty { Name = "Expert", boss_health = 300, spawnMF = true },
        };

        Boss();

        // Game over: the canvas's clip shows the card; the card holds the coins, the cup and the buttons
        GameObject over = Label("GameOverCanvas", "YOU DIED!", c, false).gameObject;
        // The 1.5 s game_over clip calls ShowCard at its end. The card itself starts inactive
        // under the canvas.
        Anim(over, State("game_over", 1.5f, (1.5f, "ShowCard")));
        GameObject card = Label("GameOverCard", "GAME OVER", over.transform, false).gameObject;
        Add<Image>(Obj("mugshot", card.transform));
        ProgressManager progress = Add<ProgressManager>(Obj("ProgressBar", card.transform));
        progress.TimeToReach = 2;
        progress.cup = Obj("Cup", progress.transform);
        // The cup's anchored position is the one value that look reports for it.
        Add<RectTransform>(progress.cup).anchoredPosition = new Vector2(-140, -32.5f);
        progress.progress_point = Obj("ProgressPoint", progress.transform);
        GameObject coinsPanel = Obj("CoinsPanel", card.transform);
        Anim(coinsPanel, State("idle"), State("pop_up", 0.3f));
        Add<CoinCalculator>(coinsPanel).coins = Label("CardCoins", "0", coinsPanel.transform);
        // Only the revive button is kept on the UIManager. Retry and Shop exist only as registered
        // names.
        ui.reviveBtn = Button("ReviveButton", "REVIVE", card.transform, ui.gameObject, "Revive");
        Button("RetryButton", "RETRY", card.transform, ui.gameObject, "Retry");
        Button("ShopButton", "SHOP", card.transform, ui.gameObject, "GoToShop");

        // Winning: the knockout canvas's clip shows the win card and moves on to the results
        GameObject win = Label("WinCanvas", "KNOCKOUT!", c, false).gameObject;
        // One 3 s clip drives the win sequence: the win card at 1 s, the final transition at 1.5 s
        // and the move to the results at 2.5 s.
        Anim(win, State("knockout", 3, (1, "ShowWinCard"), (1.5f, "RunFinalTransition"), (2.5f, "ToResultScene")));
        GameObject finalBackground = Obj("Final_Background", win.transform);
        Anim(finalBackground, State("none"), State("final_background", 1));
        GameObject winCard = Label("WinCard", "YOU WIN!", win.transform, false).gameObject;

        ui.GAME_OVER_CANVAS = over;
        ui.GAME_OVER_CARD = card;
        ui.GAME_WIN_CANVAS = win;
        ui.WIN_CARD = winCard;
        ui.Final_Background = finalBackground;
        ui.canvasToHide = canvas;
        ui.final_mugshot = new Sprite { name = "final_mugshot" };
        // Each canvas whose clip fires events gets its own UIManager. Every instance field is
        // copied from ui, so those handlers see the same objects. The copy is a snapshot: fields
        // of ui set after this loop would not reach these copies.
        foreach (GameObject screen in new[] { over, win })
        {
            UIManager own = Add<UIManager>(screen);
            foreach (var f in typeof(UIManager).GetFields()) if (!f.IsStatic) f.SetValue(own, f.GetValue(ui));
        }
        // The win canvas gets its own SceneLoader, sharing the loading screen, next to the copied
        // UIManager.
        Add<SceneLoader>(win).LoadingScreen = ui.LoadingScreen;

        Add<AdsManager>(Obj("AdsManager"));
        Add<RewardManager>(Obj("RewardManager"));
    }

    static GameObject Player(bool mobile, float x = 0, float y = 0)
    {
        GameObject player = Obj("Player", null, x, y, "Player");
        Obj("Sprite", player.transform);
        PlayerControl pc = Add<PlayerControl>(player);
        // The body is dynamic with gravity scale 5. Only this body and the seed's body are
        // dynamic; the others built here are kinematic.
        pc._rig = Body(player, RigidbodyType2D.Dynamic, 5);
        Box(player, 1, 2, false);
        // on_hit calls outHit when its 0.4 s clip ends. The two layer-1 states track vulnerability
        // apart from the movement states on layer 0.
        pc._ani = Anim(player,
            State("idle"), State("running"), State("run_shoot"), State("jumping"), State("duck"), State("duck_shoot"),
            State("player_shoot_stand"), State("on_hit", 0.4f, (0.4f, "outHit")),
            new AnimatorState { name = "vulnerable", layer = 1 }, new AnimatorState { name = "invulnerable", layer = 1 });
        // The three alternative colliders sit on one inactive child. The player's own 1 by 2 box
        // is the one that acts at the start.
        GameObject boxes = Obj("Boxes", player.transform, active: false);
        pc.Standing_Box = Box(boxes, 1, 2, false);
        pc.Jumping_Box = Box(boxes, 1, 1.6f, false);
        pc.Duck_Box = Box(boxes, 1, 1, false, 0, -0.5f);
        pc.Hand_Standing = Obj("Hand_Standing", player.transform, 0.8f, 0.3f).transform;
        pc.Hand_Ducking = Obj("Hand_Ducking", player.transform, 0.8f, -0.4f).transform;
        pc.Hand_Running = Obj("Hand_Running", player.transform, 0.8f, 0.2f).transform;
        pc.currentShootingPoint = pc.Hand_Standing;
        pc.SpreadPoints = new Transform[3];
        string[] spread = { "SpreadShootPointTop", "SpreadShootPointMiddle", "SpreadShootPointBot" };
        for (int i = 0; i < 3; i++)
        {
            pc.SpreadPoints[i] = Obj(spread[i], player.transform, 0.8f, 0.3f).transform;
            // The three spread points share one position and are turned 15, 0 and -15 degrees, for
            // top, middle and bottom.
            pc.SpreadPoints[i].localRotation = Quaternion.Euler(0, 0, 15 - 15 * i);
        }
        pc.Hand_Standing_Offset = new Vector3(0.2f, 0, 0);
        pc.Hand_Ducking_Offset = new Vector3(0.2f, 0, 0);
        pc.isMobileInput = mobile;
        pc.isVulnerable = true;
        pc.HitForce = 8;
        pc.delayAfterVulnerable = 1.5f;
        pc.fireRate = 0.25f;
        pc.SpreadfireRate = 0.5f;
        pc.movementSpeed = 6;
        pc.inAirMovementSpeed = 5;
        pc.jumpForce = 20;

        // One self-destroying hit effect prefab, with a 0.3 s clip, is shared by both bullet
        // kinds.
        GameObject hitFx = SelfDestroying(Prefab("Hit_FX"), "hit", 0.3f);
        Bullet bullet = Add<Bullet>(Prefab("Bullet", "bullet"));
        bullet.speed = 0.5f;
        bullet.distance = 0.5f;
        bullet.BulletOnHit_FX = hitFx;
        pc.Bullet = bullet.gameObject;
        SpreadBullet spreadBullet = Add<SpreadBullet>(Prefab("SpreadBullet", "bullet"));
        spreadBullet.speed = 0.4f;
        spreadBullet.distance = 0.4f;
        spreadBullet.delayBeforeDestroy = 0.4f;
        spreadBullet.FX = hitFx;
        pc.SpreadBullet = spreadBullet.gameObject;
        pc.Shooting_FX = Prefab("Shooting_FX");
        pc.dead_player = Prefab("Dead_Player");
        return player;
    }

    static void Boss()
    {
        // The boss stands at (7, -0.5). Its clip events drive the attack cycle, such as CallAttack
        // at 0.5 s into the intro.
        GameObject boss = Obj("Main_Boss", null, 7, -0.5f);
        Add<SpriteRenderer>(boss);
        Boss_AI_Behaviour ai = Add<Boss_AI_Behaviour>(boss);
        Anim(boss,
            State("Idle", 0.5f, (0, "setIdle")),
            State("Creating_Objects_Intro", 1, (0.5f, "CallAttack")),
            State("Creating_Objects_Open", 0.5f, (0.2f, "StartHoldAttack")),
            State("Firing_Seeds_Next_Attack", 0.5f),
            State("Firing_Seeds_Intro", 1, (0.8f, "SeedShoot")),
            State("Firing_Seeds_Out", 0.5f, (0.5f, "setIdle")),
            State("Face_Attack_High", 1, (0.3f, "SetHighFaceAttackHitBox"), (0.5f, "Face_Attack_H_Out")),
            State("Face_Attack_Low", 1, (0.3f, "SetLowFaceAttackHitBox"), (0.5f, "Face_Attack_Low_Out")),
            State("Face_Attack_High_Out", 0.5f, (0.5f, "setIdle")),
            State("Face_Attack_Low_Out", 0.5f, (0.5f, "setIdle")),
            State("Final_Form_Intro", 2, (1.5f, "Start_Final_Boss_Phase")),
            State("Final_Form_Fire_Pollen", 1, (0.5f, "PollenSpawn")),
            State("Death"));
        // Damage goes to this child, which carries the Boss tag and a 3 by 6 trigger, rather than
        // to the boss object itself.
        GameObject health = Obj("BossHealthManager", boss.transform, tag: "Boss");
        Box(health, 3, 6, true);
        Enemy enemy = Add<Enemy>(health);
        enemy.isBoss = true;
        enemy.isActive = true;
        enemy.flashAmount = 0.5f;
        ai.isStartAttacking = true;
        ai.Attacks_nbr = 1;
        ai.Boss_Attacks_vars = new List<Boss_Attack_Type> { Boss_Attack_Type.Hold_Attack, Boss_Attack_Type.Seed_Attack };
        ai.Attacks_Variations = new[] { Hold_Attack_Type.Boomerang, Hold_Attack_Type.Acorn };
        ai.boomerangSpawnPoint = Obj("BoomerangSpawnPoint", boss.transform, -2, -1).transform;
        Obj("PollenAttackPoint", boss.transform, -3, -1.5f);
        GameObject missles = Obj("Missles", boss.transform, 0, 3);
        ai.missle_animator = Anim(missles, State("None"), State("sending_missles", 1));
        // Both face hitboxes start inactive and are 10 wide and 1 high. Centred at -7 from the
        // boss's x of 7, they span world x -5 to 5. The low box sits at world y -2.7 and the high
        // one at 0.
        ai.LowFaceAttackHitBox = HitBox("FaceHitBox_Low", boss.transform, -7, -2.2f, 10, 1);
        ai.HighFaceAttackHitBox = HitBox("FaceHitBox_High", boss.transform, -7, 0.5f, 10, 1);

        // Hold attacks: a boomerang that travels and comes back, and three acorns
        GameObject boomerang = Prefab("Boomerang");
        GameObject blade = Obj("Boomerang_Blade", boomerang.transform, tag: "Boomerang");
        Box(blade, 0.8f, 0.8f, true);
        Add<HitBoxTrigger>(blade);
        Add<AnimationInverterHandler>(blade);
        // The travel clip moves the blade by (-10, -0.5) over 1.4 s, then reverses. boomerang_Back
        // moves it by (10, 0.5), undoing the trip, and destroys it at its end.
        AnimatorState travel = State("boomerang_Travel", 1.4f, (1.4f, "PlayeReverseAnimation"));
        travel.clip.move = new Vector3(-10, -0.5f, 0);
        travel.next = "boomerang_Back";
        AnimatorState back = State("boomerang_Back", 1.4f, (1.4f, "DestroyObject"));
        back.clip.move = new Vector3(10, 0.5f, 0);
        Anim(blade, State("Hold"), back, travel);
        ai.Boomerang = boomerang;

        GameObject acorns = Prefab("Acorns");
        Add<Acorn_Manager>(acorns);
        for (int i = 0; i < 3; i++)
        {
            // The three acorns are placed at (0, 0.8), (0.8, 0) and (0, -0.8), so the middle one
            // sits further forward.
            GameObject acorn = Obj("Acorn", acorns.transform, i == 1 ? 0.8f : 0, 0.8f * (1 - i), "Acorn");
            Acorn a = Add<Acorn>(acorn);
            a.speed = 12;
            Anim(acorn, State("Idle"), State("Shooting"));
            Body(acorn, RigidbodyType2D.Kinematic, 0);
            Box(acorn, 0.5f, 0.5f, true);
            Add<HitBoxTrigger>(acorn);
        }
        ai.Acorn = acorns;

        // The pollen destroys itself when its 5 s Pollen_Fly clip ends.
        GameObject pollen = SelfDestroying(Prefab("Pollen"), "Pollen_Fly", 5);
        Add<Pollen>(pollen).speed = 0.08f;
        Box(pollen, 0.5f, 0.5f, true);
        Add<HitBoxTrigger>(pollen);
        ai.Pollen = pollen;

        // Seed attacks: falling seeds grow into a Venus, an MF or a chomper
        Seed_Shooter_Manager shooter = Add<Seed_Shooter_Manager>(Obj("Seed_Shooter"));
        shooter.SpawnPoints = new Transform[3];
        // The seed spawn points are at x = -5, -1 and 3, all at y = 7.
        for (int i = 0; i < 3; i++) shooter.SpawnPoints[i] = Obj("SeedSpawnPoint", shooter.transform, -5 + 4 * i, 7).transform;
        // Each entry is a separate falling-seed prefab wrapping its own hole prefab, which is what
        // it grows into.
        shooter.Seed_Fall_Objs = new[]
        {
            Seed(GrowingSeed("Venus_Seed_Hole", EnemySpawnType.Venus)),
            Seed(GrowingSeed("MF_Seed_Hole", EnemySpawnType.MF)),
            Seed(GrowingSeed("Chomper_Hole", EnemySpawnType.Venus)),
        };

        SpawnerManager spawner = Add<SpawnerManager>(Obj("SpawnerManager"));
        GameObject vine = Prefab("Ground_Vine");
        Add<Vine>(vine);
        Add<SpawnerCaller>(vine);
        // The vine calls Spawn_Enemy at 0.8 s and destroys itself at 1 s, when its clip ends.
        Anim(vine, State("vine_grow", 1, (0.8f, "Spawn_Enemy"), (1, "Destroy")));
        Obj("EnemySpawnPoint", vine.transform, 0, 1.5f);
        spawner.Growing_Seed_Ground_Venus = vine;

        // The Venus has 3 health and a 0.6 by 0.6 trigger. Its spawn clip calls Attack at its end.
        GameObject venus = Enemy(Prefab("Venus", "Enemy"), 3, 0.6f, 0.6f);
        Body(venus, RigidbodyType2D.Kinematic, 0);
        Venus v = Add<Venus>(venus);
        v.speed = 3;
        v.rotateSpeed = 200;
        v.DelayToChangeDirection = 0.8f;
        Anim(venus, State("Venus_Spawn", 0.5f, (0.5f, "Attack")), Death());
        spawner.Venus_GameObject = venus;

        GameObject mf = Enemy(Prefab("MF", "MF"), 4, 1, 1);
        MF mfScript = Add<MF>(mf);
        mfScript.speed = 2;
        mfScript.period = 3;
        AnimatorState fly = State("MF_Fly");
        // The "open" trigger moves MF_Fly to MF_Open. That 1.2 s state fires Open_Mouth_ay halfway
        // through, carries a tag and returns to MF_Fly.
        fly.triggers["open"] = "MF_Open";
        AnimatorState open = State("MF_Open", 1.2f, (0.6f, "Open_Mouth_ay"));
        open.tag = "Opening_Mouth";
        open.next = "MF_Fly";
        Anim(mf, fly, open, Death());
        GameObject pink = Prefab("Pink_Bullet");
        Add<MF_pink_bullet>(pink).speed = 6;
        Body(pink, RigidbodyType2D.Kinematic, 0);
        Box(pink, 0.4f, 0.4f, true);
        Add<IDestroy>(pink);
        // The "die" trigger is set on the controller itself, so it leads to Pink_Pop. Pink_Pop
        // destroys the bullet 0.2 s later.
        Anim(pink, State("Pink_Fly"), State("Pink_Pop", 0.2f, (0.2f, "Destroy"))).runtimeAnimatorController.triggers["die"] = "Pink_Pop";
        mfScript.prefab = pink;
        spawner.MF_GameObject = mf;

        GameObject chomper = Enemy(Prefab("Chomper", "Enemy"), 5, 1.2f, 1);
        Add<HitBoxTrigger>(chomper);
        AnimatorState bite = State("Chomper_Bite", 1);
        // The bite clip loops, so its state does not end on its own. Like the other enemies, the
        // chomper leaves only through Death.
        bite.clip.loop = true;
        Anim(chomper, bite, Death());
        spawner.Chomper_GameObject = chomper;

        // The final form's vines, and the explosions when the boss dies
        Anim(Obj("Vine_Final_Boss", null, 7, -3), State("None"), State("Vines_Main"));
        Vine_Attack_Manager vines = Add<Vine_Attack_Manager>(Obj("Vine_Attack_Manager"));
        vines.vine_attack_points = new Transform[3];
        // The final vines can strike at x = -7, -3 and 1, at y = -3.5.
        for (int i = 0; i < 3; i++) vines.vine_attack_points[i] = Obj("VineAttackPoint", vines.transform, -7 + 4 * i, -3.5f).transform;
        GameObject bossVine = Prefab("Boss_Vine");
        Boss_Vine bv = Add<Boss_Vine>(bossVine);
        bv.delayToAttack = 1;
        // The vine's inactive hitbox is 1 wide and 5 high, centred 2.5 above the vine, so it
        // covers 0 to 5.
        bv.HitBox = HitBox("Vine_HitBox", bossVine.transform, 0, 2.5f, 1, 5);
        // The chain runs from warning to burst, which calls GoBack at 1 s, to the retreat, which
        // destroys the vine at 0.5 s.
        Anim(bossVine, State("Vine_Warn"), State("Vine_Burst_Attack", 1, (1, "GoBack")), State("Vine_Burst_Back", 0.5f, (0.5f, "Destroy")));
        vines.Vine_Attack_Obj = bossVine;

        BossDeathFxManager fx = Add<BossDeathFxManager>(Obj("BossDeathFx"));
        fx.positions = new Transform[3];
        // The explosions are placed at (6, -1), (7, 0) and (8, 1).
        for (int i = 0; i < 3; i++) fx.positions[i] = Obj("ExplosionPoint", fx.transform, 6 + i, -1 + i).transform;
        fx.explosionPrefab = SelfDestroying(Prefab("Explosion"), "explode", 0.6f);
    }

    static GameObject HitBox(string name, Transform parent, float x, float y, float w, float h)
    {
        // Hitboxes start inactive, so they only hurt once a script enables them.
        GameObject g = Obj(name, parent, x, y, active: false);
        Box(g, w, h, true);
        Add<HitBoxTrigger>(g);
        return g;
    }

    static GameObject Enemy(GameObject g, float health, float w, float h)
    {
        Enemy e = Add<Enemy>(g);
        e.Health = health;
        e.isActive = true;
        e.flashAmount = 0.5f;
        Add<SpriteRenderer>(g);
        Box(g, w, h, true);
        return g;
    }

    /// <summary>
    /// Each call returns a new Death state, so every enemy owns its own 0.4 s clip that ends in
    /// Destroy.
    /// </summary>
    static AnimatorState Death() => State("Death", 0.4f, (0.4f, "Destroy"));

    static GameObject Seed(GameObject growing)
    {
        GameObject seed = Prefab("Seed");
        Add<Seed>(seed).Seed_Grow_Prefab = growing;
        // The seed uses a solid box with gravity, so it falls and lands rather than passing
        // through.
        Body(seed, RigidbodyType2D.Dynamic, 1);
        Box(seed, 0.4f, 0.4f, false);
        Add<IDestroy>(seed);
        // In Seed_Grow_Pop, spawn_pop_up fires at 0.1 s and the seed destroys itself at 0.3 s.
        Anim(seed, State("Falling"), State("Seed_Grow_Pop", 0.3f, (0.1f, "spawn_pop_up"), (0.3f, "Destroy")));
        return seed;
    }

    static GameObject GrowingSeed(string name, EnemySpawnType type)
    {
        // The hole removes itself after 4 s. Its Grow child calls Grow_Tree_Spawn at 0.8 s with
        // the given enemy type.
        GameObject hole = SelfDestroying(Prefab(name), "hole", 4);
        GameObject grow = Obj("Grow", hole.transform);
        Add<SpawnerCaller>(grow).enemy_type = type;
        Anim(grow, State("grow", 0.8f, (0.8f, "Grow_Tree_Spawn")));
        return hole;
    }

    // ---- scene 2: the results ----

    static void Results()
    {
        Common();
        var (ui, canvas) = Interface();
        Transform c = canvas.transform;
        Label("Title", "RESULTS", c);
        ResultPresenter presenter = Add<ResultPresenter>(Obj("ResultPresenter"));
        // Each display speed is set separately: time at 0.02, enemies at 0.05 and health at 0.2.
        presenter.displayTimeSpeed = 0.02f;
        presenter.displayEnemiesSpeed = 0.05f;
        presenter.displayHealthSpeed = 0.2f;
        presenter.TimeText = Popping(Label("TimeText", "00:00", c));
        presenter.EnemiesText = Popping(Label("EnemiesText", "00", c));
        presenter.HealthText = Popping(Label("HealthText", "0/0", c));
        Text coins = Popping(Label("Coins", "0", c));
        // The coin total is shown on the popping Coins label through its own CoinCalculator.
        Add<CoinCalculator>(coins.gameObject).coins = coins;
        Button("RetryButton", "RETRY", c, ui.gameObject, "Retry");
        Button("ShopButton", "SHOP", c, ui.gameObject, "GoToShop");
    }

    static Text Popping(Text text)
    {
        // Each result label gets three states: idle with no clip, then popEffect and pop_up of 0.3
        // s each.
        Anim(text.gameObject, State("idle"), State("popEffect", 0.3f), State("pop_up", 0.3f));
        return text;
    }

    // ---- scene 3: the shop ----

    static void Shop()
    {
        Common();
        var (ui, canvas) = Interface();
        Transform c = canvas.transform;
        GameObject current = Obj("CurrentPlayerCoins", c);
        // The coins panel has a 0.3 s coinUpdate state. The panel itself is handed to
        // CouponManager below.
        Anim(current, State("idle"), State("coinUpdate", 0.3f));
        Add<Image>(Obj("CoinIcon", current.transform));
        Label("CoinLabel", "COINS:", current.transform);
        Label("Coins", "0", current.transform);

        ShopManager shop = Add<ShopManager>(Obj("ShopManager"));
        // BUY starts inactive and sends BuyItem to the ShopManager.
        shop.BuyItemBtn = Button("BuyButton", "BUY", c, shop.gameObject, "BuyItem", false);
        Label("ItemName", "", c);
        Label("ItemDescription", "", c);
        Label("ItemCost", "", c);
        // Only the Text component is disabled, so the object stays live but Screen skips its line.
        Label("NeedMore", "", c).enabled = false;
        (string key, string title, string description, int cost)[] items =
        {
            ("HeartItem", "HEART", "One more heart for every fight.", 100),
            ("TwoHeartItem", "TWO HEARTS", "Two more hearts for every fight.", 250),
            ("SpreadItem", "SPREAD SHOT", "Fires three bullets in a fan.", 300),
            ("AutoShootItem", "AUTO SHOOT", "Keeps shooting without holding the button.", 200),
        };
        for (int i = 0; i < items.Length; i++)
        {
            GameObject slot = Obj("Slot" + (i + 1), c);
            GameObject item = Label(items[i].key, items[i].title, slot.transform).gameObject;
            // Each item is its own button target, receiving PickUp itself.
            Buttons[items[i].key] = (item, "PickUp");
            item.tag = "ShopItem";
            Add<Image>(item);
            Anim(item, State("idle"), State("pick_up", 0.2f), State("pick_down", 0.2f));
            ShopItem shopItem = Add<ShopItem>(item);
            shopItem.name = items[i].title;
            shopItem.description = items[i].description;
            shopItem.cost = items[i].cost;
            // Only the first item starts picked.
            shopItem.isPicked = i == 0;
            shopItem.pickedState = new Sprite { name = items[i].key + "_picked" };
            shopItem.normalState = new Sprite { name = items[i].key + "_normal" };
            // Each slot gets an inactive SOLD label.
            Label("Sold", "SOLD", slot.transform, false);
        }
        foreach (string side in new[] { "Left", "Right" })
        {
            // Each handle's one-second close state names its open state as the next one and
            // carries "allSold" in stayWhile.
            AnimatorState close = State("close" + side + "Handle", 1);
            close.next = "open" + side + "Handle";
            close.stayWhile = "allSold";
            Anim(Obj(side + "Handle", c), State("open" + side + "Handle"), close);
        }

        GameObject couponObject = Obj("CouponManager");
        CouponManager coupons = Add<CouponManager>(couponObject);
        coupons.coinsUI = current;
        coupons.CouponWindow = Obj("CouponWindow", c, active: false);
        coupons.userInputField = Add<InputField>(Obj("CouponInput", coupons.CouponWindow.transform));
        // The error label starts hidden inside the coupon window, which is itself inactive.
        coupons.Error = Label("Error", "Error: this code is not valid", coupons.CouponWindow.transform, false).gameObject;
        Button("ConfirmButton", "OK", coupons.CouponWindow.transform, couponObject, "OnConfirm");
        Button("ExitButton", "X", coupons.CouponWindow.transform, couponObject, "OnExit");
        Button("CouponButton", "COUPON", c, couponObject, "ShowCouponWindow");
        // FIGHT calls Retry on the UIManager, the same method as the retry buttons in the other
        // scenes.
        Button("FightButton", "FIGHT", c, ui.gameObject, "Retry");
    }
}
