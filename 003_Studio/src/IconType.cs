/// <summary>
/// The kinds of icon that IconBase.Create builds, each from its own prefab.
/// </summary>
public enum IconType
{
	Hero,
	Crew,
	Item,
	Ship,
	SortieShip,
	Obj,
	ItemLoginBonus,
	ItemRtsResult,
}
