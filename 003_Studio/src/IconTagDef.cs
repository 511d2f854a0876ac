/*
 * Produces the "<icon=name_size>" markup that embeds a sprite in label text at 20, 24 or 32
 * points. Item lookups first pass the type and id through OverWriteItemId, then read IconTagData
 * from DataTableManager by that pair and append the size; a missing row gives ITEM_BOX_20.
 * Unit-type tags are built by Get_UnitType from a base sprite name plus colour, awakening and
 * job-level suffixes, then wrapped for each size. Resource and scout enums map straight to the
 * public constants, and League formats a sprite name taken from LeagueUtil.
 */
using System;
using UnityEngine;

/// <summary>
/// アイコンの画像タグ定義
/// </summary>
public static partial class IconTagDef
{
	/// <summary>
	/// These are base sprite names with no size or markup; Get_UnitType appends colour and state
	/// suffixes to them before a public overload wraps them in a tag.
	/// </summary>
	private const string HT_CANNON		= "font_hero_type_cannon_icon";
	private const string HT_CASTER		= "font_hero_type_caster_icon";
	private const string HT_DEFENSE		= "font_hero_type_defense_icon";
	private const string HT_FLY			= "font_hero_type_fly_icon";
	private const string HT_GIANT		= "font_hero_type_giant_icon";
	private const string HT_GUNNER		= "font_hero_type_gunner_icon";
	private const string HT_KNIGHT		= "font_hero_type_knight_icon";
	private const string HT_SWORD		= "font_hero_type_sword_icon";
	private const string HT_THIEF		= "font_hero_type_thief_icon";
	private const string HT_HEALER		= "font_hero_type_recover_icon";
	private const string HT_SUPPORT		= "font_hero_type_support_icon";

	// 文字
	public const string ARROW_20		= "<icon=font_arrow_icon_20>";
	/// <summary>
	/// Each public constant below is a finished tag of the form &lt;icon=sprite_size&gt;, so it can
	/// be concatenated into text as it is; most come in 20, 24 and 32 point variants.
	/// </summary>
	public const string ARROW_24		= "<icon=font_arrow_icon_24>";
	public const string ARROW_32		= "<icon=font_arrow_icon_32>";
	public const string LANDMARK_20		= "<icon=font_building_icon_20>";		// N和基地
	public const string LANDMARK_24		= "<icon=font_building_icon_24>";
	public const string LANDMARK_32		= "<icon=font_building_icon_32>";
	public const string DECOR_20		= "<icon=font_decoration_icon_20>";		// デコポイント
	public const string DECOR_24		= "<icon=font_decoration_icon_24>";
	public const string DECOR_32		= "<icon=font_decoration_icon_32>";
	public const string PERIDOT_20		= "<icon=font_decoration_icon_arena_20>";	// ペリドポイント
	public const string PERIDOT_24		= "<icon=font_decoration_icon_arena_24>";
	public const string PERIDOT_32		= "<icon=font_decoration_icon_arena_32>";
	public const string FREE_GACHA_20	= "<icon=font_pp_icon_20>";
	public const string FREE_GACHA_24	= "<icon=font_pp_icon_24>";
	public const string FREE_GACHA_32	= "<icon=font_pp_icon_32>";
	public const string TRAVEL_20		= "<icon=ab_travel_icon_20>";
	public const string TRAVEL_24		= "<icon=ab_travel_icon_24>";
	public const string TRAVEL_32		= "<icon=ab_travel_icon_32>";
	public const string CREW_20			= "<icon=font_follower_icon_20>";		// 仲海
	public const string CREW_24			= "<icon=font_follower_icon_24>";
	public const string CREW_32			= "<icon=font_follower_icon_32>";
	public const string CREW_P_20		= "<icon=font_follower_p_icon_20>";		// ユニーク仲海
	public const string CREW_P_24		= "<icon=font_follower_p_icon_24>";
	public const string CREW_P_32		= "<icon=font_follower_p_icon_32>";
	public const string FOOD_20			= "<icon=font_food_icon_20>";			// 食糧
	public const string FOOD_24			= "<icon=font_food_icon_24>";
	public const string FOOD_32			= "<icon=font_food_icon_32>";
	public const string CP_20			= "<icon=font_gem_icon_20>";
	public const string CP_24			= "<icon=font_gem_icon_24>";
	public const string CP_32			= "<icon=font_gem_icon_32>";
	public const string GOLD_20			= "<icon=font_gold_icon_20>";
	public const string GOLD_24			= "<icon=font_gold_icon_24>";
	public const string GOLD_32			= "<icon=font_gold_icon_32>";
	public const string TEHAI_20		= "<icon=font_item_tehai_icon_20>";		// 手配書
	public const string TEHAI_24		= "<icon=font_item_tehai_icon_24>";
	public const string TEHAI_32		= "<icon=font_item_tehai_icon_32>";
	public const string RANK_20			= "<icon=font_rank_icon_20>";			// 船ランク
	public const string RANK_24			= "<icon=font_rank_icon_24>";
	public const string RANK_32			= "<icon=font_rank_icon_32>";
	public const string GA_RANK_20		= "<icon=font_rank_arena_20>";			// GAランク
	public const string GA_RANK_24		= "<icon=font_rank_arena_24>";
	public const string GA_RANK_32		= "<icon=font_rank_arena_32>";
	public const string SHIP_20			= "<icon=font_ship_icon_20>";			// 船
	public const string SHIP_24			= "<icon=font_ship_icon_24>";
	public const string SHIP_32			= "<icon=font_ship_icon_32>";
	public const string STAMINA_20		= "<icon=font_stamina_icon_20>";		// スタミナ
	public const string STAMINA_24		= "<icon=font_stamina_icon_24>";
	public const string STAMINA_32		= "<icon=font_stamina_icon_32>";
	public const string PVP_20			= "<icon=font_pvp_icon_20>";			// バトル(PVP)
	public const string PVP_24			= "<icon=font_pvp_icon_24>";
	public const string PVP_32			= "<icon=font_pvp_icon_32>";
	public const string GA_COST_20		= "<icon=font_item_battle_ticket_icon_20>";	// ゴリアテバトル
	public const string GA_COST_24		= "<icon=font_item_battle_ticket_icon_24>";
	public const string GA_COST_32		= "<icon=font_item_battle_ticket_icon_32>";
	public const string DOCKYARD_20		= "<icon=font_dockyard_icon_20>";		// ドックヤード
	public const string DOCKYARD_24		= "<icon=font_dockyard_icon_24>";
	public const string DOCKYARD_32		= "<icon=font_dockyard_icon_32>";
	// レアリティ
	public const string RARITY_20		= "<icon=font_rarity_icon_20>";
	public const string RARITY_24		= "<icon=font_rarity_icon_24>";
	public const string RARITY_32		= "<icon=font_rarity_icon_32>";
	// ステータスアップダウンマーク
	public const string STATUS_UP_ARROW_24	= "<icon=font_status_up_arrow_icon_24>";
	public const string STATUS_UP_ARROW_32	= "<icon=font_status_up_arrow_icon_32>";
	public const string STATUS_DOWN_ARROW_24	= "<icon=font_status_down_arrow_icon_24>";
	public const string STATUS_DOWN_ARROW_32	= "<icon=font_status_down_arrow_icon_32>";
	// レアリティ
	public const string RARE_STAR_20  = "<icon=font_rarity_icon_20>";
	/// <summary>
	/// RARE_STAR_20/24/32 hold the same strings as RARITY_20/24/32, so both names render the same
	/// sprite.
	/// </summary>
	public const string RARE_STAR_24  = "<icon=font_rarity_icon_24>";
	public const string RARE_STAR_32  = "<icon=font_rarity_icon_32>";
	public const string RARE_STAR_JC_20 = "<icon=font_rarity_icon_jc_20>";
	public const string RARE_STAR_JC_24 = "<icon=font_rarity_icon_jc_24>";
	public const string RARE_STAR_JC_32 = "<icon=font_rarity_icon_jc_32>";
	// アイテムボックス
	public const string ITEM_BOX_20   = "<icon=font_item_itemset_icon_20>";
	public const string ITEM_BOX_24   = "<icon=font_item_itemset_icon_24>";
	public const string ITEM_BOX_32   = "<icon=font_item_itemset_icon_32>";
	// 鍵
	public const string KEY_R_20		= "<icon=font_kora_key_icon_r_20>";
	public const string KEY_R_24		= "<icon=font_kora_key_icon_r_24>";
	public const string KEY_R_32		= "<icon=font_kora_key_icon_r_32>";
	public const string KEY_G_20		= "<icon=font_kora_key_icon_g_20>";
	public const string KEY_G_24		= "<icon=font_kora_key_icon_g_24>";
	public const string KEY_G_32		= "<icon=font_kora_key_icon_g_32>";
	public const string KEY_B_20		= "<icon=font_kora_key_icon_b_20>";
	public const string KEY_B_24		= "<icon=font_kora_key_icon_b_24>";
	public const string KEY_B_32		= "<icon=font_kora_key_icon_b_32>";
	/// <summary>
	/// The combined key tags leave the r, g or b letter out of the sprite name.
	/// </summary>
	public const string KEY_RGB_20		= "<icon=font_kora_key_icon_20>";
	public const string KEY_RGB_24		= "<icon=font_kora_key_icon_24>";
	public const string KEY_RGB_32		= "<icon=font_kora_key_icon_32>";
	public const string FEVER_DRINK_20	= "<icon=font_item_fever_drink_20>";
	public const string FEVER_DRINK_24	= "<icon=font_item_fever_drink_24>";
	public const string FEVER_DRINK_32	= "<icon=font_item_fever_drink_32>";
	/// <summary>
	/// GVG_POINT and RAID_KEY, like the status arrows, have no 20-point variant.
	/// </summary>
	public const string GVG_POINT_24	= "<icon=font_gvg_box_icon_24>";
	public const string GVG_POINT_32	= "<icon=font_gvg_box_icon_32>";
	public const string RAID_KEY_24		= "<icon=font_item_quest_raid_key_icon_24>";
	public const string RAID_KEY_32		= "<icon=font_item_quest_raid_key_icon_32>";

	/// <summary>
	/// アイテムIDの入れ替え
	/// </summary>
	/// <param name="item_type">種別</param>
	/// <param name="item_id">アイテムID</param>
	/// <returns>入れ替え後のアイテムIDを返す</returns>
	private static int OverWriteItemId(int item_type, int item_id)
	{
		// Types in the first group share one icon whatever the id, so the id is forced to 0 and
		// the lookup uses the row (type, 0); for example (GOLD = 1, id 500) becomes (1, 0). Every
		// other type, including HERO, GACHA_TICKET, MONKEY, PARROT and the default case, keeps its
		// id, so each of those ids needs its own table row.
		switch (item_type)
		{
			case ItemDef.GOLD							:
			case ItemDef.FOOD							:
			case ItemDef.CP								:
			case ItemDef.SHIP							:
			case ItemDef.SHIP_OBJECT						:
			case ItemDef.SHIP_DESIGN_DRAWING				:
			case ItemDef.HERO_WANTED_POSTER					:
			case ItemDef.STAMINA_RECOVERY					:
			case ItemDef.LANDMARK							:
			case ItemDef.PVP_RECOVERY						:
			case ItemDef.FREE_GACHA_POINT					:
			case ItemDef.DECORATION_POINT					:
			case ItemDef.VIP_POINT							:
			case ItemDef.PERIDOT_POINT						:
			case ItemDef.GA_COST_RECOVERY					:
			case ItemDef.TRAVEL_POINT						:
			case ItemDef.MY_GUILD_POINT						:
			case ItemDef.GUILD_POINT						:
			case ItemDef.SALE_SHIP							:
			case ItemDef.QUEST_RAID_KEY						:
			{
				// Reassigning the parameter changes only the local copy; callers see the new id
				// only through the return value.
				item_id = 0;
			}
			break;

			case ItemDef.HERO:
				break;
			case ItemDef.GACHA_TICKET:
				break;
			case ItemDef.MONKEY:
				break;
			case ItemDef.PARROT:
				break;
			default:
				break;
		}
				
		return item_id;
	}

	/// <summary>
	/// アイテム種別からアイコンの画像名を取得する(20pt)
	/// </summary>
	/// <param name="kind">アイテム種別</param>
	/// <returns>画像名1</returns>
	public static string Get_20(int item_type, int item_id)
	{
		// The pair is normalised first so that currency-like types resolve to their shared row and
		// don't miss on a per-id key.
		item_id = OverWriteItemId(item_type, item_id);

		// The table is keyed by the pair (item_type, item_id), and a null result means there is no
		// row for that pair.
		IconTagData tag_data = DataTableManager.GetData<IconTagData>(item_type, item_id);
		if (tag_data == null)
		{
			// An unknown pair gets the item-box tag instead of empty text, so the label still
			// shows an icon.
			return ITEM_BOX_20;
		}

		// The size suffix is appended to the table's name, so an icon_name of X gives
		// "<icon=X_20>".
		string str = "<icon=" + tag_data.icon_name + "_20>";
		
		return str;
	}

	/// <summary>
	/// アイテム種別からアイコンの画像名を取得する(24pt)
	/// </summary>
	/// <param name="kind">アイテム種別</param>
	/// <returns>画像名1</returns>
	public static string Get_24(int item_type, int item_id)
	{
		// These are the same steps as the 20-point overload; only the appended size differs, and a
		// miss also returns ITEM_BOX_20.
		item_id = OverWriteItemId(item_type, item_id);

		IconTagData tag_data = DataTableManager.GetData<IconTagData>(item_type, item_id);
		if (tag_data == null)
		{
			return ITEM_BOX_20;
		}

		string str = "<icon=" + tag_data.icon_name + "_24>";
		
		return str;
	}

	/// <summary>
	/// アイテム種別からアイコンの画像名を取得する(32pt)
	/// </summary>
	/// <param name="kind">アイテム種別</param>
	/// <returns>画像名1</returns>
	public static string Get_32(int item_type, int item_id)
	{
		// These are the same steps again, with a 32-point suffix.
		item_id = OverWriteItemId(item_type, item_id);

		IconTagData tag_data = DataTableManager.GetData<IconTagData>(item_type, item_id);
		if (tag_data == null)
		{
			return ITEM_BOX_20;
		}

		string str = "<icon=" + tag_data.icon_name + "_32>";
		return str;
	}

	/// <summary>
	/// 資源種別から画像タグを取得する(24pt)
	/// </summary>
	/// <param name="type">資源種別</param>
	/// <returns>画像タグ</returns>
	public static string Get_24(RESOURCE_TYPE type)
	{
		// Only GOLD, FOOD and CP have a tag; any other RESOURCE_TYPE leaves the switch and gets
		// the item-box tag.
		switch (type)
		{
		case RESOURCE_TYPE.GOLD:
			return IconTagDef.GOLD_24;

		case RESOURCE_TYPE.FOOD:
			return IconTagDef.FOOD_24;

		case RESOURCE_TYPE.CP:
			return IconTagDef.CP_24;

		default:
			break;
		}

		return IconTagDef.ITEM_BOX_20;
	}

	/// <summary>
	/// 資源種別から画像を取得する(20pt)
	/// </summary>
	/// <param name="type">資源種別</param>
	/// <returns>画像名1</returns>
	public static string Get_20(RESOURCE_TYPE type)
	{
		// This covers the same three resource types as the 24-point overload, with the same
		// item-box fallback for every other type.
		switch (type)
		{
		case RESOURCE_TYPE.GOLD:
			return IconTagDef.GOLD_24;
				
		case RESOURCE_TYPE.FOOD:
			return IconTagDef.FOOD_24;
				
		case RESOURCE_TYPE.CP:
			return IconTagDef.CP_24;
				
		default:
			break;
		}

		return IconTagDef.ITEM_BOX_20;
	}


	/// <summary>
	/// 資源種別から画像タグを取得する(24pt)
	/// </summary>
	/// <param name="type">資源種別</param>
	/// <returns>画像タグ</returns>
	public static string Get_24(Scout.ReqResource type)
	{
		// Seven scout resource kinds map to their 24-point tags, and any other value returns the
		// item-box tag.
		switch (type)
		{
			case Scout.ReqResource.Gold				: return IconTagDef.GOLD_24;
			case Scout.ReqResource.Food				: return IconTagDef.FOOD_24;
			case Scout.ReqResource.Gem				: return IconTagDef.CP_24;
			case Scout.ReqResource.GachaPoint		: return IconTagDef.FREE_GACHA_24;
			case Scout.ReqResource.DecoPoint		: return IconTagDef.DECOR_24;
			case Scout.ReqResource.PeridotPoint		: return IconTagDef.PERIDOT_24;
			case Scout.ReqResource.DockyardPoint	: return IconTagDef.DOCKYARD_24;
			default									: return ITEM_BOX_20;
		}
	}

	/// <summary>
	/// ユニットタイプからアイコンを取得する
	/// </summary>
	/// <param name="type">ユニットタイプ</param>
	/// <param name="color">ユニットカラー</param>
	/// <param name="is_awaken">覚醒しているか</param>
	/// <returns>反転色アイコンかどうか</returns>
	private static string Get_UnitType(UNIT_TYPE type, ColorTypeDef color, bool is_awaken, bool is_job_level_max)
	{
		// The result starts empty, so types with no base name (NONE, MAX or unknown) still receive
		// the suffixes; NONE with BLUE, for instance, yields just "_b".
		string result = String.Empty;
		switch (type)
		{
			case UNIT_TYPE.CANNONEER	: result = HT_CANNON;		break;
			case UNIT_TYPE.CASTER		: result = HT_CASTER;		break;
			case UNIT_TYPE.FLY			: result = HT_FLY;			break;
			case UNIT_TYPE.GIANT		: result = HT_GIANT;		break;
			case UNIT_TYPE.GUNNER		: result = HT_GUNNER;		break;
			case UNIT_TYPE.HEALER		: result = HT_HEALER;		break;
			case UNIT_TYPE.KNIGHT		: result = HT_KNIGHT;		break;
			case UNIT_TYPE.SHIELD		: result = HT_DEFENSE;		break;
			case UNIT_TYPE.SWORD		: result = HT_SWORD;		break;
			case UNIT_TYPE.THIEF		: result = HT_THIEF;		break;
			// SUPPORT uses HT_SUPPORT here.
			case UNIT_TYPE.SUPPORT		: result = HT_SUPPORT;		break;
			case UNIT_TYPE.NONE			:
			case UNIT_TYPE.MAX			: result = String.Empty;	break;
			default						: result = String.Empty;	break;
		}

		// The suffix order is fixed: colour letter, then "_s" for awakening, then "2" for max job
		// level. KNIGHT, RED, awakened and max level give "font_hero_type_knight_icon_r_s2". A
		// colour not listed adds nothing.
		switch (color)
		{
			case ColorTypeDef.BLUE		: result += "_b";		break;
			case ColorTypeDef.GREEN		: result += "_g";		break;
			case ColorTypeDef.RED		: result += "_r";		break;
			case ColorTypeDef.WHITE		: result += "_w";		break;
		}
		if(is_awaken)
		{
			result += "_s";
		}

		if(is_job_level_max)
		{
			result += "2";
		}

		return result;
	}

	/// <summary>
	/// ユニットタイプからアイコンを取得する(20pt)
	/// </summary>
	/// <param name="type">ユニットタイプ</param>
	/// <param name="color">ユニットカラー</param>
	/// <param name="is_awaken">覚醒しているか</param>
	/// <returns>反転色アイコンかどうか</returns>
	public static string Get_20(UNIT_TYPE type, ColorTypeDef color, bool is_awaken, bool is_job_level_max = false)
	{
		// The size is appended to the composed name inside the tag, giving for example
		// "<icon=font_hero_type_knight_icon_r_s2_20>".
		var result = Get_UnitType(type, color, is_awaken, is_job_level_max);
		result = string.Format("<icon={0}_20>", result);
		return result;
	}

	/// <summary>
	/// ユニットタイプからアイコンを取得する(24pt)
	/// </summary>
	/// <param name="type">ユニットタイプ</param>
	/// <param name="color">ユニットカラー</param>
	/// <param name="is_awaken">覚醒しているか</param>
	/// <returns>反転色アイコンかどうか</returns>
	public static string Get_24(UNIT_TYPE type, ColorTypeDef color, bool is_awaken, bool is_job_level_max = false)
	{
		// The name is composed the same way as in Get_20 and wrapped with a 24-point suffix.
		var result = Get_UnitType(type, color, is_awaken, is_job_level_max);
		result = string.Format("<icon={0}_24>", result);
		return result;
	}

	/// <summary>
	/// ユニットタイプからアイコンを取得する(32pt)
	/// </summary>
	/// <param name="type">ユニットタイプ</param>
	/// <param name="color">ユニットカラー</param>
	/// <param name="is_awaken">覚醒しているか</param>
	/// <returns>反転色アイコンかどうか</returns>
	public static string Get_32(UNIT_TYPE type, ColorTypeDef color, bool is_awaken, bool is_job_level_max = false)
	{
		// The name is composed the same way as in Get_20 and wrapped with a 32-point suffix.
		var result = Get_UnitType(type, color, is_awaken, is_job_level_max);
		result = string.Format("<icon={0}_32>", result);
		return result;
	}

	/// <summary>
	/// カラー情報からアイコンを取得する(24pt)
	/// </summary>
	/// <param name="type">カラー情報</param>
	/// <returns>アイコン名</returns>
	public static string GetHeroColor_24(ColorTypeDef color)
	{
		// The colour letter fills the {0} slot, so BLUE gives "<icon=font_hero_icon_b_24>". Any
		// other colour returns an empty string, not the item-box fallback, so the caller gets no
		// icon.
		var result = "<icon=font_hero_icon_{0}_24>";
		switch (color)
		{
			case ColorTypeDef.BLUE		: result = string.Format(result, "b");	break;
			case ColorTypeDef.GREEN		: result = string.Format(result, "g");	break;
			case ColorTypeDef.RED		: result = string.Format(result, "r");	break;
			case ColorTypeDef.WHITE		: result = string.Format(result, "w");	break;
			default						: result = string.Empty;				break;
		}
		return result;
	}

	/// <summary>
	/// The item groups whose icon tags the shops show beside a price.
	/// </summary>
	public static class Group
	{
		/// <summary>The gems, the currency every shop takes.</summary>
		public const int COMMON = ItemDef.CP;
	}

	/// <summary>
	/// League tags come from LeagueUtil's sprite name for the id rather than from fixed constants.
	/// </summary>
	public static class League
	{
		/// <summary>
		/// {0} takes the sprite name and {1} the point size, and "font_" is put in front of the
		/// name.
		/// </summary>
		private const string ICON_FORMAT = "<icon=font_{0}_{1}>";

		public static string Get_20(int league_id)
		{
			return Get(league_id, 20);
		}

		public static string Get_24(int league_id)
		{
			return Get(league_id, 24);
		}

		public static string Get_32(int league_id)
		{
			return Get(league_id, 32);
		}

		private static string Get(int league_id, int font_size)
		{
			// For a sprite name S and size 24 this returns "<icon=font_S_24>"; the three public
			// methods differ only in the size they pass.
			return string.Format(ICON_FORMAT, LeagueUtil.GetLeagueIconSprite(league_id), font_size);
		}
	}
}
