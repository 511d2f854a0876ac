// Attacking or defending side of a battle.
public enum AD_TYPE
{
	ATTACK,
	DEFENSE,
}
