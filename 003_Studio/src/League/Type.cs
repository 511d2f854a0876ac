namespace League
{
	/// <summary>
	/// リーグの種類: Normal is the PvP league, Special the grand arena league.
	/// The value indexes Define.FIXED_BG_SPRITE and the replay log prefabs.
	/// </summary>
	public enum Type : int
	{
		Normal = 0,
		Special = 1,
		PvP = Normal,
		PVP = Normal,
		GA = Special,
	}
}
