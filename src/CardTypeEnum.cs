/// <summary>
/// 卡牌的类型，与卡牌图标 CardPositive_n 和存档键 CARD_TYPE_n 的编号一致
/// </summary>
public static class CardTypeEnum
{
    public const int SheildType = 1;//护盾卡
    public const int SkillType = 2;//技能卡
    public const int SkillRockGenerate = 3;//陨石卡
    public const int RockCollectGainType = 4;//资源卡
}
