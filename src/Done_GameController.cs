/*
 * Runs one asteroid-defence battle round. StartBattle, or StartBattleGuide for the tutorial, reads
 * the level's rows from DataManager and parses their comma and semicolon strings into wave,
 * supply-box and wall-push settings. It then builds the ship, shield and defence line and plays a
 * countdown tween that starts the ExistTime coroutine. ExistTime advances existTime in ticks,
 * spawns pooled asteroids at each row's wave tick, rolls for supply boxes and pushes the Wall
 * closer every ten ticks. The round ends through GameOver, which the gameOver flag lets run once,
 * or through SettingGameOver; both stop the coroutine, clear pooled objects and show the
 * settlement panel. Skills from StartHeroTime turn off _canCollect, and the HeroTime timers turn
 * it back on and remove the skill objects when their time runs out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using PathologicalGames;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class Done_GameController : MonoBehaviour
{
    private const float slowSpeedTurning = 1;
    /// <summary>
    /// Only the y component is read: it is the spawn height for wave asteroids, supply boxes and
    /// skill balls.
    /// </summary>
    public Vector3 spawnValues;
    public TextMeshProUGUI existTimeText;
    public TextMeshProUGUI allRescourceSizeText;
    public TextMeshProUGUI hpNumber;
    public GameObject canvas;

    public GameObject LeftHpObj;

    public GameObject TopLineObj;

    /// <summary>
    /// Reset to ConstantManager.BATTLELEFTHITSIZ each time the ship is rebuilt in InitShipPlayer
    /// and again in RestGameInfo.
    /// </summary>
    public int _leftHitSize;
    /// <summary>
    /// Running total of shield energy. CollectShieldEnergy rolls for a skill ball each time it
    /// lands on a multiple of 10, and SuccessEnd resets it to 0.
    /// </summary>
    private int _shieldHitSize;
    /// <summary>
    /// Guard that lets GameOver's body run only once per round. StartBattle and StartBattleGuide
    /// clear it, and SettingGameOver sets it without checking it.
    /// </summary>
    private bool gameOver;
    /// <summary>
    /// Loop condition of ExistTime. RestGameInfo sets it true, and the end of the timeline or
    /// SuccessEnd sets it false.
    /// </summary>
    private bool continueTag;
    /// <summary>
    /// Battle clock in ticks. At timeScale 1 each tick waits 0.1 s of real time, and the round is
    /// won when it reaches battleEndTime * 10.
    /// </summary>
    public int existTime;
    public int collectRescoureCount;
    public GameObject LittleShipHpSize;
    /// <summary>
    /// Index into the current difficulty row's numberProperty entries, chosen through
    /// ConstantManager.GetSuitableNumber.
    /// </summary>
    private int waveIndex;
    /// <summary>
    /// Tick at which the current difficulty row spawns its wave, taken from the row's nextArea.
    /// </summary>
    private int waveTime;
    /// <summary>
    /// Number of asteroids spawned at the wave tick, drawn with the integer Random.Range, so the
    /// upper bound is excluded.
    /// </summary>
    private int SpawanIndex; //从输出选择第几个生成数值物体

    /// <summary>
    /// False while a skill started by StartHeroTime is running. In that state CollectShieldEnergy
    /// only adds hits worth 10 or more and never rolls for a skill ball.
    /// </summary>
    private bool _canCollect = true;
    private List<cylemex.BATTLESKILLLIST> _skillBases;
    public GameObject ShieldsObj;
    public Image maskImage;
    private DataManager dataManager;
    public GameObject _getusserObj;
    public Transform _player;
    private GameObject BattleJieSuan;
    public GameObject WingManCoutGameObject;
    public int battleEndTime;
    /// <summary>
    /// Difficulty row that drives the current wave. ExistTime replaces it with the row whose ID is
    /// one higher after each wave has spawned.
    /// </summary>
    private cylemex.ASTERIODIDIFFICULT currentAsteriodidifficult;
    /// <summary>
    /// Holds only the batch from the latest CreatMarkPoint or CreatGhostPlayer call, because each
    /// call clears it.
    /// </summary>
    private List<GameObject> allMarkPoint;
    public GameObject markPoint;
    public GameObject creatPoint;

    /// <summary>
    /// The equipped shield instance. Replace-type skills hide it, and the HeroTime timers show it
    /// again.
    /// </summary>
    public GameObject initialShieldObj;

    public GameObject asteros;
    public ShieldItem ShieldItem;
    /// <summary>
    /// Copied from the level's type. InitShipPlayer uses it to decide whether a shield is built
    /// (type 1004 gets none).
    /// </summary>
    public int battleType;
    /// <summary>
    /// Shield id passed to StartBattle. It selects the shield prefab in SheildInit and filters
    /// which shield cards apply.
    /// </summary>
    public int SkillType;
    private string battleTsms;
    /// <summary>
    /// Ship HP captured at ship build time, only for battle type 1003.
    /// </summary>
    private int startHp;
    /// <summary>
    /// Counts down from battleEndTime * 10 to 0 as existTime rises.
    /// </summary>
    public Slider _timeLineSlider;
    public bool skillConditionTrigerTag = false;
    private bool on;
    public float duration;
    public float canChangeSpeed;
    public GameObject Wall;


    /// <summary>
    /// Character index for the running level. The success screen's next button raises it on every
    /// eighth stage.
    /// </summary>
    public int _characterIndex;

    //随时间移动状态变量
    private float _starDownDistance;

    /// <summary>
    /// These three values come from the first segment of the level's down string and are
    /// percentages used by SetAsterioidWallMoveByType.
    /// </summary>
    private float _shipDownDistance;
    private float _wallDistance;
    /// <summary>
    /// Percent chance of a supply box, checked every Boxgeneratetime ticks. It drops to 0 after a
    /// box spawns and grows by firstkitIncreaseProbability after each failed roll.
    /// </summary>
    private float oriFirstKitProbability;
    private float firstkitIncreaseProbability;
    /// <summary>
    /// Starts at 1 each battle. Wall pushes lower it and supply boxes raise it, and each tick's
    /// score uses (1 + _moveRate) / 2 as a multiplier.
    /// </summary>
    private float _moveRate; //背景整体移动速度的比值,如果移动变慢了，此值变小，
    /// <summary>
    /// Score the counter animation starts from. After each animation it refers to the same object
    /// as _currentScore until RestGameInfo makes a fresh copy.
    /// </summary>
    private BattleScoreEntity _lastWaveScore;
    /// <summary>
    /// The same object as PlayerData's SingleGameScore, so score added here is also seen through
    /// PlayerData.
    /// </summary>
    public BattleScoreEntity _currentScore;
    public GameObject battlePreGameObject;

    /// <summary>
    /// Real seconds per tick: 0.1 when timeScale is exactly 1, otherwise 1.
    /// </summary>
    private float waitMills = 1;
    /// <summary>
    /// Set to 1 / (battleEndTime * 10), so existTime * timeUpdateValue runs from 0 to 1 and can
    /// drive the timeline bar's x scale.
    /// </summary>
    public float timeUpdateValue = 1;
    public GameObject timeLine;
    public GameObject countdown;
    public GameObject timeTotal;
    public GameObject guideManager;

    /// <summary>
    /// Sprite name of the Wall's star, used as the prefix when loading wave asteroid sprites.
    /// </summary>
    public string _wallStarName;
    private SpawnPool _spawnPool;
    /// <summary>
    /// Chance out of 10 used by CollectShieldEnergy. It starts at 10, so the first roll always
    /// succeeds, drops to 2 after a ball spawns and grows by 2 after each miss.
    /// </summary>
    private int SkillBallProbability = 10;
    /// <summary>
    /// Set by DestoryExtraSkillObj. CreatUAV and DiffusionShield check it each iteration and stop
    /// early.
    /// </summary>
    public bool isSkillInterrupt = false;

    //不同状态对应的移动量
    private float _baseStarDistance; //星球到扣血线的距离
    private float _bigAeroliteGainDistance; //星球移动的时间增益
    private float _deviceGainDistance; //设备减少星球移动的时间的百分比
    private float _airPlaneGainDistance; //空气飞机减少星球移动的时间的百分比
    private float _rescourceTagGainDistance; //maxMoveRate的增益
    /// <summary>
    /// Thresholds compared with a 0–99 roll. A roll below the big value gives box type 3, below the
    /// middle value type 2, and anything else type 1, so the middle value is cumulative.
    /// </summary>
    private float bigFirstKitProbability;
    private float middleFirstKitProbability;
    private string smallFirstKitProbability;
    /// <summary>
    /// Percentages used when a box is collected: they move the Wall back and raise _moveRate in
    /// SetAsterioidWallMoveByType cases 3 to 5.
    /// </summary>
    private float bigFirstKitDistance;
    private float middleFirstKitDistance;
    private float smallFirstKitDistance;

    /// <summary>
    /// Cleared when a round ends so later calls to SetAsterioidWallMoveByType no longer tween the
    /// Wall.
    /// </summary>
    private bool wallCanMove = true;
    /// <summary>
    /// True for a battle started from tick 0 and false for one started at a later tick. On failure
    /// it decides whether the revive countdown and button appear.
    /// </summary>
    private bool _rebornTag;
    /// <summary>
    /// Set true once the success settlement panel has been built.
    /// </summary>
    public bool isGameDOne;


    /// <summary>
    /// Caches the scene's Sheilds object before resolving the battle UI references.
    /// </summary>
    void Start()
    {
        ShieldsObj = GameObject.Find("Sheilds");
        GameObjInit();
    }

    /// <summary>
    /// Resolves every UI reference by fixed child paths under GetObjUse.battleObj's Battle object
    /// and hides the settlement panel. Start, StartBattle and StartBattleGuide all call it, so any
    /// renamed child in the UI breaks each battle entry point.
    /// </summary>
    public void GameObjInit()
    {
        isGameDOne = false;
        var getObj = _getusserObj.GetComponent<GetObjUse>().battleObj.transform.Find("Battle").gameObject;
        BattleJieSuan = _getusserObj.GetComponent<GetObjUse>().battleObj.transform.Find("BattleJiesuan").gameObject;
        BattleJieSuan.SetActive(false);

        existTimeText = getObj.transform.Find("topLine").Find("countdownText").GetComponent<TextMeshProUGUI>();

        allRescourceSizeText = getObj.transform.Find("topLine").Find("getScoreText").GetComponent<TextMeshProUGUI>();
        hpNumber = getObj.transform.Find("HPShow").Find("currentHpShow").GetComponent<TextMeshProUGUI>();
        // At this point LeftHpObj is the HpLines container. StartBattle and StartBattleGuide
        // replace it with the defense prefab they create under it.
        LeftHpObj = transform.Find("HpLines").gameObject;
        LeftHpObj.gameObject.SetActive(false);
        maskImage = getObj.transform.Find("Image").GetComponent<Image>();
        WingManCoutGameObject = getObj.transform.Find("FighterShow").Find("wingManCount").gameObject;
        TopLineObj = getObj.transform.Find("topLine").gameObject;
        _timeLineSlider = getObj.transform.Find("topLine").Find("time").Find("Slider").GetComponent<Slider>();
        timeTotal = getObj.transform.Find("timetotal").gameObject;
        countdown = getObj.transform.Find("CountdownIndex").gameObject;
        // DataManager is looked up by scene object name only once; later calls reuse it.
        if (dataManager == null)
        {
            dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();
        }
    }

    /// <summary>
    /// 开始战斗，战斗类型由关卡配置决定
    /// </summary>
    /// <param name="characterIndex">角色索引</param>
    /// <param name="skillId">护盾Id</param>
    /// <param name="existTimeValue">已进行的时间</param>
    public void StartBattle(int characterIndex, int skillId, int existTimeValue = 0)
    {
        GameObjInit();
        if (dataManager == null)
        {
            dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();
        }

        // The order of the following steps matters: battleEndTime must be read from the level row
        // before RestGameInfo uses it for the slider and time text.
        _characterIndex = characterIndex;
        Time.timeScale = 1;
        SkillType = skillId;
        maskImage.enabled = true;
        canChangeSpeed = 1;
        // The level row key is 1000 plus StarArriveIndex as text; for example, StarArriveIndex 3
        // gives "1003".
        var battleindex = dataManager.BattleindexDictionary[(1000 + PlayerData.GetInstance().StarArriveIndex).ToString()];
        // The config key is battleID and (degree + StarArriveIndex) joined as text; for example,
        // battleID 20, degree 1 and StarArriveIndex 3 give "204".
        var battlePre = dataManager.battlePreDictionary[battleindex.battleID + "" + (battleindex.degree + PlayerData.GetInstance().StarArriveIndex)];
        battleType = (int) battlePre.type;

        battleTsms = battlePre.tsms;

        // The battle runs for battleEndTime * 10 ticks, so at 0.1 s per tick it lasts
        // battleEndTime real seconds at normal speed.
        battleEndTime = (int) (battlePre.time);

        // Degree is zero-padded to two digits in the difficulty key below: degree 7 with battleId
        // 5 gives "507001", and degree 12 gives "512001".
        var degree = PlayerData.GetInstance().StarArriveIndex + battleindex.degree;

        //0.5,1.2 ; 0.5秒产生一块陨石，1.2秒时间流速为1.
        var key = battlePre.battleId +
                  (degree < 10 ? "0" + "" + degree : degree + "") + "001";
        // Only the first ';' segment of down is used. Its fields 0, 1 and 2 become _wallDistance,
        // _starDownDistance and _shipDownDistance.
        var values = battlePre.down.Split(';')[0].Split(',');
        //1.2是概率，3表示概率为1.2时为现在概率的多少倍，3秒后没出，生成概率+ 0.1;
        oriFirstKitProbability = float.Parse(battlePre.bjx.Split(';')[0].Split(',')[0]);
        // The first ';' segment of bjx must hold at least nine comma fields in this order: start
        // chance, check interval in ticks, chance increase, three box-size thresholds and three
        // box-size distances. The interval is used with % in ExistTime, so it must not be 0.
        ConstantManager.Boxgeneratetime = int.Parse(battlePre.bjx.Split(';')[0].Split(',')[1]);
        firstkitIncreaseProbability = float.Parse(battlePre.bjx.Split(';')[0].Split(',')[2]);
        bigFirstKitProbability = float.Parse(battlePre.bjx.Split(';')[0].Split(',')[3]);
        middleFirstKitProbability = float.Parse(battlePre.bjx.Split(';')[0].Split(',')[4]);
        smallFirstKitProbability = battlePre.bjx.Split(';')[0].Split(',')[5];
        bigFirstKitDistance = float.Parse(battlePre.bjx.Split(';')[0].Split(',')[6]);
        middleFirstKitDistance = float.Parse(battlePre.bjx.Split(';')[0].Split(',')[7]);
        smallFirstKitDistance = float.Parse(battlePre.bjx.Split(';')[0].Split(',')[8]);


        //获取星球移动相关的值
        _wallDistance = float.Parse(values[0]);
        _starDownDistance = float.Parse(values[1]);
        _shipDownDistance = float.Parse(values[2]);
        // The fully zero-padded key "000001" is turned into "1" through int.Parse before the
        // lookup.
        if (key.Equals("000001"))
        {
            key = int.Parse(key) + "";
        }
        // TryGetValue leaves currentAsteriodidifficult null when the key is missing, and ExistTime
        // reads it without a check, so the key must exist in asteriodidifficults.
        dataManager.asteriodidifficults.TryGetValue(key, out currentAsteriodidifficult);
        // RestGameInfo rebuilds the ship, score and slider, and it sets existTime to 0, which the
        // assignment from existTimeValue further down then replaces.
        RestGameInfo();
        gameOver = false;
        _canCollect = true;
        _moveRate = 1;
        Wall.SetActive(true);
        wallCanMove = true;
        
        string iconName = "1";
        Color EmColor = Color.black;
        Debug.Log("icon : " +  battlePre.ysicon);
        // The star icon id selects a sprite name and a ring emission colour; an unlisted id keeps
        // sprite "1" and black.
        switch ((int) battlePre.ysicon)
        {
            case 2001:
                iconName = "1";
                EmColor = new Color(0.31764706f, 0.21568628f, 0.4745098f, 1f);
                break;
            case 2002:
                iconName = "2";
                EmColor = new Color(0.6862745f, 0.9490196f, 0.43529412f, 1f);
                break;
            case 2003:
                iconName = "3";
                EmColor = new Color(0.36078432f, 0.16470589f, 0.16470589f, 1f);
                break;
            case 2004:
                iconName = "4";
                EmColor = new Color(0.30588236f, 0.18039216f, 0.1882353f, 1f);
                break;
            case 2005:
                iconName = "5";
                EmColor = new Color(0.972549f, 0.07058824f, 0.1254902f, 1f);
                break;
            case 2006:
                iconName = "6";
                EmColor = new Color(0.972549f, 0.07058824f, 0.1254902f, 1f);
                break;
        }

        Wall.transform.Find("star").GetComponent<SpriteRenderer>().sprite =
            Resources.Load<Sprite>("Package/UIImage/star/" + iconName);
        
        Wall.transform.Find("ring").gameObject.SetActive(true);

        // The emission keyword must be enabled for _EmissionColor to show on a Standard-style
        // material. Reading .material gives this renderer its own material instance.
        Wall.transform.Find("ring").GetComponent<ParticleSystem>().GetComponent<Renderer>().material
            .EnableKeyword("_EMISSION");
        Wall.transform.Find("ring").GetComponent<ParticleSystem>().GetComponent<Renderer>().material
            .SetColor("_EmissionColor", EmColor);

        // The name is read back from the loaded sprite, so it matches the asset actually in use.
        _wallStarName = Wall.transform.Find("star").GetComponent<SpriteRenderer>().sprite.name;

        // The Wall always starts from local z 19 here; the tutorial start uses z 22.
        Wall.transform.localPosition = new Vector3(0, 5, 19);

        // One percent of the starting z gap between the Wall and the HP boundary. For a boundary
        // at z -1 this is (19 + 1) / 100 = 0.2, so a 5 percent push later moves the Wall by 1
        // unit.
        _baseStarDistance = (Wall.transform.localPosition - this.transform.Find("ShipHpBoundary").transform.localPosition).z / 100;
        existTime = existTimeValue;

        // For example, battleEndTime 60 gives 1/600, so the timeline bar is full at tick 600.
        timeUpdateValue = 1 / ((float) battleEndTime * 10);
        // A nonzero start tick uses the defense2 and tray2 prefabs and clears _rebornTag, so a
        // resumed battle gets no revive countdown if it is lost.
        if (existTimeValue > 0)
        {
            ConstantManager.ClearTransformChild(this.transform.Find("HpLines"));

            GameObject battleItem =
                (GameObject) Instantiate(Resources.Load("Prefabs/defense2"), this.transform.Find("HpLines"));
            battleItem.name = "defense";
            battleItem.transform.localPosition = new Vector3(0, -0.7f, 0);
            LeftHpObj = battleItem;
            LeftHpObj.gameObject.SetActive(true);


            // The old tray is cleared and a new one created hidden; SetSuccessAni shows it only
            // during the win animation.
            ConstantManager.ClearTransform(this.transform.Find("tray"));

            GameObject tray = (GameObject) Instantiate(Resources.Load("Prefabs/tray2"), this.transform);
            tray.name = "tray";

            tray.gameObject.SetActive(false);

            _rebornTag = false;
        }
        else
        {
            ConstantManager.ClearTransformChild(this.transform.Find("HpLines"));

            GameObject battleItem =
                (GameObject) Instantiate(Resources.Load("Prefabs/defense1"), this.transform.Find("HpLines"));
            battleItem.name = "defense";

            LeftHpObj = battleItem;

            LeftHpObj.gameObject.SetActive(true);


            ConstantManager.ClearTransform(this.transform.Find("tray"));

            GameObject tray = (GameObject) Instantiate(Resources.Load("Prefabs/tray1"), this.transform);
            tray.name = "tray";

            tray.gameObject.SetActive(false);

            _rebornTag = true;
        }

        // The timeline bar belongs to the new defense prefab. Its x scale starts at 0 and
        // ExistTime grows it.
        timeLine = LeftHpObj.transform.Find("linght").Find("line").gameObject;
        timeLine.transform.localScale =
            new Vector3(0, timeLine.transform.localScale.y, timeLine.transform.localScale.z);

        countdown.SetActive(true);
        // picture is decremented on each loop, so the countdown sprite goes 3, 2, 1, 0 over three
        // one-second loops.
        var picture = 3;
        countdown.transform.parent.Find("TimeMask").gameObject.SetActive(true);
        countdown.GetComponent<Image>().sprite = Resources.Load<Sprite>("Package/RoomImage/" + 3);

        countdown.transform.localScale = new Vector3(3, 3, 3);
        // Movement and touch input stay off until the countdown tween completes.
        _player.GetComponent<Done_PlayerController>().canMove = false;

        // The countdown guide is shown once per save. ShowGuideMessage drops timeScale to 0.001,
        // which also slows this scaled-time countdown tween until the guide restores the
        // timeScale.
        if (!PlayerData.GetInstance().checkKeyIsExistInSaveData(ConstantManager.ISIFIRSTDAOSHU))
        {
            ShowGuideMessage(1016);
            ES3.Save(ConstantManager.ISIFIRSTDAOSHU, 1);
        }

        _player.GetComponent<Lean.Touch.LeanTouch>().enabled = false;
        // Each loop scales the countdown image from its current scale, 3 at first, down to 0 in
        // one second.
        DOTween.To(() => countdown.transform.localScale, (a) => countdown.transform.localScale = a,
            new Vector3(0, 0, 0), 1
        ).SetLoops(picture).OnStepComplete(() =>
        {
            countdown.GetComponent<Image>().sprite = Resources.Load<Sprite>("Package/RoomImage/" + --picture);
        }).OnComplete(() =>
        {
            _player.GetComponent<Lean.Touch.LeanDragTranslate>().enabled = true;
            _player.GetComponent<Lean.Touch.LeanTouch>().enabled = true;
            _player.GetComponent<Done_PlayerController>().canMove = true;
            timeTotal.GetComponent<TextMeshProUGUI>().text = battleEndTime * 10 + "";
            countdown.transform.parent.Find("TimeMask").gameObject.SetActive(false);
            countdown.gameObject.SetActive(false);
            // Any earlier ExistTime is stopped before a new one starts, so only one battle clock
            // runs at a time.
            if (existCoroutine == null)
            {
                existCoroutine = StartCoroutine(ExistTime());
            }
            else
            {
                StopCoroutine(existCoroutine);

                existCoroutine = null;
                existCoroutine = StartCoroutine(ExistTime());
            }
        });
    }

    /// <summary>
    /// Spawns one tutorial asteroid from the star pool at startPosition and lets Done_Mover carry
    /// it toward endPosition. Size is an integer from 60 to 74 divided by StarSizeBase, and speed
    /// is an integer from 40 to 49 divided by 10, giving 4.0 to 4.9.
    /// </summary>
    public void StarAsterioidGuide(Vector3 startPosition, int hazardId, Vector3 endPosition)
    {
        GameObject spawnGameObject = PoolManager.Pools["star"].prefabs["planet_belt_05"].gameObject;
        // This renames the pool's prefab object itself, not only the spawned copy.
        spawnGameObject.name = "planet_belt_05";

        Transform _asteroidTransform = PoolManager.Pools["star"].Spawn(spawnGameObject, startPosition,
            Quaternion.identity);
        var asteriodObj = _asteroidTransform.gameObject;
        asteriodObj.name = "planet_belt_05";
        float size = Random.Range(60, 75);
        float speed = Random.Range(40, 50);
        asteriodObj.transform.localScale = new Vector3(size / ConstantManager.StarSizeBase,
            size / ConstantManager.StarSizeBase, size / ConstantManager.StarSizeBase);
        // Parenting under canvas lets AsterioidGenerateGuide find these asteroids later as the
        // canvas's last children.
        asteriodObj.transform.parent = canvas.transform;
        asteriodObj.transform.GetComponent<Done_Mover>().randomSpeed = speed / 10f;
        asteriodObj.transform.GetComponent<Done_Mover>().GenerateAsteroidGuide(endPosition);
    }

    /// <summary>
    /// 每次加载护盾
    /// </summary>
    public void SheildInit(int sheildId)
    {
        // A missing shield item creates no shield, though skillConditionTrigerTag is still set
        // true.
        ShieldItem = PlayerData.GetInstance().GetAllShieldItemById(sheildId);
        skillConditionTrigerTag = true;
        if (ShieldItem != null)
        {
            // Each shield id maps to a prefab name under Resources/Prefabs; an unlisted id creates
            // nothing.
            switch (sheildId)
            {
                case 1001:
                    CreateSheild("RotationSheild_shun");
                    break;
                case 1002:
                    CreateSheild("RotationSheild_ni");
                    break;
                case 1006:
                    CreateSheild("RotationSheild_clock");
                    break;
                case 1003:
                    CreateSheild("RotationSheild_double");
                    break;
                case 1005:
                    CreateSheild("RotationSheild_ball");
                    break;
                case 1004:
                    CreateSheild("RotationSheild_laserFinish");
                    break;
                case 1007:
                    CreateSheild("Shield_Movement_All");
                    break;
                case 1008:
                    CreateSheild("RotationSheild_AtField");
                    break;
                case 1009:
                    CreateSheild("RotationSheild_Honeycomb 1");
                    break;
            }
        }
    }

    /// <summary>
    /// Clears anything under the player's Sheilds child before adding the new prefab, so only one
    /// base shield exists. initialShieldObj keeps it for skills that hide it and show it again.
    /// </summary>
    private void CreateSheild(string rotationsheildShun)
    {
        ConstantManager.ClearTransformChild(_player.Find("Sheilds"));

        GameObject fx = (GameObject) Instantiate(Resources.Load("Prefabs/" + rotationsheildShun),
            _player.Find("Sheilds"));
        fx.transform.localPosition = new Vector3(0, 0, 0);
        initialShieldObj = fx;
    }

    void Update()
    {
    }

    public void HanldleSkillLeft(List<int> skillListPreList)
    {
    }

    void AddAllSkill(cylemex.BATTLESKILLLIST battleskilllist)
    {
        _skillBases.Add(battleskilllist);
    }

    /// <summary>
    /// Starts a collected skill. Each case creates or changes its skill object and passes it to the
    /// HeroTime overload that waits item.CurrentTime seconds before cleanup. Collection is paused
    /// until that timer re-enables it.
    /// </summary>
    public void StartHeroTime(ShieldSkillItem item)
    {
        ShieldsObj = GameObject.Find("Sheilds");
        _player = GameObject.Find("Done_Player").transform;
        _canCollect = false;

        // A DOMove to the current position acts as a one-second timer; when it ends, item.Locktag
        // is set true.
        this.transform.DOMove(this.transform.localPosition, 1f).OnComplete(() => { item.Locktag = true; });
        switch (item.SkillId)
        {
            case 1001:
                // Skill 1001 widens only the x scale of its effect, using the card-adjusted width
                // from the skill row.
                GameObject Fire = CreatNewSkillShield(dataManager.battleskilllistsDictionary["1001"].vfx);
                Fire.transform.localScale =
                    new Vector3(dataManager.battleskilllistsDictionary["1001"].width, Fire.transform.localScale.y,
                        Fire.transform.localScale.z);
                Debug.Log(dataManager.battleskilllistsDictionary["1001"].width + "护盾当前宽度");
                HeroTime(Fire.transform, ShipSkillType.ExtraObjTag, item);
                break;
            case 1002:
                // Skill 1002 speeds up the existing shield. The rotation script sits either on the
                // shield itself or on each of its children, and each rotating child gets its own
                // timer so its speed is restored.
                Transform shield = ShieldsObj.transform.GetChild(0);
                // The skill's speed is a multiplier on ConstantManager.SheildSpeed, and cleanup
                // sets the plain SheildSpeed back.
                float Atrotate = dataManager.battleskilllistsDictionary["1002"].speed;
                if (shield.transform.GetComponent<Done_Rotation>() != null)
                {
                    shield.transform.GetComponent<Done_Rotation>().speed =
                        ConstantManager.SheildSpeed * Atrotate;
                    HeroTime(shield.transform, ShipSkillType.buffTag, item);
                }
                else
                {
                    for (int i = 0; i < shield.transform.childCount; i++)
                    {
                        shield.transform.GetChild(i).GetComponent<Done_Rotation>().speed =
                            ConstantManager.SheildSpeed * Atrotate;
                        HeroTime(shield.transform.GetChild(i), ShipSkillType.buffTag, item);
                    }
                }

                break;
            case 1004:
                // The ghost count is the skill row's markPoint plus its number as an integer, and
                // the ghosts share the new creatPoint parent that the timer removes.
                CreatGhostPlayer(dataManager.battleskilllistsDictionary["1004"].markPoint +
                                 (int) dataManager.battleskilllistsDictionary["1004"].number,
                    dataManager.battleskilllistsDictionary["1004"].vfx);
                HeroTime(creatPoint.transform, ShipSkillType.ExtraObjTag, item);
                break;
            case 1006:
                // The full-screen hit effect is placed at local z -10 under this controller.
                GameObject blitz =
                    (GameObject) Instantiate(Resources.Load("Prefabs/Fullscreen_hit"), this.transform);
                blitz.transform.localPosition = new Vector3(0, 0, -10);
                HeroTime(blitz.transform, ShipSkillType.ExtraObjTag, item);
                break;
            case 1008:
                GameObject attack =
                    (GameObject) Instantiate(Resources.Load("Prefabs/Shield_ForceField"), this.transform);
                // The player's world position is used as the force field's local position.
                attack.transform.localPosition = _player.transform.position;
                attack.transform.localScale = new Vector3(dataManager.battleskilllistsDictionary["1008"].width,
                    attack.transform.localScale.y, attack.transform.localScale.z);
                HeroTime(attack.transform, ShipSkillType.ExtraObjTag, item);
                // The player slides to the side and forward only while battlePreGameObject is
                // active.
                if (battlePreGameObject.activeSelf)
                {
                    StartCoroutine(GhostSkillMove());
                }

                break;
            case 1009:
                // Skill 1009 hides the base shield while the replacement is active; HeroTime shows
                // it again when the time runs out.
                initialShieldObj.SetActive(false);
                GameObject circle =
                    CreatNewSkillShield(dataManager.battleskilllistsDictionary["1009"].vfx);
                circle.transform.localScale = new Vector3(dataManager.battleskilllistsDictionary["1009"].width,
                    dataManager.battleskilllistsDictionary["1009"].width,
                    dataManager.battleskilllistsDictionary["1009"].width);
                HeroTime(circle.transform, ShipSkillType.replaceTag, item);
                break;
            case 1012:
                // The mark count is the skill row's number plus markPoint, truncated to an
                // integer.
                CreatMarkPoint((int) (dataManager.battleskilllistsDictionary["1012"].number +
                                      dataManager.battleskilllistsDictionary["1012"].markPoint),
                    dataManager.battleskilllistsDictionary["1012"].vfx);
                HeroTime(creatPoint.transform, ShipSkillType.nothingToDoTag, item);
                break;
            case 1016://一次性护盾
                GameObject disposableSheild = CreatNewSkillShield(dataManager.battleskilllistsDictionary["1016"].vfx);
                initialShieldObj.SetActive(false);
                // The x scale counts the width bonus twice. For oriWidth 1 and width 1.5, x = 1 +
                // 2 * 0.5 = 2, while y and z are 1.5.
                disposableSheild.transform.localScale = new Vector3(
                    dataManager.battleskilllistsDictionary["1016"].oriWidth +
                    2 * (dataManager.battleskilllistsDictionary["1016"].width -
                         dataManager.battleskilllistsDictionary["1016"].oriWidth),
                    dataManager.battleskilllistsDictionary["1016"].width,
                    dataManager.battleskilllistsDictionary["1016"].width);
                HeroTime(disposableSheild.transform, ShipSkillType.replaceTag, item);
                break;
        }
    }

    /// <summary>
    /// Destroys a skill object and turns shield-energy collection back on.
    /// </summary>
    void RestSkillObj(GameObject extraObj)
    {
        Destroy(extraObj.gameObject);

        _canCollect = true;
    }

    /// <summary>
    /// Handle to the running ExistTime so StartBattle, GameOver and the fail paths can stop it.
    /// </summary>
    private Coroutine existCoroutine;

    private IEnumerator ExistTime()
    {
        // Parsed from the current difficulty row. typeProperty entries are value,key,method
        // triples; codeProperty entries start with a size-area key followed by a selection key;
        // numberProperty entries are min,max,key.
        var typePropertys = new List<int>();
        List<int> typeValues = new List<int>();
        List<int> typeMethod = new List<int>();
        var codePropertyLIst = new List<string>();
        var codePropertys = new List<int>();
        var numberProperty = new List<string>();
        var numberProperts = new List<int>();

        // The wave tick is stored as nextArea, converted through its text form.
        waveTime = int.Parse(currentAsteriodidifficult.nextArea + "");

        // Empty entries, such as the one after a trailing ';', are skipped. Field 1 of each entry
        // is what ConstantManager.GetSuitableNumber chooses from, and the index it returns also
        // selects the matching typeMethod.
        var typePropertyList = currentAsteriodidifficult.typeProperty.Split(';').ToList();
        typePropertys.Clear();
        typeValues.Clear();
        typeMethod.Clear();
        foreach (var item in typePropertyList)
        {
            if (!string.IsNullOrEmpty(item))
            {
                typePropertys.Add(int.Parse(item.Split(',')[1]));
                typeValues.Add(int.Parse(item.Split(',')[0]));
                typeMethod.Add(int.Parse(item.Split(',')[2]));
            }
        }

        // codePropertyLIst keeps every split entry, including empty ones, but codePropertys skips
        // empties. The index chosen from codePropertys is used on codePropertyLIst, so the two
        // line up only while any empty entry comes last.
        codePropertyLIst = currentAsteriodidifficult.codeProperty.Split(';').ToList();
        foreach (var item in codePropertyLIst)
        {
            if (!string.IsNullOrEmpty(item))
            {
                codePropertys.Add(int.Parse(item.Split(',')[1]));
            }
        }

        numberProperty = currentAsteriodidifficult.numberProperty.Split(';').ToList();
        numberProperts.Clear();
        foreach (var item in numberProperty)
        {
            if (!string.IsNullOrEmpty(item))
            {
                numberProperts.Add(int.Parse(item.Split(',')[2]));
            }
        }

        // The same index lines up between numberProperts and the raw numberProperty list only
        // under the same rule: any empty entries must come last.
        waveIndex = ConstantManager.GetSuitableNumber(numberProperts.ToArray());

        // For an entry "3,6,x" the wave has 3, 4 or 5 asteroids, because the integer Random.Range
        // excludes the upper bound.
        SpawanIndex = Random.Range(int.Parse(numberProperty[waveIndex].Split(',')[0]),
            int.Parse(numberProperty[waveIndex].Split(',')[1]));

        while (continueTag)
        {
            // WaitForSecondsRealtime ignores timeScale, so at normal speed a tick is 0.1 s. Any
            // other scale, such as the guide's 0.001, slows the clock to one tick per real second.
            if (UnityEngine.Time.timeScale == 1)
            {
                waitMills = 0.1f;
            }
            else
            {
                waitMills = 1;
            }

            // Every tenth tick, including tick 0, pushes the Wall toward the HP boundary by the
            // base wall percentage.
            if (existTime % 10 == 0)
            {
                SetAsterioidWallMoveByType(0);
            }

            // The box check also runs on tick 0.
            if (existTime % ConstantManager.Boxgeneratetime == 0)
            {
                // The roll is an integer from 0 to 99. With a start chance of 20 and an increase
                // of 10, a run of misses checks against 20, 30, 40 and so on. After a hit the
                // chance is 0, which still succeeds when the roll is 0.
                var ProbabilityInt = Random.Range(0, 100);
                if (oriFirstKitProbability >= ProbabilityInt)
                {
                    Debug.LogError("当前的existTime是 ：" + existTime + "  oriFirstKitProbability:   " +
                                   oriFirstKitProbability);
                    oriFirstKitProbability = 0f;
                    var Probability = Random.Range(0, 100);
                    var boxType = 0;
                    // For example, with thresholds big 10 and middle 40, a roll of 5 gives type 3,
                    // 25 gives type 2 and 70 gives type 1.
                    if (Probability < bigFirstKitProbability)
                    {
                        boxType = 3;
                    }
                    else if (Probability < middleFirstKitProbability)
                    {
                        boxType = 2;
                    }
                    else
                    {
                        boxType = 1;
                    }

                    GenerateFirstAndKit(boxType);
                }
                else
                {
                    oriFirstKitProbability += firstkitIncreaseProbability;
                }
            }

            // Remaining ticks are shown as seconds with one decimal place: 123 ticks show "12.3"
            // and 5 ticks show "0.5".
            var currentLaveTime = (battleEndTime * 10) - existTime;
            timeTotal.GetComponent<TextMeshProUGUI>().text = currentLaveTime / 10 + "." +
                                                             currentLaveTime.ToString()
                                                                 .Substring(currentLaveTime.ToString().Length - 1);

            // While ticks remain, each pass adds score and grows the timeline bar, then either
            // waits, spawns the wave or loads the next difficulty row.
            if (existTime < battleEndTime * 10)
            {
                // Score per tick is (StarArriveIndex + 1) * (1 + _moveRate) / 2. StarArriveIndex 2
                // with rate 1 adds 3, and with rate 0.8 adds 2.7.
                _currentScore.score += (PlayerData.GetInstance().StarArriveIndex + 1) * (1 + _moveRate) / 2f;
                // The bar's x scale reaches 1 when existTime equals battleEndTime * 10.
                timeLine.transform.DOScale(
                    new Vector3(existTime * timeUpdateValue, timeLine.transform.localScale.y,
                        timeLine.transform.localScale.z),
                    0.1f);
                // Before the wave tick the loop only waits and advances.
                if (existTime < waveTime)
                {
                    //根据比率来设置取等待时间；
                    yield return new WaitForSecondsRealtime(waitMills);

                    existTime += 1;
                }
                else
                {
                    // Exactly at the wave tick the wave spawns and the clock advances by one. On
                    // the next pass existTime is past waveTime, so the next row is loaded. For
                    // example, with nextArea 50 ticks 0–49 wait, tick 50 spawns, and tick 51 loads
                    // the next row.
                    if (existTime == waveTime)
                    {
                        //到达节点开始出流星,每一个节点生成的数量
                        for (int i = 0; i < SpawanIndex; i++)
                        {
                            // Chooses which typeMethod applies to this asteroid.
                            int index = ConstantManager.GetSuitableNumber(typePropertys.ToArray());

                            GameObject spawnGameObject = PoolManager.Pools["star"].prefabs["planet_belt_05"]
                                .gameObject;
                            spawnGameObject.name = "planet_belt_05";

                            // The sprite path is the star folder, the Wall's sprite name, "_100",
                            // then 1 or 2. For sprite "3" this gives ".../star/3_1001" or
                            // ".../star/3_1002".
                            string StarName = string.Format("{0}{1}", _wallStarName, "_100");
                            int starImageIndex = Random.Range(1, 3);
                            // x is an integer from -5 to 4, and z matches the Wall's current local
                            // z, so asteroids start at the Wall wherever it has been pushed.
                            var startPosition = new Vector3(Random.Range(-5, 5), spawnValues.y,
                                Wall.GetComponent<Transform>().localPosition.z);

                            Transform _asteroidTransform = PoolManager.Pools["star"].Spawn(spawnGameObject,
                                startPosition,
                                Quaternion.identity);

                            var asteriodObj = _asteroidTransform.gameObject;

                            asteriodObj.transform.Find("ball").GetComponent<SpriteRenderer>().sprite =
                                Resources.Load<Sprite>(string.Format("{0}{1}{2}", "Package/UIImage/star/", StarName,
                                    starImageIndex));


                            //随机出数值
                            var value = codePropertyLIst[
                                ConstantManager.GetSuitableNumber(codePropertys.ToArray())];
                            // The first field of the chosen code entry keys the size-area table.
                            // Its speed and size ranges come from the first ';' segment as
                            // "min,max" with the max excluded: "30,50" gives a speed of 3.0 to 4.9
                            // after dividing by 10.
                            var asterioidsizearea =
                                dataManager.asterioidsizeareas[value.Split(',')[0]];
                            var speedRange = asterioidsizearea.speed.Split(';')[0];
                            float speed = Random.Range(int.Parse(speedRange.Split(',')[0]),
                                int.Parse(speedRange.Split(',')[1]));
                            var sizeStr = asterioidsizearea.size.Split(';')[0];
                            float size = Random.Range(int.Parse(sizeStr.Split(',')[0]),
                                int.Parse(sizeStr.Split(',')[1]));

                            asteriodObj.transform.localScale = new Vector3(size / ConstantManager.StarSizeBase,
                                size / ConstantManager.StarSizeBase, size / ConstantManager.StarSizeBase);
                            // Parenting under canvas lets the end-of-round loops find every live
                            // asteroid.
                            asteriodObj.transform.parent = canvas.transform;
                            asteriodObj.transform.GetComponent<Done_Mover>().randomSpeed = speed / 10f;
                            asteriodObj.transform.GetComponent<Done_Mover>().GenerateAsteroid();
                            // The name is set after GenerateAsteroid, so it is the last value
                            // given to the spawned object.
                            asteriodObj.name = "planet_belt";
                            asteriodObj.transform.GetComponent<Done_DestroyByContact>().ChangeExplosionType();


                            // Method 0 turns off every contact behaviour flag after
                            // ChangeExplosionType has run.
                            if (typeMethod[index] == 0)
                            {
                                asteriodObj.transform.GetComponent<Done_DestroyByContact>().explosionTag = false;
                                asteriodObj.transform.GetComponent<Done_DestroyByContact>().rescourceExpandTag = false;
                                asteriodObj.transform.GetComponent<Done_DestroyByContact>().rescourceTag = false;
                                asteriodObj.transform.GetComponent<Done_DestroyByContact>().selfBoomTag = false;
                                asteriodObj.transform.GetComponent<Done_DestroyByContact>().extraDamageTag = false;
                                asteriodObj.transform.GetComponent<Done_DestroyByContact>().collisionTag = false;
                            }
                        }

                        yield return new WaitForSecondsRealtime(waitMills);

                        ++existTime;
                    }
                    else
                    {
                        // The next row is looked up by ID + 1. A missing row leaves the field null
                        // and the next access throws, so rows must continue until the battle ends.
                        // The lists are parsed the same way as at the start.
                        dataManager.asteriodidifficults.TryGetValue(currentAsteriodidifficult.ID + 1 + "",
                            out currentAsteriodidifficult);

                        waveTime = int.Parse(currentAsteriodidifficult.nextArea + "");

                        typePropertyList = currentAsteriodidifficult.typeProperty.Split(';').ToList();
                        typePropertys.Clear();
                        typeValues.Clear();
                        typeMethod.Clear();
                        foreach (var item in typePropertyList)
                        {
                            if (!string.IsNullOrEmpty(item))
                            {
                                typeValues.Add(int.Parse(item.Split(',')[0]));
                                typePropertys.Add(int.Parse(item.Split(',')[1]));
                                typeMethod.Add(int.Parse(item.Split(',')[2]));
                            }
                        }

                        codePropertyLIst = currentAsteriodidifficult.codeProperty.Split(';').ToList();
                        codePropertys.Clear();
                        foreach (var item in codePropertyLIst)
                        {
                            if (!string.IsNullOrEmpty(item))
                            {
                                codePropertys.Add(int.Parse(item.Split(',')[1]));
                            }
                        }

                        numberProperty = currentAsteriodidifficult.numberProperty.Split(';').ToList();
                        numberProperts.Clear();
                        foreach (var item in numberProperty)
                        {
                            if (!string.IsNullOrEmpty(item))
                            {
                                numberProperts.Add(int.Parse(item.Split(',')[2]));
                            }
                        }

                        waveIndex = ConstantManager.GetSuitableNumber(numberProperts.ToArray());

                        SpawanIndex = Random.Range(int.Parse(numberProperty[waveIndex].Split(',')[0]),
                            int.Parse(numberProperty[waveIndex].Split(',')[1]));
                        // No wait happens here when the new row's tick has already been reached.
                        // If it equals existTime, the next pass spawns that wave at once.
                        if (existTime < waveTime)
                        {
                            yield return new WaitForSecondsRealtime(waitMills);
                            existTime += 1;
                        }
                    }
                }

                // Shows whole seconds left: for battleEndTime 60 and existTime 125 this is 60 - 12
                // = 48.
                existTimeText.text = battleEndTime - Math.Floor(existTime / 10f) + "";
                _timeLineSlider.value = battleEndTime * 10 - existTime;
            }
            else
            {
                // Reaching the last tick counts as a win.
                continueTag = false;

                GameOver(true);
                break;
            }
        }
    }

    /// <summary>
    /// 生成补给箱
    /// </summary>
    private void GenerateFirstAndKit(int boxType)
    {
        // The box takes the pooled FirstAidKit object and adds an energy1, energy2 or energy3
        // prefab, chosen by boxType, as a child at its origin. It spawns at an integer x from -10
        // to 9 and z 18 or 19, and moves at speed 3.
        GameObject temp = PoolManager.Pools["star"].prefabs["FirstAidKit"].gameObject;

        var startPostion = new Vector3(Random.Range(-10, 10), spawnValues.y, Random.Range(18, 20));

        Transform _asteroidTransform = PoolManager.Pools["star"].Spawn(temp, startPostion, Quaternion.identity);
        var asteriodObj = _asteroidTransform.gameObject;
        asteriodObj.transform.parent = canvas.transform;
        asteriodObj.transform.GetComponent<Done_Mover>().randomSpeed = 3;
        asteriodObj.GetComponent<Done_skill_ball_destory>().oriPosition = startPostion;
        asteriodObj.GetComponent<Done_skill_ball_destory>().boxType = boxType;
        asteriodObj.transform.GetComponent<Done_Mover>().GenerateAsteroid();

        // worldPositionStays is true, so the local position and scale are set right after to
        // centre the energy model.
        var firstaidkit = Instantiate(Resources.Load("Prefabs/energy" + boxType) as GameObject, asteriodObj.transform, true);
        firstaidkit.transform.localPosition = new Vector3(0f, 0f, 0f);
        firstaidkit.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    /// <summary>
    /// Ends the round once. False goes to the fail animation. True stops the clock, destroys all
    /// pooled objects and waits for the blinking button before SuccessEnd runs. Either way the
    /// skill icons are cleared.
    /// </summary>
    public void GameOver(bool result = true)
    {
        if (!gameOver)
        {
            gameOver = true;
            on = false;

            // Dragging is turned off only while the ship still exists and is active.
            if (_player != null && _player.gameObject.activeSelf)
            {
                _player.GetComponent<Lean.Touch.LeanDragTranslate>().enabled = false;
            }

            // Finishing the first guided battle saves ISSAVE and clears all first-guide flags.
            if (PlayerData.GetInstance().IsFirstGuide)
            {
                ES3.Save(ConstantManager.ISSAVE, 1);
                PlayerData.GetInstance().SetAllFirstGuideInfo(false);
            }

            // Loops run backwards so that removing a child does not shift the ones still to visit.
            if (transform.Find("InitObj") != null)
            {
                for (int i = transform.Find("InitObj").childCount - 1; i >= 0; i--)
                {
                    GameObject starInPort = transform.Find("InitObj").transform.GetChild(i).gameObject;
                    if (PoolManager.Pools["star"].IsSpawned(starInPort.transform))
                    {
                        PoolManager.Pools["star"].Despawn(starInPort.transform);
                    }
                }
            }

            if (!result) //游戏失败
            {
                GameFailMethod();
            }
            else //游戏成功
            {
                _getusserObj.GetComponent<GetObjUse>().soundManager.PlaySound("Laser sound");
                // On a win reached from ExistTime, this stops that same coroutine from inside its
                // own call.
                StopCoroutine(existCoroutine);
                existCoroutine = null;

                // Objects with a contact script explode through ExplosionSelf; other pooled
                // objects are despawned directly.
                for (var a = canvas.transform.childCount - 1; a >= 0; a--)
                {
                    GameObject temp = canvas.transform.GetChild(a).gameObject;
                    if (PoolManager.Pools["star"].IsSpawned(temp.transform))
                    {
                        if (temp.GetComponent<Done_DestroyByContact>() != null)
                        {
                            temp.GetComponent<Done_DestroyByContact>().ExplosionSelf();
                        }
                        else
                        {
                            PoolManager.Pools["star"].Despawn(temp.transform);
                        }
                    }
                }


                //循环动画
                var imageSprite = true;
                var battleOjb = _getusserObj.GetComponent<GetObjUse>().battleObj.transform.Find("Battle").gameObject;
                battleOjb.transform.Find("Button").gameObject.SetActive(true);
                 battleOjb.transform.Find("TimeMask").gameObject.SetActive(true);
                // A DOScale to scale 1 over 0.3 s, looped forever, acts as a blink timer. Each
                // step swaps the button between ButtonSwitch1 and ButtonSwitch0, and the click
                // handler kills it.
                var battleTween = battleOjb.transform.DOScale(new Vector3(1f, 1f, 1f), 0.3f).OnStepComplete(() =>
                {
                    if (imageSprite)
                    {
                        imageSprite = false;
                        battleOjb.transform.Find("Button").GetComponent<Image>().sprite =
                            Resources.Load<Sprite>("Package/UIImage/ButtonSwitch1");
                    }
                    else
                    {
                        imageSprite = true;
                        battleOjb.transform.Find("Button").GetComponent<Image>().sprite =
                            Resources.Load<Sprite>("Package/UIImage/ButtonSwitch0");
                    }
                }).SetLoops(-1);

               
                // Listeners are cleared first so repeated wins do not stack handlers on the same
                // button.
                battleOjb.transform.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
                battleOjb.transform.Find("Button").GetComponent<Button>().onClick.AddListener(() =>
                {
                    //循环动画
                    battleTween.Kill();
                    battleOjb.transform.Find("TimeMask").gameObject.SetActive(false);
                    battleOjb.transform.Find("Button").gameObject.SetActive(false);
                    
                    DestoryExtraSkillObj();
                    wallCanMove = false;
                    SuccessEnd();
                    
                });
            }

            //消除所有技能图标
            ConstantManager.ClearTransformChild(_getusserObj.GetComponent<GetObjUse>().battleObj.transform
                .Find("Battle").Find("SkillList"));
        }
    }

    /// <summary>
    /// 失败动画
    /// </summary>
    private void GameFailMethod()
    {
        _getusserObj.GetComponent<GetObjUse>().soundManager.PlaySound("failure");

        // The clock may already be stopped, so it is stopped only when the handle is set.
        if (existCoroutine != null)
        {
            StopCoroutine(existCoroutine);

            existCoroutine = null;
        }

        DestoryExtraSkillObj();
        wallCanMove = false;
        for (var a = canvas.transform.childCount - 1; a >= 0; a--)
        {
            GameObject temp = canvas.transform.GetChild(a).gameObject;
            if (PoolManager.Pools["star"].IsSpawned(temp.transform))
            {
                if (temp.GetComponent<Done_DestroyByContact>() != null)
                {
                    temp.GetComponent<Done_DestroyByContact>().ExplosionSelf();
                }
                else
                {
                    PoolManager.Pools["star"].Despawn(temp.transform);
                }
            }
        }


        transform.Find("ShipHpBoundary").Find("arc2").gameObject.SetActive(true);

        // Tweening the scale to its own value changes nothing visible and serves as a 0.3 s timer
        // looped 8 times. Each step adds a small explosion at a random offset within ±5 on x and
        // ±0.5 on y.
        DOTween.To(() => LeftHpObj.transform.localScale, (a) => LeftHpObj.transform.localScale = a,
            new Vector3(LeftHpObj.transform.localScale.x, LeftHpObj.transform.localScale.y,
                LeftHpObj.transform.localScale.z),
            0.3f).SetLoops(8).OnStepComplete(() =>
        {
            GameObject hit_effect =
                Instantiate(Resources.Load("Prefabs/defense1_explosion_small") as GameObject,
                    LeftHpObj.transform.localPosition,
                    LeftHpObj.transform.Find("Image").localRotation,
                    LeftHpObj.transform.Find("explosions"));
            hit_effect.transform.localPosition = new Vector3(Random.Range(-5f, 5f), Random.Range(-0.5f, 0.5f), 0f);
            hit_effect.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }).OnComplete(() =>
        {
            ConstantManager.ClearTransform(_player);
            transform.Find("ShipHpBoundary").Find("arc2").gameObject.SetActive(false);
            GameObject hitEffectPrefab = Resources.Load("Prefabs/defense1_explosion_big") as GameObject;

            transform.Find("ShipHpBoundary").Find("arc2").gameObject.SetActive(false);

            GameObject hit_effect = Instantiate(hitEffectPrefab,
                LeftHpObj.transform.localPosition,
                LeftHpObj.transform.Find("Image").localRotation,
                LeftHpObj.transform.Find("explosions"));
            hit_effect.transform.localPosition = new Vector3(0, 0, 0);
            hit_effect.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);


            // Another no-change tween gives a 0.3 s delay before the screen flash.
            Wall.transform.DOScale(Wall.transform.localScale, 0.3f).OnComplete(() =>
            {
                transform.Find("screen_light").gameObject.SetActive(true);
            });


            // After 0.75 s the settlement panel opens with all its children hidden, and only the
            // fail child is shown.
            LeftHpObj.transform.DOScale(LeftHpObj.transform.localScale, 0.75f).OnComplete(() =>
            {
                //显示战斗结算
                BattleJieSuan.SetActive(true);
                Time.timeScale = 1;
                canChangeSpeed = 1f;
                for (int a = 0; a < BattleJieSuan.transform.childCount; a++)
                {
                    BattleJieSuan.transform.GetChild(a).gameObject.SetActive(false);
                }

                LeftHpObj.gameObject.SetActive(false);

                transform.Find("screen_light").gameObject.SetActive(false);
                Transform fail = BattleJieSuan.transform.Find("fail");
                fail.gameObject.SetActive(true);
                Transform middle = fail.transform.Find("CharacterBox").Find("middle");


                // The revive image is reset to full size with sprite 5 before the countdown
                // starts.
                middle.Find("Image").localScale = new Vector3(1, 1, 1);

                middle.Find("Image").GetComponent<Image>().sprite =
                    Resources.Load<Sprite>("Package/RoomImage/" + 5);
                var picture = 5;
                // With a revive allowed, five one-second shrink loops count the sprite down 5, 4,
                // 3, 2, 1, 0, and when they finish the restart screen replaces the fail screen.
                if (_rebornTag)
                {
                    var tween = DOTween.To(() => middle.Find("Image").localScale,
                        (a) => middle.Find("Image").localScale = a,
                        new Vector3(0, 0, 0), 1
                    ).SetLoops(5).OnStepComplete(() =>
                    {
                        middle.Find("Image").GetComponent<Image>().sprite =
                            Resources.Load<Sprite>("Package/RoomImage/" + --picture);
                    }).OnComplete(() =>
                    {
                        Transform reStart = BattleJieSuan.transform.Find("reStart");
                        reStart.gameObject.SetActive(true);
                        fail.gameObject.SetActive(false);
                        // The label is CharacterIndex + 1, a dash, and StarArriveIndex minus 8 ×
                        // CharacterIndex; CharacterIndex 1 and StarArriveIndex 11 give "2-3".
                        reStart.Find("shoudai").Find("text").GetComponent<TextMeshProUGUI>().text =
                            PlayerData.GetInstance().CharacterIndex + 1 + "-" +
                            (PlayerData.GetInstance().StarArriveIndex -  8 * PlayerData.GetInstance().CharacterIndex);

                        // The score is saved before the counter animates from the last wave's
                        // score to the current one.
                        _getusserObj.GetComponent<GetObjUse>().SaveBattleScore(_currentScore);
                        JumpingNumberTextMethod(reStart.Find("title").Find("JumpText"));
                        if (PlayerData.GetInstance().BattleScoreRankList != null)
                        {
                            // newRecord is shown when the current score is at least the rank
                            // list's last entry.
                            if (PlayerData.GetInstance().BattleScoreRankList[
                                PlayerData.GetInstance().BattleScoreRankList.Count - 1] <= _currentScore.score)
                            {
                                reStart.Find("title").Find("newRecord").gameObject.SetActive(true);
                            }
                            else
                            {
                                reStart.Find("title").Find("newRecord").gameObject.SetActive(false);
                            }
                        }
                        

                        Transform characterBox = reStart.Find("CharacterBox");
                        characterBox.gameObject.SetActive(false);
                        var content = reStart.Find("CharacterBox").Find("middle").Find("Scroll View")
                            .Find("Viewport").Find("Content");
                        ConstantManager.ClearTransformChild(content);
                        Object rankListItemPrefab = Resources.Load("Prefabs/RankListItem");
                        List<int> rankList = PlayerData.GetInstance().BattleScoreRankList;
                        // Sort then Reverse orders the list from highest to lowest, and rank icons
                        // are loaded as 1, 2, 3 and so on to match.
                        rankList.Sort();
                        rankList.Reverse();
                        for (int i = 0; i < rankList.Count; i++)
                        {
                           GameObject RankListItem = (GameObject) Instantiate(rankListItemPrefab, content);
                            RankListItem.transform.Find("number").GetComponent<Image>()
                                .sprite = Resources.Load<Sprite>("Package/RoomImage/" + (i + 1));
                            RankListItem.transform.Find("text").GetComponent<TextMeshProUGUI>().text =
                                rankList[i] + "";
                        }
                        characterBox.gameObject.SetActive(true);

                        // Clearing SingleGameScore makes the next RestGameInfo create a fresh
                        // score entry.
                        PlayerData.GetInstance().SingleGameScore = null;

                        reStart.Find("restaartButton").GetComponent<Button>().onClick.RemoveAllListeners();
                        reStart.Find("restaartButton").GetComponent<Button>().onClick.AddListener(() =>
                        {
                            _getusserObj.GetComponent<GetObjUse>().GoToStartObj();
                        });
                    });
//复活按钮
                    middle.Find("guanggaoButton").GetComponent<Button>().onClick.RemoveAllListeners();

                    // The revive button is enabled again on each failure. A click kills the
                    // countdown without completing it, so its OnComplete and the restart screen
                    // never run, and then disables itself against double clicks.
                    middle.Find("guanggaoButton").GetComponent<Button>().enabled = true;
                    middle.Find("guanggaoButton").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        tween.Kill(false);
                        middle.Find("guanggaoButton").GetComponent<Button>().enabled = false;
                     
                        MiSdkManager.Instance.SetMessage();
                    }
                    );
                }
                else
                {
                    // A resumed battle gets no revive countdown and goes straight to the restart
                    // screen, built the same way as in the countdown's completion handler.
                    Transform reStart = BattleJieSuan.transform.Find("reStart");
                    reStart.gameObject.SetActive(true);
                    fail.gameObject.SetActive(false);
                    reStart.Find("shoudai").Find("text").GetComponent<TextMeshProUGUI>().text =
                        PlayerData.GetInstance().CharacterIndex + 1 + "-" +
                        (PlayerData.GetInstance().StarArriveIndex - 8 * PlayerData.GetInstance().CharacterIndex);
                    _getusserObj.GetComponent<GetObjUse>().SaveBattleScore(_currentScore);

                    JumpingNumberTextMethod(reStart.Find("title").Find("JumpText"));

                    if (PlayerData.GetInstance().BattleScoreRankList != null)
                    {
                        if (PlayerData.GetInstance().BattleScoreRankList[
                            PlayerData.GetInstance().BattleScoreRankList.Count - 1] <= _currentScore.score)
                        {
                            reStart.Find("title").Find("newRecord").gameObject.SetActive(true);
                        }
                        else
                        {
                            reStart.Find("title").Find("newRecord").gameObject.SetActive(false);
                        }
                    }

                    Transform characterBox = reStart.Find("CharacterBox");
                    characterBox.gameObject.SetActive(false);
                    var content = reStart.Find("CharacterBox").Find("middle").Find("Scroll View").Find("Viewport")
                        .Find("Content");
                    ConstantManager.ClearTransformChild(content);
                    Object rankListItemPrefab = Resources.Load("Prefabs/RankListItem");
                    List<int> rankList = PlayerData.GetInstance().BattleScoreRankList;
                    rankList.Sort();
                    rankList.Reverse();
                    for (int i = 0; i < rankList.Count; i++)
                    {
                        GameObject RankListItem = (GameObject) Instantiate(rankListItemPrefab, content);
                        RankListItem.transform.Find("number").GetComponent<Image>()
                            .sprite = Resources.Load<Sprite>("Package/RoomImage/" + (i + 1));
                        RankListItem.transform.Find("text").GetComponent<TextMeshProUGUI>().text =
                            rankList[i] +"";
                    }

                    characterBox.gameObject.SetActive(true);


                    PlayerData.GetInstance().SingleGameScore = null;
                    reStart.Find("restaartButton").GetComponent<Button>().onClick.RemoveAllListeners();
                    reStart.Find("restaartButton").GetComponent<Button>().onClick.AddListener(() =>
                    {
                       _getusserObj.GetComponent<GetObjUse>().GoToStartObj();
                    });
                }
            });
        });
    }

    /// <summary>
    /// Win animation started from the blinking button: small explosions on the Wall, a big one, a
    /// flash, then the success panel. Its next button advances the stage and starts the next battle
    /// setup through StartbattlePre.
    /// </summary>
    private void SuccessEnd()
    {
        //成功动画
        Transform success = BattleJieSuan.transform.Find("success");

        // Explosions come from the star pool's prefabs "meteorolite1_explosion_small" and, later,
        // "meteorolite1_explosion_big".
        var wallNameStart = "meteorolite";
        var wallNameEnd = "_explosion_small";
        Transform explosion =
            PoolManager.Pools["star"].prefabs[string.Format("{0}{1}{2}", wallNameStart, "1", wallNameEnd)];

        SetSuccessAni(true);
        timeTotal.GetComponent<TextMeshProUGUI>().text = "???";
        // A no-change scale tween serves as a 0.3 s timer looped 8 times. Each step spawns a small
        // explosion within ±1.5 of the Wall's explosions parent at scale 0.1 and despawns it after
        // one second.
        DOTween.To(() => Wall.transform.localScale, (a) => Wall.transform.localScale = a,
            new Vector3(Wall.transform.localScale.x, Wall.transform.localScale.y, Wall.transform.localScale.z),
            0.3f).SetLoops(8).OnStepComplete(() =>
        {
            Transform LeftWall_explosion = PoolManager.Pools["star"].Spawn(explosion, Wall.transform.localPosition,
                Wall.transform.Find("star").localRotation,
                Wall.transform.Find("explosions"));
            LeftWall_explosion.transform.localPosition =
                new Vector3(Random.Range(-1.5f, 1.5f), Random.Range(-1.5f, 1.5f), Random.Range(-1.5f, 1.5f));
            LeftWall_explosion.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            PoolManager.Pools["star"].Despawn(LeftWall_explosion, 1f);
        }).OnComplete(() =>
        {
            // The prefab name switches to the big explosion for the final burst; its random
            // position is then replaced with the centre.
            wallNameEnd = "_explosion_big";


            explosion =
                PoolManager.Pools["star"].prefabs[string.Format("{0}{1}{2}", wallNameStart, "1", wallNameEnd)];
            Transform LeftWall_explosion = PoolManager.Pools["star"].Spawn(explosion, Wall.transform.localPosition,
                Wall.transform.Find("star").localRotation,
                Wall.transform.Find("explosions"));
            LeftWall_explosion.transform.localPosition =
                new Vector3(Random.Range(-1.5f, 1.5f), Random.Range(-1.5f, 1.5f), Random.Range(-1.5f, 1.5f));
            LeftWall_explosion.transform.localPosition = new Vector3(0f, 0f, 0f);
            LeftWall_explosion.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
            PoolManager.Pools["star"].Despawn(LeftWall_explosion, 1f);

            // The star and ring are hidden during the flash and shown again when the panel opens.
            Wall.transform.Find("star").gameObject.SetActive(false);
            Wall.transform.Find("ring").gameObject.SetActive(false);


            Wall.transform.DOScale(Wall.transform.localScale, 0.3f).OnComplete(() =>
            {
                transform.Find("screen_light").gameObject.SetActive(true);
            });


            Wall.transform.DOScale(Wall.transform.localScale, 0.75f).OnComplete(() =>
            {
                BattleJieSuan.SetActive(true);

                Wall.transform.Find("star").gameObject.SetActive(true);
                Wall.transform.Find("ring").gameObject.SetActive(true);

                transform.Find("screen_light").gameObject.SetActive(false);

                Time.timeScale = 1;
                canChangeSpeed = 1f;
                for (int a = 0; a < BattleJieSuan.transform.childCount; a++)
                {
                    BattleJieSuan.transform.GetChild(a).gameObject.SetActive(false);
                }

                SetSuccessAni(false);

                LeftHpObj.gameObject.SetActive(false);

                //显示战斗结算
                BattleJieSuan.SetActive(true);
                Time.timeScale = 1;
                canChangeSpeed = 1f;
                for (int a = 0; a < BattleJieSuan.transform.childCount; a++)
                {
                    BattleJieSuan.transform.GetChild(a).gameObject.SetActive(false);
                }

                LeftHpObj.gameObject.SetActive(false);

                _getusserObj.GetComponent<GetObjUse>().soundManager.PlaySound("victory");

                success.gameObject.SetActive(true);

                // JumpingNumberTextMethod further down sets SingleGameScore back to _currentScore,
                // so the running score carries into the next stage even though the saved
                // CURRENTSCORE key is deleted.
                PlayerData.GetInstance().SingleGameScore = null;
                ES3.DeleteKey(ConstantManager.CURRENTSCORE);
                ConstantManager.ClearTransform(_player);
                canChangeSpeed = 1f;
                isGameDOne = true;
                continueTag = false;
                _shieldHitSize = 0;
                JumpingNumberTextMethod(success.Find("shoudai").Find("JumpText"));

                var nextWave = success.Find("NextButton").GetComponent<Button>();
                nextWave.gameObject.SetActive(true);
                nextWave.onClick.RemoveAllListeners();
                nextWave.onClick.AddListener(() =>
                {
                    // Stage indexes 0, 8, 16 and so on raise the character index (up to 9) and
                    // save it only when it is higher than the stored value. StarArriveIndex then
                    // grows by one up to 72. Other stages only increase StarArriveIndex.
                    if (PlayerData.GetInstance().StarArriveIndex % 8 == 0)
                    {
                        if (_characterIndex < 9)
                        {
                            _characterIndex++;
                            if (_characterIndex >= PlayerData.GetInstance().CharacterIndex)
                            {
                                PlayerData.GetInstance().CharacterIndex = _characterIndex;
                                if (ES3.KeyExists(ConstantManager.CharacterIndex))
                                {
                                    if (PlayerData.GetInstance().CharacterIndex >
                                        ES3.Load<int>(ConstantManager.CharacterIndex))
                                    {
                                        ES3.Save<int>(ConstantManager.CharacterIndex,
                                            PlayerData.GetInstance().CharacterIndex);
                                    }
                                }
                                else
                                {
                                    ES3.Save<int>(ConstantManager.CharacterIndex,
                                        PlayerData.GetInstance().CharacterIndex);
                                }
                            }

                            if (PlayerData.GetInstance().StarArriveIndex < 72)
                            {
                                PlayerData.GetInstance().StarArriveIndex++;
                            }
                        }
                    }
                    else if (PlayerData.GetInstance().StarArriveIndex < 72)
                    {
                        PlayerData.GetInstance().StarArriveIndex++;
                    }


                    // The next battle setup is started with the possibly raised character index
                    // and 0.
                    _getusserObj.GetComponent<GetObjUse>().StartbattlePre(_characterIndex,0);
                    BattleJieSuan.SetActive(false);
                    nextWave.gameObject.SetActive(false);
                });
            });
        });
        DestoryExtraSkillObj();
    }

    /// <summary>
    /// True shows the circles and one-shot lines, places the tray 8 units in front of the Wall on
    /// z, and aims all four lines at it. False hides every line, circle and the tray.
    /// </summary>
    private void SetSuccessAni(bool endTag)
    {
        GameObject leftCircle = LeftHpObj.transform.Find("left_circle").gameObject;
        GameObject rightCircle = LeftHpObj.transform.Find("right_circle").gameObject;
        GameObject tray = transform.Find("tray").gameObject;
        GameObject leftLine_Loop = LeftHpObj.transform.Find("left_line_loop").gameObject;
        GameObject leftLine_once = LeftHpObj.transform.Find("left_line_once").gameObject;

        GameObject rightLine_Loop = LeftHpObj.transform.Find("right_line_Loop").gameObject;
        GameObject rightLine_once = LeftHpObj.transform.Find("right_line_once").gameObject;
        if (endTag)
        {
            leftCircle.gameObject.SetActive(true);
            rightCircle.gameObject.SetActive(true);
            leftLine_once.gameObject.SetActive(true);
            rightLine_once.gameObject.SetActive(true);
            tray.transform.localPosition = new Vector3(Wall.transform.localPosition.x, Wall.transform.localPosition.y,
                Wall.transform.localPosition.z - 8);
            SetLineRoate(leftLine_once, tray);
            SetLineRoate(rightLine_once, tray);
            SetLineRoate(leftLine_Loop, tray);
            SetLineRoate(rightLine_Loop, tray);
        }
        else
        {
            leftCircle.gameObject.SetActive(false);
            rightCircle.gameObject.SetActive(false);
            leftLine_once.gameObject.SetActive(false);
            rightLine_once.gameObject.SetActive(false);
            leftLine_Loop.gameObject.SetActive(false);
            rightLine_Loop.gameObject.SetActive(false);
            tray.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// LookRotation sets local z to world up and local y toward the line's side away from the tray.
    /// Turning 180° about both x and y is a 180° roll about z, so local y ends up pointing from the
    /// line toward the tray.
    /// </summary>
    private void SetLineRoate(GameObject line, GameObject tray)
    {
        line.transform.rotation = Quaternion.LookRotation(Vector3.up, line.transform.position - tray.transform.position);
        line.transform.Rotate(180, 180, 0f,Space.Self);
    }

    /// <summary>
    /// Shows only as many digit slots as the score has digits: a score of 1234 has 4 digits, so
    /// slots from index 3 onward are shown. The counter then animates from the last wave's score,
    /// and afterwards both fields refer to the same object.
    /// </summary>
    private void JumpingNumberTextMethod(Transform jumpText)
    {
        PlayerData.GetInstance().SingleGameScore = _currentScore;
        SetJumpingNuberTextShow(jumpText.Find("ImageList"), 7 - ((int) _currentScore.score).ToString().Length);
        jumpText.GetComponent<JumpingNumberTextComponent>().Change((int) _lastWaveScore.score, (int) _currentScore.score);
        _lastWaveScore = _currentScore;
    }


    /// <summary>
    /// Hides every child, then shows children from index onward. The index must not be negative, so
    /// scores need fewer than eight digits.
    /// </summary>
    private void SetJumpingNuberTextShow(Transform numberList, int index)
    {
        for (int i = 0; i < numberList.childCount; i++)
        {
            numberList.GetChild(i).gameObject.SetActive(false);
        }

        for (int i = index; i < numberList.childCount; i++)
        {
            numberList.GetChild(i).gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// Replaces the ship with a new Done_Player at local z -10. It is tagged "Shield" during its
    /// 0.5 s move to the world origin and tagged "Player" when the move ends, then the card bonuses
    /// are applied.
    /// </summary>
    private void InitShipPlayer()
    {
        ConstantManager.ClearTransform(_player);
        GameObject shipObj = (GameObject) Resources.Load("Prefabs/Done_Player");
        var newPlane = Instantiate(shipObj, transform, true);
        newPlane.name = "Done_Player";
        newPlane.tag = "Shield";
        newPlane.GetComponent<Transform>().localPosition = new Vector3(0f, 0f, -10f);
        newPlane.GetComponent<Done_PlayerController>().canMove = true;
        _leftHitSize = ConstantManager.BATTLELEFTHITSIZ;

        _player = newPlane.transform;


        // Types 1001, 1002, 1003 and any unlisted type get the selected shield; 1003 also records
        // the starting HP, and 1004 gets no shield.
        switch (battleType)
        {
            case 1001:
            case 1002:
                SheildInit(SkillType);
                break;
            case 1003:
                startHp = PlayerData.GetInstance().GetShipHpValue();
                SheildInit(SkillType);
                break;
            case 1004:
                break;
            default:
                SheildInit(SkillType);
                break;
        }


        newPlane.transform.DOMove(new Vector3(0, 0, 0f), 0.5f).OnComplete(() => { newPlane.tag = "Player"; });
        GetAllGainEntityVale();
    }

    /// <summary>
    /// Restores every shield item and skill row to its ori values before applying card bonuses, so
    /// bonuses do not build up across battles. The four gain fields are percentages divided by 100.
    /// </summary>
    private void GetAllGainEntityVale()
    {
        _bigAeroliteGainDistance = 0;
        _airPlaneGainDistance = 0;
        _deviceGainDistance = 0;
        _rescourceTagGainDistance = 0;
        for (int i = 0; i < dataManager.ShielditemDictionary.Count; i++)
        {
            dataManager.ShielditemDictionary.ElementAt(i).Value.shieldSpeed =
                dataManager.ShielditemDictionary.ElementAt(i).Value.oriShieldSpeed;
            dataManager.ShielditemDictionary.ElementAt(i).Value.shieldwidth =
                dataManager.ShielditemDictionary.ElementAt(i).Value.oriShieldwidth;
            dataManager.ShielditemDictionary.ElementAt(i).Value.shieldNumber =
                dataManager.ShielditemDictionary.ElementAt(i).Value.oriShieldNumber;
        }

        for (int i = 0; i < dataManager.battleskilllistsDictionary.Count; i++)
        {
            dataManager.battleskilllistsDictionary.ElementAt(i).Value.number =
                dataManager.battleskilllistsDictionary.ElementAt(i).Value.oriNumber;
            dataManager.battleskilllistsDictionary.ElementAt(i).Value.speed =
                dataManager.battleskilllistsDictionary.ElementAt(i).Value.oriSpeed;
            dataManager.battleskilllistsDictionary.ElementAt(i).Value.width =
                dataManager.battleskilllistsDictionary.ElementAt(i).Value.oriWidth;
            dataManager.battleskilllistsDictionary.ElementAt(i).Value.time =
                dataManager.battleskilllistsDictionary.ElementAt(i).Value.oriTime;
            // allShieldSkillItems must have an entry for each skill row's id, since each one's
            // CurrentTime is reset here.
            PlayerData.GetInstance().allShieldSkillItems[(int) dataManager.battleskilllistsDictionary.ElementAt(i).Value.skillID].CurrentTime =
                (int) dataManager.battleskilllistsDictionary.ElementAt(i).Value.oriTime;
        }

        //根据角色获取的技能卡进行处理
        for (var i = 0; i < PlayerData.GetInstance().GetCurrentCardGainEntities().Count; i++)
        {
            CardGainEntity item = PlayerData.GetInstance().GetCurrentCardGainEntities()[i];
            switch (item.Type)
            {
                case CardTypeEnum.SheildType: //护盾卡类
                    // A shield card applies only when its target list contains the equipped shield
                    // id. Parameter 1 adds speed and 2 adds width, or number for 1003, and a card
                    // targeting 1001 also boosts 1002.
                    if (!item.TargetId.Contains(SkillType + ""))
                    {
                        continue;
                    }

                    if (item.Parameter == 1)
                    {
                        switch (item.TargetId[0])
                        {
                            case "1001":
                                dataManager.ShielditemDictionary[1001].shieldSpeed += float.Parse(item.Value);
                                dataManager.ShielditemDictionary[1002].shieldSpeed += float.Parse(item.Value);
                                continue;
                            case "1003":
                                dataManager.ShielditemDictionary[1003].shieldSpeed += float.Parse(item.Value);
                                Debug.Log("1003盾速度" + dataManager.ShielditemDictionary[1003].shieldSpeed);
                                continue;
                            case "1004":
                                dataManager.ShielditemDictionary[1004].shieldSpeed += float.Parse(item.Value);
                                Debug.Log("1004盾速度" + dataManager.ShielditemDictionary[1004].shieldSpeed);
                                continue;
                        }
                    }
                    else if (item.Parameter == 2)
                    {
                        switch (item.TargetId[0])
                        {
                            case "1001":
                                dataManager.ShielditemDictionary[1001].shieldwidth +=
                                    float.Parse(item.Value);
                                dataManager.ShielditemDictionary[1002].shieldwidth += float.Parse(item.Value);
                                Debug.Log("1001盾宽度" + dataManager.ShielditemDictionary[1001].shieldwidth);
                                continue;
                            case "1003":
                                dataManager.ShielditemDictionary[1003].shieldNumber +=
                                    float.Parse(item.Value);
                                Debug.Log("1003盾数量" + dataManager.ShielditemDictionary[1003].shieldNumber);
                                continue;
                            case "1004":
                                dataManager.ShielditemDictionary[1004].shieldwidth +=
                                    float.Parse(item.Value);
                                Debug.Log("1004盾宽度" + dataManager.ShielditemDictionary[1004].shieldwidth);
                                continue;
                        }
                    }

                    break;
                case CardTypeEnum.SkillType: //技能卡类
                    // Each unlocked target skill is adjusted. Time bonuses go through a uint cast,
                    // so "2.7" adds 2, and CurrentTime is synced to the new time. For 1008,
                    // parameter 1 is time and 2 is width, the reverse of the width skills. Inside
                    // this switch continue and break both move to the next target.
                    for (int j = 0; j < item.TargetId.Length; j++)
                    {
                        if (!string.IsNullOrEmpty(item.TargetId[j]) &&
                            PlayerData.GetInstance().CheckSkillIsUnlock(int.Parse(item.TargetId[j])))
                        {
                            switch (item.TargetId[j])
                            {
                                case "1001":
                                    if (item.Parameter == 1)
                                    {
                                        dataManager.battleskilllistsDictionary["1001"].width +=
                                            float.Parse(item.Value);
                                        Debug.Log("1001技能宽度" + dataManager.battleskilllistsDictionary["1001"].width);
                                    }
                                    else if (item.Parameter == 2)
                                    {
                                        dataManager.battleskilllistsDictionary["1001"].time +=
                                            (uint) float.Parse(item.Value);
                                        PlayerData.GetInstance().allShieldSkillItems[1001].CurrentTime =
                                            (int) dataManager.battleskilllistsDictionary["1001"].time;
                                        Debug.Log("1001技能时间" + PlayerData.GetInstance().allShieldSkillItems[1001].CurrentTime);
                                    }

                                    continue;
                                case "1002":
                                    if (item.Parameter == 1)
                                    {
                                        dataManager.battleskilllistsDictionary["1002"].speed +=
                                            float.Parse(item.Value);
                                        Debug.Log("1002技能速度" + dataManager.battleskilllistsDictionary["1002"].speed);

                                    }
                                    else if (item.Parameter == 2)
                                    {
                                        dataManager.battleskilllistsDictionary["1002"].time +=
                                            (uint) float.Parse(item.Value);
                                        PlayerData.GetInstance().allShieldSkillItems[1002].CurrentTime =
                                            (int) dataManager.battleskilllistsDictionary["1002"].time;
                                        Debug.Log("1002技能时间" + PlayerData.GetInstance().allShieldSkillItems[1002].CurrentTime);
                                    }
                                    continue;
                                case "1004":
                                    if (item.Parameter == 1)
                                    {
                                        dataManager.battleskilllistsDictionary["1004"].number +=
                                            float.Parse(item.Value);
                                        Debug.Log("1004技能数量" + dataManager.battleskilllistsDictionary["1004"].number);
                                    }
                                    else if (item.Parameter == 2)
                                    {
                                        dataManager.battleskilllistsDictionary["1004"].time +=
                                            (uint) float.Parse(item.Value);
                                        PlayerData.GetInstance().allShieldSkillItems[1004].CurrentTime =
                                            (int) dataManager.battleskilllistsDictionary["1004"].time;
                                        Debug.Log("1004技能时间" + PlayerData.GetInstance().allShieldSkillItems[1004].CurrentTime);
                                    }

                                    continue;
                                case "1006":
                                    if (item.Parameter == 1)
                                    {
                                        dataManager.battleskilllistsDictionary["1006"].number +=
                                            float.Parse(item.Value);
                                        Debug.Log("1006技能数量" + dataManager.battleskilllistsDictionary["1006"].number);
                                    }
                                    else if (item.Parameter == 2)
                                    {
                                        dataManager.battleskilllistsDictionary["1006"].time +=
                                            (uint) float.Parse(item.Value);
                                        PlayerData.GetInstance().allShieldSkillItems[1006].CurrentTime =
                                            (int) dataManager.battleskilllistsDictionary["1006"].time;
                                        Debug.Log("1006技能时间" + PlayerData.GetInstance().allShieldSkillItems[1006].CurrentTime);
                                    }
                                    continue;
                                case "1008":
                                    if (item.Parameter == 1)
                                    {
                                        dataManager.battleskilllistsDictionary["1008"].time +=
                                            (uint) float.Parse(item.Value);
                                        PlayerData.GetInstance().allShieldSkillItems[1008].CurrentTime =
                                            (int) dataManager.battleskilllistsDictionary["1008"].time;
                                        Debug.Log("1008技能时间" + PlayerData.GetInstance().allShieldSkillItems[1008].CurrentTime);
                                    }
                                    else if (item.Parameter == 2)
                                    {
                                        dataManager.battleskilllistsDictionary["1008"].width +=
                                            float.Parse(item.Value);
                                        Debug.Log("1008技能宽度" + dataManager.battleskilllistsDictionary["1008"].width);

                                    }

                                    break;
                                case "1009":
                                    if (item.Parameter == 1)
                                    {
                                        dataManager.battleskilllistsDictionary["1009"].width +=
                                            float.Parse(item.Value);
                                        Debug.Log("1009技能宽度" + dataManager.battleskilllistsDictionary["1009"].width);

                                    }
                                    else if (item.Parameter == 2)
                                    {
                                        dataManager.battleskilllistsDictionary["1009"].time +=
                                            (uint) float.Parse(item.Value);
                                        PlayerData.GetInstance().allShieldSkillItems[1009].CurrentTime =
                                            (int) dataManager.battleskilllistsDictionary["1009"].time;
                                        Debug.Log("1009技能时间" + PlayerData.GetInstance().allShieldSkillItems[1009].CurrentTime);
                                    }

                                    break;
                                case "1012":
                                    if (item.Parameter == 1)
                                    {
                                        dataManager.battleskilllistsDictionary["1012"].number +=
                                            float.Parse(item.Value);
                                        Debug.Log("1012技能数量" + dataManager.battleskilllistsDictionary["1012"].number);

                                    }
                                    else if (item.Parameter == 2)
                                    {
                                        dataManager.battleskilllistsDictionary["1012"].time +=
                                            (uint) float.Parse(item.Value);
                                        PlayerData.GetInstance().allShieldSkillItems[1012].CurrentTime =
                                            (int) dataManager.battleskilllistsDictionary["1012"].time;
                                        Debug.Log("1012技能时间" + PlayerData.GetInstance().allShieldSkillItems[1012].CurrentTime);
                                    }

                                    break;
                                case "1016":
                                    if (item.Parameter == 1)
                                    {
                                        dataManager.battleskilllistsDictionary["1016"].width +=
                                            float.Parse(item.Value);
                                        Debug.Log("1016技能宽度" + dataManager.battleskilllistsDictionary["1016"].width);

                                    }
                                    else if (item.Parameter == 2)
                                    {
                                        dataManager.battleskilllistsDictionary["1016"].time +=
                                            (uint) float.Parse(item.Value);
                                        PlayerData.GetInstance().allShieldSkillItems[1016].CurrentTime =
                                            (int) dataManager.battleskilllistsDictionary["1016"].time;
                                        Debug.Log("1016技能时间" + PlayerData.GetInstance().allShieldSkillItems[1016].CurrentTime);
                                    }
                                    break;
                      
                            }
                            
                        }
                    }


                    break;
                case CardTypeEnum.SkillRockGenerate:
                    // CardAddSum is a percent: "20" becomes 0.2, which cuts the matching wall push
                    // in SetAsterioidWallMoveByType to 80 percent.
                    if (item.Parameter == 1)
                    {
                        _bigAeroliteGainDistance += float.Parse(item.CardAddSum) / 100;
                    }
                    else if (item.Parameter == 2)
                    {
                        _airPlaneGainDistance += float.Parse(item.CardAddSum) / 100;
                    }
                    else if (item.Parameter == 3)
                    {
                        _deviceGainDistance += float.Parse(item.CardAddSum) / 100;
                    }

                    break;
                case CardTypeEnum.RockCollectGainType:
                    // Raises how far supply boxes move the Wall back, as a factor of (1 + gain).
                    _rescourceTagGainDistance += float.Parse(item.CardAddSum) / 100;
                    break;
            }
        }
    }

    /// <summary>
    /// Adds shield energy. A skill ball is rolled for only when the total lands exactly on a
    /// multiple of 10, so a jump from 9 to 11 skips the roll. With a ball spawned at 2 out of 10
    /// followed by two misses, the next roll needs below 6.
    /// </summary>
    public void CollectShieldEnergy(int value = 1)
    {
        if (_canCollect)
        {
            _shieldHitSize += value;

            if (_shieldHitSize % 10 == 0)
            {
                if (Random.Range(0, 10) < SkillBallProbability)
                {
                    SkillBallProbability = 2;
                    // The skill is picked at random from the unlocked items, so at least one must
                    // be unlocked when a roll succeeds.
                    ShieldSkillItem selectItem = PlayerData.GetInstance().GetUnlockShieldSkillItem()
                        .ElementAt(Random.Range(0, PlayerData.GetInstance().GetUnlockShieldSkillItem().Count)).Value;

                    Transform temp = PoolManager.Pools["star"].prefabs["skill_ball"];

                    // The ball spawns at an integer x from -10 to 9 and z 18 or 19, and moves at
                    // speed 3 like supply boxes.
                    var startPostion = new Vector3(Random.Range(-10, 10), spawnValues.y, Random.Range(18, 20));
                    Component asteriodObj =
                        PoolManager.Pools["star"].Spawn(temp, startPostion, Quaternion.identity);
                    asteriodObj.transform.Find("ball_image").GetComponent<SpriteRenderer>().sprite =
                        Resources.Load<Sprite>("Package/" + selectItem.SkillIcon);
                    asteriodObj.transform.parent = canvas.transform;
                    asteriodObj.transform.GetComponent<Done_Mover>().randomSpeed = 3;
                    asteriodObj.GetComponent<Done_skill_ball_destory>().oriPosition = startPostion;
                    asteriodObj.GetComponent<Done_skill_ball_destory>().skillItem = selectItem;
                    asteriodObj.transform.GetComponent<Done_Mover>().GenerateAsteroid();
                }
                else
                {
                    SkillBallProbability += 2;
                }
            }
        }
        else
        {
            // While a skill is running, only hits of 10 or more count, and they never trigger a
            // roll.
            if (value >= 10)
            {
                _shieldHitSize += value;
            }
        }
    }

    /// <summary>
    /// Coroutine timer: waits existTime scaled seconds, re-enables collection, then cleans up the
    /// skill object by type code, as labelled on each case.
    /// </summary>
    IEnumerator HeroTime(Transform skillOjb, int type, int existTime)
    {
        if (existTime > 0)
        {
            for (int i = 0; i < existTime; i++)
            {
                yield return new WaitForSeconds(1);
            }
        }

        _canCollect = true;
        switch (type)
        {
            case 0: //extraObjTag
                ConstantManager.ClearTransform(skillOjb);
                break;
            case 1: //buffTag
                skillOjb.GetComponentInChildren<Done_Rotation>().speed = ConstantManager.SheildSpeed;
                break;
            case 2: //replaceTag
                initialShieldObj.SetActive(true);
                Destroy(skillOjb.gameObject);
                break;
            case 3: //replaceWithDeactiadTag
                initialShieldObj.SetActive(true);
                Destroy(skillOjb.gameObject);
                _player.GetComponent<CapsuleCollider>().enabled = true;
                break;
            case 4: //nothingToDoTag
                break;
        }
    }

    /// <summary>
    /// Tween timer: scaling the player to 1 over item.CurrentTime seconds changes nothing when the
    /// scale is already 1. It then sets the skill flags back and removes or restores the skill
    /// object by type.
    /// </summary>
    void HeroTime(Transform skillOjb, int type, ShieldSkillItem item)
    {
        _player.DOScale(new Vector3(1, 1, 1), item.CurrentTime).OnComplete(() =>
        {
            skillConditionTrigerTag = true;
            _canCollect = true;
            switch (type)
            {
                case 0: //extraObjTag
                    if (skillOjb != null)
                    {
                        Destroy(skillOjb.gameObject);
                    }

                    break;
                case 1: //buffTag
                    skillOjb.GetComponentInChildren<Done_Rotation>().speed = ConstantManager.SheildSpeed;
                    break;
                case 2: //replaceTag
                    initialShieldObj.SetActive(true);
                    Destroy(skillOjb.gameObject);
                    break;
                case 3: //replaceWithDeactiadTag
                    initialShieldObj.SetActive(true);
                    Destroy(skillOjb.gameObject);
                    _player.GetComponent<CapsuleCollider>().enabled = true;
                    break;
            }
        });
    }

    /// <summary>
    /// Resets per-round state and rebuilds the ship. It runs after battleEndTime is set, because
    /// the slider and time text read it.
    /// </summary>
    void RestGameInfo()
    {
        skillConditionTrigerTag = true;

        _timeLineSlider.maxValue = battleEndTime * 10;
        _timeLineSlider.value = battleEndTime * 10;
        //获取飞船信息，在飞船管理中实现
        InitShipPlayer();
        _leftHitSize = ConstantManager.BATTLELEFTHITSIZ;
        _shieldHitSize = 0;
        existTimeText.text = battleEndTime + "";
        existTime = 0;
        collectRescoureCount = 0;
        allRescourceSizeText.text = "0";

        continueTag = true;

        _canCollect = true;

        LeftHpObj.gameObject.SetActive(true);

        // Without a saved score a new entry is made with a new id, score 0 and two date strings.
        // Either way _lastWaveScore is a separate copy of the score value and _currentScore shares
        // the PlayerData object.
        if (PlayerData.GetInstance().SingleGameScore == null)
        {
            PlayerData.GetInstance().SingleGameScore = new BattleScoreEntity(
                Guid.NewGuid().ToString("N"),
                0,
                DateTime.Now.ToString(CultureInfo.CurrentCulture),
                DateTime.Now.ToString(CultureInfo.InvariantCulture));
            _lastWaveScore = new BattleScoreEntity(null, PlayerData.GetInstance().SingleGameScore.score, null, null);
            _currentScore = PlayerData.GetInstance().SingleGameScore;
        }
        else
        {
            _lastWaveScore = new BattleScoreEntity(null, PlayerData.GetInstance().SingleGameScore.score, null, null);
            _currentScore = PlayerData.GetInstance().SingleGameScore;
        }

        // The HP label is written before an empty ship gets 10 HP, so it shows the value from
        // before the refill.
        hpNumber.text = PlayerData.GetInstance().GetShipHpValue() + "";
        if (PlayerData.GetInstance().GetShipHpValue() == 0)
        {
            PlayerData.GetInstance().AddShipHpValue(10);
        }
        _player.localPosition = new Vector3(0, 0, 0);
    }


    public void AllRescoureCollectCount()
    {
        collectRescoureCount++;
        allRescourceSizeText.text = collectRescoureCount + "";
    }


    /// <summary>
    /// Creates a new MarkPoint parent beside this controller and places markPointNumber effects at
    /// integer world x from -5 to 4 and z from -4 to 13. Earlier MarkPoint parents are not removed
    /// here.
    /// </summary>
    public void CreatMarkPoint(int markPointNumber, string fxName)
    {
        creatPoint = new GameObject("MarkPoint");
        creatPoint.transform.parent = this.gameObject.transform.parent;
        if (allMarkPoint == null)
        {
            allMarkPoint = new List<GameObject>();
        }
        else
        {
            allMarkPoint.Clear();
        }

        for (int i = 0; i < markPointNumber; i++)
        {
            int _getentry_x = Random.Range(-5, 5);
            int _getentry_z = Random.Range(-4, 14);

            GameObject _getmarkPoint = (GameObject) Instantiate(Resources.Load("Prefabs/" + fxName), creatPoint.transform);
            _getmarkPoint.transform.position = new Vector3(_getentry_x, 0, _getentry_z);
            allMarkPoint.Add(_getmarkPoint);
        }
    }


    /// <summary>
    /// The effect becomes a child of the player at local origin, so it follows the ship.
    /// </summary>
    public GameObject CreatNewSkillShield(string fxName)
    {
        GameObject fx = (GameObject) Instantiate(Resources.Load("Prefabs/" + fxName),
            _player.transform);

        fx.transform.localPosition = new Vector3(0, 0, 0);
        return fx;
    }


    /// <summary>
    /// Spawns up to total drones 0.2 s apart at an integer x from -5 to 4 and local z -5, and stops
    /// early once isSkillInterrupt is set.
    /// </summary>
    public IEnumerator CreatUAV(int total)
    {
        isSkillInterrupt = false;
        for (int i = 0; i < total; i++)
        {
            if (isSkillInterrupt)
            {
                yield break;
            }

            var _getentry_x = Random.Range(-5, 5);

            var UAV = (GameObject) Instantiate(Resources.Load("Prefabs/UAVShoot"),
                this.transform);
            UAV.transform.localPosition = new Vector3(_getentry_x, 0, -5);

            yield return new WaitForSeconds(0.2f);
        }
    }

    public void UAVOutbreak(int total)
    {
        this.StartCoroutine(CreatUAV(total));
    }

    /// <summary>
    /// Runs 10 / (2 / speed) = 5 × speed rings, each growing from 0 to 1 over 2 / speed seconds.
    /// Speed 1 gives 5 two-second rings and speed 2 gives 10 one-second rings, about 10 s in total
    /// either way.
    /// </summary>
    public IEnumerator DiffusionShield()
    {
        isSkillInterrupt = false;
        float speed = dataManager.battleskilllistsDictionary["1015"].speed;
        for (int i = 0; i < 10 / (2 / speed); i++)
        {
            if (isSkillInterrupt)
            {
                yield break;
            }
            GameObject diffusion = CreatNewSkillShield(dataManager.battleskilllistsDictionary["1015"].vfx);
            diffusion.transform.localScale = new Vector3(0, 0, 0);

            diffusion.transform.DOScale(new Vector3(1f, 1f, 1f), 2 / speed);

            yield return new WaitForSeconds(2 / speed);
            Destroy(diffusion);
        }
    }


    /// <summary>
    /// Creates a "markPoint" anchor at a random spot. For each of existTime seconds it spawns a
    /// watchman at the player and parents it to the first active "markPoint" found by name. Each
    /// watchman is removed 2 s after its one-second wait, and each pass also schedules the anchor's
    /// removal existTime + 2 s later.
    /// </summary>
    public IEnumerator WatchMan(int existTime)
    {
        int _getentry_x = Random.Range(-5, 5);
        int _getentry_z = Random.Range(-4, 14);
        GameObject markPoint = new GameObject();
        markPoint.transform.parent = this.transform;
        markPoint.transform.position = new Vector3(_getentry_x, 0, _getentry_z);
        markPoint.name = "markPoint";

        if (existTime > 0)
        {
            for (int i = 0; i < existTime; i++)
            {
                ShieldsObj = GameObject.Find("Sheilds");
                Object Shield_Movement = Resources.Load("Prefabs/Shield_WatchMan");
                GameObject WatchMan = (GameObject) Instantiate(Shield_Movement, this.transform);
                WatchMan.transform.position = _player.position;
                markPoint = GameObject.Find("markPoint");
                WatchMan.transform.parent = markPoint.transform;
                yield return new WaitForSeconds(1);

                StartCoroutine(HeroTime(WatchMan.transform, ShipSkillType.ExtraObjTag, 2));
                StartCoroutine(HeroTime(markPoint.transform, ShipSkillType.ExtraObjTag, existTime + 2));
            }
        }
    }

    public void hehehehehehe()
    {
    }

    /// <summary>
    /// Parents a Shield_Movement1 effect to the "markPoint" found by name and removes it after 5 s,
    /// so such an anchor must already exist.
    /// </summary>
    public void WatchMan111()
    {
        ShieldsObj = GameObject.Find("Sheilds");
        GameObject Shield_Movement =
            (GameObject) Instantiate(Resources.Load("Prefabs/Shield_Movement1"), this.transform);
        Shield_Movement.transform.position = _player.position;
        GameObject markPoint = GameObject.Find("markPoint");
        Shield_Movement.transform.parent = markPoint.transform;
        StartCoroutine(HeroTime(Shield_Movement.transform, ShipSkillType.ExtraObjTag, 5));
    }


    /// <summary>
    /// Like CreatMarkPoint, but also copies the current base shield into each ghost's Sheilds
    /// child, so ghosts carry the equipped shield.
    /// </summary>
    public void CreatGhostPlayer(int GhostPlayerNumber, string fxName)
    {
        creatPoint = new GameObject("MarkPoint");
        creatPoint.transform.parent = this.gameObject.transform.parent;
        if (allMarkPoint == null)
        {
            allMarkPoint = new List<GameObject>();
        }
        else
        {
            allMarkPoint.Clear();
        }

        for (int i = 0; i < GhostPlayerNumber; i++)
        {
            int _getentry_x = Random.Range(-5, 5);
            int _getentry_z = Random.Range(-4, 14);

            GameObject _getmarkPoint = (GameObject) Instantiate(Resources.Load("Prefabs/" + fxName), creatPoint.transform);
            Instantiate(initialShieldObj, _getmarkPoint.transform.Find("Sheilds").transform);
            _getmarkPoint.transform.position = new Vector3(_getentry_x, 0, _getentry_z); //主体位置
            allMarkPoint.Add(_getmarkPoint);
        }
    }

    public void LastGuideActive()
    {
    }

    /// <summary>
    /// type  0：星球，1：飞机，2：设备，3-5：补给箱
    /// </summary>
    /// <param name="type"></param>
    public void SetAsterioidWallMoveByType(int type)
    {
        // value is how far the Wall moves on z: positive for penalties (types 0 to 2) and negative
        // for supply boxes. With a base distance of 0.2, wall percent 5 and gain 0.2, value = 0.2
        // * 5 * 0.8 = 0.8 and _moveRate drops by 0.05.
        float value;
        switch (type)
        {
            case 0: //星球
                _moveRate -= _wallDistance / 100f; //每分钟速度减缓比例例
                Debug.LogError("=-=-=-=- 当前的_bigAeroliteGainDistance -=-=-=-=-=" + _bigAeroliteGainDistance);
                value = _baseStarDistance * _wallDistance * (1 - _bigAeroliteGainDistance);

                // Only penalties are clamped at zero, so a gain above 1 stops the push instead of
                // reversing it.
                if (value < 0)
                {
                    value = 0;
                }

                Debug.LogError("=-=-=-=- 当前的 realMove_MoveBySecond -=-=-=-=-=" + value);
                break;

            case 1: //飞机
                _moveRate -= _shipDownDistance / 100f; //1分钟飞船受到的影响
                Debug.LogError("=-=-=-=- 当前的_airPlaneGainDistance -=-=-=-=-=" + _airPlaneGainDistance);
                value = _baseStarDistance * _shipDownDistance * (1 - _airPlaneGainDistance);
                Debug.LogError("=-=-=-=- 当前的 realMove_MoveByAirship -=-=-=-=-=" + _airPlaneGainDistance);
                if (value < 0)
                {
                    value = 0;
                }

                break;
            case 2: //设备
                _moveRate -= _starDownDistance / 100f; //1分钟设备受到的影响
                value = _baseStarDistance * _starDownDistance * (1 - _deviceGainDistance);

                if (value < 0)
                {
                    value = 0;
                }

                break;
            case 3: //大补给箱
                // A big box with distance 10 and gain 0.1 gives -0.2 * 10 * 1.1 = -2.2, moving the
                // Wall back 2.2 units and raising _moveRate by 0.1.
                _moveRate += bigFirstKitDistance / 100f;
                value = -_baseStarDistance * bigFirstKitDistance * (1 + _rescourceTagGainDistance);
                break;
            case 4: //中补给箱
                _moveRate += middleFirstKitDistance / 100f;
                value = -_baseStarDistance * middleFirstKitDistance * (1 + _rescourceTagGainDistance);
                break;
            case 5: //小补给箱
                _moveRate += smallFirstKitDistance / 100f;
                value = -_baseStarDistance * smallFirstKitDistance * (1 + _rescourceTagGainDistance);
                break;
            default:
                value = 0;
                break;
        }

        // After the round ends, _moveRate still changes, but the Wall no longer moves.
        if (wallCanMove)
        {
            Wall.GetComponent<Transform>().DOMove(
                new Vector3(Wall.transform.localPosition.x, Wall.transform.localPosition.y,
                    Wall.transform.localPosition.z - value), 1f);
        }
    }

    /// <summary>
    /// Moves the player to local (4, 0, 8) over 1 s, then to (0, 0, 8).
    /// </summary>
    IEnumerator GhostSkillMove()
    {
        _player.DOLocalMove(new Vector3(4, 0, 8), 1);
        yield return new WaitForSeconds(1);
        _player.DOLocalMove(new Vector3(0, 0, 8), 1);
    }

    /// <summary>
    /// Places eight planet_belt_01 objects 0.5 s apart under asteros, at x from -5 to 4.99 and z
    /// from 4 to 11.99.
    /// </summary>
    IEnumerator CreatRandomStar()
    {
        for (int i = 0; i < 8; i++)
        {
            var _getentry_x = Random.Range(-500, 500);
            var _getentry_z = Random.Range(400, 1200);
            Instantiate(Resources.Load("Prefabs/planet_belt_01"),
                new Vector3(_getentry_x / 100f, 0, _getentry_z / 100f), Quaternion.identity, asteros.transform);
            yield return new WaitForSeconds(0.5f);
        }
    }


    /// <summary>
    /// Stops the drone and diffusion coroutines at their next iteration and destroys every active
    /// object tagged ExtraSkillObj.
    /// </summary>
    public void DestoryExtraSkillObj()
    {
        isSkillInterrupt = true;
        GameObject[] ExtraSkillObj = GameObject.FindGameObjectsWithTag("ExtraSkillObj");
        if (ExtraSkillObj != null)
        {
            for (int i = 0; i < ExtraSkillObj.Length; i++)
            {
                Destroy(ExtraSkillObj[i]);
            }
        }
    }


    /// <summary>
    /// Rebinds the guide manager when it is missing or inactive, clearing its list and index. It
    /// then nearly freezes the game at timeScale 0.001, adds a mask step and advances the guide to
    /// the given entry.
    /// </summary>
    public void ShowGuideMessage(int index)
    {
        if (guideManager == null || !guideManager.gameObject.activeSelf)
        {
            var getObj = _getusserObj.GetComponent<GetObjUse>().battleObj.transform.Find("Battle").gameObject;
            guideManager = null;

            guideManager = getObj.transform.Find("GuideManager").gameObject;
            guideManager.gameObject.SetActive(true);
            guideManager.GetComponent<GuideManagers>().gameController = this;
            guideManager.GetComponent<GuideManagers>().guideList.Clear();
            guideManager.GetComponent<GuideManagers>().currentIndex = 0;
        }

        Time.timeScale = 0.001f;
        guideManager.GetComponent<GuideManagers>().isFinish = false;
        guideManager.transform.Find("FullScreenMask").gameObject.SetActive(true);
        guideManager.GetComponent<GuideManagers>().guideList.Add(
            new GuideUIList(guideManager.transform.Find("FullScreenMask").gameObject)); //1、遮罩层出现
        guideManager.GetComponent<GuideManagers>().Next(index);
    }

    /// <summary>
    /// Tutorial start: uses level row "1000" and config key battleID + "0", equips shield 1001, and
    /// hides the ship. It places the Wall at z 22, skips the countdown and ExistTime, and queues
    /// guide texts 1018 and 1019 with two mask steps.
    /// </summary>
    public void StartBattleGuide()
    {
        GameObjInit();
        if (dataManager == null)
        {
            dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();
        }

        Time.timeScale = 1;
        SkillType = 1001;
        maskImage.enabled = true;
        canChangeSpeed = 1;
        var battleindex = dataManager.BattleindexDictionary["1000"];
        var battlePre = dataManager.battlePreDictionary[battleindex.battleID + "0"];
        battleType = (int) battlePre.type;

        battleTsms = battlePre.tsms;

        battleEndTime = (int) (battlePre.time);

        var degree = PlayerData.GetInstance().StarArriveIndex + battleindex.degree;

        //0.5,1.2 ; 0.5秒产生一块陨石，1.2秒时间流速为1.
        var key = battlePre.battleId +
                  (degree < 10 ? "0" + "" + degree : degree + "") + "001";
        var values = battlePre.down.Split(';')[0].Split(',');
        //1.2是概率，3表示概率为1.2时为现在概率的多少倍，3秒后没出，生成概率+ 0.1;
        oriFirstKitProbability = float.Parse(battlePre.bjx.Split(';')[0].Split(',')[0]);
        ConstantManager.Boxgeneratetime = int.Parse(battlePre.bjx.Split(';')[0].Split(',')[1]);
        firstkitIncreaseProbability = float.Parse(battlePre.bjx.Split(';')[0].Split(',')[2]);
        bigFirstKitProbability = float.Parse(battlePre.bjx.Split(';')[0].Split(',')[3]);
        middleFirstKitProbability = float.Parse(battlePre.bjx.Split(';')[0].Split(',')[4]);
        smallFirstKitProbability = battlePre.bjx.Split(';')[0].Split(',')[5];
        bigFirstKitDistance = float.Parse(battlePre.bjx.Split(';')[0].Split(',')[6]);
        middleFirstKitDistance = float.Parse(battlePre.bjx.Split(';')[0].Split(',')[7]);
        smallFirstKitDistance = float.Parse(battlePre.bjx.Split(';')[0].Split(',')[8]);


        //获取星球移动相关的值
        _wallDistance = float.Parse(values[0]);
        _starDownDistance = float.Parse(values[1]);
        _shipDownDistance = float.Parse(values[2]);
        if (key.Equals("000001"))
        {
            key = int.Parse(key) + "";
        }

        dataManager.asteriodidifficults.TryGetValue(key, out currentAsteriodidifficult);
        RestGameInfo();
        _player.transform.localPosition = new Vector3(0f, 0, -4f);
        _player.gameObject.SetActive(false);
        gameOver = false;
        _canCollect = true;
        _moveRate = 1;
        Wall.SetActive(true);
        wallCanMove = true;
        
        string iconName = "1";
        Color EmColor = Color.black;
        Debug.Log("icon : " +  battlePre.ysicon);
        switch ((int) battlePre.ysicon)
        {
            case 2001:
                iconName = "1";
                EmColor = new Color(0.31764706f, 0.21568628f, 0.4745098f, 1f);
                break;
            case 2002:
                iconName = "2";
                EmColor = new Color(0.6862745f, 0.9490196f, 0.43529412f, 1f);
                break;
            case 2003:
                iconName = "3";
                EmColor = new Color(0.36078432f, 0.16470589f, 0.16470589f, 1f);
                break;
            case 2004:
                iconName = "4";
                EmColor = new Color(0.30588236f, 0.18039216f, 0.1882353f, 1f);
                break;
            case 2005:
                iconName = "5";
                EmColor = new Color(0.972549f, 0.07058824f, 0.1254902f, 1f);
                break;
            case 2006:
                iconName = "6";
                EmColor = new Color(0.972549f, 0.07058824f, 0.1254902f, 1f);
                break;
        }

        Wall.transform.Find("star").GetComponent<SpriteRenderer>().sprite =
            Resources.Load<Sprite>("Package/UIImage/star/" + iconName);

        Wall.transform.Find("ring").gameObject.SetActive(true);

        Wall.transform.Find("ring").GetComponent<ParticleSystem>().GetComponent<Renderer>().material
            .EnableKeyword("_EMISSION");
        Wall.transform.Find("ring").GetComponent<ParticleSystem>().GetComponent<Renderer>().material
            .SetColor("_EmissionColor", EmColor);

        _wallStarName = Wall.transform.Find("star").GetComponent<SpriteRenderer>().sprite.name;

        // z 22 puts the Wall farther back than a normal start, which also gives a larger
        // _baseStarDistance.
        Wall.transform.localPosition = new Vector3(0, 5, 22);

        _baseStarDistance = (Wall.transform.localPosition - this.transform.Find("ShipHpBoundary").transform.localPosition).z / 100;
        existTime = 0;

        timeUpdateValue = 1 / ((float) battleEndTime * 10);

        ConstantManager.ClearTransformChild(this.transform.Find("HpLines"));

        GameObject battleItem =
            (GameObject) Instantiate(Resources.Load("Prefabs/defense1"), this.transform.Find("HpLines"));

        battleItem.name = "defense";
        LeftHpObj = battleItem;

        LeftHpObj.gameObject.SetActive(true);


        ConstantManager.ClearTransform(this.transform.Find("tray"));

        GameObject tray = (GameObject) Instantiate(Resources.Load("Prefabs/tray1"), this.transform);
        tray.name = "tray";

        tray.gameObject.SetActive(false);

        _rebornTag = true;
        timeLine = LeftHpObj.transform.Find("linght").Find("line").gameObject;
        timeLine.transform.localScale =
            new Vector3(0, timeLine.transform.localScale.y, timeLine.transform.localScale.z);

        countdown.SetActive(false);
        var getObj = _getusserObj.GetComponent<GetObjUse>().battleObj.transform.Find("Battle").gameObject;
        // Unlike ShowGuideMessage, an inactive guide manager is reused here; only a missing one is
        // rebound.
        if (guideManager == null)
        {
            guideManager = null;

            guideManager = getObj.transform.Find("GuideManager").gameObject;
            guideManager.gameObject.SetActive(true);
            guideManager.GetComponent<GuideManagers>().gameController = this;
            guideManager.GetComponent<GuideManagers>().guideList.Clear();
            guideManager.GetComponent<GuideManagers>().currentIndex = 0;
        }

        guideManager.GetComponent<GuideManagers>().isFinish = false;
        guideManager.GetComponent<GuideManagers>()
            .AddGuideTextKeyList(1018);
        guideManager.GetComponent<GuideManagers>()
            .AddGuideTextKeyList(1019);

        guideManager.GetComponent<GuideManagers>().guideList.Add(
            new GuideUIList(guideManager.transform.Find("FullScreenMask").gameObject)); //1、遮罩层出现
        guideManager.GetComponent<GuideManagers>().guideList.Add(
            new GuideUIList(guideManager.transform.Find("FullScreenMask").gameObject));
        guideManager.GetComponent<GuideManagers>().Next();

        // SetUpdate(true) makes this 0.1 s timer ignore timeScale, so the defence line appears
        // even while a guide has slowed the game.
        this.transform.DOLocalMove(this.transform.localPosition, 0.1f).SetUpdate(true).OnComplete(() => { LeftHpObj.gameObject.SetActive(true); });
    }

    /// <summary>
    /// Advances the tutorial by the guide list's size. At 2 steps it spawns four guide asteroids
    /// from z 17 toward z 5 and, 3 s later, slows time and queues texts 1021 and 1022, which brings
    /// the list to 4 steps. At 4 steps it sends the canvas's last four children on to z -6 and
    /// queues 1025 and 1026. Any other size does nothing.
    /// </summary>
    public void AsterioidGenerateGuide()
    {
        if (guideManager.GetComponent<GuideManagers>().guideList.Count == 2)
        {
            StarAsterioidGuide(new Vector3(Random.Range(-5f, 5f), 0f, 17f), 1001,
                new Vector3(Random.Range(-5f, 5f), 0, 5f));
            StarAsterioidGuide(new Vector3(Random.Range(-5f, 5f), 0f, 17f), 1001,
                new Vector3(Random.Range(-5f, 5f), 0, 5f));
            StarAsterioidGuide(new Vector3(Random.Range(-5f, 5f), 0f, 17f), 1001,
                new Vector3(Random.Range(-5f, 5f), 0, 5f));
            StarAsterioidGuide(new Vector3(Random.Range(-5f, 5f), 0f, 17f), 1001,
                new Vector3(Random.Range(-5f, 5f), 0, 5f));
            this.transform.DOLocalMove(this.transform.localPosition, 3).OnComplete(() =>
            {
                Time.timeScale = 0.001f;
                Debug.LogError("执行了执行了执行了");
                guideManager.GetComponent<GuideManagers>().isFinish = false;
                guideManager.GetComponent<GuideManagers>()
                    .AddGuideTextKeyList(1021);
                guideManager.GetComponent<GuideManagers>()
                    .AddGuideTextKeyList(
                        1022);
                guideManager.GetComponent<GuideManagers>().guideList.Add(
                    new GuideUIList(guideManager.transform.Find("FullScreenMask").gameObject)); //1、遮罩层出现
                guideManager.GetComponent<GuideManagers>().guideList.Add(
                    new GuideUIList(guideManager.transform.Find("FullScreenMask").gameObject));
                guideManager.GetComponent<GuideManagers>().Next();
            });
        }
        else if (guideManager.GetComponent<GuideManagers>().guideList.Count == 4)
        {
            if (LeftHpObj != null)
            {
                LeftHpObj.gameObject.SetActive(true);
            }

            //陨石出现
            this.canvas.transform.GetChild(this.canvas.transform.childCount - 1).GetComponent<Done_Mover>()
                .GenerateAsteroidGuide(new Vector3(this.canvas.transform.GetChild(this.canvas.transform.childCount - 1).localPosition.x, 0f, -6f));
            this.canvas.transform.GetChild(this.canvas.transform.childCount - 2).GetComponent<Done_Mover>()
                .GenerateAsteroidGuide(new Vector3(this.canvas.transform.GetChild(this.canvas.transform.childCount - 2).localPosition.x, 0f, -6f));
            this.canvas.transform.GetChild(this.canvas.transform.childCount - 3).GetComponent<Done_Mover>()
                .GenerateAsteroidGuide(new Vector3(this.canvas.transform.GetChild(this.canvas.transform.childCount - 3).localPosition.x, 0f, -6f));
            this.canvas.transform.GetChild(this.canvas.transform.childCount - 4).GetComponent<Done_Mover>()
                .GenerateAsteroidGuide(new Vector3(this.canvas.transform.GetChild(this.canvas.transform.childCount - 4).localPosition.x, 0f, -6f));
            this.transform.DOLocalMove(this.transform.localPosition, 3).OnComplete(() =>
            {
                Debug.LogError("执行了执行了执行了");
                guideManager.GetComponent<GuideManagers>().isFinish = false;
                guideManager.GetComponent<GuideManagers>()
                    .AddGuideTextKeyList(1025);
                guideManager.GetComponent<GuideManagers>().AddGuideTextKeyList(1026);
                guideManager.GetComponent<GuideManagers>().guideList.Add(
                    new GuideUIList(guideManager.transform.Find("FullScreenMask").gameObject)); //1、遮罩层出现
                guideManager.GetComponent<GuideManagers>().guideList.Add(
                    new GuideUIList(guideManager.transform.Find("FullScreenMask").gameObject));
                guideManager.GetComponent<GuideManagers>().Next();
            });
        }
    }

    /// <summary>
    /// Ends the round as a loss without checking gameOver, so it runs even after GameOver. It
    /// follows the same fail animation, and its revive button sends the current character index and
    /// existTime to StarBattleDataTunring.
    /// </summary>
    public void SettingGameOver()
    {
        gameOver = true;
        on = false;

        if (_player != null && _player.gameObject.activeSelf)
        {
            _player.GetComponent<Lean.Touch.LeanDragTranslate>().enabled = false;
        }

        if (PlayerData.GetInstance().IsFirstGuide)
        {
            ES3.Save(ConstantManager.ISSAVE, 1);
            PlayerData.GetInstance().SetAllFirstGuideInfo(false);
        }

        if (transform.Find("InitObj") != null)
        {
            for (int i = transform.Find("InitObj").childCount - 1; i >= 0; i--)
            {
                GameObject starInPort = transform.Find("InitObj").transform.GetChild(i).gameObject;
                if (PoolManager.Pools["star"].IsSpawned(starInPort.transform))
                {
                    PoolManager.Pools["star"].Despawn(starInPort.transform);
                }
            }
        }


        _getusserObj.GetComponent<GetObjUse>().soundManager.PlaySound("failure");

        if (existCoroutine != null)
        {
            StopCoroutine(existCoroutine);

            existCoroutine = null;
        }

        DestoryExtraSkillObj();
        wallCanMove = false;
        for (var a = canvas.transform.childCount - 1; a >= 0; a--)
        {
            GameObject temp = canvas.transform.GetChild(a).gameObject;
            if (PoolManager.Pools["star"].IsSpawned(temp.transform))
            {
                if (temp.GetComponent<Done_DestroyByContact>() != null)
                {
                    temp.GetComponent<Done_DestroyByContact>().ExplosionSelf();
                }
                else
                {
                    PoolManager.Pools["star"].Despawn(temp.transform);
                }
            }
        }

        transform.Find("ShipHpBoundary").Find("arc2").gameObject.SetActive(true);

        DOTween.To(() => LeftHpObj.transform.localScale, (a) => LeftHpObj.transform.localScale = a,
            new Vector3(LeftHpObj.transform.localScale.x, LeftHpObj.transform.localScale.y,
                LeftHpObj.transform.localScale.z),
            0.3f).SetLoops(8).OnStepComplete(() =>
        {
            GameObject hit_effect =
                Instantiate(Resources.Load("Prefabs/defense1_explosion_small") as GameObject,
                    LeftHpObj.transform.localPosition,
                    LeftHpObj.transform.Find("Image").localRotation,
                    LeftHpObj.transform.Find("explosions"));
            hit_effect.transform.localPosition = new Vector3(Random.Range(-5f, 5f), Random.Range(-0.5f, 0.5f), 0f);
            hit_effect.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }).OnComplete(() =>
        {
            ConstantManager.ClearTransform(_player);
            transform.Find("ShipHpBoundary").Find("arc2").gameObject.SetActive(false);
            GameObject hitEffectPrefab = Resources.Load("Prefabs/defense1_explosion_big") as GameObject;

            transform.Find("ShipHpBoundary").Find("arc2").gameObject.SetActive(false);

            GameObject hit_effect = Instantiate(hitEffectPrefab,
                LeftHpObj.transform.localPosition,
                LeftHpObj.transform.Find("Image").localRotation,
                LeftHpObj.transform.Find("explosions"));
            hit_effect.transform.localPosition = new Vector3(0, 0, 0);
            hit_effect.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);


            Wall.transform.DOScale(Wall.transform.localScale, 0.3f).OnComplete(() =>
            {
                transform.Find("screen_light").gameObject.SetActive(true);
            });


            LeftHpObj.transform.DOScale(LeftHpObj.transform.localScale, 0.75f).OnComplete(() =>
            {
                //显示战斗结算
                BattleJieSuan.SetActive(true);
                Time.timeScale = 1;
                canChangeSpeed = 1f;
                for (int a = 0; a < BattleJieSuan.transform.childCount; a++)
                {
                    BattleJieSuan.transform.GetChild(a).gameObject.SetActive(false);
                }

                LeftHpObj.gameObject.SetActive(false);

                transform.Find("screen_light").gameObject.SetActive(false);
                Transform fail = BattleJieSuan.transform.Find("fail");
                fail.gameObject.SetActive(true);
                Transform middle = fail.transform.Find("CharacterBox").Find("middle");


                middle.Find("Image").localScale = new Vector3(1, 1, 1);

                middle.Find("Image").GetComponent<Image>().sprite =
                    Resources.Load<Sprite>("Package/RoomImage/" + 5);
                var picture = 5;
                if (_rebornTag)
                {
                    var tween = DOTween.To(() => middle.Find("Image").localScale,
                        (a) => middle.Find("Image").localScale = a,
                        new Vector3(0, 0, 0), 1
                    ).SetLoops(5).OnStepComplete(() =>
                    {
                        middle.Find("Image").GetComponent<Image>().sprite =
                            Resources.Load<Sprite>("Package/RoomImage/" + --picture);
                    }).OnComplete(() =>
                    {
                        Transform reStart = BattleJieSuan.transform.Find("reStart");
                        reStart.gameObject.SetActive(true);
                        fail.gameObject.SetActive(false);
                        reStart.Find("shoudai").Find("text").GetComponent<TextMeshProUGUI>().text =
                            PlayerData.GetInstance().CharacterIndex + 1 + "-" +
                            (PlayerData.GetInstance().StarArriveIndex - 8 * PlayerData.GetInstance().CharacterIndex);

                        _getusserObj.GetComponent<GetObjUse>().SaveBattleScore(_currentScore);
                        JumpingNumberTextMethod(reStart.Find("title").Find("JumpText"));
                        if (PlayerData.GetInstance().BattleScoreRankList != null)
                        {
                            if (PlayerData.GetInstance().BattleScoreRankList[
                                PlayerData.GetInstance().BattleScoreRankList.Count - 1] <= _currentScore.score)
                            {
                                reStart.Find("title").Find("newRecord").gameObject.SetActive(true);
                            }
                            else
                            {
                                reStart.Find("title").Find("newRecord").gameObject.SetActive(false);
                            }
                        }


                        Transform characterBox = reStart.Find("CharacterBox");
                        characterBox.gameObject.SetActive(false);
                        var content = reStart.Find("CharacterBox").Find("middle").Find("Scroll View")
                            .Find("Viewport").Find("Content");
                        ConstantManager.ClearTransformChild(content);
                        Object rankListItemPrefab = Resources.Load("Prefabs/RankListItem");
                        List<int> rankList = PlayerData.GetInstance().BattleScoreRankList;
                        rankList.Sort();
                        rankList.Reverse();
                        for (int i = 0; i < rankList.Count; i++)
                        {
                            GameObject RankListItem = (GameObject) Instantiate(rankListItemPrefab, content);
                            RankListItem.transform.Find("number").GetComponent<Image>()
                                .sprite = Resources.Load<Sprite>("Package/RoomImage/" + (i + 1));
                            RankListItem.transform.Find("text").GetComponent<TextMeshProUGUI>().text =
                                rankList[i] + "";
                        }

                        characterBox.gameObject.SetActive(true);

                        PlayerData.GetInstance().SingleGameScore = null;

                        reStart.Find("restaartButton").GetComponent<Button>().onClick.RemoveAllListeners();
                        reStart.Find("restaartButton").GetComponent<Button>().onClick.AddListener(() =>
                        {
                            _getusserObj.GetComponent<GetObjUse>().GoToStartObj();
                        });
                    });
//复活按钮
                    middle.Find("guanggaoButton").GetComponent<Button>().onClick.RemoveAllListeners();

                    middle.Find("guanggaoButton").GetComponent<Button>().enabled = true;
                    middle.Find("guanggaoButton").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        // Killing without completing skips the countdown's OnComplete, so the
                        // restart screen is not built while the battle is being resumed.
                        tween.Kill(false);
                        middle.Find("guanggaoButton").GetComponent<Button>().enabled = false;

                        _getusserObj.GetComponent<GetObjUse>().StarBattleDataTunring(_characterIndex,existTime);
                    });
                }
                else
                {
                    Transform reStart = BattleJieSuan.transform.Find("reStart");
                    reStart.gameObject.SetActive(true);
                    fail.gameObject.SetActive(false);
                    reStart.Find("shoudai").Find("text").GetComponent<TextMeshProUGUI>().text =
                        PlayerData.GetInstance().CharacterIndex + 1 + "-" +
                        (PlayerData.GetInstance().StarArriveIndex - 8 * PlayerData.GetInstance().CharacterIndex);
                    _getusserObj.GetComponent<GetObjUse>().SaveBattleScore(_currentScore);

                    JumpingNumberTextMethod(reStart.Find("title").Find("JumpText"));

                    if (PlayerData.GetInstance().BattleScoreRankList != null)
                    {
                        if (PlayerData.GetInstance().BattleScoreRankList[
                            PlayerData.GetInstance().BattleScoreRankList.Count - 1] <= _currentScore.score)
                        {
                            reStart.Find("title").Find("newRecord").gameObject.SetActive(true);
                        }
                        else
                        {
                            reStart.Find("title").Find("newRecord").gameObject.SetActive(false);
                        }
                    }

                    Transform characterBox = reStart.Find("CharacterBox");
                    characterBox.gameObject.SetActive(false);
                    var content = reStart.Find("CharacterBox").Find("middle").Find("Scroll View").Find("Viewport")
                        .Find("Content");
                    ConstantManager.ClearTransformChild(content);
                    Object rankListItemPrefab = Resources.Load("Prefabs/RankListItem");
                    List<int> rankList = PlayerData.GetInstance().BattleScoreRankList;
                    rankList.Sort();
                    rankList.Reverse();
                    for (int i = 0; i < rankList.Count; i++)
                    {
                        GameObject RankListItem = (GameObject) Instantiate(rankListItemPrefab, content);
                        RankListItem.transform.Find("number").GetComponent<Image>()
                            .sprite = Resources.Load<Sprite>("Package/RoomImage/" + (i + 1));
                        RankListItem.transform.Find("text").GetComponent<TextMeshProUGUI>().text =
                            rankList[i] + "";
                    }

                    characterBox.gameObject.SetActive(true);


                    PlayerData.GetInstance().SingleGameScore = null;
                    reStart.Find("restaartButton").GetComponent<Button>().onClick.RemoveAllListeners();
                    reStart.Find("restaartButton").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        _getusserObj.GetComponent<GetObjUse>().GoToStartObj();
                    });
                }
            });
        });
    }
}
