/*
 * Defines the game client's shared integer codes as compile-time constants on one class, with no
 * fields, state or methods. Each run of constants with a common prefix lists the values of one
 * code, such as response types, platforms, prize kinds, quest kinds, guild settings or league
 * states. Because every member is const, the values are copied into each assembly that reads them
 * when that assembly is compiled, so changing a number means rebuilding every reader. Several
 * groups reserve 0 for a NONE entry, some are sparse, and one group is a set of combinable bit
 * flags.
 */
using UnityEngine;

/// <summary>
/// Every member is const and so implicitly static, so code reads them through the type name, for
/// example GameDef.CARD_MAX, and never needs an instance.
/// </summary>
public class GameDef
{
	/// <summary>
	/// Four response categories numbered 0 to 3. This is a separate code space from the RES_CODE
	/// values below, so a 0 here and a 0 there are unrelated.
	/// </summary>
	public const int RES_TYPE_INFO = 0;
	public const int RES_TYPE_NORMAL = 1;
	public const int RES_TYPE_FATAL = 2;
	public const int RES_TYPE_MAINTENANCE = 3;

	/// <summary>
	/// Success is 0 and the one listed failure is 301. The range between them is left unused here.
	/// </summary>
	public const int RES_CODE_SUCCESS = 0;
	public const int RES_CODE_IAP_VERIFY_FAILURE = 301;

	/// <summary>
	/// LANGUAGE_MAX equals the number of languages, so valid language indices run from 0 to
	/// LANGUAGE_MAX - 1, and an array of length LANGUAGE_MAX holds one slot per language.
	/// </summary>
	public const int LANGUAGE_JA = 0;
	public const int LANGUAGE_EN = 1;
	public const int LANGUAGE_CHT = 2;
	public const int LANGUAGE_MAX = 3;

	/// <summary>
	/// Platform codes line up with the STORE codes below: 1 pairs with 1 and 4 pairs with 4, and 0
	/// is NONE in both groups.
	/// </summary>
	public const int PLATFORM_NONE = 0;
	public const int PLATFORM_IOS = 1;
	public const int PLATFORM_ANDROID = 2;
	public const int PLATFORM_VITA = 3;
	public const int PLATFORM_GOPAY = 4;

	/// <summary>
	/// Store codes use the same numbers as the matching PLATFORM codes above, but they are still
	/// separate constants and can diverge if either group changes.
	/// </summary>
	public const int STORE_NONE = 0;
	public const int STORE_APP_STORE = 1;
	public const int STORE_GOOGLE_PLAY = 2;
	public const int STORE_PSSTORE = 3;
	public const int STORE_GOPAY = 4;

	/// <summary>
	/// RARITY_MAX is one past the highest rarity, RARITY_6. An array of length RARITY_MAX indexed
	/// by rarity therefore has slots 0 (NONE) through 6.
	/// </summary>
	public const int RARITY_NONE = 0;
	public const int RARITY_1 = 1;
	public const int RARITY_2 = 2;
	public const int RARITY_3 = 3;
	public const int RARITY_4 = 4;
	public const int RARITY_5 = 5;
	public const int RARITY_6 = 6;
	public const int RARITY_MAX = 7;

	/// <summary>
	/// Upper limit of 200. It is the same number as PRESENT_BOX_MAX_SIZE, but the two are
	/// independent constants.
	/// </summary>
	public const int CARD_MAX = 200;

	public const int PRESENT_BOX_MAX_SIZE = 200;

	/// <summary>
	/// Specialist kinds are contiguous from 0 (NONE) to 25, with no gaps, so the highest value plus
	/// one gives the number of kinds.
	/// </summary>
	public const int CREW_SPECIALIST_NONE = 0;
	public const int CREW_SPECIALIST_HP_CHANGE = 1;
	public const int CREW_SPECIALIST_ATK_CHANGE = 2;
	public const int CREW_SPECIALIST_CANNONEER_ATK = 3;
	public const int CREW_SPECIALIST_CANNONEER_ATK_SPEED = 4;
	public const int CREW_SPECIALIST_DAMAGE_CHANGE_SHIP = 5;
	public const int CREW_SPECIALIST_DAMAGE_CHANGE_HERO = 6;
	public const int CREW_SPECIALIST_DAMAGE_CHANGE_MONSTER = 7;
	public const int CREW_SPECIALIST_DAMAGE_CUT_SHIP = 8;
	public const int CREW_SPECIALIST_DAMAGE_CUT_HERO = 9;
	public const int CREW_SPECIALIST_DAMAGE_CUT_MONSTER = 10;
	public const int CREW_SPECIALIST_SKILL_RELOAD = 11;
	public const int CREW_SPECIALIST_MOVE_SPEED = 12;
	public const int CREW_SPECIALIST_SWIM_SPEED = 13;
	public const int CREW_SPECIALIST_CRITICAL = 14;
	public const int CREW_SPECIALIST_EXP_CHANGE = 15;
	public const int CREW_SPECIALIST_PARALYSIS_RESIST = 16;
	public const int CREW_SPECIALIST_POISON_RESIST = 17;
	public const int CREW_SPECIALIST_DEBUFF_RESIST = 18;
	public const int CREW_SPECIALIST_CHAIN_HEAL = 19;
	public const int CREW_SPECIALIST_DAMAGE_CUT_HERO_IGNORE = 20;
	public const int CREW_SPECIALIST_DAMAGE_CUT_HERO_HERO_IGNORE = 21;
	public const int CREW_SPECIALIST_DAMAGE_CUT_HERO_SHIP_IGNORE = 22;
	public const int CREW_SPECIALIST_DAMAGE_CUT_SHIP_IGNORE = 23;
	public const int CREW_SPECIALIST_DAMAGE_CUT_SHIP_HERO_IGNORE = 24;
	public const int CREW_SPECIALIST_DAMAGE_CUT_SHIP_SHIP_IGNORE = 25;

	/// <summary>
	/// Unit codes 1 to 3, with 0 meaning no unit.
	/// </summary>
	public const int ITEM_UNIT_NONE = 0;
	public const int ITEM_UNIT_KO = 1;
	public const int ITEM_UNIT_MAI = 2;
	public const int ITEM_UNIT_TAI = 3;

	/// <summary>
	/// Landmark types run contiguously from 0 (NONE) to 22.
	/// </summary>
	public const int LANDMARKTYPE_NONE = 0;
	public const int LANDMARKTYPE_PUB = 1;
	public const int LANDMARKTYPE_BUILDERSHUT = 2;
	public const int LANDMARKTYPE_INN = 3;
	public const int LANDMARKTYPE_TRAININGCAMP = 4;
	public const int LANDMARKTYPE_GOLDSHIP = 5;
	public const int LANDMARKTYPE_FOODSHIP = 6;
	public const int LANDMARKTYPE_TEMPLE = 7;
	public const int LANDMARKTYPE_MARKET = 8;
	public const int LANDMARKTYPE_HOTSPRING = 9;
	public const int LANDMARKTYPE_WINDMILL = 10;
	public const int LANDMARKTYPE_MANSION = 11;
	public const int LANDMARKTYPE_OBSERVATORY = 12;
	public const int LANDMARKTYPE_CATHEDRAL = 13;
	public const int LANDMARKTYPE_JEWELRY_STORE = 14;
	public const int LANDMARKTYPE_LIGHTHOUSE = 15;
	public const int LANDMARKTYPE_CANNON = 16;
	public const int LANDMARKTYPE_FOUNTAIN = 17;
	public const int LANDMARKTYPE_STATUE_OF_ZETH = 18;
	public const int LANDMARKTYPE_CIRCUS_TENT = 19;
	public const int LANDMARKTYPE_JOBCHANGE_VORTEX = 20;
	public const int LANDMARKTYPE_FOSSIL_HOUSE = 21;
	public const int LANDMARKTYPE_DOCKYARD = 22;

	/// <summary>
	/// Prize types are contiguous from 0 to 43. Beyond that, 90 and the values 100, 200, 300, 1000
	/// and 2000 sit outside that run and do not collide with it or with each other.
	/// </summary>
	public const int PRIZE_TYPE_NONE = 0;
	public const int PRIZE_TYPE_GOLD = 1;
	public const int PRIZE_TYPE_FOOD = 2;
	public const int PRIZE_TYPE_CP = 3;
	public const int PRIZE_TYPE_SHIP = 4;
	public const int PRIZE_TYPE_SHIP_OBJECT = 5;
	public const int PRIZE_TYPE_HERO = 6;
	public const int PRIZE_TYPE_CREW = 7;
	public const int PRIZE_TYPE_STAMINA_RECOVERY_POTION = 8;
	public const int PRIZE_TYPE_PVP_RECOVERY_POTION = 9;
	public const int PRIZE_TYPE_GACHA_TICKET = 10;
	/// <summary>
	/// The sized ticket codes are not ordered by amount. The 300 and 2000 variants (21 to 24) were
	/// numbered after 11 to 16, so sorting by code does not sort by size.
	/// </summary>
	public const int PRIZE_TYPE_GOLD_RESOURCE_TICKET_1000 = 11;
	public const int PRIZE_TYPE_GOLD_RESOURCE_TICKET_5000 = 12;
	public const int PRIZE_TYPE_GOLD_RESOURCE_TICKET_10000 = 13;
	public const int PRIZE_TYPE_FOOD_RESOURCE_TICKET_1000 = 14;
	public const int PRIZE_TYPE_FOOD_RESOURCE_TICKET_5000 = 15;
	public const int PRIZE_TYPE_FOOD_RESOURCE_TICKET_10000 = 16;
	public const int PRIZE_TYPE_SHIP_DESIGN_DRAWING = 17;
	public const int PRIZE_TYPE_HERO_WANTED_POSTER = 18;
	public const int PRIZE_TYPE_STAMINA_RECOVERY = 19;
	public const int PRIZE_TYPE_LANDMARK = 20;
	public const int PRIZE_TYPE_GOLD_RESOURCE_TICKET_300 = 21;
	public const int PRIZE_TYPE_GOLD_RESOURCE_TICKET_2000 = 22;
	public const int PRIZE_TYPE_FOOD_RESOURCE_TICKET_300 = 23;
	public const int PRIZE_TYPE_FOOD_RESOURCE_TICKET_2000 = 24;
	public const int PRIZE_TYPE_PVP_RECOVERY = 25;
	public const int PRIZE_TYPE_FREE_GACHA_POINT = 26;
	public const int PRIZE_TYPE_DECORATION_POINT = 27;
	public const int PRIZE_TYPE_VIP_POINT = 28;
	public const int PRIZE_TYPE_PERIDOT_POINT = 29;
	public const int PRIZE_TYPE_GA_COST_RECOVERY_POTION = 30;
	public const int PRIZE_TYPE_GA_COST_RECOVERY = 31;
	public const int PRIZE_TYPE_TRAVEL_POINT = 32;
	public const int PRIZE_TYPE_MY_GUILD_POINT = 33;
	public const int PRIZE_TYPE_GUILD_POINT = 34;
	public const int PRIZE_TYPE_JOB_CHANGE_MATERIAL = 35;
	public const int PRIZE_TYPE_DOCKYARD_POINT = 36;
	public const int PRIZE_TYPE_UNIQ_CREW = 37;
	public const int PRIZE_TYPE_RENTAL_HERO = 38;
	public const int PRIZE_TYPE_SALE_SHIP = 39;
	public const int PRIZE_TYPE_GUILD_CHAIN_COST_RECOVERY = 40;
	public const int PRIZE_TYPE_CHEST_POINT = 41;
	public const int PRIZE_TYPE_KEY = 42;
	public const int PRIZE_TYPE_EFFECT = 43;

	/// <summary>
	/// These three values are spaced by 100 and lie well above the contiguous 0 to 43 range.
	/// </summary>
	public const int PRIZE_TYPE_MONKEY = 100;
	public const int PRIZE_TYPE_PARROT = 200;
	public const int PRIZE_TYPE_MONKEY_LADY = 300;

	/// <summary>
	/// Generic ticket codes 1000 and 2000 are distinct from the sized ticket codes 11 to 16 and 21
	/// to 24 listed earlier.
	/// </summary>
	public const int PRIZE_TYPE_GOLD_RESOURCE_TICKET = 1000;
	public const int PRIZE_TYPE_FOOD_RESOURCE_TICKET = 2000;

	/// <summary>
	/// 90 lies between the contiguous range and PRIZE_TYPE_MONKEY (100) and matches no other prize
	/// code.
	/// </summary>
	public const int PRIZE_TYPE_RAID_KEY = 90;

	public const int SHOP_BUY_CONDITION_NONE = 0;
	public const int SHOP_BUY_CONDITION_USER_COUNT = 1;
	public const int SHOP_BUY_CONDITION_ALL_USER_SUM = 2;

	public const int SHOPITEM_EFFECT_NONE = 0;
	public const int SHOPITEM_EFFECT_ITEM = 1;
	public const int SHOPITEM_EFFECT_CARD_CAPACITY_UP = 2;
	public const int SHOPITEM_EFFECT_RECOVER_STAMINA = 3;
	public const int SHOPITEM_EFFECT_RECOVER_POWER = 4;
	public const int SHOPITEM_EFFECT_CONTINUE = 5;
	public const int SHOPITEM_EFFECT_CHARACTER = 6;
	public const int SHOPITEM_EFFECT_PRIZEPACK = 7;

	/// <summary>
	/// Add types are numbered 0 to 4, with 0 meaning none.
	/// </summary>
	public const int CP_BUY_PRIZE_ADD_TYPE_NONE = 0;
	public const int CP_BUY_PRIZE_ADD_TYPE_ALWAYS = 1;
	public const int CP_BUY_PRIZE_ADD_TYPE_DAILY = 2;
	public const int CP_BUY_PRIZE_ADD_TYPE_FIRST_IN_CAMPAIGN = 3;
	public const int CP_BUY_PRIZE_ADD_TYPE_FIRST_FROM_BEGIN = 4;

	public const int CPBUY_QUALIFY_STATE_NONE = 0;
	public const int CPBUY_QUALIFY_STATE_CONFIRMED = 1;
	public const int CPBUY_QUALIFY_STATE_AGE_QUALIFIED = 2;

	/// <summary>
	/// Failure codes fall into separate bands (11 to 13, 101, 201 to 203). None of them equals
	/// RES_CODE_IAP_VERIFY_FAILURE (301).
	/// </summary>
	public const int CPBUY_FAILURE_NO_PRODUCT_ID = 11;
	public const int CPBUY_FAILURE_TRANSACTIONID_MISMATCH = 12;
	public const int CPBUY_FAILURE_REQUEST_NOT_REGISTERED = 13;
	public const int CPBUY_FAILURE_STATUS_CODE = 101;
	public const int CPBUY_FAILURE_VERIFICATION = 201;
	public const int CPBUY_FAILURE_NOT_PURCHASE = 202;
	public const int CPBUY_FAILURE_ORDER_ALREADY_PROCESSED = 203;

	/// <summary>
	/// Destination codes 0 to 2, with 0 meaning none.
	/// </summary>
	public const int CP_DESTINATION_NONE = 0;
	public const int CP_DESTINATION_USER_RESOURCE = 1;
	public const int CP_DESTINATION_PRESENTBOX = 2;

	/// <summary>
	/// Each badge is a distinct single bit, using bits 0 to 17, so badges combine with | and are
	/// tested with (mask &amp; BADGE_X) != 0. For example, BADGE_MAIL_BOX | BADGE_FRIEND = 0x11,
	/// and 0x11 &amp; BADGE_FRIEND = 0x10, which is nonzero.
	/// </summary>
	public const int BADGE_MAIL_BOX = 0x00000001;
	public const int BADGE_PVP_LOG = 0x00000002;
	public const int BADGE_ACHIEVEMENT = 0x00000004;
	public const int BADGE_DAILY_MISSION = 0x00000008;
	public const int BADGE_FRIEND = 0x00000010;
	public const int BADGE_CP_SHOP = 0x00000020;
	public const int BADGE_GA_LOG = 0x00000040;
	public const int BADGE_GUILD_ACHIEVEMENT = 0x00000080;
	public const int BADGE_GUILD_DAILY_MISSION = 0x00000100;
	public const int BADGE_ACHIEVEMENT_NEW = 0x00000200;
	public const int BADGE_DAILY_MISSION_NEW = 0x00000400;
	public const int BADGE_GUILD_ACHIEVEMENT_NEW = 0x00000800;
	public const int BADGE_GUILD_DAILY_MISSION_NEW = 0x00001000;
	public const int BADGE_ACHIEVEMENT_SPECIAL_NEW = 0x00002000;
	public const int BADGE_GUILD_ACHIEVEMENT_SPECIAL_NEW = 0x00004000;
	public const int BADGE_ACHIEVEMENT_SPECIAL = 0x00008000;
	public const int BADGE_GUILD_ACHIEVEMENT_SPECIAL = 0x00010000;
	public const int BADGE_WEEKLY_MISSION = 0x00020000;

	/// <summary>
	/// Quest kinds are contiguous from 0 (NONE) to 16. QUEST_GEM = 99 stands apart from that run.
	/// </summary>
	public const int QUEST_NONE = 0;
	public const int QUEST_MAIN = 1;
	public const int QUEST_SUB = 2;
	public const int QUEST_SPECIAL = 3;
	public const int QUEST_CHARACTER = 4;
	public const int QUEST_FREE = 5;
	public const int QUEST_EVENT = 6;
	public const int QUEST_WEEKLY = 7;
	public const int QUEST_FRIEND_SHARE = 8;
	public const int QUEST_EXPEDITION = 9;
	public const int QUEST_TREASURE = 10;
	public const int QUEST_EXPEDITION_TREASURE = 11;
	public const int QUEST_GUILD_CHAIN  = 12;
	public const int QUEST_VORTEX = 13;
	public const int QUEST_VORTEX_WEEKLY = 14;
	public const int QUEST_RESERVE = 15;
	public const int QUEST_CHEST_EVENT = 16;

	public const int QUEST_GEM = 99;

	/// <summary>
	/// Map series start at 1 and have no zero or NONE entry, so 0 matches no series.
	/// </summary>
	public const int MAP_SERIES_NORMAL = 1;
	public const int MAP_SERIES_EVENT = 2;
	public const int MAP_SERIES_EXPEDITION = 3;
	public const int MAP_SERIES_ADVENT = 4;
	public const int MAP_SERIES_TRAVEL = 5;
	public const int MAP_SERIES_HARD = 6;
	public const int MAP_SERIES_NORMAL_2ND = 7;
	public const int MAP_SERIES_HARD_2ND = 8;
	public const int MAP_SERIES_JOBCHANGE_VORTEX = 9;
	public const int MAP_SERIES_CHEST_EVENT = 10;

	/// <summary>
	/// A single area id, 101. It is unrelated to MAP_SERIES_JOBCHANGE_VORTEX (9) apart from the
	/// shared name part.
	/// </summary>
	public const int AREA_ID_JOBCHANGE_VORTEX = 101;

	/// <summary>
	/// Point types 0 to 5, with 0 meaning none.
	/// </summary>
	public const int GACHA_POINT_TYPE_NONE = 0;
	public const int GACHA_POINT_TYPE_FREE = 1;
	public const int GACHA_POINT_TYPE_POINT = 2;
	public const int GACHA_POINT_TYPE_CP = 3;
	public const int GACHA_POINT_TYPE_MATOME = 4;
	public const int GACHA_POINT_TYPE_ITEM = 5;

	/// <summary>
	/// Each value encodes a pair of states, and the state names are spelled out in each constant's
	/// name. Value 0 is the only entry with DISP_NG.
	/// </summary>
	public const int GACHA_DISP_GET_STATUS_DISP_NG_GET_NG = 0;
	public const int GACHA_DISP_GET_STATUS_DISP_OK_GET_OK = 1;
	public const int GACHA_DISP_GET_STATUS_DISP_OK_GET_NG_LEVEL = 2;
	public const int GACHA_DISP_GET_STATUS_DISP_OK_GET_NG_DUNGEON = 3;
	public const int GACHA_DISP_GET_STATUS_DISP_OK_GET_OK_TICKET_ONLY = 4;

	public const int GACHA_DISCOUNT_TYPE_NONE = 0;
	public const int GACHA_DISCOUNT_TYPE_FIRSTTIME = 1;
	public const int GACHA_DISCOUNT_TYPE_DAILY = 2;

	/// <summary>
	/// Map types start at 1 and have no zero entry.
	/// </summary>
	public const int MAP_TYPE_HUB = 1;
	public const int MAP_TYPE_TREASURE = 2;
	public const int MAP_TYPE_TOWN = 3;
	public const int MAP_TYPE_PVP = 4;

	/// <summary>
	/// Campaign kinds are contiguous from 0 to 7. Here 0 is a real kind (NORMAL_SERIAL), not a NONE
	/// value.
	/// </summary>
	public const int ATOM_CAMPAIGN_NORMAL_SERIAL = 0;
	public const int ATOM_CAMPAIGN_NORMAL_SINGLE = 1;
	public const int ATOM_CAMPAIGN_PRE_REGISTRATION = 2;
	public const int ATOM_CAMPAIGN_PRE_REGISTRATION_EXT = 3;
	public const int ATOM_CAMPAIGN_INVITE = 4;
	public const int ATOM_CAMPAIGN_INVITED = 5;
	public const int ATOM_CAMPAIGN_PRE_REGISTRATION_GACHA = 6;
	public const int ATOM_CAMPAIGN_NORMAL_SERIAL_AND_SINGLE = 7;

	/// <summary>
	/// In this group and in the CPSHOP group, 0 is BOTH, 1 is SANDBOX and 2 is SERVICE.
	/// </summary>
	public const int ATOM_SERVER_ENV_TYPE_BOTH = 0;
	public const int ATOM_SERVER_ENV_TYPE_SANDBOX = 1;
	public const int ATOM_SERVER_ENV_TYPE_SERVICE = 2;

	public const int QUEST_BATTLE_RECOVERY_TYPE_CONTINUE = 1;
	public const int QUEST_BATTLE_RECOVERY_TYPE_FULL_RECOVERY = 2;

	public const int CPSHOP_SERVER_ENV_TYPE_BOTH = 0;
	public const int CPSHOP_SERVER_ENV_TYPE_SANDBOX = 1;
	public const int CPSHOP_SERVER_ENV_TYPE_SERVICE = 2;

	/// <summary>
	/// This group has only 1 and 2 and no BOTH entry at 0.
	/// </summary>
	public const int GOOGLE_PLAY_SERVICE_SERVER_ENV_TYPE_SANDBOX = 1;
	public const int GOOGLE_PLAY_SERVICE_SERVER_ENV_TYPE_SERVICE = 2;

	public const int LOGIN_BONUS_OFFSET_HOUR = 0;

	public const int QUEST_HARD_ID_OFFSET = 1000000;

	public const int HARD_MODE_ACHIEVEMENT_ID = 32;

	/// <summary>
	/// Friend request sources are numbered 1 to 6 and have no zero entry.
	/// </summary>
	public const int APOLLO_FRIEND_REQ_SEARCH = 1;		///<友達検索
	public const int APOLLO_FRIEND_REQ_AFTER_QUEST = 2;		///<クエストクリア後の友達申請
	public const int APOLLO_FRIEND_REQ_AFTER_PVP = 3;		///<PVPクリア後の友達申請
	public const int APOLLO_FRIEND_REQ_PVP_DEFENCE_LOG = 4;	///<PVP防衛ログから検索
	public const int APOLLO_FRIEND_REQ_PVP_ATTACK_LOG = 5;	///<PVP攻撃ログから検索
	public const int APOLLO_FRIEND_REQ_CHAT = 6;				///<チャットから申請

	public const int SHIP_PLACEMENT_WAREHOUSE = 0;
	public const int SHIP_PLACEMENT_HOME = 1;

	/// <summary>
	/// Deck types come in pairs: every odd value is an attack deck and the following even value is
	/// its defence deck (1/2, 3/4, 5/6).
	/// </summary>
	public const int DECK_TYPE_PVP_ATTACK = 1;
	public const int DECK_TYPE_PVP_DEFENCE = 2;
	public const int DECK_TYPE_GA_ATTACK = 3;
	public const int DECK_TYPE_GA_DEFENCE = 4;
	public const int DECK_TYPE_GVG_ATTACK = 5;
	public const int DECK_TYPE_GVG_DEFENSE = 6;

	/// <summary>
	/// These are plain codes, not bit flags. OFFICER (0x0003) equals LEADER | SUB_LEADER, and
	/// NORMAL is 0x0064, which is 100 in decimal.
	/// </summary>
	public const int GUILD_MEMBER_STATUS_LEADER = 0x0001;
	public const int GUILD_MEMBER_STATUS_SUB_LEADER = 0x0002;
	public const int GUILD_MEMBER_STATUS_OFFICER = 0x0003;
	public const int GUILD_MEMBER_STATUS_NORMAL = 0x0064;

	/// <summary>
	/// Written in hex but numbered sequentially from 1 to 4, so the values are ordinary codes, not
	/// masks.
	/// </summary>
	public const int GUILD_ATTRIBUTE_STATUS_FREE = 0x0001;
	public const int GUILD_ATTRIBUTE_STATUS_MYPACE = 0x0002;
	public const int GUILD_ATTRIBUTE_STATUS_MEDIUM = 0x0003;
	public const int GUILD_ATTRIBUTE_STATUS_HARD = 0x0004;

	/// <summary>
	/// Sequential codes 1 to 5, written in hex.
	/// </summary>
	public const int GUILD_LEVEL_CONDITION_FIRST = 0x0001;
	public const int GUILD_LEVEL_CONDITION_SECOND = 0x0002;
	public const int GUILD_LEVEL_CONDITION_THIRD = 0x0003;
	public const int GUILD_LEVEL_CONDITION_FOURTH = 0x0004;
	public const int GUILD_LEVEL_CONDITION_FIFTH = 0x0005;

	/// <summary>
	/// ON is 1 and OFF is 2, so 0 is neither value.
	/// </summary>
	public const int GUILD_ROOKIE_CONDITION_ON = 0x0001;
	public const int GUILD_ROOKIE_CONDITION_OFF = 0x0002;

	/// <summary>
	/// Sequential codes 1 to 4, written in hex.
	/// </summary>
	public const int GUILD_APPROVE_STATUS_AUTO = 0x0001;
	public const int GUILD_APPROVE_STATUS_MANUAL = 0x0002;
	public const int GUILD_APPROVE_STATUS_OFF = 0x0003;
	public const int GUILD_APPROVE_STATUS_DISABLE = 0x0004;

	// command画面表示用
	public const int GUILD_STATUS_OTHER = 0;
	/// <summary>
	/// This group starts at 0 (OTHER), unlike the hex guild groups above, which start at 1.
	/// </summary>
	public const int GUILD_STATUS_MY_GUILD = 1;
	public const int GUILD_STATUS_REQUEST = 2;

	/// <summary>
	/// Two place codes, 0 and 1.
	/// </summary>
	public const int MISSION_PLACE_AGITO = 0;
	public const int MISSION_PLACE_GUILD = 1;

	/// <summary>
	/// Two sort orders for the log, 0 and 1.
	/// </summary>
	public const int GUILD_CHAIN_BATTLE_LOG_SORT_DATE_DESC = 0;
	public const int GUILD_CHAIN_BATTLE_LOG_SORT_POINT_DESC = 1;

	/// <summary>
	/// Cause codes fall into two bands, 1 to 3 and 90 to 99, with 99 as the catch-all OTHER.
	/// </summary>
	public const int INVALID_USER_CAUSE_IP_ADDRESS = 1;
	public const int INVALID_USER_CAUSE_ACCESS_COUNT = 2;
	public const int INVALID_USER_CAUSE_BLACKLIST_IP = 3;
	public const int INVALID_USER_CAUSE_PUT_CREW_PARAM = 90;
	public const int INVALID_USER_CAUSE_PUT_CREW_NUM = 91;
	public const int INVALID_USER_CAUSE_BATTLE_END_PARAM = 95;
	public const int INVALID_USER_CAUSE_QUEST_TIME = 96;
	public const int INVALID_USER_CAUSE_TUTORIAL_TIME = 97;
	public const int INVALID_USER_CAUSE_NAME = 98;
	public const int INVALID_USER_CAUSE_OTHER = 99;

	/// <summary>
	/// Two display groups, numbered from 1.
	/// </summary>
	public const int BANNER_DISPLAY_GROUP_SIM_MAIN = 1;
	public const int BANNER_DISPLAY_GROUP_TRAVEL_MAP = 2;

	/// <summary>
	/// Two lineup pairs: 4 and 5, and 101 and 102. Each STAY constant differs in value from its
	/// counterpart without STAY.
	/// </summary>
	public const int DOCKYARD_LINEUP_SHIP_DESIGN_DRAWING = 4;
	public const int DOCKYARD_LINEUP_SHIP = 5;

	public const int DOCKYARD_LINEUP_STAY_SHIP_DESIGN_DRAWING = 101;
	public const int DOCKYARD_LINEUP_STAY_SHIP = 102;

	/// <summary>
	/// Phase values 1 to 3 follow the order given by the existing notes.
	/// </summary>
	public const int GVG_PHASE_PROVISION = 1;	///<航海補給の出撃期間
	public const int GVG_PHASE_BATTLE = 2;		///<航海戦
	public const int GVG_PHASE_RESULT = 3;		///<航海戦結果発表期間

	/// <summary>
	/// Both limits are 5. GVG_STAMINA_DEFAULT is a separate starting value of 2.
	/// </summary>
	public const int GVG_SORTIE_MAX = 5;		///<出撃回数
	public const int GVG_DEFENSE_MAX = 5;		///<防衛回数
	public const int GVG_STAMINA_DEFAULT = 2;	///<航海補給のスタミナ初期値

	/// <summary>
	/// Fixed deck counts: 2 for defence and 10 for locations.
	/// </summary>
	public const int GVG_DEFENSE_DECK_COUNT = 2;	// 航海戦防衛デッキ数
	public const int GVG_LOCATION_DECK_COUNT = 10;	// 航海戦場所デッキ数

	/// <summary>
	/// League types are sparse, 1 and 6. PVP and GA share their suffixes with the deck type and
	/// badge names elsewhere in this class.
	/// </summary>
	public const int LEAGUE_TYPE_PVP = 1;
	public const int LEAGUE_TYPE_GA = 6;

	/// <summary>
	/// States run from -1 (STOP) to 3. Because one state is negative, a state cannot be used
	/// directly as an array index.
	/// </summary>
	public const int LEAGUE_STATE_STOP = -1;
	public const int LEAGUE_STATE_READY = 0;
	public const int LEAGUE_STATE_OPEN = 1;
	public const int LEAGUE_STATE_AGGREGATE = 2;
	public const int LEAGUE_STATE_END = 3;

	/// <summary>
	/// Three rank sort modes, numbered 0 to 2.
	/// </summary>
	public const int LEAGUE_RANK_SORT_TOP = 0;
	public const int LEAGUE_RANK_SORT_BOTTOM = 1;
	public const int LEAGUE_RANK_SORT_AROUND = 2;

	/// <summary>
	/// Rank movement: 0 is none, 1 is up and 2 is down.
	/// </summary>
	public const int LEAGUE_RANK_STATUS_NONE = 0;
	public const int LEAGUE_RANK_STATUS_UP = 1;
	public const int LEAGUE_RANK_STATUS_DOWN = 2;
}
