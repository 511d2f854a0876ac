/// <summary>
/// The currencies a purchase is paid in, as the user parameters they are (ItemDef.ID).
/// </summary>
public enum CURRENCY_TYPE
{
	CURRENCY_CP = ItemDef.ID.CP,
}
