namespace League
{
	/// <summary>
	/// リーグランキングの並び: from the top, from the bottom, or around the player. The value is sent
	/// as GetLeagueRanking's sort_type and keys the ranking cache.
	/// </summary>
	public static class SortType
	{
		public const int Top = 0;
		public const int Bottom = 1;
		public const int Around = 2;
	}
}
