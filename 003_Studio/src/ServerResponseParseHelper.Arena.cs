/*
 * Turns decoded server replies, held as string-keyed dictionaries, into the achievement, PvP log
 * and chat response objects. Each ParseClass_ reader is an iterator: it first fills the common
 * fields through ParseClass_ServerWebResponse, then one field group per step, handing back null
 * between steps, so nothing is read until the enumerator is advanced and a caller can spread the
 * work. A local StringBuilder gathers a convert error line for each missing key. The two PvP log
 * array readers build every entry field by field with the shared readers.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// The readers of the achievement, PvP log, guild chat and chat server replies, in the shape of the
/// other pieces.
/// </summary>
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_GameGetUserAchievementResponse(Dictionary<string, object> dictionary, GameGetUserAchievementResponse target)
	{
		// The builder lives only for this reply and is passed by ref to every reader that logs a
		// missing key.
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		// Each yield return null ends one step: the base fields are set after the first MoveNext,
		// the achievements after the second.
		yield return null;

		ParseStructArray_SvAchievement(dictionary, "achievements", ref target.achievements, ref sb);
		yield return null;

		yield break;
	}

	public static IEnumerator ParseClass_GameGetPvPLogResponse(Dictionary<string, object> dictionary, GameGetPvPLogResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;

		// Attack logs are read before defence logs; a reply missing either key logs it and leaves
		// that array as it was.
		ParseStructArray_SvPvPBattleAttackLog(dictionary, "logs_attack", ref target.logs_attack, ref sb);
		yield return null;

		ParseStructArray_SvPvPBattleDefenceLog(dictionary, "logs_defence", ref target.logs_defence, ref sb);
		yield return null;

		yield break;
	}

	public static IEnumerator ParseClass_GameOpenPvPLogResponse(Dictionary<string, object> dictionary, GameOpenPvPLogResponse target)
	{
		StringBuilder sb = new StringBuilder();

		// This reply reads only the common fields.
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;

		yield break;
	}

	public static IEnumerator ParseClass_GameGuildGainPointByChatResponse(Dictionary<string, object> dictionary, GameGuildGainPointByChatResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;

		yield break;
	}

	public static IEnumerator ParseClass_ChatGroupRoomCreateResponse(Dictionary<string, object> dictionary, ChatGroupRoomCreateResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;

		// Create and join fill the same group_room field with the same struct reader.
		ParseStruct_SSvChatGroupRoom(dictionary, "group_room", ref target.group_room, ref sb);
		yield return null;

		yield break;
	}

	public static IEnumerator ParseClass_ChatGroupRoomJoinResponse(Dictionary<string, object> dictionary, ChatGroupRoomJoinResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;

		ParseStruct_SSvChatGroupRoom(dictionary, "group_room", ref target.group_room, ref sb);
		yield return null;

		yield break;
	}

	public static IEnumerator ParseClass_ChatSayResponse(Dictionary<string, object> dictionary, ChatSayResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;


		yield break;
	}

	public static IEnumerator ParseClass_ChatGetMessageResponse(Dictionary<string, object> dictionary, ChatGetMessageResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;

		ParseStructArray_SSvChatMessage(dictionary, "messages", ref target.messages, ref sb);
		yield return null;

		yield break;
	}

	public static void ParseStructArray_SvPvPBattleAttackLog(Dictionary<string, object> dictionary, string stName, ref SvPvPBattleAttackLog[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			// The value must be a List<object> whose entries are Dictionary<string, object>;
			// another shape throws at the cast, and a null value throws at list.Count.
			List<object> list = (List<object>)dictionary[stName];
			// A present key always replaces target with a new array of the list's length, so two
			// entries give a length-2 array and an empty list gives an empty one.
			target = new SvPvPBattleAttackLog[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				Dictionary<string, object> dic = (Dictionary<string, object>)list[i];
				SvPvPBattleAttackLog log = new SvPvPBattleAttackLog();
				// A field missing from one entry logs its name and keeps the default of the new
				// log object; the remaining fields are still read.
				ParseLong(dic, "attack_log_id", ref log.attack_log_id, ref stringBuilder);
				ParseString(dic, "name", ref log.name, ref stringBuilder);
				ParseInt(dic, "user_id", ref log.user_id, ref stringBuilder);
				ParseInt(dic, "level", ref log.level, ref stringBuilder);
				ParseInt(dic, "rank_point", ref log.rank_point, ref stringBuilder);
				ParseInt(dic, "is_succeed", ref log.is_succeed, ref stringBuilder);
				ParseInt(dic, "gold", ref log.gold, ref stringBuilder);
				ParseInt(dic, "food", ref log.food, ref stringBuilder);
				ParseInt(dic, "star", ref log.star, ref stringBuilder);
				ParseInt(dic, "rank_point_changed", ref log.rank_point_changed, ref stringBuilder);
				ParseInt(dic, "is_new", ref log.is_new, ref stringBuilder);
				ParseLong(dic, "battle_date", ref log.battle_date, ref stringBuilder);
				ParseInt(dic, "can_replay", ref log.can_replay, ref stringBuilder);
				ParseString(dic, "replay_cmd", ref log.replay_cmd, ref stringBuilder);
				// atk_party and def_party are both read, whichever side the log is from.
				ParseStructArray_SvShipAllData(dic, "atk_party", ref log.atk_party, ref stringBuilder);
				ParseStructArray_SvShipAllData(dic, "def_party", ref log.def_party, ref stringBuilder);
				target[i] = log;
			}
		}
		else
		{
			// A missing array key logs once and leaves target untouched.
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	public static void ParseStructArray_SvPvPBattleDefenceLog(Dictionary<string, object> dictionary, string stName, ref SvPvPBattleDefenceLog[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvPvPBattleDefenceLog[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				Dictionary<string, object> dic = (Dictionary<string, object>)list[i];
				SvPvPBattleDefenceLog log = new SvPvPBattleDefenceLog();
				// The defence entry differs from the attack entry only in its id key and the
				// trailing revenge_type, which the log cell reads to enable revenge.
				ParseLong(dic, "defence_log_id", ref log.defence_log_id, ref stringBuilder);
				ParseString(dic, "name", ref log.name, ref stringBuilder);
				ParseInt(dic, "user_id", ref log.user_id, ref stringBuilder);
				ParseInt(dic, "level", ref log.level, ref stringBuilder);
				ParseInt(dic, "rank_point", ref log.rank_point, ref stringBuilder);
				ParseInt(dic, "is_succeed", ref log.is_succeed, ref stringBuilder);
				ParseInt(dic, "gold", ref log.gold, ref stringBuilder);
				ParseInt(dic, "food", ref log.food, ref stringBuilder);
				ParseInt(dic, "star", ref log.star, ref stringBuilder);
				ParseInt(dic, "rank_point_changed", ref log.rank_point_changed, ref stringBuilder);
				ParseInt(dic, "is_new", ref log.is_new, ref stringBuilder);
				ParseLong(dic, "battle_date", ref log.battle_date, ref stringBuilder);
				ParseInt(dic, "can_replay", ref log.can_replay, ref stringBuilder);
				ParseString(dic, "replay_cmd", ref log.replay_cmd, ref stringBuilder);
				ParseStructArray_SvShipAllData(dic, "atk_party", ref log.atk_party, ref stringBuilder);
				ParseStructArray_SvShipAllData(dic, "def_party", ref log.def_party, ref stringBuilder);
				ParseInt(dic, "revenge_type", ref log.revenge_type, ref stringBuilder);
				target[i] = log;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
}
