/*
 * Shows a row of treasure-box icons for a guild siege battle and animates each box as it is
 * gained. SetList builds the row, playing the first get_num icons as already got, and AddTreasure
 * later marks the next unmarked icon and plays the star effect. Init and Exec do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ギルド攻城戦の宝箱アイコン.
/// </summary>
public class UIGvGTreasureIcon : BtlUIComponent
{
	private const string IconName = "icon_gvg_treasure_box";

	[SerializeField]
	private UIGrid 		m_grid;

	[SerializeField]
	private GameObject 	m_prefab;

	[SerializeField]
	private Animation 	m_star_get_anim;

	[SerializeField]
	private UISprite	m_anim_icon;

	[SerializeField]
	private UILabel		m_label;

	public class TreasureIcon
	{
		/// <summary>
		/// インデックス.
		/// </summary>
		public int m_index;

		public GameObject m_obj;
		
		public bool m_got;

		public void AddTreasure()
		{
			m_got = true;
			m_obj.GetComponent<Animation>().Play("BattleGvgItemGet");
		}
	}

	private List< TreasureIcon> m_icon_list;

	public override void Init()
	{}

	public override void Exec()
	{}

	/// <summary>
	/// 宝箱リスト更新.
	/// </summary>
	public void SetList( int max_num, int get_num)
	{
		m_icon_list = new List< TreasureIcon>();
		// For example, max_num 5 and get_num 2 give icons 0 and 1 played as got, while icons 2 to
		// 4 wait for AddTreasure.
		for( int i= 0; i < max_num; ++i ) {
			bool get = i < get_num;
			TreasureIcon icon = CreateIcon( i, get);
			m_icon_list.Add( icon);
			if( get) {
				icon.AddTreasure();
			}
		}
		
		m_grid.repositionNow = true;
	}

	private TreasureIcon CreateIcon( int index, bool got)
	{
		GameObject obj = GameObject.Instantiate( m_prefab) as GameObject;
		obj.transform.parent = m_grid.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;

		TreasureIcon icon = new TreasureIcon();
		icon.m_index = index;
		icon.m_obj = obj;
		icon.m_got = got;

		return icon;
	}

	/// <summary>
	/// 宝箱追加.
	/// </summary>
	public void AddTreasure()
	{
		// 演出用アイコン変更
		m_anim_icon.spriteName = IconName;
		
		// 演出用文字列
		m_label.text = Localization.Get( "BTL_GVG_GET_TREASURE");

		if( m_icon_list != null) {
			
			// アニメ表示
			for( int i=0; i < m_icon_list.Count; ++i ) {
				// Each call takes only the first unmarked icon. If the list is null or every icon
				// is already got, only the sprite and the label change.
				if( m_icon_list[ i].m_got == false) {
					m_icon_list[ i].AddTreasure();
					m_star_get_anim.gameObject.SetActive( true);
					m_star_get_anim.Stop();
					m_star_get_anim.Play();
					break;
				}
			}
		}
	}
}
