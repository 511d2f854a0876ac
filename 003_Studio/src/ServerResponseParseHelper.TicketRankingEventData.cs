/*
 * Converts a decoded server response, held as nested Dictionary<string, object> and List<object>
 * values, into typed records for gacha ticket limits, key items, rankings, events, guild chains,
 * dockyard exchanges, leagues, three-star quests and treasure boxes. For each record type, a
 * private _Core routine reads named keys through ParseInt, ParseLong, ParseString and
 * ParseIntArray. Public wrappers look up one named entry and feed it to that routine as a single
 * record, a flat array, a jagged array or, for some types, a dictionary keyed by id. When the
 * named entry is absent, a wrapper does not throw: it appends "convert error" plus the name to the
 * shared StringBuilder and leaves the target as it was, so callers read that builder after a batch
 * of calls.
 */
using System.Text;
using System.Collections.Generic;

// 文:レスポンスデータ変換クラス

public partial class ServerResponseParseHelper
{
/// <summary>
/// Reads the single object stored under stName and fills target from it through the ticket _Core
/// routine. The target is passed by ref so the wrapper can replace it with a fresh instance.
/// </summary>
public static void ParseStruct_SvItemGachaTicketData ( Dictionary<string, object> dictionary, string stName, ref SvItemGachaTicketData target, ref StringBuilder stringBuilder )
{
	// Only the key's presence is checked. A key that is present with a null value passes this
	// test, and the cast below then yields null, which is handed on to the _Core routine.
	if ( dictionary.ContainsKey ( stName ) )
	{
		// A fresh instance is made before parsing, so any field whose key is absent from the
		// response keeps its new-instance default rather than a value left over from what target
		// held before.
		target = new SvItemGachaTicketData ();
		// This is a hard cast. If the value under stName is a list or a scalar instead of an
		// object, it throws InvalidCastException, which is not caught here.
		var pDic = (Dictionary<string, object>)dictionary[stName];
		// 文:アイテムガチャ回数制限データ構造体から情報を取出しクラスに格納
		ParseStruct_SvItemGachaTicketData_Core ( pDic, ref target, ref stringBuilder );
	}else {
		// On a missing key, nothing is thrown and target is not assigned, so it keeps whatever the
		// caller passed in. For example, stName "ticket" adds the line "convert error ticket".
		stringBuilder.AppendLine ( "convert error " + stName );
	}
}

/// <summary>
/// Array form: the value under stName must be a list of objects. Each object becomes one element,
/// in list order.
/// </summary>
public static void ParseStructArray_SvItemGachaTicketData ( Dictionary<string, object> dictionary, string stName, ref SvItemGachaTicketData[] target, ref StringBuilder stringBuilder )
{
	if ( dictionary.ContainsKey ( stName ) )
	{
		var pList = (List<object>)dictionary[stName];
		// The array is sized from the list count before any element is parsed. An empty list
		// therefore gives a zero-length array, not null, which lets callers tell "present but
		// empty" from "missing".
		target = new SvItemGachaTicketData[pList.Count];
		int i = 0;
		foreach(var obj in pList)
		{
			// Each slot is filled with a new instance before the _Core call, because the _Core
			// call writes into the array element in place through ref target[i].
			target[i] = new SvItemGachaTicketData ();
			var pDic = (Dictionary<string, object>)obj;
			// 文:アイテムガチャ回数制限データ構造体から情報を取出しクラスに格納
			ParseStruct_SvItemGachaTicketData_Core ( pDic, ref target[i], ref stringBuilder );
			// i advances in step with foreach, so target[i] always matches the i-th list entry.
			// Elements whose fields fail to parse still take their slot; those failures only go to
			// the StringBuilder.
			i++;
		}
	}else {
		stringBuilder.AppendLine ( "convert error " + stName );
	}
}

/// <summary>
/// Jagged form: the value under stName must be a list whose every entry is itself a list of
/// objects. This produces one inner array per entry.
/// </summary>
public static void ParseStructArrayArray_SvItemGachaTicketData ( Dictionary<string, object> dictionary, string stName, ref SvItemGachaTicketData[][] target, ref StringBuilder stringBuilder )
{
	if ( dictionary.ContainsKey ( stName ) )
	{
		var pList = (List<object>)dictionary[stName];
		target = new SvItemGachaTicketData[pList.Count][];
		int i = 0;
		// Declaring the loop variable as List<object> makes foreach cast each outer entry. An
		// entry that is an object or a scalar, rather than a list, throws InvalidCastException.
		foreach(List<object> pListObj in pList)
		{
			// Each row is sized from its own list, so rows may differ in length. For example,
			// [[a,b],[c]] yields target[0] of length 2 and target[1] of length 1.
			target[i] = new SvItemGachaTicketData[pListObj.Count];
			int j = 0;
			foreach(var obj in pListObj)
			{
				target[i][j] = new SvItemGachaTicketData ();
				var pDic = (Dictionary<string, object>)obj;
				// 文:アイテムガチャ回数制限データ構造体から情報を取出しクラスに格納
				ParseStruct_SvItemGachaTicketData_Core ( pDic, ref target[i][j], ref stringBuilder );
				j++;
			}
			i++;
		}
	}else {
		stringBuilder.AppendLine ( "convert error " + stName );
	}
}

/// <summary>
/// Reads the key item record's two int keys, item_category and item_id, and its three text keys,
/// name, explanation and icon_name. Each helper gets the same StringBuilder, so a field that fails
/// is logged and the later fields are still read.
/// </summary>
private static void ParseStruct_SvItemKeyData_Core ( Dictionary<string, object> dictionary, ref SvItemKeyData target, ref StringBuilder stringBuilder )
{
	ParseInt ( dictionary, "item_category", ref target.item_category, ref stringBuilder );
	ParseInt ( dictionary, "item_id", ref target.item_id, ref stringBuilder );
	ParseString ( dictionary, "name", ref target.name, ref stringBuilder );
	ParseString ( dictionary, "explanation", ref target.explanation, ref stringBuilder );
	ParseString ( dictionary, "icon_name", ref target.icon_name, ref stringBuilder );
}

/// <summary>
/// Single key-item record under stName, filled in the same way as the other single-record wrappers.
/// </summary>
public static void ParseStruct_SvItemKeyData ( Dictionary<string, object> dictionary, string stName, ref SvItemKeyData target, ref StringBuilder stringBuilder )
{
	if ( dictionary.ContainsKey ( stName ) )
	{
		target = new SvItemKeyData ();
		var pDic = (Dictionary<string, object>)dictionary[stName];
		// 文:使用アイテムデータ構造体から情報を取出しクラスに格納
		ParseStruct_SvItemKeyData_Core ( pDic, ref target, ref stringBuilder );
	}else {
		stringBuilder.AppendLine ( "convert error " + stName );
	}
}

/// <summary>
/// Flat array of key-item records, one per object in the list, in order.
/// </summary>
public static void ParseStructArray_SvItemKeyData ( Dictionary<string, object> dictionary, string stName, ref SvItemKeyData[] target, ref StringBuilder stringBuilder )
{
	if ( dictionary.ContainsKey ( stName ) )
	{
		var pList = (List<object>)dictionary[stName];
		target = new SvItemKeyData[pList.Count];
		int i = 0;
		foreach(var obj in pList)
		{
			target[i] = new SvItemKeyData ();
			var pDic = (Dictionary<string, object>)obj;
			// 文:使用アイテムデータ構造体から情報を取出しクラスに格納
			ParseStruct_SvItemKeyData_Core ( pDic, ref target[i], ref stringBuilder );
			i++;
		}
	}else {
		stringBuilder.AppendLine ( "convert error " + stName );
	}
}

/// <summary>
/// Jagged array of key-item records, with one inner array per inner list.
/// </summary>
public static void ParseStructArrayArray_SvItemKeyData ( Dictionary<string, object> dictionary, string stName, ref SvItemKeyData[][] target, ref StringBuilder stringBuilder )
{
	if ( dictionary.ContainsKey ( stName ) )
	{
		var pList = (List<object>)dictionary[stName];
		target = new SvItemKeyData[pList.Count][];
		int i = 0;
		foreach(List<object> pListObj in pList)
		{
			target[i] = new SvItemKeyData[pListObj.Count];
			int j = 0;
			foreach(var obj in pListObj)
			{
				target[i][j] = new SvItemKeyData ();
				var pDic = (Dictionary<string, object>)obj;
				// 文:使用アイテムデータ構造体から情報を取出しクラスに格納
				ParseStruct_SvItemKeyData_Core ( pDic, ref target[i][j], ref stringBuilder );
				j++;
			}
			i++;
		}
	}else {
		stringBuilder.AppendLine ( "convert error " + stName );
	}
}

/// <summary>
/// Ranking record: id, name, ct_type and ct_id, plus start and end. Start and end are read with
/// ParseLong, so they keep 64-bit range while the other numbers are int.
/// </summary>
private static void ParseStruct_SvRankingData_Core ( Dictionary<string, object> dictionary, ref SvRankingData target, ref StringBuilder stringBuilder )
{
	ParseInt ( dictionary, "id", ref target.id, ref stringBuilder );
	ParseString ( dictionary, "name", ref target.name, ref stringBuilder );
	ParseInt ( dictionary, "ct_type", ref target.ct_type, ref stringBuilder );
	ParseInt ( dictionary, "ct_id", ref target.ct_id, ref stringBuilder );
	ParseLong ( dictionary, "start", ref target.start, ref stringBuilder );
	ParseLong ( dictionary, "end", ref target.end, ref stringBuilder );
}

/// <summary>
/// Single ranking record under stName.
/// </summary>
public static void ParseStruct_SvRankingData ( Dictionary<string, object> dictionary, string stName, ref SvRankingData target, ref StringBuilder stringBuilder )
{
	if ( dictionary.ContainsKey ( stName ) )
	{
		target = new SvRankingData ();
		var pDic = (Dictionary<string, object>)dictionary[stName];
		// 文:ランキングデータ構造体から情報を取出しクラスに格納
		ParseStruct_SvRankingData_Core ( pDic, ref target, ref stringBuilder );
	}else {
		stringBuilder.AppendLine ( "convert error " + stName );
	}
}

/// <summary>
/// Flat array of ranking records, one per list entry.
/// </summary>
public static void ParseStructArray_SvRankingData ( Dictionary<string, object> dictionary, string stName, ref SvRankingData[] target, ref StringBuilder stringBuilder )
{
	if ( dictionary.ContainsKey ( stName ) )
	{
		var pList = (List<object>)dictionary[stName];
		target = new SvRankingData[pList.Count];
		int i = 0;
		foreach(var obj in pList)
		{
			target[i] = new SvRankingData ();
			var pDic = (Dictionary<string, object>)obj;
			// 文:ランキングデータ構造体から情報を取出しクラスに格納
			ParseStruct_SvRankingData_Core ( pDic, ref target[i], ref stringBuilder );
			i++;
		}
	}else {
		stringBuilder.AppendLine ( "convert error " + stName );
	}
}

/// <summary>
/// Jagged array of ranking records. Every outer entry must be a list.
/// </summary>
public static void ParseStructArrayArray_SvRankingData ( Dictionary<string, object> dictionary, string stName, ref SvRankingData[][] target, ref StringBuilder stringBuilder )
{
	if ( dictionary.ContainsKey ( stName ) )
	{
		var pList = (List<object>)dictionary[stName];
		target = new SvRankingData[pList.Count][];
		int i = 0;
		foreach(List<object> pListObj in pList)
		{
			target[i] = new SvRankingData[pListObj.Count];
			int j = 0;
			foreach(var obj in pListObj)
			{
				target[i][j] = new SvRankingData ();
				var pDic = (Dictionary<string, object>)obj;
				// 文:ランキングデータ構造体から情報を取出しクラスに格納
				ParseStruct_SvRankingData_Core ( pDic, ref target[i][j], ref stringBuilder );
				j++;
			}
			i++;
		}
	}else {
		stringBuilder.AppendLine ( "convert error " + stName );
	}
}

/// <summary>
/// Event record. area_id is the one field in this file read with ParseIntArray, so the response
/// must carry a list of numbers there, not a single number. term_start and term_end are read as
/// long.
/// </summary>
private static void ParseStruct_SvEventData_Core ( Dictionary<string, object> dictionary, ref SvEventData target, ref StringBuilder stringBuilder )
{
	ParseInt ( dictionary, "id", ref target.id, ref stringBuilder );
	ParseString ( dictionary, "name", ref target.name, ref stringBuilder );
	ParseIntArray ( dictionary, "area_id", ref target.area_id, ref stringBuilder );
	ParseInt ( dictionary, "boss_id", ref target.boss_id, ref stringBuilder );
	ParseInt ( dictionary, "effect_item_id", ref target.effect_item_id, ref stringBuilder );
	ParseLong ( dictionary, "term_start", ref target.term_start, ref stringBuilder );
	ParseLong ( dictionary, "term_end", ref target.term_end, ref stringBuilder );
}

/// <summary>
/// Single event record under stName.
/// </summary>
public static void ParseStruct_SvEventData ( Dictionary<string, object> dictionary, string stName, ref SvEventData target, ref StringBuilder stringBuilder )
{
	if ( dictionary.ContainsKey ( stName ) )
	{
		target = new SvEventData ();
		var pDic = (Dictionary<string, object>)dictionary[stName];
		// 文:イベント情報データ構造体から情報を取出しクラスに格納
		ParseStruct_SvEventData_Core ( pDic, ref target, ref stringBuilder );
	}else {
		stringBuilder.AppendLine ( "convert error " + stName );
	}
}

/// <summary>
/// Flat array of event records, one per list entry.
/// </summary>
public static void ParseStructArray_SvEventData ( Dictionary<string, object> dictionary, string stName, ref SvEventData[] target, ref StringBuilder stringBuilder )
{
	if ( dictionary.ContainsKey ( stName ) )
	{
		var pList = (List<object>)dictionary[stName];
		target = new SvEventData[pList.Count];
		int i = 0;
		foreach(var obj in pList)
		{
			target[i] = new SvEventData ();
			var pDic = (Dictionary<string, object>)obj;
			// 文:イベント情報データ構造体から情報を取出しクラスに格納
			ParseStruct_SvEventData_Core ( pDic, ref target[i], ref stringBuilder );
			i++;
		}
	}else {
		stringBuilder.AppendLine ( "convert error " + stName );
	}
}

/// <summary>
/// Jagged array of event records. Every outer entry must be a list.
/// </summary>
public static void ParseStructArrayArray_SvEventData ( Dictionary<string, object> dictionary, string stName, ref SvEventData[][] target, ref StringBuilder stringBuilder )
{
	if ( dictionary.ContainsKey ( stName ) )
	{
		var pList = (List<object>)dictionary[stName];
		target = new SvEventData[pList.Count][];
		int i = 0;
		foreach(List<object> pListObj in pList)
		{
			target[i] = new SvEventData[pListObj.Count];
			int j = 0;
			foreach(var obj in pListObj)
			{
				target[i][j] = new SvEventData ();
				var pDic = (Dictionary<string, object>)obj;
				// 文:イベント情報データ構造体から情報を取出しクラスに格納
				ParseStruct_SvEventData_Core ( pDic, ref target[i][j], ref stringBuilder );
				j++;
			}
			i++;
		}
	}else {
		stringBuilder.AppendLine ( "convert error " + stName );
	}
}

/// <summary>
/// Builds a lookup keyed by each event's parsed id instead of by list position, so callers can find
/// an event by id without scanning.
/// </summary>
public static void ParseStructDictionary_SvEventData ( Dictionary<string, object> dictionary, string stName, ref Dictionary<int, SvEventData> target, ref StringBuilder stringBuilder )
{
	if ( dictionary.ContainsKey ( stName ) )
	{
		var pList = (List<object>)dictionary[stName];
		// A new dictionary replaces whatever target held, so entries from an earlier call are not
		// kept.
		target = new Dictionary<int, SvEventData> ();
		int i = 0;
		foreach(var obj in pList)
		{
			// Each record is parsed into a local first, because its dictionary key (the id) is
			// known only after the _Core routine has read it.
			SvEventData pData = new SvEventData ();
			var pDic = (Dictionary<string, object>)obj;
			// 文:イベント情報データ構造体から情報を取出しクラスに格納
			ParseStruct_SvEventData_Core ( pDic, ref pData, ref stringBuilder );
			// The indexer assignment overwrites rather than throws on a repeated id. For ids 5, 7,
			// 5 the dictionary ends with two entries, and key 5 holds the third record.
			target[pData.id] = pData;
			i++;
		}
	}else {
		stringBuilder.AppendLine ( "convert error " + stName );
	}
}

/// <summary>
/// Guild chain record: reads only id and quest_id, both as int.
/// </summary>
private static void ParseStruct_SvGuildChainData_Core ( Dictionary<string, object> dictionary, ref SvGuildChainData target, ref StringBuilder stringBuilder )
{
	ParseInt ( dictionary, "id", ref target.id, ref stringBuilder );
	ParseInt ( dictionary, "quest_id", ref target.quest_id, ref stringBuilder );
}

/// <summary>
/// Single guild chain record under stName.
/// </summary>
public static void ParseStruct_SvGuildChainData ( Dictionary<string, object> dictionary, string stName, ref SvGuildChainData target, ref StringBuilder stringBuilder )
{
	if ( dictionary.ContainsKey ( stName ) )
	{
		target = new SvGuildChainData ();
		var pDic = (Dictionary<string, object>)dictionary[stName];
		// 文:ギルドチェインデータ構造体から情報を取出しクラスに格納
		ParseStruct_SvGuildChainData_Core ( pDic, ref target, ref stringBuilder );
	}else {
		stringBuilder.AppendLine ( "convert error " + stName );
	}
}

/// <summary>
/// Flat array of guild chain records, one per list entry.
/// </summary>
public static void ParseStructArray_SvGuildChainData ( Dictionary<string, object> dictionary, string stName, ref SvGuildChainData[] target, ref StringBuilder stringBuilder )
{
	if ( dictionary.ContainsKey ( stName ) )
	{
		var pList = (List<object>)dictionary[stName];
		target = new SvGuildChainData[pList.Count];
		int i = 0;
		foreach(var obj in pList)
		{
			target[i] = new SvGuildChainData ();
			var pDic = (Dictionary<string, object>)obj;
			// 文:ギルドチェインデータ構造体から情報を取出しクラスに格納
			ParseStruct_SvGuildChainData_Core ( pDic, ref target[i], ref stringBuilder );
			i++;
		}
	}else {
		stringBuilder.AppendLine ( "convert error " + stName );
	}
}

/// <summary>
/// Jagged array of guild chain records. Inner lists may differ in length.
/// </summary>
public static void ParseStructArrayArray_SvGuildChainData ( Dictionary<string, object> dictionary, string stName, ref SvGuildChainData[][] target, ref StringBuilder stringBuilder )
{
	if ( dictionary.ContainsKey ( stName ) )
	{
		var pList = (List<object>)dictionary[stName];
		target = new SvGuildChainData[pList.Count][];
		int i = 0;
		foreach(List<object> pListObj in pList)
		{
			target[i] = new SvGuildChainData[pListObj.Count];
			int j = 0;
			foreach(var obj in pListObj)
			{
				target[i][j] = new SvGuildChainData ();
				var pDic = (Dictionary<string, object>)obj;
				// 文:ギルドチェインデータ構造体から情報を取出しクラスに格納
				ParseStruct_SvGuildChainData_Core ( pDic, ref target[i][j], ref stringBuilder );
				j++;
			}
			i++;
		}
	}else {
		stringBuilder.AppendLine ( "convert error " + stName );
	}
}

/// <summary>
/// Guild chain records keyed by their parsed id. A later record with the same id replaces an
/// earlier one.
/// </summary>
public static void ParseStructDictionary_SvGuildChainData ( Dictionary<string, object> dictionary, string stName, ref Dictionary<int, SvGuildChainData> target, ref StringBuilder stringBuilder )
{
	if ( dictionary.ContainsKey ( stName ) )
	{
		var pList = (List<object>)dictionary[stName];
		target = new Dictionary<int, SvGuildChainData> ();
		int i = 0;
		foreach(var obj in pList)
		{
			SvGuildChainData pData = new SvGuildChainData ();
			var pDic = (Dictionary<string, object>)obj;
			// 文:ギルドチェインデータ構造体から情報を取出しクラスに格納
			ParseStruct_SvGuildChainData_Core ( pDic, ref pData, ref stringBuilder );
			// Keying happens after parsing, so the key is whatever id the _Core routine wrote into
			// pData.
			target[pData.id] = pData;
			i++;
		}
	}else {
		stringBuilder.AppendLine ( "convert error " + stName );
	}
}

/// <summary>
/// Dockyard exchange record: reads drawing_id and point as int. It has no id field, so only the
/// single, array and jagged forms read it.
/// </summary>
private static void ParseStruct_SvDockyardExchageData_Core ( Dictionary<string, object> dictionary, ref SvDockyardExchageData target, ref StringBuilder stringBuilder )
{
	ParseInt ( dictionary, "drawing_id", ref target.drawing_id, ref stringBuilder );
	ParseInt ( dictionary, "point", ref target.point, ref stringBuilder );
}

/// <summary>
/// Single dockyard exchange record under stName.
/// </summary>
public static void ParseStruct_SvDockyardExchageData ( Dictionary<string, object> dictionary, string stName, ref SvDockyardExchageData target, ref StringBuilder stringBuilder )
{
	if ( dictionary.ContainsKey ( stName ) )
	{
		target = new SvDockyardExchageData ();
		var pDic = (Dictionary<string, object>)dictionary[stName];
		// 文:ドック交換データ構造体から情報を取出しクラスに格納
		ParseStruct_SvDockyardExchageData_Core ( pDic, ref target, ref stringBuilder );
	}else {
		stringBuilder.AppendLine ( "convert error " + stName );
	}
}

/// <summary>
/// Flat array of dockyard exchange records, one per list entry.
/// </summary>
public static void ParseStructArray_SvDockyardExchageData ( Dictionary<string, object> dictionary, string stName, ref SvDockyardExchageData[] target, ref StringBuilder stringBuilder )
{
	if ( dictionary.ContainsKey ( stName ) )
	{
		var pList = (List<object>)dictionary[stName];
		target = new SvDockyardExchageData[pList.Count];
		int i = 0;
		foreach(var obj in pList)
		{
			target[i] = new SvDockyardExchageData ();
			var pDic = (Dictionary<string, object>)obj;
			// 文:ドック交換データ構造体から情報を取出しクラスに格納
			ParseStruct_SvDockyardExchageData_Core ( pDic, ref target[i], ref stringBuilder );
			i++;
		}
	}else {
		stringBuilder.AppendLine ( "convert error " + stName );
	}
}

/// <summary>
/// Jagged array of dockyard exchange records. Every outer entry must be a list.
/// </summary>
public static void ParseStructArrayArray_SvDockyardExchageData ( Dictionary<string, object> dictionary, string stName, ref SvDockyardExchageData[][] target, ref StringBuilder stringBuilder )
{
	if ( dictionary.ContainsKey ( stName ) )
	{
		var pList = (List<object>)dictionary[stName];
		target = new SvDockyardExchageData[pList.Count][];
		int i = 0;
		foreach(List<object> pListObj in pList)
		{
			target[i] = new SvDockyardExchageData[pListObj.Count];
			int j = 0;
			foreach(var obj in pListObj)
			{
				target[i][j] = new SvDockyardExchageData ();
				var pDic = (Dictionary<string, object>)obj;
				// 文:ドック交換データ構造体から情報を取出しクラスに格納
				ParseStruct_SvDockyardExchageData_Core ( pDic, ref target[i][j], ref stringBuilder );
				j++;
			}
			i++;
		}
	}else {
		stringBuilder.AppendLine ( "convert error " + stName );
	}
}

/// <summary>
/// League record: reads id as int and name as text.
/// </summary>
private static void ParseStruct_SvLeagueData_Core ( Dictionary<string, object> dictionary, ref SvLeagueData target, ref StringBuilder stringBuilder )
{
	ParseInt ( dictionary, "id", ref target.id, ref stringBuilder );
	ParseString ( dictionary, "name", ref target.name, ref stringBuilder );
}

/// <summary>
/// Single league record under stName.
/// </summary>
public static void ParseStruct_SvLeagueData ( Dictionary<string, object> dictionary, string stName, ref SvLeagueData target, ref StringBuilder stringBuilder )
{
	if ( dictionary.ContainsKey ( stName ) )
	{
		target = new SvLeagueData ();
		var pDic = (Dictionary<string, object>)dictionary[stName];
		// 文:リーグマスタデータ構造体から情報を取出しクラスに格納
		ParseStruct_SvLeagueData_Core ( pDic, ref target, ref stringBuilder );
	}else {
		stringBuilder.AppendLine ( "convert error " + stName );
	}
}

/// <summary>
/// Flat array of league records, one per list entry.
/// </summary>
public static void ParseStructArray_SvLeagueData ( Dictionary<string, object> dictionary, string stName, ref SvLeagueData[] target, ref StringBuilder stringBuilder )
{
	if ( dictionary.ContainsKey ( stName ) )
	{
		var pList = (List<object>)dictionary[stName];
		target = new SvLeagueData[pList.Count];
		int i = 0;
		foreach(var obj in pList)
		{
			target[i] = new SvLeagueData ();
			var pDic = (Dictionary<string, object>)obj;
			// 文:リーグマスタデータ構造体から情報を取出しクラスに格納
			ParseStruct_SvLeagueData_Core ( pDic, ref target[i], ref stringBuilder );
			i++;
		}
	}else {
		stringBuilder.AppendLine ( "convert error " + stName );
	}
}

/// <summary>
/// Jagged array of league records, with one inner array per inner list.
/// </summary>
public static void ParseStructArrayArray_SvLeagueData ( Dictionary<string, object> dictionary, string stName, ref SvLeagueData[][] target, ref StringBuilder stringBuilder )
{
	if ( dictionary.ContainsKey ( stName ) )
	{
		var pList = (List<object>)dictionary[stName];
		target = new SvLeagueData[pList.Count][];
		int i = 0;
		foreach(List<object> pListObj in pList)
		{
			target[i] = new SvLeagueData[pListObj.Count];
			int j = 0;
			foreach(var obj in pListObj)
			{
				target[i][j] = new SvLeagueData ();
				var pDic = (Dictionary<string, object>)obj;
				// 文:リーグマスタデータ構造体から情報を取出しクラスに格納
				ParseStruct_SvLeagueData_Core ( pDic, ref target[i][j], ref stringBuilder );
				j++;
			}
			i++;
		}
	}else {
		stringBuilder.AppendLine ( "convert error " + stName );
	}
}

/// <summary>
/// Three-star quest record: reads id and three_star_cp, both as int.
/// </summary>
private static void ParseStruct_SvQuest3starData_Core ( Dictionary<string, object> dictionary, ref SvQuest3starData target, ref StringBuilder stringBuilder )
{
	ParseInt ( dictionary, "id", ref target.id, ref stringBuilder );
	ParseInt ( dictionary, "three_star_cp", ref target.three_star_cp, ref stringBuilder );
}

/// <summary>
/// Single three-star quest record under stName.
/// </summary>
public static void ParseStruct_SvQuest3starData ( Dictionary<string, object> dictionary, string stName, ref SvQuest3starData target, ref StringBuilder stringBuilder )
{
	if ( dictionary.ContainsKey ( stName ) )
	{
		target = new SvQuest3starData ();
		var pDic = (Dictionary<string, object>)dictionary[stName];
		// 文:全勝クエスト攻略データ構造体から情報を取出しクラスに格納
		ParseStruct_SvQuest3starData_Core ( pDic, ref target, ref stringBuilder );
	}else {
		stringBuilder.AppendLine ( "convert error " + stName );
	}
}

/// <summary>
/// Flat array of three-star quest records, one per list entry.
/// </summary>
public static void ParseStructArray_SvQuest3starData ( Dictionary<string, object> dictionary, string stName, ref SvQuest3starData[] target, ref StringBuilder stringBuilder )
{
	if ( dictionary.ContainsKey ( stName ) )
	{
		var pList = (List<object>)dictionary[stName];
		target = new SvQuest3starData[pList.Count];
		int i = 0;
		foreach(var obj in pList)
		{
			target[i] = new SvQuest3starData ();
			var pDic = (Dictionary<string, object>)obj;
			// 文:全勝クエスト攻略データ構造体から情報を取出しクラスに格納
			ParseStruct_SvQuest3starData_Core ( pDic, ref target[i], ref stringBuilder );
			i++;
		}
	}else {
		stringBuilder.AppendLine ( "convert error " + stName );
	}
}

/// <summary>
/// Jagged array of three-star quest records. Every outer entry must be a list.
/// </summary>
public static void ParseStructArrayArray_SvQuest3starData ( Dictionary<string, object> dictionary, string stName, ref SvQuest3starData[][] target, ref StringBuilder stringBuilder )
{
	if ( dictionary.ContainsKey ( stName ) )
	{
		var pList = (List<object>)dictionary[stName];
		target = new SvQuest3starData[pList.Count][];
		int i = 0;
		foreach(List<object> pListObj in pList)
		{
			target[i] = new SvQuest3starData[pListObj.Count];
			int j = 0;
			foreach(var obj in pListObj)
			{
				target[i][j] = new SvQuest3starData ();
				var pDic = (Dictionary<string, object>)obj;
				// 文:全勝クエスト攻略データ構造体から情報を取出しクラスに格納
				ParseStruct_SvQuest3starData_Core ( pDic, ref target[i][j], ref stringBuilder );
				j++;
			}
			i++;
		}
	}else {
		stringBuilder.AppendLine ( "convert error " + stName );
	}
}

/// <summary>
/// Three-star quest records keyed by parsed id, so callers can look up a quest's value directly by
/// id.
/// </summary>
public static void ParseStructDictionary_SvQuest3starData ( Dictionary<string, object> dictionary, string stName, ref Dictionary<int, SvQuest3starData> target, ref StringBuilder stringBuilder )
{
	if ( dictionary.ContainsKey ( stName ) )
	{
		var pList = (List<object>)dictionary[stName];
		target = new Dictionary<int, SvQuest3starData> ();
		int i = 0;
		foreach(var obj in pList)
		{
			SvQuest3starData pData = new SvQuest3starData ();
			var pDic = (Dictionary<string, object>)obj;
			// 文:全勝クエスト攻略データ構造体から情報を取出しクラスに格納
			ParseStruct_SvQuest3starData_Core ( pDic, ref pData, ref stringBuilder );
			// A repeated id keeps only the last record read. The dictionary can therefore hold
			// fewer entries than the list had.
			target[pData.id] = pData;
			i++;
		}
	}else {
		stringBuilder.AppendLine ( "convert error " + stName );
	}
}

/// <summary>
/// Treasure box record: reads id and cost as int.
/// </summary>
private static void ParseStruct_SvTreasureBoxData_Core ( Dictionary<string, object> dictionary, ref SvTreasureBoxData target, ref StringBuilder stringBuilder )
{
	ParseInt ( dictionary, "id", ref target.id, ref stringBuilder );
	ParseInt ( dictionary, "cost", ref target.cost, ref stringBuilder );
}

/// <summary>
/// Single treasure box record under stName. A missing key logs "convert error" plus the name and
/// leaves target unassigned.
/// </summary>
public static void ParseStruct_SvTreasureBoxData ( Dictionary<string, object> dictionary, string stName, ref SvTreasureBoxData target, ref StringBuilder stringBuilder )
{
	if ( dictionary.ContainsKey ( stName ) )
	{
		target = new SvTreasureBoxData ();
		var pDic = (Dictionary<string, object>)dictionary[stName];
		// 文:宝箱マスタデータ構造体から情報を取出しクラスに格納
		ParseStruct_SvTreasureBoxData_Core ( pDic, ref target, ref stringBuilder );
	}else {
		// The builder is shared with every other parse call on this response, so this line adds to
		// the accumulated error log instead of replacing it.
		stringBuilder.AppendLine ( "convert error " + stName );
	}
}
}
