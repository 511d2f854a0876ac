/*
 * Fills one toggle row for an enemy and reports the row's value to a callback whenever the row
 * becomes selected. Set chooses the background, check and icon sprites: when both flags are true
 * the boss style wins over the treasure style, and normal rows hide the icon.
 */
using UnityEngine;

public class EnemyListButton : MonoBehaviour
{
	public UIToggle m_toggle;
	public UILabel m_name;
	public UILabel m_power;
	public GameObject m_icon;
	public UISprite m_icon_bg;
	public UISprite m_bg;
	public UISprite m_check_bg;

	private int m_value;
	private System.Action<int> m_value_changed;

	private string BOSS_BG = "tab_bg_06";
	private string NORMAL_BG = "tab_bg_04";
	private string TREASURE_BG = "tab_bg_08";

	private string BOSS_CHECK_BG = "tab_bg_05";
	private string NORMAL_CHECK_BG = "tab_bg_03";
	private string TREASURE_CHECK_BG = "tab_bg_07";

	private string TREASURE_ICON_BG = "gvg_box";
	private string BOSS_ICON_BG = "icon_boss";

	public void Set(string name, int power, bool is_boss, bool is_treasure, int group, int value, bool selected, System.Action<int> change)
	{
		m_name.text = name;
		// The localized template receives the power as its {0} argument.
		m_power.text = string.Format(Localization.Get("GULID_CHAIN_SORTIE_ENEMY_POWER_LIST"), power.ToString());
		m_value = value;

		m_toggle.group = group;
		m_toggle.value = selected;

		m_value_changed = change;

		if (is_boss) 
		{
			m_icon.SetActive (true);
			m_bg.spriteName = BOSS_BG;
			m_check_bg.spriteName = BOSS_CHECK_BG;
			m_icon_bg.spriteName = BOSS_ICON_BG;
		} else if (is_treasure)
		{
			m_icon.SetActive (true);
			m_bg.spriteName = TREASURE_BG;
			m_check_bg.spriteName = TREASURE_CHECK_BG;
			m_icon_bg.spriteName = TREASURE_ICON_BG;
		} else 
		{
			m_icon.SetActive (false);
			m_bg.spriteName = NORMAL_BG;
			m_check_bg.spriteName = NORMAL_CHECK_BG;
		}

		// OnChange is attached only after the initial selected state and the callback are stored.
		EventDelegate.Add(m_toggle.onChange, OnChange);
	}

	/// <summary>
	/// Only a switch to on is reported; turning off inside a toggle group is ignored, so each newly
	/// selected value reaches the callback once.
	/// </summary>
	void OnChange()
	{
		if (m_toggle.value == true && m_value_changed != null)
		{
			m_value_changed(m_value);
		}
	}
}
