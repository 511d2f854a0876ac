// Battle camera setting.
public enum BTL_CAMERA
{
	BATTLE_READY,
	BATTLE_READY_FORT,
	BATTLE_READY_PVP,
	FADE,
	FADE_FORT,
}
