/// <summary>
/// Orders guild members: Sort stores a condition index, and CompareFunc compares two SvGuildMember
/// records by it. Larger contribution, power, level or chain point comes first, and for the two
/// league-rank conditions the higher PVP or GA rank comes first. Every condition falls back to
/// ascending user_id on a tie.
/// </summary>
public class SortListGuildMember
{
	/// <summary>
	/// ソート項目列挙
	/// </summary>
	public enum GuildMemberSortCondition
	{
		GUILD_MEMBER_SORT_CONTRIBUTION = 0,
		GUILD_MEMBER_SORT_POWER,
		GUILD_MEMBER_SORT_LEVEL,
		GUILD_MEMBER_SORT_CHAIN,
		GUILD_MEMBER_SORT_LEAGUE_RANK_PVP,		// リーグランクソートPVP
		GUILD_MEMBER_SORT_LEAGUE_RANK_GA,		// リーグランクソートGA
	}

	/// <summary>
	/// ソート状態
	/// </summary>
	public GuildMemberSortCondition m_guild_member_sort_condition;


	/// <summary>
	/// ソート処理
	/// </summary>
	public virtual void Sort( int condition )
	{
		m_guild_member_sort_condition = (GuildMemberSortCondition)condition;
	}

	public virtual int CompareFunc( SvGuildMember a, SvGuildMember b )
	{
		switch( m_guild_member_sort_condition )
		{
		case GuildMemberSortCondition.GUILD_MEMBER_SORT_CONTRIBUTION:
			// Returns a fixed 1 or -1 instead of a difference, so the member with more
			// term_guild_point comes first.
			if( a.term_guild_point != b.term_guild_point ) return( (b.term_guild_point > a.term_guild_point) ? 1 : -1 );
			goto default;
		case GuildMemberSortCondition.GUILD_MEMBER_SORT_POWER:
			int pow_a = GetPower(a);
			int pow_b = GetPower(b);
			if( pow_a != pow_b ) return( pow_b - pow_a );
			goto default;
		case GuildMemberSortCondition.GUILD_MEMBER_SORT_LEVEL:
			if( a.user_level != b.user_level ) return( b.user_level - a.user_level );
			goto default;
		case GuildMemberSortCondition.GUILD_MEMBER_SORT_CHAIN:
			if( a.guild_chain_point != b.guild_chain_point ) return( b.guild_chain_point - a.guild_chain_point );
			goto default;
		case GuildMemberSortCondition.GUILD_MEMBER_SORT_LEAGUE_RANK_PVP:
			// When the ranks differ, 1 is returned when a is not higher than b, which moves the
			// higher-ranked member ahead.
			if (! League.ExtentionMethod.EqualsRank(a.pvp, b.pvp)) return (!League.ExtentionMethod.HigherRankThan(a.pvp, b.pvp)) ? 1 : -1;
			goto default;
		case GuildMemberSortCondition.GUILD_MEMBER_SORT_LEAGUE_RANK_GA:
			if (! League.ExtentionMethod.EqualsRank(a.ga, b.ga)) return (!League.ExtentionMethod.HigherRankThan(a.ga, b.ga)) ? 1 : -1;
			goto default;
		default:
			// Sorts by ascending user_id: ids 7 and 12 give -5, so member 7 leads, and equal ids
			// give 0.
			return a.user_id - b.user_id;
		}
	}

	private int GetPower(SvGuildMember member)
	{
		return GuildUtil.GetMemberPower(member);
	}

	private int CompareLeague(SvUserLeagueData a, SvUserLeagueData b)
	{
		// リーグIDが違う場合 -> リーグ順序で判定
		if (a.league_id != b.league_id) return LeagueUtil.GetLeagueOrder(a.league_id) - LeagueUtil.GetLeagueOrder(b.league_id);

		// 以外 -> 順位で判定 -> 一緒の場合 -> aを優先
		return a.rank <= b.rank ? -1 : 1;
	}
}
