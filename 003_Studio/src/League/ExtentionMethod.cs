/*
 * Compares two players' league standings. Within one league it compares rank numbers, and any rank
 * below 1 counts as unranked, behind every real rank. Across leagues it uses
 * LeagueUtil.GetLeagueOrder.
 */
namespace League
{
	public static class ExtentionMethod
	{
		public static bool EqualsRank(this SvUserLeagueData self, SvUserLeagueData other)
		{
			if (self.league_id == other.league_id) {
				// Ranks 0 and -1 both become int.MaxValue, so two unranked entries compare equal.
				int my = (self.rank >= 1) ? self.rank : int.MaxValue;
				int opp = (other.rank >= 1) ? other.rank : int.MaxValue;
				return my == opp;
			} else {
				return false;
			}
		}

		public static bool HigherRankThan(this SvUserLeagueData self, SvUserLeagueData other)
		{
			if (self.league_id == other.league_id) {
				int my = (self.rank >= 1) ? self.rank : int.MaxValue;
				int opp = (other.rank >= 1) ? other.rank : int.MaxValue;
				return my < opp;
			} else {
				// 別リーグなのでリーグの順位で比較
				if (LeagueUtil.GetLeagueOrder(self.league_id) < LeagueUtil.GetLeagueOrder(other.league_id)) {
					return true;
				}
			}

			return false;
		}
	}
}
