/*
 * Fills shop reply objects from a decoded reply held as a string-keyed dictionary, with one
 * coroutine per reply type. Each coroutine first has ParseClass_ServerWebResponse read the common
 * fields. It then reads its own fields key by key and yields null after each step, so whoever
 * steps the enumerator can spread the work out. Nested objects and lists go through the
 * ParseStruct_ and ParseStructArray_ readers. Those readers check for the key, build fresh targets
 * and hand each inner dictionary to a _Core reader for its fields.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// The readers of the shop replies (scout, point shops, premium items, presents received), in the
/// shape of the other pieces: each reads its fields from the reply's dictionary by name.
/// </summary>
public partial class ServerResponseParseHelper
{
	/// <summary>
	/// Fields are read in the listed order, one per step. A caller that stops stepping early leaves
	/// the later fields, such as is_renewed and reset_cp, as they were.
	/// </summary>
	public static IEnumerator ParseClass_GameGetUserScoutLineupResponse(Dictionary<string, object> dictionary, GameGetUserScoutLineupResponse target)
	{
		// The builder lives only for this call. The "convert error" lines appended to it are never
		// returned or logged, so a missing key shows up only as an unchanged field.
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		ParseLong(dictionary, "refresh_unix_time", ref target.refresh_unix_time, ref sb);
		yield return null;
		ParseStructArray_SvUserScoutItemData(dictionary, "scout_items", ref target.scout_items, ref sb);
		yield return null;
		ParseStructArray_SvUserCrewData(dictionary, "scout_crew_datas", ref target.scout_crew_datas, ref sb);
		yield return null;
		ParseStructArray_SvUserPremiumItemData(dictionary, "premium_items", ref target.premium_items, ref sb);
		yield return null;
		ParseInt(dictionary, "is_renewed", ref target.is_renewed, ref sb);
		yield return null;
		ParseInt(dictionary, "reset_cp", ref target.reset_cp, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Reads the same lineup pieces as the get reply, but not refresh_unix_time, premium_items or
	/// is_renewed, so those fields of the target are never touched here.
	/// </summary>
	public static IEnumerator ParseClass_GameResetUserScoutLineupResponse(Dictionary<string, object> dictionary, GameResetUserScoutLineupResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		ParseStructArray_SvUserScoutItemData(dictionary, "scout_items", ref target.scout_items, ref sb);
		yield return null;
		ParseStructArray_SvUserCrewData(dictionary, "scout_crew_datas", ref target.scout_crew_datas, ref sb);
		yield return null;
		ParseInt(dictionary, "reset_cp", ref target.reset_cp, ref sb);
		yield return null;
		yield break;
	}

	public static IEnumerator ParseClass_GameScoutUserHeroResponse(Dictionary<string, object> dictionary, GameScoutUserHeroResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		ParseStruct_SvUserHeroData(dictionary, "hero", ref target.hero, ref sb);
		yield return null;
		yield break;
	}

	public static IEnumerator ParseClass_GameScoutUserCrewResponse(Dictionary<string, object> dictionary, GameScoutUserCrewResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		ParseStruct_SvUserCrewData(dictionary, "crew", ref target.crew, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Reads only the common fields, as do the decoration and GA purchase readers below.
	/// </summary>
	public static IEnumerator ParseClass_GameScoutUserItemResponse(Dictionary<string, object> dictionary, GameScoutUserItemResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		yield break;
	}

	public static IEnumerator ParseClass_GameScoutUseWantedPosterResponse(Dictionary<string, object> dictionary, GameScoutUseWantedPosterResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		ParseStruct_SvUserHeroData(dictionary, "hero", ref target.hero, ref sb);
		yield return null;
		ParseStruct_SvItemData(dictionary, "used_item", ref target.used_item, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Unlike the other readers, items is parsed inline here. An absent key writes no "convert
	/// error" line and leaves target.items as it was. The whole list is read within one step, so a
	/// long list is not spread over steps.
	/// </summary>
	public static IEnumerator ParseClass_GameGetPointShopLineupResponse(Dictionary<string, object> dictionary, GameGetPointShopLineupResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		if (dictionary.ContainsKey("items"))
		{
			// A value that is not a List<object>, or an element that is not a Dictionary<string,
			// object>, throws InvalidCastException and ends the coroutine.
			List<object> list = (List<object>)dictionary["items"];
			// An empty list gives a zero-length array, not null. A list of three entries gives
			// three elements in list order.
			target.items = new SvUserPubShopItem[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				var item = (Dictionary<string, object>)list[i];
				target.items[i] = new SvUserPubShopItem();
				ParseInt(item, "index", ref target.items[i].index, ref sb);
				ParseInt(item, "lineup_id", ref target.items[i].lineup_id, ref sb);
				ParseInt(item, "item_type", ref target.items[i].item_type, ref sb);
				ParseInt(item, "item_id", ref target.items[i].item_id, ref sb);
				ParseInt(item, "item_num", ref target.items[i].item_num, ref sb);
				ParseInt(item, "price", ref target.items[i].price, ref sb);
			}
		}
		yield return null;
		yield break;
	}

	public static IEnumerator ParseClass_GamePurchaseDecorationPointShopItemResponse(Dictionary<string, object> dictionary, GamePurchaseDecorationPointShopItemResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		yield break;
	}

	public static IEnumerator ParseClass_GamePurchaseGaShopItemResponse(Dictionary<string, object> dictionary, GamePurchaseGaShopItemResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		yield break;
	}

	public static IEnumerator ParseClass_GamePurchasePremiumItemResponse(Dictionary<string, object> dictionary, GamePurchasePremiumItemResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		ParseStruct_SvUserPremiumItemData(dictionary, "result", ref target.result, ref sb);
		yield return null;
		yield break;
	}

	public static IEnumerator ParseClass_GameReceivePresentResponse(Dictionary<string, object> dictionary, GameReceivePresentResponse target)
	{
		StringBuilder sb = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;
		ParseStructArray_SvPresent(dictionary, "presents", ref target.presents, ref sb);
		yield return null;
		yield break;
	}

	/// <summary>
	/// Assigns a fresh object only when the key exists, then fills it through the _Core reader.
	/// When the key is absent it records the name and keeps the old target, so a reused target can
	/// keep data from an earlier reply.
	/// </summary>
	public static void ParseStruct_SvUserCrewData(Dictionary<string, object> dictionary, string stName, ref SvUserCrewData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SvUserCrewData();
			// A non-null value of any other type throws InvalidCastException here, while a null
			// value passes the cast as null.
			ParseStruct_SvUserCrewData_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	public static void ParseStruct_SvUserPremiumItemData(Dictionary<string, object> dictionary, string stName, ref SvUserPremiumItemData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SvUserPremiumItemData();
			ParseStruct_SvUserPremiumItemData_Core((Dictionary<string, object>)dictionary[stName], ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Replaces target with a new array as long as the list and fills each element through the
	/// _Core reader. An absent key records the name and leaves the old array in place.
	/// </summary>
	public static void ParseStructArray_SvUserScoutItemData(Dictionary<string, object> dictionary, string stName, ref SvUserScoutItemData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SvUserScoutItemData[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				target[i] = new SvUserScoutItemData();
				ParseStruct_SvUserScoutItemData_Core((Dictionary<string, object>)list[i], ref target[i], ref stringBuilder);
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// Reads nine fields of one scout item, with param_id the only long. It makes no key check of
	/// its own and leaves all reporting to the per-field readers, which share the caller's builder.
	/// </summary>
	static void ParseStruct_SvUserScoutItemData_Core(Dictionary<string, object> dictionary, ref SvUserScoutItemData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "index", ref target.index, ref stringBuilder);
		ParseInt(dictionary, "lineup_id", ref target.lineup_id, ref stringBuilder);
		ParseLong(dictionary, "param_id", ref target.param_id, ref stringBuilder);
		ParseInt(dictionary, "item_type", ref target.item_type, ref stringBuilder);
		ParseInt(dictionary, "num", ref target.num, ref stringBuilder);
		ParseInt(dictionary, "scout_category_type", ref target.scout_category_type, ref stringBuilder);
		ParseInt(dictionary, "resource_type", ref target.resource_type, ref stringBuilder);
		ParseInt(dictionary, "group_id", ref target.group_id, ref stringBuilder);
		ParseInt(dictionary, "price", ref target.price, ref stringBuilder);
	}
}
