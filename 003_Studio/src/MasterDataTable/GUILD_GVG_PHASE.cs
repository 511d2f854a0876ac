namespace MasterDataTable
{
	/// <summary>
	/// The GvG phase (phase_id): 1 is the preparation, when the defence is set; 2 the battle and 3
	/// the results follow.
	/// </summary>
	public enum GUILD_GVG_PHASE
	{
		PREPARING = 1,
	}
}
