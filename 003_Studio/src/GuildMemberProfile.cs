/*
 * Fills the profile widgets from one guild member record. Passing null falls back to the first
 * member in the guild data, and if that list is empty nothing is updated. The three ranking
 * setters share a rule: a positive rank shows formatted, a negative rank shows the localized "no
 * ranking" text, and zero shows nothing. Several labels are null-checked, so those widgets may be
 * left unassigned in a prefab.
 */
using UnityEngine;

public class GuildMemberProfile : MonoBehaviour 
{
	[SerializeField]
	private UILabel m_pl_name;
	[SerializeField]
	private UILabel m_pl_level;
	[SerializeField]
	private UICustomLabel m_power;
	[SerializeField]
	private UICustomLabel m_guild_point;
	[SerializeField]
	private UICustomLabel m_pvp_ranking;
	[SerializeField]
	private UICustomLabel m_ga_ranking;
	[SerializeField]
	private UICustomLabel m_travel_ranking;
	[SerializeField]
	private UILabel m_comment;
	[SerializeField]
	private UILabel m_last_login;
	[SerializeField]
	private UILabel m_roll_name;
	[SerializeField]
	private UICustomLabel m_guild_chain_point;
	[SerializeField]
	private UILeagueLabel m_league_pvp;
	[SerializeField]
	private UILeagueLabel m_league_ga;

	public UILabel Comment
	{
		get
		{
			return m_comment;
		}
	}

	public void Setup( SvGuildMember member  )
	{
		if( member == null )
		{
			foreach( SvGuildMember temp_member in Guild.GuildData.guild_member   )
			{
				member = temp_member;
				break;
			}
		}
		if (member == null)
			return;

		SetName(member.user_name);
		SetLevel(member.user_level);
		SetComment(member.comment);
		SetLastLogin(member.last_access_time, member.user_id);
		SetGuildPoint(member.term_guild_point);
		SetPvpRank(member.decoration_rank);
		SetGaPvpRank(member.peridot_rank);
		SetTravelRank(member.travel_rank);
		SetPower(member);
		SetRollName(member.roll_status);
		SetGuildChainPoint(member.guild_chain_point);
		SetLeagueInfo(member);
	}

	private void SetName(string name)
	{
		m_pl_name.text = name;
	}

	private void SetLevel(int level)
	{
		m_pl_level.text = string.Format(Localization.Get("GUILD_PROFILE_LEVEL"), level);
	}

	private void SetPower(SvGuildMember member)
	{
		int power = GuildUtil.GetMemberPower(member);

		SetPower( power );
	}

	public void SetPower( int power )
	{
		string power_text = string.Empty;
		
		// A power of zero or less leaves the label empty.
		if (power > 0)
		{
			power_text = string.Format(Localization.Get("GUILD_PROFILE_POWER"), SimFunc.GetResourcesStr(power));
		}
		m_power.SetTagText(power_text);
	}

	private void SetGuildPoint(long term_point )
	{
		string text = string.Format( Localization.Get("GUILD_PROFILE_CONTRIBUTION_POINT"), SimFunc.GetResourcesStr( term_point ) );
		m_guild_point.SetTagText( text );
	}

	/// <summary>
	/// For example, rank 15 shows the formatted rank, -1 shows the no-ranking text, and 0 clears
	/// the label.
	/// </summary>
	private void SetPvpRank(int rank)
	{
		if (m_pvp_ranking != null)
		{
			string point_str = string.Empty;
			if (rank > 0)
			{
				point_str = string.Format(Localization.Get("GUILD_PROFILE_DECO_POINT"), rank);
			}
			else if( rank < 0 )
			{
				point_str = Localization.Get("GUILD_PROFILE_NO_RANKING_DECO");
			}
			else
			{
				point_str = string.Empty;
			}
            
			m_pvp_ranking.SetTagText(point_str);
		}
	}

	private void SetGaPvpRank(int rank)
	{
		if (m_ga_ranking != null)
		{
			string point_str = string.Empty;
			if (rank > 0)
			{
				point_str = string.Format(Localization.Get("GUILD_PROFILE_GA_DECO_POINT"), rank);
			}
			else if (rank < 0)
			{
				point_str = Localization.Get("GUILD_PROFILE_NO_RANKING_GA");
			}
			else
			{
				point_str = string.Empty;
			}

			m_ga_ranking.SetTagText(point_str);
		}
	}

	private void SetTravelRank(int rank)
	{
		if (m_travel_ranking != null)
		{
			string point_str = string.Empty;
			if (rank > 0)
			{
				point_str = string.Format(Localization.Get("GUILD_PROFILE_TRAVEL_POINT"), rank);
			}
			else if (rank < 0)
			{
				point_str = Localization.Get("GUILD_PROFILE_NO_RANKING_TRAVEL");
			}
			else
			{
				point_str = string.Empty;
			}

			m_travel_ranking.SetTagText(point_str);
		}
	}

	private void SetComment(string comment)
	{
		m_comment.text = comment;
	}

	private void SetLastLogin(long last_play_time, int user_id)
	{
		if ( m_last_login != null)
		{
			System.DateTime now = TimeUtil.Now;
			System.DateTime end= TimeUtil.GetDateTime(last_play_time, true);
			// Shows elapsed time since the last access in its largest whole unit. For example, 1
			// day 5 hours shows 1 day, 3 hours 20 minutes shows 3 hours, and 45 minutes shows 45
			// minutes. A last access time in the future gives a negative span, which falls through
			// to minutes, where a negative value shows 0.
			System.TimeSpan ts = now.Subtract(end);
			string login = Localization.Get("GUILD_PROFILE_LAST_PLAY_TIME");
			if (ts.Days > 0)
			{
				login += string.Format(Localization.Get("GUILD_PROFILE_LAST_PLAY_TIME_DAYS"), ts.Days);
			}
			else if(ts.Hours > 0)
			{
				login += string.Format(Localization.Get("GUILD_PROFILE_LAST_PLAY_TIME_HOURS"), ts.Hours);
			}
			else
			{
				int val = 0;
				if (ts.Minutes >= 0)
				{
					val = ts.Minutes;
				}
				login += string.Format(Localization.Get("GUILD_PROFILE_LAST_PLAY_TIME_MINUTES"), val);
			}

			// The label is hidden for the player's own entry, but its text is still set.
			m_last_login.gameObject.SetActive(user_id != UserDataManager.UserID);
			m_last_login.text = login;
		}
	}

	private void SetRollName(int roll_status)
	{
		if (m_roll_name != null)
		{
			string name = GuildUtil.GetRollStatusName(roll_status);
			m_roll_name.text = string.Format(Localization.Get("GUILD_PROFILE_ROLL_STATUS_NAME"), name);
		}
	}

	private void SetGuildChainPoint(int point)
	{
		if (m_guild_chain_point != null)
		{
			string point_str = string.Empty;
			// A negative chain point clears the label; zero and up are shown formatted.
			if (point >= 0)
			{
				point_str = string.Format(Localization.Get("GUILD_PROFILE_GUILD_CHAIN_POINT"), SimFunc.GetResourcesStr( point));
			}

			m_guild_chain_point.SetTagText(point_str);
		}
	}

	private void SetLeagueInfo( SvGuildMember member )
	{
		// Unlike the ranking labels, both league labels are used without a null check, so a prefab
		// must assign them.
		m_league_pvp.SetLeagueData(League.Type.PvP, member.pvp);
		m_league_ga.SetLeagueData(League.Type.GA, member.ga);
	}
}
