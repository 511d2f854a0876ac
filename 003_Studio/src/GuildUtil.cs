/*
 * Static helpers over guild member arrays and define data: power sums, leader lookup by role,
 * guild creation requirements, and role names. Roll status 1 is named leader, 2 sub leader and 100
 * normal member; 3 and any other value get an empty name.
 */
using UnityEngine;

public class GuildUtil
{
	/// <summary>
	/// Sums hero_power plus ship_power for every member; members (100, 50) and (200, 0) give 350,
	/// and an empty array gives 0.
	/// </summary>
	public static int GetGuildPower(SvGuildMember[] members)
	{
		int num = 0;
		foreach (SvGuildMember member in members)
		{
			num += GuildUtil.GetMemberPower(member);
		}
		return num;
	}

	/// <summary>
	/// Returns the power of the first member with roll_status 1, or 0 if none has it.
	/// </summary>
	public static int GetGuildLeaderPower(SvGuildMember[] members)
	{
		foreach (SvGuildMember member in members)
		{
			if (member.roll_status == 1)
			{
				return GuildUtil.GetMemberPower(member);
			}
		}
		return 0;
	}

	public static int GetMemberPower(SvGuildMember member)
	{
		return member.hero_power + member.ship_power;
	}

	public static bool CanGuildCreateLevel()
	{
		// The define value is floored, so 20.0 gives 20 and a level of 20 is enough.
		return UserDataManager.Param.level >= GuildUtil.GetGuildCreateLevelCondition();
	}

	public static int GetGuildCreateLevelCondition()
	{
		return Mathf.FloorToInt(BaseDataManager.GetDefineData(DefineDataType.GUILD_CREATE_LEVEL_CONDITION));
	}

	public static int GetGuildCreateGoldCost()
	{
		return Mathf.FloorToInt(BaseDataManager.GetDefineData(DefineDataType.GUILD_CREATE_GOLD_COST));
	}

	public static SvGuildMember GetLeader(SvGuildMember[] members)
	{
		// Where returns an empty array, never null, so the length is checked before First
		// to return null when no member is in role 1.
		SvGuildMember[] memberByRollStatus = GuildUtil.GetMemberByRollStatus(members, 1);
		if (memberByRollStatus != null && memberByRollStatus.Length > 0)
		{
			return LinqWrapper.Linq.First<SvGuildMember>(memberByRollStatus);
		}
		return null;
	}

	public static SvGuildMember[] GetMemberByRollStatus(SvGuildMember[] members, int roll_status)
	{
		return LinqWrapper.Linq.ToArray<SvGuildMember>(LinqWrapper.Linq.Where<SvGuildMember>(members, (SvGuildMember member) => member.roll_status == roll_status));
	}

	/// <summary>
	/// Only roll_status 100 is refused; every other value, unknown ones included, may accept join
	/// requests.
	/// </summary>
	public static bool CanAcceptJoinRequest(int roll_status)
	{
		bool result = true;
		if (roll_status == 100)
		{
			result = false;
		}
		return result;
	}

	public static string GetRollStatusName(int roll_status)
	{
		string result = string.Empty;
		switch (roll_status)
		{
		case 1:
			result = Localization.Get("GUILD_WINDOW_TOP_OFFICER_EDIT_LEADER");
			break;
		case 2:
			result = Localization.Get("GUILD_WINDOW_TOP_OFFICER_EDIT_SUB_LEADER");
			break;
		case 3:
			break;
		default:
			if (roll_status == 100)
			{
				result = Localization.Get("GUILD_WINDOW_TOP_OFFICER_EDIT_NORMAL");
			}
			break;
		}
		return result;
	}
}
