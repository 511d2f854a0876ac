/*
 * Drives the PvP button. Start sets the label and the click handler. Update shows the PvP cost
 * and, when a ticket maximum exists, the battle-ticket cost. A click either closes the sortie
 * window and fetches an opponent, or opens the PvP selection window.
 */
using UnityEngine;


public class PvPButton : MonoBehaviour
{
	public UIEventListener m_pvp_button;
	public UILabel m_pvp_label;
	public UICustomLabel m_pvp_cost;

	void Start()
	{
		m_pvp_button.onClick = new UIEventListener.VoidDelegate(OnClickPvPButton);
		m_pvp_label.text = Localization.Get("MAP_UI_PVP");
		if (m_pvp_cost)
		{
			m_pvp_cost.SetTagText(string.Empty);
		}
	}

	/// <summary>
	/// The cached values let Update rebuild the text only on change. They start at 0, so if every
	/// value is 0 the blank text set in Start remains.
	/// </summary>
	int m_prev_pvp_cost = 0;
	int m_prev_pvp_cost_max = 0;
	int m_prev_ga_cost = 0;
	int m_prev_ga_cost_max = 0;

	// Update is called once per frame
	void Update()
	{
		if (m_pvp_cost)
		{
			if (UserDataManager.Param.pvp_cost != m_prev_pvp_cost ||
				UserDataManager.Param.pvp_cost_max != m_prev_pvp_cost_max ||
				UserDataManager.Param.ga_cost != m_prev_ga_cost ||
				UserDataManager.Param.ga_cost_max != m_prev_ga_cost_max)
			{
				m_pvp_cost.SetTagText("<icon=font_pvp_icon_20>" + UserDataManager.Param.pvp_cost + "/" + UserDataManager.Param.pvp_cost_max +
									  (UserDataManager.Param.ga_cost_max == 0 ? string.Empty : "\n<icon=font_item_battle_ticket_icon_20>" + UserDataManager.Param.ga_cost + "/" + UserDataManager.Param.ga_cost_max));
				m_prev_pvp_cost = UserDataManager.Param.pvp_cost;
				m_prev_pvp_cost_max = UserDataManager.Param.pvp_cost_max;
				m_prev_ga_cost = UserDataManager.Param.ga_cost;
				m_prev_ga_cost_max = UserDataManager.Param.ga_cost_max;
			}
		}
	}

	void OnClickPvPButton(GameObject go)
	{
		if (SortieSelectWindow.Instance != null)
		{
			SortieSelectWindow.CloseWindow();
			BtlStart.GetPvPOpponent(false);
		}
		else
		{
			PvPBattleSelectWindow.Open(null);
		}
	}


}
