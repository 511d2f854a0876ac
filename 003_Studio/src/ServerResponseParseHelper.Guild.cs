/*
 * Turns the guild replies' dictionaries into their response objects. ParseGuildStruct and
 * ParseGuildStructArray find the key, build new objects and pass each one's dictionary to a *_Core
 * method that fills the fields. The cores call these helpers again for nested structs, so guild
 * data, header, profile and members are read in one descent. The ParseClass_ readers are iterators
 * like the other pieces: some step with yield return null, and others read everything in their
 * first step.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// The readers of the guild replies (guild data, search, join request, member profile, recent events,
/// guild shop), in the shape of the other pieces: each reads its fields from the reply's dictionary by
/// name. A struct sent as null (no guild) stays null.
/// </summary>
public partial class ServerResponseParseHelper
{
	/// <summary>
	/// A core fills an instance that the caller has already built and stored; it receives the
	/// reference by value, so a replacement inside the core would not reach the caller's field.
	/// </summary>
	delegate void GuildCore<T>(Dictionary<string, object> dictionary, T target, ref StringBuilder stringBuilder);

	static void ParseGuildStruct<T>(Dictionary<string, object> dictionary, string stName, ref T target, ref StringBuilder stringBuilder, GuildCore<T> core) where T : class, new()
	{
		object value;
		// A missing key logs and a null value returns quietly; both leave target as it was, so a
		// struct sent as null keeps its earlier value.
		if (!Find(dictionary, stName, out value, ref stringBuilder) || value == null) return;
		// target is set before the core runs, so it holds the new object even when the core logs
		// missing fields; a value that is not a dictionary throws at the cast.
		target = new T();
		core((Dictionary<string, object>)value, target, ref stringBuilder);
	}

	static void ParseGuildStructArray<T>(Dictionary<string, object> dictionary, string stName, ref T[] target, ref StringBuilder stringBuilder, GuildCore<T> core) where T : class, new()
	{
		List<object> list;
		// A null list is skipped like a null struct; an empty list gives an empty array, and three
		// entries give three objects filled in order.
		if (!FindList(dictionary, stName, out list, ref stringBuilder) || list == null) return;
		target = new T[list.Count];
		for (int i = 0; i < list.Count; i++)
		{
			// Each entry gets its own new T before its core runs, so entries never share an
			// object.
			target[i] = new T();
			core((Dictionary<string, object>)list[i], target[i], ref stringBuilder);
		}
	}

	public static IEnumerator ParseClass_GameGuildGetDataResponse(Dictionary<string, object> dictionary, GameGuildGetDataResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		// guild_data is read in its own step after the common fields; the shop items, event, chain
		// reward, GvG results and phase follow in one last step.
		ParseGuildStruct(dictionary, "guild_data", ref target.guild_data, ref sb, GuildData_Core);
		yield return null;
		ParseGuildStructArray(dictionary, "guild_shop_items", ref target.guild_shop_items, ref sb, GuildShopItem_Core);
		// guild_event, gvg_term_result and gvg_season_result are optional: they are read only when
		// present, and the GvG ones only when not null, so their absence leaves no log line,
		// whereas a missing guild_shop_items, guild_chain_reward or guild_gvg_phase is logged.
		if (dictionary.ContainsKey("guild_event")) ParseStructArray_SvCampaignData(dictionary, "guild_event", ref target.guild_event, ref sb);
		ParseGuildStruct(dictionary, "guild_chain_reward", ref target.guild_chain_reward, ref sb, GuildRewardInfo_Core);
		if (dictionary.ContainsKey("gvg_term_result") && dictionary["gvg_term_result"] != null) ParseStruct_SvGvGTermResult(dictionary, "gvg_term_result", ref target.gvg_term_result, ref sb);
		if (dictionary.ContainsKey("gvg_season_result") && dictionary["gvg_season_result"] != null) ParseStruct_SvGvGSeasonResult(dictionary, "gvg_season_result", ref target.gvg_season_result, ref sb);
		ParseInt(dictionary, "guild_gvg_phase", ref target.guild_gvg_phase, ref sb);
		yield break;
	}

	public static IEnumerator ParseClass_GameGuildSearchResponse(Dictionary<string, object> dictionary, GameGuildSearchResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		// Search reads guild_data as a list of search results, while the get-data reply reads the
		// same key as one SvGuildData.
		ParseGuildStructArray(dictionary, "guild_data", ref target.guild_data, ref sb, GuildSearchResult_Core);
		yield break;
	}

	public static IEnumerator ParseClass_GameGuildGetJoinRequestListResponse(Dictionary<string, object> dictionary, GameGuildGetJoinRequestListResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		// This reader has no yield return null, so the whole reply is read in the first step.
		ParseGuildStructArray(dictionary, "members", ref target.members, ref sb, GuildMember_Core);
		yield break;
	}

	public static IEnumerator ParseClass_GameGuildGetSentJoinRequestListResponse(Dictionary<string, object> dictionary, GameGuildGetSentJoinRequestListResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		// Sent join requests share the search result shape and the same core.
		ParseGuildStructArray(dictionary, "guild_data", ref target.guild_data, ref sb, GuildSearchResult_Core);
		yield break;
	}

	public static IEnumerator ParseClass_GameGuildJoinRequestResponse(Dictionary<string, object> dictionary, GameGuildJoinRequestResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		// accept_flag is copied as an int; its values are not interpreted here.
		ParseInt(dictionary, "accept_flag", ref target.accept_flag, ref sb);
		yield break;
	}

	public static IEnumerator ParseClass_GameGuildUpdateMemberProfileResponse(Dictionary<string, object> dictionary, GameGuildUpdateMemberProfileResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		ParseInt(dictionary, "hero_power", ref target.hero_power, ref sb);
		ParseInt(dictionary, "ship_power", ref target.ship_power, ref sb);
		yield break;
	}

	public static IEnumerator ParseClass_GameGuildGetActiveLogResponse(Dictionary<string, object> dictionary, GameGuildGetActiveLogResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		ParseGuildStructArray(dictionary, "logs", ref target.logs, ref sb, GuildActiveLog_Core);
		yield break;
	}

	public static IEnumerator ParseClass_GameGuildGetCommandShopLineupResponse(Dictionary<string, object> dictionary, GameGuildGetCommandShopLineupResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		ParseGuildStructArray(dictionary, "lineup", ref target.lineup, ref sb, GuildShopCommand_Core);
		// lineup and active_commands are read in one step, and each missing key is logged on its
		// own.
		ParseGuildStructArray(dictionary, "active_commands", ref target.active_commands, ref sb, GuildCampagin_Core);
		yield break;
	}

	public static IEnumerator ParseClass_GamePurchaseGuildShopItemResponse(Dictionary<string, object> dictionary, GamePurchaseGuildShopItemResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		// A purchase's result uses the same core as a shop lineup entry.
		ParseGuildStruct(dictionary, "result", ref target.result, ref sb, GuildShopItem_Core);
		yield break;
	}

	public static IEnumerator ParseClass_GamePurchaseGuildShopCommandResponse(Dictionary<string, object> dictionary, GamePurchaseGuildShopCommandResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		ParseGuildStruct(dictionary, "result", ref target.result, ref sb, GuildShopCommand_Core);
		ParseGuildStructArray(dictionary, "active_commands", ref target.active_commands, ref sb, GuildCampagin_Core);
		// The lambda fits ParseStruct_SvCampaignData_Core, which takes its target by ref, to the
		// GuildCore shape; only t, a copy of the reference, is passed by ref, so the object stored
		// in occur_campaign is the one ParseGuildStruct built.
		ParseGuildStruct(dictionary, "occur_campaign", ref target.occur_campaign, ref sb, (Dictionary<string, object> d, SvCampaignData t, ref StringBuilder s) => ParseStruct_SvCampaignData_Core(d, ref t, ref s));
		yield break;
	}

	static void GuildData_Core(Dictionary<string, object> dictionary, SvGuildData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "guild_id", ref target.guild_id, ref stringBuilder);
		// The header and profile are nested structs read through the same helper, so a null header
		// or profile is left as it was.
		ParseGuildStruct(dictionary, "guild_header", ref target.guild_header, ref stringBuilder, GuildHeader_Core);
		ParseGuildStruct(dictionary, "guild_profile", ref target.guild_profile, ref stringBuilder, GuildProfile_Core);
		// guild_member is an array here, unlike in GuildSearchResult_Core, where it is one struct.
		ParseGuildStructArray(dictionary, "guild_member", ref target.guild_member, ref stringBuilder, GuildMember_Core);
		ParseInt(dictionary, "guild_status", ref target.guild_status, ref stringBuilder);
		// event_list and sent_user_ids are read as int lists, each element through
		// Convert.ToInt32.
		ParseIntArray(dictionary, "event_list", ref target.event_list, ref stringBuilder);
		ParseIntArray(dictionary, "sent_user_ids", ref target.sent_user_ids, ref stringBuilder);
		ParseLong(dictionary, "uniq_hero_id", ref target.uniq_hero_id, ref stringBuilder);
		ParseLong(dictionary, "uniq_ship_id", ref target.uniq_ship_id, ref stringBuilder);
	}

	static void GuildHeader_Core(Dictionary<string, object> dictionary, SvGuildHeader target, ref StringBuilder stringBuilder)
	{
		// Times and guild points are longs, while counts and level are ints; each missing key is
		// logged and the field keeps its default.
		ParseLong(dictionary, "create_time", ref target.create_time, ref stringBuilder);
		ParseLong(dictionary, "total_guild_point", ref target.total_guild_point, ref stringBuilder);
		ParseLong(dictionary, "term_guild_point", ref target.term_guild_point, ref stringBuilder);
		ParseLong(dictionary, "guild_point", ref target.guild_point, ref stringBuilder);
		ParseInt(dictionary, "member_num", ref target.member_num, ref stringBuilder);
		ParseInt(dictionary, "max_member_num", ref target.max_member_num, ref stringBuilder);
		ParseInt(dictionary, "guild_level", ref target.guild_level, ref stringBuilder);
		ParseLong(dictionary, "last_access_time", ref target.last_access_time, ref stringBuilder);
		ParseInt(dictionary, "guild_chain_point", ref target.guild_chain_point, ref stringBuilder);
	}

	static void GuildProfile_Core(Dictionary<string, object> dictionary, SvGuildProfile target, ref StringBuilder stringBuilder)
	{
		// Names and comments pass through ParseString, so a null sent for any of them is stored as
		// the empty string.
		ParseString(dictionary, "guild_name", ref target.guild_name, ref stringBuilder);
		ParseInt(dictionary, "leader_user_id", ref target.leader_user_id, ref stringBuilder);
		ParseInt(dictionary, "attribute", ref target.attribute, ref stringBuilder);
		ParseInt(dictionary, "level_condition", ref target.level_condition, ref stringBuilder);
		ParseInt(dictionary, "rookie_condition", ref target.rookie_condition, ref stringBuilder);
		ParseInt(dictionary, "approve_status", ref target.approve_status, ref stringBuilder);
		ParseString(dictionary, "comment", ref target.comment, ref stringBuilder);
		ParseString(dictionary, "dictate_comment", ref target.dictate_comment, ref stringBuilder);
	}

	static void GuildMember_Core(Dictionary<string, object> dictionary, SvGuildMember target, ref StringBuilder stringBuilder)
	{
		// Adapts the by-ref member reader to the GuildCore shape; target here is the parameter, so
		// the object the helper built is the one kept.
		ParseStruct_SvGuildMember_Core(dictionary, ref target, ref stringBuilder);
	}

	static void GuildSearchResult_Core(Dictionary<string, object> dictionary, SvGuildSearchResult target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "guild_id", ref target.guild_id, ref stringBuilder);
		ParseGuildStruct(dictionary, "guild_header", ref target.guild_header, ref stringBuilder, GuildHeader_Core);
		ParseGuildStruct(dictionary, "guild_profile", ref target.guild_profile, ref stringBuilder, GuildProfile_Core);
		// A search result carries a single member struct, not the member array of SvGuildData.
		ParseGuildStruct(dictionary, "guild_member", ref target.guild_member, ref stringBuilder, GuildMember_Core);
		ParseInt(dictionary, "guild_status", ref target.guild_status, ref stringBuilder);
	}

	static void GuildShopItem_Core(Dictionary<string, object> dictionary, SvGuildShopItem target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "lineup_id", ref target.lineup_id, ref stringBuilder);
		// The item is read by the shared SvItemData struct reader rather than by a guild core.
		ParseStruct_SvItemData(dictionary, "item", ref target.item, ref stringBuilder);
		ParseInt(dictionary, "point_type", ref target.point_type, ref stringBuilder);
		ParseInt(dictionary, "price", ref target.price, ref stringBuilder);
		ParseInt(dictionary, "buy_count", ref target.buy_count, ref stringBuilder);
		ParseInt(dictionary, "stock_count", ref target.stock_count, ref stringBuilder);
		ParseInt(dictionary, "priority", ref target.priority, ref stringBuilder);
		ParseLong(dictionary, "tm_restock", ref target.tm_restock, ref stringBuilder);
		ParseLong(dictionary, "term_start", ref target.term_start, ref stringBuilder);
		ParseLong(dictionary, "term_end", ref target.term_end, ref stringBuilder);
		ParseInt(dictionary, "is_feature", ref target.is_feature, ref stringBuilder);
		ParseInt(dictionary, "invalid", ref target.invalid, ref stringBuilder);
		ParseString(dictionary, "invalid_msg", ref target.invalid_msg, ref stringBuilder);
	}

	static void GuildShopCommand_Core(Dictionary<string, object> dictionary, SvGuildShopCommand target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "command_id", ref target.command_id, ref stringBuilder);
		ParseInt(dictionary, "campaign_id", ref target.campaign_id, ref stringBuilder);
		// affect_hour goes through ParseFloat, so a value like 1.5 keeps its fraction.
		ParseFloat(dictionary, "affect_hour", ref target.affect_hour, ref stringBuilder);
		ParseString(dictionary, "command_name", ref target.command_name, ref stringBuilder);
		ParseString(dictionary, "command_detail", ref target.command_detail, ref stringBuilder);
		ParseInt(dictionary, "point_type", ref target.point_type, ref stringBuilder);
		ParseInt(dictionary, "price", ref target.price, ref stringBuilder);
		ParseInt(dictionary, "buy_count", ref target.buy_count, ref stringBuilder);
		ParseInt(dictionary, "stock_count", ref target.stock_count, ref stringBuilder);
		ParseInt(dictionary, "priority", ref target.priority, ref stringBuilder);
		ParseLong(dictionary, "tm_restock", ref target.tm_restock, ref stringBuilder);
		ParseLong(dictionary, "term_start", ref target.term_start, ref stringBuilder);
		ParseLong(dictionary, "term_end", ref target.term_end, ref stringBuilder);
		ParseInt(dictionary, "is_feature", ref target.is_feature, ref stringBuilder);
		ParseInt(dictionary, "group_id", ref target.group_id, ref stringBuilder);
	}

	static void GuildCampagin_Core(Dictionary<string, object> dictionary, SvGuildCampagin target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "campaign_id", ref target.campaign_id, ref stringBuilder);
		ParseInt(dictionary, "command_id", ref target.command_id, ref stringBuilder);
		ParseLong(dictionary, "expire_time", ref target.expire_time, ref stringBuilder);
	}

	static void GuildActiveLog_Core(Dictionary<string, object> dictionary, SvGuildActiveLog target, ref StringBuilder stringBuilder)
	{
		// is_common is kept as the int sent, and action_text, read through ParseString, is never
		// null when its key is present.
		ParseInt(dictionary, "is_common", ref target.is_common, ref stringBuilder);
		ParseLong(dictionary, "action_time", ref target.action_time, ref stringBuilder);
		ParseString(dictionary, "action_text", ref target.action_text, ref stringBuilder);
	}

	static void GuildRewardInfo_Core(Dictionary<string, object> dictionary, SvGuildRewardInfo target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
		// The reward is read by the shared SvRankingReward struct reader, after the int rank.
		ParseStruct_SvRankingReward(dictionary, "reward", ref target.reward, ref stringBuilder);
	}
}
