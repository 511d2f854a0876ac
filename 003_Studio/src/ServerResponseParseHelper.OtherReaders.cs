/*
 * Turns a reply that is already decoded into nested Dictionary<string, object> and List<object>
 * values into response objects and the records nested inside them. Each ParseClass_ coroutine
 * first fills the shared base part through ParseClass_ServerWebResponse and then reads its own
 * keys one at a time, yielding between steps so the caller can spread the work over several
 * MoveNext calls. Nested records are read by public wrappers that look up a key and build a fresh
 * instance, by array readers that build one element per list entry, and by dictionary readers that
 * key each record by its id; all of them hand the field work to a private _Core method. One
 * StringBuilder is passed by ref down the whole tree, so every missing key that these wrappers
 * detect adds one "convert error" line to the same log. A present key that holds the wrong kind of
 * value makes the casts throw instead of logging.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// The struct and class readers that the response classes call and no other piece holds, made in
/// the shape of the other pieces: each reads its fields from the reply's dictionary by name.
/// </summary>
public partial class ServerResponseParseHelper
{
	/// <summary>
	/// Runs lazily: the call only creates the iterator, and target is filled as the caller steps
	/// it. Three MoveNext calls drain it. The first fills the base part and yields, the second
	/// reads group_room_array and yields, and the third reaches yield break and returns false.
	/// </summary>
	public static IEnumerator ParseClass_ChatGroupRoomListResponse(Dictionary<string, object> dictionary, ChatGroupRoomListResponse target)
	{
		// Holds the error log for this one response. Every helper below appends to it through ref,
		// so a single builder gathers the error lines for the whole tree of nested records.
		StringBuilder sb = new StringBuilder();
		// The base part is read first, so the shared fields of target are already set before any
		// response-specific key is read, even if a later step throws.
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		// Current is null at every pause. The yields only give the caller a point to stop or
		// resume; they carry no value.
		yield return null;
		ParseStructArray_SSvChatGroupRoom(dictionary, "group_room_array", ref target.group_room_array, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Reads room as a struct array and black_list as an int array, each in its own step. Four
	/// MoveNext calls finish it: base, room, black_list, then the false return from yield break.
	/// </summary>
	public static IEnumerator ParseClass_ChatStartResponse(Dictionary<string, object> dictionary, ChatStartResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		// room is written through ref into target's field, so the array reader can swap in a new
		// array without this method touching the field itself.
		ParseStructArray_SSvChatRoom(dictionary, "room", ref target.room, ref sb);
		yield return null;
		// This step runs only if the caller steps the iterator past the room read; stopping after
		// two MoveNext calls leaves black_list untouched.
		ParseIntArray(dictionary, "black_list", ref target.black_list, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Has nothing beyond the shared base part. Two MoveNext calls finish it: the first fills the
	/// base part and yields, the second hits yield break.
	/// </summary>
	public static IEnumerator ParseClass_ChatUnfairReportResponse(Dictionary<string, object> dictionary, ChatUnfairReportResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		// This single pause is the only break point, so a caller that steps once already has
		// everything this response reads.
		yield return null;
		yield break;
	}

	/// <summary>
	/// Reads the functions record and then fourteen URL strings in a fixed order, one per step.
	/// Fully draining it takes seventeen MoveNext calls: one for the base part, one for functions,
	/// fourteen for the strings, and a final one that returns false.
	/// </summary>
	public static IEnumerator ParseClass_CommonGetUrlResponse(Dictionary<string, object> dictionary, CommonGetUrlResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		// functions goes through ParseStruct_SvGameFunctionData. That wrapper replaces
		// target.functions with a new instance only when the key exists; otherwise it logs
		// "convert error functions" and keeps the old value.
		ParseStruct_SvGameFunctionData(dictionary, "functions", ref target.functions, ref sb);
		yield return null;
		// A caller that stops early leaves the later URLs unread. For example, after five MoveNext
		// calls only asset_bundle_url, base_data_url and notice_url have been set, because the
		// first two calls went to the base part and functions.
		ParseString(dictionary, "asset_bundle_url", ref target.asset_bundle_url, ref sb);
		yield return null;
		ParseString(dictionary, "base_data_url", ref target.base_data_url, ref sb);
		yield return null;
		ParseString(dictionary, "notice_url", ref target.notice_url, ref sb);
		yield return null;
		ParseString(dictionary, "help_url", ref target.help_url, ref sb);
		yield return null;
		ParseString(dictionary, "chat_url", ref target.chat_url, ref sb);
		yield return null;
		ParseString(dictionary, "banner_web_url", ref target.banner_web_url, ref sb);
		yield return null;
		ParseString(dictionary, "banner_asset_url", ref target.banner_asset_url, ref sb);
		yield return null;
		// The key names are used exactly as the server sends them; a rename on either side would
		// leave the field unread by this step.
		ParseString(dictionary, "tokushou_url", ref target.tokushou_url, ref sb);
		yield return null;
		ParseString(dictionary, "kiyaku_url", ref target.kiyaku_url, ref sb);
		yield return null;
		ParseString(dictionary, "picture_book_url", ref target.picture_book_url, ref sb);
		yield return null;
		ParseString(dictionary, "invite_url", ref target.invite_url, ref sb);
		yield return null;
		ParseString(dictionary, "contact_url", ref target.contact_url, ref sb);
		yield return null;
		ParseString(dictionary, "update_url", ref target.update_url, ref sb);
		yield return null;
		ParseString(dictionary, "credit_url", ref target.credit_url, ref sb);
		yield return null;
		// Reached on the seventeenth MoveNext, which does no parsing and only reports the end.
		yield break;
	}

	/// <summary>
	/// Reads only the base part. A caller that stops after the first MoveNext still has a fully
	/// filled target, because the remaining step does no work.
	/// </summary>
	public static IEnumerator ParseClass_DbgDbgUserDataResponse(Dictionary<string, object> dictionary, DbgDbgUserDataResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Same base-only shape as the other debug replies. The single yield still gives the caller a
	/// break point, so these responses can be driven by the same stepping loop as the larger ones.
	/// </summary>
	public static IEnumerator ParseClass_DbgDbgUserHeroResponse(Dictionary<string, object> dictionary, DbgDbgUserHeroResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Base-only. After the iterator finishes, target holds whatever ParseClass_ServerWebResponse
	/// wrote, and this method touches nothing else.
	/// </summary>
	public static IEnumerator ParseClass_DbgDbgUserIngameTutorialResponse(Dictionary<string, object> dictionary, DbgDbgUserIngameTutorialResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Reads the items list as SvItemData records after the base part. Three MoveNext calls: base,
	/// items, end.
	/// </summary>
	public static IEnumerator ParseClass_DbgGetUserItemResponse(Dictionary<string, object> dictionary, DbgGetUserItemResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		// The array reader replaces target.items only when the key exists, so an older items array
		// survives a reply that omits it.
		ParseStructArray_SvItemData(dictionary, "items", ref target.items, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Base-only. Any value the caller set on target beyond the base part before the call is left
	/// as it was.
	/// </summary>
	public static IEnumerator ParseClass_GameAcceptUserQuestResponse(Dictionary<string, object> dictionary, GameAcceptUserQuestResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Reads user_cp as one SvUserCP record and user_items as an SvItemData array, each in its own
	/// step after the base part; four MoveNext calls in all.
	/// </summary>
	public static IEnumerator ParseClass_GameBuyQuestRaidKeyResponse(Dictionary<string, object> dictionary, GameBuyQuestRaidKeyResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		// When user_cp is present, a new SvUserCP is built and its cp_free, cp_buy and cp_total
		// are read from the nested dictionary. When it is absent, the builder gets "convert error
		// user_cp" and the old record stays.
		ParseStruct_SvUserCP(dictionary, "user_cp", ref target.user_cp, ref sb);
		yield return null;
		ParseStructArray_SvItemData(dictionary, "user_items", ref target.user_items, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Base-only. The builder is still created here so the base reader has a log to write into.
	/// </summary>
	public static IEnumerator ParseClass_GameCollectResourcesResponse(Dictionary<string, object> dictionary, GameCollectResourcesResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Reads result as an SvQuestResultData record and then the int openCount. openCount is a
	/// camelCase key, unlike most keys in this file, and must match that spelling exactly.
	/// </summary>
	public static IEnumerator ParseClass_GameContinuousOpenTreasureBoxResponse(Dictionary<string, object> dictionary, GameContinuousOpenTreasureBoxResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		// The quest result wrapper reads a long subtree (rewards, crews, guild_cmd_reward,
		// hardModeAchv and more), so this step can add several error lines on its own.
		ParseStruct_SvQuestResultData(dictionary, "result", ref target.result, ref sb);
		yield return null;
		ParseInt(dictionary, "openCount", ref target.openCount, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Base-only. Exceptions from the base reader surface from MoveNext, not from this call,
	/// because an iterator body runs only when it is stepped.
	/// </summary>
	public static IEnumerator ParseClass_GameDeletePresentResponse(Dictionary<string, object> dictionary, GameDeletePresentResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Reads the same result record as the quest-battle reply, and only that. Three MoveNext calls:
	/// base, result, end.
	/// </summary>
	public static IEnumerator ParseClass_GameEndExpeditionBattleResponse(Dictionary<string, object> dictionary, GameEndExpeditionBattleResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		ParseStruct_SvQuestResultData(dictionary, "result", ref target.result, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Reads result and then levelup, in that order, each as a single record. Four MoveNext calls
	/// drain it.
	/// </summary>
	public static IEnumerator ParseClass_GameEndQuestBattleResponse(Dictionary<string, object> dictionary, GameEndQuestBattleResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		ParseStruct_SvQuestResultData(dictionary, "result", ref target.result, ref sb);
		yield return null;
		// levelup gets a fresh SvLevelupData with level, friend_max, stamina_max and their _before
		// counterparts. A reply without levelup keeps the previous record and logs "convert error
		// levelup".
		ParseStruct_SvLevelupData(dictionary, "levelup", ref target.levelup, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Reads heroes as an SvUserHeroData array. Each hero also pulls in its rental record, so one
	/// entry can add a "convert error rental" line.
	/// </summary>
	public static IEnumerator ParseClass_GameGachaTutorialResponse(Dictionary<string, object> dictionary, GameGachaTutorialResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		ParseStructArray_SvUserHeroData(dictionary, "heroes", ref target.heroes, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Reads helper_list through the same SvFriendProfileData Core that GetProfile uses for a
	/// single user, so both hold identically shaped records.
	/// </summary>
	public static IEnumerator ParseClass_GameGetBattleHelperListResponse(Dictionary<string, object> dictionary, GameGetBattleHelperListResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		ParseStructArray_SvFriendProfileData(dictionary, "helper_list", ref target.helper_list, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Reads one string, drama_name, after the base part. Three MoveNext calls.
	/// </summary>
	public static IEnumerator ParseClass_GameGetLoginDramaResponse(Dictionary<string, object> dictionary, GameGetLoginDramaResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		ParseString(dictionary, "drama_name", ref target.drama_name, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Reads user as one SvFriendProfileData. A missing key logs "convert error user" and leaves
	/// target.user unchanged.
	/// </summary>
	public static IEnumerator ParseClass_GameGetProfileResponse(Dictionary<string, object> dictionary, GameGetProfileResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		ParseStruct_SvFriendProfileData(dictionary, "user", ref target.user, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Reads tag_progress, whose Core reads progress as a float and phase, is_phase_changed and
	/// change_drama_name.
	/// </summary>
	public static IEnumerator ParseClass_GameGetTagGaugeInfoResponse(Dictionary<string, object> dictionary, GameGetTagGaugeInfoResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		ParseStruct_SvTagProgress(dictionary, "tag_progress", ref target.tag_progress, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Reads four scalars in four steps: user_id and guild_id as int, guild_name as string,
	/// server_time as long. Six MoveNext calls drain it.
	/// </summary>
	public static IEnumerator ParseClass_GameGetUserDataOthersResponse(Dictionary<string, object> dictionary, GameGetUserDataOthersResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		ParseInt(dictionary, "user_id", ref target.user_id, ref sb);
		yield return null;
		ParseInt(dictionary, "guild_id", ref target.guild_id, ref sb);
		yield return null;
		ParseString(dictionary, "guild_name", ref target.guild_name, ref sb);
		yield return null;
		// server_time goes through ParseLong, not ParseInt, so values past the int range keep
		// their full width in the field.
		ParseLong(dictionary, "server_time", ref target.server_time, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Reads the guild member record first, then user_id, friend_code, server_time and finally
	/// functions. The order differs from CommonGetUrlResponse, where functions comes first, but
	/// each step is independent.
	/// </summary>
	public static IEnumerator ParseClass_GameGetUserDataResponse(Dictionary<string, object> dictionary, GameGetUserDataResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		// user_guild_data pulls in a wide SvGuildMember record that itself holds two league
		// records under "pvp" and "ga".
		ParseStruct_SvGuildMember(dictionary, "user_guild_data", ref target.user_guild_data, ref sb);
		yield return null;
		ParseInt(dictionary, "user_id", ref target.user_id, ref sb);
		yield return null;
		ParseInt(dictionary, "friend_code", ref target.friend_code, ref sb);
		yield return null;
		ParseLong(dictionary, "server_time", ref target.server_time, ref sb);
		yield return null;
		// Reached only on the sixth MoveNext, so a caller that stops earlier has the ids and
		// server_time but not the function switches.
		ParseStruct_SvGameFunctionData(dictionary, "functions", ref target.functions, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Reads presents as an SvPresent array after the base part; three MoveNext calls.
	/// </summary>
	public static IEnumerator ParseClass_GameGetUserPresentResponse(Dictionary<string, object> dictionary, GameGetUserPresentResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		ParseStructArray_SvPresent(dictionary, "presents", ref target.presents, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Reads missions with the SvDailyMission array reader. Each mission Core also reads a
	/// reward_list of SvItemData, so a missing reward_list adds its own error line per mission.
	/// </summary>
	public static IEnumerator ParseClass_GameGetUserWeeklyMissionResponse(Dictionary<string, object> dictionary, GameGetUserWeeklyMissionResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		ParseStructArray_SvDailyMission(dictionary, "missions", ref target.missions, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Base-only. As with the others, the iterator must be stepped at least once or target stays
	/// untouched.
	/// </summary>
	public static IEnumerator ParseClass_GameImmediateBuildUserShipObjResponse(Dictionary<string, object> dictionary, GameImmediateBuildUserShipObjResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Base-only. Calling the method and discarding the result parses nothing at all.
	/// </summary>
	public static IEnumerator ParseClass_GameMoveUserShipObjResponse(Dictionary<string, object> dictionary, GameMoveUserShipObjResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Base-only. A foreach over the returned iterator drives it to the end; the loop body runs
	/// once, with a null Current.
	/// </summary>
	public static IEnumerator ParseClass_GameMoveUserShipResponse(Dictionary<string, object> dictionary, GameMoveUserShipResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Base-only. Reset on this compiler-built iterator throws NotSupportedException, so a second
	/// parse needs a second call.
	/// </summary>
	public static IEnumerator ParseClass_GameNotifyIngameTutorialResponse(Dictionary<string, object> dictionary, GameNotifyIngameTutorialResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Base-only. The arguments are captured when the method is called; reassigning the caller's
	/// variables afterwards does not change what gets parsed.
	/// </summary>
	public static IEnumerator ParseClass_GameNotifyShipDisplayResponse(Dictionary<string, object> dictionary, GameNotifyShipDisplayResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Base-only. If the base reader throws, the iterator ends in its finished state and later
	/// MoveNext calls return false.
	/// </summary>
	public static IEnumerator ParseClass_GameNotifyTutorialPhaseResponse(Dictionary<string, object> dictionary, GameNotifyTutorialPhaseResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Base-only. Stepping once both parses and pauses; stepping a second time ends it with false.
	/// </summary>
	public static IEnumerator ParseClass_GameOpenPresentResponse(Dictionary<string, object> dictionary, GameOpenPresentResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Reads result and preIds in the same step, with no pause between them. That makes it a
	/// three-call iterator: base, both fields, end.
	/// </summary>
	public static IEnumerator ParseClass_GamePreDownloadBonusResponse(Dictionary<string, object> dictionary, GamePreDownloadBonusResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		// result is read into an int field here, unlike the other "result" keys in this file,
		// which hold a quest result record.
		ParseInt(dictionary, "result", ref target.result, ref sb);
		ParseIntArray(dictionary, "preIds", ref target.preIds, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Reads opponent_data, points and leader as three single records, then next_ready_req_gold as
	/// an int, one per step. Six MoveNext calls drain it.
	/// </summary>
	public static IEnumerator ParseClass_GameReadyPvPBattleResponse(Dictionary<string, object> dictionary, GameReadyPvPBattleResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		// opponent_data uses the same PvP battle record reader that GameStartPvPBattleResponse
		// uses for its own opponent_data key.
		ParseStruct_SvPvPBattleData(dictionary, "opponent_data", ref target.opponent_data, ref sb);
		yield return null;
		ParseStruct_SvPvPPointData(dictionary, "points", ref target.points, ref sb);
		yield return null;
		ParseStruct_SvPvPLeaderData(dictionary, "leader", ref target.leader, ref sb);
		yield return null;
		ParseInt(dictionary, "next_ready_req_gold", ref target.next_ready_req_gold, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Base-only. The target object is held by the iterator until it finishes, so the caller must
	/// not assume it is filled as soon as the call returns.
	/// </summary>
	public static IEnumerator ParseClass_GameReceiveItemInboxResponse(Dictionary<string, object> dictionary, GameReceiveItemInboxResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Base-only. Nothing from the reply beyond the shared part reaches target.
	/// </summary>
	public static IEnumerator ParseClass_GameReceiveUserWeeklyMissionItemResponse(Dictionary<string, object> dictionary, GameReceiveUserWeeklyMissionItemResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Base-only. A null Current at the one pause is the only thing the caller receives.
	/// </summary>
	public static IEnumerator ParseClass_GameSetDefenseFormationResponse(Dictionary<string, object> dictionary, GameSetDefenseFormationResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Base-only. Two MoveNext calls, the second returning false.
	/// </summary>
	public static IEnumerator ParseClass_GameSetUserFormationResponse(Dictionary<string, object> dictionary, GameSetUserFormationResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Reads received_bonus as one SvLoginBonus and bonus_calendar as an array of the same type, in
	/// separate steps. Four MoveNext calls.
	/// </summary>
	public static IEnumerator ParseClass_GameShowLoginBonusResponse(Dictionary<string, object> dictionary, GameShowLoginBonusResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		ParseStruct_SvLoginBonus(dictionary, "received_bonus", ref target.received_bonus, ref sb);
		yield return null;
		ParseStructArray_SvLoginBonus(dictionary, "bonus_calendar", ref target.bonus_calendar, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Reads bonus as an SvLoginBonusSpecial array. A reply without bonus keeps the previous array
	/// and logs "convert error bonus".
	/// </summary>
	public static IEnumerator ParseClass_GameShowLoginBonusSpecialResponse(Dictionary<string, object> dictionary, GameShowLoginBonusSpecialResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		ParseStructArray_SvLoginBonusSpecial(dictionary, "bonus", ref target.bonus, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Reads pvp_battle_id as long, then friend_hero as one SvSoldierTeamObj, then opponent_data.
	/// Five MoveNext calls drain it.
	/// </summary>
	public static IEnumerator ParseClass_GameStartPvPBattleResponse(Dictionary<string, object> dictionary, GameStartPvPBattleResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		ParseLong(dictionary, "pvp_battle_id", ref target.pvp_battle_id, ref sb);
		yield return null;
		// friend_hero is rebuilt from its own dictionary: its hero record and its crew_list array.
		// Each can add an error line if absent.
		ParseStruct_SvSoldierTeamObj(dictionary, "friend_hero", ref target.friend_hero, ref sb);
		yield return null;
		ParseStruct_SvPvPBattleData(dictionary, "opponent_data", ref target.opponent_data, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Base-only. The builder exists even though no response-specific step writes to it.
	/// </summary>
	public static IEnumerator ParseClass_GameUpgradeUserShipObjResponse(Dictionary<string, object> dictionary, GameUpgradeUserShipObjResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Reads ships as an SvShipAllData array. Each ship in turn reads soldiers and objdata arrays,
	/// so the depth of this single step grows with the fleet size.
	/// </summary>
	public static IEnumerator ParseClass_GameUpgradeUserShipResponse(Dictionary<string, object> dictionary, GameUpgradeUserShipResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		ParseStructArray_SvShipAllData(dictionary, "ships", ref target.ships, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Builds a new SkillOneData[] sized to the list under stName and fills it in list order, one
	/// Core call per entry. A present but empty list gives a zero-length array, not null. A missing
	/// key leaves target as it was and appends "convert error " plus the key. For example, a list
	/// of three skill dictionaries gives target.Length 3, with target[0] taken from the first
	/// dictionary. Every ParseStructArray_ reader below keeps these same rules.
	/// </summary>
	public static void ParseStructArray_SkillOneData(Dictionary<string, object> dictionary, string stName, ref SkillOneData[] target, ref StringBuilder stringBuilder)
	{
		// ContainsKey only checks presence. A key mapped to null passes this test, and then
		// list.Count throws a NullReferenceException.
		if (dictionary.ContainsKey(stName))
		{
			// The value must be a List<object>; any other type, such as an object[] array, throws
			// InvalidCastException here instead of being logged.
			List<object> list = (List<object>)dictionary[stName];
			// The old array is dropped before any element is read. If an element fails partway,
			// target already points at the new, partly filled array.
			target = new SkillOneData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				// Each slot gets its own new instance before Core runs, so elements never share
				// state and Core can assign fields through ref target[i] in place.
				target[i] = new SkillOneData();
				// Every entry must itself be a Dictionary<string, object>; a nested list or a
				// number in the list throws InvalidCastException.
				ParseStruct_SkillOneData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			// Missing-key path: only a log line, no exception. target keeps its previous array,
			// which is null if the caller never set one.
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for campaign records. UserData reads its "campaign" key through it, and each
	/// element gets the id, the start and end longs, the flags, the text and five int params.
	/// </summary>
	public static void ParseStructArray_SvCampaignData(Dictionary<string, object> dictionary, string stName, ref SvCampaignData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvCampaignData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvCampaignData();
				ParseStruct_SvCampaignData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for SvChatData. Each element gets channel_range and max_message as ints and
	/// max_save_num through ParseString.
	/// </summary>
	public static void ParseStructArray_SvChatData(Dictionary<string, object> dictionary, string stName, ref SvChatData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvChatData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvChatData();
				ParseStruct_SvChatData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for the prize list inside an SvProductID record ("prizes"). Each entry gets
	/// prize_type, prize_id, prize_num and prize_name.
	/// </summary>
	public static void ParseStructArray_SvCpPrizepackData(Dictionary<string, object> dictionary, string stName, ref SvCpPrizepackData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvCpPrizepackData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvCpPrizepackData();
				ParseStruct_SvCpPrizepackData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for crew growth types. Each element reads growth_type and then its own "level"
	/// list, so a missing level inside any entry logs "convert error level" without stopping the
	/// outer loop.
	/// </summary>
	public static void ParseStructArray_SvCrewGrowthTypeData(Dictionary<string, object> dictionary, string stName, ref SvCrewGrowthTypeData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvCrewGrowthTypeData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvCrewGrowthTypeData();
				ParseStruct_SvCrewGrowthTypeData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader used by the crew rarity type Core for its "rarity" key. Element i is filled
	/// from list entry i, so the server's order is kept.
	/// </summary>
	public static void ParseStructArray_SvCrewRarityData(Dictionary<string, object> dictionary, string stName, ref SvCrewRarityData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvCrewRarityData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvCrewRarityData();
				ParseStruct_SvCrewRarityData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for crew rarity types. Each element nests a second array read through the
	/// reader above, so the log can hold errors from both levels.
	/// </summary>
	public static void ParseStructArray_SvCrewRarityTypeData(Dictionary<string, object> dictionary, string stName, ref SvCrewRarityTypeData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvCrewRarityTypeData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvCrewRarityTypeData();
				ParseStruct_SvCrewRarityTypeData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for crew skills. Each element gets five ints: effect_param, effect_id,
	/// skill_text_id, explain_text_id and skill.
	/// </summary>
	public static void ParseStructArray_SvCrewSkillData(Dictionary<string, object> dictionary, string stName, ref SvCrewSkillData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvCrewSkillData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvCrewSkillData();
				ParseStruct_SvCrewSkillData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader behind the weekly mission reply's "missions" key. Each element also parses its
	/// reward_list, so a five-mission reply can add up to five nested error lines.
	/// </summary>
	public static void ParseStructArray_SvDailyMission(Dictionary<string, object> dictionary, string stName, ref SvDailyMission[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvDailyMission[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvDailyMission();
				ParseStruct_SvDailyMission_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for decks, called for UserData's "decks". Each deck reads type and index and
	/// then its own "deck" list of sortie slots.
	/// </summary>
	public static void ParseStructArray_SvDeckData(Dictionary<string, object> dictionary, string stName, ref SvDeckData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvDeckData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvDeckData();
				ParseStruct_SvDeckData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for SvDefine pairs. Each entry gets a string key and a float value; an empty
	/// list gives an empty array, so a lookup over it simply finds nothing.
	/// </summary>
	public static void ParseStructArray_SvDefine(Dictionary<string, object> dictionary, string stName, ref SvDefine[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvDefine[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvDefine();
				ParseStruct_SvDefine_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for friend profiles, used for both the helper list reply and UserData's
	/// "friends". An empty friends list produces a zero-length array, which differs from a missing
	/// key.
	/// </summary>
	public static void ParseStructArray_SvFriendProfileData(Dictionary<string, object> dictionary, string stName, ref SvFriendProfileData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvFriendProfileData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvFriendProfileData();
				ParseStruct_SvFriendProfileData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for attack log entries. Each entry nests its round_log_data array, which in
	/// turn nests two ship arrays, so one log list walks three levels deep.
	/// </summary>
	public static void ParseStructArray_SvGABattleAttackLog(Dictionary<string, object> dictionary, string stName, ref SvGABattleAttackLog[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvGABattleAttackLog[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvGABattleAttackLog();
				ParseStruct_SvGABattleAttackLog_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for defence log entries. It has the same nesting as the attack logs, plus
	/// defence_log_id, is_new and revenge_type per entry.
	/// </summary>
	public static void ParseStructArray_SvGABattleDefenceLog(Dictionary<string, object> dictionary, string stName, ref SvGABattleDefenceLog[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvGABattleDefenceLog[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvGABattleDefenceLog();
				ParseStruct_SvGABattleDefenceLog_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for round logs, reached from both log Cores. Each round carries attack_party
	/// and defence_party ship arrays.
	/// </summary>
	public static void ParseStructArray_SvGARoundLogData(Dictionary<string, object> dictionary, string stName, ref SvGARoundLogData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvGARoundLogData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvGARoundLogData();
				ParseStruct_SvGARoundLogData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for gacha sub-boxes, called for "sub_boxes" inside a box gacha. Each entry gets
	/// name and priority.
	/// </summary>
	public static void ParseStructArray_SvGachaBoxSub(Dictionary<string, object> dictionary, string stName, ref SvGachaBoxSub[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvGachaBoxSub[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvGachaBoxSub();
				ParseStruct_SvGachaBoxSub_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for a gacha pack's lineup_list. Each lineup entry builds its own hero_data and
	/// item_data records, so a missing one logs per entry.
	/// </summary>
	public static void ParseStructArray_SvGachaLineup(Dictionary<string, object> dictionary, string stName, ref SvGachaLineup[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvGachaLineup[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvGachaLineup();
				ParseStruct_SvGachaLineup_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for gacha packs. Each pack reads banner, two state records, its lineup list and
	/// box_gacha, so a single pack can reach a dozen nested reads.
	/// </summary>
	public static void ParseStructArray_SvGachaPack(Dictionary<string, object> dictionary, string stName, ref SvGachaPack[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvGachaPack[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvGachaPack();
				ParseStruct_SvGachaPack_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for chain battle log entries. Each entry reads party and enemy ship arrays
	/// after its scalar fields.
	/// </summary>
	public static void ParseStructArray_SvGuildChainBattleLog(Dictionary<string, object> dictionary, string stName, ref SvGuildChainBattleLog[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvGuildChainBattleLog[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvGuildChainBattleLog();
				ParseStruct_SvGuildChainBattleLog_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for chain battle rounds. Each round gets round, is_boss and a party ship array.
	/// </summary>
	public static void ParseStructArray_SvGuildChainRoundData(Dictionary<string, object> dictionary, string stName, ref SvGuildChainRoundData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvGuildChainRoundData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvGuildChainRoundData();
				ParseStruct_SvGuildChainRoundData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for UserData's "gvg_decks". Each entry gets location_id, index and a deck of
	/// sortie slots.
	/// </summary>
	public static void ParseStructArray_SvGvGDefenseDeckListData(Dictionary<string, object> dictionary, string stName, ref SvGvGDefenseDeckListData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvGvGDefenseDeckListData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvGvGDefenseDeckListData();
				ParseStruct_SvGvGDefenseDeckListData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for member defence entries. Each gets member_name and a deck read as full ship
	/// records rather than sortie slots.
	/// </summary>
	public static void ParseStructArray_SvGvGMenberDefenseData(Dictionary<string, object> dictionary, string stName, ref SvGvGMenberDefenseData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvGvGMenberDefenseData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvGvGMenberDefenseData();
				ParseStruct_SvGvGMenberDefenseData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for map update events. Each entry is flat: ids, points, a success flag and the
	/// attacker and defender names.
	/// </summary>
	public static void ParseStructArray_SvGvgMapUpdate(Dictionary<string, object> dictionary, string stName, ref SvGvgMapUpdate[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvGvgMapUpdate[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvGvgMapUpdate();
				ParseStruct_SvGvgMapUpdate_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for hero growth types. Each entry reads growth_type and its own "level" list
	/// through the hero level reader.
	/// </summary>
	public static void ParseStructArray_SvHeroGrowthTypeData(Dictionary<string, object> dictionary, string stName, ref SvHeroGrowthTypeData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvHeroGrowthTypeData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvHeroGrowthTypeData();
				ParseStruct_SvHeroGrowthTypeData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for hero job change entries. Each gets hero_id, job_level and a materials list
	/// of SvItemData.
	/// </summary>
	public static void ParseStructArray_SvHeroJobChangeData(Dictionary<string, object> dictionary, string stName, ref SvHeroJobChangeData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvHeroJobChangeData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvHeroJobChangeData();
				ParseStruct_SvHeroJobChangeData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for in-app product records. The resulting array length always equals the list
	/// length, with one fresh instance per slot.
	/// </summary>
	public static void ParseStructArray_SvInAppProductData(Dictionary<string, object> dictionary, string stName, ref SvInAppProductData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvInAppProductData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvInAppProductData();
				ParseStruct_SvInAppProductData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for resource tickets. Each entry gets name, explanation, item_category and
	/// item_id.
	/// </summary>
	public static void ParseStructArray_SvItemResourceTicketData(Dictionary<string, object> dictionary, string stName, ref SvItemResourceTicketData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvItemResourceTicketData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvItemResourceTicketData();
				ParseStruct_SvItemResourceTicketData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for training items. Each entry gets icon_s_name, name, explanation, rarity,
	/// item_category and item_id.
	/// </summary>
	public static void ParseStructArray_SvItemTrainingData(Dictionary<string, object> dictionary, string stName, ref SvItemTrainingData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvItemTrainingData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvItemTrainingData();
				ParseStruct_SvItemTrainingData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for UserData's "landmarks". Each entry gets a long user_landmark_id, its build
	/// window as two longs, and its level, type and building flag.
	/// </summary>
	public static void ParseStructArray_SvLandmarkAllData(Dictionary<string, object> dictionary, string stName, ref SvLandmarkAllData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvLandmarkAllData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvLandmarkAllData();
				ParseStruct_SvLandmarkAllData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for landmark levels, used by the landmark Core for its "level" key. Each level
	/// gets gold and a long time.
	/// </summary>
	public static void ParseStructArray_SvLandmarkLevelData(Dictionary<string, object> dictionary, string stName, ref SvLandmarkLevelData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvLandmarkLevelData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvLandmarkLevelData();
				ParseStruct_SvLandmarkLevelData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for league ranking players. Each entry is flat: user and hero fields plus rank
	/// and rank_status.
	/// </summary>
	public static void ParseStructArray_SvLeagueRankingPlayer(Dictionary<string, object> dictionary, string stName, ref SvLeagueRankingPlayer[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvLeagueRankingPlayer[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvLeagueRankingPlayer();
				ParseStruct_SvLeagueRankingPlayer_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for league ranking rewards. Each entry carries a rank range, end_rank_point and
	/// an items list.
	/// </summary>
	public static void ParseStructArray_SvLeagueRankingReward(Dictionary<string, object> dictionary, string stName, ref SvLeagueRankingReward[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvLeagueRankingReward[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvLeagueRankingReward();
				ParseStruct_SvLeagueRankingReward_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for map records. Each entry gets four float hero ratios, power_ratio and
	/// reward_ratio, plus its area ints.
	/// </summary>
	public static void ParseStructArray_SvMapData(Dictionary<string, object> dictionary, string stName, ref SvMapData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvMapData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvMapData();
				ParseStruct_SvMapData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for map hubs. Each entry gets title_text, type, the two production ints and its
	/// area_id and hub_id.
	/// </summary>
	public static void ParseStructArray_SvMapHubData(Dictionary<string, object> dictionary, string stName, ref SvMapHubData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvMapHubData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvMapHubData();
				ParseStruct_SvMapHubData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for UserData's "products". Each entry gets a long user_product_id and max_time
	/// alongside the int type, max, value and per_hour.
	/// </summary>
	public static void ParseStructArray_SvProductAllData(Dictionary<string, object> dictionary, string stName, ref SvProductAllData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvProductAllData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvProductAllData();
				ParseStruct_SvProductAllData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for shop product ids. Each entry also builds its limited_item record and its
	/// prizes array, so both can log per entry.
	/// </summary>
	public static void ParseStructArray_SvProductID(Dictionary<string, object> dictionary, string stName, ref SvProductID[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvProductID[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvProductID();
				ParseStruct_SvProductID_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for PvP parties. Each party gets user_id and a party ship array.
	/// </summary>
	public static void ParseStructArray_SvPvPParty(Dictionary<string, object> dictionary, string stName, ref SvPvPParty[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvPvPParty[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvPvPParty();
				ParseStruct_SvPvPParty_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for UserData's "quests". Each quest gets its flags and times plus a
	/// general_text string array.
	/// </summary>
	public static void ParseStructArray_SvQuestAllData(Dictionary<string, object> dictionary, string stName, ref SvQuestAllData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvQuestAllData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvQuestAllData();
				ParseStruct_SvQuestAllData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for a quest result's "crews". Each entry gets a long crew_id and is_fixed.
	/// </summary>
	public static void ParseStructArray_SvQuestRewardCrewData(Dictionary<string, object> dictionary, string stName, ref SvQuestRewardCrewData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvQuestRewardCrewData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvQuestRewardCrewData();
				ParseStruct_SvQuestRewardCrewData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for a quest result's "rewards". Each entry builds its own reward_data item
	/// record before reading is_fixed.
	/// </summary>
	public static void ParseStructArray_SvQuestRewardData(Dictionary<string, object> dictionary, string stName, ref SvQuestRewardData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvQuestRewardData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvQuestRewardData();
				ParseStruct_SvQuestRewardData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for special quests. Each entry gets id, drama_name, trigger_quest_id, a
	/// quest_ids int array and a long start and end.
	/// </summary>
	public static void ParseStructArray_SvQuestSpecial(Dictionary<string, object> dictionary, string stName, ref SvQuestSpecial[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvQuestSpecial[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvQuestSpecial();
				ParseStruct_SvQuestSpecial_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for guild ranking rows. Each row is flat and includes a long time field.
	/// </summary>
	public static void ParseStructArray_SvRankingGuild(Dictionary<string, object> dictionary, string stName, ref SvRankingGuild[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvRankingGuild[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvRankingGuild();
				ParseStruct_SvRankingGuild_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for player ranking rows. Each row also builds two league records under "pvp"
	/// and "ga".
	/// </summary>
	public static void ParseStructArray_SvRankingPlayer(Dictionary<string, object> dictionary, string stName, ref SvRankingPlayer[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvRankingPlayer[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvRankingPlayer();
				ParseStruct_SvRankingPlayer_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for ranking rewards. Each entry gets start_rank, end_rank and an items list.
	/// </summary>
	public static void ParseStructArray_SvRankingReward(Dictionary<string, object> dictionary, string stName, ref SvRankingReward[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvRankingReward[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvRankingReward();
				ParseStruct_SvRankingReward_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for response code records. It follows the shared contract of one fresh element
	/// per list entry, in list order.
	/// </summary>
	public static void ParseStructArray_SvResCodeData(Dictionary<string, object> dictionary, string stName, ref SvResCodeData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvResCodeData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvResCodeData();
				ParseStruct_SvResCodeData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for resource-to-cp rates. Each entry gets two ints, cp and resource.
	/// </summary>
	public static void ParseStructArray_SvResourceCpRateData(Dictionary<string, object> dictionary, string stName, ref SvResourceCpRateData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvResourceCpRateData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvResourceCpRateData();
				ParseStruct_SvResourceCpRateData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for resource exchange entries. Each entry gets one int, rate.
	/// </summary>
	public static void ParseStructArray_SvResourceExchangeData(Dictionary<string, object> dictionary, string stName, ref SvResourceExchangeData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvResourceExchangeData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvResourceExchangeData();
				ParseStruct_SvResourceExchangeData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for rotation banners. Each entry gets a start and end time as longs, a float
	/// timer, two strings and group_id.
	/// </summary>
	public static void ParseStructArray_SvRotationBanner(Dictionary<string, object> dictionary, string stName, ref SvRotationBanner[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvRotationBanner[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvRotationBanner();
				ParseStruct_SvRotationBanner_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for saved heroes, used for a chain save's "enemy_heroes". Each entry gets a
	/// long user_hero_id, hp, skill and skill_wait.
	/// </summary>
	public static void ParseStructArray_SvSaveHero(Dictionary<string, object> dictionary, string stName, ref SvSaveHero[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvSaveHero[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvSaveHero();
				ParseStruct_SvSaveHero_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for saved ships, used for a chain save's "enemy_ships". Each entry gets a long
	/// user_ship_id and two facility hp int arrays.
	/// </summary>
	public static void ParseStructArray_SvSaveShip(Dictionary<string, object> dictionary, string stName, ref SvSaveShip[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvSaveShip[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvSaveShip();
				ParseStruct_SvSaveShip_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for full ship records, the one most reused in this file: upgrade replies,
	/// battle rounds, logs, PvP parties, replays, GvG decks and UserData all go through it. Each
	/// ship reads its soldiers and objdata arrays.
	/// </summary>
	public static void ParseStructArray_SvShipAllData(Dictionary<string, object> dictionary, string stName, ref SvShipAllData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvShipAllData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvShipAllData();
				ParseStruct_SvShipAllData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for ship object levels, called for a ship object's "level" key. Each entry gets
	/// hp, gold, atk and level_id.
	/// </summary>
	public static void ParseStructArray_SvShipObjectLevelData(Dictionary<string, object> dictionary, string stName, ref SvShipObjectLevelData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvShipObjectLevelData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvShipObjectLevelData();
				ParseStruct_SvShipObjectLevelData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for ship objects. It serves both a ship's "objdata" and UserData's "shipObjs",
	/// and each entry gets two long ids and its build window.
	/// </summary>
	public static void ParseStructArray_SvShipObjectOne(Dictionary<string, object> dictionary, string stName, ref SvShipObjectOne[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvShipObjectOne[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvShipObjectOne();
				ParseStruct_SvShipObjectOne_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for shop products. Each entry gets product_id, req_gem and its own item record.
	/// </summary>
	public static void ParseStructArray_SvShopProduct(Dictionary<string, object> dictionary, string stName, ref SvShopProduct[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvShopProduct[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvShopProduct();
				ParseStruct_SvShopProduct_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for soldier teams. It serves a ship's "soldiers" and UserData's "soldiers", and
	/// each team builds its hero record and crew_list array.
	/// </summary>
	public static void ParseStructArray_SvSoldierTeamObj(Dictionary<string, object> dictionary, string stName, ref SvSoldierTeamObj[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvSoldierTeamObj[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvSoldierTeamObj();
				ParseStruct_SvSoldierTeamObj_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for sortie slots. It fills the deck of SvDeckData and of both GvG deck records;
	/// each slot gets ship_id and hero_id as longs and sortie_index.
	/// </summary>
	public static void ParseStructArray_SvSortieShipData(Dictionary<string, object> dictionary, string stName, ref SvSortieShipData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvSortieShipData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvSortieShipData();
				ParseStruct_SvSortieShipData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for unit commu entries. Each entry gets serif_set_id and commu_type.
	/// </summary>
	public static void ParseStructArray_SvUnitCommuData(Dictionary<string, object> dictionary, string stName, ref SvUnitCommuData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvUnitCommuData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvUnitCommuData();
				ParseStruct_SvUnitCommuData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for UserData's "unlocks". Each entry gets item_id, item_category and the string
	/// param_0.
	/// </summary>
	public static void ParseStructArray_SvUnlockData(Dictionary<string, object> dictionary, string stName, ref SvUnlockData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvUnlockData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvUnlockData();
				ParseStruct_SvUnlockData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for UserData's "offers". Each offer gets a long uniq_id and expire_time along
	/// with its ids, strings and place_id.
	/// </summary>
	public static void ParseStructArray_SvUserCpShopOfferItem(Dictionary<string, object> dictionary, string stName, ref SvUserCpShopOfferItem[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvUserCpShopOfferItem[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvUserCpShopOfferItem();
				ParseStruct_SvUserCpShopOfferItem_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for a soldier team's "crew_list". Each crew gets its long ids, base and current
	/// stats, name, rarity, three skill ids and visual_id.
	/// </summary>
	public static void ParseStructArray_SvUserCrewData(Dictionary<string, object> dictionary, string stName, ref SvUserCrewData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvUserCrewData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvUserCrewData();
				ParseStruct_SvUserCrewData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for UserData's "ranking". Each entry gets id, rank and point.
	/// </summary>
	public static void ParseStructArray_SvUserCurrentRanking(Dictionary<string, object> dictionary, string stName, ref SvUserCurrentRanking[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvUserCurrentRanking[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvUserCurrentRanking();
				ParseStruct_SvUserCurrentRanking_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for dockyard items. Each entry gets ten flat ints, from index through
	/// resource_type.
	/// </summary>
	public static void ParseStructArray_SvUserDockyardItemData(Dictionary<string, object> dictionary, string stName, ref SvUserDockyardItemData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvUserDockyardItemData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvUserDockyardItemData();
				ParseStruct_SvUserDockyardItemData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for hero records, used by the gacha tutorial reply. Each hero builds its rental
	/// record, which logs "convert error rental" when absent.
	/// </summary>
	public static void ParseStructArray_SvUserHeroData(Dictionary<string, object> dictionary, string stName, ref SvUserHeroData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvUserHeroData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvUserHeroData();
				ParseStruct_SvUserHeroData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for user levels. Each entry gets req_exp and level_id.
	/// </summary>
	public static void ParseStructArray_SvUserLevelData(Dictionary<string, object> dictionary, string stName, ref SvUserLevelData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvUserLevelData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvUserLevelData();
				ParseStruct_SvUserLevelData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for premium shop items. Each entry gets its lineup and price ints and a long
	/// tm_restock.
	/// </summary>
	public static void ParseStructArray_SvUserPremiumItemData(Dictionary<string, object> dictionary, string stName, ref SvUserPremiumItemData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvUserPremiumItemData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvUserPremiumItemData();
				ParseStruct_SvUserPremiumItemData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for UserData's "rentalInfo". Each entry gets title, context and four hero ints.
	/// </summary>
	public static void ParseStructArray_SvUserRentalInfo(Dictionary<string, object> dictionary, string stName, ref SvUserRentalInfo[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvUserRentalInfo[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvUserRentalInfo();
				ParseStruct_SvUserRentalInfo_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Array reader for victory conditions. Each entry gets cond_tgt, ship_index and tgt_index.
	/// </summary>
	public static void ParseStructArray_SvVictoryCondition(Dictionary<string, object> dictionary, string stName, ref SvVictoryCondition[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvVictoryCondition[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvVictoryCondition();
				ParseStruct_SvVictoryCondition_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Collects SvCrewData records into a new Dictionary keyed by each record's id, which the Core
	/// reads from the entry's "id" key. List order only matters for duplicates: ids 3, 5, 3 give
	/// two keys, and key 3 holds the third entry because the indexer overwrites. A missing stName
	/// leaves target as it was and logs one error line. The other ParseStructDictionary_ readers
	/// keep the same rules.
	/// </summary>
	public static void ParseStructDictionary_SvCrewData(Dictionary<string, object> dictionary, string stName, ref Dictionary<int, SvCrewData> target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			// Always a fresh dictionary, so keys from an earlier parse never carry over into this
			// one.
			target = new Dictionary<int, SvCrewData>();
			// foreach walks the List<object> in order; each item is cast on the next line, and a
			// non-dictionary item throws InvalidCastException.
			foreach (object value in list)
			{
				// A new temp per entry, so each stored value comes from exactly one list entry.
				SvCrewData temp = new SvCrewData();
				ParseStruct_SvCrewData_Core((Dictionary<string, object>)value, ref temp, ref stringBuilder);
				// Indexer assignment, not Add: a repeated id replaces the earlier record instead
				// of throwing ArgumentException. The key is read after Core has run, so it
				// reflects the id parsed from this entry.
				target[temp.id] = temp;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Keys crew unique records by id. Each value holds the id and a name; a list of four entries
	/// with distinct ids gives Count 4.
	/// </summary>
	public static void ParseStructDictionary_SvCrewUniqueData(Dictionary<string, object> dictionary, string stName, ref Dictionary<int, SvCrewUniqueData> target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new Dictionary<int, SvCrewUniqueData>();
			foreach (object value in list)
			{
				SvCrewUniqueData temp = new SvCrewUniqueData();
				ParseStruct_SvCrewUniqueData_Core((Dictionary<string, object>)value, ref temp, ref stringBuilder);
				target[temp.id] = temp;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Keys hero evolution records by id. Each value holds four float coefficients for hp, atk,
	/// cannon_skill and cannon_interval.
	/// </summary>
	public static void ParseStructDictionary_SvHeroEvolutionData(Dictionary<string, object> dictionary, string stName, ref Dictionary<int, SvHeroEvolutionData> target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new Dictionary<int, SvHeroEvolutionData>();
			foreach (object value in list)
			{
				SvHeroEvolutionData temp = new SvHeroEvolutionData();
				ParseStruct_SvHeroEvolutionData_Core((Dictionary<string, object>)value, ref temp, ref stringBuilder);
				target[temp.id] = temp;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Keys hero personal records by id. The Core reads id only after the text fields, but that is
	/// harmless because the key is taken after the whole entry is parsed.
	/// </summary>
	public static void ParseStructDictionary_SvHeroPersonalData(Dictionary<string, object> dictionary, string stName, ref Dictionary<int, SvHeroPersonalData> target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new Dictionary<int, SvHeroPersonalData>();
			foreach (object value in list)
			{
				SvHeroPersonalData temp = new SvHeroPersonalData();
				ParseStruct_SvHeroPersonalData_Core((Dictionary<string, object>)value, ref temp, ref stringBuilder);
				target[temp.id] = temp;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Keys hero rarity records by id, with level cap, slot counts and four float coefficients per
	/// value.
	/// </summary>
	public static void ParseStructDictionary_SvHeroRarityData(Dictionary<string, object> dictionary, string stName, ref Dictionary<int, SvHeroRarityData> target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new Dictionary<int, SvHeroRarityData>();
			foreach (object value in list)
			{
				SvHeroRarityData temp = new SvHeroRarityData();
				ParseStruct_SvHeroRarityData_Core((Dictionary<string, object>)value, ref temp, ref stringBuilder);
				target[temp.id] = temp;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Keys hero skill records by id. Each value gets name, explanation and two float timings,
	/// first_wait_time and interval.
	/// </summary>
	public static void ParseStructDictionary_SvHeroSkillData(Dictionary<string, object> dictionary, string stName, ref Dictionary<int, SvHeroSkillData> target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new Dictionary<int, SvHeroSkillData>();
			foreach (object value in list)
			{
				SvHeroSkillData temp = new SvHeroSkillData();
				ParseStruct_SvHeroSkillData_Core((Dictionary<string, object>)value, ref temp, ref stringBuilder);
				target[temp.id] = temp;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Keys job change items by id. The Core reads id last, after rarity and the three strings, and
	/// the key still comes from it.
	/// </summary>
	public static void ParseStructDictionary_SvItemJobChangeData(Dictionary<string, object> dictionary, string stName, ref Dictionary<int, SvItemJobChangeData> target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new Dictionary<int, SvItemJobChangeData>();
			foreach (object value in list)
			{
				SvItemJobChangeData temp = new SvItemJobChangeData();
				ParseStruct_SvItemJobChangeData_Core((Dictionary<string, object>)value, ref temp, ref stringBuilder);
				target[temp.id] = temp;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Keys landmark records by id. Each value also reads its "level" list, so a missing list
	/// inside one landmark logs without dropping the landmark.
	/// </summary>
	public static void ParseStructDictionary_SvLandmarkData(Dictionary<string, object> dictionary, string stName, ref Dictionary<int, SvLandmarkData> target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new Dictionary<int, SvLandmarkData>();
			foreach (object value in list)
			{
				SvLandmarkData temp = new SvLandmarkData();
				ParseStruct_SvLandmarkData_Core((Dictionary<string, object>)value, ref temp, ref stringBuilder);
				target[temp.id] = temp;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Keys raid base records by id. Each value also gets cost_raid_key.
	/// </summary>
	public static void ParseStructDictionary_SvQuestRaidBaseData(Dictionary<string, object> dictionary, string stName, ref Dictionary<int, SvQuestRaidBaseData> target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new Dictionary<int, SvQuestRaidBaseData>();
			foreach (object value in list)
			{
				SvQuestRaidBaseData temp = new SvQuestRaidBaseData();
				ParseStruct_SvQuestRaidBaseData_Core((Dictionary<string, object>)value, ref temp, ref stringBuilder);
				target[temp.id] = temp;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Keys cannon records by id. Each value builds its level array inline in its Core, with only
	/// level_id per level.
	/// </summary>
	public static void ParseStructDictionary_SvShipCannonData(Dictionary<string, object> dictionary, string stName, ref Dictionary<int, SvShipCannonData> target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new Dictionary<int, SvShipCannonData>();
			foreach (object value in list)
			{
				SvShipCannonData temp = new SvShipCannonData();
				ParseStruct_SvShipCannonData_Core((Dictionary<string, object>)value, ref temp, ref stringBuilder);
				target[temp.id] = temp;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Keys ship object records by id. Each value also reads its level array, obj_name and
	/// obj_caption_uid.
	/// </summary>
	public static void ParseStructDictionary_SvShipObjectData(Dictionary<string, object> dictionary, string stName, ref Dictionary<int, SvShipObjectData> target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new Dictionary<int, SvShipObjectData>();
			foreach (object value in list)
			{
				SvShipObjectData temp = new SvShipObjectData();
				ParseStruct_SvShipObjectData_Core((Dictionary<string, object>)value, ref temp, ref stringBuilder);
				target[temp.id] = temp;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Keys treasure box records by id. If two entries share an id, the later list entry wins, as
	/// in the other dictionary readers.
	/// </summary>
	public static void ParseStructDictionary_SvTreasureBoxData(Dictionary<string, object> dictionary, string stName, ref Dictionary<int, SvTreasureBoxData> target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new Dictionary<int, SvTreasureBoxData>();
			foreach (object value in list)
			{
				SvTreasureBoxData temp = new SvTreasureBoxData();
				ParseStruct_SvTreasureBoxData_Core((Dictionary<string, object>)value, ref temp, ref stringBuilder);
				target[temp.id] = temp;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Keys unit selling records by id. Each value gets hero_price and crew_price.
	/// </summary>
	public static void ParseStructDictionary_SvUnitSellingData(Dictionary<string, object> dictionary, string stName, ref Dictionary<int, SvUnitSellingData> target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new Dictionary<int, SvUnitSellingData>();
			foreach (object value in list)
			{
				SvUnitSellingData temp = new SvUnitSellingData();
				ParseStruct_SvUnitSellingData_Core((Dictionary<string, object>)value, ref temp, ref stringBuilder);
				target[temp.id] = temp;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Keys unit type records by id. The Core reads id near the end, after the range, speed and
	/// name fields and the first string array, and the key reflects it.
	/// </summary>
	public static void ParseStructDictionary_SvUnitTypeData(Dictionary<string, object> dictionary, string stName, ref Dictionary<int, SvUnitTypeData> target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new Dictionary<int, SvUnitTypeData>();
			foreach (object value in list)
			{
				SvUnitTypeData temp = new SvUnitTypeData();
				ParseStruct_SvUnitTypeData_Core((Dictionary<string, object>)value, ref temp, ref stringBuilder);
				target[temp.id] = temp;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads one SkillOneData from the dictionary under stName. When the key exists, target is
	/// replaced by a new instance before Core runs, so fields absent from the nested dictionary
	/// keep their constructed values, not values from the old target. When the key is missing,
	/// target is left alone and one "convert error" line names the key. Every ParseStruct_ wrapper
	/// in this file keeps the same contract.
	/// </summary>
	public static void ParseStruct_SkillOneData(Dictionary<string, object> dictionary, string stName, ref SkillOneData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			// Replacement happens first, so if the cast on the next line fails, target still
			// points at the fresh, unfilled instance.
			target = new SkillOneData();
			// The value under stName must be a Dictionary<string, object>; a list or a scalar
			// throws InvalidCastException.
			ParseStruct_SkillOneData_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads three int keys, skill_id, awaken and level, straight into target's fields. It has no
	/// presence check of its own, so a missing key is handled however ParseInt handles it.
	/// </summary>
	static void ParseStruct_SkillOneData_Core(Dictionary<string, object> dictionary, ref SkillOneData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "skill_id", ref target.skill_id, ref stringBuilder);
		ParseInt(dictionary, "awaken", ref target.awaken, ref stringBuilder);
		ParseInt(dictionary, "level", ref target.level, ref stringBuilder);
	}

	/// <summary>
	/// Fills a campaign record: the campaign id, a start and end as longs, two int flags, a text
	/// string, a type and five numbered int params.
	/// </summary>
	static void ParseStruct_SvCampaignData_Core(Dictionary<string, object> dictionary, ref SvCampaignData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "campaign_id", ref target.campaign_id, ref stringBuilder);
		// start and end go through ParseLong, so they keep the full width of the values the server
		// sends.
		ParseLong(dictionary, "start", ref target.start, ref stringBuilder);
		ParseLong(dictionary, "end", ref target.end, ref stringBuilder);
		ParseInt(dictionary, "is_guild_cmd", ref target.is_guild_cmd, ref stringBuilder);
		ParseInt(dictionary, "is_display", ref target.is_display, ref stringBuilder);
		ParseString(dictionary, "text", ref target.text, ref stringBuilder);
		ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
		ParseInt(dictionary, "param1", ref target.param1, ref stringBuilder);
		ParseInt(dictionary, "param2", ref target.param2, ref stringBuilder);
		ParseInt(dictionary, "param3", ref target.param3, ref stringBuilder);
		ParseInt(dictionary, "param4", ref target.param4, ref stringBuilder);
		ParseInt(dictionary, "param5", ref target.param5, ref stringBuilder);
	}

	/// <summary>
	/// Reads channel_range and max_message as ints and max_save_num through ParseString into the
	/// record's field of that name.
	/// </summary>
	static void ParseStruct_SvChatData_Core(Dictionary<string, object> dictionary, ref SvChatData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "channel_range", ref target.channel_range, ref stringBuilder);
		ParseInt(dictionary, "max_message", ref target.max_message, ref stringBuilder);
		ParseString(dictionary, "max_save_num", ref target.max_save_num, ref stringBuilder);
	}

	/// <summary>
	/// Fills one prize entry with three ints and a prize_name string, in that order.
	/// </summary>
	static void ParseStruct_SvCpPrizepackData_Core(Dictionary<string, object> dictionary, ref SvCpPrizepackData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "prize_type", ref target.prize_type, ref stringBuilder);
		ParseInt(dictionary, "prize_id", ref target.prize_id, ref stringBuilder);
		ParseInt(dictionary, "prize_num", ref target.prize_num, ref stringBuilder);
		ParseString(dictionary, "prize_name", ref target.prize_name, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper for the limited-item block of a product id entry ("limited_item"); it
	/// follows the wrapper contract described above.
	/// </summary>
	public static void ParseStruct_SvCpShopItemLimited(Dictionary<string, object> dictionary, string stName, ref SvCpShopItemLimited target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SvCpShopItemLimited();
			ParseStruct_SvCpShopItemLimited_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads is_first_only as an int and message as a string.
	/// </summary>
	static void ParseStruct_SvCpShopItemLimited_Core(Dictionary<string, object> dictionary, ref SvCpShopItemLimited target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "is_first_only", ref target.is_first_only, ref stringBuilder);
		ParseString(dictionary, "message", ref target.message, ref stringBuilder);
	}

	/// <summary>
	/// Reads the crew id first and then unit_type_id, growth_type and crew_type_id. The id is what
	/// the dictionary reader uses as the key.
	/// </summary>
	static void ParseStruct_SvCrewData_Core(Dictionary<string, object> dictionary, ref SvCrewData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseInt(dictionary, "unit_type_id", ref target.unit_type_id, ref stringBuilder);
		ParseInt(dictionary, "growth_type", ref target.growth_type, ref stringBuilder);
		ParseInt(dictionary, "crew_type_id", ref target.crew_type_id, ref stringBuilder);
	}

	/// <summary>
	/// Reads growth_type, then hands the same dictionary to the crew level array reader for
	/// "level". The error text for a missing list is therefore "convert error level", with no hint
	/// of which growth type it came from.
	/// </summary>
	static void ParseStruct_SvCrewGrowthTypeData_Core(Dictionary<string, object> dictionary, ref SvCrewGrowthTypeData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "growth_type", ref target.growth_type, ref stringBuilder);
		ParseStructArray_SvCrewLevelData(dictionary, "level", ref target.level, ref stringBuilder);
	}

	/// <summary>
	/// Reads rarity_type, then the nested "rarity" array through the crew rarity array reader.
	/// </summary>
	static void ParseStruct_SvCrewRarityTypeData_Core(Dictionary<string, object> dictionary, ref SvCrewRarityTypeData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "rarity_type", ref target.rarity_type, ref stringBuilder);
		ParseStructArray_SvCrewRarityData(dictionary, "rarity", ref target.rarity, ref stringBuilder);
	}

	/// <summary>
	/// Reads five int keys for a crew skill. They are independent, so their order only affects the
	/// order of any log lines.
	/// </summary>
	static void ParseStruct_SvCrewSkillData_Core(Dictionary<string, object> dictionary, ref SvCrewSkillData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "effect_param", ref target.effect_param, ref stringBuilder);
		ParseInt(dictionary, "effect_id", ref target.effect_id, ref stringBuilder);
		ParseInt(dictionary, "skill_text_id", ref target.skill_text_id, ref stringBuilder);
		ParseInt(dictionary, "explain_text_id", ref target.explain_text_id, ref stringBuilder);
		ParseInt(dictionary, "skill", ref target.skill, ref stringBuilder);
	}

	/// <summary>
	/// Reads id, used as the dictionary key, and name.
	/// </summary>
	static void ParseStruct_SvCrewUniqueData_Core(Dictionary<string, object> dictionary, ref SvCrewUniqueData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
	}

	/// <summary>
	/// Fills a mission with place_id, the received and completed flags, two texts, val and max_val,
	/// a reward_list of items and mission_id. The reward list is read between max_val and
	/// is_completed.
	/// </summary>
	static void ParseStruct_SvDailyMission_Core(Dictionary<string, object> dictionary, ref SvDailyMission target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "place_id", ref target.place_id, ref stringBuilder);
		ParseInt(dictionary, "is_received", ref target.is_received, ref stringBuilder);
		ParseString(dictionary, "title_text", ref target.title_text, ref stringBuilder);
		ParseString(dictionary, "explain_text", ref target.explain_text, ref stringBuilder);
		ParseInt(dictionary, "val", ref target.val, ref stringBuilder);
		ParseInt(dictionary, "max_val", ref target.max_val, ref stringBuilder);
		ParseStructArray_SvItemData(dictionary, "reward_list", ref target.reward_list, ref stringBuilder);
		ParseInt(dictionary, "is_completed", ref target.is_completed, ref stringBuilder);
		ParseInt(dictionary, "mission_id", ref target.mission_id, ref stringBuilder);
	}

	/// <summary>
	/// Reads type and index, then the deck as sortie slots. A missing "deck" logs "convert error
	/// deck" and leaves the array unset.
	/// </summary>
	static void ParseStruct_SvDeckData_Core(Dictionary<string, object> dictionary, ref SvDeckData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
		ParseInt(dictionary, "index", ref target.index, ref stringBuilder);
		ParseStructArray_SvSortieShipData(dictionary, "deck", ref target.deck, ref stringBuilder);
	}

	/// <summary>
	/// Reads the string key and the float value of one define entry.
	/// </summary>
	static void ParseStruct_SvDefine_Core(Dictionary<string, object> dictionary, ref SvDefine target, ref StringBuilder stringBuilder)
	{
		ParseString(dictionary, "key", ref target.key, ref stringBuilder);
		ParseFloat(dictionary, "value", ref target.value, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper for the expedition block that UserData reads under "expedition".
	/// </summary>
	public static void ParseStruct_SvExpedition(Dictionary<string, object> dictionary, string stName, ref SvExpedition target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SvExpedition();
			ParseStruct_SvExpedition_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads the one field, available_reset_num.
	/// </summary>
	static void ParseStruct_SvExpedition_Core(Dictionary<string, object> dictionary, ref SvExpedition target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "available_reset_num", ref target.available_reset_num, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper for a friend profile. It is used for GetProfile's "user", while list
	/// entries go to the Core through the array reader.
	/// </summary>
	public static void ParseStruct_SvFriendProfileData(Dictionary<string, object> dictionary, string stName, ref SvFriendProfileData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SvFriendProfileData();
			ParseStruct_SvFriendProfileData_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Fills a profile with nineteen scalars: status, ids, name, levels, the share-quest position,
	/// area and limit time, and the hero's stats. share_quest_limit_time and last_play_time are the
	/// only longs.
	/// </summary>
	static void ParseStruct_SvFriendProfileData_Core(Dictionary<string, object> dictionary, ref SvFriendProfileData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "status", ref target.status, ref stringBuilder);
		ParseInt(dictionary, "user_id", ref target.user_id, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseInt(dictionary, "level", ref target.level, ref stringBuilder);
		ParseInt(dictionary, "share_quest_position_id", ref target.share_quest_position_id, ref stringBuilder);
		ParseLong(dictionary, "share_quest_limit_time", ref target.share_quest_limit_time, ref stringBuilder);
		ParseInt(dictionary, "hero_event_effect", ref target.hero_event_effect, ref stringBuilder);
		ParseInt(dictionary, "is_new", ref target.is_new, ref stringBuilder);
		ParseInt(dictionary, "hero_rarity", ref target.hero_rarity, ref stringBuilder);
		ParseInt(dictionary, "hero_level", ref target.hero_level, ref stringBuilder);
		ParseInt(dictionary, "hero_job_level", ref target.hero_job_level, ref stringBuilder);
		ParseInt(dictionary, "hero_id", ref target.hero_id, ref stringBuilder);
		ParseInt(dictionary, "hero_hp", ref target.hero_hp, ref stringBuilder);
		ParseInt(dictionary, "hero_atk", ref target.hero_atk, ref stringBuilder);
		ParseInt(dictionary, "hero_cannon_interval", ref target.hero_cannon_interval, ref stringBuilder);
		ParseInt(dictionary, "hero_cannon_skill", ref target.hero_cannon_skill, ref stringBuilder);
		ParseInt(dictionary, "hero_awakening", ref target.hero_awakening, ref stringBuilder);
		ParseInt(dictionary, "share_quest_area_id", ref target.share_quest_area_id, ref stringBuilder);
		ParseLong(dictionary, "last_play_time", ref target.last_play_time, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper for the friend summary that UserData reads under "friend" (singular),
	/// separate from its "friends" list.
	/// </summary>
	public static void ParseStruct_SvFriendSummaryData(Dictionary<string, object> dictionary, string stName, ref SvFriendSummaryData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SvFriendSummaryData();
			ParseStruct_SvFriendSummaryData_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads friend_num_max only.
	/// </summary>
	static void ParseStruct_SvFriendSummaryData_Core(Dictionary<string, object> dictionary, ref SvFriendSummaryData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "friend_num_max", ref target.friend_num_max, ref stringBuilder);
	}

	/// <summary>
	/// Fills an attack log entry: flags, user fields, rank point and its change, gold and food, a
	/// long battle_date, can_replay, and finally round_log_data. The round log array is read last,
	/// so all scalars are set even if that array is missing.
	/// </summary>
	static void ParseStruct_SvGABattleAttackLog_Core(Dictionary<string, object> dictionary, ref SvGABattleAttackLog target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "is_succeed", ref target.is_succeed, ref stringBuilder);
		ParseInt(dictionary, "user_id", ref target.user_id, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseInt(dictionary, "level", ref target.level, ref stringBuilder);
		ParseInt(dictionary, "rank_point", ref target.rank_point, ref stringBuilder);
		ParseInt(dictionary, "gold", ref target.gold, ref stringBuilder);
		ParseInt(dictionary, "food", ref target.food, ref stringBuilder);
		ParseInt(dictionary, "rank_point_changed", ref target.rank_point_changed, ref stringBuilder);
		ParseLong(dictionary, "battle_date", ref target.battle_date, ref stringBuilder);
		ParseInt(dictionary, "can_replay", ref target.can_replay, ref stringBuilder);
		ParseStructArray_SvGARoundLogData(dictionary, "round_log_data", ref target.round_log_data, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper for battle data. Its Core reads round data with rules of its own.
	/// </summary>
	public static void ParseStruct_SvGABattleData(Dictionary<string, object> dictionary, string stName, ref SvGABattleData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SvGABattleData();
			ParseStruct_SvGABattleData_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads param through its wrapper and then builds round_data inline rather than through an
	/// array reader, with looser checks: the key is optional and the value only has to be an IList.
	/// </summary>
	static void ParseStruct_SvGABattleData_Core(Dictionary<string, object> dictionary, ref SvGABattleData target, ref StringBuilder stringBuilder)
	{
		ParseStruct_SvOpponentParam(dictionary, "param", ref target.param, ref stringBuilder);
		object rounds;
		// TryGetValue together with the is test means a missing or non-list round_data changes
		// nothing and writes no log line, unlike the other array readers; target.round_data keeps
		// its previous value.
		if (dictionary.TryGetValue("round_data", out rounds) && rounds is System.Collections.IList)
		{
			// Rounds are gathered in a List first, because skipped items leave the final count
			// unknown until the loop ends.
			List<SvGARoundData> list = new List<SvGARoundData>();
			foreach (object item in (System.Collections.IList)rounds)
			{
				Dictionary<string, object> d = item as Dictionary<string, object>;
				// Entries that are not dictionaries, null included, are skipped instead of
				// throwing. For example, [round A, 7, round B] gives a two-element round_data.
				if (d == null) continue;
				SvGARoundData round = new SvGARoundData();
				// round and rand_seed are read into the new SvGARoundData, and party into its ship
				// array, before the round is added to the list.
				ParseInt(d, "round", ref round.round, ref stringBuilder);
				ParseInt(d, "rand_seed", ref round.rand_seed, ref stringBuilder);
				ParseStructArray_SvShipAllData(d, "party", ref round.party, ref stringBuilder);
				list.Add(round);
			}
			// ToArray gives a fresh array sized to the kept rounds. An IList with no dictionary
			// entries produces an empty array, not null.
			target.round_data = list.ToArray();
		}
	}

	/// <summary>
	/// Fills a defence log entry with the same fields as an attack log, in the same order, and then
	/// three more: a long defence_log_id, is_new and revenge_type.
	/// </summary>
	static void ParseStruct_SvGABattleDefenceLog_Core(Dictionary<string, object> dictionary, ref SvGABattleDefenceLog target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "is_succeed", ref target.is_succeed, ref stringBuilder);
		ParseInt(dictionary, "user_id", ref target.user_id, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseInt(dictionary, "level", ref target.level, ref stringBuilder);
		ParseInt(dictionary, "rank_point", ref target.rank_point, ref stringBuilder);
		ParseInt(dictionary, "gold", ref target.gold, ref stringBuilder);
		ParseInt(dictionary, "food", ref target.food, ref stringBuilder);
		ParseInt(dictionary, "rank_point_changed", ref target.rank_point_changed, ref stringBuilder);
		ParseLong(dictionary, "battle_date", ref target.battle_date, ref stringBuilder);
		ParseInt(dictionary, "can_replay", ref target.can_replay, ref stringBuilder);
		ParseStructArray_SvGARoundLogData(dictionary, "round_log_data", ref target.round_log_data, ref stringBuilder);
		ParseLong(dictionary, "defence_log_id", ref target.defence_log_id, ref stringBuilder);
		ParseInt(dictionary, "is_new", ref target.is_new, ref stringBuilder);
		ParseInt(dictionary, "revenge_type", ref target.revenge_type, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper for a battle result block.
	/// </summary>
	public static void ParseStruct_SvGAResultData(Dictionary<string, object> dictionary, string stName, ref SvGAResultData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SvGAResultData();
			ParseStruct_SvGAResultData_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads six rank and point ints, each current value next to its _before value. For example,
	/// my_rank 12 with my_rank_before 15 gives a caller a move of three places up.
	/// </summary>
	static void ParseStruct_SvGAResultData_Core(Dictionary<string, object> dictionary, ref SvGAResultData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "my_rank", ref target.my_rank, ref stringBuilder);
		ParseInt(dictionary, "my_rank_point", ref target.my_rank_point, ref stringBuilder);
		ParseInt(dictionary, "my_rank_before", ref target.my_rank_before, ref stringBuilder);
		ParseInt(dictionary, "my_rank_point_before", ref target.my_rank_point_before, ref stringBuilder);
		ParseInt(dictionary, "my_peridot_point_before", ref target.my_peridot_point_before, ref stringBuilder);
		ParseInt(dictionary, "my_peridot_point", ref target.my_peridot_point, ref stringBuilder);
	}

	/// <summary>
	/// Reads rand_seed, start_frame, end_frame and result as ints, then attack_party and
	/// defence_party as full ship arrays.
	/// </summary>
	static void ParseStruct_SvGARoundLogData_Core(Dictionary<string, object> dictionary, ref SvGARoundLogData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "rand_seed", ref target.rand_seed, ref stringBuilder);
		ParseInt(dictionary, "start_frame", ref target.start_frame, ref stringBuilder);
		ParseInt(dictionary, "end_frame", ref target.end_frame, ref stringBuilder);
		ParseInt(dictionary, "result", ref target.result, ref stringBuilder);
		ParseStructArray_SvShipAllData(dictionary, "attack_party", ref target.attack_party, ref stringBuilder);
		ParseStructArray_SvShipAllData(dictionary, "defence_party", ref target.defence_party, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper for a gacha banner, called for a pack's "banner" key.
	/// </summary>
	public static void ParseStruct_SvGachaBanner(Dictionary<string, object> dictionary, string stName, ref SvGachaBanner target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SvGachaBanner();
			ParseStruct_SvGachaBanner_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads banner_type and eight strings: img_top, img_bg, img_1 to img_5 and message. Each img
	/// key is looked up by its exact numbered name.
	/// </summary>
	static void ParseStruct_SvGachaBanner_Core(Dictionary<string, object> dictionary, ref SvGachaBanner target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "banner_type", ref target.banner_type, ref stringBuilder);
		ParseString(dictionary, "img_top", ref target.img_top, ref stringBuilder);
		ParseString(dictionary, "img_bg", ref target.img_bg, ref stringBuilder);
		ParseString(dictionary, "img_1", ref target.img_1, ref stringBuilder);
		ParseString(dictionary, "img_2", ref target.img_2, ref stringBuilder);
		ParseString(dictionary, "img_3", ref target.img_3, ref stringBuilder);
		ParseString(dictionary, "img_4", ref target.img_4, ref stringBuilder);
		ParseString(dictionary, "img_5", ref target.img_5, ref stringBuilder);
		ParseString(dictionary, "message", ref target.message, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper for the box gacha block, called for a pack's "box_gacha" key.
	/// </summary>
	public static void ParseStruct_SvGachaBox(Dictionary<string, object> dictionary, string stName, ref SvGachaBox target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SvGachaBox();
			ParseStruct_SvGachaBox_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Single-record wrapper for a box's reset_state.
	/// </summary>
	public static void ParseStruct_SvGachaBoxResetState(Dictionary<string, object> dictionary, string stName, ref SvGachaBoxResetState target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SvGachaBoxResetState();
			ParseStruct_SvGachaBoxResetState_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads the enable flag and the item_category, item_id and item_num of the reset cost.
	/// </summary>
	static void ParseStruct_SvGachaBoxResetState_Core(Dictionary<string, object> dictionary, ref SvGachaBoxResetState target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "enable", ref target.enable, ref stringBuilder);
		ParseInt(dictionary, "item_category", ref target.item_category, ref stringBuilder);
		ParseInt(dictionary, "item_id", ref target.item_id, ref stringBuilder);
		ParseInt(dictionary, "item_num", ref target.item_num, ref stringBuilder);
	}

	/// <summary>
	/// Reads name and priority for a sub-box.
	/// </summary>
	static void ParseStruct_SvGachaBoxSub_Core(Dictionary<string, object> dictionary, ref SvGachaBoxSub target, ref StringBuilder stringBuilder)
	{
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseInt(dictionary, "priority", ref target.priority, ref stringBuilder);
	}

	/// <summary>
	/// Reads left_num and message, then the sub_boxes array, the reset_state record and
	/// webview_url. The nested reads sit between the scalars, so their log lines fall in that
	/// order.
	/// </summary>
	static void ParseStruct_SvGachaBox_Core(Dictionary<string, object> dictionary, ref SvGachaBox target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "left_num", ref target.left_num, ref stringBuilder);
		ParseString(dictionary, "message", ref target.message, ref stringBuilder);
		ParseStructArray_SvGachaBoxSub(dictionary, "sub_boxes", ref target.sub_boxes, ref stringBuilder);
		ParseStruct_SvGachaBoxResetState(dictionary, "reset_state", ref target.reset_state, ref stringBuilder);
		ParseString(dictionary, "webview_url", ref target.webview_url, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper for the hero shown in a lineup entry ("hero_data").
	/// </summary>
	public static void ParseStruct_SvGachaHero(Dictionary<string, object> dictionary, string stName, ref SvGachaHero target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SvGachaHero();
			ParseStruct_SvGachaHero_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads seven hero ints, from hero_id to cannon_interval.
	/// </summary>
	static void ParseStruct_SvGachaHero_Core(Dictionary<string, object> dictionary, ref SvGachaHero target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "hero_id", ref target.hero_id, ref stringBuilder);
		ParseInt(dictionary, "rarity", ref target.rarity, ref stringBuilder);
		ParseInt(dictionary, "level", ref target.level, ref stringBuilder);
		ParseInt(dictionary, "atk", ref target.atk, ref stringBuilder);
		ParseInt(dictionary, "hp", ref target.hp, ref stringBuilder);
		ParseInt(dictionary, "cannon_skill", ref target.cannon_skill, ref stringBuilder);
		ParseInt(dictionary, "cannon_interval", ref target.cannon_interval, ref stringBuilder);
	}

	/// <summary>
	/// Fills one lineup entry: a long uniq_id, two pickup flags, a hero_data record, an item_data
	/// record, the num_max and num_crnt counts and sub_box_index. An entry normally has only one of
	/// hero_data and item_data, and the absent one logs an error line.
	/// </summary>
	static void ParseStruct_SvGachaLineup_Core(Dictionary<string, object> dictionary, ref SvGachaLineup target, ref StringBuilder stringBuilder)
	{
		ParseLong(dictionary, "uniq_id", ref target.uniq_id, ref stringBuilder);
		ParseInt(dictionary, "is_pickup", ref target.is_pickup, ref stringBuilder);
		ParseInt(dictionary, "is_semi_pickup", ref target.is_semi_pickup, ref stringBuilder);
		ParseStruct_SvGachaHero(dictionary, "hero_data", ref target.hero_data, ref stringBuilder);
		ParseStruct_SvItemData(dictionary, "item_data", ref target.item_data, ref stringBuilder);
		ParseInt(dictionary, "num_max", ref target.num_max, ref stringBuilder);
		ParseInt(dictionary, "num_crnt", ref target.num_crnt, ref stringBuilder);
		ParseInt(dictionary, "sub_box_index", ref target.sub_box_index, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper for a gacha pack. The array reader reuses its Core for lists of packs.
	/// </summary>
	public static void ParseStruct_SvGachaPack(Dictionary<string, object> dictionary, string stName, ref SvGachaPack target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SvGachaPack();
			ParseStruct_SvGachaPack_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads a pack's scalars, banner, two state records under "state_1" and "state_2", the lineup
	/// list, two text strings and box_gacha. It is the widest gacha record, and up to five nested
	/// reads can log per pack.
	/// </summary>
	static void ParseStruct_SvGachaPack_Core(Dictionary<string, object> dictionary, ref SvGachaPack target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseStruct_SvGachaBanner(dictionary, "banner", ref target.banner, ref stringBuilder);
		// Both states use the same wrapper with different keys, so a missing one logs its own key,
		// such as "convert error state_2".
		ParseStruct_SvGachaState(dictionary, "state_1", ref target.state_1, ref stringBuilder);
		ParseStruct_SvGachaState(dictionary, "state_2", ref target.state_2, ref stringBuilder);
		ParseInt(dictionary, "num", ref target.num, ref stringBuilder);
		ParseString(dictionary, "message", ref target.message, ref stringBuilder);
		ParseString(dictionary, "term_message", ref target.term_message, ref stringBuilder);
		ParseInt(dictionary, "disp_status", ref target.disp_status, ref stringBuilder);
		ParseInt(dictionary, "release_area", ref target.release_area, ref stringBuilder);
		ParseInt(dictionary, "ticket_num", ref target.ticket_num, ref stringBuilder);
		ParseInt(dictionary, "is_ticket_only", ref target.is_ticket_only, ref stringBuilder);
		ParseInt(dictionary, "has_matome", ref target.has_matome, ref stringBuilder);
		ParseInt(dictionary, "priority", ref target.priority, ref stringBuilder);
		ParseInt(dictionary, "gacha_type", ref target.gacha_type, ref stringBuilder);
		ParseInt(dictionary, "tab_type", ref target.tab_type, ref stringBuilder);
		ParseInt(dictionary, "direction_type", ref target.direction_type, ref stringBuilder);
		ParseInt(dictionary, "group_gacha_id", ref target.group_gacha_id, ref stringBuilder);
		ParseInt(dictionary, "group_enable_id", ref target.group_enable_id, ref stringBuilder);
		ParseStructArray_SvGachaLineup(dictionary, "lineup_list", ref target.lineup_list, ref stringBuilder);
		ParseString(dictionary, "explanation", ref target.explanation, ref stringBuilder);
		ParseString(dictionary, "probability", ref target.probability, ref stringBuilder);
		ParseStruct_SvGachaBox(dictionary, "box_gacha", ref target.box_gacha, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper for one gacha state, used twice per pack.
	/// </summary>
	public static void ParseStruct_SvGachaState(Dictionary<string, object> dictionary, string stName, ref SvGachaState target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SvGachaState();
			ParseStruct_SvGachaState_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads six ints for a draw option: point_type, multi_num, point, discounted_point,
	/// item_category and item_id.
	/// </summary>
	static void ParseStruct_SvGachaState_Core(Dictionary<string, object> dictionary, ref SvGachaState target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "point_type", ref target.point_type, ref stringBuilder);
		ParseInt(dictionary, "multi_num", ref target.multi_num, ref stringBuilder);
		ParseInt(dictionary, "point", ref target.point, ref stringBuilder);
		ParseInt(dictionary, "discounted_point", ref target.discounted_point, ref stringBuilder);
		ParseInt(dictionary, "item_category", ref target.item_category, ref stringBuilder);
		ParseInt(dictionary, "item_id", ref target.item_id, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper shared by CommonGetUrlResponse and GameGetUserDataResponse for their
	/// "functions" key.
	/// </summary>
	public static void ParseStruct_SvGameFunctionData(Dictionary<string, object> dictionary, string stName, ref SvGameFunctionData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SvGameFunctionData();
			ParseStruct_SvGameFunctionData_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads twenty-one enable_ flags as ints. Each is read independently, so adding a flag means
	/// one more ParseInt line here and a matching field on SvGameFunctionData.
	/// </summary>
	static void ParseStruct_SvGameFunctionData_Core(Dictionary<string, object> dictionary, ref SvGameFunctionData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "enable_chat", ref target.enable_chat, ref stringBuilder);
		ParseInt(dictionary, "enable_invite", ref target.enable_invite, ref stringBuilder);
		ParseInt(dictionary, "enable_store", ref target.enable_store, ref stringBuilder);
		ParseInt(dictionary, "enable_picture_book", ref target.enable_picture_book, ref stringBuilder);
		ParseInt(dictionary, "enable_pvp", ref target.enable_pvp, ref stringBuilder);
		ParseInt(dictionary, "enable_ranking", ref target.enable_ranking, ref stringBuilder);
		ParseInt(dictionary, "enable_noah", ref target.enable_noah, ref stringBuilder);
		ParseInt(dictionary, "enable_ga", ref target.enable_ga, ref stringBuilder);
		ParseInt(dictionary, "enable_ga_replay", ref target.enable_ga_replay, ref stringBuilder);
		ParseInt(dictionary, "enable_ship_physics", ref target.enable_ship_physics, ref stringBuilder);
		ParseInt(dictionary, "enable_guild", ref target.enable_guild, ref stringBuilder);
		ParseInt(dictionary, "enable_send_cheat_data_ga", ref target.enable_send_cheat_data_ga, ref stringBuilder);
		ParseInt(dictionary, "enable_send_cheat_data_pvp", ref target.enable_send_cheat_data_pvp, ref stringBuilder);
		ParseInt(dictionary, "enable_send_cheat_data_quest", ref target.enable_send_cheat_data_quest, ref stringBuilder);
		ParseInt(dictionary, "enable_use_post", ref target.enable_use_post, ref stringBuilder);
		ParseInt(dictionary, "enable_league_pvp", ref target.enable_league_pvp, ref stringBuilder);
		ParseInt(dictionary, "enable_league_ga", ref target.enable_league_ga, ref stringBuilder);
		ParseInt(dictionary, "enable_pvp_replay", ref target.enable_pvp_replay, ref stringBuilder);
		ParseInt(dictionary, "enable_gvg_replay", ref target.enable_gvg_replay, ref stringBuilder);
		ParseInt(dictionary, "enable_league_replay_log", ref target.enable_league_replay_log, ref stringBuilder);
		ParseInt(dictionary, "enable_sort_ranking_bottom", ref target.enable_sort_ranking_bottom, ref stringBuilder);
	}

	/// <summary>
	/// Fills a chain battle log entry: a long attack_log_id, round, the user and hero fields,
	/// is_new, a long battle_date, and the party and enemy ship arrays read last.
	/// </summary>
	static void ParseStruct_SvGuildChainBattleLog_Core(Dictionary<string, object> dictionary, ref SvGuildChainBattleLog target, ref StringBuilder stringBuilder)
	{
		ParseLong(dictionary, "attack_log_id", ref target.attack_log_id, ref stringBuilder);
		ParseInt(dictionary, "round", ref target.round, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseInt(dictionary, "user_id", ref target.user_id, ref stringBuilder);
		ParseInt(dictionary, "level", ref target.level, ref stringBuilder);
		ParseInt(dictionary, "rank_point", ref target.rank_point, ref stringBuilder);
		ParseInt(dictionary, "is_succeed", ref target.is_succeed, ref stringBuilder);
		ParseInt(dictionary, "hero_id", ref target.hero_id, ref stringBuilder);
		ParseInt(dictionary, "hero_rarity", ref target.hero_rarity, ref stringBuilder);
		ParseInt(dictionary, "hero_level", ref target.hero_level, ref stringBuilder);
		ParseInt(dictionary, "hero_job_level", ref target.hero_job_level, ref stringBuilder);
		ParseInt(dictionary, "hero_awakening", ref target.hero_awakening, ref stringBuilder);
		ParseInt(dictionary, "is_new", ref target.is_new, ref stringBuilder);
		ParseLong(dictionary, "battle_date", ref target.battle_date, ref stringBuilder);
		ParseStructArray_SvShipAllData(dictionary, "party", ref target.party, ref stringBuilder);
		ParseStructArray_SvShipAllData(dictionary, "enemy", ref target.enemy, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper for a chain quest result.
	/// </summary>
	public static void ParseStruct_SvGuildChainQuestResultData(Dictionary<string, object> dictionary, string stName, ref SvGuildChainQuestResultData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SvGuildChainQuestResultData();
			ParseStruct_SvGuildChainQuestResultData_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads guild_chain_point only.
	/// </summary>
	static void ParseStruct_SvGuildChainQuestResultData_Core(Dictionary<string, object> dictionary, ref SvGuildChainQuestResultData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "guild_chain_point", ref target.guild_chain_point, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper for a chain round; the array reader reuses the same Core.
	/// </summary>
	public static void ParseStruct_SvGuildChainRoundData(Dictionary<string, object> dictionary, string stName, ref SvGuildChainRoundData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SvGuildChainRoundData();
			ParseStruct_SvGuildChainRoundData_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads round, is_boss and the party ship array.
	/// </summary>
	static void ParseStruct_SvGuildChainRoundData_Core(Dictionary<string, object> dictionary, ref SvGuildChainRoundData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "round", ref target.round, ref stringBuilder);
		ParseInt(dictionary, "is_boss", ref target.is_boss, ref stringBuilder);
		ParseStructArray_SvShipAllData(dictionary, "party", ref target.party, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper for chain save data.
	/// </summary>
	public static void ParseStruct_SvGuildChainSaveData(Dictionary<string, object> dictionary, string stName, ref SvGuildChainSaveData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SvGuildChainSaveData();
			ParseStruct_SvGuildChainSaveData_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads enemy_ships and enemy_heroes, each through its own array reader, so either can be
	/// missing without affecting the other.
	/// </summary>
	static void ParseStruct_SvGuildChainSaveData_Core(Dictionary<string, object> dictionary, ref SvGuildChainSaveData target, ref StringBuilder stringBuilder)
	{
		ParseStructArray_SvSaveShip(dictionary, "enemy_ships", ref target.enemy_ships, ref stringBuilder);
		ParseStructArray_SvSaveHero(dictionary, "enemy_heroes", ref target.enemy_heroes, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper for a guild member, used for GameGetUserDataResponse's
	/// "user_guild_data".
	/// </summary>
	public static void ParseStruct_SvGuildMember(Dictionary<string, object> dictionary, string stName, ref SvGuildMember target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SvGuildMember();
			ParseStruct_SvGuildMember_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Fills a member with ids, name, levels and hero traits, three guild point totals as longs,
	/// rank and point ints, a comment, status fields, a long last_access_time, power values, GvG
	/// stamina, and two league records under "pvp" and "ga". The league records come last.
	/// </summary>
	static void ParseStruct_SvGuildMember_Core(Dictionary<string, object> dictionary, ref SvGuildMember target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "guild_id", ref target.guild_id, ref stringBuilder);
		ParseInt(dictionary, "user_id", ref target.user_id, ref stringBuilder);
		ParseInt(dictionary, "hero_id", ref target.hero_id, ref stringBuilder);
		ParseInt(dictionary, "ship_id", ref target.ship_id, ref stringBuilder);
		ParseString(dictionary, "user_name", ref target.user_name, ref stringBuilder);
		ParseInt(dictionary, "user_level", ref target.user_level, ref stringBuilder);
		ParseInt(dictionary, "hero_level", ref target.hero_level, ref stringBuilder);
		ParseInt(dictionary, "hero_rarity", ref target.hero_rarity, ref stringBuilder);
		ParseInt(dictionary, "hero_awakening_type", ref target.hero_awakening_type, ref stringBuilder);
		ParseInt(dictionary, "hero_job_level", ref target.hero_job_level, ref stringBuilder);
		ParseInt(dictionary, "ship_level", ref target.ship_level, ref stringBuilder);
		// The three guild point totals are longs, while the decoration, peridot and travel points
		// below are ints.
		ParseLong(dictionary, "total_guild_point", ref target.total_guild_point, ref stringBuilder);
		ParseLong(dictionary, "term_guild_point", ref target.term_guild_point, ref stringBuilder);
		ParseLong(dictionary, "guild_point", ref target.guild_point, ref stringBuilder);
		ParseInt(dictionary, "decoration_point", ref target.decoration_point, ref stringBuilder);
		ParseInt(dictionary, "peridot_point", ref target.peridot_point, ref stringBuilder);
		ParseInt(dictionary, "travel_point", ref target.travel_point, ref stringBuilder);
		ParseInt(dictionary, "decoration_rank", ref target.decoration_rank, ref stringBuilder);
		ParseInt(dictionary, "peridot_rank", ref target.peridot_rank, ref stringBuilder);
		ParseInt(dictionary, "travel_rank", ref target.travel_rank, ref stringBuilder);
		ParseString(dictionary, "comment", ref target.comment, ref stringBuilder);
		ParseInt(dictionary, "present_status", ref target.present_status, ref stringBuilder);
		ParseInt(dictionary, "todays_chat_gain_num", ref target.todays_chat_gain_num, ref stringBuilder);
		ParseInt(dictionary, "roll_status", ref target.roll_status, ref stringBuilder);
		ParseLong(dictionary, "last_access_time", ref target.last_access_time, ref stringBuilder);
		ParseInt(dictionary, "hero_power", ref target.hero_power, ref stringBuilder);
		ParseInt(dictionary, "ship_power", ref target.ship_power, ref stringBuilder);
		ParseInt(dictionary, "guild_chain_point", ref target.guild_chain_point, ref stringBuilder);
		ParseInt(dictionary, "gvg_stamina", ref target.gvg_stamina, ref stringBuilder);
		ParseInt(dictionary, "gvg_stamina_max", ref target.gvg_stamina_max, ref stringBuilder);
		ParseInt(dictionary, "gvg_defense_deck_count", ref target.gvg_defense_deck_count, ref stringBuilder);
		ParseStruct_SvUserLeagueData(dictionary, "pvp", ref target.pvp, ref stringBuilder);
		ParseStruct_SvUserLeagueData(dictionary, "ga", ref target.ga, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper for a GvG defense deck.
	/// </summary>
	public static void ParseStruct_SvGvGDefenseDeckData(Dictionary<string, object> dictionary, string stName, ref SvGvGDefenseDeckData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SvGvGDefenseDeckData();
			ParseStruct_SvGvGDefenseDeckData_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads index and the deck of sortie slots.
	/// </summary>
	static void ParseStruct_SvGvGDefenseDeckData_Core(Dictionary<string, object> dictionary, ref SvGvGDefenseDeckData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "index", ref target.index, ref stringBuilder);
		ParseStructArray_SvSortieShipData(dictionary, "deck", ref target.deck, ref stringBuilder);
	}

	/// <summary>
	/// Reads location_id and index before the deck, which gives the UserData "gvg_decks" entries
	/// their position.
	/// </summary>
	static void ParseStruct_SvGvGDefenseDeckListData_Core(Dictionary<string, object> dictionary, ref SvGvGDefenseDeckListData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "location_id", ref target.location_id, ref stringBuilder);
		ParseInt(dictionary, "index", ref target.index, ref stringBuilder);
		ParseStructArray_SvSortieShipData(dictionary, "deck", ref target.deck, ref stringBuilder);
	}

	/// <summary>
	/// Reads member_name and a deck of full ship records.
	/// </summary>
	static void ParseStruct_SvGvGMenberDefenseData_Core(Dictionary<string, object> dictionary, ref SvGvGMenberDefenseData target, ref StringBuilder stringBuilder)
	{
		ParseString(dictionary, "member_name", ref target.member_name, ref stringBuilder);
		ParseStructArray_SvShipAllData(dictionary, "deck", ref target.deck, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper for the GvG notice block that UserData reads under "gvg_pub".
	/// </summary>
	public static void ParseStruct_SvGvGPublicityData(Dictionary<string, object> dictionary, string stName, ref SvGvGPublicityData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SvGvGPublicityData();
			ParseStruct_SvGvGPublicityData_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads phase_id and gvg_msg.
	/// </summary>
	static void ParseStruct_SvGvGPublicityData_Core(Dictionary<string, object> dictionary, ref SvGvGPublicityData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "phase_id", ref target.phase_id, ref stringBuilder);
		ParseString(dictionary, "gvg_msg", ref target.gvg_msg, ref stringBuilder);
	}

	/// <summary>
	/// Fills one map update with a long uniq_id, nine int fields and the attacker and defender
	/// names, read in the order the keys appear.
	/// </summary>
	static void ParseStruct_SvGvgMapUpdate_Core(Dictionary<string, object> dictionary, ref SvGvgMapUpdate target, ref StringBuilder stringBuilder)
	{
		ParseLong(dictionary, "uniq_id", ref target.uniq_id, ref stringBuilder);
		ParseInt(dictionary, "attack_id", ref target.attack_id, ref stringBuilder);
		ParseInt(dictionary, "defense_guild", ref target.defense_guild, ref stringBuilder);
		ParseInt(dictionary, "defense_location_id", ref target.defense_location_id, ref stringBuilder);
		ParseInt(dictionary, "round_id", ref target.round_id, ref stringBuilder);
		ParseInt(dictionary, "get_point", ref target.get_point, ref stringBuilder);
		ParseInt(dictionary, "is_succeeded", ref target.is_succeeded, ref stringBuilder);
		ParseString(dictionary, "attacker_name", ref target.attacker_name, ref stringBuilder);
		ParseInt(dictionary, "attacker_user_id", ref target.attacker_user_id, ref stringBuilder);
		ParseInt(dictionary, "attacker_hero_id", ref target.attacker_hero_id, ref stringBuilder);
		ParseInt(dictionary, "attacker_hero_aw", ref target.attacker_hero_aw, ref stringBuilder);
		ParseInt(dictionary, "attacker_roll", ref target.attacker_roll, ref stringBuilder);
		ParseString(dictionary, "defender_name", ref target.defender_name, ref stringBuilder);
	}

	/// <summary>
	/// Reads id and four float coefficients; the id becomes the key in the evolution dictionary.
	/// </summary>
	static void ParseStruct_SvHeroEvolutionData_Core(Dictionary<string, object> dictionary, ref SvHeroEvolutionData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseFloat(dictionary, "hp_coefficient", ref target.hp_coefficient, ref stringBuilder);
		ParseFloat(dictionary, "atk_coefficient", ref target.atk_coefficient, ref stringBuilder);
		ParseFloat(dictionary, "cannon_skill_coefficient", ref target.cannon_skill_coefficient, ref stringBuilder);
		ParseFloat(dictionary, "cannon_interval_coefficient", ref target.cannon_interval_coefficient, ref stringBuilder);
	}

	/// <summary>
	/// Reads growth_type and then the hero level array under "level".
	/// </summary>
	static void ParseStruct_SvHeroGrowthTypeData_Core(Dictionary<string, object> dictionary, ref SvHeroGrowthTypeData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "growth_type", ref target.growth_type, ref stringBuilder);
		ParseStructArray_SvHeroLevelData(dictionary, "level", ref target.level, ref stringBuilder);
	}

	/// <summary>
	/// Reads hero_id, job_level and a materials list of item records.
	/// </summary>
	static void ParseStruct_SvHeroJobChangeData_Core(Dictionary<string, object> dictionary, ref SvHeroJobChangeData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "hero_id", ref target.hero_id, ref stringBuilder);
		ParseInt(dictionary, "job_level", ref target.job_level, ref stringBuilder);
		ParseStructArray_SvItemData(dictionary, "materials", ref target.materials, ref stringBuilder);
	}

	/// <summary>
	/// Reads name_text_id, three text strings, id and is_story_chara.
	/// </summary>
	static void ParseStruct_SvHeroPersonalData_Core(Dictionary<string, object> dictionary, ref SvHeroPersonalData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "name_text_id", ref target.name_text_id, ref stringBuilder);
		ParseString(dictionary, "nickname_awakening", ref target.nickname_awakening, ref stringBuilder);
		ParseString(dictionary, "nickname", ref target.nickname, ref stringBuilder);
		ParseString(dictionary, "description", ref target.description, ref stringBuilder);
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseInt(dictionary, "is_story_chara", ref target.is_story_chara, ref stringBuilder);
	}

	/// <summary>
	/// Reads id, levelcap, the initial and maximum slot counts, and four float coefficients.
	/// </summary>
	static void ParseStruct_SvHeroRarityData_Core(Dictionary<string, object> dictionary, ref SvHeroRarityData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseInt(dictionary, "levelcap", ref target.levelcap, ref stringBuilder);
		ParseInt(dictionary, "init_slot_num", ref target.init_slot_num, ref stringBuilder);
		ParseInt(dictionary, "max_slot_num", ref target.max_slot_num, ref stringBuilder);
		ParseFloat(dictionary, "hp_coefficient", ref target.hp_coefficient, ref stringBuilder);
		ParseFloat(dictionary, "atk_coefficient", ref target.atk_coefficient, ref stringBuilder);
		ParseFloat(dictionary, "cannon_skill_coefficient", ref target.cannon_skill_coefficient, ref stringBuilder);
		ParseFloat(dictionary, "cannon_interval_coefficient", ref target.cannon_interval_coefficient, ref stringBuilder);
	}

	/// <summary>
	/// Reads id, name, explanation and two floats. first_wait_time and interval keep fractional
	/// values because they go through ParseFloat.
	/// </summary>
	static void ParseStruct_SvHeroSkillData_Core(Dictionary<string, object> dictionary, ref SvHeroSkillData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseString(dictionary, "explanation", ref target.explanation, ref stringBuilder);
		ParseFloat(dictionary, "first_wait_time", ref target.first_wait_time, ref stringBuilder);
		ParseFloat(dictionary, "interval", ref target.interval, ref stringBuilder);
	}

	/// <summary>
	/// Core for in-app product records; the array reader sizes and fills its slots through it.
	/// </summary>
	static void ParseStruct_SvInAppProductData_Core(Dictionary<string, object> dictionary, ref SvInAppProductData target, ref StringBuilder stringBuilder)
	{
	}

	/// <summary>
	/// Reads icon_name, name, explanation, item_category and item_id for a gacha ticket item.
	/// </summary>
	static void ParseStruct_SvItemGachaTicketData_Core(Dictionary<string, object> dictionary, ref SvItemGachaTicketData target, ref StringBuilder stringBuilder)
	{
		ParseString(dictionary, "icon_name", ref target.icon_name, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseString(dictionary, "explanation", ref target.explanation, ref stringBuilder);
		ParseInt(dictionary, "item_category", ref target.item_category, ref stringBuilder);
		ParseInt(dictionary, "item_id", ref target.item_id, ref stringBuilder);
	}

	/// <summary>
	/// Reads rarity, three strings and id; the id becomes the key in the job change item
	/// dictionary.
	/// </summary>
	static void ParseStruct_SvItemJobChangeData_Core(Dictionary<string, object> dictionary, ref SvItemJobChangeData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "rarity", ref target.rarity, ref stringBuilder);
		ParseString(dictionary, "icon_name", ref target.icon_name, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseString(dictionary, "explanation", ref target.explanation, ref stringBuilder);
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
	}

	/// <summary>
	/// Reads name, explanation, item_category and item_id for a resource ticket.
	/// </summary>
	static void ParseStruct_SvItemResourceTicketData_Core(Dictionary<string, object> dictionary, ref SvItemResourceTicketData target, ref StringBuilder stringBuilder)
	{
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseString(dictionary, "explanation", ref target.explanation, ref stringBuilder);
		ParseInt(dictionary, "item_category", ref target.item_category, ref stringBuilder);
		ParseInt(dictionary, "item_id", ref target.item_id, ref stringBuilder);
	}

	/// <summary>
	/// Reads icon_s_name, name, explanation, rarity, item_category and item_id for a training item.
	/// </summary>
	static void ParseStruct_SvItemTrainingData_Core(Dictionary<string, object> dictionary, ref SvItemTrainingData target, ref StringBuilder stringBuilder)
	{
		ParseString(dictionary, "icon_s_name", ref target.icon_s_name, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseString(dictionary, "explanation", ref target.explanation, ref stringBuilder);
		ParseInt(dictionary, "rarity", ref target.rarity, ref stringBuilder);
		ParseInt(dictionary, "item_category", ref target.item_category, ref stringBuilder);
		ParseInt(dictionary, "item_id", ref target.item_id, ref stringBuilder);
	}

	/// <summary>
	/// Fills a user landmark with a long user_landmark_id, is_building, level, landmark_id, a build
	/// window as two longs, and type.
	/// </summary>
	static void ParseStruct_SvLandmarkAllData_Core(Dictionary<string, object> dictionary, ref SvLandmarkAllData target, ref StringBuilder stringBuilder)
	{
		ParseLong(dictionary, "user_landmark_id", ref target.user_landmark_id, ref stringBuilder);
		ParseInt(dictionary, "is_building", ref target.is_building, ref stringBuilder);
		ParseInt(dictionary, "level", ref target.level, ref stringBuilder);
		ParseInt(dictionary, "landmark_id", ref target.landmark_id, ref stringBuilder);
		ParseLong(dictionary, "last_build_start_time", ref target.last_build_start_time, ref stringBuilder);
		ParseLong(dictionary, "last_build_end_time", ref target.last_build_end_time, ref stringBuilder);
		ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
	}

	/// <summary>
	/// Reads id and the landmark's level array. A landmark with a missing "level" list still gets a
	/// dictionary entry under its id.
	/// </summary>
	static void ParseStruct_SvLandmarkData_Core(Dictionary<string, object> dictionary, ref SvLandmarkData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseStructArray_SvLandmarkLevelData(dictionary, "level", ref target.level, ref stringBuilder);
	}

	/// <summary>
	/// Reads gold and a long time for one landmark level.
	/// </summary>
	static void ParseStruct_SvLandmarkLevelData_Core(Dictionary<string, object> dictionary, ref SvLandmarkLevelData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "gold", ref target.gold, ref stringBuilder);
		ParseLong(dictionary, "time", ref target.time, ref stringBuilder);
	}

	/// <summary>
	/// Reads eleven ints and a name for a league ranking row.
	/// </summary>
	static void ParseStruct_SvLeagueRankingPlayer_Core(Dictionary<string, object> dictionary, ref SvLeagueRankingPlayer target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "user_id", ref target.user_id, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseInt(dictionary, "level", ref target.level, ref stringBuilder);
		ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
		ParseInt(dictionary, "point", ref target.point, ref stringBuilder);
		ParseInt(dictionary, "hero_id", ref target.hero_id, ref stringBuilder);
		ParseInt(dictionary, "hero_rarity", ref target.hero_rarity, ref stringBuilder);
		ParseInt(dictionary, "hero_level", ref target.hero_level, ref stringBuilder);
		ParseInt(dictionary, "hero_awakening", ref target.hero_awakening, ref stringBuilder);
		ParseInt(dictionary, "hero_job_level", ref target.hero_job_level, ref stringBuilder);
		ParseInt(dictionary, "rank_status", ref target.rank_status, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper for one league reward entry.
	/// </summary>
	public static void ParseStruct_SvLeagueRankingReward(Dictionary<string, object> dictionary, string stName, ref SvLeagueRankingReward target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SvLeagueRankingReward();
			ParseStruct_SvLeagueRankingReward_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads start_rank, end_rank, end_rank_point and the items list for the reward.
	/// </summary>
	static void ParseStruct_SvLeagueRankingReward_Core(Dictionary<string, object> dictionary, ref SvLeagueRankingReward target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "start_rank", ref target.start_rank, ref stringBuilder);
		ParseInt(dictionary, "end_rank", ref target.end_rank, ref stringBuilder);
		ParseInt(dictionary, "end_rank_point", ref target.end_rank_point, ref stringBuilder);
		ParseStructArray_SvItemData(dictionary, "items", ref target.items, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper for level-up data, read for the quest battle reply's "levelup" key.
	/// </summary>
	public static void ParseStruct_SvLevelupData(Dictionary<string, object> dictionary, string stName, ref SvLevelupData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SvLevelupData();
			ParseStruct_SvLevelupData_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads the new level and the friend and stamina caps with their _before values. For example,
	/// stamina_max 60 with stamina_max_before 55 means the cap rose by 5.
	/// </summary>
	static void ParseStruct_SvLevelupData_Core(Dictionary<string, object> dictionary, ref SvLevelupData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "level", ref target.level, ref stringBuilder);
		ParseInt(dictionary, "friend_max", ref target.friend_max, ref stringBuilder);
		ParseInt(dictionary, "stamina_max", ref target.stamina_max, ref stringBuilder);
		ParseInt(dictionary, "friend_max_before", ref target.friend_max_before, ref stringBuilder);
		ParseInt(dictionary, "stamina_max_before", ref target.stamina_max_before, ref stringBuilder);
	}

	/// <summary>
	/// Reads four hero ratios, power_ratio and reward_ratio as floats, and the mode, area, enable
	/// and base_area ints.
	/// </summary>
	static void ParseStruct_SvMapData_Core(Dictionary<string, object> dictionary, ref SvMapData target, ref StringBuilder stringBuilder)
	{
		ParseFloat(dictionary, "hero_hp_ratio", ref target.hero_hp_ratio, ref stringBuilder);
		ParseFloat(dictionary, "hero_atk_ratio", ref target.hero_atk_ratio, ref stringBuilder);
		ParseFloat(dictionary, "hero_cannon_skill_ratio", ref target.hero_cannon_skill_ratio, ref stringBuilder);
		ParseFloat(dictionary, "hero_cannon_interval_ratio", ref target.hero_cannon_interval_ratio, ref stringBuilder);
		ParseInt(dictionary, "is_hard_mode", ref target.is_hard_mode, ref stringBuilder);
		ParseInt(dictionary, "area_id", ref target.area_id, ref stringBuilder);
		ParseInt(dictionary, "is_enable", ref target.is_enable, ref stringBuilder);
		ParseFloat(dictionary, "power_ratio", ref target.power_ratio, ref stringBuilder);
		ParseFloat(dictionary, "reward_ratio", ref target.reward_ratio, ref stringBuilder);
		ParseInt(dictionary, "base_area", ref target.base_area, ref stringBuilder);
	}

	/// <summary>
	/// Reads title_text, type, product_gold, product_food, area_id and hub_id.
	/// </summary>
	static void ParseStruct_SvMapHubData_Core(Dictionary<string, object> dictionary, ref SvMapHubData target, ref StringBuilder stringBuilder)
	{
		ParseString(dictionary, "title_text", ref target.title_text, ref stringBuilder);
		ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
		ParseInt(dictionary, "product_gold", ref target.product_gold, ref stringBuilder);
		ParseInt(dictionary, "product_food", ref target.product_food, ref stringBuilder);
		ParseInt(dictionary, "area_id", ref target.area_id, ref stringBuilder);
		ParseInt(dictionary, "hub_id", ref target.hub_id, ref stringBuilder);
	}

	/// <summary>
	/// Reads the long user_product_id and max_time and the int type, max, value and per_hour.
	/// </summary>
	static void ParseStruct_SvProductAllData_Core(Dictionary<string, object> dictionary, ref SvProductAllData target, ref StringBuilder stringBuilder)
	{
		ParseLong(dictionary, "user_product_id", ref target.user_product_id, ref stringBuilder);
		ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
		ParseInt(dictionary, "max", ref target.max, ref stringBuilder);
		ParseLong(dictionary, "max_time", ref target.max_time, ref stringBuilder);
		ParseInt(dictionary, "value", ref target.value, ref stringBuilder);
		ParseInt(dictionary, "per_hour", ref target.per_hour, ref stringBuilder);
	}

	/// <summary>
	/// Fills a product id entry: product_id and item_name strings, three cp ints, img_name, the
	/// limited_item record, the prizes array and five more ints. The nested reads sit in the
	/// middle, so a missing one does not stop the later ints.
	/// </summary>
	static void ParseStruct_SvProductID_Core(Dictionary<string, object> dictionary, ref SvProductID target, ref StringBuilder stringBuilder)
	{
		ParseString(dictionary, "product_id", ref target.product_id, ref stringBuilder);
		ParseString(dictionary, "item_name", ref target.item_name, ref stringBuilder);
		ParseInt(dictionary, "add_cp", ref target.add_cp, ref stringBuilder);
		ParseInt(dictionary, "cp_buy", ref target.cp_buy, ref stringBuilder);
		ParseInt(dictionary, "cp_free", ref target.cp_free, ref stringBuilder);
		ParseString(dictionary, "img_name", ref target.img_name, ref stringBuilder);
		ParseStruct_SvCpShopItemLimited(dictionary, "limited_item", ref target.limited_item, ref stringBuilder);
		ParseStructArray_SvCpPrizepackData(dictionary, "prizes", ref target.prizes, ref stringBuilder);
		ParseInt(dictionary, "prize_add_type", ref target.prize_add_type, ref stringBuilder);
		ParseInt(dictionary, "shopitem_type", ref target.shopitem_type, ref stringBuilder);
		ParseInt(dictionary, "priority", ref target.priority, ref stringBuilder);
		ParseInt(dictionary, "group_id", ref target.group_id, ref stringBuilder);
		ParseInt(dictionary, "display_shop", ref target.display_shop, ref stringBuilder);
	}

	/// <summary>
	/// Reads user_id and the party ship array.
	/// </summary>
	static void ParseStruct_SvPvPParty_Core(Dictionary<string, object> dictionary, ref SvPvPParty target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "user_id", ref target.user_id, ref stringBuilder);
		ParseStructArray_SvShipAllData(dictionary, "party", ref target.party, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper for a replay log.
	/// </summary>
	public static void ParseStruct_SvPvPReplayLogData(Dictionary<string, object> dictionary, string stName, ref SvPvPReplayLogData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SvPvPReplayLogData();
			ParseStruct_SvPvPReplayLogData_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads replay_cmd as a string and the attacking and defending parties under "atk_party" and
	/// "def_party".
	/// </summary>
	static void ParseStruct_SvPvPReplayLogData_Core(Dictionary<string, object> dictionary, ref SvPvPReplayLogData target, ref StringBuilder stringBuilder)
	{
		ParseString(dictionary, "replay_cmd", ref target.replay_cmd, ref stringBuilder);
		ParseStructArray_SvShipAllData(dictionary, "atk_party", ref target.atk_party, ref stringBuilder);
		ParseStructArray_SvShipAllData(dictionary, "def_party", ref target.def_party, ref stringBuilder);
	}

	/// <summary>
	/// Fills a quest entry with its id, timing, flags, best_point, a general_text string array and
	/// open_user_id. expiration_time is the one long.
	/// </summary>
	static void ParseStruct_SvQuestAllData_Core(Dictionary<string, object> dictionary, ref SvQuestAllData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "quest_id", ref target.quest_id, ref stringBuilder);
		ParseInt(dictionary, "time_left", ref target.time_left, ref stringBuilder);
		ParseInt(dictionary, "has_expiration", ref target.has_expiration, ref stringBuilder);
		ParseLong(dictionary, "expiration_time", ref target.expiration_time, ref stringBuilder);
		ParseInt(dictionary, "is_accepted", ref target.is_accepted, ref stringBuilder);
		ParseInt(dictionary, "is_cleared", ref target.is_cleared, ref stringBuilder);
		ParseInt(dictionary, "is_new", ref target.is_new, ref stringBuilder);
		ParseInt(dictionary, "best_point", ref target.best_point, ref stringBuilder);
		ParseStringArray(dictionary, "general_text", ref target.general_text, ref stringBuilder);
		ParseInt(dictionary, "open_user_id", ref target.open_user_id, ref stringBuilder);
	}

	/// <summary>
	/// The longest flat Core here: a quest record with ids, flags, texts, drama names, reward and
	/// win values, and three int arrays: win_ship_list, reward_pack_list and reward_fixed_list.
	/// start_time and end_time are longs.
	/// </summary>
	static void ParseStruct_SvQuestData_Core(Dictionary<string, object> dictionary, ref SvQuestData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "cultivate_map_id", ref target.cultivate_map_id, ref stringBuilder);
		ParseInt(dictionary, "is_rare", ref target.is_rare, ref stringBuilder);
		ParseInt(dictionary, "area_id", ref target.area_id, ref stringBuilder);
		ParseInt(dictionary, "position_id", ref target.position_id, ref stringBuilder);
		ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
		ParseInt(dictionary, "is_enable_helper", ref target.is_enable_helper, ref stringBuilder);
		ParseInt(dictionary, "cultivate_id1", ref target.cultivate_id1, ref stringBuilder);
		ParseInt(dictionary, "cultivate_id2", ref target.cultivate_id2, ref stringBuilder);
		ParseInt(dictionary, "cultivate_id3", ref target.cultivate_id3, ref stringBuilder);
		ParseInt(dictionary, "enable_map_object", ref target.enable_map_object, ref stringBuilder);
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseInt(dictionary, "activate_parameter", ref target.activate_parameter, ref stringBuilder);
		ParseString(dictionary, "title_text", ref target.title_text, ref stringBuilder);
		ParseString(dictionary, "suggest_deck_img", ref target.suggest_deck_img, ref stringBuilder);
		ParseString(dictionary, "suggest_description", ref target.suggest_description, ref stringBuilder);
		ParseInt(dictionary, "spd_up", ref target.spd_up, ref stringBuilder);
		ParseInt(dictionary, "achive_condition", ref target.achive_condition, ref stringBuilder);
		ParseInt(dictionary, "req_cp_continue", ref target.req_cp_continue, ref stringBuilder);
		ParseString(dictionary, "serif_text", ref target.serif_text, ref stringBuilder);
		ParseLong(dictionary, "start_time", ref target.start_time, ref stringBuilder);
		ParseLong(dictionary, "end_time", ref target.end_time, ref stringBuilder);
		ParseString(dictionary, "end_drama_name", ref target.end_drama_name, ref stringBuilder);
		ParseInt(dictionary, "awaken_hero_personal_id", ref target.awaken_hero_personal_id, ref stringBuilder);
		ParseString(dictionary, "battle_start_drama_name", ref target.battle_start_drama_name, ref stringBuilder);
		ParseString(dictionary, "battle_end_drama_name", ref target.battle_end_drama_name, ref stringBuilder);
		ParseInt(dictionary, "win_sp_item_kind", ref target.win_sp_item_kind, ref stringBuilder);
		ParseInt(dictionary, "win_sp_item_id", ref target.win_sp_item_id, ref stringBuilder);
		ParseInt(dictionary, "reward_pack_id", ref target.reward_pack_id, ref stringBuilder);
		ParseInt(dictionary, "chain_battle_round", ref target.chain_battle_round, ref stringBuilder);
		ParseInt(dictionary, "is_repeatable", ref target.is_repeatable, ref stringBuilder);
		ParseInt(dictionary, "activate_condition", ref target.activate_condition, ref stringBuilder);
		ParseString(dictionary, "detail_text", ref target.detail_text, ref stringBuilder);
		ParseInt(dictionary, "rts_id", ref target.rts_id, ref stringBuilder);
		ParseString(dictionary, "name_text", ref target.name_text, ref stringBuilder);
		ParseInt(dictionary, "max_sortie", ref target.max_sortie, ref stringBuilder);
		ParseInt(dictionary, "time_limit", ref target.time_limit, ref stringBuilder);
		ParseInt(dictionary, "potential", ref target.potential, ref stringBuilder);
		ParseString(dictionary, "bg_model", ref target.bg_model, ref stringBuilder);
		ParseString(dictionary, "bgm_name", ref target.bgm_name, ref stringBuilder);
		ParseInt(dictionary, "enemy_atk", ref target.enemy_atk, ref stringBuilder);
		ParseInt(dictionary, "win_gold", ref target.win_gold, ref stringBuilder);
		ParseInt(dictionary, "win_food", ref target.win_food, ref stringBuilder);
		ParseInt(dictionary, "win_gem", ref target.win_gem, ref stringBuilder);
		ParseInt(dictionary, "stamina_cost", ref target.stamina_cost, ref stringBuilder);
		ParseInt(dictionary, "gold_ship_num", ref target.gold_ship_num, ref stringBuilder);
		ParseInt(dictionary, "food_ship_num", ref target.food_ship_num, ref stringBuilder);
		ParseInt(dictionary, "req_cp_recovery", ref target.req_cp_recovery, ref stringBuilder);
		ParseInt(dictionary, "enemy_giveup", ref target.enemy_giveup, ref stringBuilder);
		ParseInt(dictionary, "win_ship", ref target.win_ship, ref stringBuilder);
		ParseIntArray(dictionary, "win_ship_list", ref target.win_ship_list, ref stringBuilder);
		ParseInt(dictionary, "win_landmark", ref target.win_landmark, ref stringBuilder);
		ParseString(dictionary, "start_drama_name", ref target.start_drama_name, ref stringBuilder);
		ParseIntArray(dictionary, "reward_pack_list", ref target.reward_pack_list, ref stringBuilder);
		ParseIntArray(dictionary, "reward_fixed_list", ref target.reward_fixed_list, ref stringBuilder);
		ParseInt(dictionary, "priority", ref target.priority, ref stringBuilder);
	}

	/// <summary>
	/// Reads id and cost_raid_key; the id becomes the key in the raid base dictionary.
	/// </summary>
	static void ParseStruct_SvQuestRaidBaseData_Core(Dictionary<string, object> dictionary, ref SvQuestRaidBaseData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseInt(dictionary, "cost_raid_key", ref target.cost_raid_key, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper for a quest result, shared by the treasure box, expedition and quest
	/// battle replies under "result".
	/// </summary>
	public static void ParseStruct_SvQuestResultData(Dictionary<string, object> dictionary, string stName, ref SvQuestResultData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SvQuestResultData();
			ParseStruct_SvQuestResultData_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads win and take amounts, the win_ship_list int array, win_landmark,
	/// awakening_personal_id, guild_cmd_reward items, the hardModeAchv record, event_effect_msg,
	/// and the rewards and crews arrays. Each nested read logs separately, so a minimal result can
	/// add up to four lines.
	/// </summary>
	static void ParseStruct_SvQuestResultData_Core(Dictionary<string, object> dictionary, ref SvQuestResultData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "win_gold", ref target.win_gold, ref stringBuilder);
		ParseInt(dictionary, "win_food", ref target.win_food, ref stringBuilder);
		ParseInt(dictionary, "win_cp", ref target.win_cp, ref stringBuilder);
		ParseInt(dictionary, "win_3Star_cp", ref target.win_3Star_cp, ref stringBuilder);
		ParseIntArray(dictionary, "win_ship_list", ref target.win_ship_list, ref stringBuilder);
		ParseInt(dictionary, "win_landmark", ref target.win_landmark, ref stringBuilder);
		ParseInt(dictionary, "take_gold", ref target.take_gold, ref stringBuilder);
		ParseInt(dictionary, "take_food", ref target.take_food, ref stringBuilder);
		ParseInt(dictionary, "awakening_personal_id", ref target.awakening_personal_id, ref stringBuilder);
		ParseStructArray_SvItemData(dictionary, "guild_cmd_reward", ref target.guild_cmd_reward, ref stringBuilder);
		ParseStruct_SvAchievement(dictionary, "hardModeAchv", ref target.hardModeAchv, ref stringBuilder);
		ParseString(dictionary, "event_effect_msg", ref target.event_effect_msg, ref stringBuilder);
		ParseStructArray_SvQuestRewardData(dictionary, "rewards", ref target.rewards, ref stringBuilder);
		ParseStructArray_SvQuestRewardCrewData(dictionary, "crews", ref target.crews, ref stringBuilder);
	}

	/// <summary>
	/// Reads a long crew_id and is_fixed.
	/// </summary>
	static void ParseStruct_SvQuestRewardCrewData_Core(Dictionary<string, object> dictionary, ref SvQuestRewardCrewData target, ref StringBuilder stringBuilder)
	{
		ParseLong(dictionary, "crew_id", ref target.crew_id, ref stringBuilder);
		ParseInt(dictionary, "is_fixed", ref target.is_fixed, ref stringBuilder);
	}

	/// <summary>
	/// Builds reward_data as an item record and then reads is_fixed.
	/// </summary>
	static void ParseStruct_SvQuestRewardData_Core(Dictionary<string, object> dictionary, ref SvQuestRewardData target, ref StringBuilder stringBuilder)
	{
		ParseStruct_SvItemData(dictionary, "reward_data", ref target.reward_data, ref stringBuilder);
		ParseInt(dictionary, "is_fixed", ref target.is_fixed, ref stringBuilder);
	}

	/// <summary>
	/// Reads id, drama_name, trigger_quest_id, the quest_ids int array, and start and end as longs.
	/// </summary>
	static void ParseStruct_SvQuestSpecial_Core(Dictionary<string, object> dictionary, ref SvQuestSpecial target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseString(dictionary, "drama_name", ref target.drama_name, ref stringBuilder);
		ParseInt(dictionary, "trigger_quest_id", ref target.trigger_quest_id, ref stringBuilder);
		ParseIntArray(dictionary, "quest_ids", ref target.quest_ids, ref stringBuilder);
		ParseLong(dictionary, "start", ref target.start, ref stringBuilder);
		ParseLong(dictionary, "end", ref target.end, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper for one guild ranking row.
	/// </summary>
	public static void ParseStruct_SvRankingGuild(Dictionary<string, object> dictionary, string stName, ref SvRankingGuild target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SvRankingGuild();
			ParseStruct_SvRankingGuild_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads guild_id, name, level, point, a long time, rank and four hero ints.
	/// </summary>
	static void ParseStruct_SvRankingGuild_Core(Dictionary<string, object> dictionary, ref SvRankingGuild target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "guild_id", ref target.guild_id, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseInt(dictionary, "level", ref target.level, ref stringBuilder);
		ParseInt(dictionary, "point", ref target.point, ref stringBuilder);
		ParseLong(dictionary, "time", ref target.time, ref stringBuilder);
		ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
		ParseInt(dictionary, "hero_id", ref target.hero_id, ref stringBuilder);
		ParseInt(dictionary, "hero_rarity", ref target.hero_rarity, ref stringBuilder);
		ParseInt(dictionary, "hero_level", ref target.hero_level, ref stringBuilder);
		ParseInt(dictionary, "hero_awakening", ref target.hero_awakening, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper for one player ranking row.
	/// </summary>
	public static void ParseStruct_SvRankingPlayer(Dictionary<string, object> dictionary, string stName, ref SvRankingPlayer target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SvRankingPlayer();
			ParseStruct_SvRankingPlayer_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads the row's scalars, last_attack_time and time as longs, the two league records, and
	/// hero_job_level last. That field comes after the nested reads, unlike in the other ranking
	/// rows.
	/// </summary>
	static void ParseStruct_SvRankingPlayer_Core(Dictionary<string, object> dictionary, ref SvRankingPlayer target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "user_id", ref target.user_id, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseInt(dictionary, "level", ref target.level, ref stringBuilder);
		ParseInt(dictionary, "point", ref target.point, ref stringBuilder);
		ParseLong(dictionary, "last_attack_time", ref target.last_attack_time, ref stringBuilder);
		ParseLong(dictionary, "time", ref target.time, ref stringBuilder);
		ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
		ParseInt(dictionary, "hero_id", ref target.hero_id, ref stringBuilder);
		ParseInt(dictionary, "hero_rarity", ref target.hero_rarity, ref stringBuilder);
		ParseInt(dictionary, "hero_level", ref target.hero_level, ref stringBuilder);
		ParseInt(dictionary, "hero_awakening", ref target.hero_awakening, ref stringBuilder);
		ParseStruct_SvUserLeagueData(dictionary, "pvp", ref target.pvp, ref stringBuilder);
		ParseStruct_SvUserLeagueData(dictionary, "ga", ref target.ga, ref stringBuilder);
		ParseInt(dictionary, "hero_job_level", ref target.hero_job_level, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper for one ranking reward.
	/// </summary>
	public static void ParseStruct_SvRankingReward(Dictionary<string, object> dictionary, string stName, ref SvRankingReward target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SvRankingReward();
			ParseStruct_SvRankingReward_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads start_rank, end_rank and the items list.
	/// </summary>
	static void ParseStruct_SvRankingReward_Core(Dictionary<string, object> dictionary, ref SvRankingReward target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "start_rank", ref target.start_rank, ref stringBuilder);
		ParseInt(dictionary, "end_rank", ref target.end_rank, ref stringBuilder);
		ParseStructArray_SvItemData(dictionary, "items", ref target.items, ref stringBuilder);
	}

	/// <summary>
	/// Core for response code records, used by the matching array reader.
	/// </summary>
	static void ParseStruct_SvResCodeData_Core(Dictionary<string, object> dictionary, ref SvResCodeData target, ref StringBuilder stringBuilder)
	{
	}

	/// <summary>
	/// Reads two ints, cp and resource.
	/// </summary>
	static void ParseStruct_SvResourceCpRateData_Core(Dictionary<string, object> dictionary, ref SvResourceCpRateData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "cp", ref target.cp, ref stringBuilder);
		ParseInt(dictionary, "resource", ref target.resource, ref stringBuilder);
	}

	/// <summary>
	/// Reads one int, rate.
	/// </summary>
	static void ParseStruct_SvResourceExchangeData_Core(Dictionary<string, object> dictionary, ref SvResourceExchangeData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "rate", ref target.rate, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper for the message block that UserData reads under "msg".
	/// </summary>
	public static void ParseStruct_SvRespMsg(Dictionary<string, object> dictionary, string stName, ref SvRespMsg target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SvRespMsg();
			ParseStruct_SvRespMsg_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads is_dialog and the message text under "str".
	/// </summary>
	static void ParseStruct_SvRespMsg_Core(Dictionary<string, object> dictionary, ref SvRespMsg target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "is_dialog", ref target.is_dialog, ref stringBuilder);
		ParseString(dictionary, "str", ref target.str, ref stringBuilder);
	}

	/// <summary>
	/// Reads the banner's display window as longs, a float timer, banner_file_name, action_url and
	/// group_id.
	/// </summary>
	static void ParseStruct_SvRotationBanner_Core(Dictionary<string, object> dictionary, ref SvRotationBanner target, ref StringBuilder stringBuilder)
	{
		ParseLong(dictionary, "start_time", ref target.start_time, ref stringBuilder);
		ParseLong(dictionary, "end_time", ref target.end_time, ref stringBuilder);
		ParseFloat(dictionary, "timer", ref target.timer, ref stringBuilder);
		ParseString(dictionary, "banner_file_name", ref target.banner_file_name, ref stringBuilder);
		ParseString(dictionary, "action_url", ref target.action_url, ref stringBuilder);
		ParseInt(dictionary, "group_id", ref target.group_id, ref stringBuilder);
	}

	/// <summary>
	/// Reads a long user_hero_id and hp, skill and skill_wait.
	/// </summary>
	static void ParseStruct_SvSaveHero_Core(Dictionary<string, object> dictionary, ref SvSaveHero target, ref StringBuilder stringBuilder)
	{
		ParseLong(dictionary, "user_hero_id", ref target.user_hero_id, ref stringBuilder);
		ParseInt(dictionary, "hp", ref target.hp, ref stringBuilder);
		ParseInt(dictionary, "skill", ref target.skill, ref stringBuilder);
		ParseInt(dictionary, "skill_wait", ref target.skill_wait, ref stringBuilder);
	}

	/// <summary>
	/// Reads a long user_ship_id and two int arrays, basic_facility_hp and add_facility_hp.
	/// </summary>
	static void ParseStruct_SvSaveShip_Core(Dictionary<string, object> dictionary, ref SvSaveShip target, ref StringBuilder stringBuilder)
	{
		ParseLong(dictionary, "user_ship_id", ref target.user_ship_id, ref stringBuilder);
		ParseIntArray(dictionary, "basic_facility_hp", ref target.basic_facility_hp, ref stringBuilder);
		ParseIntArray(dictionary, "add_facility_hp", ref target.add_facility_hp, ref stringBuilder);
	}

	/// <summary>
	/// Fills a ship: a long key, two float positions, its index, building flag, level and ship_id,
	/// the soldiers and objdata arrays, a long build window, drop and plunder values, placement_id
	/// and is_new. The two nested arrays come mid-way, so the later scalars are read either way.
	/// </summary>
	static void ParseStruct_SvShipAllData_Core(Dictionary<string, object> dictionary, ref SvShipAllData target, ref StringBuilder stringBuilder)
	{
		ParseLong(dictionary, "key", ref target.key, ref stringBuilder);
		ParseFloat(dictionary, "pos_x", ref target.pos_x, ref stringBuilder);
		ParseFloat(dictionary, "pos_y", ref target.pos_y, ref stringBuilder);
		ParseFloat(dictionary, "atk_pos_x", ref target.atk_pos_x, ref stringBuilder);
		ParseFloat(dictionary, "atk_pos_y", ref target.atk_pos_y, ref stringBuilder);
		ParseInt(dictionary, "sortie_index", ref target.sortie_index, ref stringBuilder);
		ParseInt(dictionary, "is_building", ref target.is_building, ref stringBuilder);
		ParseInt(dictionary, "level", ref target.level, ref stringBuilder);
		ParseInt(dictionary, "ship_id", ref target.ship_id, ref stringBuilder);
		// Each soldier in turn builds a hero record and a crew list, so this one call can walk
		// three levels below the ship.
		ParseStructArray_SvSoldierTeamObj(dictionary, "soldiers", ref target.soldiers, ref stringBuilder);
		ParseStructArray_SvShipObjectOne(dictionary, "objdata", ref target.objdata, ref stringBuilder);
		ParseLong(dictionary, "last_build_start_time", ref target.last_build_start_time, ref stringBuilder);
		ParseLong(dictionary, "last_build_end_time", ref target.last_build_end_time, ref stringBuilder);
		ParseInt(dictionary, "is_drop", ref target.is_drop, ref stringBuilder);
		ParseInt(dictionary, "plunder_gold", ref target.plunder_gold, ref stringBuilder);
		ParseInt(dictionary, "plunder_food", ref target.plunder_food, ref stringBuilder);
		ParseInt(dictionary, "placement_id", ref target.placement_id, ref stringBuilder);
		ParseInt(dictionary, "is_new", ref target.is_new, ref stringBuilder);
	}

	/// <summary>
	/// Reads id and then builds level inline: one SvShipCannonLevelData per list entry, with only
	/// level_id filled.
	/// </summary>
	static void ParseStruct_SvShipCannonData_Core(Dictionary<string, object> dictionary, ref SvShipCannonData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		// The presence check mirrors the array readers, but the key is fixed, so a missing list
		// always logs exactly "convert error level".
		if (dictionary.ContainsKey("level"))
		{
			// As elsewhere, a non-list value throws InvalidCastException.
			List<object> list = (List<object>)dictionary["level"];
			// The array length follows the list: an empty list gives zero levels, not null.
			target.level = new SvShipCannonLevelData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				// The slot is created before its field is set, so target.level[i].level_id can be
				// passed by ref into ParseInt. Each entry must be a Dictionary<string, object>.
				target.level[i] = new SvShipCannonLevelData();
				ParseInt((Dictionary<string, object>)list[i], "level_id", ref target.level[i].level_id, ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error level");
		}
	}

	/// <summary>
	/// Reads id, the object level array, obj_name and obj_caption_uid.
	/// </summary>
	static void ParseStruct_SvShipObjectData_Core(Dictionary<string, object> dictionary, ref SvShipObjectData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseStructArray_SvShipObjectLevelData(dictionary, "level", ref target.level, ref stringBuilder);
		ParseString(dictionary, "obj_name", ref target.obj_name, ref stringBuilder);
		ParseInt(dictionary, "obj_caption_uid", ref target.obj_caption_uid, ref stringBuilder);
	}

	/// <summary>
	/// Reads hp, gold, atk and level_id for one object level.
	/// </summary>
	static void ParseStruct_SvShipObjectLevelData_Core(Dictionary<string, object> dictionary, ref SvShipObjectLevelData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "hp", ref target.hp, ref stringBuilder);
		ParseInt(dictionary, "gold", ref target.gold, ref stringBuilder);
		ParseInt(dictionary, "atk", ref target.atk, ref stringBuilder);
		ParseInt(dictionary, "level_id", ref target.level_id, ref stringBuilder);
	}

	/// <summary>
	/// Reads two long ids, index, level, obj_id, hp, atk, the building flag and a long build
	/// window.
	/// </summary>
	static void ParseStruct_SvShipObjectOne_Core(Dictionary<string, object> dictionary, ref SvShipObjectOne target, ref StringBuilder stringBuilder)
	{
		ParseLong(dictionary, "user_ship_id", ref target.user_ship_id, ref stringBuilder);
		ParseLong(dictionary, "user_ship_obj_id", ref target.user_ship_obj_id, ref stringBuilder);
		ParseInt(dictionary, "index", ref target.index, ref stringBuilder);
		ParseInt(dictionary, "level", ref target.level, ref stringBuilder);
		ParseInt(dictionary, "obj_id", ref target.obj_id, ref stringBuilder);
		ParseInt(dictionary, "hp", ref target.hp, ref stringBuilder);
		ParseInt(dictionary, "atk", ref target.atk, ref stringBuilder);
		ParseInt(dictionary, "is_building", ref target.is_building, ref stringBuilder);
		ParseLong(dictionary, "last_build_start_time", ref target.last_build_start_time, ref stringBuilder);
		ParseLong(dictionary, "last_build_end_time", ref target.last_build_end_time, ref stringBuilder);
	}

	/// <summary>
	/// Reads product_id and req_gem, then the item record.
	/// </summary>
	static void ParseStruct_SvShopProduct_Core(Dictionary<string, object> dictionary, ref SvShopProduct target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "product_id", ref target.product_id, ref stringBuilder);
		ParseInt(dictionary, "req_gem", ref target.req_gem, ref stringBuilder);
		ParseStruct_SvItemData(dictionary, "item", ref target.item, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper for a soldier team, used for GameStartPvPBattleResponse's
	/// "friend_hero".
	/// </summary>
	public static void ParseStruct_SvSoldierTeamObj(Dictionary<string, object> dictionary, string stName, ref SvSoldierTeamObj target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SvSoldierTeamObj();
			ParseStruct_SvSoldierTeamObj_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads the hero under "hero" and then the crew_list array. A team missing both logs two
	/// lines, "convert error hero" and then "convert error crew_list".
	/// </summary>
	static void ParseStruct_SvSoldierTeamObj_Core(Dictionary<string, object> dictionary, ref SvSoldierTeamObj target, ref StringBuilder stringBuilder)
	{
		ParseStruct_SvUserHeroData(dictionary, "hero", ref target.hero, ref stringBuilder);
		ParseStructArray_SvUserCrewData(dictionary, "crew_list", ref target.crew_list, ref stringBuilder);
	}

	/// <summary>
	/// Reads ship_id and hero_id as longs and sortie_index as an int.
	/// </summary>
	static void ParseStruct_SvSortieShipData_Core(Dictionary<string, object> dictionary, ref SvSortieShipData target, ref StringBuilder stringBuilder)
	{
		ParseLong(dictionary, "ship_id", ref target.ship_id, ref stringBuilder);
		ParseInt(dictionary, "sortie_index", ref target.sortie_index, ref stringBuilder);
		ParseLong(dictionary, "hero_id", ref target.hero_id, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper for tag progress.
	/// </summary>
	public static void ParseStruct_SvTagProgress(Dictionary<string, object> dictionary, string stName, ref SvTagProgress target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SvTagProgress();
			ParseStruct_SvTagProgress_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads a float progress, phase, is_phase_changed and change_drama_name.
	/// </summary>
	static void ParseStruct_SvTagProgress_Core(Dictionary<string, object> dictionary, ref SvTagProgress target, ref StringBuilder stringBuilder)
	{
		ParseFloat(dictionary, "progress", ref target.progress, ref stringBuilder);
		ParseInt(dictionary, "phase", ref target.phase, ref stringBuilder);
		ParseInt(dictionary, "is_phase_changed", ref target.is_phase_changed, ref stringBuilder);
		ParseString(dictionary, "change_drama_name", ref target.change_drama_name, ref stringBuilder);
	}

	/// <summary>
	/// Reads serif_set_id and commu_type.
	/// </summary>
	static void ParseStruct_SvUnitCommuData_Core(Dictionary<string, object> dictionary, ref SvUnitCommuData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "serif_set_id", ref target.serif_set_id, ref stringBuilder);
		ParseInt(dictionary, "commu_type", ref target.commu_type, ref stringBuilder);
	}

	/// <summary>
	/// Reads id, hero_price and crew_price; the id becomes the key in the selling dictionary.
	/// </summary>
	static void ParseStruct_SvUnitSellingData_Core(Dictionary<string, object> dictionary, ref SvUnitSellingData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseInt(dictionary, "hero_price", ref target.hero_price, ref stringBuilder);
		ParseInt(dictionary, "crew_price", ref target.crew_price, ref stringBuilder);
	}

	/// <summary>
	/// Fills a unit type with int ranges and heights, float speed, attack_time and mast_speed,
	/// name, two string arrays, id and desc. id is read after the first string array and before
	/// desc.
	/// </summary>
	static void ParseStruct_SvUnitTypeData_Core(Dictionary<string, object> dictionary, ref SvUnitTypeData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "def_range", ref target.def_range, ref stringBuilder);
		ParseInt(dictionary, "search_height", ref target.search_height, ref stringBuilder);
		ParseInt(dictionary, "search_low", ref target.search_low, ref stringBuilder);
		ParseInt(dictionary, "attack_range", ref target.attack_range, ref stringBuilder);
		ParseFloat(dictionary, "speed", ref target.speed, ref stringBuilder);
		ParseFloat(dictionary, "attack_time", ref target.attack_time, ref stringBuilder);
		ParseInt(dictionary, "attack_height", ref target.attack_height, ref stringBuilder);
		ParseInt(dictionary, "attack_low", ref target.attack_low, ref stringBuilder);
		ParseInt(dictionary, "search_range", ref target.search_range, ref stringBuilder);
		ParseFloat(dictionary, "mast_speed", ref target.mast_speed, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseStringArray(dictionary, "job_change_names", ref target.job_change_names, ref stringBuilder);
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseString(dictionary, "desc", ref target.desc, ref stringBuilder);
		ParseStringArray(dictionary, "job_change_desc", ref target.job_change_desc, ref stringBuilder);
	}

	/// <summary>
	/// Reads item_id, item_category and param_0, which is read as a string.
	/// </summary>
	static void ParseStruct_SvUnlockData_Core(Dictionary<string, object> dictionary, ref SvUnlockData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "item_id", ref target.item_id, ref stringBuilder);
		ParseInt(dictionary, "item_category", ref target.item_category, ref stringBuilder);
		ParseString(dictionary, "param_0", ref target.param_0, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper for the cp balance, used for the raid key reply's "user_cp" and
	/// UserData's "cp".
	/// </summary>
	public static void ParseStruct_SvUserCP(Dictionary<string, object> dictionary, string stName, ref SvUserCP target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SvUserCP();
			ParseStruct_SvUserCP_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads cp_free, cp_buy and cp_total as three separate ints; cp_total is taken from the reply,
	/// not summed here.
	/// </summary>
	static void ParseStruct_SvUserCP_Core(Dictionary<string, object> dictionary, ref SvUserCP target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "cp_free", ref target.cp_free, ref stringBuilder);
		ParseInt(dictionary, "cp_buy", ref target.cp_buy, ref stringBuilder);
		ParseInt(dictionary, "cp_total", ref target.cp_total, ref stringBuilder);
	}

	/// <summary>
	/// Reads a long uniq_id and expire_time, two offer ids, four strings, confirmed and place_id.
	/// </summary>
	static void ParseStruct_SvUserCpShopOfferItem_Core(Dictionary<string, object> dictionary, ref SvUserCpShopOfferItem target, ref StringBuilder stringBuilder)
	{
		ParseLong(dictionary, "uniq_id", ref target.uniq_id, ref stringBuilder);
		ParseInt(dictionary, "offer_item_id", ref target.offer_item_id, ref stringBuilder);
		ParseInt(dictionary, "offer_id", ref target.offer_id, ref stringBuilder);
		ParseString(dictionary, "product_id", ref target.product_id, ref stringBuilder);
		ParseString(dictionary, "img_name", ref target.img_name, ref stringBuilder);
		ParseString(dictionary, "shop_img_name", ref target.shop_img_name, ref stringBuilder);
		ParseLong(dictionary, "expire_time", ref target.expire_time, ref stringBuilder);
		ParseString(dictionary, "message", ref target.message, ref stringBuilder);
		ParseString(dictionary, "btn_msg", ref target.btn_msg, ref stringBuilder);
		ParseInt(dictionary, "confirmed", ref target.confirmed, ref stringBuilder);
		ParseInt(dictionary, "place_id", ref target.place_id, ref stringBuilder);
	}

	/// <summary>
	/// Reads two long ids, level and crew_id, each stat as a base and a current pair, name, rarity,
	/// three skill ids and visual_id.
	/// </summary>
	static void ParseStruct_SvUserCrewData_Core(Dictionary<string, object> dictionary, ref SvUserCrewData target, ref StringBuilder stringBuilder)
	{
		ParseLong(dictionary, "user_crew_id", ref target.user_crew_id, ref stringBuilder);
		ParseLong(dictionary, "user_hero_id", ref target.user_hero_id, ref stringBuilder);
		ParseInt(dictionary, "level", ref target.level, ref stringBuilder);
		ParseInt(dictionary, "crew_id", ref target.crew_id, ref stringBuilder);
		ParseInt(dictionary, "base_hp", ref target.base_hp, ref stringBuilder);
		ParseInt(dictionary, "hp", ref target.hp, ref stringBuilder);
		ParseInt(dictionary, "base_atk", ref target.base_atk, ref stringBuilder);
		ParseInt(dictionary, "atk", ref target.atk, ref stringBuilder);
		ParseInt(dictionary, "base_cannon_skill", ref target.base_cannon_skill, ref stringBuilder);
		ParseInt(dictionary, "cannon_skill", ref target.cannon_skill, ref stringBuilder);
		ParseInt(dictionary, "base_cannon_interval", ref target.base_cannon_interval, ref stringBuilder);
		ParseInt(dictionary, "cannon_interval", ref target.cannon_interval, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseInt(dictionary, "rarity", ref target.rarity, ref stringBuilder);
		ParseInt(dictionary, "skill1_id", ref target.skill1_id, ref stringBuilder);
		ParseInt(dictionary, "skill2_id", ref target.skill2_id, ref stringBuilder);
		ParseInt(dictionary, "skill3_id", ref target.skill3_id, ref stringBuilder);
		ParseInt(dictionary, "visual_id", ref target.visual_id, ref stringBuilder);
	}

	/// <summary>
	/// Reads id, rank and point.
	/// </summary>
	static void ParseStruct_SvUserCurrentRanking_Core(Dictionary<string, object> dictionary, ref SvUserCurrentRanking target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
		ParseInt(dictionary, "point", ref target.point, ref stringBuilder);
	}

	/// <summary>
	/// Reads ten ints for a dockyard item, from index to resource_type.
	/// </summary>
	static void ParseStruct_SvUserDockyardItemData_Core(Dictionary<string, object> dictionary, ref SvUserDockyardItemData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "index", ref target.index, ref stringBuilder);
		ParseInt(dictionary, "lineup_id", ref target.lineup_id, ref stringBuilder);
		ParseInt(dictionary, "param_id", ref target.param_id, ref stringBuilder);
		ParseInt(dictionary, "item_type", ref target.item_type, ref stringBuilder);
		ParseInt(dictionary, "dockyard_category_type", ref target.dockyard_category_type, ref stringBuilder);
		ParseInt(dictionary, "num", ref target.num, ref stringBuilder);
		ParseInt(dictionary, "level", ref target.level, ref stringBuilder);
		ParseInt(dictionary, "price", ref target.price, ref stringBuilder);
		ParseInt(dictionary, "group_id", ref target.group_id, ref stringBuilder);
		ParseInt(dictionary, "resource_type", ref target.resource_type, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper for a hero, used for a soldier team's "hero".
	/// </summary>
	public static void ParseStruct_SvUserHeroData(Dictionary<string, object> dictionary, string stName, ref SvUserHeroData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SvUserHeroData();
			ParseStruct_SvUserHeroData_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads three long ids, then the hero's level, stats, flags and achievement ints, and finally
	/// the rental record. rental is read last, so every scalar is set before its wrapper can log.
	/// </summary>
	static void ParseStruct_SvUserHeroData_Core(Dictionary<string, object> dictionary, ref SvUserHeroData target, ref StringBuilder stringBuilder)
	{
		ParseLong(dictionary, "user_hero_id", ref target.user_hero_id, ref stringBuilder);
		ParseLong(dictionary, "user_ship_id", ref target.user_ship_id, ref stringBuilder);
		ParseLong(dictionary, "defense_user_ship_id", ref target.defense_user_ship_id, ref stringBuilder);
		ParseInt(dictionary, "rarity", ref target.rarity, ref stringBuilder);
		ParseInt(dictionary, "evolve_count", ref target.evolve_count, ref stringBuilder);
		ParseInt(dictionary, "level", ref target.level, ref stringBuilder);
		ParseInt(dictionary, "job_level", ref target.job_level, ref stringBuilder);
		ParseInt(dictionary, "exp", ref target.exp, ref stringBuilder);
		ParseInt(dictionary, "slot_num", ref target.slot_num, ref stringBuilder);
		ParseInt(dictionary, "hero_id", ref target.hero_id, ref stringBuilder);
		ParseInt(dictionary, "personal_id", ref target.personal_id, ref stringBuilder);
		ParseInt(dictionary, "hp", ref target.hp, ref stringBuilder);
		ParseInt(dictionary, "atk", ref target.atk, ref stringBuilder);
		ParseInt(dictionary, "cannon_skill", ref target.cannon_skill, ref stringBuilder);
		ParseInt(dictionary, "cannon_interval", ref target.cannon_interval, ref stringBuilder);
		ParseInt(dictionary, "is_drop", ref target.is_drop, ref stringBuilder);
		ParseInt(dictionary, "ai_type", ref target.ai_type, ref stringBuilder);
		ParseInt(dictionary, "crew_level_achieve", ref target.crew_level_achieve, ref stringBuilder);
		ParseInt(dictionary, "hero_level_achieve", ref target.hero_level_achieve, ref stringBuilder);
		ParseInt(dictionary, "hero_hp_achieve", ref target.hero_hp_achieve, ref stringBuilder);
		ParseInt(dictionary, "hero_atk_achieve", ref target.hero_atk_achieve, ref stringBuilder);
		ParseInt(dictionary, "is_locked", ref target.is_locked, ref stringBuilder);
		ParseInt(dictionary, "is_leader", ref target.is_leader, ref stringBuilder);
		ParseInt(dictionary, "awakening_type", ref target.awakening_type, ref stringBuilder);
		ParseStruct_SvUserRentalData(dictionary, "rental", ref target.rental, ref stringBuilder);
	}

	/// <summary>
	/// Reads req_exp and level_id.
	/// </summary>
	static void ParseStruct_SvUserLevelData_Core(Dictionary<string, object> dictionary, ref SvUserLevelData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "req_exp", ref target.req_exp, ref stringBuilder);
		ParseInt(dictionary, "level_id", ref target.level_id, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper for the player stats that UserData reads under "param".
	/// </summary>
	public static void ParseStruct_SvUserParam(Dictionary<string, object> dictionary, string stName, ref SvUserParam target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SvUserParam();
			ParseStruct_SvUserParam_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads name and thirty numeric fields. The four _max_time fields are longs and the rest are
	/// ints; the stamina, PvP and GA costs each come as a current, max, max_time and recovery_sec
	/// group.
	/// </summary>
	static void ParseStruct_SvUserParam_Core(Dictionary<string, object> dictionary, ref SvUserParam target, ref StringBuilder stringBuilder)
	{
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseInt(dictionary, "gold", ref target.gold, ref stringBuilder);
		ParseInt(dictionary, "level", ref target.level, ref stringBuilder);
		ParseInt(dictionary, "exp", ref target.exp, ref stringBuilder);
		ParseInt(dictionary, "food", ref target.food, ref stringBuilder);
		ParseInt(dictionary, "deco_point", ref target.deco_point, ref stringBuilder);
		ParseInt(dictionary, "free_gacha_point", ref target.free_gacha_point, ref stringBuilder);
		ParseInt(dictionary, "peridot_point", ref target.peridot_point, ref stringBuilder);
		ParseInt(dictionary, "travel_point", ref target.travel_point, ref stringBuilder);
		ParseInt(dictionary, "stamina", ref target.stamina, ref stringBuilder);
		ParseInt(dictionary, "stamina_max", ref target.stamina_max, ref stringBuilder);
		ParseLong(dictionary, "stamina_max_time", ref target.stamina_max_time, ref stringBuilder);
		ParseInt(dictionary, "stamina_recovery_sec", ref target.stamina_recovery_sec, ref stringBuilder);
		ParseInt(dictionary, "pvp_cost", ref target.pvp_cost, ref stringBuilder);
		ParseInt(dictionary, "pvp_cost_max", ref target.pvp_cost_max, ref stringBuilder);
		ParseLong(dictionary, "pvp_cost_max_time", ref target.pvp_cost_max_time, ref stringBuilder);
		ParseInt(dictionary, "pvp_cost_recovery_sec", ref target.pvp_cost_recovery_sec, ref stringBuilder);
		ParseInt(dictionary, "ga_cost", ref target.ga_cost, ref stringBuilder);
		ParseInt(dictionary, "ga_cost_max", ref target.ga_cost_max, ref stringBuilder);
		ParseLong(dictionary, "ga_cost_max_time", ref target.ga_cost_max_time, ref stringBuilder);
		ParseInt(dictionary, "ga_cost_recovery_sec", ref target.ga_cost_recovery_sec, ref stringBuilder);
		ParseInt(dictionary, "food_max", ref target.food_max, ref stringBuilder);
		ParseInt(dictionary, "gold_max", ref target.gold_max, ref stringBuilder);
		ParseInt(dictionary, "hero_max", ref target.hero_max, ref stringBuilder);
		ParseInt(dictionary, "crew_max", ref target.crew_max, ref stringBuilder);
		ParseInt(dictionary, "vip_point", ref target.vip_point, ref stringBuilder);
		ParseInt(dictionary, "vip_point_total", ref target.vip_point_total, ref stringBuilder);
		ParseInt(dictionary, "vip_level", ref target.vip_level, ref stringBuilder);
		ParseInt(dictionary, "guild_chain_stamina", ref target.guild_chain_stamina, ref stringBuilder);
		ParseInt(dictionary, "dockyard_point", ref target.dockyard_point, ref stringBuilder);
	}

	/// <summary>
	/// Reads the lineup, item, price and shop ints, a long tm_restock and level.
	/// </summary>
	static void ParseStruct_SvUserPremiumItemData_Core(Dictionary<string, object> dictionary, ref SvUserPremiumItemData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "lineup_id", ref target.lineup_id, ref stringBuilder);
		ParseInt(dictionary, "item_type", ref target.item_type, ref stringBuilder);
		ParseInt(dictionary, "item_id", ref target.item_id, ref stringBuilder);
		ParseInt(dictionary, "item_num", ref target.item_num, ref stringBuilder);
		ParseInt(dictionary, "point_type", ref target.point_type, ref stringBuilder);
		ParseInt(dictionary, "price", ref target.price, ref stringBuilder);
		ParseInt(dictionary, "shop_type", ref target.shop_type, ref stringBuilder);
		ParseLong(dictionary, "tm_restock", ref target.tm_restock, ref stringBuilder);
		ParseInt(dictionary, "level", ref target.level, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper for a hero's rental record, under the key "rental".
	/// </summary>
	public static void ParseStruct_SvUserRentalData(Dictionary<string, object> dictionary, string stName, ref SvUserRentalData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SvUserRentalData();
			ParseStruct_SvUserRentalData_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads rental_state, six per-mode attack ints, use_cnt and a long end_time.
	/// </summary>
	static void ParseStruct_SvUserRentalData_Core(Dictionary<string, object> dictionary, ref SvUserRentalData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "rental_state", ref target.rental_state, ref stringBuilder);
		ParseInt(dictionary, "pvp_atk", ref target.pvp_atk, ref stringBuilder);
		ParseInt(dictionary, "ga_atk", ref target.ga_atk, ref stringBuilder);
		ParseInt(dictionary, "expedition_atk", ref target.expedition_atk, ref stringBuilder);
		ParseInt(dictionary, "guild_chain_atk", ref target.guild_chain_atk, ref stringBuilder);
		ParseInt(dictionary, "gvg_atk", ref target.gvg_atk, ref stringBuilder);
		ParseInt(dictionary, "quest_atk", ref target.quest_atk, ref stringBuilder);
		ParseInt(dictionary, "use_cnt", ref target.use_cnt, ref stringBuilder);
		ParseLong(dictionary, "end_time", ref target.end_time, ref stringBuilder);
	}

	/// <summary>
	/// Reads title, context and four hero ints.
	/// </summary>
	static void ParseStruct_SvUserRentalInfo_Core(Dictionary<string, object> dictionary, ref SvUserRentalInfo target, ref StringBuilder stringBuilder)
	{
		ParseString(dictionary, "title", ref target.title, ref stringBuilder);
		ParseString(dictionary, "context", ref target.context, ref stringBuilder);
		ParseInt(dictionary, "hero_id", ref target.hero_id, ref stringBuilder);
		ParseInt(dictionary, "rarity", ref target.rarity, ref stringBuilder);
		ParseInt(dictionary, "job_level", ref target.job_level, ref stringBuilder);
		ParseInt(dictionary, "awakening_type", ref target.awakening_type, ref stringBuilder);
	}

	/// <summary>
	/// Reads cond_tgt, ship_index and tgt_index.
	/// </summary>
	static void ParseStruct_SvVictoryCondition_Core(Dictionary<string, object> dictionary, ref SvVictoryCondition target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "cond_tgt", ref target.cond_tgt, ref stringBuilder);
		ParseInt(dictionary, "ship_index", ref target.ship_index, ref stringBuilder);
		ParseInt(dictionary, "tgt_index", ref target.tgt_index, ref stringBuilder);
	}

	/// <summary>
	/// Single-record wrapper for the whole user record. A missing key logs one line and leaves
	/// target untouched.
	/// </summary>
	public static void ParseStruct_UserData(Dictionary<string, object> dictionary, string stName, ref UserData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new UserData();
			ParseStruct_UserData_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Fills the user record from about thirty keys in a fixed order: ships, quests, soldiers, ship
	/// objects, stats, areas, products, unlocks, landmarks, items and friends, then cp, expedition,
	/// campaigns, decks, offers, ranking, login flags, msg, rental info, GvG decks, the two league
	/// records and gvg_pub. Each key is read independently, so one missing key adds one log line
	/// and the rest still fill. Because the ship array descends into soldiers and objects, this
	/// single call can produce many nested error lines.
	/// </summary>
	static void ParseStruct_UserData_Core(Dictionary<string, object> dictionary, ref UserData target, ref StringBuilder stringBuilder)
	{
		// The ships are read first, and soldiers and shipObjs are read again at the top level
		// below, separate from the copies nested inside each ship.
		ParseStructArray_SvShipAllData(dictionary, "ships", ref target.ships, ref stringBuilder);
		ParseStructArray_SvQuestAllData(dictionary, "quests", ref target.quests, ref stringBuilder);
		ParseStructArray_SvSoldierTeamObj(dictionary, "soldiers", ref target.soldiers, ref stringBuilder);
		ParseStructArray_SvShipObjectOne(dictionary, "shipObjs", ref target.shipObjs, ref stringBuilder);
		ParseStruct_SvUserParam(dictionary, "param", ref target.param, ref stringBuilder);
		// areas is a plain int array, read through ParseIntArray rather than a struct reader.
		ParseIntArray(dictionary, "areas", ref target.areas, ref stringBuilder);
		ParseStructArray_SvProductAllData(dictionary, "products", ref target.products, ref stringBuilder);
		ParseStructArray_SvUnlockData(dictionary, "unlocks", ref target.unlocks, ref stringBuilder);
		ParseStructArray_SvLandmarkAllData(dictionary, "landmarks", ref target.landmarks, ref stringBuilder);
		ParseStructArray_SvItemData(dictionary, "items", ref target.items, ref stringBuilder);
		ParseStructArray_SvFriendProfileData(dictionary, "friends", ref target.friends, ref stringBuilder);
		ParseStruct_SvFriendSummaryData(dictionary, "friend", ref target.friend, ref stringBuilder);
		ParseInt(dictionary, "new_badge_flags", ref target.new_badge_flags, ref stringBuilder);
		ParseStruct_SvUserCP(dictionary, "cp", ref target.cp, ref stringBuilder);
		ParseStruct_SvExpedition(dictionary, "expedition", ref target.expedition, ref stringBuilder);
		ParseStructArray_SvCampaignData(dictionary, "campaign", ref target.campaign, ref stringBuilder);
		ParseStructArray_SvDeckData(dictionary, "decks", ref target.decks, ref stringBuilder);
		ParseStructArray_SvUserCpShopOfferItem(dictionary, "offers", ref target.offers, ref stringBuilder);
		ParseStructArray_SvUserCurrentRanking(dictionary, "ranking", ref target.ranking, ref stringBuilder);
		ParseInt(dictionary, "login_bonus", ref target.login_bonus, ref stringBuilder);
		ParseInt(dictionary, "special_login_bonus", ref target.special_login_bonus, ref stringBuilder);
		ParseInt(dictionary, "has_login_drama", ref target.has_login_drama, ref stringBuilder);
		ParseStruct_SvRespMsg(dictionary, "msg", ref target.msg, ref stringBuilder);
		ParseStructArray_SvUserRentalInfo(dictionary, "rentalInfo", ref target.rentalInfo, ref stringBuilder);
		ParseStructArray_SvGvGDefenseDeckListData(dictionary, "gvg_decks", ref target.gvg_decks, ref stringBuilder);
		// "pvp" and "ga" use the same league reader under different keys, as in the guild member
		// and ranking player records.
		ParseStruct_SvUserLeagueData(dictionary, "pvp", ref target.pvp, ref stringBuilder);
		ParseStruct_SvUserLeagueData(dictionary, "ga", ref target.ga, ref stringBuilder);
		ParseStruct_SvGvGPublicityData(dictionary, "gvg_pub", ref target.gvg_pub, ref stringBuilder);
	}

}
