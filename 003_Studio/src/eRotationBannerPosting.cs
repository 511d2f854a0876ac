/// <summary>
/// Where a rotation banner group is shown (GameDef.BANNER_DISPLAY_GROUP_*).
/// </summary>
public enum eRotationBannerPosting
{
	SIM_MAIN = GameDef.BANNER_DISPLAY_GROUP_SIM_MAIN,
	TRAVEL_MAP = GameDef.BANNER_DISPLAY_GROUP_TRAVEL_MAP,
}
