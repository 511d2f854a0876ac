using UnityEngine;

/// <summary>
/// Prices and counts of a gacha pack. A pack has two ways to pay (state_1, state_2); the second is
/// used while the player holds enough of what it costs (a ticket, for example), else the first.
/// </summary>
public static class GachaUtil
{
	/// <summary>
	/// True when the pack's second way to pay can be used now.
	/// </summary>
	public static bool UseGachaType2(SvGachaPack pack)
	{
		return pack.state_2 != null && pack.state_2.item_category != 0 && GetPlayableNumPerResource(pack.state_2) > 0;
	}

	/// <summary>
	/// The way to pay that a draw of this pack uses: state_2 when it can be paid, else state_1.
	/// </summary>
	public static SvGachaState GetPrimaryState_BetweenG1G2(SvGachaPack pack)
	{
		return UseGachaType2(pack) ? pack.state_2 : pack.state_1;
	}

	/// <summary>
	/// The price of one draw: the discounted point, or the point when no discount is set (-1).
	/// </summary>
	public static int GetPrice(SvGachaPack pack)
	{
		return GetStatePrice(GetPrimaryState_BetweenG1G2(pack));
	}

	/// <summary>
	/// How many draws the player's stock of the state's resource pays for.
	/// </summary>
	public static int GetPlayableNumPerResource(SvGachaState state)
	{
		int price = GetStatePrice(state);
		if (price <= 0)
		{
			return 1;
		}
		int possess;
		if (CommonUtil.IsParameter(state.item_category))
		{
			possess = CommonUtil.GetUserParam(state.item_category);
		}
		else
		{
			SvItemData item = UserDataManager.GetItemData(state.item_category, state.item_id);
			possess = (item != null ? item.num : 0);
		}
		return possess / price;
	}

	/// <summary>
	/// A pack with has_matome other than 0 draws several at once ("matome").
	/// </summary>
	public static bool IsMatomeGacha(SvGachaPack pack)
	{
		return pack.has_matome != 0;
	}

	/// <summary>
	/// How many times one press pays: once, or for a matome pack as many times as the player can
	/// pay, at most has_matome (-1: no limit).
	/// </summary>
	public static int GetMatomeNum(SvGachaPack pack)
	{
		if (!IsMatomeGacha(pack))
		{
			return 1;
		}
		int num = GetPlayableNumPerResource(GetPrimaryState_BetweenG1G2(pack));
		if (pack.has_matome > 0)
		{
			num = Mathf.Min(num, pack.has_matome);
		}
		return num;
	}

	/// <summary>
	/// True when count draws (at least one) can be paid.
	/// </summary>
	public static bool CanGacha(SvGachaPack pack, int count)
	{
		return count > 0 && GetPlayableNumPerResource(GetPrimaryState_BetweenG1G2(pack)) >= count;
	}

	private static int GetStatePrice(SvGachaState state)
	{
		return (state.discounted_point < 0 ? state.point : state.discounted_point);
	}
}
