/*
 * Fills typed server-response objects from decoded responses held as string-keyed object
 * dictionaries, with one iterator method per response type that writes into a target the caller
 * supplies. Each method first passes the dictionary and target to ParseClass_ServerWebResponse,
 * then calls one typed helper per payload key in a fixed order. The helpers are ParseInt,
 * ParseLong, ParseFloat, ParseString, ParseLongArray, or a single-struct or struct-array helper. A
 * yield null follows every step, so when Unity runs the method as a coroutine the work is spread
 * across frames, one step per resumption. A StringBuilder created at the start of each call goes
 * by ref to every helper in that call. Nothing runs until the enumerator is advanced, and target
 * is complete only once MoveNext returns false.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public partial class ServerResponseParseHelper
{
	/// <summary>
	/// Calling this method only builds an enumerator. The first MoveNext runs the shared base parse
	/// and stops at the first yield, the second reads items, and the third returns false. A caller
	/// that advances it by hand therefore needs three MoveNext calls, two of which return true,
	/// before target.items can be relied on.
	/// </summary>
	public static IEnumerator ParseClass_GameGetUserItemResponse(Dictionary<string, object> dictionary, GameGetUserItemResponse target)
	{
		// One builder is made per parse call and passed by ref, so a helper may append to it or
		// replace it, and later helpers in the same method see that same reference. Every method
		// below uses this pattern.
		StringBuilder sb = new StringBuilder();

		// Runs before any payload key, so the fields shared by every response type are set on
		// target first. Target is passed where the shared helper's response parameter is expected.
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

		// The field is passed by ref, so the helper can assign a whole new array to target.items
		// instead of only editing elements of the old one.
		ParseStructArray_SvItemData(dictionary, "items", ref target.items, ref sb);
        yield return null;

        yield break;
	}

	/// <summary>
	/// Only the shared response fields are read here, so the enumerator has one step: the first
	/// MoveNext runs the base parse and returns true, and the next returns false. Every method
	/// below that reads nothing after the base call has this same one-step shape.
	/// </summary>
	public static IEnumerator ParseClass_GameInputUserNameResponse(Dictionary<string, object> dictionary, GameInputUserNameResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

        yield break;
	}

	public static IEnumerator ParseClass_GameUseItemResponse(Dictionary<string, object> dictionary, GameUseItemResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

        yield break;
	}

	/// <summary>
	/// Same two-step shape as the user item parse, with the array read from the missions key into
	/// target.missions.
	/// </summary>
	public static IEnumerator ParseClass_GameGetUserDailyMissionResponse(Dictionary<string, object> dictionary, GameGetUserDailyMissionResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

		ParseStructArray_SvDailyMission(dictionary, "missions", ref target.missions, ref sb);
        yield return null;

        yield break;
	}

	public static IEnumerator ParseClass_GameReceiveUserDailyMissionItemResponse(Dictionary<string, object> dictionary, GameReceiveUserDailyMissionItemResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

        yield break;
	}

	public static IEnumerator ParseClass_GameExchageDockyardPointResponse(Dictionary<string, object> dictionary, GameExchageDockyardPointResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

        yield break;
	}

	/// <summary>
	/// Five payload steps follow the base parse, each with its own yield, so the enumerator yields
	/// six times before target is complete. Between resumptions target holds a mix of newly parsed
	/// and untouched fields, so consumers should not read it until iteration ends.
	/// </summary>
	public static IEnumerator ParseClass_GameGetDockyardLineupResponse(Dictionary<string, object> dictionary, GameGetDockyardLineupResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

		// The helper is chosen per field, and a ref argument must match the helper's parameter
		// type exactly. Changing a field's type in the response class therefore also means
		// switching to the matching Parse helper here.
		ParseLong(dictionary, "refresh_unix_time", ref target.refresh_unix_time, ref sb);
        yield return null;

		ParseStructArray_SvUserDockyardItemData(dictionary, "dockyard_items", ref target.dockyard_items, ref sb);
        yield return null;

		ParseStructArray_SvUserPremiumItemData(dictionary, "premium_items", ref target.premium_items, ref sb);
        yield return null;

		ParseInt(dictionary, "is_renewed", ref target.is_renewed, ref sb);
        yield return null;

		ParseInt(dictionary, "reset_cp", ref target.reset_cp, ref sb);
        yield return null;

        yield break;
	}

	public static IEnumerator ParseClass_GamePurchaseDockyardItemResponse(Dictionary<string, object> dictionary, GamePurchaseDockyardItemResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

        yield break;
	}

	/// <summary>
	/// Reads only dockyard_items and reset_cp after the base parse. Refresh_unix_time,
	/// premium_items and is_renewed, which the lineup parse reads, are not touched on this target.
	/// </summary>
	public static IEnumerator ParseClass_GameResetUserDockyardLineupResponse(Dictionary<string, object> dictionary, GameResetUserDockyardLineupResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

		ParseStructArray_SvUserDockyardItemData(dictionary, "dockyard_items", ref target.dockyard_items, ref sb);
        yield return null;

		ParseInt(dictionary, "reset_cp", ref target.reset_cp, ref sb);
        yield return null;

        yield break;
	}

	public static IEnumerator ParseClass_DbgDbgFriendResponse(Dictionary<string, object> dictionary, DbgDbgFriendResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

        yield break;
	}

	public static IEnumerator ParseClass_GameAcceptFriendRequestResponse(Dictionary<string, object> dictionary, GameAcceptFriendRequestResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

        yield break;
	}

	public static IEnumerator ParseClass_GameDenyFriendRequestResponse(Dictionary<string, object> dictionary, GameDenyFriendRequestResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

        yield break;
	}

	/// <summary>
	/// Friend_code is read as an int next to the friend_list array. Each step names its own key and
	/// field, so neither depends on the other.
	/// </summary>
	public static IEnumerator ParseClass_GameGetFriendListResponse(Dictionary<string, object> dictionary, GameGetFriendListResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

		ParseInt(dictionary, "friend_code", ref target.friend_code, ref sb);
        yield return null;

		ParseStructArray_SvFriendProfileData(dictionary, "friend_list", ref target.friend_list, ref sb);
        yield return null;

        yield break;
	}

	/// <summary>
	/// Eleven payload steps follow the base call, so the enumerator yields twelve times. The guild
	/// lists use the SvRankingGuild helpers, while reward_guilds uses the SvRankingReward array
	/// helper.
	/// </summary>
	public static IEnumerator ParseClass_GameGetGuildRankingResponse(Dictionary<string, object> dictionary, GameGetGuildRankingResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

		ParseInt(dictionary, "ranking_id", ref target.ranking_id, ref sb);
        yield return null;

		ParseLong(dictionary, "start_time", ref target.start_time, ref sb);
        yield return null;

		ParseLong(dictionary, "end_time", ref target.end_time, ref sb);
        yield return null;

		ParseLong(dictionary, "start_reward_time", ref target.start_reward_time, ref sb);
        yield return null;

		ParseLong(dictionary, "end_reward_time", ref target.end_reward_time, ref sb);
        yield return null;

		ParseStructArray_SvRankingGuild(dictionary, "top_guilds", ref target.top_guilds, ref sb);
        yield return null;

		ParseStructArray_SvRankingGuild(dictionary, "near_guilds", ref target.near_guilds, ref sb);
        yield return null;

		ParseStructArray_SvRankingReward(dictionary, "reward_guilds", ref target.reward_guilds, ref sb);
        yield return null;

		ParseStructArray_SvRankingGuild(dictionary, "pre_top_guilds", ref target.pre_top_guilds, ref sb);
        yield return null;

		// Pre_my_rank and my_rank each hold one SvRankingGuild, so they use the single-struct
		// helper rather than the array helper used for the guild lists above.
		ParseStruct_SvRankingGuild(dictionary, "pre_my_rank", ref target.pre_my_rank, ref sb);
        yield return null;

		ParseStruct_SvRankingGuild(dictionary, "my_rank", ref target.my_rank, ref sb);
        yield return null;

        yield break;
	}

	/// <summary>
	/// Party_list is the only payload key, read through the SvPvPParty array helper.
	/// </summary>
	public static IEnumerator ParseClass_GameGetPvPPartyResponse(Dictionary<string, object> dictionary, GameGetPvPPartyResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

		ParseStructArray_SvPvPParty(dictionary, "party_list", ref target.party_list, ref sb);
        yield return null;

        yield break;
	}

	/// <summary>
	/// Reads rank, reward, next_start, next_end and next_end_margin in the same order and with the
	/// same helpers as the guild chain reward-info parse further down. An edit to one key list is
	/// not carried over to the other.
	/// </summary>
	public static IEnumerator ParseClass_GameGetPvPRewardInfoResponse(Dictionary<string, object> dictionary, GameGetPvPRewardInfoResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

		ParseInt(dictionary, "rank", ref target.rank, ref sb);
        yield return null;

		// Reward is a single SvRankingReward struct here, while the ranking parses read reward
		// lists as arrays of the same struct type.
		ParseStruct_SvRankingReward(dictionary, "reward", ref target.reward, ref sb);
        yield return null;

		ParseLong(dictionary, "next_start", ref target.next_start, ref sb);
        yield return null;

		ParseLong(dictionary, "next_end", ref target.next_end, ref sb);
        yield return null;

		ParseInt(dictionary, "next_end_margin", ref target.next_end_margin, ref sb);
        yield return null;

        yield break;
	}

	/// <summary>
	/// Its eight payload keys and helpers match the first eight of the user ranking parse below,
	/// which adds pre_top_players and pre_my_rank. Changing one method's key list does not change
	/// the other.
	/// </summary>
	public static IEnumerator ParseClass_GameGetUserPvPRankingResponse(Dictionary<string, object> dictionary, GameGetUserPvPRankingResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

		ParseInt(dictionary, "ranking_id", ref target.ranking_id, ref sb);
        yield return null;

		ParseLong(dictionary, "start_time", ref target.start_time, ref sb);
        yield return null;

		ParseLong(dictionary, "end_time", ref target.end_time, ref sb);
        yield return null;

		ParseLong(dictionary, "start_reward_time", ref target.start_reward_time, ref sb);
        yield return null;

		ParseLong(dictionary, "end_reward_time", ref target.end_reward_time, ref sb);
        yield return null;

		ParseStructArray_SvRankingPlayer(dictionary, "top_players", ref target.top_players, ref sb);
        yield return null;

		ParseStructArray_SvRankingPlayer(dictionary, "near_players", ref target.near_players, ref sb);
        yield return null;

		ParseStructArray_SvRankingReward(dictionary, "reward_list", ref target.reward_list, ref sb);
        yield return null;

        yield break;
	}

	/// <summary>
	/// Ten payload steps follow the base call, so the enumerator yields eleven times before target
	/// is complete.
	/// </summary>
	public static IEnumerator ParseClass_GameGetUserRankingResponse(Dictionary<string, object> dictionary, GameGetUserRankingResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

		ParseInt(dictionary, "ranking_id", ref target.ranking_id, ref sb);
        yield return null;

		ParseLong(dictionary, "start_time", ref target.start_time, ref sb);
        yield return null;

		ParseLong(dictionary, "end_time", ref target.end_time, ref sb);
        yield return null;

		ParseLong(dictionary, "start_reward_time", ref target.start_reward_time, ref sb);
        yield return null;

		ParseLong(dictionary, "end_reward_time", ref target.end_reward_time, ref sb);
        yield return null;

		ParseStructArray_SvRankingPlayer(dictionary, "top_players", ref target.top_players, ref sb);
        yield return null;

		ParseStructArray_SvRankingPlayer(dictionary, "near_players", ref target.near_players, ref sb);
        yield return null;

		ParseStructArray_SvRankingReward(dictionary, "reward_list", ref target.reward_list, ref sb);
        yield return null;

		// Pre_top_players is a player array and pre_my_rank a single player struct. Unlike the
		// guild ranking parse, this method reads no my_rank key.
		ParseStructArray_SvRankingPlayer(dictionary, "pre_top_players", ref target.pre_top_players, ref sb);
        yield return null;

		ParseStruct_SvRankingPlayer(dictionary, "pre_my_rank", ref target.pre_my_rank, ref sb);
        yield return null;

        yield break;
	}

	/// <summary>
	/// Same keys, order and helpers as the PvP reward-info parse above: rank and reward first, then
	/// the next_* values.
	/// </summary>
	public static IEnumerator ParseClass_GameGuildChainGetRewardInfoResponse(Dictionary<string, object> dictionary, GameGuildChainGetRewardInfoResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

		ParseInt(dictionary, "rank", ref target.rank, ref sb);
        yield return null;

		ParseStruct_SvRankingReward(dictionary, "reward", ref target.reward, ref sb);
        yield return null;

		ParseLong(dictionary, "next_start", ref target.next_start, ref sb);
        yield return null;

		ParseLong(dictionary, "next_end", ref target.next_end, ref sb);
        yield return null;

		ParseInt(dictionary, "next_end_margin", ref target.next_end_margin, ref sb);
        yield return null;

        yield break;
	}

	public static IEnumerator ParseClass_GameReadFriendResponse(Dictionary<string, object> dictionary, GameReadFriendResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

        yield break;
	}

	public static IEnumerator ParseClass_GameReleaseFriendResponse(Dictionary<string, object> dictionary, GameReleaseFriendResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

        yield break;
	}

	public static IEnumerator ParseClass_GameRequestFriendResponse(Dictionary<string, object> dictionary, GameRequestFriendResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

        yield break;
	}

	/// <summary>
	/// A search result carries one friend profile through the single-struct helper, while the
	/// friend list parse reads an array of the same struct type.
	/// </summary>
	public static IEnumerator ParseClass_GameSearchFriendResponse(Dictionary<string, object> dictionary, GameSearchFriendResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

		ParseStruct_SvFriendProfileData(dictionary, "friend", ref target.friend, ref sb);
        yield return null;

        yield break;
	}

	public static IEnumerator ParseClass_GameConsumeGACostResponse(Dictionary<string, object> dictionary, GameConsumeGACostResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

        yield break;
	}

	/// <summary>
	/// Result holds one SvGAResultData, read through the single-struct helper.
	/// </summary>
	public static IEnumerator ParseClass_GameEndGABattleResponse(Dictionary<string, object> dictionary, GameEndGABattleResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

		ParseStruct_SvGAResultData(dictionary, "result", ref target.result, ref sb);
        yield return null;

        yield break;
	}

	/// <summary>
	/// Attack and defence logs are separate keys with separate struct types and helpers, and the
	/// attack log is read first.
	/// </summary>
	public static IEnumerator ParseClass_GameGetGALogResponse(Dictionary<string, object> dictionary, GameGetGALogResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

		ParseStructArray_SvGABattleAttackLog(dictionary, "logs_attack", ref target.logs_attack, ref sb);
        yield return null;

		ParseStructArray_SvGABattleDefenceLog(dictionary, "logs_defence", ref target.logs_defence, ref sb);
        yield return null;

        yield break;
	}

	public static IEnumerator ParseClass_GameOpenGALogResponse(Dictionary<string, object> dictionary, GameOpenGALogResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

        yield break;
	}

	/// <summary>
	/// Opponent_data, points and leader are each read as one struct of a different type, and
	/// next_ready_req_cost is then read as an int.
	/// </summary>
	public static IEnumerator ParseClass_GameReadyGABattleResponse(Dictionary<string, object> dictionary, GameReadyGABattleResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

		ParseStruct_SvGABattleData(dictionary, "opponent_data", ref target.opponent_data, ref sb);
        yield return null;

		ParseStruct_SvPvPPointData(dictionary, "points", ref target.points, ref sb);
        yield return null;

		ParseStruct_SvPvPLeaderData(dictionary, "leader", ref target.leader, ref sb);
        yield return null;

		ParseInt(dictionary, "next_ready_req_cost", ref target.next_ready_req_cost, ref sb);
        yield return null;

        yield break;
	}

	public static IEnumerator ParseClass_GameSetGADeckResponse(Dictionary<string, object> dictionary, GameSetGADeckResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

        yield break;
	}

	/// <summary>
	/// Ga_battle_id is the only payload key, read through ParseLong into target.ga_battle_id.
	/// </summary>
	public static IEnumerator ParseClass_GameStartGABattleResponse(Dictionary<string, object> dictionary, GameStartGABattleResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

		ParseLong(dictionary, "ga_battle_id", ref target.ga_battle_id, ref sb);
        yield return null;

        yield break;
	}

	/// <summary>
	/// Eight payload steps mix array, int, string and long helpers. Keys are passed as literal
	/// strings, some camelCase and some snake_case, so renaming a field in the response class does
	/// not change which key is read.
	/// </summary>
	public static IEnumerator ParseClass_GameGachaResponse(Dictionary<string, object> dictionary, GameGachaResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

		ParseStructArray_SvGachaPack(dictionary, "packs", ref target.packs, ref sb);
        yield return null;

		ParseInt(dictionary, "cp_num", ref target.cp_num, ref sb);
        yield return null;

		ParseInt(dictionary, "ticket_num", ref target.ticket_num, ref sb);
        yield return null;

		ParseString(dictionary, "lineup_explanation", ref target.lineup_explanation, ref sb);
        yield return null;

		ParseInt(dictionary, "daily_count", ref target.daily_count, ref sb);
        yield return null;

		// Together with gachaFreePremiumTs and userGachaRemain below, this key is also read at the
		// end of the gacha exec parse, with the same helpers.
		ParseLong(dictionary, "gachaFreeNextRecTs", ref target.gachaFreeNextRecTs, ref sb);
        yield return null;

		ParseLong(dictionary, "gachaFreePremiumTs", ref target.gachaFreePremiumTs, ref sb);
        yield return null;

		ParseInt(dictionary, "userGachaRemain", ref target.userGachaRemain, ref sb);
        yield return null;

        yield break;
	}

	/// <summary>
	/// Reads a single SvGachaPack from the key pack, not the packs array used by the other gacha
	/// parses.
	/// </summary>
	public static IEnumerator ParseClass_GameGachaBoxResetResponse(Dictionary<string, object> dictionary, GameGachaBoxResetResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

		ParseStruct_SvGachaPack(dictionary, "pack", ref target.pack, ref sb);
        yield return null;

        yield break;
	}

	/// <summary>
	/// Reads the box state and lineup twice, before and then after, each time as a single
	/// SvGachaBox followed by an SvGachaLineup array. Two strings are read after those.
	/// </summary>
	public static IEnumerator ParseClass_GameGachaBoxResetPreparationResponse(Dictionary<string, object> dictionary, GameGachaBoxResetPreparationResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

		ParseStruct_SvGachaBox(dictionary, "before_box_gacha", ref target.before_box_gacha, ref sb);
        yield return null;

		ParseStructArray_SvGachaLineup(dictionary, "before", ref target.before, ref sb);
        yield return null;

		ParseStruct_SvGachaBox(dictionary, "after_box_gacha", ref target.after_box_gacha, ref sb);
        yield return null;

		ParseStructArray_SvGachaLineup(dictionary, "after", ref target.after, ref sb);
        yield return null;

		ParseString(dictionary, "message", ref target.message, ref sb);
        yield return null;

		ParseString(dictionary, "webview_url", ref target.webview_url, ref sb);
        yield return null;

        yield break;
	}

	/// <summary>
	/// Twelve payload steps follow the base call, so the enumerator yields thirteen times. Target
	/// stays only partly filled until the final MoveNext returns false.
	/// </summary>
	public static IEnumerator ParseClass_GameGachaExecResponse(Dictionary<string, object> dictionary, GameGachaExecResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

		// Used_item is a single SvItemData, while items further down is an array of the same
		// struct type read from a different key.
		ParseStruct_SvItemData(dictionary, "used_item", ref target.used_item, ref sb);
        yield return null;

		ParseInt(dictionary, "is_present_box", ref target.is_present_box, ref sb);
        yield return null;

		ParseString(dictionary, "auto_box_reset_msg", ref target.auto_box_reset_msg, ref sb);
        yield return null;

		ParseString(dictionary, "auto_box_reset_detail", ref target.auto_box_reset_detail, ref sb);
        yield return null;

		ParseInt(dictionary, "got_bonus", ref target.got_bonus, ref sb);
        yield return null;

		ParseStructArray_SvItemData(dictionary, "items", ref target.items, ref sb);
        yield return null;

		ParseStructArray_SvUserHeroData(dictionary, "heroes", ref target.heroes, ref sb);
        yield return null;

		// These last five steps repeat the trailing keys of the gacha list parse with the same
		// helpers, so both response types fill these fields the same way.
		ParseStructArray_SvGachaPack(dictionary, "packs", ref target.packs, ref sb);
        yield return null;

		ParseInt(dictionary, "daily_count", ref target.daily_count, ref sb);
        yield return null;

		ParseLong(dictionary, "gachaFreeNextRecTs", ref target.gachaFreeNextRecTs, ref sb);
        yield return null;

		ParseLong(dictionary, "gachaFreePremiumTs", ref target.gachaFreePremiumTs, ref sb);
        yield return null;

		ParseInt(dictionary, "userGachaRemain", ref target.userGachaRemain, ref sb);
        yield return null;

        yield break;
	}

	/// <summary>
	/// Six payload steps follow the base call, mixing int, long and item-array helpers.
	/// </summary>
	public static IEnumerator ParseClass_GameLoginGameAccountResponse(Dictionary<string, object> dictionary, GameLoginGameAccountResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

		ParseInt(dictionary, "intro_tutorial", ref target.intro_tutorial, ref sb);
        yield return null;

		// Ingame_tutorial goes through ParseLong while intro_tutorial above uses ParseInt, so each
		// field must match its own helper's type.
		ParseLong(dictionary, "ingame_tutorial", ref target.ingame_tutorial, ref sb);
        yield return null;

		ParseInt(dictionary, "borrowed_num", ref target.borrowed_num, ref sb);
        yield return null;

		ParseInt(dictionary, "kiyaku_consent", ref target.kiyaku_consent, ref sb);
        yield return null;

		ParseLong(dictionary, "server_time", ref target.server_time, ref sb);
        yield return null;

		ParseStructArray_SvItemData(dictionary, "item_reward_list", ref target.item_reward_list, ref sb);
        yield return null;

        yield break;
	}

	/// <summary>
	/// In this method two keys are read into fields with different names, so the server's key name
	/// and the class's field name cannot be matched by text search alone.
	/// </summary>
	public static IEnumerator ParseClass_GopayCompleteGoPayPurchaseResponse(Dictionary<string, object> dictionary, GopayCompleteGoPayPurchaseResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

		// The key res_code fills target.res_val.
		ParseInt(dictionary, "res_code", ref target.res_val, ref sb);
        yield return null;

		ParseInt(dictionary, "cp", ref target.cp, ref sb);
        yield return null;

		ParseInt(dictionary, "cp_destination", ref target.cp_destination, ref sb);
        yield return null;

		// The key res_msg fills target.msg.
		ParseString(dictionary, "res_msg", ref target.msg, ref sb);
        yield return null;

		ParseInt(dictionary, "stat", ref target.stat, ref sb);
        yield return null;

        yield break;
	}

	/// <summary>
	/// Item_id and uniq_id are read through ParseString, while need_parental_confirm is read
	/// through ParseInt.
	/// </summary>
	public static IEnumerator ParseClass_GopayStartGoPayPurchaseResponse(Dictionary<string, object> dictionary, GopayStartGoPayPurchaseResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

		ParseInt(dictionary, "need_parental_confirm", ref target.need_parental_confirm, ref sb);
        yield return null;

		ParseString(dictionary, "item_id", ref target.item_id, ref sb);
        yield return null;

		ParseString(dictionary, "uniq_id", ref target.uniq_id, ref sb);
        yield return null;

        yield break;
	}

	/// <summary>
	/// Two camelCase keys are each read as an int.
	/// </summary>
	public static IEnumerator ParseClass_GameGetGoVipDataResponse(Dictionary<string, object> dictionary, GameGetGoVipDataResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

		ParseInt(dictionary, "vipLevel", ref target.vipLevel, ref sb);
        yield return null;

		ParseInt(dictionary, "totalPrice", ref target.totalPrice, ref sb);
        yield return null;

        yield break;
	}

	/// <summary>
	/// Result holds one SvGuildChainQuestResultData, read through the single-struct helper.
	/// </summary>
	public static IEnumerator ParseClass_GameGuildChainEndQuestBattleResponse(Dictionary<string, object> dictionary, GameGuildChainEndQuestBattleResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

		ParseStruct_SvGuildChainQuestResultData(dictionary, "result", ref target.result, ref sb);
        yield return null;

        yield break;
	}

	/// <summary>
	/// Reads only an attack log array, unlike the GA log parse, which also reads a defence log.
	/// </summary>
	public static IEnumerator ParseClass_GameGuildChainGetBattleLogResponse(Dictionary<string, object> dictionary, GameGuildChainGetBattleLogResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

		ParseStructArray_SvGuildChainBattleLog(dictionary, "logs_attack", ref target.logs_attack, ref sb);
        yield return null;

        yield break;
	}

	/// <summary>
	/// Reads enemy_ships, three floats, round, attack_id and victory_conditions. Compared with the
	/// start parse below, it reads no end_round, friend_hero or save_data.
	/// </summary>
	public static IEnumerator ParseClass_GameGuildChainNextQuestBattleResponse(Dictionary<string, object> dictionary, GameGuildChainNextQuestBattleResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

		ParseStructArray_SvShipAllData(dictionary, "enemy_ships", ref target.enemy_ships, ref sb);
        yield return null;

		// Among the methods here, only the three guild chain battle parses call ParseFloat, each
		// with these same three keys in the same order.
		ParseFloat(dictionary, "enemy_pos_x", ref target.enemy_pos_x, ref sb);
        yield return null;

		ParseFloat(dictionary, "enemy_pos_y", ref target.enemy_pos_y, ref sb);
        yield return null;

		ParseFloat(dictionary, "enemy_dir", ref target.enemy_dir, ref sb);
        yield return null;

		ParseInt(dictionary, "round", ref target.round, ref sb);
        yield return null;

		ParseInt(dictionary, "attack_id", ref target.attack_id, ref sb);
        yield return null;

		ParseStructArray_SvVictoryCondition(dictionary, "victory_conditions", ref target.victory_conditions, ref sb);
        yield return null;

        yield break;
	}

	/// <summary>
	/// Eleven payload steps follow the base call, so the enumerator yields twelve times.
	/// </summary>
	public static IEnumerator ParseClass_GameGuildChainReadyQuestBattleResponse(Dictionary<string, object> dictionary, GameGuildChainReadyQuestBattleResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

		// First_ships is read through the single-struct SvGuildChainRoundData helper, while
		// follow_ships at the end uses the array helper for the same struct type.
		ParseStruct_SvGuildChainRoundData(dictionary, "first_ships", ref target.first_ships, ref sb);
        yield return null;

		ParseFloat(dictionary, "enemy_pos_x", ref target.enemy_pos_x, ref sb);
        yield return null;

		ParseFloat(dictionary, "enemy_pos_y", ref target.enemy_pos_y, ref sb);
        yield return null;

		ParseFloat(dictionary, "enemy_dir", ref target.enemy_dir, ref sb);
        yield return null;

		ParseInt(dictionary, "round", ref target.round, ref sb);
        yield return null;

		ParseInt(dictionary, "end_round", ref target.end_round, ref sb);
        yield return null;

		ParseInt(dictionary, "attack_id", ref target.attack_id, ref sb);
        yield return null;

		// This is the only ParseLongArray call among these methods. It fills
		// target.used_hero_id_list from one key.
		ParseLongArray(dictionary, "used_hero_id_list", ref target.used_hero_id_list, ref sb);
        yield return null;

		// Helper_list uses the same friend profile array helper as the friend list parse.
		ParseStructArray_SvFriendProfileData(dictionary, "helper_list", ref target.helper_list, ref sb);
        yield return null;

		ParseStruct_SvGuildChainSaveData(dictionary, "save_data", ref target.save_data, ref sb);
        yield return null;

		ParseStructArray_SvGuildChainRoundData(dictionary, "follow_ships", ref target.follow_ships, ref sb);
        yield return null;

        yield break;
	}

	/// <summary>
	/// Ten payload steps follow the base call. Enemy_ships is an SvShipAllData array here, not the
	/// round-data structs used by the ready parse.
	/// </summary>
	public static IEnumerator ParseClass_GameGuildChainStartQuestBattleResponse(Dictionary<string, object> dictionary, GameGuildChainStartQuestBattleResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
        yield return null;

		ParseStructArray_SvShipAllData(dictionary, "enemy_ships", ref target.enemy_ships, ref sb);
        yield return null;

		ParseFloat(dictionary, "enemy_pos_x", ref target.enemy_pos_x, ref sb);
        yield return null;

		ParseFloat(dictionary, "enemy_pos_y", ref target.enemy_pos_y, ref sb);
        yield return null;

		ParseFloat(dictionary, "enemy_dir", ref target.enemy_dir, ref sb);
        yield return null;

		ParseInt(dictionary, "round", ref target.round, ref sb);
        yield return null;

		ParseInt(dictionary, "end_round", ref target.end_round, ref sb);
        yield return null;

		ParseInt(dictionary, "attack_id", ref target.attack_id, ref sb);
        yield return null;

		// Friend_hero is a single SvSoldierTeamObj struct, read only in this parse.
		ParseStruct_SvSoldierTeamObj(dictionary, "friend_hero", ref target.friend_hero, ref sb);
        yield return null;

		ParseStructArray_SvVictoryCondition(dictionary, "victory_conditions", ref target.victory_conditions, ref sb);
        yield return null;

		// Reads save_data through the same helper as the ready parse. This is the last step, so
		// the next MoveNext returns false.
		ParseStruct_SvGuildChainSaveData(dictionary, "save_data", ref target.save_data, ref sb);
        yield return null;

        yield break;
	}

}
