using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The questions of the crew setting window: set a crew on board the hero (into the slot the
/// hero part has selected, else the next empty one) and reinforce a crew. On Yes the change is sent;
/// what the server then holds is taken in and the window shown again. CloseEvent runs once when the
/// question closes, whatever the answer.
/// </summary>
public class CrewSettingDialog
{
	private readonly CrewSettingWindow m_window;
	private DialogBase m_dialog = null;

	public Action CloseEvent;

	public CrewSettingDialog(CrewSettingWindow window)
	{
		m_window = window;
	}

	/// <summary>
	/// The crew on board the hero in slot order once the crew is set: in the selected slot in place
	/// of its crew, else after the others; a crew already on board keeps its place.
	/// </summary>
	public static long[] GetCrewAfterSetting(long user_hero_id, long selected_user_crew_id, long user_crew_id)
	{
		List<long> crews = new List<long>();
		SvSoldierTeamObj soldier;
		if (UserDataManager.Soldiers.TryGetValue(user_hero_id, out soldier) && soldier.crew_list != null) {
			foreach (SvUserCrewData crew in soldier.crew_list) {
				crews.Add(crew.user_crew_id);
			}
		}
		if (crews.Contains(user_crew_id)) {
			return crews.ToArray();
		}
		int slot = crews.IndexOf(selected_user_crew_id);
		if (selected_user_crew_id != 0 && slot >= 0) {
			crews[slot] = user_crew_id;
		} else {
			crews.Add(user_crew_id);
		}
		return crews.ToArray();
	}

	public void OpenSetCrew(long user_crew_id)
	{
		SvUserCrewData crew;
		if (!UserDataManager.Crews.TryGetValue(user_crew_id, out crew)) {
			return;
		}
		long user_hero_id = m_window.SelectedUserHeroID;
		long[] crews = GetCrewAfterSetting(user_hero_id, m_window.HeroPart.SelectedUserCrewID, user_crew_id);
		Ask(Localization.Get("CREW_SET_SETTING_BUTTON"), crew.name + " → " + HeroUtil.GetName(user_hero_id),
			GameSetUserCrewRequest.Create(user_hero_id, crews));
	}

	public void OpenReinforceFreeCrew(long user_crew_id)
	{
		SvUserCrewData crew;
		if (!UserDataManager.Crews.TryGetValue(user_crew_id, out crew)) {
			return;
		}
		string context = crew.name + " " + string.Format(Localization.Get("COMMON_ICON_LEVEL"), crew.level + 1)
			+ "\n" + Localization.Get("CREW_SET_REINFORCE") + " " + SimFunc.GetResourcesStr(CrewUtil.GetUpgradeCost(crew));
		Ask(Localization.Get("CREW_SET_REINFORCE"), context, GameLevelUpUserCrewRequest.Create(user_crew_id));
	}

	public void Close()
	{
		if (m_dialog != null) {
			m_dialog.Close();
		}
	}

	/// <summary>
	/// Sends a change; on success the player's data the server answers is taken in and the window
	/// is shown again.
	/// </summary>
	public void Send(ServerWebRequestFunctions request)
	{
		new ConnectBase().Request(request, (bool success, ServerWebResponse response) => {
			if (success) {
				UserDataManager.SetUserData(response.user_data, true);
				if (m_window != null) {
					m_window.Refresh();
				}
			}
		});
	}

	public GameObject GetTutorialSetOkBtn()
	{
		return m_dialog.m_noYes.m_btn_accept.gameObject;
	}

	public GameObject GetTutorialReinforceOkBtn()
	{
		return m_dialog.m_noYes.m_btn_accept.gameObject;
	}

	private void Ask(string title, string context, ServerWebRequestFunctions request)
	{
		Close();
		m_dialog = DialogMessage.Open(DialogBase.Type.NoYes, context, title,
			Localization.Get("DIALOG_BUTTON_YES"), Localization.Get("DIALOG_BUTTON_NO"), null,
			(WindowResponse.Reply reply) => {
				m_dialog = null;
				if (reply == WindowResponse.Reply.Yes) {
					Send(request);
				}
				Action closed = CloseEvent;
				CloseEvent = null;
				if (closed != null) {
					closed();
				}
			});
	}
}
