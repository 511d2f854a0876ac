/// <summary>
/// The PvP ranking's tabs as RankingWindow.OpenPlayerRanking takes them (RankingWindow.TabType):
/// ALLSERVER is the whole ranking over every server.
/// </summary>
public static class RankingPvpTabDef
{
	public const int ALLSERVER = RankingWindow.TabType.TotalRanking;
}
