namespace GameDefine
{
	/// <summary>
	/// What a home port landmark is (SvLandmarkAllData.type): it says which icon the building shows
	/// and what a tap on that icon opens.
	/// </summary>
	public enum LandmarkType
	{
		Gashapon,
		Transform,
		Training,
		// The inn, whose icon opens the hero list (the crew phase looks for the inn as type 3).
		HeroList,
		ResourceGold,
		ResourceMagic,
		ResourceShipDarkGold,
		ResourceShipPresent,
		Dockyard,
		FriendList,
	}
}
