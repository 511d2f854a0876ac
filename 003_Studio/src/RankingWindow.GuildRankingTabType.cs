public partial class RankingWindow
{
	/// <summary>
	/// The tab that a guild ranking opens on. The GvG ranking opens on the total ranking, as the GvG
	/// map's own ranking button opens it (toggle 0).
	/// </summary>
	public enum GUILD_RANKING_TAB_TYPE
	{
		GVG = TabType.TotalRanking,
	}
}
