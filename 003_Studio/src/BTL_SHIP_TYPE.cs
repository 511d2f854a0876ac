// Kind of ship; the names are the master data's strings.
public enum BTL_SHIP_TYPE
{
	MOTHER,
	TRANS,
	ARMOR,
	FRIGATE,
	DRAGON_TRANS,
	DRAGON_ARMOR,
	FORT,
	FORT_SUB,
	MONSTER,
	RESOURCE_FOOD,
	RESOURCE_GOLD,
	DECK,
	NORMAL,
	NUM,
}
