namespace GameDefine
{
	/// <summary>
	/// What a home port landmark is (SvLandmarkAllData.type): it says which icon the building shows
	/// and what a tap on that icon opens.
	/// </summary>
	public enum LandmarkType
	{
		Gashapon,
		HeroList,
		Training,
		Transform,
		ResourceGold,
		ResourceMagic,
		ResourceShipDarkGold,
		ResourceShipPresent,
		Dockyard,
		FriendList,
	}
}
