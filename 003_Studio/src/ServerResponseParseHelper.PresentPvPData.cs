/*
 * Converts server response data, already parsed into nested Dictionary<string, object> and
 * List<object> values, into typed records for lucky-wheel, open-id, option, present, rental-hero,
 * PvP battle, PvP point, opponent and PvP leader data. For each type, a private _Core method
 * copies named keys into the record's fields through scalar or nested parsers. Public wrappers
 * find a key in the parent dictionary and build one instance, a flat array or a jagged array,
 * calling the _Core method for each element. Nested records are handled by calling a wrapper from
 * inside a _Core method, so one call on a top-level dictionary walks the whole tree depth first.
 * The shared StringBuilder gathers "convert error" lines for missing keys, while values of the
 * wrong shape throw InvalidCastException at the casts.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// サーバーから送られてくるresponse用
/// Dictionary<string, object>からdata構造体へ変換するメソッド
/// </summary>
public partial class ServerResponseParseHelper
{
	/// <summary>
	/// Reads the list stored under stName and turns each entry into a SvLuckyWheelData filled by
	/// ParseStruct_SvLuckyWheelData_Core. For example, a list of three dictionaries gives an array
	/// of length 3 in the same order.
	/// </summary>
	public static void ParseStructArray_SvLuckyWheelData(Dictionary<string, object> dictionary, string stName, ref SvLuckyWheelData[] target, ref StringBuilder stringBuilder)
	{
		// A missing key is reported, not thrown. The caller's existing target, which may be null,
		// is left as it was.
		if (dictionary.ContainsKey(stName))
		{
		    // This explicit cast needs the value to be a List<object>. A single dictionary or a
		    // scalar under this key throws InvalidCastException.
		    List<object> st_data_list = (List<object>)dictionary[stName];
		    // The array is sized exactly to the list, so the index below never goes out of bounds.
		    // An empty list gives a zero-length array, not null, and any array the caller passed
		    // in is replaced.
		    target = new SvLuckyWheelData[st_data_list.Count];
		    int sv_index = 0;
		    foreach (object data in st_data_list)
		    {
		        // Each slot gets a new instance before it is filled, so any field the _Core method
		        // does not set keeps the value given by the constructor.
		        target[sv_index] = new SvLuckyWheelData();
		        // Every list entry must itself be a key/value object. Any other entry type fails
		        // this cast and stops the whole conversion part way.
		        var data_Dictionary = (Dictionary<string, object>)data;
		        ParseStruct_SvLuckyWheelData_Core(data_Dictionary, ref target[sv_index], ref stringBuilder);
		        // The counter moves forward only after the slot is filled, so list entry i always
		        // lands in target[i].
		        sv_index++;
		    }
		}
		else
		{
			// The message holds only the key name, so the log cannot tell which parent record
			// lacked it when several share the same key.
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged form: the value under stName is a list of lists, and each inner list becomes its own
	/// row of SvLuckyWheelData.
	/// </summary>
	public static void ParseStructArrayArray_SvLuckyWheelData(Dictionary<string, object> dictionary, string stName, ref SvLuckyWheelData[][] target, ref StringBuilder stringBuilder)
	{

		if (dictionary.ContainsKey(stName))
		{
		    List<object> st_data_list = (List<object>)dictionary[stName];
		    // Only the outer dimension is allocated here. Each row is allocated below, once its
		    // own length is known.
		    target = new SvLuckyWheelData[st_data_list.Count][];
		    int st_index = 0;
		    // foreach with an explicit element type casts each outer entry. An entry that is not a
		    // List<object> throws InvalidCastException here.
		    foreach (List<object> data_list in st_data_list)
		    {
		        // Rows can differ in length. For example, [[a,b],[],[c]] gives rows of length 2, 0
		        // and 1, with the empty row as a zero-length array.
		        target[st_index] = new SvLuckyWheelData[data_list.Count];
		        // The inner counter resets for every row, while st_index tracks the row itself.
		        int sv_index = 0;
		        foreach (object data in data_list)
		        {
		            target[st_index][sv_index] = new SvLuckyWheelData();
		            var data_Dictionary = (Dictionary<string, object>)data;
		            ParseStruct_SvLuckyWheelData_Core(data_Dictionary, ref target[st_index][sv_index], ref stringBuilder);
		            sv_index++;
		        }
		        // The row index moves forward once the whole inner list is converted, keeping rows
		        // in server order.
		        st_index++;
		    }
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Fills an OpenIdData from three string keys, each passed to ParseString with the same
	/// StringBuilder so any problems land in one log.
	/// </summary>
	static void ParseStruct_OpenIdData_Core(Dictionary<string, object> dictionary, ref OpenIdData target, ref StringBuilder stringBuilder)
	{
		ParseString(dictionary, "openid", ref target.openid, ref stringBuilder);
		ParseString(dictionary, "third_platform", ref target.third_platform, ref stringBuilder);
		ParseString(dictionary, "account_id", ref target.account_id, ref stringBuilder);
	}

	/// <summary>
	/// Single-object form: the value under stName must be a dictionary, which becomes one new
	/// OpenIdData.
	/// </summary>
	public static void ParseStruct_OpenIdData(Dictionary<string, object> dictionary, string stName, ref OpenIdData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
		    // Target is replaced only when the key exists, so a missing key keeps whatever the
		    // caller held before.
		    target = new OpenIdData();
		    // A list or scalar under this key throws InvalidCastException instead of being logged.
		    var data_Dictionary = (Dictionary<string, object>)dictionary[stName];
		    ParseStruct_OpenIdData_Core(data_Dictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Flat-array form for OpenIdData. It follows the same steps as the lucky-wheel array: size to
	/// the list, create, fill through the _Core method, and advance.
	/// </summary>
	public static void ParseStructArray_OpenIdData(Dictionary<string, object> dictionary, string stName, ref OpenIdData[] target, ref StringBuilder stringBuilder)
	{

		if (dictionary.ContainsKey(stName))
		{
		    List<object> st_data_list = (List<object>)dictionary[stName];
		    target = new OpenIdData[st_data_list.Count];
		    int sv_index = 0;
		    foreach (object data in st_data_list)
		    {
		        target[sv_index] = new OpenIdData();
		        var data_Dictionary = (Dictionary<string, object>)data;
		        ParseStruct_OpenIdData_Core(data_Dictionary, ref target[sv_index], ref stringBuilder);
		        sv_index++;
		    }
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged form for OpenIdData. Each inner list becomes one row sized to that list.
	/// </summary>
	public static void ParseStructArrayArray_OpenIdData(Dictionary<string, object> dictionary, string stName, ref OpenIdData[][] target, ref StringBuilder stringBuilder)
	{

		if (dictionary.ContainsKey(stName))
		{
		    List<object> st_data_list = (List<object>)dictionary[stName];
		    target = new OpenIdData[st_data_list.Count][];
		    int st_index = 0;
		    foreach (List<object> data_list in st_data_list)
		    {
		        target[st_index] = new OpenIdData[data_list.Count];
		        int sv_index = 0;
		        foreach (object data in data_list)
		        {
		            target[st_index][sv_index] = new OpenIdData();
		            var data_Dictionary = (Dictionary<string, object>)data;
		            ParseStruct_OpenIdData_Core(data_Dictionary, ref target[st_index][sv_index], ref stringBuilder);
		            sv_index++;
		        }
		        st_index++;
		    }
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads no keys, so a parsed SvOptionData is just a new instance. The wrappers still check
	/// that each value has the dictionary shape.
	/// </summary>
	static void ParseStruct_SvOptionData_Core(Dictionary<string, object> dictionary, ref SvOptionData target, ref StringBuilder stringBuilder)
	{
	}

	/// <summary>
	/// Even with an empty _Core method, this call logs an error when stName is missing and throws
	/// when its value is not a dictionary.
	/// </summary>
	public static void ParseStruct_SvOptionData(Dictionary<string, object> dictionary, string stName, ref SvOptionData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
		    // Creating the instance is the only visible effect of a successful parse for this
		    // type.
		    target = new SvOptionData();
		    var data_Dictionary = (Dictionary<string, object>)dictionary[stName];
		    ParseStruct_SvOptionData_Core(data_Dictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Flat-array form for SvOptionData. The result length matches the list, and every slot holds a
	/// new instance.
	/// </summary>
	public static void ParseStructArray_SvOptionData(Dictionary<string, object> dictionary, string stName, ref SvOptionData[] target, ref StringBuilder stringBuilder)
	{

		if (dictionary.ContainsKey(stName))
		{
		    List<object> st_data_list = (List<object>)dictionary[stName];
		    target = new SvOptionData[st_data_list.Count];
		    int sv_index = 0;
		    foreach (object data in st_data_list)
		    {
		        target[sv_index] = new SvOptionData();
		        var data_Dictionary = (Dictionary<string, object>)data;
		        ParseStruct_SvOptionData_Core(data_Dictionary, ref target[sv_index], ref stringBuilder);
		        sv_index++;
		    }
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged form for SvOptionData. Rows mirror the inner lists one for one.
	/// </summary>
	public static void ParseStructArrayArray_SvOptionData(Dictionary<string, object> dictionary, string stName, ref SvOptionData[][] target, ref StringBuilder stringBuilder)
	{

		if (dictionary.ContainsKey(stName))
		{
		    List<object> st_data_list = (List<object>)dictionary[stName];
		    target = new SvOptionData[st_data_list.Count][];
		    int st_index = 0;
		    foreach (List<object> data_list in st_data_list)
		    {
		        target[st_index] = new SvOptionData[data_list.Count];
		        int sv_index = 0;
		        foreach (object data in data_list)
		        {
		            target[st_index][sv_index] = new SvOptionData();
		            var data_Dictionary = (Dictionary<string, object>)data;
		            ParseStruct_SvOptionData_Core(data_Dictionary, ref target[st_index][sv_index], ref stringBuilder);
		            sv_index++;
		        }
		        st_index++;
		    }
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Fills a SvPresent from ids, flags, text and times, and pulls in two nested parts: a reward
	/// list and an optional-looking rental hero. Nested errors go into the same StringBuilder, in
	/// the order the keys are read.
	/// </summary>
	static void ParseStruct_SvPresent_Core(Dictionary<string, object> dictionary, ref SvPresent target, ref StringBuilder stringBuilder)
	{
		// The id and both time fields use ParseLong, while the flags use ParseInt. A new key must
		// use the parser that matches its field type.
		ParseLong(dictionary, "user_present_id", ref target.user_present_id, ref stringBuilder);
		ParseInt(dictionary, "is_new", ref target.is_new, ref stringBuilder);
		// reward_list is expected as a list of dictionaries and becomes an SvItemData array
		// through the flat-array parser.
		ParseStructArray_SvItemData(dictionary, "reward_list", ref target.reward_list, ref stringBuilder);
		ParseInt(dictionary, "is_received", ref target.is_received, ref stringBuilder);
		ParseString(dictionary, "title", ref target.title, ref stringBuilder);
		ParseString(dictionary, "body", ref target.body, ref stringBuilder);
		ParseLong(dictionary, "received_time", ref target.received_time, ref stringBuilder);
		ParseLong(dictionary, "limit_time", ref target.limit_time, ref stringBuilder);
		// If rental_hero is absent, an error line is still added and the field keeps its value
		// from new SvPresent(). Presents without a rental hero therefore log an error every time.
		ParseStruct_SvPresent_RentalHeroData(dictionary, "rental_hero", ref target.rental_hero, ref stringBuilder);
	}

	/// <summary>
	/// Single-object form for SvPresent, for a present nested under stName as one dictionary.
	/// </summary>
	public static void ParseStruct_SvPresent(Dictionary<string, object> dictionary, string stName, ref SvPresent target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
		    target = new SvPresent();
		    var data_Dictionary = (Dictionary<string, object>)dictionary[stName];
		    ParseStruct_SvPresent_Core(data_Dictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Flat-array form for SvPresent. Each list entry gets its own fresh instance, so nested fields
	/// such as rental_hero never carry over from one present to the next.
	/// </summary>
	public static void ParseStructArray_SvPresent(Dictionary<string, object> dictionary, string stName, ref SvPresent[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
		    List<object> st_data_list = (List<object>)dictionary[stName];
		    target = new SvPresent[st_data_list.Count];
		    int sv_index = 0;
		    foreach (object data in st_data_list)
		    {
		        target[sv_index] = new SvPresent();
		        var data_Dictionary = (Dictionary<string, object>)data;
		        ParseStruct_SvPresent_Core(data_Dictionary, ref target[sv_index], ref stringBuilder);
		        sv_index++;
		    }
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged form for SvPresent, one row per inner list.
	/// </summary>
	public static void ParseStructArrayArray_SvPresent(Dictionary<string, object> dictionary, string stName, ref SvPresent[][] target, ref StringBuilder stringBuilder)
	{

		if (dictionary.ContainsKey(stName))
		{
		    List<object> st_data_list = (List<object>)dictionary[stName];
		    target = new SvPresent[st_data_list.Count][];
		    int st_index = 0;
		    foreach (List<object> data_list in st_data_list)
		    {
		        target[st_index] = new SvPresent[data_list.Count];
		        int sv_index = 0;
		        foreach (object data in data_list)
		        {
		            target[st_index][sv_index] = new SvPresent();
		            var data_Dictionary = (Dictionary<string, object>)data;
		            ParseStruct_SvPresent_Core(data_Dictionary, ref target[st_index][sv_index], ref stringBuilder);
		            sv_index++;
		        }
		        st_index++;
		    }
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Fills a SvPresent_RentalHeroData from five integer keys and one long end_time. Only end_time
	/// is read as a 64-bit value.
	/// </summary>
	static void ParseStruct_SvPresent_RentalHeroData_Core(Dictionary<string, object> dictionary, ref SvPresent_RentalHeroData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "hero_id", ref target.hero_id, ref stringBuilder);
		ParseInt(dictionary, "rarity", ref target.rarity, ref stringBuilder);
		ParseInt(dictionary, "level", ref target.level, ref stringBuilder);
		ParseInt(dictionary, "job_level", ref target.job_level, ref stringBuilder);
		ParseInt(dictionary, "awakening_type", ref target.awakening_type, ref stringBuilder);
		ParseLong(dictionary, "end_time", ref target.end_time, ref stringBuilder);
	}

	/// <summary>
	/// Called from the SvPresent _Core method for the rental_hero key, and also usable directly.
	/// </summary>
	public static void ParseStruct_SvPresent_RentalHeroData(Dictionary<string, object> dictionary, string stName, ref SvPresent_RentalHeroData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
		    // A fresh instance means fields missing from the nested dictionary keep constructor
		    // defaults, not values from an earlier parse.
		    target = new SvPresent_RentalHeroData();
		    var data_Dictionary = (Dictionary<string, object>)dictionary[stName];
		    ParseStruct_SvPresent_RentalHeroData_Core(data_Dictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Flat-array form for SvPresent_RentalHeroData.
	/// </summary>
	public static void ParseStructArray_SvPresent_RentalHeroData(Dictionary<string, object> dictionary, string stName, ref SvPresent_RentalHeroData[] target, ref StringBuilder stringBuilder)
	{

		if (dictionary.ContainsKey(stName))
		{
		    List<object> st_data_list = (List<object>)dictionary[stName];
		    target = new SvPresent_RentalHeroData[st_data_list.Count];
		    int sv_index = 0;
		    foreach (object data in st_data_list)
		    {
		        target[sv_index] = new SvPresent_RentalHeroData();
		        var data_Dictionary = (Dictionary<string, object>)data;
		        ParseStruct_SvPresent_RentalHeroData_Core(data_Dictionary, ref target[sv_index], ref stringBuilder);
		        sv_index++;
		    }
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged form for SvPresent_RentalHeroData. Row lengths follow the inner lists.
	/// </summary>
	public static void ParseStructArrayArray_SvPresent_RentalHeroData(Dictionary<string, object> dictionary, string stName, ref SvPresent_RentalHeroData[][] target, ref StringBuilder stringBuilder)
	{

		if (dictionary.ContainsKey(stName))
		{
		    List<object> st_data_list = (List<object>)dictionary[stName];
		    target = new SvPresent_RentalHeroData[st_data_list.Count][];
		    int st_index = 0;
		    foreach (List<object> data_list in st_data_list)
		    {
		        target[st_index] = new SvPresent_RentalHeroData[data_list.Count];
		        int sv_index = 0;
		        foreach (object data in data_list)
		        {
		            target[st_index][sv_index] = new SvPresent_RentalHeroData();
		            var data_Dictionary = (Dictionary<string, object>)data;
		            ParseStruct_SvPresent_RentalHeroData_Core(data_Dictionary, ref target[st_index][sv_index], ref stringBuilder);
		            sv_index++;
		        }
		        st_index++;
		    }
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Builds a SvPvPBattleData from two nested parts: param, a single opponent record parsed
	/// below, and ships, a list converted through the SvShipAllData array parser. Neither is read
	/// as a scalar.
	/// </summary>
	static void ParseStruct_SvPvPBattleData_Core(Dictionary<string, object> dictionary, ref SvPvPBattleData target, ref StringBuilder stringBuilder)
	{
		// param goes through the single-object wrapper, so its value must be a dictionary. A
		// missing param is logged and leaves target.param as constructed.
		ParseStruct_SvOpponentParam(dictionary, "param", ref target.param, ref stringBuilder);
		// ships must be a list. An empty list gives a zero-length ships array.
		ParseStructArray_SvShipAllData(dictionary, "ships", ref target.ships, ref stringBuilder);
	}

	/// <summary>
	/// Single-object form for SvPvPBattleData. This runs the whole nested parse for opponent and
	/// ships.
	/// </summary>
	public static void ParseStruct_SvPvPBattleData(Dictionary<string, object> dictionary, string stName, ref SvPvPBattleData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
		    target = new SvPvPBattleData();
		    var data_Dictionary = (Dictionary<string, object>)dictionary[stName];
		    ParseStruct_SvPvPBattleData_Core(data_Dictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Flat-array form for SvPvPBattleData. Each element parses its own param and ships.
	/// </summary>
	public static void ParseStructArray_SvPvPBattleData(Dictionary<string, object> dictionary, string stName, ref SvPvPBattleData[] target, ref StringBuilder stringBuilder)
	{

		if (dictionary.ContainsKey(stName))
		{
		    List<object> st_data_list = (List<object>)dictionary[stName];
		    target = new SvPvPBattleData[st_data_list.Count];
		    int sv_index = 0;
		    foreach (object data in st_data_list)
		    {
		        target[sv_index] = new SvPvPBattleData();
		        var data_Dictionary = (Dictionary<string, object>)data;
		        ParseStruct_SvPvPBattleData_Core(data_Dictionary, ref target[sv_index], ref stringBuilder);
		        sv_index++;
		    }
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged form for SvPvPBattleData.
	/// </summary>
	public static void ParseStructArrayArray_SvPvPBattleData(Dictionary<string, object> dictionary, string stName, ref SvPvPBattleData[][] target, ref StringBuilder stringBuilder)
	{

		if (dictionary.ContainsKey(stName))
		{
		    List<object> st_data_list = (List<object>)dictionary[stName];
		    target = new SvPvPBattleData[st_data_list.Count][];
		    int st_index = 0;
		    foreach (List<object> data_list in st_data_list)
		    {
		        target[st_index] = new SvPvPBattleData[data_list.Count];
		        int sv_index = 0;
		        foreach (object data in data_list)
		        {
		            target[st_index][sv_index] = new SvPvPBattleData();
		            var data_Dictionary = (Dictionary<string, object>)data;
		            ParseStruct_SvPvPBattleData_Core(data_Dictionary, ref target[st_index][sv_index], ref stringBuilder);
		            sv_index++;
		        }
		        st_index++;
		    }
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Fills a SvPvPPointData from four integer keys, rank points and deco points for the win and
	/// lose outcomes. Nothing nested is read.
	/// </summary>
	static void ParseStruct_SvPvPPointData_Core(Dictionary<string, object> dictionary, ref SvPvPPointData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "win_my_rank_point", ref target.win_my_rank_point, ref stringBuilder);
		ParseInt(dictionary, "lose_my_rank_point", ref target.lose_my_rank_point, ref stringBuilder);
		ParseInt(dictionary, "win_my_deco_point", ref target.win_my_deco_point, ref stringBuilder);
		ParseInt(dictionary, "lose_my_deco_point", ref target.lose_my_deco_point, ref stringBuilder);
	}

	/// <summary>
	/// Single-object form for SvPvPPointData.
	/// </summary>
	public static void ParseStruct_SvPvPPointData(Dictionary<string, object> dictionary, string stName, ref SvPvPPointData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
		    target = new SvPvPPointData();
		    var data_Dictionary = (Dictionary<string, object>)dictionary[stName];
		    ParseStruct_SvPvPPointData_Core(data_Dictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Flat-array form for SvPvPPointData.
	/// </summary>
	public static void ParseStructArray_SvPvPPointData(Dictionary<string, object> dictionary, string stName, ref SvPvPPointData[] target, ref StringBuilder stringBuilder)
	{

		if (dictionary.ContainsKey(stName))
		{
		    List<object> st_data_list = (List<object>)dictionary[stName];
		    target = new SvPvPPointData[st_data_list.Count];
		    int sv_index = 0;
		    foreach (object data in st_data_list)
		    {
		        target[sv_index] = new SvPvPPointData();
		        var data_Dictionary = (Dictionary<string, object>)data;
		        ParseStruct_SvPvPPointData_Core(data_Dictionary, ref target[sv_index], ref stringBuilder);
		        sv_index++;
		    }
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged form for SvPvPPointData.
	/// </summary>
	public static void ParseStructArrayArray_SvPvPPointData(Dictionary<string, object> dictionary, string stName, ref SvPvPPointData[][] target, ref StringBuilder stringBuilder)
	{

		if (dictionary.ContainsKey(stName))
		{
		    List<object> st_data_list = (List<object>)dictionary[stName];
		    target = new SvPvPPointData[st_data_list.Count][];
		    int st_index = 0;
		    foreach (List<object> data_list in st_data_list)
		    {
		        target[st_index] = new SvPvPPointData[data_list.Count];
		        int sv_index = 0;
		        foreach (object data in data_list)
		        {
		            target[st_index][sv_index] = new SvPvPPointData();
		            var data_Dictionary = (Dictionary<string, object>)data;
		            ParseStruct_SvPvPPointData_Core(data_Dictionary, ref target[st_index][sv_index], ref stringBuilder);
		            sv_index++;
		        }
		        st_index++;
		    }
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Fills a SvOpponentParam with user_id, level, gold and food as integers and user_name as a
	/// string. It is reached through the param key of SvPvPBattleData.
	/// </summary>
	static void ParseStruct_SvOpponentParam_Core(Dictionary<string, object> dictionary, ref SvOpponentParam target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "user_id", ref target.user_id, ref stringBuilder);
		ParseString(dictionary, "user_name", ref target.user_name, ref stringBuilder);
		ParseInt(dictionary, "level", ref target.level, ref stringBuilder);
		ParseInt(dictionary, "gold", ref target.gold, ref stringBuilder);
		ParseInt(dictionary, "food", ref target.food, ref stringBuilder);
	}

	/// <summary>
	/// Single-object form for SvOpponentParam, the entry point used by the battle-data _Core
	/// method.
	/// </summary>
	public static void ParseStruct_SvOpponentParam(Dictionary<string, object> dictionary, string stName, ref SvOpponentParam target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
		    target = new SvOpponentParam();
		    var data_Dictionary = (Dictionary<string, object>)dictionary[stName];
		    ParseStruct_SvOpponentParam_Core(data_Dictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Flat-array form for SvOpponentParam.
	/// </summary>
	public static void ParseStructArray_SvOpponentParam(Dictionary<string, object> dictionary, string stName, ref SvOpponentParam[] target, ref StringBuilder stringBuilder)
	{

		if (dictionary.ContainsKey(stName))
		{
		    List<object> st_data_list = (List<object>)dictionary[stName];
		    target = new SvOpponentParam[st_data_list.Count];
		    int sv_index = 0;
		    foreach (object data in st_data_list)
		    {
		        target[sv_index] = new SvOpponentParam();
		        var data_Dictionary = (Dictionary<string, object>)data;
		        ParseStruct_SvOpponentParam_Core(data_Dictionary, ref target[sv_index], ref stringBuilder);
		        sv_index++;
		    }
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged form for SvOpponentParam.
	/// </summary>
	public static void ParseStructArrayArray_SvOpponentParam(Dictionary<string, object> dictionary, string stName, ref SvOpponentParam[][] target, ref StringBuilder stringBuilder)
	{

		if (dictionary.ContainsKey(stName))
		{
		    List<object> st_data_list = (List<object>)dictionary[stName];
		    target = new SvOpponentParam[st_data_list.Count][];
		    int st_index = 0;
		    foreach (List<object> data_list in st_data_list)
		    {
		        target[st_index] = new SvOpponentParam[data_list.Count];
		        int sv_index = 0;
		        foreach (object data in data_list)
		        {
		            target[st_index][sv_index] = new SvOpponentParam();
		            var data_Dictionary = (Dictionary<string, object>)data;
		            ParseStruct_SvOpponentParam_Core(data_Dictionary, ref target[st_index][sv_index], ref stringBuilder);
		            sv_index++;
		        }
		        st_index++;
		    }
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Fills a SvPvPLeaderData from five integer hero keys. The keys carry a hero_ prefix, unlike
	/// the rental-hero keys, so the two _Core methods cannot share key names.
	/// </summary>
	static void ParseStruct_SvPvPLeaderData_Core(Dictionary<string, object> dictionary, ref SvPvPLeaderData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "hero_id", ref target.hero_id, ref stringBuilder);
		ParseInt(dictionary, "hero_level", ref target.hero_level, ref stringBuilder);
		ParseInt(dictionary, "hero_rarity", ref target.hero_rarity, ref stringBuilder);
		ParseInt(dictionary, "hero_awakening", ref target.hero_awakening, ref stringBuilder);
		ParseInt(dictionary, "hero_job_level", ref target.hero_job_level, ref stringBuilder);
	}

	/// <summary>
	/// Single-object form for SvPvPLeaderData.
	/// </summary>
	public static void ParseStruct_SvPvPLeaderData(Dictionary<string, object> dictionary, string stName, ref SvPvPLeaderData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
		    target = new SvPvPLeaderData();
		    var data_Dictionary = (Dictionary<string, object>)dictionary[stName];
		    ParseStruct_SvPvPLeaderData_Core(data_Dictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Flat-array form for SvPvPLeaderData.
	/// </summary>
	public static void ParseStructArray_SvPvPLeaderData(Dictionary<string, object> dictionary, string stName, ref SvPvPLeaderData[] target, ref StringBuilder stringBuilder)
	{

		if (dictionary.ContainsKey(stName))
		{
		    List<object> st_data_list = (List<object>)dictionary[stName];
		    target = new SvPvPLeaderData[st_data_list.Count];
		    int sv_index = 0;
		    foreach (object data in st_data_list)
		    {
		        target[sv_index] = new SvPvPLeaderData();
		        var data_Dictionary = (Dictionary<string, object>)data;
		        ParseStruct_SvPvPLeaderData_Core(data_Dictionary, ref target[sv_index], ref stringBuilder);
		        sv_index++;
		    }
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Jagged form for SvPvPLeaderData. As with every wrapper here, a missing key adds one error
	/// line and leaves the target unchanged.
	/// </summary>
	public static void ParseStructArrayArray_SvPvPLeaderData(Dictionary<string, object> dictionary, string stName, ref SvPvPLeaderData[][] target, ref StringBuilder stringBuilder)
	{

		if (dictionary.ContainsKey(stName))
		{
		    List<object> st_data_list = (List<object>)dictionary[stName];
		    target = new SvPvPLeaderData[st_data_list.Count][];
		    int st_index = 0;
		    foreach (List<object> data_list in st_data_list)
		    {
		        target[st_index] = new SvPvPLeaderData[data_list.Count];
		        int sv_index = 0;
		        foreach (object data in data_list)
		        {
		            target[st_index][sv_index] = new SvPvPLeaderData();
		            var data_Dictionary = (Dictionary<string, object>)data;
		            ParseStruct_SvPvPLeaderData_Core(data_Dictionary, ref target[st_index][sv_index], ref stringBuilder);
		            sv_index++;
		        }
		        st_index++;
		    }
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}


}
