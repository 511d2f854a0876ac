using UnityEngine;

/// <summary>
/// A guild's profile shown read-only: from the server's guild data, from a search hit (whose one
/// member row is the leader), or copied from a profile being created or edited.
/// </summary>
public class GuildProfile : GuildProfileBase
{
	/// <summary>
	/// Shows the values of another profile, e.g. the one being created, for a confirmation.
	/// </summary>
	public void SetGuildProfile(GuildProfileBase guild_profile)
	{
		SetDefaultValue(guild_profile.GuildName, guild_profile.Attribute, guild_profile.LevelCondition, guild_profile.RookieCondition, guild_profile.ApproveStatus, guild_profile.Comment);
		LeaderName = guild_profile.LeaderName;
		LeaderLevel = guild_profile.LeaderLevel;
		Power = guild_profile.Power;
		CreateTime = guild_profile.CreateTime;
		CreateHeroIcon(guild_profile.UserHeroID, 1);
		CreateShipIcon(guild_profile.UserShipID);
	}

	public void SetGuildSearchResult(SvGuildSearchResult result)
	{
		SvGuildProfile profile = result.guild_profile;
		SetDefaultValue(profile.guild_name, profile.attribute, profile.level_condition, profile.rookie_condition, profile.approve_status, profile.comment);
		SetLeader(result.guild_member);
		Power = GuildUtil.GetMemberPower(result.guild_member);
		CreateTime = result.guild_header.create_time;
	}
}
