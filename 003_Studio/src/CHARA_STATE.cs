// Life state of a character.
public enum CHARA_STATE
{
	LIVE,
	DEAD_WAIT,
	DEAD,
}
