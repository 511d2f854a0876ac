/*
 * Base class for the battle panel that shows the points for a win and for a loss. Init fills the
 * two titles, the two values and the icon from overridable getters, but only in PvP or GA battles;
 * otherwise the labels keep their prefab contents. Subclasses supply the points and the icon, and
 * the titles default to shared localized strings.
 */
using UnityEngine;

/// <summary>
/// PvPの獲得ポイントを表示する.
/// </summary>
public abstract class UIPvPPointInfo : BtlUIComponent
{
	[SerializeField]
	protected UILabel m_win_title;

	[SerializeField]
	protected UILabel m_lose_title;
	
	[SerializeField]
	protected UILabel m_win_point;
	
	[SerializeField]
	protected UILabel m_lose_point;
	
	[SerializeField]
	protected UISprite m_icon;
	
	public override void Init()
	{
		if( ( BtlMain.GetBtlMain().IsPvPBattle() || BtlMain.GetBtlMain().IsGABattle()) ) {
			m_win_title.text = GetWinTitle();
			m_lose_title.text = GetLoseTitle();
			m_win_point.text = GetWinPoint();
			m_lose_point.text = GetLosePoint();
			m_icon.spriteName = GetIconSpriteName();
		}
	}

	public override void Exec()
	{}
	
	public void SetActive( bool is_active)
	{
		gameObject.SetActive( is_active);
	}

	/// <summary>
	/// 勝利.
	/// </summary>
	protected abstract string GetWinPoint();

	/// <summary>
	/// 敗北.
	/// </summary>
	protected abstract string GetLosePoint();
	
	/// <summary>
	/// アイコン名
	/// </summary>
	protected abstract string GetIconSpriteName();

	protected virtual string GetWinTitle()
	{
		return Localization.Get( "PVP_POINT_WIN");
	}

	protected virtual string GetLoseTitle()
	{
		return Localization.Get( "PVP_POINT_LOSE");
	}
}
