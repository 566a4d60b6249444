// Builds what the game's first scene holds, as far as the game's code looks it up by name, with
// the prefabs and the "star" pool it spawns from, and loads the tables as the game starts.
using System;
using System.IO;
using Lean.Touch;
using PathologicalGames;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Holds references to the built scene objects, so tests reach them without Find. The static
/// helpers work on whatever scene the host currently holds.
/// </summary>
public class GameScene
{
    /// <summary>
    /// These are the top-level objects of the built scene. Create fills all of them before Start
    /// steps the game.
    /// </summary>
    public GameObject mainCamera, canvas, battleObj, battlePre, battle, jiesuan, shipBattle, shipshow, wall, asteroids;
    public Transform mainScreen;
    public GetObjUse getObjUse;
    public DataManager dataManager;
    public Done_GameController controller;
    /// <summary>
    /// This is the folder the scene was built on. Passing it to Load reopens the same saves, as
    /// ChapterTests does.
    /// </summary>
    public string saveDir;

    /// <summary>
    /// A new scene on a save folder (a new one unless given), stepped until the main screen is up.
    /// </summary>
    public static GameScene Load(string saveDir = null, bool tutorialDone = true)
    {
        var scene = Build(saveDir);
        if (tutorialDone)
        {
            // Saved before Start runs any step.
            ES3.Save<int>(ConstantManager.FIRSTCHALLENGE, 1);
        }
        return scene.Start();
    }

    /// <summary>
    /// A start after the tutorial with every first-time hint already seen, so no hint stops a test.
    /// </summary>
    public static GameScene LoadSeen(string saveDir = null)
    {
        var scene = Build(saveDir);
        foreach (var key in new[] { ConstantManager.FIRSTCHALLENGE, ConstantManager.ISSAVE, ConstantManager.ISIFIRSTDAOSHU,
                     ConstantManager.ISFIRSTSHOWCARD, ConstantManager.ISFIRSTBOXSHOW, ConstantManager.ISFIRSTSKILLSHOW,
                     ConstantManager.ISFIRSTSHEILD, ConstantManager.IS_FIRST_SKILL_SHOW, ConstantManager.CARD_TYPE_1,
                     ConstantManager.CARD_TYPE_2, ConstantManager.CARD_TYPE_3, ConstantManager.CARD_TYPE_4, ConstantManager.CARD_TYPE_99 })
        {
            ES3.Save<int>(key, 1);
        }
        return scene.Start();
    }

    GameScene Start()
    {
        // Steps for up to 5 s until DataManager has its card gain dictionary, failing the test
        // otherwise. One more step follows.
        Assert.True(UnityHost.RunUntil(() => dataManager.cardgainDictionary != null, 5f));
        UnityHost.Step(0.02f);
        return this;
    }

    /// <summary>
    /// Taps StartGame and waits until the cards are dealt and the start button takes taps.
    /// </summary>
    public void OpenPreparation()
    {
        Tap(mainScreen, "Buttons/StartGame");
        // The wait is a fixed 2.6 s, not a condition.
        UnityHost.Run(2.6f);
    }

    /// <summary>
    /// From the main screen through the preparation into a running battle, past its countdown.
    /// </summary>
    public void StartLevel(int starArriveIndex = 0)
    {
        OpenPreparation();
        // An index of 0 leaves the player's StarArriveIndex as it was.
        if (starArriveIndex > 0)
        {
            PlayerData.GetInstance().StarArriveIndex = starArriveIndex;
        }
        Tap(battlePre.transform, "Buttons/StartBattle");
        // 0.8 s after StartBattle is tapped, the battle panel must be shown. 3.1 s more then
        // passes the countdown.
        UnityHost.Run(0.8f);
        Assert.True(battle.activeInHierarchy);
        UnityHost.Run(3.1f);
    }

    // The ship picks up first-aid kits, each leaving its line under ShipBattle/InitObj.
    public void PickUpKits(int count)
    {
        var pool = PoolManager.Pools["star"];
        for (int i = 0; i < count; i++)
        {
            // Each kit is spawned from the star pool under Asteroids with boxType 1, and gets one
            // step before the ship touches it.
            var kit = pool.Spawn(pool.prefabs["FirstAidKit"], asteroids.transform);
            kit.GetComponent<Done_skill_ball_destory>().boxType = 1;
            UnityHost.Step(0.02f);
            kit.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("ShipBattle/Done_Player")));
        }
        // InitObj must hold exactly count lines, so it must be empty before the call.
        Assert.Equal(count, shipBattle.transform.Find("InitObj").childCount);
    }

    public static GameScene Build(string saveDir = null)
    {
        // The host is reset before anything else, then seeded with 7 so builds make the same
        // random choices.
        UnityHost.Reset();
        UnityEngine.Random.InitState(7);
        var scene = new GameScene();
        // Without a folder, a new one is made under the temp path, named by a GUID in "N" form (32
        // hex digits, no dashes), so no test sees another's saves.
        scene.saveDir = saveDir ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        // persistentDataPath is pointed at the folder before the player data, prefabs or scene are
        // touched.
        Application.persistentDataPath = scene.saveDir;
        ResetPlayerData();
        RegisterPrefabs();
        scene.Create();
        return scene;
    }

    /// <summary>
    /// PlayerData lives for the whole process, as in the game; a new start begins from a fresh
    /// object's empty collections and settings off again.
    /// </summary>
    static void ResetPlayerData()
    {
        var player = PlayerData.GetInstance();
        // Settings are turned off, collections nulled or cleared, StarArriveIndex set to 0, and
        // the ship HP value lowered by 1000.
        player.MusciStatus = player.SoundStatus = player.VibrateStatus = false;
        player.allShieldItems = null;
        player.allShieldSkillItems = null;
        player.unlockShieldSkillItems = null;
        player.GetCardGainEntityDictionary().Clear();
        player.GetCurrentCardGainEntities().Clear();
        player.SingleGameScore = null;
        player.BattleScoreRankList = null;
        player.StarArriveIndex = 0;
        player.AddShipHpValue(-1000);
    }

    void Create()
    {
        // The camera carries the AudioSource the settings dialog is given and the SoundManager
        // that getObjUse hands out.
        mainCamera = new GameObject("Main Camera");
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<AudioSource>();
        var soundManager = mainCamera.AddComponent<SoundManager>();

        var allNeedObj = new GameObject("AllNeedObj");
        getObjUse = allNeedObj.AddComponent<GetObjUse>();
        dataManager = new GameObject("DataManager").AddComponent<DataManager>();
        // DataManager gets getObjUse here, before any step.
        dataManager.getObjUse = getObjUse;

        canvas = new GameObject("Canvas");
        // Node creates paths part by part, so "StartObj/ImageMask/loading" reuses the ImageMask
        // made on this line.
        Node(canvas, "StartObj/ImageMask", typeof(Image));
        Node(canvas, "StartObj/ImageMask/loading");
        mainScreen = Node(canvas, "StartObj/mainScreen").transform;
        // Buttons/Image starts hidden, and ChapterTests checks that it is still hidden after a
        // chapter is chosen.
        Node(mainScreen, "Buttons/Image", typeof(Button)).SetActive(false);
        Node(mainScreen, "Buttons/StartGame", typeof(Button));
        var box = Node(mainScreen, "CharacterBox");
        // The chapter dialog gets its middle, scroll content, top and Image, then stays hidden
        // until characterIndex is tapped.
        Dialog(box);
        box.SetActive(false);
        Node(mainScreen, "characterIndex", typeof(Button));
        Node(mainScreen, "characterIndex/text", typeof(TextMeshProUGUI));
        Node(mainScreen, "star_bk_small", typeof(Button));
        Node(canvas, "battle_explain/Button/Image");
        Node(canvas, "strengthen_fittings/Button/Image");
        var setting = Node(canvas, "SettingDialog");
        Node(setting, "GameButton/GiveUpButon", typeof(Button));
        Node(setting, "GameButton/GoOnButton", typeof(Button));
        Node(setting, "FullBk", typeof(Button), typeof(Image));
        foreach (var name in new[] { "MusicButton", "SoundButton", "VibrateButton" })
        {
            Node(setting, "ButtonBk/" + name, typeof(Button), typeof(Image));
            Node(setting, "ButtonBk/" + name + "/buttonName", typeof(TextMeshProUGUI));
        }
        // The dialog component is added only after all its children exist, and is then hidden
        // along with its object.
        var dialog = setting.AddComponent<GameSettingDialog>();
        dialog.source = mainCamera.GetComponent<AudioSource>();
        dialog.getObjUse = getObjUse;
        setting.SetActive(false);

        battleObj = new GameObject("BattleObj");
        battlePre = Node(battleObj, "BattlePre");
        foreach (var name in new[] { "StartBattle", "GuangGao", "MyOwnGain" })
        {
            Node(battlePre, "Buttons/" + name, typeof(Button));
        }
        var compensation = Node(battlePre, "CompensationCardList", typeof(Button));
        Node(compensation, "text", typeof(TextMeshProUGUI));
        // Twenty back images, named 0 to 19, go under CompensationCardList.
        for (int i = 0; i < 20; i++)
        {
            Node(compensation, "Back/" + i, typeof(Image));
        }
        compensation.SetActive(false);
        Node(battlePre, "Top/text", typeof(TextMeshProUGUI));
        // There is one entry per skill id from 1001 to 1004, each with a skill_ring child.
        for (int id = 1001; id <= 1004; id++)
        {
            Node(battlePre, "SkillPreparationList/" + id, typeof(Button));
            Node(battlePre, "SkillPreparationList/" + id + "/skill_ring");
        }
        // Nine shield slots named 0 to 8, each with a process image.
        for (int i = 0; i < 9; i++)
        {
            Node(battlePre, "SheildItemList/" + i, typeof(Button), typeof(Image));
            Node(battlePre, "SheildItemList/" + i + "/process", typeof(Image));
        }
        GuideManager(battlePre);
        var ownGains = Node(battlePre, "CharacterBox");
        Node(ownGains, "middle/Scroll View/Viewport/Content");
        Node(ownGains, "MyOwnGain", typeof(Button));
        ownGains.SetActive(false);
        Node(battlePre, "Bottom/Positive", typeof(HorizontalLayoutGroup));
        // The positive cards are card_1 to card_3, each hidden with its particle hidden too.
        // CardChosen reads that particle. Each back card gets a CardRoateController.
        for (int i = 1; i <= 3; i++)
        {
            var positive = Node(battlePre, "Bottom/Positive/card_" + i, typeof(Image), typeof(Button));
            Card(positive);
            Node(positive, "particle").SetActive(false);
            positive.SetActive(false);
            Node(battlePre, "Bottom/Back/card_" + i, typeof(Image), typeof(CardRoateController));
        }

        battle = Node(battleObj, "Battle");
        Node(battle, "topLine/countdownText", typeof(TextMeshProUGUI));
        Node(battle, "topLine/getScoreText", typeof(TextMeshProUGUI));
        Node(battle, "topLine/time/Slider", typeof(Slider));
        Node(battle, "HPShow/currentHpShow", typeof(TextMeshProUGUI));
        Node(battle, "Image", typeof(Image));
        Node(battle, "FighterShow/wingManCount");
        Node(battle, "timetotal", typeof(TextMeshProUGUI));
        Node(battle, "CountdownIndex", typeof(Image));
        Node(battle, "TimeMask").SetActive(false);
        Node(battle, "Button", typeof(Button), typeof(Image)).SetActive(false);
        Node(battle, "SkillList");
        GuideManager(battle);
        Node(battleObj, "BattleEnd");

        jiesuan = Node(battleObj, "BattleJiesuan");
        Node(jiesuan, "fail/CharacterBox/middle/Image", typeof(Image));
        Node(jiesuan, "fail/CharacterBox/middle/guanggaoButton", typeof(Button));
        Node(jiesuan, "reStart/shoudai/text", typeof(TextMeshProUGUI));
        JumpText(Node(jiesuan, "reStart/title/JumpText"));
        Node(jiesuan, "reStart/title/newRecord");
        Node(jiesuan, "reStart/CharacterBox/middle/Scroll View/Viewport/Content");
        Node(jiesuan, "reStart/restaartButton", typeof(Button));
        JumpText(Node(jiesuan, "success/shoudai/JumpText"));
        Node(jiesuan, "success/NextButton", typeof(Button));
        jiesuan.SetActive(false);

        shipBattle = new GameObject("ShipBattle");
        // ShipBattle is tagged GameController, and its boundary sits at local z -2.
        shipBattle.tag = "GameController";
        Node(shipBattle, "HpLines");
        var boundary = Node(shipBattle, "ShipHpBoundary", typeof(BoxCollider));
        boundary.transform.localPosition = new Vector3(0, 0, -2);
        Node(boundary, "arc2").SetActive(false);
        Node(shipBattle, "screen_light").SetActive(false);
        Node(shipBattle, "InitObj");
        wall = Wall(shipBattle);
        asteroids = Node(shipBattle, "Asteroids");
        // The battle controller gets its parts through these fields. Its canvas points at
        // Asteroids, where the collision tests look for spawned objects.
        controller = shipBattle.AddComponent<Done_GameController>();
        controller._getusserObj = allNeedObj;
        controller.canvas = asteroids;
        controller.Wall = wall;
        controller.battlePreGameObject = battlePre;
        // The boundary gets the shake, which uses the main camera, and the boundary component that
        // holds the battle controller.
        boundary.AddComponent<ScreenShake>().cam = mainCamera.GetComponent<Camera>();
        boundary.AddComponent<Done_Destory_Ship_Boundary>().gameController = controller;

        shipshow = new GameObject("shipshow");
        Node(shipshow, "HpLines");
        // shipshow has its own controller and its own Wall, separate from the battle's.
        var showController = shipshow.AddComponent<Done_GameController>();
        showController._getusserObj = allNeedObj;
        showController.Wall = Wall(shipshow);

        getObjUse.dataCanvas = canvas;
        getObjUse.battleObj = battleObj;
        getObjUse.shipBattleObj = shipBattle;
        getObjUse.shipshowObj = shipshow;
        getObjUse.shipshow = shipshow;
        getObjUse.gameController = controller;
        getObjUse.soundManager = soundManager;
        getObjUse.errorDialog = Node(canvas, "ErrorDialog");
        Node(getObjUse.errorDialog, "message", typeof(TextMeshProUGUI));
        // BattleObj is hidden last, after every panel under it is built, so none of its components
        // wakes before something shows it.
        battleObj.SetActive(false);
    }

    static void Dialog(GameObject box)
    {
        // middle is made with a RectTransform so its size can be set to 600 by 676.
        var middle = Node(box, "middle", typeof(RectTransform));
        ((RectTransform) middle.transform).sizeDelta = new Vector2(600, 676);
        Node(middle, "Scroll View/Viewport/Content");
        Node(box, "top");
        Node(box, "Image");
    }

    static void GuideManager(GameObject parent)
    {
        // Each guide manager gets three masks, each with a text child and hidden, and the manager
        // itself is hidden.
        var manager = Node(parent, "GuideManager", typeof(GuideManagers));
        foreach (var name in new[] { "FullScreenMask", "HpLineMask", "FirstAsterioid" })
        {
            Node(manager, name, typeof(Button));
            Node(manager, name + "/text", typeof(TextMeshProUGUI));
            manager.transform.Find(name).gameObject.SetActive(false);
        }
        manager.SetActive(false);
    }

    static void Card(GameObject card)
    {
        // The card layout has head images 0 to 2, an icon text and a title. The positive cards and
        // the CardEntity prefab share it.
        for (int i = 0; i < 3; i++)
        {
            Node(card, "head/" + i, typeof(Image));
        }
        Node(card, "icons/text", typeof(TextMeshProUGUI));
        Node(card, "Title", typeof(TextMeshProUGUI));
    }

    static void JumpText(GameObject jumpText)
    {
        jumpText.AddComponent<JumpingNumberTextComponent>();
        // Seven images named 0 to 6 go under ImageList.
        for (int i = 0; i < 7; i++)
        {
            Node(jumpText, "ImageList/" + i, typeof(Image));
        }
    }

    static GameObject Wall(GameObject parent)
    {
        var wall = Node(parent, "Wall", typeof(BoxCollider));
        // The wall is tagged Wall and carries star, ring and explosions children.
        wall.tag = "Wall";
        Node(wall, "star", typeof(SpriteRenderer));
        Node(wall, "ring", typeof(ParticleSystem), typeof(Renderer));
        Node(wall, "explosions");
        return wall;
    }

    static void RegisterPrefabs()
    {
        var item = Prefab("Prefabs/CharacterItem", typeof(Button));
        Node(item, "text", typeof(TextMeshProUGUI));
        Node(item, "bk", typeof(Image));
        Node(item, "lock").SetActive(false);

        // The player prefab has its controller, the touch drag components, a capsule collider and
        // a rigidbody, and is tagged Player.
        var player = Prefab("Prefabs/Done_Player", typeof(Done_PlayerController), typeof(LeanTouch), typeof(LeanDragTranslate),
            typeof(CapsuleCollider), typeof(Rigidbody));
        player.tag = "Player";
        Node(player, "Sheilds");
        var controller = player.GetComponent<Done_PlayerController>();
        controller.shot = Node(player, "shot");
        // The player's movement range is x from -6 to 6 and z from -4 to 14.
        controller.boundary = new Done_Boundary { xMin = -6, xMax = 6, zMin = -4, zMax = 14 };
        // There are four light children, 0 to 3, and the collision tests read which of them are
        // on.
        for (int i = 0; i < 4; i++)
        {
            Node(player, "ship_small/Light_small/" + i);
        }

        foreach (var name in new[] { "RotationSheild_shun", "RotationSheild_ni", "RotationSheild_double", "RotationSheild_laserFinish" })
        {
            var shield = Prefab("Prefabs/" + name, typeof(Done_Rotation));
            // Each rotating shield has a "piece" child tagged Shield, which is the object the
            // shield collision test uses.
            Node(shield, "piece", typeof(BoxCollider)).tag = "Shield";
        }
        foreach (var name in new[] { "defense1", "defense2" })
        {
            var defense = Prefab("Prefabs/" + name);
            foreach (var child in new[] { "linght/line", "left_circle", "right_circle", "left_line_loop", "left_line_once",
                         "right_line_Loop", "right_line_once", "Image", "explosions" })
            {
                Node(defense, child);
            }
        }
        var entity = Prefab("Prefabs/CardEntity", typeof(Image));
        Card(entity);
        var rank = Prefab("Prefabs/RankListItem");
        Node(rank, "number", typeof(Image));
        Node(rank, "text", typeof(TextMeshProUGUI));
        var skillIcon = Prefab("Prefabs/skill_ball_show", typeof(SkillBallClickController));
        Node(skillIcon, "ball_image", typeof(Image));
        Node(Prefab("Prefabs/Skill_GhostPlayer"), "Sheilds");

        // The "star" pool holds the asteroid, the first-aid kit, the skill ball, two explosions
        // and the line, each under its prefab name.
        var pool = PoolManager.Pools.Create("star");
        var asteroid = UnityHost.Prefab("planet_belt_05");
        asteroid.AddComponent<Done_Mover>();
        asteroid.AddComponent<Done_DestroyByContact>().boomTag = true;
        Node(asteroid, "ball", typeof(SpriteRenderer));
        // The asteroid has boomTag on, and its collider child is tagged Asertoid. The boundary and
        // health zone tests pass that child.
        Node(asteroid, "collider", typeof(SphereCollider)).tag = "Asertoid";
        pool.AddPrefab(asteroid);
        foreach (var name in new[] { "FirstAidKit", "skill_ball" })
        {
            var ball = UnityHost.Prefab(name);
            ball.AddComponent<Done_Mover>();
            ball.AddComponent<Done_skill_ball_destory>();
            Node(ball, "ball_image", typeof(SpriteRenderer));
            Node(ball, "collider", typeof(SphereCollider)).tag = "SkillBall";
            pool.AddPrefab(ball);
        }
        pool.AddPrefab(UnityHost.Prefab("meteorolite1_explosion_small"));
        pool.AddPrefab(UnityHost.Prefab("meteorolite1_explosion_big"));
        var line = UnityHost.Prefab("Line");
        Node(line, "x", typeof(ParticleSystem));
        pool.AddPrefab(line);
    }

    static GameObject Prefab(string path, params Type[] components)
    {
        // The prefab is named by the path's last part and registered under the whole path, so
        // "Prefabs/Done_Player" gives a prefab named Done_Player.
        var prefab = UnityHost.Prefab(path.Substring(path.LastIndexOf('/') + 1));
        foreach (var type in components)
        {
            prefab.AddComponent(type);
        }
        UnityHost.RegisterResource(path, prefab);
        return prefab;
    }

    /// <summary>
    /// The object at path under root, made with its missing parts and the given components.
    /// </summary>
    public static GameObject Node(GameObject root, string path, params Type[] components)
    {
        return Node(root.transform, path, components);
    }

    public static GameObject Node(Transform root, string path, params Type[] components)
    {
        Transform node = root;
        // Walks the path one name at a time from root. Find with a single name looks only at
        // direct children.
        foreach (var part in path.Split('/'))
        {
            var child = node.Find(part);
            if (child == null)
            {
                // A missing part is created with a RectTransform only when the components list
                // one, and every part made on that call gets it. SetParent with false keeps the
                // child's local position at zero and its rotation at identity.
                child = new GameObject(part, Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new[] { typeof(RectTransform) } : new Type[0]).transform;
                child.SetParent(node, false);
            }
            node = child;
        }
        // Components are added only where missing, so building the same path twice, or a parent
        // and then its child, never doubles them. RectTransform is skipped here because it is only
        // given when a part is created, so an existing node without one stays without.
        foreach (var type in components)
        {
            if (type != typeof(RectTransform) && node.GetComponent(type) == null)
            {
                node.gameObject.AddComponent(type);
            }
        }
        return node.gameObject;
    }

    /// <summary>
    /// Taps a button as a person would: only a shown, enabled and interactable one answers.
    /// </summary>
    public static void Tap(GameObject target)
    {
        Assert.True(target.activeInHierarchy, target.name + " is not shown");
        var button = target.GetComponent<Button>();
        Assert.True(button.enabled && button.interactable, target.name + " does not take taps");
        // onClick is invoked directly, without the event system, so no pointer events run.
        button.onClick.Invoke();
    }

    public static void Tap(Transform root, string path)
    {
        var target = root.Find(path);
        Assert.True(target != null, path + " is missing");
        Tap(target.gameObject);
    }

    /// <summary>
    /// Whether a card of the battle preparation shows as chosen.
    /// </summary>
    public bool CardChosen(int card)
    {
        // Cards are counted from 1, matching the names card_1 to card_3.
        return battlePre.transform.Find("Bottom/Positive/card_" + card + "/particle").gameObject.activeSelf;
    }

    public static System.Collections.Generic.IEnumerable<Transform> Children(Transform parent)
    {
        // The sequence is lazy: each GetChild happens as it is read, so it yields the children
        // present at that moment.
        for (int i = 0; i < parent.childCount; i++)
        {
            yield return parent.GetChild(i);
        }
    }

    /// <summary>
    /// Steps until the condition holds, failing the test after maxSeconds.
    /// </summary>
    public static void Until(Func<bool> condition, float maxSeconds = 10f, string what = "condition")
    {
        // The failure message carries the given description and the time limit.
        Assert.True(UnityHost.RunUntil(condition, maxSeconds), what + " not reached in " + maxSeconds + " s");
    }

    public void NoExceptions()
    {
        // All host exceptions are joined line by line, so the failure shows each one.
        Assert.True(UnityHost.Exceptions.Count == 0, string.Join("\n", UnityHost.Exceptions));
    }
}
