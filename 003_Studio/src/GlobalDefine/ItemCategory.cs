namespace GlobalDefine
{
	/// <summary>
	/// Item categories (GameDef.PRIZE_TYPE_*) that the quest screens ask for by name.
	/// </summary>
	public enum ItemCategory
	{
		SHIP = GameDef.PRIZE_TYPE_SHIP,
		POSTER = GameDef.PRIZE_TYPE_HERO_WANTED_POSTER,
		FACEOFF_POSTER = GameDef.PRIZE_TYPE_HERO_WANTED_POSTER,
		FEVER_DRINK = GameDef.PRIZE_TYPE_EFFECT,
		RAID_KEY = GameDef.PRIZE_TYPE_RAID_KEY,
	}
}
