/// <summary>
/// The item category of unlock records; the values are ItemDef ids.
/// </summary>
public enum DataCategoryID
{
	HERO = ItemDef.HERO,
}
