/*
 * Global enumerations shared by the battle, simulation, quest, sound and tutorial code, plus the
 * System import that the [Flags] attribute on STAR_GET_STATE needs. Many enums follow one of two
 * layouts. In the first, NONE = -1, so the first real member is 0 and a trailing MAX equals the
 * member count. In the second, NONE = 0 and MAX is one past the last real member. Others start at
 * 1 or jump to a fixed number, so a member's value is not its position. Aliases such as OIL,
 * OFFENSIVE, DEPRECATED and the QUEST_KIND names reuse an existing value and add no new one.
 */
using System;

/// <summary>
/// Members count up from NONE = 0, so MAX is 102.
/// </summary>
public enum PASSIVE_TYPE
{
	NONE,
	ATTACK_CHANGE,
	ATK_SPD_CHANGE,
	RANGE_CHANGE,
	HIT_RANGE_CHANGE,
	SPEED_CHANGE,
	GUARD_CHANGE,
	HP_CHANGE,
	FLY,
	KNOCK_BACK_OFF,
	SKILL_RELOAD,
	HOUGEKI_TEC_CHANGE,
	SOUTEN_TEC_CHANGE,
	TRAP_RELEASE,
	TRAP_INVALID,
	PIERCE_INVALID,
	PARALYSIS_RESIST,
	POISON_RESIST,
	DEBUFF_RESIST,
	FORCE_KNOCK_BACK,
	CHAIN_KAIHUKU,
	CHAIN_CHARGE_SKILL,
	DEFEAT_STATUS_CHANGE_CHARA,
	DEFEAT_STATUS_CHANGE_SHIP,
	DEFEAT_STATUS_CHANGE_MONSTER,
	/// <summary>
	/// DAMAGE_SHIP is 25, and the DAMAGE_, DAMAGE_CUT_ and DAMAGE_CUT_..._NOT runs each hold the
	/// same 24 targets in the same order. So DAMAGE_CUT_SHIP is 25 + 24 = 49 and
	/// DAMAGE_CUT_SHIP_NOT is 73. Adding or removing a member inside one run breaks that spacing.
	/// </summary>
	DAMAGE_SHIP,
	DAMAGE_CHARA,
	DAMAGE_MONSTER,
	DAMAGE_MOTHER_CANNON,
	DAMAGE_RAM,
	DAMAGE_FLY_OBJECT,
	DAMAGE_NOT_FLY_OBJECT,
	DAMAGE_SHIP_MOTHER,
	DAMAGE_SHIP_TRANS,
	DAMAGE_SHIP_ARMOR,
	DAMAGE_SHIP_FRIGATE,
	/// <summary>
	/// DAMAGE_SWORD (36) through DAMAGE_SUPPORT follow UNIT_TYPE's SWORD to SUPPORT order. So
	/// DAMAGE_SWORD plus a unit type gives its member: 36 + GUNNER (1) = 37, which is
	/// DAMAGE_GUNNER.
	/// </summary>
	DAMAGE_SWORD,
	DAMAGE_GUNNER,
	DAMAGE_GIANT,
	DAMAGE_THIEF,
	DAMAGE_FLY,
	DAMAGE_CASTER,
	DAMAGE_HEALER,
	DAMAGE_KNIGHT,
	DAMAGE_SHIELD,
	DAMAGE_CANNONEER,
	DAMAGE_SUPPORT,
	DAMAGE_SKILL_DAMAGE,
	DAMAGE_NOT_SKILL_DAMAGE,
	DAMAGE_CUT_SHIP,
	DAMAGE_CUT_CHARA,
	DAMAGE_CUT_MONSTER,
	DAMAGE_CUT_MOTHER_CANNON,
	DAMAGE_CUT_RAM,
	DAMAGE_CUT_FLY_OBJECT,
	DAMAGE_CUT_NOT_FLY_OBJECT,
	DAMAGE_CUT_SHIP_MOTHER,
	DAMAGE_CUT_SHIP_TRANS,
	DAMAGE_CUT_SHIP_ARMOR,
	DAMAGE_CUT_SHIP_FRIGATE,
	DAMAGE_CUT_SWORD,
	DAMAGE_CUT_GUNNER,
	DAMAGE_CUT_GIANT,
	DAMAGE_CUT_THIEF,
	DAMAGE_CUT_FLY,
	DAMAGE_CUT_CASTER,
	DAMAGE_CUT_HEALER,
	DAMAGE_CUT_KNIGHT,
	DAMAGE_CUT_SHIELD,
	DAMAGE_CUT_CANNONEER,
	DAMAGE_CUT_SUPPORT,
	DAMAGE_CUT_SKILL_DAMAGE,
	DAMAGE_CUT_NOT_SKILL_DAMAGE,
	DAMAGE_CUT_SHIP_NOT,
	DAMAGE_CUT_CHARA_NOT,
	DAMAGE_CUT_MONSTER_NOT,
	DAMAGE_CUT_MOTHER_CANNON_NOT,
	DAMAGE_CUT_RAM_NOT,
	DAMAGE_CUT_FLY_OBJECT_NOT,
	DAMAGE_CUT_NOT_FLY_OBJECT_NOT,
	DAMAGE_CUT_SHIP_MOTHER_NOT,
	DAMAGE_CUT_SHIP_TRANS_NOT,
	DAMAGE_CUT_SHIP_ARMOR_NOT,
	DAMAGE_CUT_SHIP_FRIGATE_NOT,
	DAMAGE_CUT_SWORD_NOT,
	DAMAGE_CUT_GUNNER_NOT,
	DAMAGE_CUT_GIANT_NOT,
	DAMAGE_CUT_THIEF_NOT,
	DAMAGE_CUT_FLY_NOT,
	DAMAGE_CUT_CASTER_NOT,
	DAMAGE_CUT_HEALER_NOT,
	DAMAGE_CUT_KNIGHT_NOT,
	DAMAGE_CUT_SHIELD_NOT,
	DAMAGE_CUT_CANNONEER_NOT,
	DAMAGE_CUT_SUPPORT_NOT,
	DAMAGE_CUT_SKILL_DAMAGE_NOT,
	DAMAGE_CUT_NOT_SKILL_DAMAGE_NOT,
	ATTACK_HIT_STATUS_CHANGE_CHARA,
	ATTACK_HIT_STATUS_CHANGE_SHIP,
	ATTACK_HIT_STATUS_CHANGE_MONSTER,
	SHIP_PROTECT,
	CRITICAL,
	MAX
}

public enum PLAYER_TYPE
{
	PLAYER,
	ENEMY
}

public enum PVP_LOG_TYPE
{
	DEFENCE,
	ATTACK
}

public enum PremiumShopDef
{
	/// <summary>
	/// Numbered from 1, SCOUT 1 through DOCKYARD 4. No member has the value 0.
	/// </summary>
	SCOUT = 1,
	DECO_POINT,
	GRAND_ARENA,
	DOCKYARD
}

public enum QUEST_CONDITION
{
	/// <summary>
	/// Starts at 1, so 0, the default of an unset field of this type, is no named member, and MAX
	/// is 8.
	/// </summary>
	NONE = 1,
	QUEST,
	DRAMA,
	AREA,
	PORT,
	WEEK,
	KEY,
	MAX
}

public enum QUEST_KIND
{
	NONE,
	MAIN,
	SUB,
	SPECIAL,
	CHARACTER,
	FREE,
	EVENT,
	/// <summary>
	/// MAX is 7. The aliases below are all assigned explicitly, so listing them after MAX changes
	/// no number.
	/// </summary>
	MAX,
	// The same quest kinds (SvQuestData.type, GameDef.QUEST_*) under the names the quest screens
	// give them.
	BATTLE = MAIN,
	CULTIVATION = SPECIAL,
	WARDROBE_UP = CHARACTER,
	GROWTH_ACHIEVE = FREE,
	/// <summary>
	/// These three take their values from GameDef constants, so what they equal, and whether they
	/// coincide with a member above, depends on GameDef.
	/// </summary>
	EVENT_SUB = GameDef.QUEST_WEEKLY,
	IS_RECOVER = GameDef.QUEST_FRIEND_SHARE,
	EXPEDITION = GameDef.QUEST_EXPEDITION,
}

public enum RAND_SEED_IDX
{
	RAND_SEED
}

public enum RECOVER_DATA
{
	/// <summary>
	/// RECOVER_DATA starts at -1 and RECOVER_TYPE at 0, so the same resource differs by one between
	/// them: AMMO_RECOVER is 0 but AMMO is 1, and the MAX values are 3 and 4.
	/// </summary>
	NONE = -1,
	AMMO_RECOVER,
	HP_RECOVER,
	GVG_TREASURE_RECOVER,
	MAX
}

public enum RECOVER_TYPE
{
	NONE,
	AMMO,
	HP,
	GVG_TREASURE,
	MAX
}

public enum REPLAY_CMD_TYPE
{
	NONE = -1,
	RAND_SEED,
	SHIP_CANNON,
	CHARA_SKILL,
	COMMAND_END,
	BATTLE_START,
	BATTLE_END
}

public enum REPLAY_MODE
{
	NONE = -1,
	RECORD,
	REPLAY
}

public enum RESOURCE_TYPE
{
	GOLD,
	FOOD,
	CP,
	CASINO_COIN,
	ROYAL_COIN,
	/// <summary>
	/// NUM is 5, the count of GOLD through ROYAL_COIN. OIL is an alias of FOOD (1) given after NUM,
	/// so it adds no member and leaves NUM unchanged.
	/// </summary>
	NUM,
	OIL = FOOD,
}

public enum RESULT_ITEM_TYPE
{
	CREW,
	ITEM,
	OTHER
}

public enum RETURN_SHIP_TYPE
{
	MY_SHIP,
	MOTHER_SHIP,
	NEAREST_SHIP,
	WAIT,
	MAX
}

public enum RankingCountTypeDef
{
	NONE = -1,
	PVP_POINT,
	GOLD,
	FOOD,
	EXP,
	WANTED_POSTER,
	GRAND_ARENA,
	TRAVEL_POINT
}

public enum RentalStateDef
{
	/// <summary>
	/// PRESENT_BOX takes -1, so NONE keeps 0 and START, RENTED and END are 1, 2 and 3.
	/// </summary>
	PRESENT_BOX = -1,
	NONE,
	START,
	RENTED,
	END
}

public enum SEARCH_PLAYER_TYPE
{
	MYSELF,
	MYSHIP,
	MIKATA,
	TEKI,
	ALL
}

public enum SEARCH_SHIPOBJ_TYPE
{
	ALL,
	ADD,
	BASE
}

public enum SEARCH_TYPE
{
	NONE,
	NEAREST,
	FARTHEST,
	RANDOM,
	MAX_HP,
	MIN_HP,
	ALL,
	NEAREST_LINE,
	MAX_ATK,
	MIN_ATK,
	MAX_HP_CHARA,
	MIN_HP_CHARA,
	MAX_HP_SHIPOBJ,
	MIN_HP_SHIPOBJ
}

public enum SELECT_TAB_MENU_TYPE
{
	HERO,
	SHIP,
	HERO_SET
}

public enum SERVER_TYPE
{
	SIM,
	CHAT,
	MAX
}

public enum SHIP_CANNON_IDX
{
	SHIP_PL_IDX,
	SHIP_IDX,
	CANNON_IDX
}

public enum SHIP_COURSE_TYPE
{
	RIGHT,
	LEFT,
	MAX
}

public enum SHIP_FIND_TYPE
{
	NONE,
	FIND_NEAREST,
	FORWARD_ONLY,
	MAX
}

public enum SHIP_MOVE_TYPE
{
	/// <summary>
	/// STRAIGHT is 1, so a zero value, such as an unset field, matches no member.
	/// </summary>
	STRAIGHT = 1,
	NEAREST_SHIP,
	STRAIGHT_TO_ANY_LINE,
	TRANS_ASSAULT
}

public enum SHIP_OBJ_FACILITY
{
	CANNON,
	ARCHER_TOWER,
	MORTAR,
	GOLD_TANK,
	FOOD_TANK,
	BARRACK,
	BRIDGE_OBJ,
	MAST_MAIN,
	MAST_SUB,
	WALL,
	DECORATION,
	BOMB,
	AMMO_CHAMBER,
	MONSTER_OBJ_DESTROY
}

public enum SHIP_OBJ_INFO_TYPE
{
	HP,
	ATTACK,
	PERCENT_ATTACK,
	RANGE,
	INTERVAL,
	RECOVERY,
	RESOURCE,
	HERO_HP,
	HERO_ATK,
	EXP,
	SKILL_RELOAD,
	HERO_SUPORT,
	DAMAGE_CUT,
	HERO_ATK_SPD,
	HERO_ATK_RANGE,
	HERO_CANNON_INTERVAL,
	HERO_CANNON_SKILL
}

public enum SHIP_OBJ_RAM_ID
{
	/// <summary>
	/// NONE is -1, so RAM_01 is 0 and MAX, 4, counts the real members. SHIP_OBJ_RES_ID and
	/// SHIP_OBJ_TRAP_ID below use the same layout, with MAX 4 and 6.
	/// </summary>
	NONE = -1,
	RAM_01,
	RAM_02,
	RAM_ARCADIA,
	RAM_HAWKE,
	MAX
}

public enum SHIP_OBJ_RES_ID
{
	NONE = -1,
	RESOURCE_GOLD_TANK,
	RESOURCE_FOOD_TANK,
	RESOURCE_GOLD_TANK10,
	RESOURCE_FOOD_TANK10,
	MAX
}

public enum SHIP_OBJ_TRAP_ID
{
	NONE = -1,
	TRAP_BOMB,
	TRAP_BOMB_L,
	FORT_BOMB_S,
	FORT_BOMB_M,
	FORT_BOMB_L,
	FORT_PARALYSIS_BOMB_00,
	MAX
}

public enum SHIP_OBJ_TURN_TYPE
{
	NONE,
	HEAD,
	ALL,
	SHIP_BODY
}

public enum SHIP_OBJ_TYPE
{
	ATTACK,
	RESOURCE,
	OBJECT,
	GENERATOR,
	GENERATOR_HERO,
	TRAP,
	/// <summary>
	/// OFFENSIVE shares ATTACK's value 0. A switch cannot list both as cases, and ToString of 0 may
	/// return either name.
	/// </summary>
	OFFENSIVE = ATTACK,
}

public enum SHIP_PART_NODE
{
	SHIP_TOP,
	SHIP_CENTER,
	SHIP_BOTTOM,
	MAX
}

public enum SHIP_PART_TYPE
{
	Head,
	Middle,
	Tail,
	Left,
	Right
}

public enum SHIP_SINKING_STATE
{
	NONE,
	SINKING,
	SINKED
}

public enum SIM_ICON_TYPE
{
	NONE,
	PUB,
	HERO_LIST,
	TRAINING,
	VORTEX,
	DOCKYARD,
	MAX
}

public enum SIM_PERFORMANCE_OBJ
{
	SHIP,
	HERO,
	CREW,
	MAX
}

public enum SIM_RESOURCE_ICON_TYPE
{
	NONE,
	FOOD,
	GOLD,
	GEM
}

public enum SIM_SEQ
{
	NONE,
	LOAD_TBL,
	LOAD,
	INIT,
	PLAY
}

public enum SIM_SHIP_OBJECT_TYPE
{
	BASE,
	ADD,
	ADD_FIX,
	ADD_NULL
}

public enum SKILL_AI_TARGET_TYPE
{
	ALL,
	HIT_RANGE,
	ATTACK_RANGE,
	HIT_RANGE_MIKATA,
	ATTACK_RANGE_MIKATA,
	CANNON_TARGET
}

public enum SKILL_AI_TYPE
{
	NONE,
	TYPE_1,
	TYPE_2,
	TYPE_3,
	MAX
}

public enum SKILL_ATTACK_RANGE_TYPE
{
	NONE,
	NONE_HIT,
	NONE_RANGE,
	CIRCLE_HIT,
	CIRCLE_HIT_TARGET,
	CIRCLE_RANGE,
	CIRCLE_RANGE_TARGET,
	LINE_HIT,
	LINE_RANGE,
	LINE_RANGE_XZ,
	LINE_RANGE_HERO_POS,
	LINE_RANGE_GRAD,
	LINE_RANGE_GRAD_XZ,
	LINE_RANGE_GRAD_HERO_POS
}

public enum SKILL_BTN_STATE
{
	NONE,
	RELOAD,
	STAY
}

public enum SKILL_CONDITION
{
	NONE,
	HP_HIGH,
	HP_LOW,
	MIKATA_HERO_COUNT_HIGH,
	MIKATA_HERO_COUNT_LOW,
	TEKI_HERO_COUNT_HIGH,
	TEKI_HERO_COUNT_LOW,
	MIKATA_SHIP_COUNT_HIGH,
	MIKATA_SHIP_COUNT_LOW,
	TEKI_SHIP_COUNT_HIGH,
	TEKI_SHIP_COUNT_LOW,
	SHIP_TYPE_MOTHER,
	SHIP_TYPE_TRANS,
	SHIP_TYPE_ARMOR,
	SHIP_TYPE_FRIGATE,
	SHIP_TYPE_DRAGON_TRANS,
	SHIP_TYPE_DRAGON_ARMOR,
	JOB_LEVEL_HIGH,
	SHIP_NAME_MOTHER,
	SHIP_NAME_BRAVE,
	SHIP_NAME_PLAN,
	SHIP_NAME_SPEAR,
	SHIP_NAME_COMMAND,
	SHIP_NAME_SHIELD,
	SHIP_NAME_STEEL,
	SHIP_NAME_INTERCEPT,
	SHIP_NAME_DRAGON_ASSULT,
	SHIP_NAME_DRAGON_DEFENSE,
	SHIP_NAME_WHALE,
	SHIP_NAME_ARCADIA,
	SHIP_NAME_QUEEN,
	SHIP_NAME_CANNNON,
	SHIP_NAME_SLING,
	SHIP_NAME_VARISTOR,
	SHIP_NAME_LIGHTNING,
	SHIP_NAME_CANNON_HEAL,
	SHIP_NAME_SOUND,
	SHIP_NAME_HEAL,
	SHIP_NAME_FIRE_SHIP,
	SHIP_NAME_MONSTER,
	SHIP_NAME_OTHER,
	SHIP_NAME_CANNON_ASSULT,
	SHIP_NAME_GHOST,
	SHIP_NAME_GODSHIP,
	SHIP_NAME_YGGDRASILL,
	SHIP_NAME_CORAL,
	SHIP_NAME_NARWHAL_ASSULT,
	SHIP_NAME_NARWHAL_SHIELD,
	SHIP_NAME_HAWK_MAMA,
	SHIP_COLOR_GREEN,
	SHIP_COLOR_BLUE,
	SHIP_COLOR_RED,
	SHIP_COLOR_ALL,
	SHIP_COLOR_WHITE,
	ATTACK_CHANGE,
	MAX
}

public enum SKILL_NECESSARY_CONDITION
{
	NONE,
	SHIP_COLOR,
	BTL_SHIP_TYPE,
	BTL_SHIP_NAME
}

public enum SOLDIER_JOB
{
	NONE = -1,
	/// <summary>
	/// NONE -1 and MAX 0 leave no member in between, so MAX as a count is zero.
	/// </summary>
	MAX = 0
}

public enum SOLDIER_SKILL
{
	NONE = -1,
	SWORD_SKILL01,
	ARCHER_SKILL01,
	SHIELD_SKILL01,
	FLY_SKILL01,
	GOBLIN01,
	HEALER_SKILL01,
	PROVOKE,
	SWORD_POWER_UP,
	MAX
}

public enum SOUND_BGM_ID
{
	NONE = -1,
	BGM_01,
	MAX
}

public enum SOUND_SE_BTL_ID
{
	NONE = -1,
	/// <summary>
	/// Values run from 0 and do not match the digits in the names: SE_005 is 0, SE_017 is 12,
	/// VO_001 is 13 and MAX is 17.
	/// </summary>
	SE_005,
	SE_006,
	SE_007,
	SE_008,
	SE_009,
	SE_010,
	SE_011,
	SE_012,
	SE_013,
	SE_014,
	SE_015,
	SE_016,
	SE_017,
	VO_001,
	VO_002,
	VO_003,
	VO_004,
	MAX
}

public enum SOUND_SE_SYS_ID
{
	NONE = -1,
	/// <summary>
	/// JINGLE_01 is 0, SE_001 is 2, SE_018 is 6 and MAX is 9.
	/// </summary>
	JINGLE_01,
	JINGLE_02,
	SE_001,
	SE_002,
	SE_003,
	SE_004,
	SE_018,
	SE_019,
	SE_020,
	MAX
}

public enum SPEED_MODE
{
	/// <summary>
	/// Each member's value is one less than the number in its name.
	/// </summary>
	ONE,
	TWO,
	THREE
}

public enum SPRITE_DISP_STATE
{
	NONE,
	READY,
	PLAY
}

public enum STAMINA_ITEM_TYPE
{
	FULL,
	VALUE
}

/// <summary>
/// Under [Flags], values combine by bitwise OR. GET_FLAG | HP_HALF is 3, and ToString prints it as
/// "GET_FLAG, HP_HALF". All three bits give 7, which ToString prints as MAX.
/// </summary>
[Flags]
public enum STAR_GET_STATE
{
	NONE = 0x0,
	GET_FLAG = 0x1,
	HP_HALF = 0x2,
	HP_FULL = 0x4,
	MAX = 0x1 | 0x2 | 0x4
}

public enum STATUS_CHANGE_SAME_TYPE
{
	UPDATE,
	ADD,
	PLUS
}

public enum STATUS_CHANGE_TARGET_TYPE
{
	ALL_UNIT,
	NEXT_UNIT
}

public enum STATUS_CHANGE_TYPE
{
	NONE,
	SLEEP,
	MUTEKI,
	ATK_UP,
	SPD_UP,
	ATK_SPD_UP,
	GUARD_UP,
	ATK_DOWN,
	SPD_DOWN,
	ATK_SPD_DOWN,
	GUARD_DOWN,
	RANGE_CHANGE,
	HIT_RANGE_CHANGE,
	SKILL_RANGE_CHANGE,
	NOT_SKILL_RANGE_CHANGE,
	CHANGE_TGT_TYPE,
	CHANGE_SEARCH_TYPE,
	PARALYSIS,
	PARALYSIS_NOT_GUARD,
	CLEAR_DEBUFF,
	AI_STOP,
	PROVOKE,
	POISON,
	PARALYSIS_INVALID,
	POISON_INVALID,
	DEBUFF_INVALID,
	SKILL_RELOAD_UP,
	SKILL_RELOAD_DOWN,
	CLEAR_BUFF,
	BARRIER,
	/// <summary>
	/// DAMAGE_RATE_SHIP is 30 and DAMAGE_CUT_RATE_SHIP is 50. Both runs hold the same 20 targets in
	/// the same order, so a cut member is its rate member plus 20. These runs lack PASSIVE_TYPE's
	/// MOTHER_CANNON, RAM and FLY_OBJECT entries, so offsets do not carry over between the two
	/// enums.
	/// </summary>
	DAMAGE_RATE_SHIP,
	DAMAGE_RATE_CHARA,
	DAMAGE_RATE_MONSTER,
	DAMAGE_RATE_SHIP_MOTHER,
	DAMAGE_RATE_SHIP_TRANS,
	DAMAGE_RATE_SHIP_ARMOR,
	DAMAGE_RATE_SHIP_FRIGATE,
	/// <summary>
	/// DAMAGE_RATE_SWORD (37) to DAMAGE_RATE_SUPPORT (47) follow UNIT_TYPE order, as in
	/// PASSIVE_TYPE.
	/// </summary>
	DAMAGE_RATE_SWORD,
	DAMAGE_RATE_GUNNER,
	DAMAGE_RATE_GIANT,
	DAMAGE_RATE_THIEF,
	DAMAGE_RATE_FLY,
	DAMAGE_RATE_CASTER,
	DAMAGE_RATE_HEALER,
	DAMAGE_RATE_KNIGHT,
	DAMAGE_RATE_SHIELD,
	DAMAGE_RATE_CANNONEER,
	DAMAGE_RATE_SUPPORT,
	DAMAGE_RATE_SKILL_DAMAGE,
	DAMAGE_RATE_NOT_SKILL_DAMAGE,
	DAMAGE_CUT_RATE_SHIP,
	DAMAGE_CUT_RATE_CHARA,
	DAMAGE_CUT_RATE_MONSTER,
	DAMAGE_CUT_RATE_SHIP_MOTHER,
	DAMAGE_CUT_RATE_SHIP_TRANS,
	DAMAGE_CUT_RATE_SHIP_ARMOR,
	DAMAGE_CUT_RATE_SHIP_FRIGATE,
	DAMAGE_CUT_RATE_SWORD,
	DAMAGE_CUT_RATE_GUNNER,
	DAMAGE_CUT_RATE_GIANT,
	DAMAGE_CUT_RATE_THIEF,
	DAMAGE_CUT_RATE_FLY,
	DAMAGE_CUT_RATE_CASTER,
	DAMAGE_CUT_RATE_HEALER,
	DAMAGE_CUT_RATE_KNIGHT,
	DAMAGE_CUT_RATE_SHIELD,
	DAMAGE_CUT_RATE_CANNONEER,
	DAMAGE_CUT_RATE_SUPPORT,
	DAMAGE_CUT_RATE_SKILL_DAMAGE,
	DAMAGE_CUT_RATE_NOT_SKILL_DAMAGE,
	HOUGEKI_TEC_UP,
	SOUTEN_TEC_UP,
	HOUGEKI_TEC_DOWN,
	SOUTEN_TEC_DOWN,
	PASSIVE_PROB_CHANGE,
	DEFEAT_SKILL_TIME_CHANGE,
	KNOCK_BACK_OFF,
	FORCE_KNOCK_BACK,
	BUFF_TIME_CHANGE,
	DEBUFF_TIME_CHANGE,
	STEALTH,
	NOT_CASTER_CUT_EFFECT,
	LIMIT_OVER_HEAL,
	KNOCK_BACK_SKILL_TIME_CHANGE,
	HEAL_TOWER_HEAL_UP,
	HEAL_TOWER_HEAL_UP_ADD,
	BUFF_VALUE_CUT,
	SHIP_PROTECT,
	DEFEAT_SKILL_TIME_CHANGE_RATE,
	PIERCE_DAMAGE_UP,
	PIERCE_DAMAGE_UP_SKILL,
	FULL_COUNTER,
	COUNTER_VANISH,
	TARGET_CHANGE_MY_TGT,
	STOP,
	REFRAIN_ATTACK,
	REFRAIN_DAMAGE,
	COUNTER_INVALID,
	MOVE_SPEED,
	MOVE_SPEED_ALL,
	FLY_SPEED,
	MAX
}

public enum STOP_MODE
{
	NO_STOP,
	STOP_SKILL_MOTION,
	STOP
}

public enum ST_CHANGE_LABEL_TYPE
{
	NONE,
	ATTACK,
	SPEED,
	RANGE,
	GUARD,
	HOUGEKI_TEC,
	SOUTEN_TEC,
	HP
}

public enum Scene
{
	None,
	compose,
	event_map,
	expedition_map,
	gacha,
	map,
	scout,
	sim,
	opening,
	hard_map,
	travel_map,
	chest_map,
	second_map,
	second_hard_map,
	guild,
	vortex_map,
	dockyard
}

public enum ScoutCategoryDef
{
	/// <summary>
	/// Hero through CrewUniq run 1 to 6, StayHero stands apart at 101, and 0 has no member.
	/// </summary>
	Hero = 1,
	Crew,
	Item,
	Ship,
	DesignDrawing,
	CrewUniq,
	StayHero = 101
}

public enum ShipCellType
{
	Ship,
	Ocean,
	Max
}

public enum TAP_OBJ_TYPE
{
	SHIP,
	CHARA,
	OBJECT,
	SHIP_OBJECT
}

public enum TutorialIngameDef
{
	None,
	/// <summary>
	/// RTS_CrewDrop is fixed at 2, so 1 has no name. Later members count on from there, ending with
	/// MAX at 59.
	/// </summary>
	RTS_CrewDrop = 2,
	RTS_WantedPoster,
	RTS_ShipDesignDrawing,
	SIM_TreatCrew,
	SIM_Scout,
	SIM_RaiseResource,
	SIM_ShipObj,
	SIM_HeroType,
	SIM_Awakening,
	SIM_Training,
	SIM_Landmark,
	SIM_DailyMission,
	SIM_Chat,
	SIM_DefenseSetting,
	MAP_SortieSelect,
	MAP_EarnResource,
	MAP_PvP,
	RTS_Fort,
	RTS_Monster,
	RTS_TreasureShip,
	MAP_EventArea,
	MAP_ShareQuest,
	MAP_Expedition,
	MAP_Resource,
	MAP_SortieSelect2,
	MAP_SortieSelect3,
	MAP_ResourceShip,
	SIM_ShipDesignDrawing,
	SIM_Evolution,
	SIM_CanEvolve,
	MAP_Scout,
	SIM_EarnResource,
	SIM_ResourceShip,
	RTS_Lose,
	SIM_Scout2,
	SIM_TreatCrew2,
	SIM_ResourceShip2,
	MAP_WeeklyQuest,
	RTS_BossArea01,
	RTS_Color,
	MAP_Hard,
	SIM_GADefenseSetting,
	GUILD_Top,
	GUILD_Info,
	GUILD_ItemShop,
	GUILD_CommandShop,
	GUILD_Join,
	SIM_JobChange,
	GUILD_CHAIN_Info,
	GUILD_CHAIN_Sortie,
	DOCKYARD,
	RENTAL,
	LEAGUE,
	GUILD_GvgInfo,
	GUILD_GvgMap,
	PVP_FreeBattle_L1,
	GrandArenaBattle_L1,
	MAX
}

public enum TutorialIntroDef
{
	DataTransferConfirmation,
	TutorialDownload,
	Drama_1_1a,
	RTS_1,
	Drama_1_1b,
	MAP_1,
	Drama_1_2a,
	RTS_2,
	Drama_1_2b,
	MAP_2,
	SIM_1,
	OpMovie,
	InputName,
	WaitDownload,
	GameSummary,
	End,
	/// <summary>
	/// The dropped step that stood where Drama_1_1a stands: the intro goes from TutorialDownload
	/// straight to RTS_1, as BootMain moves a saved progress of 2 on to 3.
	/// </summary>
	DEPRECATED = Drama_1_1a,
	/// <summary>
	/// None is 99, clear of End at 15. Drama_1_1a and DEPRECATED share 2, so ToString of 2 may
	/// return either name.
	/// </summary>
	None = 99
}

public enum TutorialType
{
	Intro,
	Ingame
}

public enum UNIT_AI_STOP
{
	NONE,
	ATTACK,
	DEFENSE,
	ALL
}

public enum UNIT_COMMU_TYPE
{
	/// <summary>
	/// Starts at 1 and is ordered differently from UnitCommunicationType below: ENCOUNTER is 10
	/// here but Encounter is 0 there, so a cast between the two does not match names.
	/// </summary>
	HERO_LEVEL = 1,
	HERO_HP,
	HERO_ATK,
	CREW_TOTAL_LEVEL,
	AGITO_LEVEL,
	PLAYER_LEVEL,
	QUEST,
	RTS_RANDOM,
	AWAKENING,
	ENCOUNTER,
	RENTAL
}

public enum UNIT_TYPE
{
	/// <summary>
	/// NONE is -1, SWORD 0 through SUPPORT 10, and MAX 11 equals the number of unit types.
	/// </summary>
	NONE = -1,
	SWORD,
	GUNNER,
	GIANT,
	THIEF,
	FLY,
	CASTER,
	HEALER,
	KNIGHT,
	SHIELD,
	CANNONEER,
	SUPPORT,
	MAX
}
public enum UnitCommunicationType
{
	Encounter,
	Awakening,
	HeroLevel,
	CrewTotalLevel,
	HomeportLevel
}

public enum VICTORY_CONDITION_TGT_TYPE
{
	NONE = -1,
	SHIP,
	CHARA,
	CHARA_ALL,
	SHIP_OBJECT
}

public enum WEAPON_CONDITION_TYPE
{
	NONE = -1,
	CHARA_SKILL,
	JOB_SKILL_SUPPORT,
	JOB_SKILL_CANNONEER
}
