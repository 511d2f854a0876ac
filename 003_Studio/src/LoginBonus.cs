/*
 * Asks the server for today's login bonus when the user's login bonus flag is in its default
 * state. If the stored login date is from an earlier day, it logs in again first, and it shows the
 * bonus window when a bonus was granted. Check resets m_done, which is set again once no bonus is
 * needed, none was returned, or the bonus window has closed.
 */
using UnityEngine;

/// <summary>
/// ログインボーナス開始.
/// </summary>
public class LoginBonus
{
	private static bool m_done = false;
	public static bool IsDone()
	{
		return m_done;
	}

	public static SvLoginBonus received_bonus = null;
	public static SvLoginBonus[] bonus_calendar = null;

	static private ConnectBase m_Connector = new ConnectBase();

	public static bool Check()
	{
		m_done = false;
		// Returns whether a request was sent; if it was, m_done stays false until the reply is
		// handled, and stays false if the request fails.
		bool need_login_bonus = NeedCheck();
		if(need_login_bonus) {
			m_Connector.Request(
				GameGetLoginBonusRequest.Create(),
				(bool success, ServerWebResponse resp) => {
					if(success) {
						// ログインが済んでいないならログイン
						if(NeedLogin()) {
							Login();
						}
						GameGetLoginBonusResponse response = resp as GameGetLoginBonusResponse;
						// SvMenuSaveに反映
						// ログインボーンド管理フラグを落とす
						UserDataManager.SetDownUserLoginBonusFlag();
						// 取得した情報が空じゃないなら取得ポップアップ
						if(response.received_bonus != null && response.received_bonus.seq_no != 0) {
							received_bonus = response.received_bonus;
							bonus_calendar = response.bonus_calendar;
							SvLoginBonus got_bonus = response.received_bonus;
							SvLoginBonus[] got_calendar = response.bonus_calendar;

							LoginBonusWindow.Open(got_bonus, got_calendar, ()=>{
								m_done = true;
							});
						}
						else{
							m_done = true;
						}
					}
				},
				false
			);
		}
		else{
			m_done = true;
		}
		return need_login_bonus;
	}

	public static bool NeedLogin()
	{
		// With no stored time a login is always needed; otherwise only calendar dates are
		// compared, so 23:50 one day and 00:10 the next gives true.
		string last_login_date = PlayerPrefs.GetString ("LOGIN_TIME", "NONE");
		if (last_login_date != "NONE") {
			System.DateTime last = System.DateTime.Parse (last_login_date);
			System.DateTime now = TimeUtil.Now.AddHours (0);	// TimeUtil.Now
			//離職日付変更時刻(0:00)
			System.DateTime change_last = last.AddHours(0);
			System.DateTime change_now = now.AddHours(0);
			//離職日付変更時刻を考慮した日時で比較
			return (change_last.Date < change_now.Date);
		}
		return true;
	}

	public static bool NeedCheck()
	{
		return (UserDataManager.LoginBonus == (int)MenuManager.LOGIN_BONUS_TYPE.DEFAULT);
	}

	private static void Login()
	{
		var login_info = new LoginUtil.LoginInfo(string.Empty, (int)LoginTable.LoginStep.NORMAL);
		string account_id = PlayerPrefs.GetString("account_id");

		string noah_id = string.Empty;
		// Falls back to an empty id when the handler is missing or disabled, or when it returns
		// null.
		if (NoahHandler.Instance && NoahHandler.Instance.enabled) {
			noah_id = NoahUnity.Noah.Instance.GetNoahID();
			if (noah_id == null) {
				noah_id = string.Empty;
			}
		}
		m_Connector.Request(
			GameLoginRequest.Create(
				account_id,
				login_info.uuid,
				login_info.hash,
				"EN",
				login_info.platform,
				login_info.device,
				login_info.carrier,
				login_info.platform_id,
				noah_id,
				caldeZa.DeviceInfo.DeviceInfoManager.Instance.GetAll()
			),
			(bool success, ServerWebResponse resp) => {
				// The callback stores the current time whether or not the request succeeded, then
				// starts purchase initialisation.
				PlayerPrefs.SetString("LOGIN_TIME", System.DateTime.Now.ToString());
				// IAP初期化
				SingletonBase<InAppPurchaseControl>.Instance.StartInitialize();
			},
		   	false
		);
	}
}
