/*
 * Sets up the hero sort filter buttons and the owned-hero count label.
 */
using UnityEngine;

// フィルタ
public class HeroListFilterTab : MonoBehaviour {

	[SerializeField]
	private UILabel m_count_label;                  // 所持数

	[SerializeField]
	private FilterTypeButton[] m_filter_type_buttons;

	private string m_num_format = "{0}/{1}";

	public void SetButtons(System.Action<int> onSort) {
		var btn_names = System.Enum.GetNames(typeof(SortWorkHero.HeroSortCondition));
		for (int i = 0; i < m_filter_type_buttons.Length; i++) {
			// Button i gets the localized name of the i-th sort condition and value i, with only
			// the first button initially on. The enum needs at least as many names as there are
			// buttons.
			m_filter_type_buttons[i].Set(Localization.Get(btn_names[i]), 1, i, i == 0, onSort);
		}

		// 所持数設定
		m_count_label.text = string.Format(m_num_format, UserDataManager.Heroes.Count, UserDataManager.Param.hero_max);
	}
}
