/// <summary>
/// is_featured of a login bonus day: 1 marks a featured day (LoginBonusWindow compares with 1).
/// </summary>
public enum LoginBonusTableFeature
{
	IS_FEATURED = 1
}
