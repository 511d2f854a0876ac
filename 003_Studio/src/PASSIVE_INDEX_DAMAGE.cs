// Slot of PassiveParam.damage_rate / damage_cut_rate: BtlObject fills slot (PASSIVE_TYPE - DAMAGE_SHIP)
// and (PASSIVE_TYPE - DAMAGE_CUT_SHIP), so the slots follow PASSIVE_TYPE's DAMAGE_* order.
public enum PASSIVE_INDEX_DAMAGE
{
	SHIP_MIKATA = 0,
	CHARA_MIKATA = 1,
	MONSTER_TEKI = 2,
	SHIP_JIHO = 3,
	SHIP_MOTHER = 7,
	SHIP_TRANS = 8,
	SHIP_ARMOR = 9,
	SHIP_FRIGATE = 10,
	SWORD = 11,
	GUNNER = 12,
	GIANT = 13,
	THIEF = 14,
	FLY = 15,
	CASTER = 16,
	HEALER = 17,
	KNIGHT = 18,
	SHIELD = 19,
	CANNONEER = 20,
	SUPPORT = 21,
	ACTIVE_SKILL = 22,
	UNIT_ATTACK = 23,
	NUM = 24,
}
