// ====================================================================================================
//
// 共通処理クラス
//
// ====================================================================================================


using UnityEngine;
using System;

/// <summary>
/// 共通処理クラス
/// </summary>
public static class CommonUtil
{
	/// <summary>
	/// プレゼントボックスを開きます	?
	/// </summary>
	public static void OpenDialog_SentPresentBox()
	{
		// Opens the dialog with no callbacks for when it opens or closes.
		DialogMessage.Open( DIALOG_KIND.COMMON_SENT_PRESENTBOX, null, null );
	}


	/// <summary>
	/// 残り時間を取得
	/// </summary>
	public static string GetTimeLeftMessage(long time_left)
	{
		string message = string.Empty;
		string text = string.Empty;
		// time_left is in milliseconds. The format is chosen by the largest whole unit.
		TimeSpan span = TimeSpan.FromMilliseconds(time_left);
		// For example, 90,000,000 ms is 1 day and 1 hour, so the day and hour text is used.
		// 3,000,000 ms is 50 minutes, so the minute text is used. Anything under a minute shows 0
		// minutes.
		if (1 <= span.Days)
		{
			message = Localization.Get("COMMON_TIME_LEFT_DAY_HOUR");
			text = string.Format(message, span.Days, span.Hours);
		}
		else if (1 <= span.Hours)
		{
			message = Localization.Get("COMMON_TIME_LEFT_HOUR_MIN");
			text = string.Format(message, span.Hours, span.Minutes);
		}
		else
		{
			message = Localization.Get("COMMON_TIME_LEFT_MIN");
			text = string.Format(message, span.Minutes);
		}
		return text;
	}

	/// <summary>
	/// Item_Defのパラメータかどうかを判定する
	/// </summary>
	public static bool IsParameter( int item_def )
	{
		if( item_def == (int) ItemDef.ID.GOLD			||
			item_def == (int) ItemDef.ID.FOOD			||
			item_def == (int) ItemDef.ID.CP				||
			item_def == (int) ItemDef.ID.GA_COST		||
			item_def == (int) ItemDef.ID.PVP_COST		||
			item_def == (int) ItemDef.ID.VIP_POINT		||
			item_def == (int) ItemDef.ID.PERIDOT_POINT	||
			item_def == (int) ItemDef.ID.TRAVEL_POINT	||
			item_def == (int) ItemDef.ID.FREE_GACHA_POINT	||
			item_def == (int) ItemDef.ID.STAMINA
			)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// パラメータを返します
	/// </summary>
	public static int GetUserParam( int item_def )
	{
		// CP is read from the Cp data rather than from Param, and unlisted ids return 0.
		switch( item_def )
		{
			// パラメータが取得可能な共通アイコン
			case (int)ItemDef.ID.STAMINA:			return UserDataManager.Param.stamina;
			case (int)ItemDef.ID.GOLD:				return UserDataManager.Param.gold;
			case (int)ItemDef.ID.FOOD:				return UserDataManager.Param.food;
			case (int)ItemDef.ID.CP:				return UserDataManager.Cp.cp_total;
			case (int)ItemDef.ID.GA_COST:			return UserDataManager.Param.ga_cost;
			case (int)ItemDef.ID.PVP_COST:			return UserDataManager.Param.pvp_cost;
			case (int)ItemDef.ID.FREE_GACHA_POINT:	return UserDataManager.Param.free_gacha_point;
			case (int)ItemDef.ID.PERIDOT_POINT:		return UserDataManager.Param.peridot_point;
			case (int)ItemDef.ID.TRAVEL_POINT:		return UserDataManager.Param.travel_point;
			case (int)ItemDef.ID.VIP_POINT:			return UserDataManager.Param.vip_point;
			case (int)ItemDef.ID.DECO_POINT:		return UserDataManager.Param.deco_point;
		}

		return 0;
	}
}
