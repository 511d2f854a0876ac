/*
 * Campaign kinds with explicit integer values, so reordering the members leaves each number
 * unchanged.
 */
using UnityEngine;

namespace Studio
{
	public enum CampaignTypeDef
	{
		QUEST_HIGH_RARITY_CREW_DROP_RATE = 1,
		QUEST_SHIP_DRAWING_DROP_RATE = 2,
		QUEST_HERO_WANTED_POSTER_DROP_RATE = 3,
		QUEST_PVP_DECO_POINT_RATE = 4,
		QUEST_EXP_RATE = 5,
		SIM_RESOURCE_SHIP_RATE = 6,
		SCOUT_GROUP_RATE = 7,
		SCOUT_RESET_DISCOUNT_RATE = 8,
		STAMINA_DISCOUNT_RATE = 9,
		PVPCOST_DISCOUNT_RATE = 10,
		DAILY_MISSION_REWARD_RATE = 11,
		QUEST_REQ_STAMINA_RATE = 12,
		QUEST_RESOURCE_REWARD_RATE = 13,
		QUEST_WEEKLY_FORCE_OPEN = 14,
		QUEST_ITEM_DROP_RATE = 15,
		QUEST_CREW_DROP_RATE = 16,
		SCOUT_RATE = 17,
		COMBINE_BIG_SUCCESS_RATE = 18,
		EXPEDITION_RESET_COUNT = 19,
		QUEST_SP_SHIP_APPEAR_RATE = 20,
		CREW_LEVELUP_DISCOUNT_RATE = 21,
		/// <summary>
		/// No member holds the value 22; the numbering skips from 21 straight to 23 here.
		/// </summary>
		SHARED_QUEST_RATE = 23,
		AREA_TRAVEL_OPEN = 24,
		AREA_ADVENT_OPEN = 25,
		GACOST_DISCOUNT_RATE = 26,
		QUEST_CLEAR_GUILD_POINT = 27,
		QUEST_CLEAR_GOLD = 28,
		QUEST_CLEAR_FOOD = 29,
		QUEST_SHIP_DRAWIING_DROP_INEVITABLY = 30,
		CREW_REMOVE_FREE = 31,
		QUEST_GA_POINT_RATE = 32,
		GUILD_CHAIN = 33,
		VORTEX_WEEKLY_FORCE_OPEN = 34,
		DOCKYARD_PURCHASE_RATE = 35,
		DOCKYARD_RESET_RATE = 36,
		GUILD_BATTLE = 37,
		DOCKYARD_GROUP_RATE = 38,
		EXPEDITION_TREASURE_BOX_RATE = 39,
		VORTEX_LOCATION_OPEN = 40,
		AREA_CHEST_EVENT_OPEN = 41,
		JOB_CHANGE_MATERIAL_DROP_RATE = 42,
		CHEST_EVENT_FEVER = 43,
		CHEST_EVENT_RUSH = 44,
		/// <summary>
		/// Sits apart at 200, so a member appended after it without a value would get 201. Zero
		/// names no member, so a default-initialized field of this type holds an unnamed value.
		/// </summary>
		WEEKLY_MISSION_REWARD_RATE = 200
	}
}
