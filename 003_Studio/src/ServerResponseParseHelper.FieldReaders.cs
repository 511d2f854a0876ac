/*
 * Reads single values and lists from a decoded reply by key and writes them into the target
 * through ref. Every reader goes through Find, which logs a convert error line for a missing key
 * and leaves the target untouched, so the field keeps whatever it held before. Scalars go through
 * System.Convert with the invariant culture, and lists go through FindList and ConvertAll.
 */
using System.Collections.Generic;
using System.Text;

/// <summary>
/// The field readers that every piece calls: each reads one value of the reply by name, and a missing
/// name is logged as the other pieces log it.
/// </summary>
public partial class ServerResponseParseHelper
{
	/// <summary>The fields that every reply carries: its result code and message, and the user data that it brings along.</summary>
	public static void ParseClass_ServerWebResponse(Dictionary<string, object> dictionary, ServerWebResponse target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "res_code", ref target.res_code, ref stringBuilder);
		// res_code is required and logged when absent; res_msg and user_data are read only when
		// their keys exist, so their absence leaves no log line.
		if (dictionary.ContainsKey("res_msg")) ParseString(dictionary, "res_msg", ref target.res_msg, ref stringBuilder);
		if (dictionary.ContainsKey("user_data")) ParseStruct_UserData(dictionary, "user_data", ref target.user_data, ref stringBuilder);
	}

	public static void ParseInt(Dictionary<string, object> dictionary, string stName, ref int target, ref StringBuilder stringBuilder)
	{
		object value;
		// Convert.ToInt32 accepts strings and other numbers: "12" gives 12, the double 2.5 rounds
		// to even and gives 2, null gives 0, and a value outside the int range throws
		// OverflowException.
		if (Find(dictionary, stName, out value, ref stringBuilder)) target = System.Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture);
	}

	public static void ParseLong(Dictionary<string, object> dictionary, string stName, ref long target, ref StringBuilder stringBuilder)
	{
		object value;
		if (Find(dictionary, stName, out value, ref stringBuilder)) target = System.Convert.ToInt64(value, System.Globalization.CultureInfo.InvariantCulture);
	}

	public static void ParseSbyte(Dictionary<string, object> dictionary, string stName, ref sbyte target, ref StringBuilder stringBuilder)
	{
		object value;
		// Values outside -128 to 127 throw OverflowException.
		if (Find(dictionary, stName, out value, ref stringBuilder)) target = System.Convert.ToSByte(value, System.Globalization.CultureInfo.InvariantCulture);
	}

	public static void ParseFloat(Dictionary<string, object> dictionary, string stName, ref float target, ref StringBuilder stringBuilder)
	{
		object value;
		// The invariant culture means a string such as "1.5" is read with a dot as the decimal
		// point on any device.
		if (Find(dictionary, stName, out value, ref stringBuilder)) target = System.Convert.ToSingle(value, System.Globalization.CultureInfo.InvariantCulture);
	}

	public static void ParseString(Dictionary<string, object> dictionary, string stName, ref string target, ref StringBuilder stringBuilder)
	{
		object value;
		// A key present with a null value stores the empty string, so a string read here is never
		// null after a hit.
		if (Find(dictionary, stName, out value, ref stringBuilder)) target = value == null ? string.Empty : System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
	}

	public static void ParseIntArray(Dictionary<string, object> dictionary, string stName, ref int[] target, ref StringBuilder stringBuilder)
	{
		List<object> list;
		// ConvertAll converts each element in order into a new list and ToArray copies it, so
		// target gets a fresh array; one bad element throws before the assignment and leaves
		// target unchanged.
		if (FindList(dictionary, stName, out list, ref stringBuilder)) target = list.ConvertAll(v => System.Convert.ToInt32(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
	}

	public static void ParseLongArray(Dictionary<string, object> dictionary, string stName, ref long[] target, ref StringBuilder stringBuilder)
	{
		List<object> list;
		if (FindList(dictionary, stName, out list, ref stringBuilder)) target = list.ConvertAll(v => System.Convert.ToInt64(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
	}

	public static void ParseFloatArray(Dictionary<string, object> dictionary, string stName, ref float[] target, ref StringBuilder stringBuilder)
	{
		List<object> list;
		if (FindList(dictionary, stName, out list, ref stringBuilder)) target = list.ConvertAll(v => System.Convert.ToSingle(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
	}

	public static void ParseStringArray(Dictionary<string, object> dictionary, string stName, ref string[] target, ref StringBuilder stringBuilder)
	{
		List<object> list;
		if (FindList(dictionary, stName, out list, ref stringBuilder)) target = list.ConvertAll(v => System.Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
	}

	/// <summary>The value under stName; a missing key is logged as the other pieces log it.</summary>
	static bool Find(Dictionary<string, object> dictionary, string stName, out object value, ref StringBuilder stringBuilder)
	{
		// TryGetValue sets value to null on a miss, which satisfies the out parameter.
		if (dictionary.TryGetValue(stName, out value)) return true;
		stringBuilder.AppendLine("convert error " + stName);
		return false;
	}

	static bool FindList(Dictionary<string, object> dictionary, string stName, out List<object> list, ref StringBuilder stringBuilder)
	{
		object value;
		list = null;
		if (!Find(dictionary, stName, out value, ref stringBuilder)) return false;
		// A present key with a null value returns true with list null, so a caller must test list
		// before using it, as the guild array reader does.
		list = (List<object>)value;
		return true;
	}
}
