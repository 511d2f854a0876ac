/// <summary>
/// What a ranking counts (SvRankingData.ct_type), after the kinds of RankingCountTypeDef: the
/// chest event's ranking.
/// </summary>
public enum RankingTypeDef
{
	EVENT_CHEST = RankingCountTypeDef.TRAVEL_POINT + 1,
}
