/*
 * Runs the flow from menu to battle. StepMainScreen builds the chapter picker and turns the chosen
 * chapter into PlayerData.StarArriveIndex. StartbattlePre opens the preparation panel, deals three
 * weighted-random gain cards from PlayerData's card pool (plus a flying batch of compensation
 * cards for later chapters), and wires the shield, skill and button handlers.
 * AddStartBattleButtonOnClick commits the chosen cards before StarBattleDataTunring hands control
 * to Done_GameController. The steps share state through cardGainEntities (the dealt cards, in
 * card_1..card_3 order), checkdGainEntities (the selection), isAllChecked and _selectSheildId, and
 * many are sequenced by DOTween tweens toward a value the object already has, used purely as
 * timers whose OnComplete enables buttons, swaps listeners or flips cards. Battle scores and a
 * ten-entry ranking are persisted with ES3, and GoToStartObj resets the run state from
 * DataManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DG.Tweening;
using Lean.Touch;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Vector3 = UnityEngine.Vector3;

public class GetObjUse : MonoBehaviour
{
    private readonly bool _randomSheildTag = true;

    /// <summary>
    /// Shared cooldown gate for every skill button built in ReSetAllSkillInfo. A click that fires a
    /// skill clears it, and a timer tween lasting that skill's CurrentTime sets it back. While one
    /// skill is cooling down, clicks on any other unlocked skill fire nothing, though first-use
    /// guides still run.
    /// </summary>
    private bool _skillShowTag = true;

    /// <summary>
    /// The three cards dealt by CARDTOFRONT; entries 0, 1 and 2 belong to card_1, card_2 and
    /// card_3. CardFront's click handler looks an entry up by the clicked card's sibling index, so
    /// the Positive children must keep that order. The list is replaced by a new one on every deal.
    /// </summary>
    private List<CardGainEntity> cardGainEntities = new List<CardGainEntity>();

    /// <summary>
    /// Cards the player has picked. CARDTOFRONT pre-selects entry 0 after the deal, a card click
    /// replaces the content with that single card, and the GuangGao reward path fills it with all
    /// three. AddStartBattleButtonOnClick commits only index 0 unless isAllChecked is set.
    /// </summary>
    private readonly List<CardGainEntity> checkdGainEntities = new List<CardGainEntity>();
    public GameObject dataCanvas;
    public GameObject battleObj;
    public GameObject shipBattleObj;
    public GameObject shipshowObj;
    public GameObject battlePre;
    /// <summary>
    /// The Battle child of battleObj, cached in Start; the flow methods assume Start has already
    /// run.
    /// </summary>
    private GameObject battleStart;
    public GameObject battleEnd;
    public DataManager _dataManager;
    private Transform _lineHp;
    private Transform _stageProperty;
    /// <summary>
    /// Shield chosen on the preparation screen, written only by SetShieldAllSkill. While it is
    /// still 0, both SetStartSheildSkill and StarBattleDataTunring fall back to shield 1001.
    /// </summary>
    private int _selectSheildId;

    public GameObject errorDialog;
    public GameObject shipshow;
    private List<GameObject> allMarkPoint;
    public Done_GameController gameController;
    public SoundManager soundManager;

    private bool isFirstboxShow;
    /// <summary>
    /// Cached by StartbattlePre so that FromAndroidADResulg can disable the same button after a
    /// successful result.
    /// </summary>
    private Button guanggaoButton;

    private bool isFirstSkillShow;

    private bool isFirstSheild;
    /// <summary>
    /// Set only by AddGuangGaoButtonOnclick and cleared on every new deal. While it is true, card
    /// clicks no longer change the selection, and every selected card is committed at battle start.
    /// </summary>
    private bool isAllChecked;
    private bool iscardShow;


    // Use this for initialization
    private void Start()
    {
        // GameObject.Find searches only active objects by name, so an active object called
        // DataManager must be in the scene or the GetComponent call throws.
        _dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();
        if (battleObj != null)
        {
            // These child lookups fill the panel fields that every flow method toggles; battlePre
            // is overwritten here even if it was assigned in the Inspector.
            battlePre = battleObj.transform.Find("BattlePre").gameObject;
            battleStart = battleObj.transform.Find("Battle").gameObject;
            battleEnd = battleObj.transform.Find("BattleEnd").gameObject;
        }

        if (dataCanvas != null)
        {
            // Both button images pulse without end: each tween scales to 0.8 over 1.5 s, and the
            // Yoyo loop with count -1 plays it back and forth forever.
            dataCanvas.transform.Find("battle_explain").gameObject.transform.Find("Button").Find("Image")
                .DOScale(new Vector3(0.8f, 0.8f, 0.8f), 1.5f).SetLoops(-1, LoopType.Yoyo);
            dataCanvas.transform.Find("strengthen_fittings").gameObject.transform.Find("Button").Find("Image")
                .DOScale(new Vector3(0.8f, 0.8f, 0.8f), 1.5f).SetLoops(-1, LoopType.Yoyo);
        }
    }


    /// <summary>
    /// Starts a normal battle. The panels are first switched off, then the battle root, its Battle
    /// panel and the ship battle object are switched back on, so components on objects that were
    /// already active get OnDisable and OnEnable again. The preview ship and the preparation panel
    /// stay hidden. The first argument goes to StartBattle unchanged (callers pass the chapter
    /// index), together with the selected shield, or 1001 when none was chosen.
    /// </summary>
    public void StarBattleDataTunring(int effectValue, int existTime = 0)
    {
        battleObj.SetActive(false);
        battleStart.SetActive(false);
        battleEnd.SetActive(false);
        shipBattleObj.SetActive(false);
        battlePre.gameObject.SetActive(false);
        battleStart.SetActive(true);
        shipshowObj.SetActive(false);
        battlePre.transform.Find("Buttons").Find("StartBattle").transform.GetComponent<Button>().enabled = true;
        battleObj.gameObject.SetActive(true);
        battleObj.gameObject.SetActive(true);
        shipBattleObj.SetActive(true);
        // Switches the background music to track 0, while the main screen uses track 1; an active
        // Main Camera carrying a SoundManager is required.
        GameObject.Find("Main Camera").GetComponent<SoundManager>().ChangeGameBgm(0);
        shipBattleObj.GetComponent<Done_GameController>()
            .StartBattle(effectValue, _selectSheildId > 0 ? _selectSheildId : 1001, existTime);
    }

    /// <summary>
    /// Same panel sequence as StarBattleDataTunring, but it starts the guide battle; StepMainScreen
    /// takes this path while the FIRSTCHALLENGE key has never been saved.
    /// </summary>
    public void StarBattleDataGuideTunring()
    {
        battleObj.SetActive(false);
        battleStart.SetActive(false);
        battleEnd.SetActive(false);
        shipBattleObj.SetActive(false);
        battlePre.gameObject.SetActive(false);
        battleStart.SetActive(true);
        shipshowObj.SetActive(false);
        battlePre.transform.Find("Buttons").Find("StartBattle").transform.GetComponent<Button>().enabled = true;
        battleObj.gameObject.SetActive(true);
        battleObj.gameObject.SetActive(true);
        shipBattleObj.SetActive(true);
        GameObject.Find("Main Camera").GetComponent<SoundManager>().ChangeGameBgm(0);
        shipBattleObj.GetComponent<Done_GameController>().StartBattleGuide();
    }


    /// <summary>
    /// Builds the preparation panel for the 0-based chapter index charaterIndex. A negative
    /// existTime requests the compensation deal: cards are drawn, applied at once and flown into
    /// the owned-gain button, and the normal three-card deal waits until the player taps the
    /// compensation panel. Otherwise the three cards are dealt straight away. In both cases a new
    /// preview ship is spawned, the shield and skill buttons are rebuilt, and the GuangGao and
    /// start buttons get their listeners only after 2 s timers.
    /// </summary>
    public void StartbattlePre(int charaterIndex, int existTime = 0)
    {
        battleObj.SetActive(false);
        battleStart.SetActive(false);
        battleEnd.SetActive(false);
        battleObj.transform.Find("BattleJiesuan").gameObject.SetActive(false);
        shipBattleObj.SetActive(false);
        battlePre.gameObject.SetActive(true);
        if (battleObj != null)
        {
            battleObj.gameObject.SetActive(true);
        }

        shipshowObj.gameObject.SetActive(true);
        var startBattleButton = battlePre.transform.Find("Buttons").Find("StartBattle").transform.GetComponent<Button>();
        // Kept disabled until CARDTOFRONT's 2.5 s deal timer enables it again, so the battle
        // cannot start before a card has been pre-selected into checkdGainEntities.
        startBattleButton.enabled = false;
        ///开启专项补偿  在这儿进行补偿的处理
        if (existTime < 0)
        {
            var compensationObj = battlePre.transform.Find("CompensationCardList");
            compensationObj.gameObject.SetActive(true);
            // The panel becomes tappable only once the last compensation card has finished flying.
            compensationObj.GetComponent<Button>().enabled = false;
            var compensationText = compensationObj.Find("text").GetComponent<TextMeshProUGUI>();
            compensationText.gameObject.SetActive(true);
            var compensationCardCount = 0;
            // Card count per chapter index: 1 gives 5, 2 gives 8, 3 and 4 give 10, 5 and 6 give
            // 14, 7 and 8 give 19, each with its own text key. StepMainScreen sends -1 only for
            // indexes 1 to 8, all of which are listed here.
            switch (charaterIndex)
            {
                case 1:
                    compensationCardCount = 5;
                    compensationText.text = ConstantManager.GetLanguageTextIsExist(
                        _dataManager.allTextEditorsDictionary, "ZJXZ_001").Replace("\\n", "\n");
                    break;
                case 2:
                    compensationCardCount = 8;
                    compensationText.text = ConstantManager.GetLanguageTextIsExist(
                        _dataManager.allTextEditorsDictionary, "ZJXZ_002").Replace("\\n", "\n");
                    break;
                case 3:
                    compensationCardCount = 10;
                    compensationText.text = ConstantManager.GetLanguageTextIsExist(
                        _dataManager.allTextEditorsDictionary, "ZJXZ_003").Replace("\\n", "\n");
                    break;
                case 4:
                    compensationCardCount = 10;
                    compensationText.text = ConstantManager.GetLanguageTextIsExist(
                        _dataManager.allTextEditorsDictionary, "ZJXZ_004").Replace("\\n", "\n");
                    break;
                case 5:
                    compensationCardCount = 14;
                    compensationText.text = ConstantManager.GetLanguageTextIsExist(
                        _dataManager.allTextEditorsDictionary, "ZJXZ_005").Replace("\\n", "\n");
                    break;
                case 6:
                    compensationCardCount = 14;
                    compensationText.text = ConstantManager.GetLanguageTextIsExist(
                        _dataManager.allTextEditorsDictionary, "ZJXZ_006").Replace("\\n", "\n");
                    break;
                case 7:
                    compensationCardCount = 19;
                    compensationText.text = ConstantManager.GetLanguageTextIsExist(
                        _dataManager.allTextEditorsDictionary, "ZJXZ_007").Replace("\\n", "\n");
                    break;
                case 8:
                    compensationCardCount = 19;
                    compensationText.text = ConstantManager.GetLanguageTextIsExist(
                        _dataManager.allTextEditorsDictionary, "ZJXZ_008").Replace("\\n", "\n");
                    break;
            }

            // Counts down from the card count to 1 and uses child i of Back, so Back needs at
            // least count + 1 children (20 for a 19-card chapter); child 0 is not used here.
            if (compensationCardCount > 0)
                for (var i = compensationCardCount; i > 0; i--)
                {
                    var cardBacktrans = compensationObj.Find("Back");
                    cardBacktrans.gameObject.SetActive(true);
                    // Each draw removes the card from PlayerData's pool, so a compensation card
                    // cannot come up again in the three-card deal that follows.
                    var cardGain = GetRandomCompensationCarGain(cardGainEntities);
                    // Type 99 cards use the back sprite of type 4.
                    var tempType = cardGain.Type == 99 ? 4 : cardGain.Type;
                    Debug.LogError("当前的type 是 ： " + tempType);

                    compensationObj.Find("Back").GetChild(i).GetComponent<Image>().sprite =
                        Resources.Load<Sprite>("Package/UIImage/Card/CardBack_" + tempType);

                    // The start delay is 0.1 + (count - i) / 5 seconds, so with 5 cards the
                    // flights start at 0.1, 0.3, 0.5, 0.7 and 0.9 s, one every 0.2 s.
                    CardCompensationFront(compensationObj, i, 0.1f + (compensationCardCount - i) / 5f, cardGain);
                    if (i == 1)
                    {
                        Debug.LogError("-=-=-=-=Back-=-=-=-=-=-=-");
                        // On the last card a timer of 0.6 + (count - 1) / 5 seconds runs. With 5
                        // cards that is 1.4 s, the moment the final card's 0.9 s delay plus its
                        // 0.5 s flight ends. Only then is the panel made tappable; a tap hides it,
                        // deals the three normal cards and hides the Back container.
                        cardBacktrans.DOScale(cardBacktrans.localScale, 0.6f + (compensationCardCount - 1) / 5f)
                            .OnComplete(() =>
                            {
                                compensationObj.GetComponent<Button>().enabled = true;
                                compensationObj.GetComponent<Button>().onClick.RemoveAllListeners();
                                compensationObj.GetComponent<Button>().onClick.AddListener(() =>
                                {
                                    compensationObj.gameObject.SetActive(false);
                                    CARDTOFRONT();
                                    for (var cardIndex = 0;
                                         cardIndex < compensationObj.Find("Back").childCount;
                                         cardIndex++)
                                        cardBacktrans.gameObject.SetActive(false);
                                });
                            });
                    }
                }

            // The start-battle listener wired below reads this variable, so a battle started after
            // compensation gets existTime 0.
            existTime = 0;
        }
        else
        {
            CARDTOFRONT();
        }


        if (shipshowObj.transform.Find("Done_Player") != null)
            ConstantManager.ClearTransform(shipshow.transform.Find("Done_Player"));

        var shipObj = Resources.Load("Prefabs/Done_Player");

        // The new ship must be named Done_Player and must exist before SetStartSheildSkill runs,
        // because SetShieldAllSkill looks up Done_Player/Sheilds under shipshowObj to clear and
        // rebuild the shield display.
        var ship = Instantiate(shipObj, shipshowObj.transform, true) as GameObject;
        ship.name = "Done_Player";
        // Points the preview controller at the new ship; LeanDragTranslate is switched off so the
        // preview ship cannot be dragged.
        shipshowObj.GetComponent<Done_GameController>()._player = ship.transform;
        shipshowObj.GetComponent<Done_GameController>().canChangeSpeed = 1;
        shipshowObj.GetComponent<Done_GameController>().Wall.SetActive(false);
        ship.transform.localPosition = new Vector3(0, 0, 8);
        if (ship.GetComponent<LeanDragTranslate>() != null) ship.GetComponent<LeanDragTranslate>().enabled = false;
        battleObj.transform.Find("Battle").gameObject.SetActive(false);

        // The stage label is (chapter + 1) - (StarArriveIndex - 8 × chapter). StepMainScreen sets
        // StarArriveIndex to chapter × 8 + 1, so chapter index 2 gives 17 and the label 3-1.
        Debug.LogError("当前的章节 ： " + (charaterIndex + 1) + "-" +
                       (PlayerData.GetInstance().StarArriveIndex - 8 * charaterIndex));
        battlePre.transform.Find("Top").Find("text").GetComponent<TextMeshProUGUI>().text = charaterIndex + 1 + "-" +
            (PlayerData.GetInstance().StarArriveIndex - 8 * charaterIndex);
        var sheildItemList = battlePre.transform.Find("SkillPreparationList").gameObject;
        //进行设置可以点击的按钮
        SetStartSheildSkill(sheildItemList);
        ReSetAllSkillInfo();
        //广告按钮的处理
        //通过定时在动画播放完毕之后将点击相应进行替换
        guanggaoButton = battlePre.transform.Find("Buttons").Find("GuangGao").transform.GetComponent<Button>();
        guanggaoButton.onClick.RemoveAllListeners();
        guanggaoButton.enabled = false;
        guanggaoButton.transform.DOLocalMove(guanggaoButton.transform.localPosition, 2f).OnComplete(() =>
        {
            guanggaoButton.enabled = true;
            guanggaoButton.onClick.AddListener(() =>
            {
                guanggaoButton.enabled = false;
                MiSdkManager.Instance.SetMessage();
            });
        });
        // Listeners are removed now and again when the 2 s timer ends, so if StartbattlePre runs
        // again within that window only one start handler is left. The handler disables the
        // button, so a second click cannot start the battle twice.
        startBattleButton.onClick.RemoveAllListeners();
        startBattleButton.transform.DOLocalMove(startBattleButton.transform.localPosition, 2f).OnComplete(() =>
        {
            startBattleButton.onClick.RemoveAllListeners();
            startBattleButton.onClick.AddListener(() =>
            {
                startBattleButton.enabled = false;
                AddStartBattleButtonOnClick(ship, charaterIndex, existTime);
            });
        });
        // Opens the owned-gain box; unlike the start and GuangGao buttons, it works at once.
        var myOwnGainButton = battlePre.transform.Find("Buttons").Find("MyOwnGain").transform.GetComponent<Button>();
        myOwnGainButton.onClick.RemoveAllListeners();
        myOwnGainButton.onClick.AddListener(() => { AddMyOwnGainButtonOnClick(); });
    }


    /// <summary>
    /// Reward path: lights all three selection markers and selects all three dealt cards, which
    /// requires cardGainEntities to hold three entries.
    /// </summary>
    private void AddGuangGaoButtonOnclick(Button guanggaoButton)
    {
        //全部选中
        isAllChecked = true;
        SetPositiveParticle("card_1", true);
        SetPositiveParticle("card_2", true);
        SetPositiveParticle("card_3", true);
        checkdGainEntities.Clear();
        checkdGainEntities.Add(cardGainEntities[0]);
        checkdGainEntities.Add(cardGainEntities[1]);
        checkdGainEntities.Add(cardGainEntities[2]);
    }
    /// <summary>
    /// 查看当前已经拥有的增益
    /// </summary>
    private void AddMyOwnGainButtonOnClick()
    {
        if (!PlayerData.GetInstance().checkKeyIsExistInSaveData(ConstantManager.ISFIRSTBOXSHOW))
        {
            ES3.Save(ConstantManager.ISFIRSTBOXSHOW, 1);
            var guideManager = battlePre.transform.Find("GuideManager").gameObject;
            guideManager.SetActive(true);
            guideManager.GetComponent<GuideManagers>().gameController = gameController;
            guideManager.GetComponent<GuideManagers>().guideList.Clear();
            guideManager.GetComponent<GuideManagers>().currentIndex = 0;
            guideManager.GetComponent<GuideManagers>().isFinish = false;
            ShowGuideMessage(guideManager, 1008);
        }
        battlePre.transform.Find("CharacterBox").gameObject.SetActive(true);
        var chatacterBox = battlePre.transform.Find("CharacterBox");
        var boxContentTransform = chatacterBox.Find("middle/Scroll View/Viewport/Content");

        for (var index = 0; index < PlayerData.GetInstance().GetCurrentCardGainEntities().Count; index++)
        {
            var cardGainEntity = PlayerData.GetInstance().GetCurrentCardGainEntities()[index];
            Debug.LogError("当前卡ID " + cardGainEntity.Id + "  当前卡名字 ： " + cardGainEntity.CardName + "  当前功效  : "
                           + cardGainEntity.CardText + "  增加的值 : " + cardGainEntity.Value);
            //赋值图片
            if (cardGainEntity.Type != 99)
            {
                //加载出来之前， 先进行查询有没有已经存在的卡片，
                //如果有，则数值进行叠加，如果没有，才创建新的卡片

                if (boxContentTransform.Find(cardGainEntity.CardName + "_" + cardGainEntity.Parameter) == null)
                {
                    var temp = Instantiate(Resources.Load("Prefabs/CardEntity"), boxContentTransform) as GameObject;
                    temp.name = cardGainEntity.CardName + "_" + cardGainEntity.Parameter;
                    // Front sprite by type: shield uses 1, skill 2, rock generate 3, rock collect
                    // 4, and any other type 1.
                    switch (cardGainEntity.Type)
                    {
                        case CardTypeEnum.SheildType:
                            temp.GetComponent<Image>().sprite =
                                Resources.Load<Sprite>("Package/UIImage/Card/CardPositive_1");
                            break;
                        case CardTypeEnum.SkillType:
                            temp.GetComponent<Image>().sprite =
                                Resources.Load<Sprite>("Package/UIImage/Card/CardPositive_2");
                            break;
                        case CardTypeEnum.SkillRockGenerate:
                            temp.GetComponent<Image>().sprite =
                                Resources.Load<Sprite>("Package/UIImage/Card/CardPositive_3");
                            break;
                        case CardTypeEnum.RockCollectGainType:
                            temp.GetComponent<Image>().sprite =
                                Resources.Load<Sprite>("Package/UIImage/Card/CardPositive_4");
                            break;
                        default:
                            temp.GetComponent<Image>().sprite =
                                Resources.Load<Sprite>("Package/UIImage/Card/CardPositive_1");
                            break;
                    }

                    var headTransform = temp.transform.Find("head");
                    var cardTextValueText = temp.transform.Find("icons").Find("text").GetComponent<TextMeshProUGUI>();
                    var cardTitletext = temp.transform.Find("Title").GetComponent<TextMeshProUGUI>();
                    // A head slot shows an icon only if TargetId has a non-empty entry at that
                    // index. Shield cards load HD_ icons and the other handled types load JN_
                    // icons; slots past TargetId's length are hidden.
                    for (var headIndex = 0; headIndex < headTransform.childCount; headIndex++)
                    {
                        if (headIndex < cardGainEntity.TargetId.Length &&
                            !string.IsNullOrEmpty(cardGainEntity.TargetId[headIndex]))
                        {
                            headTransform.GetChild(headIndex).gameObject.SetActive(true);
                            if (cardGainEntity.Type == CardTypeEnum.SheildType)
                                headTransform.GetChild(headIndex).GetComponent<Image>().sprite =
                                    Resources.Load<Sprite>("Package/icon/HD_" + cardGainEntity.TargetId[headIndex]);
                            else if (cardGainEntity.Type == CardTypeEnum.SkillType)
                                headTransform.GetChild(headIndex).GetComponent<Image>().sprite =
                                    Resources.Load<Sprite>("Package/icon/JN_" + cardGainEntity.TargetId[headIndex]);
                            else if (cardGainEntity.Type == CardTypeEnum.SkillRockGenerate ||
                                     cardGainEntity.Type == CardTypeEnum.RockCollectGainType)
                                headTransform.GetChild(headIndex).GetComponent<Image>().sprite =
                                    Resources.Load<Sprite>("Package/icon/JN_" + cardGainEntity.TargetId[headIndex]);
                            else if (cardGainEntity.Type == 99)
                                //查看当前有多少数量
                                headTransform.GetChild(headIndex).GetComponent<Image>().sprite =
                                    Resources.Load<Sprite>("Package/icon/JN_" + cardGainEntity.TargetId[headIndex]);
                        }
                        else
                        {
                            //关闭该对象
                            if (headIndex < headTransform.childCount)
                                headTransform.GetChild(headIndex).gameObject.SetActive(false);
                        }
                    }

                    // The shown text is CardText + CardAddSum + CardAddUnit; the merge branch
                    // below parses its number back out of this string.
                    cardTextValueText.text =
                        cardGainEntity.CardText + cardGainEntity.CardAddSum +
                        cardGainEntity.CardAddUnit;
                    cardTitletext.text = cardGainEntity.CardName;
                }
                else
                {
                    var cardEntity = boxContentTransform.Find(
                        cardGainEntity.CardName + "_" + cardGainEntity.Parameter);
                    var cardTextValue = cardEntity.transform.Find("icons").Find("text").GetComponent<TextMeshProUGUI>();
                    // Strips every non-digit from the shown text and parses what remains, so this
                    // holds only while CardText and CardAddUnit contain no digits and CardAddSum
                    // is an integer. Example: with CardText "Speed +", the shown "Speed +5%" gives
                    // 5, and a second gain with CardAddSum "3" rewrites it as "Speed +8%". Text
                    // with no digits makes int.Parse throw.
                    var preValue = int.Parse((Regex.Replace(cardTextValue.text, "[^0-9]+", "")));
                    cardTextValue.text = cardGainEntity.CardText +
                                         (int.Parse(cardGainEntity.CardAddSum) + preValue) +
                                         cardGainEntity.CardAddUnit;
                }
            }
        }

        //添加监听
        chatacterBox.Find("MyOwnGain").GetComponent<Button>().onClick.RemoveAllListeners();
        // Closing hides the box and empties its content, so the next open rebuilds from PlayerData
        // instead of adding onto totals that were already merged. The start button is held
        // disabled through a 1 s timer after closing.
        chatacterBox.Find("MyOwnGain").GetComponent<Button>().onClick.AddListener(() =>
        {
            chatacterBox.gameObject.SetActive(false);
            ConstantManager.ClearTransformChild(boxContentTransform);
            battlePre.transform.Find("Buttons").Find("StartBattle").transform.GetComponent<Button>().enabled = false;
            chatacterBox.DOLocalMove(chatacterBox.transform.localPosition, 1f).OnComplete(() =>
            {
                battlePre.transform.Find("Buttons").Find("StartBattle").transform.GetComponent<Button>().enabled =
                    true;
            });
        });
    }


    /// <summary>
    /// Runs when the start button is clicked after the deal. The layout group is switched off first
    /// so it does not override the card tweens. Selected cards (particle marker on) fly to the
    /// owned-gain button and shrink to 0 over 1 s, and the others flip back. Type 99 selections
    /// unlock their shield skill at once. After a 0.7 s timer the layout returns, the chosen cards
    /// are committed and removed from the pool, the preview ship is destroyed, and the battle
    /// starts with the chapter index and existTime.
    /// </summary>
    private void AddStartBattleButtonOnClick(GameObject ship, int charaterIndex, int existTime)
    {
        battlePre.transform.Find("Bottom").Find("Positive").GetComponent<HorizontalLayoutGroup>().enabled = false;
        //做卡牌的判断  如果当前勾选的是一张卡牌  则进行其余两张的飞入 大小都要变化 但是被选择的一张除外  如果存在两张的时候， 则全部不被添加
        for (var i = 0;
             i <
             battlePre.transform.Find("Bottom").Find("Positive").childCount;
             i++)
            if (battlePre.transform.Find("Bottom").Find("Positive").GetChild(i).Find("particle").gameObject
                    .activeSelf)
            {
                //说明其处于点击状态 
                battlePre.transform.Find("Bottom").Find("Positive").GetChild(i).DOMove(
                    battlePre.transform.Find("Buttons").Find("MyOwnGain").position, 1f).SetEase(Ease.OutCirc);
                battlePre.transform.Find("Bottom").Find("Positive").GetChild(i).DOScale(new Vector3(0, 0, 0), 1f)
                    .SetEase(Ease.OutCirc);
            }
            else
            {
                CardBack(battlePre.transform.Find("Bottom"),
                    battlePre.transform.Find("Bottom").Find("Positive").GetChild(i).name, 0.1f);
            }

        //处理增加增益的卡片是否为护盾卡片
        for (var i = 0; i < checkdGainEntities.Count; i++)
        {
            var tempEntity = checkdGainEntities[i];
            //护盾增益的处理   解锁相应护盾的功能
            if (tempEntity.Type == 99)
            {
                if (!PlayerData.GetInstance().GetUnlockShieldSkillItem()
                        .ContainsKey(int.Parse(tempEntity.TargetId[0])))
                {
                    var tempSheildItem =
                        PlayerData.GetInstance().GetShieldSkillItemById(int.Parse(tempEntity.TargetId[0]));
                    tempSheildItem.Locktag = true;

                    PlayerData.GetInstance().AddToUnlockShieldSkillItem(tempSheildItem);

                    if (battlePre.transform.Find("SheildItemList").Find(tempEntity.TargetId[0]) != null)
                        DOTweenModuleUI
                            .DOFillAmount(
                                battlePre.transform.Find("SheildItemList").Find(tempEntity.TargetId[0])
                                    .transform.Find("process")
                                    .GetComponent<Image>(), 0, tempSheildItem.CurrentTime);
                }
            }
        }

        battlePre.transform.Find("Bottom").DOLocalMove(battlePre.transform.Find("Bottom").localPosition, 0.7f)
            .OnComplete(() =>
            {
                battlePre.transform.Find("Bottom").Find("Positive").GetComponent<HorizontalLayoutGroup>()
                    .enabled = true;
                /////处理卡片的问题
                if (isAllChecked)
                {
                    //遍历整个卡牌并增加所有卡牌
                    for (var i = 0; i < checkdGainEntities.Count; i++)
                    {
                        AddCardGainToList(checkdGainEntities[i]);
                        //获取之后， 另外两张卡片删掉
                        PlayerData.GetInstance().GetCardGainEntityDictionary().Remove(checkdGainEntities[i].Id);
                        Debug.LogError("看看是不是已经去掉了 : " +
                                       PlayerData.GetInstance().GetCardGainEntityDictionary()
                                           .ContainsKey(checkdGainEntities[i].Id));
                    }
                }
                else
                {
                    AddCardGainToList(checkdGainEntities[0]);
                    //获取之后， 另外两张卡片删掉
                    PlayerData.GetInstance().GetCardGainEntityDictionary().Remove(checkdGainEntities[0].Id);
                    Debug.LogError("看看是不是已经去掉了 : " +
                                   PlayerData.GetInstance().GetCardGainEntityDictionary()
                                       .ContainsKey(checkdGainEntities[0].Id));
                }

                // The preview ship is gone and the battle started before the cards are reset. The
                // Positive cards shrunk to 0 above get scale 1 back from CardFront on the next
                // deal.
                Destroy(ship.gameObject);
                gameController.DestoryExtraSkillObj();
                StarBattleDataTunring(charaterIndex, existTime);
                var bottom = battlePre.transform.Find("Bottom");
                SetPositiveParticle("card_1", false);
                SetPositiveParticle("card_2", false);
                SetPositiveParticle("card_3", false);

                CardBack(bottom, "card_1", 0.5f);
                CardBack(bottom, "card_2", 0.5f);
                CardBack(bottom, "card_3", 0.5f);
            });
    }


    /// <summary>
    ///     获取专项奖励的卡牌
    /// </summary>
    /// <returns></returns>
    private CardGainEntity GetRandomCompensationCarGain(List<CardGainEntity> list)
    {
        //数值越小，概率越低  百分比计算
        var tempListDictionary = new List<int>();
        for (var howIndex = 0; howIndex < PlayerData.GetInstance().GetCardGainEntityDictionary().Count; howIndex++)
        {
            tempListDictionary.Add(
                int.Parse(PlayerData.GetInstance().GetCardGainEntityDictionary().ElementAt(howIndex).Value
                    .CardGetProbability));
        }

        var cardIndex = ConstantManager.GetSuitableNumber(tempListDictionary.ToArray());

        var targetGainEntity = PlayerData.GetInstance().GetCardGainEntityDictionary().ElementAt(cardIndex).Value;

        PlayerData.GetInstance().GetCardGainEntityDictionary().Remove(targetGainEntity.Id);
        return targetGainEntity;
    }

    /// <summary>
    /// Places child card of Back at a random local position (x an integer from -472 to 51, y from
    /// -294 to 362) at full scale. It waits time seconds, then flies the card to the owned-gain
    /// button while it shrinks to 0 over 0.5 s. The gain itself is applied immediately, not when
    /// the flight ends.
    /// </summary>
    private void CardCompensationFront(Transform bottom, int card, float time, CardGainEntity gainEntity)
    {
        var randomX = UnityEngine.Random.Range(-472, 52);
        var randomY = UnityEngine.Random.Range(-294f, 362f);
        var randomVector3 = new Vector3(randomX, randomY, 0);
        bottom.Find("Back").GetChild(card).localPosition = randomVector3;
        bottom.Find("Back").GetChild(card).localScale = new Vector3(1, 1, 1);
        bottom.Find("Back").GetChild(card).gameObject.SetActive(true);
        bottom.Find("Back").DOLocalMove(bottom.Find("Back").localPosition, time).OnComplete(() =>
        {
            bottom.Find("Back").GetChild(card).DOMove(
                    battlePre.transform.Find("Buttons").Find("MyOwnGain").position, 0.5f)
                .SetEase(Ease.InCirc);
            bottom.Find("Back").GetChild(card).DOScale(new Vector3(0, 0, 0), 0.5f).SetEase(Ease.InCirc);
        });
        AddExtraCardGainToList(gainEntity);
    }

    /// <summary>
    ///     将卡片放回列表  这种情况存在于 专项随机补给
    /// </summary>
    /// <param name="checkdGainEntity"></param>
    private void AddExtraCardGainToList(CardGainEntity checkdGainEntity)
    {
        if (checkdGainEntity.Type == 99)
        {
            if (!PlayerData.GetInstance().GetUnlockShieldSkillItem()
                    .ContainsKey(int.Parse(checkdGainEntity.TargetId[0])))
            {
                var tempSheildItem =
                    PlayerData.GetInstance().GetShieldSkillItemById(int.Parse(checkdGainEntity.TargetId[0]));

                tempSheildItem.Locktag = true;

                PlayerData.GetInstance().AddToUnlockShieldSkillItem(tempSheildItem);


                if (null != battlePre.transform.Find("SheildItemList").Find(checkdGainEntity.TargetId[0]))
                    DOTweenModuleUI
                        .DOFillAmount(
                            battlePre.transform.Find("SheildItemList").Find(checkdGainEntity.TargetId[0])
                                .transform.Find("process")
                                .GetComponent<Image>(), 0, tempSheildItem.CurrentTime);
            }
        }
        else
        {
            if (!PlayerData.GetInstance().GetCurrentCardGainEntities().Contains(checkdGainEntity))
            {
                PlayerData.GetInstance().AddCurrentCardGainEntities(checkdGainEntity);
                Debug.LogError("增加了增益 ： " + checkdGainEntity.Id + " ,  " + checkdGainEntity.CardName);
            }
        }
    }


    /// <summary>
    /// Adds a gain only once; Contains uses the entity's equality, so the same entity offered twice
    /// is stored once.
    /// </summary>
    private void AddCardGainToList(CardGainEntity checkdGainEntity)
    {
        if (!PlayerData.GetInstance().GetCurrentCardGainEntities().Contains(checkdGainEntity))
        {
            PlayerData.GetInstance().AddCurrentCardGainEntities(checkdGainEntity);
            Debug.LogError("增加了增益 ： " + checkdGainEntity.Id + " ,  " + checkdGainEntity.CardName);
        }
    }


    //判定当前技能是否可以点击  以及播放CD的动画处理
    private void ReSetAllSkillInfo()
    {
        var sheildItemList = battlePre.transform.Find("SheildItemList").gameObject;
        for (var sheildIndex = 0; sheildIndex < PlayerData.GetInstance().allShieldSkillItems.Count; sheildIndex++)
        {
            var skillItem =
                PlayerData.GetInstance().allShieldSkillItems.ElementAt(sheildIndex).Value;
            var item = sheildItemList.transform.GetChild(sheildIndex);
            item.GetComponent<Image>().sprite = Resources.Load<Sprite>("Package/" + skillItem.SkillIcon);
            item.Find("process").GetComponent<Image>().sprite = Resources.Load<Sprite>("Package/" + skillItem.SkillIcon);
            item.gameObject.name = skillItem.SkillId.ToString();
            if (PlayerData.GetInstance().GetUnlockShieldSkillItem().ContainsKey(skillItem.SkillId))
            {
                //查看其是否为可用状态， 如不可用， 则进行相应处理
                item.GetComponent<Button>().enabled = true;
                item.GetComponent<Button>().onClick.RemoveAllListeners();
                item.GetComponent<Button>().onClick.AddListener(() =>
                {
                    Debug.LogError("=-=-=-=-=-=-=-=-=-=-=-=-=-=- dianjile -=-=-=-=-=-=-=-=-=");
                    if (_skillShowTag)
                    {
                        shipBattleObj.GetComponent<Done_GameController>()
                            .StartHeroTime(skillItem);
                        // The overlay is set full, then drained to 0 over CurrentTime seconds. The
                        // same duration drives the timer that reopens _skillShowTag, so the visual
                        // and the gate end together.
                        item.transform.Find("process").GetComponent<Image>().fillAmount = 1;
                        DOTweenModuleUI.DOFillAmount(
                            item.transform.Find("process")
                                .GetComponent<Image>(), 0, skillItem.CurrentTime);
                        //播放一次动画
                        _skillShowTag = false;
                        item.DOLocalMove(item.localPosition, skillItem.CurrentTime).OnComplete(() =>
                        {
                            _skillShowTag = true;
                        });
                    }
                    /////第一次点击相应技能触发
                    if (!PlayerData.GetInstance().checkKeyIsExistInSaveData(ConstantManager.ISFIRSTSKILLSHOW))
                    {
                        ES3.Save(ConstantManager.ISFIRSTSKILLSHOW, 1);
                        isFirstSkillShow = true;
                        var gudieManager = battlePre.transform.Find("GuideManager").gameObject;
                        gudieManager.SetActive(true);
                        gudieManager.GetComponent<GuideManagers>().gameController = gameController;
                        gudieManager.GetComponent<GuideManagers>().dataManager = _dataManager;
                        gudieManager.GetComponent<GuideManagers>().guideList.Clear();
                        gudieManager.GetComponent<GuideManagers>().currentIndex = 0;
                        gudieManager.GetComponent<GuideManagers>().isFinish = false;
                        gudieManager.GetComponent<GuideManagers>().guideList.Add(new GuideUIList(
                            gudieManager.transform.Find("HpLineMask").gameObject));
                        gudieManager.GetComponent<GuideManagers>().Next(1010);
                    }
                });
            }
            else
            {
                //查看其是否为可用状态， 如不可用， 则进行相应处理
                item.GetComponent<Button>().enabled = false;
                item.transform.Find("process").GetComponent<Image>().fillAmount = 1;
            }
        }
    }


    /// <summary>
    /// Applies the stored shield (1001 while none has been chosen) and gives every
    /// SkillPreparationList child a click handler that selects the shield whose id is the child's
    /// name. Child names must parse as ints and exist as keys in GetAllShieldItem, or the click
    /// throws. The first shield click ever also plays a two-step guide with text keys 1009 and 1010
    /// and records ISFIRSTSHEILD.
    /// </summary>
    private void SetStartSheildSkill(GameObject sheildItemList)
    {
        //默认护盾是基础护盾
        if (_selectSheildId == 0)
            SetShieldAllSkill(1001);
        else
            SetShieldAllSkill(_selectSheildId);
        //初始化应当在这儿做改变
        for (var i = 0; i < sheildItemList.transform.childCount; i++)
        {
            var shieldButton = sheildItemList.transform.GetChild(i);
            shieldButton.GetComponent<Button>().onClick.RemoveAllListeners();
            shieldButton.GetComponent<Button>().onClick.AddListener(() =>
            {
                Debug.Log("现在点击的是 ： " + shieldButton.name);
                SetShieldAllSkill(int.Parse(shieldButton.name));
                //第一次点击相应技能触发
                if (!PlayerData.GetInstance().checkKeyIsExistInSaveData(ConstantManager.ISFIRSTSHEILD))
                {
                    ES3.Save(ConstantManager.ISFIRSTSHEILD, 1);
                    var gudieManager = battlePre.transform.Find("GuideManager").gameObject;
                    gudieManager.SetActive(true);
                    gudieManager.GetComponent<GuideManagers>().gameController = gameController;
                    gudieManager.GetComponent<GuideManagers>().dataManager = _dataManager;
                    gudieManager.GetComponent<GuideManagers>().guideList.Clear();
                    gudieManager.GetComponent<GuideManagers>().currentIndex = 0;
                    gudieManager.GetComponent<GuideManagers>().isFinish = false;
                    gudieManager.GetComponent<GuideManagers>().guideTextKeyList.Clear();
                    gudieManager.GetComponent<GuideManagers>().AddGuideTextKeyList(1009);
                    gudieManager.GetComponent<GuideManagers>().AddGuideTextKeyList(1010);
                    gudieManager.GetComponent<GuideManagers>().guideList.Add(new GuideUIList(
                        gudieManager.transform.Find("FullScreenMask").gameObject));
                    gudieManager.GetComponent<GuideManagers>().guideList.Add(new GuideUIList(
                        gudieManager.transform.Find("FullScreenMask").gameObject));
                    gudieManager.GetComponent<GuideManagers>().Next();
                }
            });
        }
    }

    //将所有的卡片放到正面
    private void CARDTOFRONT(int type = 0)
    {
        var bottom = battlePre.transform.Find("Bottom");
        //将所有的护盾重置时间
        foreach (var item in PlayerData.GetInstance().GetAllShieldItem().Values)
            item.RandomSheildTag = false;

        if (type == 0)
        {
            //读选值
            checkdGainEntities.Clear();
            isAllChecked = false;
            cardGainEntities = new List<CardGainEntity>();
            cardGainEntities.Clear();
            //首先获取随机的卡片池中的卡片信息
            GetRandomCarGain(cardGainEntities);
            GetRandomCarGain(cardGainEntities);
            GetRandomCarGain(cardGainEntities);

            // Flip delays of 1, 1.5 and 2 s stagger the three cards; the 2.5 s timer below fires
            // after the last flip has started.
            CardFront(bottom, "card_1", 1, cardGainEntities[0]);
            CardFront(bottom, "card_2", 1.5f, cardGainEntities[1]);
            CardFront(bottom, "card_3", 2, cardGainEntities[2]);

            // When the timer ends, the GuangGao and start buttons are enabled and card_1 is
            // pre-selected (marker on, entry added), so checkdGainEntities has an entry by the
            // time the start button can be clicked. The first deal ever also plays guide 1007 on
            // the FirstAsterioid step.
            battlePre.transform.Find("Bottom").DOScale(new Vector3(1, 1, 1), 2.5f).OnComplete(() =>
            {
                battlePre.transform.Find("Buttons").Find("GuangGao").transform.GetComponent<Button>().enabled = true;
                battlePre.transform.Find("Buttons").Find("StartBattle").GetComponent<Button>().enabled = true;
                battlePre.transform.Find("Bottom").Find("Positive").Find("card_1").transform.Find("particle")
                    .gameObject.SetActive(true);
                checkdGainEntities.Add(cardGainEntities[0]);
                battlePre.transform.Find("Buttons").Find("StartBattle").transform.GetComponent<Button>().enabled = true;
                if (!PlayerData.GetInstance().checkKeyIsExistInSaveData(ConstantManager.ISFIRSTSHOWCARD))
                {
                    ES3.Save(ConstantManager.ISFIRSTSHOWCARD, 1);
                    var gudieManager = battlePre.transform.Find("GuideManager").gameObject;
                    gudieManager.SetActive(true);
                    gudieManager.GetComponent<GuideManagers>().gameController = gameController;
                    gudieManager.GetComponent<GuideManagers>().dataManager = _dataManager;
                    gudieManager.GetComponent<GuideManagers>().guideList.Clear();
                    gudieManager.GetComponent<GuideManagers>().currentIndex = 0;
                    gudieManager.GetComponent<GuideManagers>().isFinish = false;
                    gudieManager.GetComponent<GuideManagers>().guideList.Add(new GuideUIList(
                        gudieManager.transform.Find("FirstAsterioid").gameObject));
                    gudieManager.GetComponent<GuideManagers>().Next(1007);
                }
            });
        }
        else
        {
            //关掉选择卡的状态
            battlePre.transform.Find("Buttons").Find("GuangGao").transform.GetComponent<Button>().enabled = false;
            battlePre.transform.Find("Buttons").Find("StartBattle").transform.GetComponent<Button>().enabled = false;
            CardBack(bottom, "card_1", 0.5f);
            CardBack(bottom, "card_2", 0.5f);
            CardBack(bottom, "card_3", 0.5f);
        }
    }

    /// <summary>
    /// Adds one weighted-random card from the pool to the list. With more than one card in the pool
    /// it draws an index and lets CheckCardIsAdd redraw on duplicates. With exactly one it adds
    /// that card even if already present, and with an empty pool ElementAt(0) throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    private void GetRandomCarGain(List<CardGainEntity> cardGainEntities)
    {
        //数值越小，概率越低  百分比计算
        //查看有多少了
        var tempListDictionary = new List<int>();
        for (var howIndex = 0; howIndex < PlayerData.GetInstance().GetCardGainEntityDictionary().Count; howIndex++)
        {
            tempListDictionary.Add(
                int.Parse(PlayerData.GetInstance().GetCardGainEntityDictionary().ElementAt(howIndex).Value
                    .CardGetProbability));
        }

        if (tempListDictionary.Count > 1)
        {
            var cardIndex = ConstantManager.GetSuitableNumber(tempListDictionary.ToArray());
            CheckCardIsAdd(cardIndex, cardGainEntities, tempListDictionary);
        }
        else
        {
            var temp = PlayerData.GetInstance().GetCardGainEntityDictionary().ElementAt(0).Value;
            cardGainEntities.Add(temp);
        }
    }


    /// <summary>
    ///     查看是否重复
    /// </summary>
    private void CheckCardIsAdd(int cardIndex, List<CardGainEntity> list, List<int> randomCardList)
    {
        if (PlayerData.GetInstance().GetCardGainEntityDictionary().Count > 0)
        {
            if (list.Contains(PlayerData.GetInstance().GetCardGainEntityDictionary().ElementAt(cardIndex).Value)
                && list.Count < PlayerData.GetInstance().GetCardGainEntityDictionary().Count)
            {
                cardIndex = ConstantManager.GetSuitableNumber(randomCardList.ToArray());
                CheckCardIsAdd(cardIndex, cardGainEntities, randomCardList);
            }
            else
            {
                var temp = PlayerData.GetInstance().GetCardGainEntityDictionary().ElementAt(cardIndex).Value;

                cardGainEntities.Add(temp);
            }
        }
    }


    /// <summary>
    ///     得到护盾的值
    /// </summary>
    /// <param name="shieldItems"></param>
    private void GetRandomShieldItems(List<ShieldItem> shieldItems)
    {
        //获取随机的护盾信息  如果为护盾卡片，则先找到和查询现有的护盾数据  进行赋值 ， 不够则原有的数值进行基础+1  随机投送三个（不重复）
        //获取所有的护盾信息   删掉已经有的护盾信息
        var tempRandom = UnityEngine.Random.Range(0, PlayerData.GetInstance().GetAllShieldItem().Count);

        var tempShieldItem = PlayerData.GetInstance().GetAllShieldItem().ElementAt(tempRandom).Value;

        if (shieldItems.Contains(tempShieldItem))
        {
            GetRandomShieldItems(shieldItems);
            return;
        }

        if (!tempShieldItem.RandomSheildTag)
        {
            if (null != tempShieldItem.CurrentRandomSkillItems)
                tempShieldItem.CurrentRandomSkillItems.Clear();
            GetRandomShieldSkillItems(tempShieldItem);
            GetRandomShieldSkillItems(tempShieldItem);
            GetRandomShieldSkillItems(tempShieldItem);
            GetRandomShieldSkillItems(tempShieldItem);
            tempShieldItem.RandomSheildTag = true;
        }

        shieldItems.Add(tempShieldItem);
    }

    /// <summary>
    ///     从当前护盾装备中取到随机一个技能
    /// </summary>
    /// <returns></returns>
    private void GetRandomShieldSkillItems(ShieldItem shieldItem)
    {
        //获取随机的护盾信息  如果为护盾卡片，则先找到和查询现有的护盾数据  进行赋值 ， 不够则原有的数值进行基础+1  随机投送三个（不重复）
        //获取所有的护盾信息   删掉相应的护盾信息
        var tempRandom = UnityEngine.Random.Range(0, shieldItem.ShieldSkillItems.Count - 1);
        if (null != shieldItem.CurrentRandomSkillItems)
        {
            if (shieldItem.CurrentRandomSkillItems.Contains(shieldItem.ShieldSkillItems[tempRandom]))
            {
                GetRandomShieldSkillItems(shieldItem);
                return;
            }

            shieldItem.CurrentRandomSkillItems.Add(shieldItem.ShieldSkillItems[tempRandom]);
        }
        else
        {
            shieldItem.CurrentRandomSkillItems = new List<ShieldSkillItem>();
            shieldItem.CurrentRandomSkillItems.Add(shieldItem.ShieldSkillItems[tempRandom]);
        }
    }


    /// <summary>
    /// Waits time seconds, using a scale tween to 1 as a timer, then runs the card's ToBack
    /// coroutine on this component, so the flip stops if this object is deactivated.
    /// </summary>
    public void CardBack(Transform bottom, string card, float time)
    {
        bottom.Find("Back").Find(card).DOScale(new Vector3(1, 1, 1), time).OnComplete(() =>
        {
            StartCoroutine(bottom.Find("Back").Find(card).GetComponent<CardRoateController>().ToBack());
        });
    }

    /// <summary>
    /// Dresses one card pair for gainEntity. It sets the front and back sprites by type (types
    /// without a case, including 99, use set 1), the head icons, text and title. It also clears the
    /// card's marker and resets the front to scale 1, because a card selected in the last round was
    /// shrunk to 0. After time seconds it starts the ToFront coroutine.
    /// </summary>
    private void CardFront(Transform bottom, string card, float time, CardGainEntity gainEntity)
    {
        switch (gainEntity.Type)
        {
            case CardTypeEnum.SheildType:
                bottom.Find("Positive").Find(card).GetComponent<Image>().sprite =
                    Resources.Load<Sprite>("Package/UIImage/Card/CardPositive_1");
                bottom.Find("Back").Find(card).GetComponent<Image>().sprite =
                    Resources.Load<Sprite>("Package/UIImage/Card/CardBack_1");
                break;
            case CardTypeEnum.SkillType:
                bottom.Find("Positive").Find(card).GetComponent<Image>().sprite =
                    Resources.Load<Sprite>("Package/UIImage/Card/CardPositive_2");
                bottom.Find("Back").Find(card).GetComponent<Image>().sprite =
                    Resources.Load<Sprite>("Package/UIImage/Card/CardBack_2");
                break;
            case CardTypeEnum.SkillRockGenerate:
                bottom.Find("Positive").Find(card).GetComponent<Image>().sprite =
                    Resources.Load<Sprite>("Package/UIImage/Card/CardPositive_3");
                bottom.Find("Back").Find(card).GetComponent<Image>().sprite =
                    Resources.Load<Sprite>("Package/UIImage/Card/CardBack_3");
                break;
            case CardTypeEnum.RockCollectGainType:
                bottom.Find("Positive").Find(card).GetComponent<Image>().sprite =
                    Resources.Load<Sprite>("Package/UIImage/Card/CardPositive_4");
                bottom.Find("Back").Find(card).GetComponent<Image>().sprite =
                    Resources.Load<Sprite>("Package/UIImage/Card/CardBack_4");
                break;
            default:
                bottom.Find("Positive").Find(card).GetComponent<Image>().sprite =
                    Resources.Load<Sprite>("Package/UIImage/Card/CardPositive_1");
                bottom.Find("Back").Find(card).GetComponent<Image>().sprite =
                    Resources.Load<Sprite>("Package/UIImage/Card/CardBack_1");
                break;
        }

        var headTransform = bottom.Find("Positive").Find(card).Find("head");
        var cardTextValueText = bottom.Find("Positive").Find(card).Find("icons").Find("text")
            .GetComponent<TextMeshProUGUI>();
        var cardTitletext = bottom.Find("Positive").Find(card).Find("Title").GetComponent<TextMeshProUGUI>();
        for (var headIndex = 0; headIndex < headTransform.childCount; headIndex++)
        {
            if (headIndex < gainEntity.TargetId.Length && !string.IsNullOrEmpty(gainEntity.TargetId[headIndex]))
            {
                headTransform.GetChild(headIndex).gameObject.SetActive(true);
                if (gainEntity.Type == CardTypeEnum.SheildType)
                    headTransform.GetChild(headIndex).GetComponent<Image>().sprite =
                        Resources.Load<Sprite>("Package/icon/HD_" + gainEntity.TargetId[headIndex]);
                else if (gainEntity.Type == CardTypeEnum.SkillType)
                    headTransform.GetChild(headIndex).GetComponent<Image>().sprite =
                        Resources.Load<Sprite>("Package/icon/JN_" + gainEntity.TargetId[headIndex]);
                else if (gainEntity.Type == CardTypeEnum.SkillRockGenerate ||
                         gainEntity.Type == CardTypeEnum.RockCollectGainType)
                    headTransform.GetChild(headIndex).GetComponent<Image>().sprite =
                        Resources.Load<Sprite>("Package/icon/JN_" + gainEntity.TargetId[headIndex]);
                else if (gainEntity.Type == 99)
                    //查看当前有多少数量
                    headTransform.GetChild(headIndex).GetComponent<Image>().sprite =
                        Resources.Load<Sprite>("Package/icon/JN_" + gainEntity.TargetId[headIndex]);
            }
            else
            {
                //关闭该对象
                if (headIndex < headTransform.childCount) headTransform.GetChild(headIndex).gameObject.SetActive(false);
            }
        }

        SetPositiveParticle(card, false);
        cardTextValueText.text = gainEntity.CardText + gainEntity.CardAddSum + gainEntity.CardAddUnit;
        cardTitletext.text = gainEntity.CardName;
        battlePre.transform.Find("Bottom").Find("Positive").Find(card).localScale = new Vector3(1, 1, 1);
        bottom.Find("Back").Find(card).DOScale(new Vector3(1, 1, 1), time).OnComplete(() =>
        {
            StartCoroutine(bottom.Find("Back").Find(card).GetComponent<CardRoateController>().ToFront());
        });
        battlePre.transform.Find("Bottom").Find("Positive").Find(card).GetComponent<Button>().onClick
            .RemoveAllListeners();
        // On click, the card shows the first-time guide for its type and, unless all cards are
        // already selected, becomes the only selection.
        battlePre.transform.Find("Bottom").Find("Positive").Find(card).GetComponent<Button>().onClick.AddListener(
            () =>
            {
                SAVEALLGUIDETYPE(gainEntity.Type);
                if (!isAllChecked)
                {
                    checkdGainEntities.Clear();
                    SetPositiveParticle("card_1", false);
                    SetPositiveParticle("card_2", false);
                    SetPositiveParticle("card_3", false);
                    battlePre.transform.Find("Bottom").Find("Positive").Find(card).transform.Find("particle")
                        .gameObject.SetActive(true);
                    // The entry is found by sibling index, so card_1, card_2 and card_3 must be
                    // children 0, 1 and 2 of Positive.
                    checkdGainEntities.Add(
                        cardGainEntities[
                            battlePre.transform.Find("Bottom").Find("Positive").Find(card).transform
                                .GetSiblingIndex()]);
                }
            });
    }

    /// <summary>
    /// Shows the one-time guide for a card type on click: shield 1011, skill 1012, rock generate
    /// 1013, rock collect 1014, type 99 1015. Each is recorded under its CARD_TYPE key after
    /// showing. The guide manager's list and index are reset on every click, even when no guide is
    /// due, but the object is activated only when a guide is shown.
    /// </summary>
    private void SAVEALLGUIDETYPE(int gainEntityType)
    {
        var gudieManager = battlePre.transform.Find("GuideManager").gameObject;
        gudieManager.GetComponent<GuideManagers>().gameController = gameController;
        gudieManager.GetComponent<GuideManagers>().dataManager = _dataManager;
        gudieManager.GetComponent<GuideManagers>().guideList.Clear();
        gudieManager.GetComponent<GuideManagers>().currentIndex = 0;
        switch (gainEntityType)
        {
            case CardTypeEnum.SheildType:
                if (!PlayerData.GetInstance().checkKeyIsExistInSaveData(ConstantManager.CARD_TYPE_1))
                {
                    gudieManager.SetActive(true);
                    gudieManager.GetComponent<GuideManagers>().isFinish = false;
                    ShowGuideMessage(gudieManager, 1011);
                    ES3.Save(ConstantManager.CARD_TYPE_1, 1);
                }

                break;
            case CardTypeEnum.SkillType:
                if (!PlayerData.GetInstance().checkKeyIsExistInSaveData(ConstantManager.CARD_TYPE_2))
                {
                    gudieManager.SetActive(true);
                    gudieManager.GetComponent<GuideManagers>().isFinish = false;
                    ShowGuideMessage(gudieManager, 1012);
                    ES3.Save(ConstantManager.CARD_TYPE_2, 1);
                }

                break;
            case CardTypeEnum.SkillRockGenerate:
                if (!PlayerData.GetInstance().checkKeyIsExistInSaveData(ConstantManager.CARD_TYPE_3))
                {
                    gudieManager.SetActive(true);
                    gudieManager.GetComponent<GuideManagers>().isFinish = false;
                    ShowGuideMessage(gudieManager, 1013);
                    ES3.Save(ConstantManager.CARD_TYPE_3, 1);
                }

                break;
            case CardTypeEnum.RockCollectGainType:
                if (!PlayerData.GetInstance().checkKeyIsExistInSaveData(ConstantManager.CARD_TYPE_4))
                {
                    gudieManager.SetActive(true);
                    gudieManager.GetComponent<GuideManagers>().isFinish = false;
                    ShowGuideMessage(gudieManager, 1014);
                    ES3.Save(ConstantManager.CARD_TYPE_4, 1);
                }

                break;
            case 99:
                if (!PlayerData.GetInstance().checkKeyIsExistInSaveData(ConstantManager.CARD_TYPE_99))
                {
                    gudieManager.SetActive(true);
                    gudieManager.GetComponent<GuideManagers>().isFinish = false;
                    ShowGuideMessage(gudieManager, 1015);
                    ES3.Save(ConstantManager.CARD_TYPE_99, 1);
                }

                break;
        }
    }


    /// <summary>
    /// The particle child is the selection marker; AddStartBattleButtonOnClick reads its active
    /// state to decide which cards fly to the owned-gain button.
    /// </summary>
    public void SetPositiveParticle(string name, bool activeTag = false)
    {
        if (!activeTag)
            battlePre.transform.Find("Bottom").Find("Positive").Find(name).transform.Find("particle").gameObject
                .SetActive(false);
        else
            battlePre.transform.Find("Bottom").Find("Positive").Find(name).transform.Find("particle").gameObject
                .SetActive(true);
    }


    private void Update()
    {
        // F9 saves a screenshot named with a random number from 0 to 999.
        if (Input.GetKeyDown(KeyCode.F9))
        {
            Debug.Log("1111111111111111111111111111111111111111111");
            ScreenCapture.CaptureScreenshot(UnityEngine.Random.Range(0, 1000) + ".png");
        }
    }


    /// <summary>
    /// Records the shield, clears the preview ship's Sheilds children, maps the id to
    /// gameController.SkillType and rebuilds the preview shield with SheildInit. It then moves the
    /// highlight ring in SkillPreparationList to the child named by the id. The Done_Player preview
    /// ship must exist under shipshowObj, and an id missing from GetAllShieldItem throws
    /// KeyNotFoundException.
    /// </summary>
    public void SetShieldAllSkill(int sheildId)
    {
        _selectSheildId = sheildId;
        var shieldItem = PlayerData.GetInstance().GetAllShieldItem()[sheildId];
        //清理掉展示的物体
        ConstantManager.ClearTransformChild(shipshowObj.transform.Find("Done_Player").Find("Sheilds"));
        // Ids map to themselves except 1006 to 1008 and 1008 to 1006; an unlisted id leaves
        // SkillType as it was.
        switch (sheildId)
        {
            case 1001: //1.5/1.0    预留                               
                gameController.SkillType = 1001;
                break;
            case 1002: //0.5/1.0    每关开始时获得5秒无敌时间 
                gameController.SkillType = 1002;
                break;
            case 1006: //0.8/1.0    每关开始时如果处于合适的伤害区间
                gameController.SkillType = 1008;
                break;
            case 1003: //1.8/1.0    进入重度高温时会进入过热状态 
                gameController.SkillType = 1003;
                break;
            case 1005: //1.2/1.0    消弹概率 
                gameController.SkillType = 1005;
                break;
            case 1008: //2.0/1.0    高温触发动画时再凑出1条或2条 
                gameController.SkillType = 1006;
                break;
            case 1009: //1.8/1.0    进度达到33%， 且血量大于40%
                gameController.SkillType = 1009;
                break;
            case 1004: //1.3/1.0    每隔10秒无视下一次 
                gameController.SkillType = 1004;
                break;
            case 1007: //1.0/1.0    每隔 12 秒恢复 7% 护盾
                gameController.SkillType = 1007;
                break;
        }

        shipshowObj.GetComponent<Done_GameController>().SheildInit(sheildId);
        gameController.DestoryExtraSkillObj();
        if (null != battlePre)
        {
            var skillList = battlePre.transform.Find("SkillPreparationList");
            if (null != skillList)
                if (skillList.childCount > 0)
                {
                    for (var i = 0; i < skillList.childCount; i++)
                        skillList.GetChild(i).Find("skill_ring").gameObject.SetActive(false);
                    // A child named after the id must exist here, or Find returns null and this
                    // line throws.
                    skillList.Find(sheildId.ToString()).Find("skill_ring").gameObject.SetActive(true);
                }
        }
    }

    /// <summary>
    /// Pops the dialog from scale 0 to 1 over 1 s and holds it for 0.5 s with a tween to the same
    /// scale. It then shrinks it over 0.5 s and hides it, about 2 s in total. Null or empty text
    /// keeps the previous message.
    /// </summary>
    public void ShowErrorDialog(string text)
    {
        errorDialog.gameObject.SetActive(true);
        errorDialog.transform.localScale = new Vector3(0, 0, 0);
        if (!string.IsNullOrEmpty(text))
            errorDialog.transform.Find("message").GetComponent<TextMeshProUGUI>().text = text;
        errorDialog.transform.DOScale(new Vector3(1, 1, 1), 1f).OnComplete(() =>
        {
            errorDialog.transform.DOScale(new Vector3(1, 1, 1), 0.5f).OnComplete(() =>
            {
                errorDialog.transform.DOScale(new Vector3(0, 0, 0), 0.5f).OnComplete(() =>
                {
                    errorDialog.gameObject.SetActive(false);
                });
            });
        });
    }


    public void test()
    {
    }

    /// <summary>
    /// Stores each finished game once under BATTLESCORELIST as id to JSON. The rank list is updated
    /// only when the id is new, so saving the same game again, for example from OnDestroy, does not
    /// count it twice. The whole dictionary is loaded and saved back each time.
    /// </summary>
    public void SaveBattleScore(BattleScoreEntity singleGameScore)
    {
        if (ES3.KeyExists(ConstantManager.BATTLESCORELIST))
        {
            var tempDictionary = ES3.Load<Dictionary<string, string>>(ConstantManager.BATTLESCORELIST);
            if (!tempDictionary.ContainsKey(singleGameScore.id))
            {
                //排行榜的存储
                SaveBattleRankScoreList(singleGameScore);

                tempDictionary.Add(singleGameScore.id, JsonUtility.ToJson(singleGameScore));
                ES3.Save(ConstantManager.BATTLESCORELIST, tempDictionary);
            }
        }
        else
        {
            SaveBattleRankScoreList(singleGameScore);

            var tempDictionary = new Dictionary<string, string>();
            tempDictionary.Add(singleGameScore.id, JsonUtility.ToJson(singleGameScore));
            ES3.Save(ConstantManager.BATTLESCORELIST, tempDictionary);
        }
    }

    /// <summary>
    ///     存儲排行榜的信息
    /// </summary>
    /// <param name="singleGameScore"></param>
    private void SaveBattleRankScoreList(BattleScoreEntity singleGameScore)
    {
        if (ES3.KeyExists(ConstantManager.BATTLERANKLIST))
        {
            PlayerData.GetInstance().BattleScoreRankList =
                ES3.Load<List<int>>(ConstantManager.BATTLERANKLIST);
            // If the key exists but loads as null, nothing is written back.
            if (null != PlayerData.GetInstance().BattleScoreRankList)
            {
                if (PlayerData.GetInstance().BattleScoreRankList.Count < 10)
                {
                    PlayerData.GetInstance().BattleScoreRankList.Add((int)singleGameScore.score);
                    PlayerData.GetInstance().BattleScoreRankList.Sort();
                }
                else
                {
                    if (singleGameScore.score > PlayerData.GetInstance().BattleScoreRankList[0])
                    {
                        PlayerData.GetInstance().BattleScoreRankList.RemoveAt(0);
                        PlayerData.GetInstance().BattleScoreRankList.Insert(0, (int)singleGameScore.score);
                        PlayerData.GetInstance().BattleScoreRankList.Sort();
                    }
                }

                ES3.Save(ConstantManager.BATTLERANKLIST, PlayerData.GetInstance().BattleScoreRankList);
            }
        }
        else
        {
            Debug.LogError("存档的排名为 : " + JsonUtility.ToJson(singleGameScore));

            // The first score ever starts a new one-entry list.
            PlayerData.GetInstance().BattleScoreRankList = new List<int>();
            PlayerData.GetInstance().BattleScoreRankList.Add((int)singleGameScore.score);
            PlayerData.GetInstance().BattleScoreRankList.Sort();
            ES3.Save(ConstantManager.BATTLERANKLIST, PlayerData.GetInstance().BattleScoreRankList);
        }
    }

    private void OnDestroy()
    {
        // Saves the current game's score if one is still set; GoToStartObj clears it, so after a
        // return to the start screen nothing is saved here.
        if (null != PlayerData.GetInstance().SingleGameScore) SaveBattleScore(PlayerData.GetInstance().SingleGameScore);
    }

    /// <summary>
    /// Returns to the start screen and resets the run. It clears the current gains, the card pool
    /// and the unlocked shield skills, then unlocks only shield skill 1002 again. The pool is
    /// refilled from DataManager, so cards removed by earlier draws can be dealt again, and
    /// StepMainScreen then rebuilds the chapter picker.
    /// </summary>
    public void GoToStartObj()
    {
        battleObj.SetActive(false);
        dataCanvas.transform.Find("StartObj").gameObject.SetActive(true);
        PlayerData.GetInstance().SingleGameScore = null;
        battleObj.transform.Find("BattleJiesuan").gameObject.SetActive(false);
        battleObj.transform.Find("Battle").gameObject.SetActive(false);
        PlayerData.GetInstance().GetCurrentCardGainEntities().Clear();
        PlayerData.GetInstance().GetCardGainEntityDictionary().Clear();
        PlayerData.GetInstance().GetUnlockShieldSkillItem().Clear();
        PlayerData.GetInstance()
            .AddToUnlockShieldSkillItem(PlayerData.GetInstance().GetShieldSkillItemById(1002));
        for (var index = 0;
             index < _dataManager.cardgainDictionary.Count;
             index++)
        {
            var cardGainEntity = _dataManager.cardgainDictionary.ElementAt(index).Value;
            PlayerData.GetInstance().AddCardGainEntityDictionary(cardGainEntity);
        }

        StepMainScreen();
    }

    /// <summary>
    /// Makes every SkillPreparationList button non-interactable for CurrentTime seconds, counted in
    /// whole seconds and rounded up: 2.5 gives three 1 s waits, and 0 or less gives none.
    /// WaitForSeconds follows Time.timeScale, so at the 0.01 scale set by
    /// BattleSettingDialogTimeScale each second lasts 100 real seconds.
    /// </summary>
    public IEnumerator CoolDownTime(ShieldSkillItem item)
    {
        var SkillPreparationList = battlePre.transform.Find("SkillPreparationList");
        for (var i = 0; i < SkillPreparationList.childCount; i++)
            SkillPreparationList.GetChild(i).GetComponent<Button>().interactable = false;
        for (var i = 0; i < item.CurrentTime; i++)
        {
            yield return new WaitForSeconds(1f);
        }

        for (var i = 0; i < SkillPreparationList.childCount; i++)
            SkillPreparationList.GetChild(i).GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Rebuilds the start screen when dataCanvas is set. It fades out the entry mask, lists nine
    /// chapters (unlocked up to PlayerData.CharacterIndex, with the current one pre-selected), and
    /// wires the chapter picker, settings and start buttons. selectCharacter is a local shared by
    /// all these listeners, so it holds the pick between clicks.
    /// </summary>
    public void StepMainScreen()
    {
        if (dataCanvas != null)
        {
            var selectCharacter = 0;
            PlayerData.GetInstance().LoadEventData();
            GameObject.Find("Main Camera").GetComponent<SoundManager>().ChangeGameBgm(1);
            var canvas = dataCanvas.transform.Find("StartObj").transform.Find("ImageMask").gameObject;
            canvas.transform.GetChild(0).gameObject.SetActive(false);
            // The mask fades to transparent over 0.5 s and stops catching raycasts at once, so the
            // screen is clickable during the fade.
            canvas.GetComponent<Image>().DOColor(new Color(0, 0, 0, 0), 0.5f);
            canvas.GetComponent<Image>().raycastTarget = false;

            // 获取获得selectCharacter到全局  
            var mainScreen = dataCanvas.transform.Find("StartObj").Find("mainScreen");

            var buttonImage = mainScreen.Find("Buttons").Find("Image").gameObject;
            buttonImage.SetActive(false);
            var chatacterBox = mainScreen.Find("CharacterBox");
            var boxContentTransform = chatacterBox.Find("middle/Scroll View/Viewport/Content");
            var charaterIndex = PlayerData.GetInstance().CharacterIndex; 

            {
                //一次清理一章
                ConstantManager.ClearTransformChild(boxContentTransform);
                Debug.LogError(" charaterIndex  :  " + PlayerData.GetInstance().CharacterIndex);
                // There are always nine chapter entries, and entry i is unlocked when i is at most
                // CharacterIndex. Locked entries have their Button disabled, which the click
                // handler checks.
                for (var i = 0; i < 9; i++)
                {
                    var charaterItem = Resources.Load("Prefabs/CharacterItem");
                    var characterItemObj = Instantiate(charaterItem, boxContentTransform) as GameObject;
                    characterItemObj.transform.Find("text").GetComponent<TextMeshProUGUI>().text = "第 " + (i + 1) + " 章";
                    //Lock  
                    if (i <= charaterIndex)
                    {
                        characterItemObj.transform.Find("bk").GetComponent<Image>().sprite =
                            Resources.Load<Sprite>("Package/UIImage/OtherButton/click_bk");
                        if (i == charaterIndex)
                        {
                            characterItemObj.transform.Find("bk").GetComponent<Image>().sprite =
                                Resources.Load<Sprite>("Package/UIImage/OtherButton/click_check");
                            selectCharacter = i;
                            mainScreen.Find("characterIndex").Find("text").GetComponent<TextMeshProUGUI>().text =
                                "第 " + (selectCharacter + 1) + " 章";
                        }
                    }
                    else
                    {
                        //选中图片进行变更
                        characterItemObj.transform.Find("bk").GetComponent<Image>().sprite =
                            Resources.Load<Sprite>("Package/UIImage/OtherButton/click_lock");
                        characterItemObj.transform.GetComponent<Button>().enabled = false;
                        characterItemObj.transform.Find("lock").gameObject.SetActive(true);
                    }

                    characterItemObj.transform.GetComponent<Button>().onClick.RemoveAllListeners();
                    characterItemObj.transform.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        // Ignored while a box animation runs (_dataManager.isani). The selection
                        // is the clicked entry's sibling index, so the content must hold only
                        // these entries, in order.
                        if (characterItemObj.transform.GetComponent<Button>().enabled && !_dataManager.isani)
                        {
                            DialogHide(chatacterBox, buttonImage);
                            for (var childIndex = 0;
                                 childIndex < boxContentTransform.transform.childCount;
                                 childIndex++)
                            {
                                if (boxContentTransform.transform.GetChild(childIndex).transform.GetComponent<Button>()
                                    .enabled)
                                {
                                    boxContentTransform.transform.GetChild(childIndex).Find("bk")
                                        .GetComponent<Image>().sprite =
                                        Resources.Load<Sprite>(
                                            "Package/UIImage/OtherButton/click_bk");
                                }
                            }

                            characterItemObj.transform.Find("bk").GetComponent<Image>().sprite =
                                Resources.Load<Sprite>(
                                    "Package/UIImage/OtherButton/click_check");
                            selectCharacter = characterItemObj.transform.GetSiblingIndex();
                            mainScreen.Find("characterIndex").Find("text").GetComponent<TextMeshProUGUI>().text =
                                "第 " + (selectCharacter + 1) + " 章";
                        }
                    });
                }
            }

            var characterIndexButton = mainScreen.Find("characterIndex");

            characterIndexButton.GetComponent<Button>().onClick.RemoveAllListeners();
            characterIndexButton.GetComponent<Button>().onClick.AddListener(() =>
            {
                // Open animation, blocked while isani is set. The middle section collapses to 0
                // height, top moves down 338 and the Image part moves up 338. Over 1 s the box
                // then scales to 1 and moves to (0, -131) while all three parts tween back; the
                // last tween clears isani.
                if (!_dataManager.isani)
                {
                    var time = 1f;
                    _dataManager.isani = true;
                    chatacterBox.gameObject.SetActive(true);
                    buttonImage.SetActive(true);
                    var middle = chatacterBox.Find("middle");
                    var up = chatacterBox.Find("top");
                    var bottom = chatacterBox.Find("Image");
                    Vector2? tempSize = middle.GetComponent<RectTransform>().sizeDelta;
                    var height = middle.transform.GetComponent<RectTransform>().rect.height;
                    Debug.LogError("展现现在的height ："    + height);
                    if (tempSize == null) tempSize = middle.GetComponent<RectTransform>().sizeDelta;
                    middle.GetComponent<RectTransform>().sizeDelta = new Vector2(tempSize.Value.x, 0);
                    up.localPosition = new Vector3(up.localPosition.x, up.localPosition.y - 338, 0);
                    bottom.localPosition =
                        new Vector3(bottom.localPosition.x, bottom.localPosition.y + 338, 0);

                    DOTween.To(() => { return chatacterBox.transform.localScale; },
                        x => { chatacterBox.transform.localScale = x; },
                        new Vector3(1, 1, 1),
                        time);
                    DOTween.To(() => { return chatacterBox.transform.localPosition; },
                        x => { chatacterBox.transform.localPosition = x; },
                        new Vector3(0, -131, 1),
                        time);
                    DOTween.To(() => middle.GetComponent<RectTransform>().sizeDelta, //起点值
                        y => middle.GetComponent<RectTransform>().sizeDelta = y, tempSize.Value,
                        time);
                    DOTween.To(() => up.localPosition, //起点值
                        y => up.localPosition = y,
                        new Vector3(up.localPosition.x, up.localPosition.y + 338, up.localPosition.z),
                        time);
                    DOTween.To(() => bottom.localPosition, //起点值
                        y => bottom.localPosition = y,
                        new Vector3(bottom.localPosition.x, bottom.localPosition.y - 338, bottom.localPosition.z),
                        time).OnComplete(() => { _dataManager.isani = false; });
                }
            });

            buttonImage.GetComponent<Button>().onClick.RemoveAllListeners();
            // The backdrop image closes the box.
            buttonImage.GetComponent<Button>().onClick.AddListener(() => { DialogHide(chatacterBox, buttonImage); });
            mainScreen.Find("star_bk_small").GetComponent<Button>().onClick.RemoveAllListeners();
            mainScreen.Find("star_bk_small").GetComponent<Button>().onClick.AddListener(() =>
            {
                if (null != dataCanvas.transform.Find("SettingDialog"))
                    dataCanvas.transform.Find("SettingDialog").GetComponent<GameSettingDialog>().Show(0);
            });
            mainScreen.Find("Buttons").Find("StartGame").GetComponent<Button>().onClick.RemoveAllListeners();
            // StarArriveIndex is chapter × 8 + 1, so chapter index 0 starts at 1 and index 3 at
            // 25. Until FIRSTCHALLENGE has been saved, the guide battle runs instead.
            mainScreen.Find("Buttons").Find("StartGame").GetComponent<Button>().onClick.AddListener(() =>
            {
                //首先关闭当前的显示界面
                dataCanvas.transform.Find("StartObj").gameObject.SetActive(false);
                //可第 n 关算法
                PlayerData.GetInstance().StarArriveIndex = selectCharacter * 8 + 1;
                //选择章节以后 取到 相应的关卡  赋值给 starArriveIndex
                if (!ES3.KeyExists(ConstantManager.FIRSTCHALLENGE))
                {
                    StarBattleDataGuideTunring();
                    return;
                }
                // Chapters after the first pass existTime -1, which makes StartbattlePre deal that
                // chapter's compensation cards.
                if (selectCharacter != 0)
                {
                    StartbattlePre(selectCharacter, -1);
                }                    
                else
                {
                    StartbattlePre(selectCharacter);
                }                   
            });
        }
    }

    /// <summary>
    /// Close animation over 0.5 s. It sets isani, squeezes the box to x scale 0.5 and moves it to
    /// (0, -1220), shifting top down and the Image part up by 338. When the part tweens end,
    /// zero-length tweens move them back by 338 so the next open starts from the original layout.
    /// The box stays active and is only moved out of view; the backdrop is hidden when the move
    /// ends.
    /// </summary>
    private void DialogHide(Transform chatacterBox, GameObject buttonImage)
    {
        var time = 0.5f;
        _dataManager.isani = true;
        chatacterBox.gameObject.SetActive(true);

        var middle = chatacterBox.Find("middle");
        var up = chatacterBox.Find("top");
        var bottom = chatacterBox.Find("Image");
        Vector2? tempSize = middle.GetComponent<RectTransform>().sizeDelta;
        var height = middle.transform.GetComponent<RectTransform>().rect.height;
        Debug.LogError("展现现在的height ：" + height);
        DOTween.To(() => { return chatacterBox.transform.localScale; },
            x => { chatacterBox.transform.localScale = x; },
            new Vector3(0.5f, 1, 1),
            time);
        DOTween.To(() => { return chatacterBox.transform.localPosition; },
                x => { chatacterBox.transform.localPosition = x; },
                new Vector3(0, -1220, 1),
                time)
            .OnComplete(() =>
            {
                _dataManager.isani = false;
                buttonImage.SetActive(false);
            });
        DOTween.To(() => middle.GetComponent<RectTransform>().sizeDelta, //起点值
            y => middle.GetComponent<RectTransform>().sizeDelta = y, tempSize.Value,
            time);
        DOTween.To(() => up.localPosition, //起点值
            y => up.localPosition = y,
            new Vector3(up.localPosition.x, up.localPosition.y - 338, up.localPosition.z),
            time);
        DOTween.To(() => bottom.localPosition, //起点值
            y => bottom.localPosition = y,
            new Vector3(bottom.localPosition.x, bottom.localPosition.y + 338, bottom.localPosition.z),
            time).OnComplete(() =>
        {
            _dataManager.isani = false;
            DOTween.To(() => up.localPosition, //起点值
                y => up.localPosition = y,
                new Vector3(up.localPosition.x, up.localPosition.y + 338, up.localPosition.z),
                0);
            DOTween.To(() => bottom.localPosition, //起点值
                y => bottom.localPosition = y,
                new Vector3(bottom.localPosition.x, bottom.localPosition.y - 338, bottom.localPosition.z),
                0);
        });
    }

    public void BattleSettingDialogTimeScale()
    {
        // Slows game time to 1% rather than stopping it, so scaled-time tweens and timers still
        // advance slowly; GameSpeedChange can set it back.
        Time.timeScale = 0.01f;
    }

    /// <summary>
    ///     显示新手引导信息 ，
    ///     播放后都会保存信息
    /// </summary>
    public void ShowGuideMessage(GameObject guideManager, int index)
    {
        guideManager.GetComponent<GuideManagers>().isFinish = false;
        if (guideManager.GetComponent<GuideManagers>().dataManager == null)
            guideManager.GetComponent<GuideManagers>().dataManager = _dataManager;
        guideManager.GetComponent<GuideManagers>().guideList.Add(new GuideUIList(
            guideManager.transform.Find("FullScreenMask").gameObject));
        guideManager.GetComponent<GuideManagers>().Next(index);
    }

    public void GameSpeedChange(float speed)
    {
        // Time.timeScale also scales DOTween's default tweens and the WaitForSeconds used in
        // CoolDownTime.
        Time.timeScale = speed;
    }
    /// <summary>
    /// 安卓返回广告结果
    /// </summary>
    /// <param name="result"></param>
    public void FromAndroidADResulg(string result)
    {
        if("succeed".Equals(result))
        {
            Debug.LogError("-=-=-=-=-=-=-=-            播放成功了");
            if (!battlePre.activeSelf)
            {
                StarBattleDataTunring(gameController._characterIndex, gameController.existTime);
                return;
            }
            AddGuangGaoButtonOnclick(guanggaoButton);
            guanggaoButton.enabled = false;
        }         
        else
        {
            Debug.LogError("-=-=-=-=-=-=-=-            失败了");
        }
    }
}
