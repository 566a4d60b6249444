using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 盾牌的道具
/// </summary>
public class ShieldItem
{
    /// <summary>
    /// 盾牌Id
    /// </summary>
    private int shieldId;
    /// <summary>
    /// 盾牌的名稱
    /// </summary>
    private string shieldName;
    /// <summary>
    /// 盾牌的描述
    /// </summary>
    private string shieldDesc;
    /// <summary>
    /// 盾牌移動的速度
    /// </summary>
    private int moveSpeed;
    /// <summary>
    /// 盾牌旋轉的速度
    /// </summary>
    private int rotateSpeed;
    /// <summary>
    /// 解鎖條件-使用厘米單位
    /// </summary>
    private Vector3 disUnlockValue;
    /// <summary>
    /// 盾牌皮膚的ID
    /// </summary>
    private int skinId;
    /// <summary>
    /// 當前盾牌的持續時間（如果是長期持有的道具 這個值为0）
    /// </summary>
    private int time;
    /// <summary>
    /// 盾牌的索引
    /// </summary>
    private int shieldIndex;
    /// <summary>
    /// 盾牌的數量
    /// </summary>
    private int shieldNumber;
    /// <summary>
    /// 解鎖條件
    /// </summary>
    private uint unlock;
    /// <summary>
    /// 盾牌的初始技能ID
    /// </summary>
    private string oriSkill;
    /// <summary>
    /// 盾牌的技能列表
    /// </summary>
    private List<ShieldSkillItem> shieldSkillItems;
    /// <summary>
    /// 當前隨機出的技能列表
    /// </summary>
    private List<ShieldSkillItem> currentRandomSkillItems;
    /// <summary>
    /// 盾牌的Icon
    /// </summary>
    private string shieldIcon;
    /// <summary>
    /// 是否已經隨機過技能
    /// </summary>
    private bool randomSheildTag;
    /// <summary>
    /// 盾牌ID
    /// </summary>
    /// <value>The shield identifier.</value>
    public int ShieldId { get { return shieldId; } set { shieldId = value; } }
    /// <summary>
    /// 盾牌的名稱
    /// </summary>
    /// <value>The name of the shield.</value>
    public string ShieldName { get { return shieldName; } set { shieldName = value; } }
    /// <summary>
    /// 盾牌的描述
    /// </summary>
    /// <value>The shield desc.</value>
    public string ShieldDesc { get { return shieldDesc; } set { shieldDesc = value; } }
    /// <summary>
    /// 盾牌移動的速度
    /// </summary>
    /// <value>The move speed.</value>
    public int MoveSpeed { get { return moveSpeed; } set { moveSpeed = value; } }
    /// <summary>
    /// 盾牌旋轉的速度
    /// </summary>
    /// <value>The rotate speed.</value>
    public int RotateSpeed { get { return rotateSpeed; } set { rotateSpeed = value; } }
    /// <summary>
    /// 解鎖條件（使用米單位）
    /// </summary>
    /// <value>The dis unlock value.</value>
    public Vector3 DisUnlockValue { get { return disUnlockValue; } set { disUnlockValue = value; } }
    /// <summary>
    /// 皮膚的ID
    /// </summary>
    /// <value>The skin identifier.</value>
    public int SkinId { get { return skinId; } set { skinId = value; } }
    /// <summary>
    /// 當前盾牌的持續時間（如果是長期持有的道具 這個值为-1）
    /// </summary>
    /// <value>The time.</value>
    public int Time{ get{ return time; }set{ time = value; } }
    /// <summary>
    /// 盾牌的索引
    /// </summary>
    /// <value>The index of the shield.</value>
    public int ShieldIndex { get { return shieldIndex; } set { shieldIndex = value; } }
    /// <summary>
    /// 盾牌的技能列表
    /// </summary>
    /// <value>The shield skill items.</value>
    public List<ShieldSkillItem> ShieldSkillItems { get { return shieldSkillItems; } set { shieldSkillItems = value; } }
    /// <summary>
    /// 當前隨機出的技能列表
    /// </summary>
    /// <value>The current random skill items.</value>
    public List<ShieldSkillItem> CurrentRandomSkillItems { get { return currentRandomSkillItems; } set { currentRandomSkillItems = value; } }
    /// <summary>
    /// 是否已經隨機過技能
    /// </summary>
    /// <value><c>true</c> if random sheild tag; otherwise, <c>false</c>.</value>
    public bool RandomSheildTag { get { return randomSheildTag; } set { randomSheildTag = value; } }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:ShieldItem"/> class.
    /// </summary>
    public ShieldItem(int shieldId, string shieldName, string shieldDesc, int shieldNumber, uint unlock, string oriSkill, List<ShieldSkillItem> shieldSkillItems, string shieldIcon, bool randomSheildTag)
    {
        this.shieldId = shieldId;
        this.shieldName = shieldName;
        this.shieldDesc = shieldDesc;
        this.shieldNumber = shieldNumber;
        this.unlock = unlock;
        this.oriSkill = oriSkill;
        this.shieldSkillItems = shieldSkillItems;
        this.shieldIcon = shieldIcon;
        this.randomSheildTag = randomSheildTag;
    }
}
