/*
 * Holds game-wide settings and small helpers shared as statics. The helpers look up the Chinese
 * text of a text record, pick a weighted random index, and destroy an object or all children of a
 * transform. The public static fields that are not const can be changed by any code at runtime,
 * and every reader sees the change. The string fields are keys for stored data and first-time
 * flags. The const ints are compiled into the code that uses them, so changing them needs a
 * rebuild of that code.
 */
using System;
using System.Collections.Generic;
using cylemex;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public static class ConstantManager
{
    //奖励事件类型
    public const int LONGEVENT = 1;
    /// <summary>
    /// LONGEVENT, MIDDLEEVENT and SHORTEVENT are 1, 2 and 8; FOODWASTE and WATERWASTE share the
    /// value 10.
    /// </summary>
    public const int MIDDLEEVENT = 2;
    public const int SHORTEVENT = 8;
    public const int FOODWASTE = 10;
    public const int WATERWASTE = 10;
    //编辑器的Key语句
    public const int LANGUAGETYPE = 0; //0表示中文
    public const int BATTLELEFTHITSIZ= 3; //剩余飞机个数
    public const int SkillBallGenerateTime = 10;


    /// <summary>
    /// 获取text字本的内容
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    public static string GetLanguageText(TEXT_EDITOR item)
    {
        // Only the Chinese field is read, and LANGUAGETYPE is not consulted, so changing that
        // constant has no effect on this lookup.
        return item.Chinese;
    }

    /// <summary>
    /// 查询当前Dictionary是否存在某个键，有返回结果集，没有，返回null
    /// </summary>
    /// <param name="allTextEditorsDictionary"></param>
    /// <param name="id"></param>
    /// <returns></returns>
    public static string GetLanguageTextIsExist(Dictionary<string, TEXT_EDITOR> allTextEditorsDictionary, string id)
    {
        // Returns null both for a null or empty id and for an id that is not in the dictionary, so
        // callers get null instead of an exception for missing texts; the dictionary itself must
        // not be null once the id is non-empty, or ContainsKey throws.
        if (!string.IsNullOrEmpty(id))
            if (allTextEditorsDictionary.ContainsKey(id))
            {
                return GetLanguageText(allTextEditorsDictionary[id]);
            }
        return null;

    }




    /// <summary>
    /// 根据随机种子获取随机数
    /// </summary>
    /// <param name="arrys"></param>
    /// <returns></returns>
    public static int GetSuitableNumber(int[] arrys)
    {
        // Weighted pick: sum all weights, draw a number in [0, total), then walk the running sums
        // and return the first index whose running sum exceeds the draw. For example, with {1, 3,
        // 6} the total is 10; a draw of 2 fails against 1 and passes against 4, so index 1 is
        // returned, and index i wins with probability arrys[i]/total.
        int totals = 0;

        foreach (int i in arrys)
        {
            totals = totals + i;
        }
        // The int overload of Random.Range excludes its upper bound, so ranNum runs from 0 to
        // totals-1 and the last bucket ends exactly at totals.
        int ranNum = Random.Range(0, totals);
        int nowTotal = 0;
        for (int i = 0; i < arrys.Length; i++)
        {

            nowTotal = nowTotal + arrys[i];
            if (ranNum < nowTotal)
            {
                return i;
            }
        }

        // Reached when the array is empty or its weights sum to zero, because then no running sum
        // can exceed the draw.
        return 0;
    }
    /// <summary>
    /// Destroys the whole GameObject that owns the transform, not just its children; a null
    /// argument is ignored.
    /// </summary>
    public static void ClearTransform(Transform transform)
    {
        if (transform != null)
        {
            UnityEngine.Object.Destroy(transform.gameObject);


        }
    }
    /// <summary>
    /// 清空当前节点下所有子物体
    /// </summary>
    /// <param name="transform"></param>
    public static void ClearTransformChild(Transform transform)
    {
        // Object.Destroy is deferred to the end of the frame, so childCount does not shrink while
        // this loop runs and indexing by i reaches every child; immediate destruction would shift
        // the indices and skip every other child.
        for (int i = 0; i < transform.childCount; i++)
        {
            UnityEngine.Object.Destroy(transform.GetChild(i).gameObject);
        }
    }
    /// <summary>
    /// 流星生成概率
    /// </summary>
    public static int Boxgeneratetime = 10;
    /// <summary>
    /// 当前飞机的血量值
    /// </summary>
    public static int HpValue = 10;

    /// <summary>
    /// Has a save key with the same text, CURRENTMAXSHIPHPVALUE, further down.
    /// </summary>
    public static int currentMaxShipHpValue = 10; 

    /// <summary>
    /// WINGMANCOUNT below is a save key with the same text.
    /// </summary>
    public static int wingmanCount = 10;

    public static float SheildSpeed = 0.4f;
    /// <summary>
    /// SheildSpeed and SlowSpeed are separate fields that both start at 0.4, so either can change
    /// without affecting the other.
    /// </summary>
    public static float SlowSpeed = 0.4f;
    /// <summary>
    /// 用于屏幕爆炸
    /// </summary>
    public static int EXPLOSIONDISTANCE = 100;

    /// <summary>
    /// 用于资源生成
    /// </summary>
    public static int RESCOURCEDISTANCE = 10;

    /// <summary>
    /// 大舰当前血量
    /// </summary>
    public static int LEFTBIGSHIPHP = 20;

    public static float StarSizeBase = 200f;

    /// <summary>
    /// 所有动画速度的比例(动画总时间=人物的持续时间/SpeedRatio，动画速度选项)
    /// </summary>
    public static float SpeedRatio = 1f;
    #region 本地数据存储标志位 
    /// <summary>
    /// 经验事件列表
    /// </summary>
    public static string EXPERIENCEEVENTLIST = "experienceEventList";
    /// <summary>
    /// 存储的游戏文本
    /// </summary>
    public static string SAVETEXTENTITIES = "saveTextEntities";
    /// <summary>
    /// 当前事件线Id
    /// </summary>
    public static string CURRENTEVENTSERIESID = "currentEventseriesId";
    /// <summary>
    /// 当前星球的唯一标志（用于同一场景下，不同星球的处理）
    /// </summary>
    public static string STARARRIVEINDEX = "starArriveIndex";
    /// <summary>
    /// 当前僚机个数
    /// </summary>
    public static string WINGMANCOUNT = "wingmanCount";
    /// <summary>
    /// 背包中累计的资源
    /// </summary>
    public static string ACCUMULATEDRESOURCES = "accumulatedResources";

    /// <summary>
    /// 销毁流星的计数
    /// </summary>
    public static string DESTROYEDMETEORITECOUNT = "destroyedmeteoriteCount";

    /// <summary>
    /// 当前的整体生命值
    /// </summary>
    public static string CURRENTMAXSHIPHPVALUE = "currentMaxShipHpValue";

    /// <summary>
    /// 解锁护盾的列表
    /// </summary>
    public static string AllUNLOCKSHEILD = "allunlocksheild";
    /// <summary>
    /// 是否需要存档
    /// </summary>
    public static string ISSAVE = "issave";
    /// <summary>
    /// 当前战斗波次的下标
    /// </summary>
    public static string BATTLEWAVEINDEX = "battlewaveindex";
    /// <summary>
    /// 是否是第一次卡牌
    /// </summary>
    public static string ISFIRST = "ISFIRST";

    /// <summary>
    /// 血量保存
    /// </summary>
    public static string HP = "hp";
    /// <summary>
    /// 当前分数
    /// </summary>
    public static string  CURRENTSCORE = "currentscore";

    /// <summary>
    /// 战斗成绩
    /// </summary>
    public static string BATTLESCORELIST = "battlescorelist";

    /// <summary>
    /// 战斗成绩（排行）
    /// </summary>
    public static string BATTLERANKLIST = "battleranklist";
    #endregion

    /// <summary>
    /// 最多的Rescource数量
    /// </summary>
    public static int maxRescourceCount = 4;

    /// <summary>
    /// 最少的RescourceShow
    /// </summary>
    public static int lowRescourceCount = 2;


    /// <summary>
    /// 最多爆炸数量
    /// </summary>
    public static int maxExplosionCount = 2;

    /// <summary>
    /// 最少的爆炸数量
    /// </summary>
    public static int lowExplosionCount = 2;




    /// <summary>
    /// 标准战模式
    /// </summary>
    public static int STANDARDBATTLEMODE = 1001;

    /// <summary>
    /// 突击战模式
    /// </summary>
    public static int STRIKEBATTLEMODE = 1002;
    /// <summary>
    /// 防御战
    /// </summary>
    public static int DEFENSIVEBATTLEMODE = 1003;
    /// <summary>
    /// 潜行战
    /// </summary>
    public static int STEALTHBATTLEMODE = 1004;


    /// <summary>
    /// 当前已有的战斗资源
    /// </summary>
    public static int accumulatedResources = 1000;


    public static  string CharacterIndex = "CHARACTERINDEX";

    /// <summary>
    /// 星球唯一标志值（保证同一场景中，不同的星球都会有不同的处理）
    /// </summary>
    public static int STARARRIVEINDEXVALUE = 1;

    /// <summary>
    /// 音乐
    /// </summary>
    public static string MUSCISTATUS = "MusciStatus";

    /// <summary>
    /// 音效
    /// </summary>
    public static string SOUNDSTATUS = "SoundStatus";

    /// <summary>
    ///震动
    /// </summary>
    public static string VIBRATESTATUS = "VibrateStatus";

    /// <summary>
    /// 是否是第一次进入
    /// </summary>
    public static string CARD_TYPE_1 = "CARD_TYPE_1";

    /// <summary>
    /// CARD_TYPE_2 to CARD_TYPE_99 are further stored-flag keys in the same series as CARD_TYPE_1;
    /// each key is just its own name as text.
    /// </summary>
    public static string CARD_TYPE_2 = "CARD_TYPE_2";
    public static string CARD_TYPE_3 = "CARD_TYPE_3";
    public static string CARD_TYPE_4 = "CARD_TYPE_4";
    public static string CARD_TYPE_99 = "CARD_TYPE_99";

    /// <summary>
    /// 第一次显示技能
    /// </summary>
    public static string IS_FIRST_SKILL_SHOW = "IS_FIRST_SKILL_SHOW";
    
    /// <summary>
    /// 是否是第一次显示
    /// </summary>
    public static string ISFIRSTSHOWCARD = "ISFIRSTSHOWCARD";

    /// <summary>
    /// 是否是第一次护盾釋放
    /// </summary>
    public static string ISFIRSTSKILLSHOW = "ISFIRSTSKILLSHOW";
    
    /// <summary>
    /// 找到护盾第一次显示
    /// </summary>
    public static string ISFIRSTSHEILD = "ISFIRSTSHEILD";
    
    /// <summary>
    /// 是否第一次显示的宝箱星球
    /// </summary>
    public static string ISFIRSTBOXSHOW = "ISFIRSTBOXSHOW";

    public static string ISIFIRSTDAOSHU = "ISIFIRSTDAOSHU";

    /// <summary>
    /// 新手战斗，false表示第一次
    /// </summary>
    public static string FIRSTCHALLENGE = "FIRSTCHALLENGE";

    /// <summary>
    /// 小米平台的参数
    /// </summary>
    public static string XIAOMISDKID = "YOUR_XIAOMI_APP_ID";
    public static string XIAOMISDKKEY = "YOUR_XIAOMI_APP_KEY";
    public static string XIAOMISDKSecret = "YOUR_XIAOMI_APP_SECRET";

}
