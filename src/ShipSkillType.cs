/// <summary>
/// Integer codes for skill object kinds: extra asteroid, temporary buff, replacement asteroid with
/// or without a collider, and no action.
/// </summary>
public static class ShipSkillType
{
	public static int ExtraObjTag = 0;//额外的陨石 0 
	public static int buffTag = 1;//bufftag 1 技能临时有效
	public static int replaceTag = 2;//替代陨石的标识 2
	public static int replaceIncludeColliderTag = 3;//替代陨石加碰撞
	public static int nothingToDoTag = 4;//本身没得做
}
