/*
 * Runs the special login bonus sequence using static state. The first Check fetches the bonus list
 * from the server when the user flag is 1, and each Check after that opens one bonus window for
 * the next list entry. m_count tracks the next entry to show; once every entry has been shown,
 * NeedCheck clears the list and the count. IsDone reports whether the last opened window has
 * closed or there was nothing to show.
 */
using System;
using UnityEngine;


public class EventLoginBonus : MonoBehaviour
{
	static SvLoginBonusSpecial[] s_login_bonus_data_list;

	static Action m_done_delegate;

	private static ConnectBase m_Connector = new ConnectBase();

	private static int m_count = 0;

	private static bool m_done = false;
	
	public static bool IsDone()
	{
		return m_done;
	}

	public static bool Check()
	{
		m_done = false;
		bool isNeedCheck = NeedCheck();
		if (isNeedCheck) {
			SetEventLoginBonusData();
		} else {
			m_done = true;
		}

		return isNeedCheck;
	}

	public static bool NeedCheck()
	{
		bool is_need = _NeedCheck();
		if (!is_need) {
			ClearPoolData();
		}
		return is_need;
	}

	static bool _NeedCheck()
	{
		if (s_login_bonus_data_list != null) {
			// With two entries, successive Checks open entries 0 and 1; a third Check finds 2 < 2
			// false, clears the pool and reports done.
			return m_count < s_login_bonus_data_list.Length;
		}

		return (UserDataManager.SpecialLoginBonus == 1);
	}

	static void ClearPoolData()
	{
		s_login_bonus_data_list = null;
		m_count = 0;
	}


	// ---------------------------------------------------
	// private methords

	static void SetEventLoginBonusData()
	{
		if (s_login_bonus_data_list == null) {
			m_Connector.Request(GameGetLoginBonusSpecialRequest.Create(), CallbackGetLoginBonus);
		}
		else {
			OpenWIndow();
		}
		return;
	}
	
	static void CallbackGetLoginBonus(bool success, ServerWebResponse response)
	{
		if (success) {
			UserDataManager.SetDownUserSpecialLoginBonusFlag();
			GameGetLoginBonusSpecialResponse bonus_response = (GameGetLoginBonusSpecialResponse)response;
			if (bonus_response.bonus != null && bonus_response.bonus.Length > 0) {
				s_login_bonus_data_list = bonus_response.bonus;
				SimMainUI.m_login_bonus_data_list = bonus_response.bonus;
				OpenWIndow();
				return;
			}
			
			// An empty array counts as a loaded list, so the next check finds 0 < 0 false and ends
			// the sequence without reading the server flag.
			s_login_bonus_data_list = new SvLoginBonusSpecial[]{};
			m_done = true;
		}
		return;
	}
	
	static void OpenWIndow()
	{
		if (m_done_delegate == null) {
			// The delegate is built once and shared by every window, and each window sets m_done
			// when it closes.
			m_done_delegate = ()=>{ m_done = true; };
		}

		Action m_done_delegate_tmp = m_done_delegate;
		EventLoginBonusWindow.Open(s_login_bonus_data_list[m_count], m_done_delegate_tmp);
		++m_count;
		return;
	}
}
