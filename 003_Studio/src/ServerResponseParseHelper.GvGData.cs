/*
 * Turns decoded JSON dictionaries into the GvG response types. Each of the eight record types has
 * a private Core method that reads its keys onto a target. Each also has three public wrappers
 * that look up a named key and build a single value, a flat array or a jagged array from it. Every
 * path runs through the same Core, so adding a field to a type means editing only its Core. A
 * missing outer key does not throw: it appends a "convert error" line to the one StringBuilder
 * passed by ref through every call, so a response's problems collect in one log.
 */
using System.Text;
using System.Xml.Serialization;
using System.Collections.Generic;
using Facebook.MiniJSON;

public partial class ServerResponseParseHelper
{
	/// <summary>
	/// Reads the defender's six keys from an object dictionary that has already been unwrapped, in
	/// the order listed, onto target. Each helper gets the same builder, so anything it reports
	/// lands beside the caller's own lines. It is private so that only the wrappers below reach it,
	/// after they have checked the key and cast the value.
	/// </summary>
	private static void ParseStruct_SvGvGDefender_Core(
		Dictionary<string, object> dictionary, 
		ref SvGvGDefender target, ref System.Text.StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "user_id", ref target.user_id, ref stringBuilder);
		ParseInt(dictionary, "guild_id", ref target.guild_id, ref stringBuilder);
		ParseInt(dictionary, "location_id", ref target.location_id, ref stringBuilder);
		ParseInt(dictionary, "order", ref target.order, ref stringBuilder);
		ParseString(dictionary, "ship_tex", ref target.ship_tex, ref stringBuilder);
		ParseString(dictionary, "sink_tex", ref target.sink_tex, ref stringBuilder);
	}
	
	/// <summary>
	/// Wrapper for one defender nested under stName. If the key is missing it logs and returns
	/// before touching target, so the caller keeps whatever it passed in. If the key is present the
	/// old value is replaced by a fresh instance, and no field from the previous value survives.
	/// </summary>
	public static void ParseStruct_SvGvGDefender(
		Dictionary<string, object> dictionary, 
		string stName, ref SvGvGDefender target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == false) {
			// The line is "convert error " plus the key, e.g. "convert error defender" for stName
			// "defender". Lines are only appended here, never cleared, so the caller decides when
			// to read or reset the builder.
			stringBuilder.AppendLine ("convert error " + stName);
			return;
		}
		// Building the new instance before Core runs means Core fills a fresh object rather than
		// one left over from an earlier parse.
		target = new SvGvGDefender();
		
		// Precondition: the value must be a Dictionary<string, object>, the object shape MiniJSON
		// produces. Any other value makes this cast throw InvalidCastException, and nothing here
		// catches it.
		Dictionary<string, object> dictionaryValues = (Dictionary<string, object>)dictionary[stName];
		ParseStruct_SvGvGDefender_Core (dictionaryValues, ref target, ref stringBuilder);
	}
	
	/// <summary>
	/// Flat-array wrapper. The array is sized from the list's Count, so an empty JSON array yields
	/// a zero-length array, not null. Example: a list of three objects gives length 3, filled at j
	/// = 0, 1, 2.
	/// </summary>
	public static void ParseStructArray_SvGvGDefender(
		Dictionary<string, object> dictionary, 
		string stName, ref SvGvGDefender[] target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == false) {
			stringBuilder.AppendLine ("convert error " + stName);
			return;
		}
		// The value must be a List<object>, the array shape MiniJSON produces; any other value
		// makes the cast throw.
		List<object> list = (List<object>)dictionary[stName];
		target = new SvGvGDefender[list.Count];

		int j = 0;
		// foreach supplies no index, so j tracks the slot by hand, and elements keep their JSON
		// order.
		foreach (object X in list) {
			// Each slot gets its instance before Core runs, so Core always has an element to write
			// into.
			target [j] = new SvGvGDefender ();
			
			Dictionary<string, object> dictionaryValues = (Dictionary<string, object>)X;
			// Passing target[j] by ref lets Core work on the element stored in the array itself,
			// whether the type is a value or a reference type.
			ParseStruct_SvGvGDefender_Core (dictionaryValues, ref target [j], ref stringBuilder);

			j++;
		}
	}

	/// <summary>
	/// Jagged-array wrapper. The outer length comes from listLists.Count and each row is sized from
	/// its own inner list, so rows can differ. Example: [[a,b],[]] gives target.Length 2,
	/// target[0].Length 2 and target[1].Length 0.
	/// </summary>
	public static void ParseStructArrayArray_SvGvGDefender(
		Dictionary<string, object> dictionary, 
		string stName, ref SvGvGDefender[][] target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == false) {
			stringBuilder.AppendLine ("convert error " + stName);
			return;
		}
		List<object> listLists = (List<object>)dictionary[stName];
		target = new SvGvGDefender[listLists.Count][];
		
		int i = 0;
		// The typed foreach casts each outer element to List<object>. A non-array element throws
		// InvalidCastException mid-loop, and target then keeps only the rows already built.
		foreach (List<object> list in listLists) {
			target[i] = new SvGvGDefender[list.Count];
			// j resets to 0 for every row, while i advances once per row.
			int j = 0;
			foreach (object X in list) {
				target [i][j] = new SvGvGDefender ();
				
				Dictionary<string, object> dictionaryValues = (Dictionary<string, object>)X;
				ParseStruct_SvGvGDefender_Core (dictionaryValues, ref target [i][j], ref stringBuilder);
				
				j++;
			}
			i++;
		}
	}

	/// <summary>
	/// Reads a location's eleven keys: nine through ParseInt and two (texture, name) through
	/// ParseString. hide_point and is_crush are read as ints like the counts, so any yes/no reading
	/// of them happens in the consumer.
	/// </summary>
	private static void ParseStruct_SvGvGLocation_Core(
		Dictionary<string, object> dictionary, 
		ref SvGvGLocation target, ref System.Text.StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "guild_id", ref target.guild_id, ref stringBuilder);
		ParseInt(dictionary, "location_id", ref target.location_id, ref stringBuilder);
		ParseInt(dictionary, "point_max", ref target.point_max, ref stringBuilder);
		ParseInt(dictionary, "point_robbed", ref target.point_robbed, ref stringBuilder);
		ParseInt(dictionary, "ship_defeat", ref target.ship_defeat, ref stringBuilder);
		ParseInt(dictionary, "ship_max", ref target.ship_max, ref stringBuilder);
		ParseInt(dictionary, "bonus_color", ref target.bonus_color, ref stringBuilder);
		ParseString(dictionary, "texture", ref target.texture, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseInt(dictionary, "hide_point", ref target.hide_point, ref stringBuilder);
		ParseInt(dictionary, "is_crush", ref target.is_crush, ref stringBuilder);
	}
	
	/// <summary>
	/// Same lookup rules as the defender wrapper: a missing key keeps the caller's value, and a
	/// present key replaces it with a freshly parsed SvGvGLocation.
	/// </summary>
	public static void ParseStruct_SvGvGLocation(
		Dictionary<string, object> dictionary, 
		string stName, ref SvGvGLocation target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == false) {
			stringBuilder.AppendLine ("convert error " + stName);
			return;
		}
		target = new SvGvGLocation();
		
		Dictionary<string, object> dictionaryValues = (Dictionary<string, object>)dictionary[stName];
		ParseStruct_SvGvGLocation_Core (dictionaryValues, ref target, ref stringBuilder);
	}
	
	/// <summary>
	/// Flat SvGvGLocation array whose length equals the JSON list's Count. Guild parsing reuses
	/// this for its "locations" child.
	/// </summary>
	public static void ParseStructArray_SvGvGLocation(
		Dictionary<string, object> dictionary, 
		string stName, ref SvGvGLocation[] target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == false) {
			stringBuilder.AppendLine ("convert error " + stName);
			return;
		}
		List<object> list = (List<object>)dictionary[stName];
		target = new SvGvGLocation[list.Count];

		int j = 0;
		foreach (object X in list) {
			target [j] = new SvGvGLocation ();
			
			Dictionary<string, object> dictionaryValues = (Dictionary<string, object>)X;
			ParseStruct_SvGvGLocation_Core (dictionaryValues, ref target [j], ref stringBuilder);

			j++;
		}
	}

	/// <summary>
	/// Jagged SvGvGLocation array, one row per inner JSON list, with each row's length taken from
	/// that list.
	/// </summary>
	public static void ParseStructArrayArray_SvGvGLocation(
		Dictionary<string, object> dictionary, 
		string stName, ref SvGvGLocation[][] target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == false) {
			stringBuilder.AppendLine ("convert error " + stName);
			return;
		}
		List<object> listLists = (List<object>)dictionary[stName];
		target = new SvGvGLocation[listLists.Count][];
		
		int i = 0;
		foreach (List<object> list in listLists) {
			target[i] = new SvGvGLocation[list.Count];
			int j = 0;
			foreach (object X in list) {
				target [i][j] = new SvGvGLocation ();
				
				Dictionary<string, object> dictionaryValues = (Dictionary<string, object>)X;
				ParseStruct_SvGvGLocation_Core (dictionaryValues, ref target [i][j], ref stringBuilder);
				
				j++;
			}
			i++;
		}
	}

	/// <summary>
	/// Reads a member's five keys. stamina_max and stamina_crnt are copied independently, and no
	/// relation between them is enforced here.
	/// </summary>
	private static void ParseStruct_SvGvgMember_Core(
		Dictionary<string, object> dictionary, 
		ref SvGvgMember target, ref System.Text.StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "user_id", ref target.user_id, ref stringBuilder);
		ParseInt(dictionary, "guild_id", ref target.guild_id, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseInt(dictionary, "stamina_max", ref target.stamina_max, ref stringBuilder);
		ParseInt(dictionary, "stamina_crnt", ref target.stamina_crnt, ref stringBuilder);
	}
	
	/// <summary>
	/// Replaces target with a new SvGvgMember only after confirming stName exists; otherwise it
	/// only logs.
	/// </summary>
	public static void ParseStruct_SvGvgMember(
		Dictionary<string, object> dictionary, 
		string stName, ref SvGvgMember target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == false) {
			stringBuilder.AppendLine ("convert error " + stName);
			return;
		}
		target = new SvGvgMember();
		
		Dictionary<string, object> dictionaryValues = (Dictionary<string, object>)dictionary[stName];
		ParseStruct_SvGvgMember_Core (dictionaryValues, ref target, ref stringBuilder);
	}
	
	/// <summary>
	/// Flat SvGvgMember array. Guild parsing reuses this for its "members" child, so its error
	/// lines name "members".
	/// </summary>
	public static void ParseStructArray_SvGvgMember(
		Dictionary<string, object> dictionary, 
		string stName, ref SvGvgMember[] target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == false) {
			stringBuilder.AppendLine ("convert error " + stName);
			return;
		}
		List<object> list = (List<object>)dictionary[stName];
		target = new SvGvgMember[list.Count];

		int j = 0;
		foreach (object X in list) {
			target [j] = new SvGvgMember ();
			
			Dictionary<string, object> dictionaryValues = (Dictionary<string, object>)X;
			ParseStruct_SvGvgMember_Core (dictionaryValues, ref target [j], ref stringBuilder);

			j++;
		}
	}

	/// <summary>
	/// Jagged SvGvgMember array; an empty inner list gives a zero-length row.
	/// </summary>
	public static void ParseStructArrayArray_SvGvgMember(
		Dictionary<string, object> dictionary, 
		string stName, ref SvGvgMember[][] target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == false) {
			stringBuilder.AppendLine ("convert error " + stName);
			return;
		}
		List<object> listLists = (List<object>)dictionary[stName];
		target = new SvGvgMember[listLists.Count][];
		
		int i = 0;
		foreach (List<object> list in listLists) {
			target[i] = new SvGvgMember[list.Count];
			int j = 0;
			foreach (object X in list) {
				target [i][j] = new SvGvgMember ();
				
				Dictionary<string, object> dictionaryValues = (Dictionary<string, object>)X;
				ParseStruct_SvGvgMember_Core (dictionaryValues, ref target [i][j], ref stringBuilder);
				
				j++;
			}
			i++;
		}
	}

	/// <summary>
	/// Mixes scalar keys with three child arrays parsed through the public array wrappers above. A
	/// missing "locations", "defenders" or "members" key appends its own error line and leaves that
	/// field as the new guild instance holds it, and parsing still moves on to the next key.
	/// Example: a guild lacking "defenders" adds "convert error defenders" and still reads
	/// point_denominator, point_numerator and repeat_count.
	/// </summary>
	private static void ParseStruct_SvGvGGuild_Core(
		Dictionary<string, object> dictionary, 
		ref SvGvGGuild target, ref System.Text.StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "guild_id", ref target.guild_id, ref stringBuilder);
		ParseString(dictionary, "guild_name", ref target.guild_name, ref stringBuilder);
		ParseStructArray_SvGvGLocation(dictionary, "locations", ref target.locations, ref stringBuilder);
		ParseStructArray_SvGvGDefender(dictionary, "defenders", ref target.defenders, ref stringBuilder);
		ParseStructArray_SvGvgMember(dictionary, "members", ref target.members, ref stringBuilder);
		ParseInt(dictionary, "point_denominator", ref target.point_denominator, ref stringBuilder);
		ParseInt(dictionary, "point_numerator", ref target.point_numerator, ref stringBuilder);
		ParseInt(dictionary, "repeat_count", ref target.repeat_count, ref stringBuilder);
	}
	
	/// <summary>
	/// Single guild under stName. The fresh instance created below is what the child-array fields
	/// fall back to when their keys are absent.
	/// </summary>
	public static void ParseStruct_SvGvGGuild(
		Dictionary<string, object> dictionary, 
		string stName, ref SvGvGGuild target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == false) {
			stringBuilder.AppendLine ("convert error " + stName);
			return;
		}
		target = new SvGvGGuild();
		
		Dictionary<string, object> dictionaryValues = (Dictionary<string, object>)dictionary[stName];
		ParseStruct_SvGvGGuild_Core (dictionaryValues, ref target, ref stringBuilder);
	}
	
	/// <summary>
	/// Each guild element recursively builds its three child arrays. Error lines from all guilds go
	/// into one builder and name only the key, not which guild they came from.
	/// </summary>
	public static void ParseStructArray_SvGvGGuild(
		Dictionary<string, object> dictionary, 
		string stName, ref SvGvGGuild[] target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == false) {
			stringBuilder.AppendLine ("convert error " + stName);
			return;
		}
		List<object> list = (List<object>)dictionary[stName];
		target = new SvGvGGuild[list.Count];

		int j = 0;
		foreach (object X in list) {
			target [j] = new SvGvGGuild ();
			
			Dictionary<string, object> dictionaryValues = (Dictionary<string, object>)X;
			ParseStruct_SvGvGGuild_Core (dictionaryValues, ref target [j], ref stringBuilder);

			j++;
		}
	}

	/// <summary>
	/// Jagged guild array, where each row is an independent list of guilds and each guild carries
	/// its own child arrays.
	/// </summary>
	public static void ParseStructArrayArray_SvGvGGuild(
		Dictionary<string, object> dictionary, 
		string stName, ref SvGvGGuild[][] target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == false) {
			stringBuilder.AppendLine ("convert error " + stName);
			return;
		}
		List<object> listLists = (List<object>)dictionary[stName];
		target = new SvGvGGuild[listLists.Count][];
		
		int i = 0;
		foreach (List<object> list in listLists) {
			target[i] = new SvGvGGuild[list.Count];
			int j = 0;
			foreach (object X in list) {
				target [i][j] = new SvGvGGuild ();
				
				Dictionary<string, object> dictionaryValues = (Dictionary<string, object>)X;
				ParseStruct_SvGvGGuild_Core (dictionaryValues, ref target [i][j], ref stringBuilder);
				
				j++;
			}
			i++;
		}
	}

	/// <summary>
	/// Reads the my_ and en_ values as separate ints plus two strings. Nothing here relates a point
	/// to its point_max.
	/// </summary>
	private static void ParseStruct_SvGvGTermResult_Core(
		Dictionary<string, object> dictionary, 
		ref SvGvGTermResult target, ref System.Text.StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "my_point", ref target.my_point, ref stringBuilder);
		ParseInt(dictionary, "my_point_max", ref target.my_point_max, ref stringBuilder);
		ParseInt(dictionary, "my_revival", ref target.my_revival, ref stringBuilder);
		ParseInt(dictionary, "en_point", ref target.en_point, ref stringBuilder);
		ParseInt(dictionary, "en_point_max", ref target.en_point_max, ref stringBuilder);
		ParseInt(dictionary, "en_revival", ref target.en_revival, ref stringBuilder);
		ParseString(dictionary, "en_name", ref target.en_name, ref stringBuilder);
		ParseString(dictionary, "result_info_text", ref target.result_info_text, ref stringBuilder);
	}
	
	/// <summary>
	/// Single term result. Season parsing does not use this path; it goes through the array wrapper
	/// instead.
	/// </summary>
	public static void ParseStruct_SvGvGTermResult(
		Dictionary<string, object> dictionary, 
		string stName, ref SvGvGTermResult target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == false) {
			stringBuilder.AppendLine ("convert error " + stName);
			return;
		}
		target = new SvGvGTermResult();
		
		Dictionary<string, object> dictionaryValues = (Dictionary<string, object>)dictionary[stName];
		ParseStruct_SvGvGTermResult_Core (dictionaryValues, ref target, ref stringBuilder);
	}
	
	/// <summary>
	/// Flat SvGvGTermResult array. Season parsing reuses this for its "battle_result" key, so an
	/// empty list there yields a zero-length array.
	/// </summary>
	public static void ParseStructArray_SvGvGTermResult(
		Dictionary<string, object> dictionary, 
		string stName, ref SvGvGTermResult[] target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == false) {
			stringBuilder.AppendLine ("convert error " + stName);
			return;
		}
		List<object> list = (List<object>)dictionary[stName];
		target = new SvGvGTermResult[list.Count];

		int j = 0;
		foreach (object X in list) {
			target [j] = new SvGvGTermResult ();
			
			Dictionary<string, object> dictionaryValues = (Dictionary<string, object>)X;
			ParseStruct_SvGvGTermResult_Core (dictionaryValues, ref target [j], ref stringBuilder);

			j++;
		}
	}

	/// <summary>
	/// Jagged SvGvGTermResult array sized row by row from the inner lists.
	/// </summary>
	public static void ParseStructArrayArray_SvGvGTermResult(
		Dictionary<string, object> dictionary, 
		string stName, ref SvGvGTermResult[][] target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == false) {
			stringBuilder.AppendLine ("convert error " + stName);
			return;
		}
		List<object> listLists = (List<object>)dictionary[stName];
		target = new SvGvGTermResult[listLists.Count][];
		
		int i = 0;
		foreach (List<object> list in listLists) {
			target[i] = new SvGvGTermResult[list.Count];
			int j = 0;
			foreach (object X in list) {
				target [i][j] = new SvGvGTermResult ();
				
				Dictionary<string, object> dictionaryValues = (Dictionary<string, object>)X;
				ParseStruct_SvGvGTermResult_Core (dictionaryValues, ref target [i][j], ref stringBuilder);
				
				j++;
			}
			i++;
		}
	}

	/// <summary>
	/// Reads battle_result through the term-result array wrapper above, rewards through
	/// ParseStructArray_SvItemData, and rank as an int. The three keys are independent, so a
	/// missing one does not stop the others.
	/// </summary>
	private static void ParseStruct_SvGvGSeasonResult_Core(
		Dictionary<string, object> dictionary, 
		ref SvGvGSeasonResult target, ref System.Text.StringBuilder stringBuilder)
	{
		ParseStructArray_SvGvGTermResult(dictionary, "battle_result", ref target.battle_result, ref stringBuilder);
		ParseStructArray_SvItemData(dictionary, "rewards", ref target.rewards, ref stringBuilder);
		ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
	}
	
	/// <summary>
	/// Single season result. The new instance supplies battle_result and rewards whenever their
	/// keys are absent.
	/// </summary>
	public static void ParseStruct_SvGvGSeasonResult(
		Dictionary<string, object> dictionary, 
		string stName, ref SvGvGSeasonResult target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == false) {
			stringBuilder.AppendLine ("convert error " + stName);
			return;
		}
		target = new SvGvGSeasonResult();
		
		Dictionary<string, object> dictionaryValues = (Dictionary<string, object>)dictionary[stName];
		ParseStruct_SvGvGSeasonResult_Core (dictionaryValues, ref target, ref stringBuilder);
	}
	
	/// <summary>
	/// Flat SvGvGSeasonResult array; each element parses its own nested term results and rewards.
	/// </summary>
	public static void ParseStructArray_SvGvGSeasonResult(
		Dictionary<string, object> dictionary, 
		string stName, ref SvGvGSeasonResult[] target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == false) {
			stringBuilder.AppendLine ("convert error " + stName);
			return;
		}
		List<object> list = (List<object>)dictionary[stName];
		target = new SvGvGSeasonResult[list.Count];

		int j = 0;
		foreach (object X in list) {
			target [j] = new SvGvGSeasonResult ();
			
			Dictionary<string, object> dictionaryValues = (Dictionary<string, object>)X;
			ParseStruct_SvGvGSeasonResult_Core (dictionaryValues, ref target [j], ref stringBuilder);

			j++;
		}
	}

	/// <summary>
	/// Jagged SvGvGSeasonResult array; rows are built in JSON order and the outer index i advances
	/// per row.
	/// </summary>
	public static void ParseStructArrayArray_SvGvGSeasonResult(
		Dictionary<string, object> dictionary, 
		string stName, ref SvGvGSeasonResult[][] target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == false) {
			stringBuilder.AppendLine ("convert error " + stName);
			return;
		}
		List<object> listLists = (List<object>)dictionary[stName];
		target = new SvGvGSeasonResult[listLists.Count][];
		
		int i = 0;
		foreach (List<object> list in listLists) {
			target[i] = new SvGvGSeasonResult[list.Count];
			int j = 0;
			foreach (object X in list) {
				target [i][j] = new SvGvGSeasonResult ();
				
				Dictionary<string, object> dictionaryValues = (Dictionary<string, object>)X;
				ParseStruct_SvGvGSeasonResult_Core (dictionaryValues, ref target [i][j], ref stringBuilder);
				
				j++;
			}
			i++;
		}
	}

	/// <summary>
	/// Copies five string keys as sent; no texture or sound is looked up here.
	/// </summary>
	private static void ParseStruct_SvGvGMap_Core(
		Dictionary<string, object> dictionary, 
		ref SvGvGMap target, ref System.Text.StringBuilder stringBuilder)
	{
		ParseString(dictionary, "defence_map_tex", ref target.defence_map_tex, ref stringBuilder);
		ParseString(dictionary, "attack_map_tex", ref target.attack_map_tex, ref stringBuilder);
		ParseString(dictionary, "provision_bgm", ref target.provision_bgm, ref stringBuilder);
		ParseString(dictionary, "battle_bgm", ref target.battle_bgm, ref stringBuilder);
		ParseString(dictionary, "result_bgm", ref target.result_bgm, ref stringBuilder);
	}
	
	/// <summary>
	/// Single map value, created fresh only when stName exists.
	/// </summary>
	public static void ParseStruct_SvGvGMap(
		Dictionary<string, object> dictionary, 
		string stName, ref SvGvGMap target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == false) {
			stringBuilder.AppendLine ("convert error " + stName);
			return;
		}
		target = new SvGvGMap();
		
		Dictionary<string, object> dictionaryValues = (Dictionary<string, object>)dictionary[stName];
		ParseStruct_SvGvGMap_Core (dictionaryValues, ref target, ref stringBuilder);
	}
	
	/// <summary>
	/// Flat SvGvGMap array whose length equals the JSON list's Count.
	/// </summary>
	public static void ParseStructArray_SvGvGMap(
		Dictionary<string, object> dictionary, 
		string stName, ref SvGvGMap[] target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == false) {
			stringBuilder.AppendLine ("convert error " + stName);
			return;
		}
		List<object> list = (List<object>)dictionary[stName];
		target = new SvGvGMap[list.Count];

		int j = 0;
		foreach (object X in list) {
			target [j] = new SvGvGMap ();
			
			Dictionary<string, object> dictionaryValues = (Dictionary<string, object>)X;
			ParseStruct_SvGvGMap_Core (dictionaryValues, ref target [j], ref stringBuilder);

			j++;
		}
	}

	/// <summary>
	/// Jagged SvGvGMap array following the same row-by-row sizing.
	/// </summary>
	public static void ParseStructArrayArray_SvGvGMap(
		Dictionary<string, object> dictionary, 
		string stName, ref SvGvGMap[][] target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == false) {
			stringBuilder.AppendLine ("convert error " + stName);
			return;
		}
		List<object> listLists = (List<object>)dictionary[stName];
		target = new SvGvGMap[listLists.Count][];
		
		int i = 0;
		foreach (List<object> list in listLists) {
			target[i] = new SvGvGMap[list.Count];
			int j = 0;
			foreach (object X in list) {
				target [i][j] = new SvGvGMap ();
				
				Dictionary<string, object> dictionaryValues = (Dictionary<string, object>)X;
				ParseStruct_SvGvGMap_Core (dictionaryValues, ref target [i][j], ref stringBuilder);
				
				j++;
			}
			i++;
		}
	}

	/// <summary>
	/// Reads a battle log's twenty-one keys: two longs, fourteen ints, three strings and two ship
	/// arrays. Every key is attempted in sequence regardless of earlier failures.
	/// </summary>
	private static void ParseStruct_SvGvgBattleLog_Core(
		Dictionary<string, object> dictionary, 
		ref SvGvgBattleLog target, ref System.Text.StringBuilder stringBuilder)
	{
		// log_id goes through ParseLong, as battle_date does below. A ref argument must match the
		// field's type exactly, so switching either to ParseInt would also mean changing the
		// field's type.
		ParseLong(dictionary, "log_id", ref target.log_id, ref stringBuilder);
		ParseInt(dictionary, "location_id", ref target.location_id, ref stringBuilder);
		ParseInt(dictionary, "round", ref target.round, ref stringBuilder);
		ParseInt(dictionary, "user_id", ref target.user_id, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseInt(dictionary, "level", ref target.level, ref stringBuilder);
		ParseInt(dictionary, "total_get_point", ref target.total_get_point, ref stringBuilder);
		ParseInt(dictionary, "is_attack", ref target.is_attack, ref stringBuilder);
		ParseInt(dictionary, "is_succeed", ref target.is_succeed, ref stringBuilder);
		ParseInt(dictionary, "hero_id", ref target.hero_id, ref stringBuilder);
		ParseInt(dictionary, "hero_rarity", ref target.hero_rarity, ref stringBuilder);
		ParseInt(dictionary, "hero_level", ref target.hero_level, ref stringBuilder);
		ParseInt(dictionary, "hero_job_level", ref target.hero_job_level, ref stringBuilder);
		ParseInt(dictionary, "hero_awakening", ref target.hero_awakening, ref stringBuilder);
		ParseInt(dictionary, "is_new", ref target.is_new, ref stringBuilder);
		ParseLong(dictionary, "battle_date", ref target.battle_date, ref stringBuilder);
		// The same ship-array parser runs twice under different keys into separate fields, so a
		// missing "enemy" logs "convert error enemy" without affecting party.
		ParseStructArray_SvShipAllData(dictionary, "party", ref target.party, ref stringBuilder);
		ParseStructArray_SvShipAllData(dictionary, "enemy", ref target.enemy, ref stringBuilder);
		ParseString(dictionary, "replay_cmd", ref target.replay_cmd, ref stringBuilder);
		ParseInt(dictionary, "can_replay", ref target.can_replay, ref stringBuilder);
		ParseString(dictionary, "enemy_name", ref target.enemy_name, ref stringBuilder);
	}
	
	/// <summary>
	/// Single battle log; like the others it leaves target untouched when stName is absent.
	/// </summary>
	public static void ParseStruct_SvGvgBattleLog(
		Dictionary<string, object> dictionary, 
		string stName, ref SvGvgBattleLog target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == false) {
			stringBuilder.AppendLine ("convert error " + stName);
			return;
		}
		target = new SvGvgBattleLog();
		
		Dictionary<string, object> dictionaryValues = (Dictionary<string, object>)dictionary[stName];
		ParseStruct_SvGvgBattleLog_Core (dictionaryValues, ref target, ref stringBuilder);
	}
	
	/// <summary>
	/// Flat SvGvgBattleLog array. Each entry builds two nested ship arrays, so the parse cost grows
	/// with both the log count and the party sizes.
	/// </summary>
	public static void ParseStructArray_SvGvgBattleLog(
		Dictionary<string, object> dictionary, 
		string stName, ref SvGvgBattleLog[] target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == false) {
			stringBuilder.AppendLine ("convert error " + stName);
			return;
		}
		List<object> list = (List<object>)dictionary[stName];
		target = new SvGvgBattleLog[list.Count];

		int j = 0;
		foreach (object X in list) {
			target [j] = new SvGvgBattleLog ();
			
			Dictionary<string, object> dictionaryValues = (Dictionary<string, object>)X;
			ParseStruct_SvGvgBattleLog_Core (dictionaryValues, ref target [j], ref stringBuilder);

			j++;
		}
	}

	/// <summary>
	/// Jagged SvGvgBattleLog array; a non-list outer element throws partway, after earlier rows are
	/// already stored in target.
	/// </summary>
	public static void ParseStructArrayArray_SvGvgBattleLog(
		Dictionary<string, object> dictionary, 
		string stName, ref SvGvgBattleLog[][] target, ref System.Text.StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName) == false) {
			stringBuilder.AppendLine ("convert error " + stName);
			return;
		}
		List<object> listLists = (List<object>)dictionary[stName];
		target = new SvGvgBattleLog[listLists.Count][];
		
		int i = 0;
		foreach (List<object> list in listLists) {
			target[i] = new SvGvgBattleLog[list.Count];
			int j = 0;
			foreach (object X in list) {
				target [i][j] = new SvGvgBattleLog ();
				
				Dictionary<string, object> dictionaryValues = (Dictionary<string, object>)X;
				ParseStruct_SvGvgBattleLog_Core (dictionaryValues, ref target [i][j], ref stringBuilder);
				
				j++;
			}
			i++;
		}
	}

}
