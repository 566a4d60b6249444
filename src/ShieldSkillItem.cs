/// <summary>
/// 保護盾的技能資訊
/// </summary>
public class ShieldSkillItem
{
    /// <summary>
    /// 技能Id
    /// </summary>
    private int skillId;
    /// <summary>
    /// 技能Skill
    /// </summary>
    private string skillName;
    /// <summary>
    /// 技能描述
    /// </summary>
    private string skillDesc;
    /// <summary>
    /// 解鎖等級
    /// </summary>
    private int unlockLevel;
    /// <summary>
    /// 當前技能的最大持續時間（如果是long重持有的盾牌 時間設置為-1）
    /// </summary>
    private int time;
    /// <summary>
    /// 當前技能的持續時間（如果是long重持有的盾牌 時間設置為-1）
    /// </summary>
    private int currentTime;
    /// <summary>
    /// 冷卻時間（使用秒的單位）
    /// </summary>
    private int coolingTime;
    /// <summary>
    /// 當前剩餘冷卻時間（使用毫秒的單位）
    /// </summary>
    private int currentCoolingTime;
    /// <summary>
    /// 觸發條件（舉例：無敵效果存在  就不會减少血量）
    /// </summary>
    private string triggeringConditions;
    /// <summary>
    /// 技能的索引值(按下對應的技能按鈕來觸發不同的技能效果)--按Q W E R
    /// </summary>
    private int skillIndex;
    /// <summary>
    /// 鎖的狀態
    /// </summary>
    private bool locktag;
    /// <summary>
    /// 技能的Icon
    /// </summary>
    private string skillIcon;
    /// <summary>
    /// 技能的Icon
    /// </summary>
    /// <value>The skill icon.</value>
    public string SkillIcon { get { return skillIcon; } set { skillIcon = value; } }
    /// <summary>
    /// 技能Id
    /// </summary>
    /// <value>The skill identifier.</value>
    public int SkillId { get { return skillId; } set { skillId = value; } }
    /// <summary>
    /// Gets or sets the name of the skill.
    /// </summary>
    /// <value>The name of the skill.</value>
    public string SkillName { get { return skillName; } set { skillName = value; } }
    /// <summary>
    /// Gets or sets the skill desc.
    /// </summary>
    /// <value>The skill desc.</value>
    public string SkillDesc { get { return skillDesc; } set { skillDesc = value; } }
    /// <summary>
    /// Gets or sets the unlock level.
    /// </summary>
    /// <value>The unlock level.</value>
    public int UnlockLevel { get { return unlockLevel; } set { unlockLevel = value; } }
    /// <summary>
    /// Gets or sets the time.
    /// </summary>
    /// <value>The time.</value>
    public int Time { get { return time; } set { time = value; } }
    /// <summary>
    /// Gets or sets the current time.
    /// </summary>
    /// <value>The current time.</value>
    public int CurrentTime { get { return currentTime; } set { currentTime = value; } }
    /// <summary>
    /// Gets or sets the triggering conditions.
    /// </summary>
    /// <value>The triggering conditions.</value>
    public string TriggeringConditions { get { return triggeringConditions; } set { triggeringConditions = value; } }
    /// <summary>
    /// Gets or sets the index of the skill.
    /// </summary>
    /// <value>The index of the skill.</value>
    public int SkillIndex { get { return skillIndex; } set { skillIndex = value; } }
    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="ShieldSkillItem"/> locktag.
    /// </summary>
    /// <value><c>true</c> if locktag; otherwise, <c>false</c>.</value>
    public bool Locktag { get { return locktag; } set { locktag = value; } }
    /// <summary>
    /// Gets or sets the cooling time.
    /// </summary>
    /// <value>The cooling time.</value>
    public int CoolingTime { get { return coolingTime; } set { coolingTime = value; } }
    /// <summary>
    /// Gets or sets the current cooling time.
    /// </summary>
    /// <value>The current cooling time.</value>
    public int CurrentCoolingTime { get { return currentCoolingTime; } set { currentCoolingTime = value; } }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:ShieldSkillItem"/> class.
    /// </summary>
    public ShieldSkillItem() { }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:ShieldSkillItem"/> class.
    /// constructor
    /// </summary>
    /// <param name="skillId">Skill identifier.</param>
    /// <param name="skillName">Skill name.</param>
    /// <param name="skillDesc">Skill desc.</param>
    /// <param name="currentTime">Current time.</param>
    /// <param name="skillIndex">Skill index.</param>
    public ShieldSkillItem(int skillId, string skillName, string skillDesc, int currentTime, int skillIndex, string skillIcon, bool locktag)
    {
        // Assigns through the properties, which simply store each value. SkillId is the key
        // PlayerData uses in both skill dictionaries: AddAllShieldSkillItem throws on a repeated
        // id, while AddToUnlockShieldSkillItem keeps the first item.
        this.SkillId = skillId;
        this.SkillName = skillName;
        this.SkillDesc = skillDesc;
        // Only CurrentTime is set here. Time stays 0, as do UnlockLevel, CoolingTime and
        // CurrentCoolingTime, and TriggeringConditions stays null, so callers must set them
        // through their properties.
        this.CurrentTime = currentTime;
        // Stored as given, with no range check.
        this.SkillIndex = skillIndex;
        // Stored as given, with no check for null or empty.
        this.SkillIcon = skillIcon;
        // Locktag lives only on the item; PlayerData.CheckSkillIsUnlock judges unlocked state by
        // dictionary membership and never reads this flag.
        this.Locktag = locktag;
    }

}
