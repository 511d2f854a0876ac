/// <summary>
/// The item kinds that the item box tells apart. Item categories (SvItemData.category) and the
/// use kinds of the item table rows (ClItemData.item_def_id) both take the ItemDef ids.
/// </summary>
public static class ItemTable
{
	public enum ItemCategory
	{
		JOB_CHANGE = global::ItemDef.JOB_CHANGE_MATERIAL,
		EVENT_CHEST = global::ItemDef.EFFECT,
		EQ_WPN_KEEP = global::ItemDef.MONKEY,
		EQ_AMR_KEEP = global::ItemDef.PARROT,
		EQ_ACC_KEEP = global::ItemDef.MONKEY_LADY,
		RESOURCE_TICKET_GOLD = global::ItemDef.GOLD_RESOURCE_TICKET,
		RESOURCE_TICKET_FOOD = global::ItemDef.FOOD_RESOURCE_TICKET,
	}

	public enum ItemDef
	{
		PICKEL = global::ItemDef.STAMINA_RECOVERY_POTION,
		PVP_POTION = global::ItemDef.PVP_RECOVERY_POTION,
		GACHA_TICKET = global::ItemDef.GACHA_TICKET,
		GACHA_TICKET_INV = global::ItemDef.FREE_GACHA_POINT,
		GA_POTION = global::ItemDef.GA_COST_RECOVERY_POTION,
		JOB_CHANGE = global::ItemDef.JOB_CHANGE_MATERIAL,
		EVENT_CHEST = global::ItemDef.EFFECT,
		EQ_WPN_KEEP = global::ItemDef.MONKEY,
		EQ_AMR_KEEP = global::ItemDef.PARROT,
		EQ_ACC_KEEP = global::ItemDef.MONKEY_LADY,
		RESOURCE_TICKET_GOLD = global::ItemDef.GOLD_RESOURCE_TICKET,
		RESOURCE_TICKET_FOOD = global::ItemDef.FOOD_RESOURCE_TICKET,
	}
}
