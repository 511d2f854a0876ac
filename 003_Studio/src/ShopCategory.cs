/// <summary>
/// Item categories that the gacha pages pay with or unlock (ItemDef ids).
/// </summary>
public enum ShopCategory
{
	HERO = ItemDef.HERO,
	TICKET = ItemDef.GACHA_TICKET
}
