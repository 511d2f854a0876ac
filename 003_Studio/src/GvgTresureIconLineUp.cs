/*
 * Shows a location's treasure points as a row of icons in a UIGrid, bright for points still held
 * and dimmed for points already taken. Setup reads the hide flag from the server location data. It
 * then either shows the row with one button sprite or hides it with the other. SetIcons redraws
 * the row and does nothing while points are hidden. Every icon is a clone of one hidden template
 * sprite.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 整列するようになった財宝アイコン
/// </summary>
public class GvgTresureIconLineUp : MonoBehaviour 
{
	/// <summary>
	/// ポイント非表示状態か
	/// false:通常表示 | true:ポイント非表示
	/// </summary>
	public bool IsHide { get { return hide_point; } }

	/// <summary>
	/// ポイントを非表示状態にするか
	/// false:通常表示 | true:ポイント非表示
	/// </summary>
	private bool hide_point;

	[SerializeField] private UIGrid m_grid;
	[SerializeField] private UISprite m_icon;
	[SerializeField] private UILabel m_label;
	[SerializeField] private GameObject m_list_root;
	[SerializeField] private UIButton m_button;

	private const string SYMBOL_ICON_BG = "map_symbol_icon_gvg_02";
	private const string SYMBOL_ICON_BG_ENEMY = "map_symbol_icon_gvg";

	private List<UISprite> m_icon_list;


	void Awake ()
	{
		m_icon_list = new List<UISprite>();
		// The template is kept under this object and deactivated so it never shows itself;
		// CreateIcon activates each clone.
		m_icon.transform.parent = this.transform;
		m_icon.gameObject.SetActive(false);
	}

	/// <summary>
	/// 財宝の呼び出し
	/// </summary>
	/// <param name="location_data">Location data.</param>
	public void Setup(SvGvGLocation location_data)
	{
		// ポイント非表示フラグ
		hide_point = location_data.hide_point == 1;
		if (!hide_point) {
			m_list_root.SetActive(true);
			m_button.normalSprite = SYMBOL_ICON_BG;
			// 財宝ポイントの上限・獲得済み
			SetIcons(location_data.point_max, location_data.point_robbed);
		}
		else {
			m_list_root.SetActive(false);
			m_button.normalSprite = SYMBOL_ICON_BG_ENEMY;
		}
	}

	/// <summary>
	/// 財宝ポイントセット
	/// </summary>
	/// <param name="point_max"></param>
	/// <param name="point_robbed"></param>
	public void SetIcons(int point_max, int point_robbed)
	{
		if (hide_point) {
			return;
		}

		// This is the number of points not yet taken. For example, point_max 5 and point_robbed 2
		// give 3, so icons 0 to 2 are white and icons 3 to 4 are dimmed.
		int all_num = point_max - point_robbed;

		for (int i = 0; i < point_max; ++i) {
			// An existing grid child at i is reused. A null result means the row is shorter, so a
			// new clone is added. Children past point_max are left as they are.
			Transform tf = m_grid.GetChild(i);
			UISprite sprite = null;

			if (tf != null) {
				sprite = tf.GetComponent<UISprite>();
			}
			else {
				sprite = CreateIcon();
				m_grid.AddChild(sprite.transform);
				sprite.transform.localScale = Vector3.one;
				sprite.transform.localPosition = Vector3.zero;
				sprite.transform.localRotation = Quaternion.identity;
			}

			// Dividing Color.gray by 2 also halves alpha, which gives a darker, half-transparent
			// icon.
			var color = (i >= all_num) ? Color.gray / 2f : Color.white;
			sprite.color = color;
			m_icon_list.Add(sprite);
		}
		m_grid.enabled = true;
		// Repositioning lays out any icons that were just added.
		m_grid.repositionNow = true;
	}

	private void RemoveIcons()
	{
		if (m_icon_list != null) {
			foreach (var icon in m_icon_list) {
				Destroy(icon.gameObject);
			}
			m_icon_list.Clear();
		}
	}


	private UISprite CreateIcon()
	{
		GameObject obj = Instantiate(m_icon.gameObject) as GameObject;
		obj.SetActive(true);
		UISprite icon = obj.GetComponent<UISprite>();

		return icon;
	}
}
