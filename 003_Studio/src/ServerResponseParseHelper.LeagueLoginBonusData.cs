/*
 * Turns a decoded server response, held as nested Dictionary<string, object> and List<object>
 * values, into typed league, replay-log, login-bonus and lucky-wheel records. For each record
 * type, a private Core method copies the fields one key at a time through the shared ParseInt,
 * ParseString, ParseLong and struct helpers. Public wrappers look up a value by key and pass each
 * sub-dictionary to Core, producing a single object, a flat array or an array of arrays. Nested
 * records recurse through the same wrappers, so a term parses its league data and a result parses
 * its before and after league data. A missing key does not stop any wrapper here: it appends a
 * line to one StringBuilder shared by the whole call tree and returns, so the caller reads every
 * such message at the end.
 */
using System;
using System.Collections.Generic;
using System.Text;

public partial class ServerResponseParseHelper
{
	//------------------------------
	// SvUserLeagueData
	//------------------------------
	static void ParseStruct_SvUserLeagueData_Core(Dictionary<string,System.Object> dictionary, ref SvUserLeagueData target, ref StringBuilder stringBuilder)
	{
		// These calls do not depend on one another, so reordering them changes only the order in
		// which any messages they append appear in stringBuilder.
		ParseInt(dictionary, "term_id", ref target.term_id, ref stringBuilder);
		ParseInt(dictionary, "league_id", ref target.league_id, ref stringBuilder);
		ParseString(dictionary, "block_name", ref target.block_name, ref stringBuilder);
		ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
		ParseInt(dictionary, "point", ref target.point, ref stringBuilder);
		ParseInt(dictionary, "rankup_point", ref target.rankup_point, ref stringBuilder);
		ParseInt(dictionary, "check_result", ref target.check_result, ref stringBuilder);
		ParseInt(dictionary, "open_state", ref target.open_state, ref stringBuilder);
		ParseInt(dictionary, "capacity", ref target.capacity, ref stringBuilder);
		ParseInt(dictionary, "rank_status", ref target.rank_status, ref stringBuilder);
	}
	/// <summary>
	/// Looks up stName in the parent dictionary. When the key is present, the value must be a
	/// Dictionary&lt;string, object&gt;, since any other type throws InvalidCastException at the
	/// cast. The target is then replaced by a new instance before Core fills it, so nothing from
	/// the target the caller passed in survives. When the key is absent, target is left exactly as
	/// passed and only the message is appended; a missing "league" key, for example, adds the line
	/// "convert error league".
	/// </summary>
	public static void ParseStruct_SvUserLeagueData(Dictionary<string,object> dictionary, string stName, ref SvUserLeagueData target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName) == true)
		{
			target = new SvUserLeagueData();
			Dictionary<string,System.Object> dic = (Dictionary<string,System.Object>)dictionary[stName];
			ParseStruct_SvUserLeagueData_Core(dic, ref target, ref stringBuilder);
		}
		else
		{
			// Reaching this branch is not fatal: control returns normally with target untouched,
			// so a caller that passed null gets null back.
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// The value under stName must be a List&lt;object&gt; whose elements are each a
	/// Dictionary&lt;string, object&gt;. The array is sized from list.Count up front and filled in
	/// list order through index i. An empty list gives a zero-length array rather than null, so
	/// "present but empty" differs from a missing key, where target keeps its incoming value.
	/// </summary>
	public static void ParseStructArray_SvUserLeagueData(Dictionary<string,object> dictionary, string stName, ref SvUserLeagueData[] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName) == true)
		{
			// The hard cast throws InvalidCastException if the decoded value is not a
			// List<object>, and a null value under the key throws NullReferenceException at
			// list.Count below.
			List<System.Object> list = (List<System.Object>)dictionary[stName];
			target = new SvUserLeagueData[list.Count];
			int i = 0;
			foreach(System.Object obj in list)
			{
				// Each slot is constructed before Core runs, because Core only writes fields
				// through ref target[i] and never creates the element itself.
				target[i] = new SvUserLeagueData();
				Dictionary<string,System.Object> dic = (Dictionary<string,System.Object>)obj;;
				ParseStruct_SvUserLeagueData_Core(dic, ref target[i], ref stringBuilder);
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Builds a jagged array from a list of lists. The outer length comes from listArray.Count and
	/// each row is sized from its own inner list, so rows may differ in length; for example, [[a,
	/// b], [], [c]] yields rows of length 2, 0 and 1.
	/// </summary>
	public static void ParseStructArrayArray_SvUserLeagueData(Dictionary<string,object> dictionary, string stName, ref SvUserLeagueData[][] target, ref StringBuilder stringBuilder)
	{

		if(dictionary.ContainsKey(stName) == true)
		{
			List<System.Object> listArray = (List<System.Object>)dictionary[stName];
			target = new SvUserLeagueData[listArray.Count][];	
			int i = 0;
			// The foreach casts each outer element to List<object>, so an element of any other
			// type throws InvalidCastException after target has been assigned, leaving later rows
			// null.
			foreach(List<System.Object> list in listArray)
			{
				target[i] = new SvUserLeagueData[list.Count];
				int j = 0;
				foreach(System.Object obj in list)
				{
					target[i][j] = new SvUserLeagueData();
					Dictionary<string,System.Object> dic = (Dictionary<string,System.Object>)obj;;
					// j restarts at zero for every row, while the single stringBuilder collects
					// messages from all rows and elements in one sequence.
					ParseStruct_SvUserLeagueData_Core(dic, ref target[i][j], ref stringBuilder);
					j++;
				}
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	//------------------------------
	// SvLeagueTerm
	//------------------------------
	static void ParseStruct_SvLeagueTerm_Core(Dictionary<string,System.Object> dictionary, ref SvLeagueTerm target, ref StringBuilder stringBuilder)
	{
		// A term carries its own league data under "league_data", parsed by the same
		// SvUserLeagueData wrapper. If that key is missing, "convert error league_data" joins the
		// log and target.league_data keeps whatever the new SvLeagueTerm gave it.
		ParseInt(dictionary, "term_id", ref target.term_id, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseIntArray(dictionary, "leagues", ref target.leagues, ref stringBuilder);
		ParseLong(dictionary, "reward_grant_time", ref target.reward_grant_time, ref stringBuilder);
		ParseStruct_SvUserLeagueData(dictionary, "league_data", ref target.league_data, ref stringBuilder);
	}
	/// <summary>
	/// Uses the same lookup, cast and replace rule as the SvUserLeagueData wrapper. A missing term
	/// key yields one message naming stName, whereas a missing "league_data" inside a present term
	/// yields a message naming that inner key instead.
	/// </summary>
	public static void ParseStruct_SvLeagueTerm(Dictionary<string,object> dictionary, string stName, ref SvLeagueTerm target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName) == true)
		{
			target = new SvLeagueTerm();
			Dictionary<string,System.Object> dic = (Dictionary<string,System.Object>)dictionary[stName];
			ParseStruct_SvLeagueTerm_Core(dic, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Every element runs the full term parse, including its nested league data, so a list of 3
	/// terms makes 3 SvUserLeagueData wrapper calls, each able to add its own message.
	/// </summary>
	public static void ParseStructArray_SvLeagueTerm(Dictionary<string,object> dictionary, string stName, ref SvLeagueTerm[] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName) == true)
		{
			List<System.Object> list = (List<System.Object>)dictionary[stName];
			target = new SvLeagueTerm[list.Count];
			int i = 0;
			foreach(System.Object obj in list)
			{
				// The new term is stored first so that Core, and through it the nested league-data
				// wrapper, can write into the array slot in place.
				target[i] = new SvLeagueTerm();
				Dictionary<string,System.Object> dic = (Dictionary<string,System.Object>)obj;;
				ParseStruct_SvLeagueTerm_Core(dic, ref target[i], ref stringBuilder);
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Each inner list becomes one row of terms; an empty outer list gives a zero-length outer
	/// array with no rows.
	/// </summary>
	public static void ParseStructArrayArray_SvLeagueTerm(Dictionary<string,object> dictionary, string stName, ref SvLeagueTerm[][] target, ref StringBuilder stringBuilder)
	{

		if(dictionary.ContainsKey(stName) == true)
		{
			List<System.Object> listArray = (List<System.Object>)dictionary[stName];
			target = new SvLeagueTerm[listArray.Count][];	
			int i = 0;
			foreach(List<System.Object> list in listArray)
			{
				target[i] = new SvLeagueTerm[list.Count];
				int j = 0;
				foreach(System.Object obj in list)
				{
					target[i][j] = new SvLeagueTerm();
					Dictionary<string,System.Object> dic = (Dictionary<string,System.Object>)obj;;
					ParseStruct_SvLeagueTerm_Core(dic, ref target[i][j], ref stringBuilder);
					j++;
				}
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	//------------------------------
	// SvLeagueReplayLog
	//------------------------------
	static void ParseStruct_SvLeagueReplayLog_Core(Dictionary<string,System.Object> dictionary, ref SvLeagueReplayLog target, ref StringBuilder stringBuilder)
	{
		// The replay log is the deepest record in this file. Two player records come from
		// "atk_player" and "def_player" through one SvLeagueReplayLogPlayer wrapper, and "pvp_log"
		// and "ga_log" go to their own helpers, the first as a single record and the second as an
		// array.
		ParseLong(dictionary, "log_id", ref target.log_id, ref stringBuilder);
		ParseInt(dictionary, "can_replay", ref target.can_replay, ref stringBuilder);
		ParseLong(dictionary, "battle_date", ref target.battle_date, ref stringBuilder);
		// Attacker and defender share one Core method, so a field added to
		// SvLeagueReplayLogPlayer_Core is read for both sides.
		ParseStruct_SvLeagueReplayLogPlayer(dictionary, "atk_player", ref target.atk_player, ref stringBuilder);
		ParseStruct_SvLeagueReplayLogPlayer(dictionary, "def_player", ref target.def_player, ref stringBuilder);
		ParseStruct_SvPvPReplayLogData(dictionary, "pvp_log", ref target.pvp_log, ref stringBuilder);
		ParseStructArray_SvGARoundLogData(dictionary, "ga_log", ref target.ga_log, ref stringBuilder);
	}
	/// <summary>
	/// A log present under stName is rebuilt from scratch, including both players, before any of
	/// its keys are read.
	/// </summary>
	public static void ParseStruct_SvLeagueReplayLog(Dictionary<string,object> dictionary, string stName, ref SvLeagueReplayLog target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName) == true)
		{
			target = new SvLeagueReplayLog();
			Dictionary<string,System.Object> dic = (Dictionary<string,System.Object>)dictionary[stName];
			ParseStruct_SvLeagueReplayLog_Core(dic, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Each log makes exactly two player wrapper calls plus one pvp and one ga call, so a list of 5
	/// logs makes 20 nested calls, all writing to the same stringBuilder.
	/// </summary>
	public static void ParseStructArray_SvLeagueReplayLog(Dictionary<string,object> dictionary, string stName, ref SvLeagueReplayLog[] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName) == true)
		{
			List<System.Object> list = (List<System.Object>)dictionary[stName];
			target = new SvLeagueReplayLog[list.Count];
			int i = 0;
			foreach(System.Object obj in list)
			{
				target[i] = new SvLeagueReplayLog();
				Dictionary<string,System.Object> dic = (Dictionary<string,System.Object>)obj;;
				ParseStruct_SvLeagueReplayLog_Core(dic, ref target[i], ref stringBuilder);
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Follows the same row-by-row layout as the other jagged parsers; every element, in every row,
	/// runs the complete nested replay-log parse.
	/// </summary>
	public static void ParseStructArrayArray_SvLeagueReplayLog(Dictionary<string,object> dictionary, string stName, ref SvLeagueReplayLog[][] target, ref StringBuilder stringBuilder)
	{

		if(dictionary.ContainsKey(stName) == true)
		{
			List<System.Object> listArray = (List<System.Object>)dictionary[stName];
			target = new SvLeagueReplayLog[listArray.Count][];	
			int i = 0;
			foreach(List<System.Object> list in listArray)
			{
				target[i] = new SvLeagueReplayLog[list.Count];
				int j = 0;
				foreach(System.Object obj in list)
				{
					target[i][j] = new SvLeagueReplayLog();
					Dictionary<string,System.Object> dic = (Dictionary<string,System.Object>)obj;;
					ParseStruct_SvLeagueReplayLog_Core(dic, ref target[i][j], ref stringBuilder);
					j++;
				}
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	//------------------------------
	// SvLeagueReplayLogPlayer
	//------------------------------
	static void ParseStruct_SvLeagueReplayLogPlayer_Core(Dictionary<string,System.Object> dictionary, ref SvLeagueReplayLogPlayer target, ref StringBuilder stringBuilder)
	{
		// This record holds only scalar fields, so its parse never recurses; is_win is read as a
		// plain int, not a bool.
		ParseInt(dictionary, "user_id", ref target.user_id, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseInt(dictionary, "level", ref target.level, ref stringBuilder);
		ParseInt(dictionary, "is_win", ref target.is_win, ref stringBuilder);
		ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
	}
	/// <summary>
	/// When the player key is absent, the player field inside the enclosing log keeps whatever
	/// value the new log instance gave it.
	/// </summary>
	public static void ParseStruct_SvLeagueReplayLogPlayer(Dictionary<string,object> dictionary, string stName, ref SvLeagueReplayLogPlayer target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName) == true)
		{
			target = new SvLeagueReplayLogPlayer();
			Dictionary<string,System.Object> dic = (Dictionary<string,System.Object>)dictionary[stName];
			ParseStruct_SvLeagueReplayLogPlayer_Core(dic, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Each list element must itself be a dictionary of player fields; the array keeps the list's
	/// order.
	/// </summary>
	public static void ParseStructArray_SvLeagueReplayLogPlayer(Dictionary<string,object> dictionary, string stName, ref SvLeagueReplayLogPlayer[] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName) == true)
		{
			List<System.Object> list = (List<System.Object>)dictionary[stName];
			target = new SvLeagueReplayLogPlayer[list.Count];
			int i = 0;
			foreach(System.Object obj in list)
			{
				target[i] = new SvLeagueReplayLogPlayer();
				Dictionary<string,System.Object> dic = (Dictionary<string,System.Object>)obj;;
				ParseStruct_SvLeagueReplayLogPlayer_Core(dic, ref target[i], ref stringBuilder);
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Row lengths follow the inner lists, so no row is padded to match the others.
	/// </summary>
	public static void ParseStructArrayArray_SvLeagueReplayLogPlayer(Dictionary<string,object> dictionary, string stName, ref SvLeagueReplayLogPlayer[][] target, ref StringBuilder stringBuilder)
	{

		if(dictionary.ContainsKey(stName) == true)
		{
			List<System.Object> listArray = (List<System.Object>)dictionary[stName];
			target = new SvLeagueReplayLogPlayer[listArray.Count][];	
			int i = 0;
			foreach(List<System.Object> list in listArray)
			{
				target[i] = new SvLeagueReplayLogPlayer[list.Count];
				int j = 0;
				foreach(System.Object obj in list)
				{
					target[i][j] = new SvLeagueReplayLogPlayer();
					Dictionary<string,System.Object> dic = (Dictionary<string,System.Object>)obj;;
					ParseStruct_SvLeagueReplayLogPlayer_Core(dic, ref target[i][j], ref stringBuilder);
					j++;
				}
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	//------------------------------
	// SvLeagueResult
	//------------------------------
	static void ParseStruct_SvLeagueResult_Core(Dictionary<string,System.Object> dictionary, ref SvLeagueResult target, ref StringBuilder stringBuilder)
	{
		// "before" and "after" go through the same wrapper into two separate fields, each getting
		// its own fresh instance, so they never share one object even when their payloads match.
		ParseStruct_SvUserLeagueData(dictionary, "before", ref target.before, ref stringBuilder);
		ParseStruct_SvUserLeagueData(dictionary, "after", ref target.after, ref stringBuilder);
		ParseStruct_SvLeagueRankingReward(dictionary, "reward", ref target.reward, ref stringBuilder);
		ParseLong(dictionary, "start", ref target.start, ref stringBuilder);
		ParseLong(dictionary, "end", ref target.end, ref stringBuilder);
	}
	/// <summary>
	/// Replacing target before Core runs means a result parsed twice into the same variable carries
	/// no before or after data from the first parse.
	/// </summary>
	public static void ParseStruct_SvLeagueResult(Dictionary<string,object> dictionary, string stName, ref SvLeagueResult target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName) == true)
		{
			target = new SvLeagueResult();
			Dictionary<string,System.Object> dic = (Dictionary<string,System.Object>)dictionary[stName];
			ParseStruct_SvLeagueResult_Core(dic, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Each result element triggers two SvUserLeagueData parses, so 4 results mean 8 league-data
	/// parses and up to 8 "convert error before" or "convert error after" lines.
	/// </summary>
	public static void ParseStructArray_SvLeagueResult(Dictionary<string,object> dictionary, string stName, ref SvLeagueResult[] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName) == true)
		{
			List<System.Object> list = (List<System.Object>)dictionary[stName];
			target = new SvLeagueResult[list.Count];
			int i = 0;
			foreach(System.Object obj in list)
			{
				target[i] = new SvLeagueResult();
				Dictionary<string,System.Object> dic = (Dictionary<string,System.Object>)obj;;
				ParseStruct_SvLeagueResult_Core(dic, ref target[i], ref stringBuilder);
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Same jagged layout; the nested before and after parses run for every element of every row.
	/// </summary>
	public static void ParseStructArrayArray_SvLeagueResult(Dictionary<string,object> dictionary, string stName, ref SvLeagueResult[][] target, ref StringBuilder stringBuilder)
	{

		if(dictionary.ContainsKey(stName) == true)
		{
			List<System.Object> listArray = (List<System.Object>)dictionary[stName];
			target = new SvLeagueResult[listArray.Count][];	
			int i = 0;
			foreach(List<System.Object> list in listArray)
			{
				target[i] = new SvLeagueResult[list.Count];
				int j = 0;
				foreach(System.Object obj in list)
				{
					target[i][j] = new SvLeagueResult();
					Dictionary<string,System.Object> dic = (Dictionary<string,System.Object>)obj;;
					ParseStruct_SvLeagueResult_Core(dic, ref target[i][j], ref stringBuilder);
					j++;
				}
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	//------------------------------
	// SvLeagueMenu
	//------------------------------
	static void ParseStruct_SvLeagueMenu_Core(Dictionary<string,System.Object> dictionary, ref SvLeagueMenu target, ref StringBuilder stringBuilder)
	{
		// open_state is read both here and inside the nested league record, whose Core also reads
		// an "open_state" key, from two different dictionaries, so the two values can differ and
		// neither overwrites the other.
		ParseInt(dictionary, "open_state", ref target.open_state, ref stringBuilder);
		ParseStruct_SvUserLeagueData(dictionary, "league", ref target.league, ref stringBuilder);
		ParseString(dictionary, "caption", ref target.caption, ref stringBuilder);
		ParseInt(dictionary, "rank_up_num", ref target.rank_up_num, ref stringBuilder);
		ParseInt(dictionary, "rank_down_num", ref target.rank_down_num, ref stringBuilder);
	}
	/// <summary>
	/// A menu present under stName always gets a new instance, even when its "league" key is later
	/// reported missing.
	/// </summary>
	public static void ParseStruct_SvLeagueMenu(Dictionary<string,object> dictionary, string stName, ref SvLeagueMenu target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName) == true)
		{
			target = new SvLeagueMenu();
			Dictionary<string,System.Object> dic = (Dictionary<string,System.Object>)dictionary[stName];
			ParseStruct_SvLeagueMenu_Core(dic, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Elements are filled strictly in list order through i, which runs from 0 to list.Count - 1.
	/// </summary>
	public static void ParseStructArray_SvLeagueMenu(Dictionary<string,object> dictionary, string stName, ref SvLeagueMenu[] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName) == true)
		{
			List<System.Object> list = (List<System.Object>)dictionary[stName];
			target = new SvLeagueMenu[list.Count];
			int i = 0;
			foreach(System.Object obj in list)
			{
				target[i] = new SvLeagueMenu();
				Dictionary<string,System.Object> dic = (Dictionary<string,System.Object>)obj;;
				ParseStruct_SvLeagueMenu_Core(dic, ref target[i], ref stringBuilder);
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Every inner list becomes its own SvLeagueMenu row, sized from that list.
	/// </summary>
	public static void ParseStructArrayArray_SvLeagueMenu(Dictionary<string,object> dictionary, string stName, ref SvLeagueMenu[][] target, ref StringBuilder stringBuilder)
	{

		if(dictionary.ContainsKey(stName) == true)
		{
			List<System.Object> listArray = (List<System.Object>)dictionary[stName];
			target = new SvLeagueMenu[listArray.Count][];	
			int i = 0;
			foreach(List<System.Object> list in listArray)
			{
				target[i] = new SvLeagueMenu[list.Count];
				int j = 0;
				foreach(System.Object obj in list)
				{
					target[i][j] = new SvLeagueMenu();
					Dictionary<string,System.Object> dic = (Dictionary<string,System.Object>)obj;;
					ParseStruct_SvLeagueMenu_Core(dic, ref target[i][j], ref stringBuilder);
					j++;
				}
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	//------------------------------
	// SvLoginBonus
	//------------------------------
	static void ParseStruct_SvLoginBonus_Core(Dictionary<string,System.Object> dictionary, ref SvLoginBonus target, ref StringBuilder stringBuilder)
	{
		// Rewards go through the SvItemData array parser, so each bonus entry holds an array of
		// items rather than a single one.
		ParseInt(dictionary, "seq_no", ref target.seq_no, ref stringBuilder);
		ParseInt(dictionary, "month", ref target.month, ref stringBuilder);
		ParseInt(dictionary, "type", ref target.type, ref stringBuilder);
		ParseStructArray_SvItemData(dictionary, "reward_list", ref target.reward_list, ref stringBuilder);
		ParseInt(dictionary, "is_received", ref target.is_received, ref stringBuilder);
		ParseInt(dictionary, "is_featured", ref target.is_featured, ref stringBuilder);
	}
	/// <summary>
	/// A login bonus under stName is built fresh, and its reward array is parsed as part of the
	/// same call.
	/// </summary>
	public static void ParseStruct_SvLoginBonus(Dictionary<string,object> dictionary, string stName, ref SvLoginBonus target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName) == true)
		{
			target = new SvLoginBonus();
			Dictionary<string,System.Object> dic = (Dictionary<string,System.Object>)dictionary[stName];
			ParseStruct_SvLoginBonus_Core(dic, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Each calendar-style list element is a separate bonus dictionary, so a list of 7 entries
	/// gives 7 bonuses and 7 reward-array parses.
	/// </summary>
	public static void ParseStructArray_SvLoginBonus(Dictionary<string,object> dictionary, string stName, ref SvLoginBonus[] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName) == true)
		{
			List<System.Object> list = (List<System.Object>)dictionary[stName];
			target = new SvLoginBonus[list.Count];
			int i = 0;
			foreach(System.Object obj in list)
			{
				target[i] = new SvLoginBonus();
				Dictionary<string,System.Object> dic = (Dictionary<string,System.Object>)obj;;
				ParseStruct_SvLoginBonus_Core(dic, ref target[i], ref stringBuilder);
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Suits a list of bonus lists; each row keeps the length and order of its own inner list.
	/// </summary>
	public static void ParseStructArrayArray_SvLoginBonus(Dictionary<string,object> dictionary, string stName, ref SvLoginBonus[][] target, ref StringBuilder stringBuilder)
	{

		if(dictionary.ContainsKey(stName) == true)
		{
			List<System.Object> listArray = (List<System.Object>)dictionary[stName];
			target = new SvLoginBonus[listArray.Count][];	
			int i = 0;
			foreach(List<System.Object> list in listArray)
			{
				target[i] = new SvLoginBonus[list.Count];
				int j = 0;
				foreach(System.Object obj in list)
				{
					target[i][j] = new SvLoginBonus();
					Dictionary<string,System.Object> dic = (Dictionary<string,System.Object>)obj;;
					ParseStruct_SvLoginBonus_Core(dic, ref target[i][j], ref stringBuilder);
					j++;
				}
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	//------------------------------
	// SvLoginBonusSpecial
	//------------------------------
	static void ParseStruct_SvLoginBonusSpecial_Core(Dictionary<string,System.Object> dictionary, ref SvLoginBonusSpecial target, ref StringBuilder stringBuilder)
	{
		// The received bonus and the calendar entries are both SvLoginBonus records filled by one
		// Core method, from "received_bonus" as a single record and "bonus_calendar" as an array.
		// A calendar of 30 entries therefore runs the SvLoginBonus Core 31 times, counting the
		// received bonus.
		ParseString(dictionary, "banner", ref target.banner, ref stringBuilder);
		ParseString(dictionary, "period", ref target.period, ref stringBuilder);
		ParseStruct_SvLoginBonus(dictionary, "received_bonus", ref target.received_bonus, ref stringBuilder);
		ParseStructArray_SvLoginBonus(dictionary, "bonus_calendar", ref target.bonus_calendar, ref stringBuilder);
	}
	/// <summary>
	/// When the key is present, a new special record is created and both its nested bonus parses
	/// run within this call.
	/// </summary>
	public static void ParseStruct_SvLoginBonusSpecial(Dictionary<string,object> dictionary, string stName, ref SvLoginBonusSpecial target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName) == true)
		{
			target = new SvLoginBonusSpecial();
			Dictionary<string,System.Object> dic = (Dictionary<string,System.Object>)dictionary[stName];
			ParseStruct_SvLoginBonusSpecial_Core(dic, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Each element repeats the full special parse, including its bonus calendar, so the work grows
	/// with the product of outer and calendar lengths.
	/// </summary>
	public static void ParseStructArray_SvLoginBonusSpecial(Dictionary<string,object> dictionary, string stName, ref SvLoginBonusSpecial[] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName) == true)
		{
			List<System.Object> list = (List<System.Object>)dictionary[stName];
			target = new SvLoginBonusSpecial[list.Count];
			int i = 0;
			foreach(System.Object obj in list)
			{
				target[i] = new SvLoginBonusSpecial();
				Dictionary<string,System.Object> dic = (Dictionary<string,System.Object>)obj;;
				ParseStruct_SvLoginBonusSpecial_Core(dic, ref target[i], ref stringBuilder);
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Follows the same two-level layout as the other jagged parsers, with each element running the
	/// complete special-bonus parse.
	/// </summary>
	public static void ParseStructArrayArray_SvLoginBonusSpecial(Dictionary<string,object> dictionary, string stName, ref SvLoginBonusSpecial[][] target, ref StringBuilder stringBuilder)
	{

		if(dictionary.ContainsKey(stName) == true)
		{
			List<System.Object> listArray = (List<System.Object>)dictionary[stName];
			target = new SvLoginBonusSpecial[listArray.Count][];	
			int i = 0;
			foreach(List<System.Object> list in listArray)
			{
				target[i] = new SvLoginBonusSpecial[list.Count];
				int j = 0;
				foreach(System.Object obj in list)
				{
					target[i][j] = new SvLoginBonusSpecial();
					Dictionary<string,System.Object> dic = (Dictionary<string,System.Object>)obj;;
					ParseStruct_SvLoginBonusSpecial_Core(dic, ref target[i][j], ref stringBuilder);
					j++;
				}
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	//------------------------------
	// SvLuckyWheelData
	//------------------------------
	static void ParseStruct_SvLuckyWheelData_Core(Dictionary<string,System.Object> dictionary, ref SvLuckyWheelData target, ref StringBuilder stringBuilder)
	{
		// Each entry carries three ints read from three independent keys.
		ParseInt(dictionary, "item_category", ref target.item_category, ref stringBuilder);
		ParseInt(dictionary, "itemid", ref target.itemid, ref stringBuilder);
		ParseInt(dictionary, "itemnum", ref target.itemnum, ref stringBuilder);
	}
	/// <summary>
	/// A present key yields a fresh instance filled from the sub-dictionary; an absent key leaves
	/// target as passed and appends "convert error " followed by the key.
	/// </summary>
	public static void ParseStruct_SvLuckyWheelData(Dictionary<string,object> dictionary, string stName, ref SvLuckyWheelData target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName) == true)
		{
			target = new SvLuckyWheelData();
			Dictionary<string,System.Object> dic = (Dictionary<string,System.Object>)dictionary[stName];
			ParseStruct_SvLuckyWheelData_Core(dic, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
}
