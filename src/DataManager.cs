/*
 * Loads the game's configuration tables at startup, after initialising the MiSdkManager instance.
 * A single coroutine fetches each protobuf data file from StreamingAssets with WWW, deserialises
 * it with protobuf-net and indexes the rows into dictionaries. Several tables also feed the shared
 * PlayerData object with skills, shields and card rewards. The order matters: the text table loads
 * first because later tables resolve names through allTextEditorsDictionary, and the skill list
 * loads before the shields because shields fetch skills by id. getObjUse.StepMainScreen runs only
 * after the last table, so any exception on the way stops the coroutine and the main screen never
 * opens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using DG.Tweening.Plugins.Core.PathCore;
using cylemex;
using UnityEngine;
using UnityEngine.Networking;

public class DataManager : MonoBehaviour
{
    /// <summary>
    /// Reused for every request, so after loading it holds only the last table's download.
    /// </summary>
    public WWW www;
    public TEXT_EDITOR_ARRAY textEditorArray;
    /// <summary>
    /// Keyed by codename as a string; filled at the start of ReadDictionary and used by later
    /// tables to resolve their texts.
    /// </summary>
    public Dictionary<string, TEXT_EDITOR> allTextEditorsDictionary;
	
	private ASTERIOIDSIZEAREA_ARRAY _asterioidsizeareaArray;
    private ASTERIODIDIFFICULT_ARRAY _asteriodidifficultArray;

    public Dictionary<string, ASTERIODIDIFFICULT> asteriodidifficults;

    public Dictionary<string, ASTERIOIDSIZEAREA> asterioidsizeareas;

    public  BATTLESKILLLIST_ARRAY _BattleskilllistArray;

    public Dictionary<string, BATTLESKILLLIST> battleskilllistsDictionary;

    private BATTLEPRE_ARRAY _battlepreArry;
    /// <summary>
    /// The key joins battleId and starIndex as text with no separator, so battleId 3 with starIndex
    /// 12 is stored under "312".
    /// </summary>
    public Dictionary<string, BATTLEPRE> battlePreDictionary;

    /// <summary>
    /// 道具列表
    /// </summary>
    public TOOL_ITEM_ARRAY _itemlistArray;

    public Dictionary<string, TOOL_ITEM> itemlistsDictionary;

    public  BATTLEINDEX_ARRAY BattleindexArray;

    public Dictionary<string, BATTLEINDEX> BattleindexDictionary;

    /// <summary>
    /// 护盾列表
    /// </summary>
    public  SHIELDITEM_ARRAY ShielditemArray;

    /// <summary>
    /// Keyed by ShieldID as an int; the fixed shield ids 1001 to 1004 are read from it right after
    /// it is built.
    /// </summary>
    public Dictionary<int, SHIELDITEM> ShielditemDictionary;

    public  GUIDE_ARRAY guideArray;

    public Dictionary<int, GUIDE> guideDictionary;

    private CARDGAIN_ARRAY cardGainArray;
    /// <summary>
    /// Holds CardGainEntity objects built from the card reward rows, keyed by their Id.
    /// </summary>
    public Dictionary<int, CardGainEntity> cardgainDictionary;

    /// <summary>
    /// Must be set before loading finishes, because ReadDictionary calls StepMainScreen on it as
    /// its last step.
    /// </summary>
    public GetObjUse getObjUse;

    public bool isani;

    // Use this for initialization
    void Start ()
    {
        //增加小米的初始化
        MiSdkManager.Instance.Init();

        //基础资料的读取
        StartCoroutine(ReadDictionary());

    }

    /// <summary>
    /// Every table follows the same steps: start a WWW request, wait one frame at a time until
    /// isDone, wrap the bytes in a MemoryStream and deserialise from it. Each dictionary is created
    /// lazily when its first row arrives, so a table with no rows leaves its dictionary null.
    /// Dictionary.Add throws on a duplicate key, which ends the coroutine at that point.
    /// </summary>
    IEnumerator ReadDictionary()
    {

            // The first yield puts off all loading until the frame after Start.
            yield return null;
 
        www = new WWW(Application.streamingAssetsPath + "/DataConfig/cylemex_text_editor.data");

        while (!www.isDone)
        {
            yield return null;
        }

        // The StreamReader only wraps the MemoryStream: the deserialiser reads its BaseStream
        // directly, and closing the reader also closes that stream.
        StreamReader shipAttributeFileStream = new StreamReader(new MemoryStream(www.bytes));
        textEditorArray = ProtoBuf.Serializer.Deserialize<TEXT_EDITOR_ARRAY>(shipAttributeFileStream.BaseStream);

        foreach (TEXT_EDITOR item in textEditorArray.items)
        {
            if (allTextEditorsDictionary != null)
            {
                allTextEditorsDictionary.Add(item.codename, item);
            }
            else
            {
                allTextEditorsDictionary = new Dictionary<string, TEXT_EDITOR>();
                allTextEditorsDictionary.Add(item.codename, item);
            }
        }
        shipAttributeFileStream.Close();
        yield return null;


        www = new WWW(Application.streamingAssetsPath + "/DataConfig/cylemex_asteriodidifficult.data");

        while (!www.isDone)
        {
            yield return null;
        }
        StreamReader asteriodFileStream = new StreamReader(new MemoryStream(www.bytes));
        _asteriodidifficultArray = ProtoBuf.Serializer.Deserialize<ASTERIODIDIFFICULT_ARRAY>(asteriodFileStream.BaseStream);

        asteriodFileStream.Close();

        foreach (ASTERIODIDIFFICULT item in _asteriodidifficultArray.items)
        {
            if (asteriodidifficults != null)
            {
                asteriodidifficults.Add(item.ID.ToString(), item);
            }
            else
            {
                asteriodidifficults = new Dictionary<string, ASTERIODIDIFFICULT>();
                asteriodidifficults.Add(item.ID.ToString(), item);
            }
        }
        // The yield null between tables spreads the loading across frames instead of doing all of
        // it in one.
        yield return null;
        #region 技能列表

        www = new WWW(Application.streamingAssetsPath + "/DataConfig/cylemex_battleskilllist.data");

        while (!www.isDone)
        { 
            yield return null;
        }
        StreamReader battleskilllistFileStream = new StreamReader(new MemoryStream(www.bytes));
        _BattleskilllistArray = ProtoBuf.Serializer.Deserialize<BATTLESKILLLIST_ARRAY>(battleskilllistFileStream.BaseStream);

        battleskilllistFileStream.Close();

        foreach (BATTLESKILLLIST item in _BattleskilllistArray.items)
        {
            // Each skill row becomes a ShieldSkillItem whose name comes from the text table, or
            // null if the text is missing. The item is registered in PlayerData before the shield
            // section, which looks skills up there by id.
            ShieldSkillItem tempItem=new ShieldSkillItem((int)item.skillID, ConstantManager.GetLanguageTextIsExist(allTextEditorsDictionary, item.skillname), "", (int)item.time, 0, item.icon,false);  

            
            PlayerData.GetInstance().AddAllShieldSkillItem(tempItem);


            if (battleskilllistsDictionary != null)
            {
                battleskilllistsDictionary.Add(item.skillID.ToString(), item);
            }
            else
            {
                battleskilllistsDictionary = new Dictionary<string, BATTLESKILLLIST>();
                battleskilllistsDictionary.Add(item.skillID.ToString(), item);
            }

        }

        #endregion

        www = new WWW(Application.streamingAssetsPath + "/DataConfig/cylemex_asterioidsizearea.data");

        while (!www.isDone)
        {
            yield return null;
        }

        StreamReader asterioidSizeAreaFileStream = new StreamReader(new MemoryStream(www.bytes));
        _asterioidsizeareaArray = ProtoBuf.Serializer.Deserialize<ASTERIOIDSIZEAREA_ARRAY>(asterioidSizeAreaFileStream.BaseStream);

        asterioidSizeAreaFileStream.Close();

        foreach (ASTERIOIDSIZEAREA item in _asterioidsizeareaArray.items)
        {
            if (asterioidsizeareas != null)
            {
                asterioidsizeareas.Add(item.ID.ToString(), item);
            }
            else
            {
                asterioidsizeareas = new Dictionary<string, ASTERIOIDSIZEAREA>();
                asterioidsizeareas.Add(item.ID.ToString(), item);
            }
        }

        yield return null;

        


        #region 道具列表
        www = new WWW(Application.streamingAssetsPath + "/DataConfig/cylemex_tool_item.data");

        while (!www.isDone)
        {
            yield return null;
        }

        StreamReader itemlistFileStream = new StreamReader(new MemoryStream(www.bytes));
        _itemlistArray = ProtoBuf.Serializer.Deserialize<TOOL_ITEM_ARRAY>(itemlistFileStream.BaseStream);

        itemlistFileStream.Close();

        // Only rows with toolType 0 are kept (0 is an item, 1 is a skill, as the comment above
        // says), so skill rows never enter itemlistsDictionary.
        foreach (TOOL_ITEM item in _itemlistArray.items)
        {
            //道具类型(0道具,1技能)
            if (item.toolType == 0)
            {
                if (itemlistsDictionary != null)
                {
                    itemlistsDictionary.Add(item.ID.ToString(), item);
                }
                else
                {
                    itemlistsDictionary = new Dictionary<string, TOOL_ITEM>();
                    itemlistsDictionary.Add(item.ID.ToString(), item);
                }
            }
      
        }
        #endregion
        yield return null;
        #region 战斗信息

        www = new WWW(Application.streamingAssetsPath + "/DataConfig/cylemex_battlepre.data");

        while (!www.isDone)
        {
            yield return null;
        }
        StreamReader battlepreFileStream = new StreamReader(new MemoryStream(www.bytes));
        _battlepreArry = ProtoBuf.Serializer.Deserialize<BATTLEPRE_ARRAY>(battlepreFileStream.BaseStream);

        battlepreFileStream.Close();

        foreach (BATTLEPRE item in _battlepreArry.items)
        {
            if (battlePreDictionary != null)
            {
                battlePreDictionary.Add(item.battleId.ToString()+item.starIndex, item);
            }
            else
            {
                battlePreDictionary = new Dictionary<string, BATTLEPRE>();
                battlePreDictionary.Add(item.battleId.ToString() + item.starIndex, item);
            }
        }
        #endregion

        yield return null;
        #region 关卡难度表


        www = new WWW(Application.streamingAssetsPath + "/DataConfig/cylemex_battleindex.data");

        while (!www.isDone)
        {
            yield return null;
        }
        StreamReader battleindexFileStream = new StreamReader(new MemoryStream(www.bytes));
        BattleindexArray = ProtoBuf.Serializer.Deserialize<BATTLEINDEX_ARRAY>(battleindexFileStream.BaseStream);

        battleindexFileStream.Close();

        foreach (BATTLEINDEX item in BattleindexArray.items)
        {
            if (BattleindexDictionary != null)
            {
                BattleindexDictionary.Add(item.ID.ToString(), item);
            }
            else
            {
                BattleindexDictionary = new Dictionary<string, BATTLEINDEX>();
                BattleindexDictionary.Add(item.ID.ToString(), item);
            }
        }

        #endregion

        yield return null;

        #region 护盾系统


        www = new WWW(Application.streamingAssetsPath + "/DataConfig/cylemex_shielditem.data");

        while (!www.isDone)
        {
            yield return null;
        }
        StreamReader shielditemFileStream = new StreamReader(new MemoryStream(www.bytes));
        ShielditemArray = ProtoBuf.Serializer.Deserialize<SHIELDITEM_ARRAY>(shielditemFileStream.BaseStream);

        shielditemFileStream.Close();

        foreach (SHIELDITEM item in ShielditemArray.items)
        {
            if (ShielditemDictionary != null)
            {
                ShielditemDictionary.Add((int)item.ShieldID, item);
            }
            else
            {
                ShielditemDictionary = new Dictionary<int, SHIELDITEM>();
                ShielditemDictionary.Add((int)item.ShieldID, item);
            }
        }

        // The shield ids 1001 to 1004 are fixed, and the loop stops before 1005. Each id must be
        // in ShielditemDictionary, and its name and jianjie keys must be in the text table,
        // because both use the throwing indexer rather than GetLanguageTextIsExist. Its oriSkill
        // must also have been registered as a skill earlier in this coroutine.
        for (int i = 1001; i < 1005; i++)
        {
            SHIELDITEM tempSHIELDITEM = ShielditemDictionary[i];

            List<ShieldSkillItem> tempShieldSkillItems = new List<ShieldSkillItem>();
            // Locktag is set on the skill object held in PlayerData. The same object is added to
            // this shield's skill list and passed to AddToUnlockShieldSkillItem, so all three
            // places see the flag.
            PlayerData.GetInstance().GetShieldSkillItemById((int)tempSHIELDITEM.oriSkill).Locktag = true;
            tempShieldSkillItems.Add(PlayerData.GetInstance().GetShieldSkillItemById((int)tempSHIELDITEM.oriSkill));
            ShieldItem tempItem = new ShieldItem((int)tempSHIELDITEM.ShieldID,ConstantManager.GetLanguageText(allTextEditorsDictionary[tempSHIELDITEM.name]), ConstantManager.GetLanguageText(allTextEditorsDictionary[tempSHIELDITEM.jianjie]),
                (int)tempSHIELDITEM.number, tempSHIELDITEM.unlock, tempSHIELDITEM.oriSkill.ToString(), tempShieldSkillItems,tempSHIELDITEM.icon,false);

            PlayerData.GetInstance().AddAllShieldItem(tempItem);
            PlayerData.GetInstance().AddToUnlockShieldSkillItem(PlayerData.GetInstance().GetShieldSkillItemById((int)tempSHIELDITEM.oriSkill));
        }

        #endregion


        yield return null;

        www = new WWW(Application.streamingAssetsPath + "/DataConfig/cylemex_guide.data");

        while (!www.isDone)
        {
            yield return null;
        }
        StreamReader guideFileStream = new StreamReader(new MemoryStream(www.bytes));
        guideArray = ProtoBuf.Serializer.Deserialize<GUIDE_ARRAY>(guideFileStream.BaseStream);

        guideFileStream.Close();

        foreach (GUIDE item in guideArray.items)
        {
            if (guideDictionary != null)
            {
                guideDictionary.Add((int)item.ID, item);
            }
            else
            {
                guideDictionary = new Dictionary<int, GUIDE>();
                guideDictionary.Add((int)item.ID, item);
            }
        }

        yield return null;

        #region CARD_GAIN
        www = new WWW(Application.streamingAssetsPath + "/DataConfig/cylemex_cardgain.data");

        while (!www.isDone)
        {
            yield return null;
        }
        StreamReader cardgainFileStream = new StreamReader(new MemoryStream(www.bytes));
        cardGainArray = ProtoBuf.Serializer.Deserialize<CARDGAIN_ARRAY>(cardgainFileStream.BaseStream);

        cardgainFileStream.Close();

        for (int i = 0; i < cardGainArray.items.Count; i++)
        {

            CARDGAIN item = cardGainArray.items[i];


              // targetID is split on ';' into an array; name, text1 and text3 go through the text
              // table and become null when missing, while text2 and probability are passed on as
              // plain strings.
              CardGainEntity tempEntity =new CardGainEntity((int) item.ID, (int)item.type, item.targetID.Split(';'), (int)item.parameter, item.value, ConstantManager.GetLanguageTextIsExist(allTextEditorsDictionary, item.name), ConstantManager.GetLanguageTextIsExist(allTextEditorsDictionary, item.text1), item.text2.ToString(), ConstantManager.GetLanguageTextIsExist(allTextEditorsDictionary, item.text3), item.probability.ToString());

            if (cardgainDictionary != null)
            {
                cardgainDictionary.Add(tempEntity.Id,tempEntity);
            }
            else
            {
                cardgainDictionary = new Dictionary<int, CardGainEntity>();
                cardgainDictionary.Add(tempEntity.Id, tempEntity);
            }

            // The same entity object goes into both cardgainDictionary and PlayerData.
            PlayerData.GetInstance().AddCardGainEntityDictionary(tempEntity);
        }
        #endregion

        // Opens the main screen only after every table above has loaded.
        getObjUse.StepMainScreen();   

    }


    // Update is called once per frame
    void Update()
    {

    }

}
