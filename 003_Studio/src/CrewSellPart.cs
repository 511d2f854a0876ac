using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Letting crew go in the crew setting window: the multi select button switches the crew list to
/// choosing several (up to CREW_SELLING_MAX), the auto select button chooses the weakest crew on no
/// hero, and the sell button (or the list's OK) asks, with the food the release costs, before the
/// release is sent.
/// </summary>
public class CrewSellPart : MonoBehaviour
{
	public enum SelectMode
	{
		None,
		Sell,
	}

	[SerializeField] private UIButton m_multi_select_button;
	[SerializeField] private UIButton m_auto_select_button;
	[SerializeField] private UIButton m_sell_button;

	public SelectMode m_select_mode = SelectMode.None;

	private CrewSettingCrewPart m_crew_part;

	public GameObject MultiSelectButton { get { return m_multi_select_button.gameObject; } }
	public GameObject AutoSelectButton { get { return m_auto_select_button.gameObject; } }

	public void Setup(CrewSettingCrewPart crew_part)
	{
		m_crew_part = crew_part;
		UIEventListener.Get(m_multi_select_button.gameObject).onClick = OnMultiSelectButton;
		UIEventListener.Get(m_auto_select_button.gameObject).onClick = OnAutoSelectButton;
		UIEventListener.Get(m_sell_button.gameObject).onClick = OnSellButton;
		crew_part.CrewList.SelectOpt.eventAccept = OnSellAccept;
		SetMode(SelectMode.None);
	}

	/// <summary>
	/// A crew of the list was tapped while choosing: the list has marked it; the sell button follows
	/// the choice.
	/// </summary>
	public void SelectCrewIcon(CrewIcon icon)
	{
		m_sell_button.isEnabled = SelectedIDs().Length > 0;
	}

	/// <summary>
	/// Asks to let the crew go for their release cost; on Yes the release is sent.
	/// </summary>
	public void SellConfirm(long[] user_crew_ids)
	{
		int cost = user_crew_ids.Sum(id => Mathf.Max(0, CrewUtil.GetReleaseCost(id)));
		string names = string.Join("\n", user_crew_ids.Where(id => UserDataManager.Crews.ContainsKey(id)).Select(id => UserDataManager.Crews[id].name));
		DialogMessage.Open(DialogBase.Type.NoYes, names + "\n" + SimFunc.GetResourcesStr(cost), Localization.Get("CREW_SET_FIRE"),
			Localization.Get("DIALOG_BUTTON_YES"), Localization.Get("DIALOG_BUTTON_NO"), null,
			(WindowResponse.Reply reply) => {
				if (reply == WindowResponse.Reply.Yes) {
					m_crew_part.CloseCrewInfo();
					SetMode(SelectMode.None);
					CrewSettingWindow.Instance.Dialog.Send(GameReleaseUserCrewRequest.Create(user_crew_ids));
				}
			});
	}

	private void SetMode(SelectMode mode)
	{
		m_select_mode = mode;
		m_crew_part.CrewList.ChangeSelectMax(mode == SelectMode.Sell);
		m_auto_select_button.gameObject.SetActive(mode == SelectMode.Sell);
		m_sell_button.gameObject.SetActive(mode == SelectMode.Sell);
		m_sell_button.isEnabled = false;
	}

	private void OnMultiSelectButton(GameObject go)
	{
		SeManager.PlaySelect();
		m_crew_part.CloseCrewInfo();
		SetMode(m_select_mode == SelectMode.Sell ? SelectMode.None : SelectMode.Sell);
	}

	/// <summary>
	/// Chooses the crew on no hero, lowest rarity and level first, up to the most that can go at once.
	/// </summary>
	private void OnAutoSelectButton(GameObject go)
	{
		var option = m_crew_part.CrewList.SelectOpt;
		option.OnClearClicked(null);
		var free = m_crew_part.CrewList.Crews.Where(c => c.UserData.user_hero_id == 0)
			.OrderBy(c => c.UserData.rarity).ThenBy(c => c.UserData.level).Take(option.m_select_max);
		foreach (var crew in free) {
			option.OnIconClicked(crew);
		}
		m_sell_button.isEnabled = SelectedIDs().Length > 0;
	}

	private void OnSellButton(GameObject go)
	{
		OnSellAccept();
	}

	private void OnSellAccept()
	{
		long[] ids = SelectedIDs();
		if (ids.Length > 0) {
			SellConfirm(ids);
		}
	}

	private long[] SelectedIDs()
	{
		List<CrewSettingCrewList.CrewListIcon> selected = m_crew_part.CrewList.SelectOpt.m_selected_crews;
		return selected.Select(c => c.UserData.user_crew_id).ToArray();
	}
}
