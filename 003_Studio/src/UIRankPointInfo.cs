/*
 * Fills the point panel with the player's rank points for winning and for losing, taken from the
 * battle start data, and uses the arena icon in GA battles.
 */
using UnityEngine;

/// <summary>
/// 勝っても負けても獲得ランクPが変わらないので専用にした.
/// </summary>
public class UIRankPointInfo : UIPvPPointInfo
{
	private const string SPRITE_NAME_PVP = "icon_rank";
	private const string SPRITE_NAME_GD = "icon_rank_arena";
	
	protected override string GetWinPoint()
	{
		// Returns empty text when either the start data or its point data is missing.
		if( GameWork.s_btl_start_data != null
		   	&& GameWork.s_btl_start_data.pvp_point_data != null) {
			return GameWork.s_btl_start_data.pvp_point_data.win_my_rank_point.ToString();
		}
		return string.Empty;
	}
			
	protected override string GetLosePoint()
	{
		if( GameWork.s_btl_start_data != null
		   	&& GameWork.s_btl_start_data.pvp_point_data != null) {
			return GameWork.s_btl_start_data.pvp_point_data.lose_my_rank_point.ToString();
		}
		return string.Empty;
	}

	protected override string GetIconSpriteName()
	{
		return ( BtlMain.GetBtlMain().IsGABattle()) ? SPRITE_NAME_GD : SPRITE_NAME_PVP;
	}
}
