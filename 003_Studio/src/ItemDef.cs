/**
	アイテム種別定義.
 */
public class ItemDef
{
	/// <summary>
	/// These are item type codes, passed as item_type to the IconTagDef lookups and compared in
	/// OverWriteItemId there.
	/// </summary>
	public const int GOLD						= 1;
	public const int FOOD						= 2;
	public const int CP							= 3;
	public const int SHIP						= 4;

	public const int SHIP_OBJECT				= 5;
	public const int HERO						= 6;
	public const int CREW						= 7;

	public const int STAMINA_RECOVERY_POTION	= 8;
	public const int PVP_RECOVERY_POTION		= 9;
	public const int GACHA_TICKET				= 10;

	public const int SHIP_DESIGN_DRAWING		= 17;
	public const int HERO_WANTED_POSTER			= 18;

	public const int STAMINA_RECOVERY			= 19;
	public const int LANDMARK					= 20;

	public const int PVP_RECOVERY				= 25;
	public const int FREE_GACHA_POINT			= 26;
	public const int DECORATION_POINT			= 27;
	public const int VIP_POINT					= 28;
	public const int PERIDOT_POINT				= 29;

	public const int GA_COST_RECOVERY_POTION	= 30;
	public const int GA_COST_RECOVERY			= 31;
	public const int TRAVEL_POINT				= 32;
	public const int MY_GUILD_POINT				= 33;
	public const int GUILD_POINT				= 34;
	public const int JOB_CHANGE_MATERIAL		= 35;
	public const int DOCKYARD_POINT				= 36;
	public const int UNIQ_CREW					= 37;
	public const int RENTAL_HERO				= 38;
	public const int SALE_SHIP					= 39;
	public const int GUILD_CHAIN_COST_RECOVERY	= 40;
	public const int CHEST_POINT				= 41;
	public const int KEY						= 42;
	public const int EFFECT 					= 43;
	/// <summary>
	/// The codes are not contiguous: these jump to 100, 200 and 300, and the resource tickets jump
	/// to 1000 and 2000, so the set can't be treated as a range.
	/// </summary>
	public const int MONKEY 					= 100;
	public const int PARROT 					= 200;
	public const int MONKEY_LADY 				= 300;

	public const int GOLD_RESOURCE_TICKET		= 1000;
	public const int FOOD_RESOURCE_TICKET		= 2000;

	/// <summary>
	/// QUEST_RAID_KEY is 90 and sits out of numeric order.
	/// </summary>
	public const int QUEST_RAID_KEY				= 90;

	/// <summary>
	/// The item types that are user parameters, by the codes above.
	/// </summary>
	public enum ID
	{
		/// <summary>
		/// Each enum value equals its int code, so a cast such as (int)ID.GOLD gives 1 and can be
		/// used as an item type. STAMINA and PVP_COST take the recovery codes 19 and 25, not the
		/// potion codes 8 and 9.
		/// </summary>
		GOLD				= ItemDef.GOLD,
		FOOD				= ItemDef.FOOD,
		CP					= ItemDef.CP,
		STAMINA				= ItemDef.STAMINA_RECOVERY,
		PVP_COST			= ItemDef.PVP_RECOVERY,
		FREE_GACHA_POINT	= ItemDef.FREE_GACHA_POINT,
		DECO_POINT			= ItemDef.DECORATION_POINT,
		VIP_POINT			= ItemDef.VIP_POINT,
		PERIDOT_POINT		= ItemDef.PERIDOT_POINT,
		GA_COST				= ItemDef.GA_COST_RECOVERY,
		TRAVEL_POINT		= ItemDef.TRAVEL_POINT,
	}
}
