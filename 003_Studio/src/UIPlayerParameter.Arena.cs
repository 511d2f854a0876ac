using UnityEngine;

public partial class UIPlayerParameter
{
	[SerializeField] private UILeagueLabel m_league_pvp;
	[SerializeField] private UILeagueLabel m_league_ga;

	/// <summary>Shows the player's PvP and grand arena leagues as the league menu last brought them.</summary>
	public void SetLeagueLabel()
	{
		if (m_league_pvp != null) m_league_pvp.SetLeagueData(League.Type.PvP, UserDataManager.LeaguePvP);
		if (m_league_ga != null) m_league_ga.SetLeagueData(League.Type.GA, UserDataManager.LeagueGA);
	}
}
