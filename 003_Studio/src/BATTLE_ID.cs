// Kind of battle.
public enum BATTLE_ID
{
	QUEST,
	PVP,
	GA,
	GUILD,
	GVG,
	TEST,
}
