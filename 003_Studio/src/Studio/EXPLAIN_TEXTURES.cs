/*
 * Twenty texture keys valued zero to nineteen by position, so inserting a member shifts every
 * later value.
 */
namespace Studio
{
	public enum EXPLAIN_TEXTURES
	{
		TUTORIAL_01_C,
		MAP_03,
		SIM_01,
		SIM_04,
		RTS_01,
		SIM_05,
		SIM_07_a,
		SIM_07_b,
		MAP_17,
		MAP_18,
		MAP_21,
		RTS_02,
		TUTORIAL_01_C_a,
		TUTORIAL_02_C_b,
		TUTORIAL_03_C_b,
		SIM_13,
		GUILD_00,
		SIM_16_01,
		SIM_16_02,
		TUTORIAL_START
	}
}
