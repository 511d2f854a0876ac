/*
 * Converts deserialized server responses into typed quest, reward, item, ship, hero-level and
 * crew-level records; the responses arrive as trees of string-keyed dictionaries and object lists.
 * Each record type has a private Core that fills an existing record from one flat object by
 * calling field parsers. Public wrappers look up a key in a parent object and build a single
 * record, an array, a jagged array or an id-keyed dictionary, and each of them hands every element
 * to the Core. Composite Cores call other types' wrappers, so ships pull in level arrays and
 * reward packs pull in item arrays. A missing key appends a "convert error" line to the shared
 * StringBuilder and leaves the target unchanged, but a value of the wrong shape makes a cast
 * throw.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;


/// <summary>
/// サーバーレスポンスを話すデータを作成するヘルパークラス
/// </summary>
public partial class ServerResponseParseHelper
{
    // SvQuestData
    public static void ParseStructDictionary_SvQuestData(Dictionary<string, object> dictionary, string stName, ref Dictionary<int, SvQuestData> target, ref StringBuilder stringBuilder)
    {
        // Only the key's presence is tested. A key mapped to null passes this check, and the
        // foreach below then throws on the null list instead of logging.
        if (dictionary.ContainsKey(stName))
        {
            // The value must already be a List<object>. Any other type throws InvalidCastException
            // here rather than adding a line to the builder.
            List<object> list = (List<object>)dictionary[stName];
            // A new dictionary replaces whatever the caller passed in, so entries from an earlier
            // response never mix with this one. The old container survives only when the key is
            // absent.
            target = new Dictionary<int, SvQuestData>();
            int i = 0;
            foreach (object value in list)
            {
                SvQuestData temp = new SvQuestData();
                Dictionary<string, object> dictionary2 = (Dictionary<string, object>)value;
                // The key used below is read from temp.id, which is only known after the Core has
                // filled temp. Parsing must therefore come before the insert.
                ParseStruct_SvQuestData_Core(dictionary2, ref temp, ref stringBuilder);
                // The indexer is used rather than Add, so duplicate ids do not throw and the later
                // element wins. For example, elements with ids 3, 8, 3 give two entries, and key 3
                // holds the third element.
                target[temp.id] = temp;
                i++;
            }
        }
        else
        {
            // The missing key is reported by name and parsing goes on. The caller's target keeps
            // whatever it held before, which may be null if it was never set.
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    // SvQuestRewardPackData
    private static void ParseStruct_SvQuestRewardPackData_Core(Dictionary<string, object> dictionary, ref SvQuestRewardPackData target, ref StringBuilder stringBuilder)
    {
        // The Core writes into a record its caller has already created. Nested wrappers share the
        // same builder, so a missing list logs only "convert error reward_list" and does not say
        // which pack it belonged to.
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        // Each element of reward_list goes through the SvItemData array wrapper below and from
        // there through the SvItemData Core.
        ParseStructArray_SvItemData(dictionary, "reward_list", ref target.reward_list, ref stringBuilder);
    }
    public static void ParseStruct_SvQuestRewardPackData(Dictionary<string, object> dictionary, string stName, ref SvQuestRewardPackData target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            // The target is replaced before the cast on the next line. If that cast throws, the
            // caller's variable already holds the new, empty record, because it is passed by ref.
            target = new SvQuestRewardPackData();
            // The value must be a single nested object. A JSON-style list here throws
            // InvalidCastException.
            Dictionary<string, object> dictionary2 = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SvQuestRewardPackData_Core(dictionary2, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    public static void ParseStructArray_SvQuestRewardPackData(Dictionary<string, object> dictionary, string stName, ref SvQuestRewardPackData[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            // The array is sized from the list's count before any element is parsed. An empty list
            // yields a zero-length array, not null, and three elements give length 3.
            target = new SvQuestRewardPackData[list.Count];
            int i = 0;
            foreach (object value in list)
            {
                // Every slot gets a new record first, and passing target[i] by ref lets the Core
                // write into that array slot directly.
                target[i] = new SvQuestRewardPackData();
                // An element that is not an object throws partway through the loop. The target is
                // then left as a partly filled array whose later slots were never created.
                Dictionary<string, object> dictionary2 = (Dictionary<string, object>)value;
                ParseStruct_SvQuestRewardPackData_Core(dictionary2, ref target[i], ref stringBuilder);
                i++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    public static void ParseStructArrayArray_SvQuestRewardPackData(Dictionary<string, object> dictionary, string stName, ref SvQuestRewardPackData[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            // The outer array gets one row per inner list. For input [[a,b],[c]], the outer length
            // is 2 and the rows have lengths 2 and 1.
            target = new SvQuestRewardPackData[list.Count][];
            int i = 0;
            // Declaring the loop variable as List<object> makes foreach cast each element. A bare
            // object in the outer list throws InvalidCastException.
            foreach (List<object> v in list)
            {
                // Each row is sized from its own inner list, so rows may differ in length, and an
                // empty inner list gives an empty row.
                target[i] = new SvQuestRewardPackData[v.Count];
                // j restarts at zero for every row while i advances once per row, which keeps
                // target[i][j] aligned with the source positions.
                int j = 0;
                foreach (object value in v)
                {
                    target[i][j] = new SvQuestRewardPackData();
                    Dictionary<string, object> dictionary2 = (Dictionary<string, object>)value;
                    ParseStruct_SvQuestRewardPackData_Core(dictionary2, ref target[i][j], ref stringBuilder);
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

    // SvItemData
    private static void ParseStruct_SvItemData_Core(Dictionary<string, object> dictionary, ref SvItemData target, ref StringBuilder stringBuilder)
    {
        // All six item fields come from the same flat object. Five are integers and param is read
        // as a string.
        ParseInt(dictionary, "category", ref target.category, ref stringBuilder);
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        ParseInt(dictionary, "num", ref target.num, ref stringBuilder);
        ParseInt(dictionary, "max", ref target.max, ref stringBuilder);
        ParseInt(dictionary, "total_num", ref target.total_num, ref stringBuilder);
        ParseString(dictionary, "param", ref target.param, ref stringBuilder);
    }
    /// <summary>
    /// The SvFixedItemData Core uses this single-record form to read its nested "reward" object.
    /// </summary>
    public static void ParseStruct_SvItemData(Dictionary<string, object> dictionary, string stName, ref SvItemData target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            // As with the other single-record wrappers, the new record is assigned before the cast
            // on the next line can fail.
            target = new SvItemData();
            Dictionary<string, object> dictionary2 = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SvItemData_Core(dictionary2, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    /// <summary>
    /// The SvQuestRewardPackData Core calls this for reward_list, so a pack's items are rebuilt as
    /// a new array on every parse.
    /// </summary>
    public static void ParseStructArray_SvItemData(Dictionary<string, object> dictionary, string stName, ref SvItemData[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            // Zero elements give an empty array, so callers can iterate without a null check when
            // the key is present.
            target = new SvItemData[list.Count];
            int i = 0;
            foreach (object value in list)
            {
                target[i] = new SvItemData();
                Dictionary<string, object> dictionary2 = (Dictionary<string, object>)value;
                ParseStruct_SvItemData_Core(dictionary2, ref target[i], ref stringBuilder);
                i++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    /// <summary>
    /// This is the jagged form for item lists nested two deep, and it follows the same per-row
    /// sizing as the other jagged wrappers.
    /// </summary>
    public static void ParseStructArrayArray_SvItemData(Dictionary<string, object> dictionary, string stName, ref SvItemData[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new SvItemData[list.Count][];
            int i = 0;
            // An element of the outer list that is not itself a list throws here before its row is
            // created.
            foreach (List<object> v in list)
            {
                target[i] = new SvItemData[v.Count];
                int j = 0;
                foreach (object value in v)
                {
                    target[i][j] = new SvItemData();
                    Dictionary<string, object> dictionary2 = (Dictionary<string, object>)value;
                    ParseStruct_SvItemData_Core(dictionary2, ref target[i][j], ref stringBuilder);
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

    // SvQuestRewardFixedData
    private static void ParseStruct_SvQuestRewardFixedData_Core(Dictionary<string, object> dictionary, ref SvQuestRewardFixedData target, ref StringBuilder stringBuilder)
    {
        // Fixed rewards nest three levels deep: this record holds a list of fixed items, and each
        // fixed item holds one SvItemData under "reward".
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        // The list goes through the SvFixedItemData array wrapper, which sends each element
        // through the SvFixedItemData Core.
        ParseStructArray_SvFixedItemData(dictionary, "reward_fixed_list", ref target.reward_fixed_list, ref stringBuilder);
    }
    public static void ParseStruct_SvQuestRewardFixedData(Dictionary<string, object> dictionary, string stName, ref SvQuestRewardFixedData target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            // The target is replaced before the cast, so a bad value leaves the caller holding an
            // empty record and an exception.
            target = new SvQuestRewardFixedData();
            Dictionary<string, object> dictionary2 = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SvQuestRewardFixedData_Core(dictionary2, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    public static void ParseStructArray_SvQuestRewardFixedData(Dictionary<string, object> dictionary, string stName, ref SvQuestRewardFixedData[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            // The array length equals the list count, so an empty list gives an empty array.
            target = new SvQuestRewardFixedData[list.Count];
            int i = 0;
            foreach (object value in list)
            {
                target[i] = new SvQuestRewardFixedData();
                Dictionary<string, object> dictionary2 = (Dictionary<string, object>)value;
                // The Core receives the slot by ref, so the fields it sets land in the array
                // element itself.
                ParseStruct_SvQuestRewardFixedData_Core(dictionary2, ref target[i], ref stringBuilder);
                i++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    public static void ParseStructArrayArray_SvQuestRewardFixedData(Dictionary<string, object> dictionary, string stName, ref SvQuestRewardFixedData[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            // Outer rows are created one per inner list, and each row is sized as it is reached.
            target = new SvQuestRewardFixedData[list.Count][];
            int i = 0;
            foreach (List<object> v in list)
            {
                // Rows are independent and can have different lengths, including zero.
                target[i] = new SvQuestRewardFixedData[v.Count];
                int j = 0;
                foreach (object value in v)
                {
                    target[i][j] = new SvQuestRewardFixedData();
                    Dictionary<string, object> dictionary2 = (Dictionary<string, object>)value;
                    ParseStruct_SvQuestRewardFixedData_Core(dictionary2, ref target[i][j], ref stringBuilder);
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

    // SvFixedItemData
    private static void ParseStruct_SvFixedItemData_Core(Dictionary<string, object> dictionary, ref SvFixedItemData target, ref StringBuilder stringBuilder)
    {
        // slot_no and is_fixed are both read as integers, so is_fixed is stored as a number rather
        // than a bool.
        ParseInt(dictionary, "slot_no", ref target.slot_no, ref stringBuilder);
        // reward is a single nested object, parsed through the SvItemData single-record wrapper.
        // If the key is absent, "convert error reward" is logged and reward is left as it was.
        ParseStruct_SvItemData(dictionary, "reward", ref target.reward, ref stringBuilder);
        ParseInt(dictionary, "is_fixed", ref target.is_fixed, ref stringBuilder);
    }
    public static void ParseStruct_SvFixedItemData(Dictionary<string, object> dictionary, string stName, ref SvFixedItemData target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            // A new record replaces the caller's value as soon as the key is found.
            target = new SvFixedItemData();
            Dictionary<string, object> dictionary2 = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SvFixedItemData_Core(dictionary2, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    public static void ParseStructArray_SvFixedItemData(Dictionary<string, object> dictionary, string stName, ref SvFixedItemData[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            // This array wrapper is what the SvQuestRewardFixedData Core uses for
            // reward_fixed_list.
            target = new SvFixedItemData[list.Count];
            int i = 0;
            foreach (object value in list)
            {
                target[i] = new SvFixedItemData();
                Dictionary<string, object> dictionary2 = (Dictionary<string, object>)value;
                ParseStruct_SvFixedItemData_Core(dictionary2, ref target[i], ref stringBuilder);
                i++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    public static void ParseStructArrayArray_SvFixedItemData(Dictionary<string, object> dictionary, string stName, ref SvFixedItemData[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            // For [[x],[y,z]] this allocates two rows, of lengths 1 and 2.
            target = new SvFixedItemData[list.Count][];
            int i = 0;
            foreach (List<object> v in list)
            {
                // Each row's length comes from its own inner list.
                target[i] = new SvFixedItemData[v.Count];
                int j = 0;
                foreach (object value in v)
                {
                    target[i][j] = new SvFixedItemData();
                    Dictionary<string, object> dictionary2 = (Dictionary<string, object>)value;
                    ParseStruct_SvFixedItemData_Core(dictionary2, ref target[i][j], ref stringBuilder);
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

    // SvShipData
    private static void ParseStruct_SvShipData_Core(Dictionary<string, object> dictionary, ref SvShipData target, ref StringBuilder stringBuilder)
    {
        // The ship Core mixes integers, floats, a string, two integer arrays and a nested array of
        // level records. The call order only decides the order of any lines added to the builder.
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        ParseInt(dictionary, "mass", ref target.mass, ref stringBuilder);
        ParseInt(dictionary, "speed", ref target.speed, ref stringBuilder);
        // bounciness and, further down, fighting are the only floating-point fields of a ship.
        ParseFloat(dictionary, "bounciness", ref target.bounciness, ref stringBuilder);
        ParseString(dictionary, "ship_name", ref target.ship_name, ref stringBuilder);
        // level_max and num_max are integer arrays, not scalars.
        ParseIntArray(dictionary, "level_max", ref target.level_max, ref stringBuilder);
        ParseIntArray(dictionary, "num_max", ref target.num_max, ref stringBuilder);
        // The level list is built by the SvShipLevelData array wrapper further down, so every
        // level element goes through the SvShipLevelData Core.
        ParseStructArray_SvShipLevelData(dictionary, "level", ref target.level, ref stringBuilder);
        ParseInt(dictionary, "color", ref target.color, ref stringBuilder);
        ParseFloat(dictionary, "fighting", ref target.fighting, ref stringBuilder);
        ParseInt(dictionary, "drawing_id", ref target.drawing_id, ref stringBuilder);
    }
    public static void ParseStruct_SvShipData(Dictionary<string, object> dictionary, string stName, ref SvShipData target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            // The caller's ship is replaced before the cast is checked.
            target = new SvShipData();
            Dictionary<string, object> dictionary2 = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SvShipData_Core(dictionary2, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    public static void ParseStructArray_SvShipData(Dictionary<string, object> dictionary, string stName, ref SvShipData[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            // An empty ship list gives a zero-length array, not null.
            target = new SvShipData[list.Count];
            int i = 0;
            foreach (object value in list)
            {
                target[i] = new SvShipData();
                Dictionary<string, object> dictionary2 = (Dictionary<string, object>)value;
                // A ship with a malformed level list throws from inside this Core, which aborts
                // the whole array.
                ParseStruct_SvShipData_Core(dictionary2, ref target[i], ref stringBuilder);
                i++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    public static void ParseStructArrayArray_SvShipData(Dictionary<string, object> dictionary, string stName, ref SvShipData[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            // This is the jagged form for ships: one row per inner list.
            target = new SvShipData[list.Count][];
            int i = 0;
            foreach (List<object> v in list)
            {
                // Each row is sized independently, and an empty inner list yields an empty row.
                target[i] = new SvShipData[v.Count];
                int j = 0;
                foreach (object value in v)
                {
                    target[i][j] = new SvShipData();
                    Dictionary<string, object> dictionary2 = (Dictionary<string, object>)value;
                    ParseStruct_SvShipData_Core(dictionary2, ref target[i][j], ref stringBuilder);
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
    /// <summary>
    /// This builds ships keyed by their parsed id, the same way quests are keyed above.
    /// </summary>
    public static void ParseStructDictionary_SvShipData(Dictionary<string, object> dictionary, string stName, ref Dictionary<int, SvShipData> target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            target = new Dictionary<int, SvShipData>();
            int i = 0;
            foreach (object value in list)
            {
                SvShipData temp = new SvShipData();
                Dictionary<string, object> dictionary2 = (Dictionary<string, object>)value;
                // The ship, including its levels, is fully parsed before its id is read for the
                // key.
                ParseStruct_SvShipData_Core(dictionary2, ref temp, ref stringBuilder);
                // When ids repeat, the later ship overwrites the earlier one. For example, three
                // ships with ids 1, 2, 1 leave two entries.
                target[temp.id] = temp;
                i++;
            }
        }
        else
        {
            // On a missing key, the caller's dictionary, or null, stays in place.
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    // SvShipLevelData
    private static void ParseStruct_SvShipLevelData_Core(Dictionary<string, object> dictionary, ref SvShipLevelData target, ref StringBuilder stringBuilder)
    {
        // Each level record has eight integer fields and one integer array, obj_list. All of them
        // are read from one flat object.
        ParseInt(dictionary, "level_id", ref target.level_id, ref stringBuilder);
        ParseInt(dictionary, "gold", ref target.gold, ref stringBuilder);
        ParseInt(dictionary, "req_drawings", ref target.req_drawings, ref stringBuilder);
        ParseInt(dictionary, "time", ref target.time, ref stringBuilder);
        ParseIntArray(dictionary, "obj_list", ref target.obj_list, ref stringBuilder);
        ParseInt(dictionary, "gold_max", ref target.gold_max, ref stringBuilder);
        ParseInt(dictionary, "food_max", ref target.food_max, ref stringBuilder);
        ParseInt(dictionary, "plunder_gold_max", ref target.plunder_gold_max, ref stringBuilder);
        ParseInt(dictionary, "plunder_food_max", ref target.plunder_food_max, ref stringBuilder);
    }
    public static void ParseStruct_SvShipLevelData(Dictionary<string, object> dictionary, string stName, ref SvShipLevelData target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            // A new level record replaces the caller's value before the cast.
            target = new SvShipLevelData();
            Dictionary<string, object> dictionary2 = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SvShipLevelData_Core(dictionary2, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    public static void ParseStructArray_SvShipLevelData(Dictionary<string, object> dictionary, string stName, ref SvShipLevelData[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            // The SvShipData Core uses this for its "level" field, one record per list element.
            target = new SvShipLevelData[list.Count];
            int i = 0;
            foreach (object value in list)
            {
                target[i] = new SvShipLevelData();
                Dictionary<string, object> dictionary2 = (Dictionary<string, object>)value;
                // Passing the slot by ref makes the Core fill the array element in place.
                ParseStruct_SvShipLevelData_Core(dictionary2, ref target[i], ref stringBuilder);
                i++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    public static void ParseStructArrayArray_SvShipLevelData(Dictionary<string, object> dictionary, string stName, ref SvShipLevelData[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            // Outer rows are created per inner list of level objects.
            target = new SvShipLevelData[list.Count][];
            int i = 0;
            foreach (List<object> v in list)
            {
                // Row lengths follow the inner lists, so they may differ.
                target[i] = new SvShipLevelData[v.Count];
                int j = 0;
                foreach (object value in v)
                {
                    target[i][j] = new SvShipLevelData();
                    Dictionary<string, object> dictionary2 = (Dictionary<string, object>)value;
                    ParseStruct_SvShipLevelData_Core(dictionary2, ref target[i][j], ref stringBuilder);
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

    // SvHeroLevelData
    private static void ParseStruct_SvHeroLevelData_Core(Dictionary<string, object> dictionary, ref SvHeroLevelData target, ref StringBuilder stringBuilder)
    {
        // A hero level holds just two integers: level_id and req_exp.
        ParseInt(dictionary, "level_id", ref target.level_id, ref stringBuilder);
        ParseInt(dictionary, "req_exp", ref target.req_exp, ref stringBuilder);
    }
    public static void ParseStruct_SvHeroLevelData(Dictionary<string, object> dictionary, string stName, ref SvHeroLevelData target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            // The new record is assigned before the nested object is cast.
            target = new SvHeroLevelData();
            Dictionary<string, object> dictionary2 = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SvHeroLevelData_Core(dictionary2, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    public static void ParseStructArray_SvHeroLevelData(Dictionary<string, object> dictionary, string stName, ref SvHeroLevelData[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            // The length matches the list count, and an empty list gives an empty array.
            target = new SvHeroLevelData[list.Count];
            int i = 0;
            foreach (object value in list)
            {
                target[i] = new SvHeroLevelData();
                Dictionary<string, object> dictionary2 = (Dictionary<string, object>)value;
                // Each element must be an object, or the loop throws with later slots unfilled.
                ParseStruct_SvHeroLevelData_Core(dictionary2, ref target[i], ref stringBuilder);
                i++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    public static void ParseStructArrayArray_SvHeroLevelData(Dictionary<string, object> dictionary, string stName, ref SvHeroLevelData[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            // For [[a],[b,c,d]], the outer length is 2 and the rows have lengths 1 and 3.
            target = new SvHeroLevelData[list.Count][];
            int i = 0;
            foreach (List<object> v in list)
            {
                // Each row is sized from its own inner list.
                target[i] = new SvHeroLevelData[v.Count];
                int j = 0;
                foreach (object value in v)
                {
                    target[i][j] = new SvHeroLevelData();
                    Dictionary<string, object> dictionary2 = (Dictionary<string, object>)value;
                    ParseStruct_SvHeroLevelData_Core(dictionary2, ref target[i][j], ref stringBuilder);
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

    // SvCrewLevelData
    private static void ParseStruct_SvCrewLevelData_Core(Dictionary<string, object> dictionary, ref SvCrewLevelData target, ref StringBuilder stringBuilder)
    {
        // A crew level holds four integers: level_id and three requirement values.
        ParseInt(dictionary, "level_id", ref target.level_id, ref stringBuilder);
        ParseInt(dictionary, "req_food", ref target.req_food, ref stringBuilder);
        ParseInt(dictionary, "req_food_lv", ref target.req_food_lv, ref stringBuilder);
        ParseInt(dictionary, "req_food_fire", ref target.req_food_fire, ref stringBuilder);
    }
    public static void ParseStruct_SvCrewLevelData(Dictionary<string, object> dictionary, string stName, ref SvCrewLevelData target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            // The caller's record is replaced as soon as the key is found.
            target = new SvCrewLevelData();
            Dictionary<string, object> dictionary2 = (Dictionary<string, object>)dictionary[stName];
            ParseStruct_SvCrewLevelData_Core(dictionary2, ref target, ref stringBuilder);
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    public static void ParseStructArray_SvCrewLevelData(Dictionary<string, object> dictionary, string stName, ref SvCrewLevelData[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            // Array length equals the list count, so an empty list gives an empty array.
            target = new SvCrewLevelData[list.Count];
            int i = 0;
            foreach (object value in list)
            {
                target[i] = new SvCrewLevelData();
                Dictionary<string, object> dictionary2 = (Dictionary<string, object>)value;
                // The Core writes through the ref into the array slot.
                ParseStruct_SvCrewLevelData_Core(dictionary2, ref target[i], ref stringBuilder);
                i++;
            }
        }
        else
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    public static void ParseStructArrayArray_SvCrewLevelData(Dictionary<string, object> dictionary, string stName, ref SvCrewLevelData[][] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName))
        {
            List<object> list = (List<object>)dictionary[stName];
            // One outer row is created per inner list.
            target = new SvCrewLevelData[list.Count][];
            int i = 0;
            foreach (List<object> v in list)
            {
                // Rows are sized individually, and an empty inner list gives an empty row.
                target[i] = new SvCrewLevelData[v.Count];
                int j = 0;
                foreach (object value in v)
                {
                    target[i][j] = new SvCrewLevelData();
                    Dictionary<string, object> dictionary2 = (Dictionary<string, object>)value;
                    ParseStruct_SvCrewLevelData_Core(dictionary2, ref target[i][j], ref stringBuilder);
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

    // SvCrewRarityData
    private static void ParseStruct_SvCrewRarityData_Core(Dictionary<string, object> dictionary, ref SvCrewRarityData target, ref StringBuilder stringBuilder)
    {
        // A rarity record has an integer rarity_id followed by two floating-point coefficients,
        // all read from one flat object into a record the caller has already created.
        ParseInt(dictionary, "rarity_id", ref target.rarity_id, ref stringBuilder);
        ParseFloat(dictionary, "level_up_coefficient", ref target.level_up_coefficient, ref stringBuilder);
        ParseFloat(dictionary, "fire_coefficient", ref target.fire_coefficient, ref stringBuilder);
    }

}
