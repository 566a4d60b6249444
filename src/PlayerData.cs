/*
 * Holds one shared player record for the whole process and fills it from the Easy Save 3 store.
 * The static constructor creates the single object, and both Instance and GetInstance return it.
 * LoadEventData is the entry point. When the ISSAVE key exists, it copies each stored value that
 * is present and clears the guide flags. Otherwise GameInitialization sets defaults and raises the
 * guide flags. The shield, skill and card collections start as null and are created by their first
 * Add call, and most getters hand back a new empty collection without keeping it while none
 * exists.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using System.Security.AccessControl;
using System.Globalization;

/// <summary>
/// Not a MonoBehaviour, so it is never attached to a GameObject; every caller shares the one object
/// made in the static constructor.
/// </summary>
public class PlayerData
{

    /// <summary>
    /// instance 感覺這邊必須是static
    /// </summary>
    static readonly PlayerData playerData;
    /// <summary>
    /// player Hp value
    /// </summary>
    private int _hp;
    /// <summary>
    /// 紀錄當前的最大HPValue
    /// </summary>
    private int _currentMaxShipHpValue = ConstantManager.currentMaxShipHpValue;
    /// <summary>
    /// dictionary for all kind of shield item
    /// </summary>
    public Dictionary<int, ShieldItem> allShieldItems;
    /// <summary>
    /// dictionary for all kind of shield skill item
    /// 
    /// </summary>
    public Dictionary<int, ShieldSkillItem> allShieldSkillItems;
    /// <summary>
    /// dictionary for have unlock shield skill item 
    /// </summary>
    public Dictionary<int, ShieldSkillItem> unlockShieldSkillItems;
    /// <summary>
    /// dictionary for all card gain entity
    /// </summary>
    private Dictionary<int, CardGainEntity> _cardGainEntityDictionary;
    /// <summary>
    /// 當前遊戲牌組
    /// </summary>
    private List<CardGainEntity> _currentCardGainEntities;
    /// <summary>
    /// 紀錄的文句
    /// </summary>
    private List<String> _experienceEventList;
    /// <summary>
    /// 單局遊戲破壞的隕石數量
    /// </summary>
    private int _singleDestoryAirplaneCount;
    /// <summary>
    /// 單局遊戲失去血量的次數
    /// </summary>
    private int _singleShipLostHpCount;
    /// <summary>
    /// 單局遊戲中摧毀敵機貓咪被撞死的數量
    /// </summary>
    private int _singleLostCatCounts;
    /// <summary>
    /// 總共死掉的貓咪數量
    /// </summary>
    private int _lostCatCounts;
    /// <summary>
    /// 單局遊戲的分數
    /// </summary>
    private BattleScoreEntity _singleGameScore;
    /// <summary>
    /// 人物的index
    /// </summary>
    private int _characterIndex;
    /// <summary>
    /// 排行榜的集合
    /// </summary>
    private List<int> battleScoreRankList;
    /// <summary>
    /// All six guide flags start false on a fresh object; LoadEventData sets five of them through
    /// SetAllFirstGuideInfo, to false after a saved game and to true on first run.
    /// </summary>
    private bool isFirstGuide = false;
    private bool isFirstStoneGuide = false;
    private bool isFirstDevice = false;
    private bool isFirstShipGuide = false;
    /// <summary>
    /// SetAllFirstGuideInfo never writes this flag, so within this class it changes only through
    /// the IsFirstSkillGuide setter.
    /// </summary>
    private bool isFirstSkillGuide = false;
    private bool isFirstKitGUide = false;

    /// <summary>
    /// 更新引導過
    /// </summary>
    /// <value>The is first elimination.</value>
    public bool IsFirstGuide { get { return isFirstGuide; } set { isFirstGuide = value; } }

    /// <summary>
    /// 是否是第一次消除
    /// </summary>
    public bool IsFirstStoneGuide { get { return isFirstStoneGuide; } set { isFirstStoneGuide = value; } }

    /// <summary>
    /// 是否是第一次使用裝備
    /// </summary>
    /// <value>The is first device.</value>
    public bool IsFirstDevice { get { return isFirstDevice; } set { isFirstDevice = value; } }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="PlayerData"/> is first ship guide.
    /// </summary>
    /// <value><c>true</c> if is first ship guide; otherwise, <c>false</c>.</value>
    public bool IsFirstShipGuide { get { return isFirstShipGuide; } set { isFirstShipGuide = value; } }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="PlayerData"/> is first skill guide.
    /// </summary>
    /// <value><c>true</c> if is first skill guide; otherwise, <c>false</c>.</value>
    public bool IsFirstSkillGuide { get { return isFirstSkillGuide; } set { isFirstSkillGuide = value; } }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="PlayerData"/> is first kit G UIDE.
    /// </summary>
    /// <value><c>true</c> if is first kit G UIDE; otherwise, <c>false</c>.</value>
    public bool IsFirstKitGUide { get { return isFirstKitGUide; } set { isFirstKitGUide = value; } }

    /// <summary>
    /// musci status（default true）
    /// </summary>
    private bool _musciStatus;

    /// <summary>
    /// 音樂的開啟狀態
    /// </summary>
    /// <value>The music status.</value>
    public bool MusciStatus { get { return _musciStatus; } set { _musciStatus = value; } }

    /// <summary>
    /// 音效開啟狀態
    /// </summary>
    private bool _SoundStatus;

    /// <summary>
    /// 音效開啟狀態屬性
    /// </summary>
    /// <value>The sound status.</value>
    public bool SoundStatus { get { return _SoundStatus; } set { _SoundStatus = value; } }


    /// <summary>
    /// 震動的開啟狀態
    /// </summary>
    private bool _vibrateStatus;
    /// <summary>
    /// 震動的狀態屬性
    /// </summary>
    /// <value><c>true</c> if vibrate status; otherwise, <c>false</c>.</value>
    public bool VibrateStatus { get { return _vibrateStatus; } set { _vibrateStatus = value; } }
    /// <summary>
    /// instance
    /// </summary>
    /// <value>The instance.</value>
    internal static PlayerData Instance { get; }

    /// <summary>
    /// Runs once, before the first use of Instance or GetInstance; fields keep their defaults (hp
    /// 0, sound, music and vibrate false, collections null) until LoadEventData runs.
    /// </summary>
    static PlayerData()
    {
        Instance = new PlayerData();
        // playerData and Instance refer to the same object, so GetInstance and Instance can be
        // used interchangeably.
        playerData = Instance;
    }

    /// <summary>
    /// 返回PLAYERDATA
    /// </summary>
    /// <returns>The instance.</returns>
    public static PlayerData GetInstance()
    {
        return playerData;
    }

    /// <summary>
    /// 獲取船隻HPValue
    /// </summary>
    /// <returns>The hp value.</returns>
    public int GetShipHpValue()
    {
        return _hp;
    }

    /// <summary>
    /// 增加飛船HPValue
    /// </summary>
    /// <param name="value">Value.</param>
    public void AddShipHpValue(int value)
    {
        // Clamps the result to the range 0 to _currentMaxShipHpValue. With _hp 3 and a max of 5,
        // adding 4 gives 7, which is above the max, so _hp becomes 5. Adding -6 gives -3, which is
        // below 0, so _hp becomes 0. Adding 1 gives 4, which is kept as is.
        if (_hp + value < 0)
        {
            _hp = 0;
        }
        else if (_hp + value <= _currentMaxShipHpValue)
        {
            _hp += value;
        }
        else
        {
            _hp = _currentMaxShipHpValue;
        }

    }

    /// <summary>
    /// 根據ID獲取保護盾SkillItem
    /// </summary>
    /// <returns>The shield skill item by identifier.</returns>
    /// <param name="skillId">Skill identifier.</param>
    public ShieldSkillItem GetShieldSkillItemById(int skillId)
    {
        // Returns null both when the dictionary was never created and when the id is absent, so
        // callers must check for null.
        if (allShieldSkillItems != null && allShieldSkillItems.ContainsKey(skillId))
        {
            return allShieldSkillItems[skillId];
        }
        return null;
    }

    /// <summary>
    /// 增加保護盾技能
    /// </summary>
    /// <param name="skillItem">Skill item.</param>
    public void AddAllShieldSkillItem(ShieldSkillItem skillItem)
    {
        if (allShieldSkillItems != null)
        {
            // Dictionary.Add throws ArgumentException if this SkillId is already present; unlike
            // AddToUnlockShieldSkillItem, repeats are not skipped here, and a null item throws
            // NullReferenceException.
            allShieldSkillItems.Add(skillItem.SkillId, skillItem);
        }
        else
        {
            allShieldSkillItems = new Dictionary<int, ShieldSkillItem>();
            allShieldSkillItems.Add(skillItem.SkillId, skillItem);
        }
    }


    /// <summary>
    /// 檢查技能是否解鎖
    /// </summary>
    /// <returns>The skill is unlock.</returns>
    /// <param name="skillId">Skill identifier.</param>
    public bool CheckSkillIsUnlock(int skillId)
    {
        // A skill counts as unlocked only if its id is a key in unlockShieldSkillItems; the item's
        // Locktag is not consulted.
        if (unlockShieldSkillItems != null && unlockShieldSkillItems.ContainsKey(skillId))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// 得到解鎖的ShieldItem列表
    /// </summary>
    /// <returns>The unlock shield skill item.</returns>
    public Dictionary<int, ShieldSkillItem> GetUnlockShieldSkillItem()
    {
        if (unlockShieldSkillItems != null)
        {
            return unlockShieldSkillItems;
        }
        else
        {
            // Stores the new dictionary, so entries a caller adds to the returned object become
            // part of the unlocked set.
            return unlockShieldSkillItems = new Dictionary<int, ShieldSkillItem>();
        }
    }

    /// <summary>
    /// 增加進入已經解鎖技能
    /// </summary>
    /// <param name="skillItem">Skill item.</param>
    public void AddToUnlockShieldSkillItem(ShieldSkillItem skillItem)
    {
        if (unlockShieldSkillItems != null)
        {
            // Skipping an existing SkillId stops repeat unlocks from throwing; the first item
            // added for an id is the one kept.
            if (!unlockShieldSkillItems.ContainsKey(skillItem.SkillId))
            {
                unlockShieldSkillItems.Add(skillItem.SkillId, skillItem);
            }
        }
        else
        {
            unlockShieldSkillItems = new Dictionary<int, ShieldSkillItem>();
            unlockShieldSkillItems.Add(skillItem.SkillId, skillItem);
        }
    }

    /// <summary>
    /// step1-根據ShieldID獲取ShieldItem
    /// </summary>
    /// <returns>The current shield item base on identifier.</returns>
    public Dictionary<int, ShieldItem> GetAllShieldItem()
    {
        if (allShieldItems != null)
        {
            return allShieldItems;
        }
        else
        {
            // Unlike GetUnlockShieldSkillItem, this empty dictionary is not stored, so anything
            // added to it is lost; AddAllShieldItem creates the real one.
            return new Dictionary<int, ShieldItem>();
        }
    }

    /// <summary>
    /// 根據ID獲取對應的ShieldItem
    /// </summary>
    /// <returns>The all shield item by identifier.</returns>
    /// <param name="id">Identifier.</param>
    public ShieldItem GetAllShieldItemById(int id)
    {
        if (allShieldItems != null && allShieldItems.ContainsKey(id))
        {
            return allShieldItems[id];
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// 增加ALlShieldItem
    /// </summary>
    /// <param name="item">Item.</param>
    public void AddAllShieldItem(ShieldItem item)
    {
        if (allShieldItems != null)
        {
            // A repeated ShieldId is ignored, and the first stored item stays in place.
            if (!allShieldItems.ContainsKey(item.ShieldId))
            {
                allShieldItems.Add(item.ShieldId, item);
            }

        }
        else
        {
            allShieldItems = new Dictionary<int, ShieldItem>();
            allShieldItems.Add(item.ShieldId, item);

        }
    }


    /// <summary>
    /// Step2-加載JSON資料
    /// </summary>
    public void LoadEventData()
    {
        // ISSAVE decides between restoring a saved game and first-run setup. Each key inside is
        // checked separately, so a partial save restores what it has and leaves the other fields
        // unchanged, but for the three settings, which stay on as on the first run.
        if (checkKeyIsExistInSaveData(ConstantManager.ISSAVE))
        {
            //---------------Save排行榜分數集合-------------//
            if (ES3.KeyExists(ConstantManager.BATTLERANKLIST))
            {
                BattleScoreRankList = ES3.Load<List<int>>(ConstantManager.BATTLERANKLIST);
            }

            //--------------------Star到達的下標----------------//
            if (checkKeyIsExistInSaveData(ConstantManager.STARARRIVEINDEX))
            {
                StarArriveIndex = ES3.Load<int>(ConstantManager.STARARRIVEINDEX);
            }
            //--------------------單局遊戲的分數-----------------//
            if (checkKeyIsExistInSaveData(ConstantManager.CURRENTSCORE))
            {
                string textContent = ES3.Load<string>(ConstantManager.CURRENTSCORE);
                // The score is stored as a JSON string and parsed with JsonUtility. When the key
                // is missing, _singleGameScore keeps its current value, which is null on a fresh
                // object.
                _singleGameScore = JsonUtility.FromJson<BattleScoreEntity>(textContent);
            }
            //----------------------人物的Index-------------------------//
            if (checkKeyIsExistInSaveData(ConstantManager.CharacterIndex))
            {
                CharacterIndex = ES3.Load<int>(ConstantManager.CharacterIndex);
            }
            else
            {
                // Unlike the other keys here, a missing character index is reset to 0 rather than
                // left unchanged.
                CharacterIndex = 0;
            }
            //-----------------------音效的狀態---------------------------//
            SoundStatus = MusciStatus = VibrateStatus = true;
            if (checkKeyIsExistInSaveData(ConstantManager.SOUNDSTATUS))
            {
                SoundStatus = ES3.Load<bool>(ConstantManager.SOUNDSTATUS);
            }
            //---------------------------音樂的狀態----------------------//
            if (checkKeyIsExistInSaveData(ConstantManager.MUSCISTATUS))
            {
                MusciStatus = ES3.Load<bool>(ConstantManager.MUSCISTATUS);
            }
            //---------------------------震動狀態------------------------//
            if (checkKeyIsExistInSaveData(ConstantManager.VIBRATESTATUS))
            {
                VibrateStatus = ES3.Load<bool>(ConstantManager.VIBRATESTATUS);
            }

            //-----------------------設置未解鎖引導的狀態-----------------------//
            GetInstance().SetAllFirstGuideInfo(false);

        }
        else //First OpenGame(只進行一次遊戲的初始化)
        {
            //進行遊戲的初始化
            GameInitialization();

        }
    }

    /// <summary>
    /// 判斷當前key是否存在存檔中
    /// </summary>
    /// <returns><c>true</c>, if key is exist in save data was checked, <c>false</c> otherwise.</returns>
    /// <param name="value">Value.</param>
    public bool checkKeyIsExistInSaveData(string value)
    {
        // ES3.KeyExists with no file argument looks in Easy Save's default save file, the same
        // file every ES3.Load call in this class reads.
        return ES3.KeyExists(value);
    }

    /// <summary>
    /// 更改是否存檔的Tag(使用在遊戲初始化)
    /// </summary>
    /// <param name="value">Value.</param>
    public void ChangeSaveDateTag(int value)
    {
        //更新是否存檔的Tag
        ES3.Save<int>(ConstantManager.ISFIRST, value);
    }

    /// <summary>
    /// 更新卡片獲取的集合
    /// </summary>
    public void AddCardGainEntityDictionary(CardGainEntity cardGainEntity)
    {
        if (_cardGainEntityDictionary != null)
        {
            // Throws ArgumentException on a repeated Id, because no ContainsKey check guards this
            // Add.
            _cardGainEntityDictionary.Add(cardGainEntity.Id, cardGainEntity);
        }
        else
        {
            _cardGainEntityDictionary = new Dictionary<int, CardGainEntity>();
            _cardGainEntityDictionary.Add(cardGainEntity.Id, cardGainEntity);
        }
    }

    /// <summary>
    /// 得到保存的卡片資訊集合
    /// </summary>
    /// <returns>The card gain entity dictionary.</returns>
    public Dictionary<int, CardGainEntity> GetCardGainEntityDictionary()
    {
        if (_cardGainEntityDictionary != null)
        {
            return _cardGainEntityDictionary;
        }
        else
        {
            // Returns a throwaway empty dictionary when none exists; it is not stored.
            return new Dictionary<int, CardGainEntity>();
        }
    }

    /// <summary>
    /// Gets the card gain entity by identifier.
    /// </summary>
    /// <returns>The card gain entity by identifier.</returns>
    /// <param name="id">Identifier.</param>
    public CardGainEntity GetCardGainEntityById(int id)
    {
        if (_cardGainEntityDictionary != null && _cardGainEntityDictionary.ContainsKey(id))
        {
            return _cardGainEntityDictionary[id];
        }
        return null;
    }

    /// <summary>
    /// 設置首次使用組件的標記
    /// </summary>
    /// <param name="guideTag">Guide tag.</param>
    public void SetAllFirstGuideInfo(bool guideTag)
    {
        //引導
        this.isFirstGuide = guideTag;
        //裝備
        this.isFirstDevice = guideTag;
        //飛船
        this.isFirstShipGuide = guideTag;
        //塊
        this.isFirstStoneGuide = guideTag;
        // isFirstSkillGuide is not in this group, so only five of the six guide flags follow
        // guideTag.
        this.isFirstKitGUide = guideTag;
    }

    /// <summary>
    /// 創建遊戲的時候初始化遊戲
    /// </summary>
    public void GameInitialization()
    {
        //留下Instance 能節省讀取的時間
        //遊戲中星星到達的索引
        StarArriveIndex = ConstantManager.STARARRIVEINDEXVALUE;
        //保存當前的主題Index
        CharacterIndex = 0;
        //創建一個嶄新的ScoreENtity
        _singleGameScore = new BattleScoreEntity(System.Guid.NewGuid().ToString("N"), 0, DateTime.Now.ToString(CultureInfo.CurrentCulture), DateTime.Now.ToString(CultureInfo.InvariantCulture));
        //音效的狀態
        if (checkKeyIsExistInSaveData(ConstantManager.SOUNDSTATUS))
        {
            // Even during first-run setup, a stored sound, music or vibrate choice takes
            // precedence over the default true, so a setting saved earlier is kept.
            SoundStatus = ES3.Load<bool>(ConstantManager.SOUNDSTATUS);
        }
        else
        {
            SoundStatus = true;
        }
        //音樂的狀態
        if (checkKeyIsExistInSaveData(ConstantManager.MUSCISTATUS))
        {
            MusciStatus = ES3.Load<bool>(ConstantManager.MUSCISTATUS);
        }
        else
        {
            MusciStatus = true;
        }
        //震動的狀態
        if (checkKeyIsExistInSaveData(ConstantManager.VIBRATESTATUS))
        {
            VibrateStatus = ES3.Load<bool>(ConstantManager.VIBRATESTATUS);
        }
        else
        {
            VibrateStatus = true;
        }

        //--------------------------檢查首次引導--------------------//
        GetInstance().SetAllFirstGuideInfo(true);
    }

    /// <summary>
    /// 獲取當前的卡牌牌組
    /// </summary>
    /// <returns>The current cardgain dictionary.</returns>
    public Dictionary<int, CardGainEntity> CurrentCardgainDictionary()
    {
        // Returns the same stored dictionary as GetCardGainEntityDictionary, or a new empty one
        // that is not stored.
        if (_cardGainEntityDictionary != null)
        {
            return _cardGainEntityDictionary;
        }
        else
        {
            return new Dictionary<int, CardGainEntity>();
        }
    }

    /// <summary>
    /// 得到當前獲得的卡牌
    /// </summary>
    /// <returns>The current card gain entities.</returns>
    public List<CardGainEntity> GetCurrentCardGainEntities()
    {
        // The current deck keeps insertion order; an empty list returned here is not stored, so
        // only AddCurrentCardGainEntities creates the real list.
        if (_currentCardGainEntities != null)
        {
            return _currentCardGainEntities;
        }
        else
        {
            return new List<CardGainEntity>();
        }
    }

    /// <summary>
    /// 增加當前得到的卡牌
    /// </summary>
    /// <param name="item">Item.</param>
    public void AddCurrentCardGainEntities(CardGainEntity item)
    {
        if (_currentCardGainEntities!=null)
        {
            // Lists accept repeats, so the same card can be added more than once, unlike the card
            // dictionary keyed by Id.
            _currentCardGainEntities.Add(item);

        }
        else
        {
            _currentCardGainEntities = new List<CardGainEntity>();
            _currentCardGainEntities.Add(item);
        }
    }

    /// <summary>
    /// Gets or sets the single game score.
    /// </summary>
    /// <value>The single game score.</value>
    public BattleScoreEntity SingleGameScore { get { return _singleGameScore; } set { _singleGameScore = value; } }

    /// <summary>
    /// 角色的Index（比如是選取的是貓咪還是小狗）
    /// </summary>
    /// <value>The index of the character.</value>
    public int CharacterIndex { get { return _characterIndex; } set { _characterIndex = value; } }

    /// <summary>
    /// Gets or sets the star arrive index.
    /// </summary>
    /// <value>The star arrive index.</value>
    private int _starArriveIndex;
    /// <summary>
    /// 星星到達的下標
    /// </summary>
    /// <value>The index of the star arrive.</value>
    public int StarArriveIndex { get { return _starArriveIndex; } set { _starArriveIndex = value; } }

    /// <summary>
    /// 設置排行榜的集合
    /// </summary>
    /// <value>The battle score ran list.</value>
    public List<int> BattleScoreRankList { get { return battleScoreRankList; } set { battleScoreRankList = value; } }

}
