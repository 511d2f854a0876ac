/*
 * Lists Grand Arena battle logs in a two-tab full window, defence tab first and attack tab second,
 * with one GrandArenaLogCell per log. CreateAndOpen closes any previous Instance, builds the tab
 * window, attaches this component, and calls Load and then Open. The window's open callback
 * fetches the logs from the server, and the reply fills the selected tab and the defence tab's
 * new-log badge. Cells call back into this class for CellPanelDepth, UpdateNewLog and
 * SendFriendRequest. On close, unread defence logs are reported read, any pending request is
 * aborted, and the dummy depth panel and the window are destroyed before eventClose fires.
 */
using UnityEngine;

public class GrandArenaLogWindow : MonoBehaviour
{
	// other / private 変数
	private ScrollListWithTabWindow	m_window;
	/// <summary>
	/// Shared by the log fetch and by friend requests; OnClose aborts it if a request is still
	/// pending.
	/// </summary>
	private ConnectBase				m_Connector = new ConnectBase();

	private SvGABattleAttackLog[]	m_logs_attack;
	private SvGABattleDefenceLog[]	m_logs_defence;

	private GameObject				m_log_cell_prefab;

	/// <summary> タブの種類 </summary>
	private class TabType
	{
		public const int Defence = 0;
		public const int Attack	 = 1;
	}

	private int m_defense_new_count = 0;

	/// <summary>
	/// An inactive UIPanel registered with UIManager only so that its assigned depth can be read
	/// into m_cell_panel_depth for the cells.
	/// </summary>
	private GameObject m_dymmyobj_for_calc_cell_depth;


	/// <summary> 閉じた時のイベント </summary>
	public System.Action eventClose;

	private int m_cell_panel_depth;

	/// <summary> プロパティ </summary>
	public int CellPanelDepth		{ get { return m_cell_panel_depth; } }

	/// <summary> インスタンス </summary>
	public static GrandArenaLogWindow Instance;
	
	/// <summary> 生成と開く </summary>
	/// <returns> インスタンス </returns>
	public static GrandArenaLogWindow CreateAndOpen()
	{
		if (Instance != null) {
			Instance.Close();
		}

		ScrollListWithTabWindow new_window = (ScrollListWithTabWindow)FullWindowBase.CreateContentAndFullWindow(
			"Assets/Resources/Prefabs/Interfaces/Common/common_tab_list.prefab",
			PANEL_TYPE.UI_DIALOG);

		new_window.SetDelegate();

		// Load must run before SetActive and Open, because both use m_window, which Load fetches.
		GrandArenaLogWindow window = new_window.gameObject.AddComponent<GrandArenaLogWindow>();
		window.Load();
		window.SetActive(true);
		window.Open();

		Instance = window;

		return window;
	}

	/// <summary> ロード </summary>
	public void Load()
	{
		this.m_window = base.GetComponent<ScrollListWithTabWindow>();
		m_window.OpenedDelegate += this.OnOpen;
		m_window.ClosedDelegate += this.OnClose;

		m_window.SetDisableDragIfFits(true);

		m_window.SetTabLayout(ScrollListWithTabWindow.TabLayout.Two);
		// Selecting toggle 0 makes the defence tab current, so the first SetList fills defence
		// logs. Both badges start at 0 until the logs arrive.
		m_window.SelectToggle(0);
		m_window.SetToggleText(0, Localization.Get("LOG_TAB_DEFENCE"));						// 防衛ログ
		m_window.SetToggleText(1, Localization.Get("LOG_TAB_ATTACK"));							// 攻撃ログ
		m_window.SetToggleChangeEvent(0, this.OnClickDefenceLog);
		m_window.SetToggleChangeEvent(1, this.OnClickAttackLog);
		m_window.SetToggleMarkNum(0, 0);
		m_window.SetToggleMarkNum(1, 0);

		m_window.HideCenterLabel();

		// プレハブの取得
		this.m_log_cell_prefab = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Sim/log_party_cell.prefab") as GameObject;

		// パネルを使用しているのでDepthを合わせる為のダミーのパネルを作る
		this.m_dymmyobj_for_calc_cell_depth = new GameObject("dymmyobj_for_calc_cell_depth");
		this.m_dymmyobj_for_calc_cell_depth.AddComponent<UIPanel>();
		this.m_dymmyobj_for_calc_cell_depth.transform.parent = m_window.transform;
		this.m_dymmyobj_for_calc_cell_depth.gameObject.SetActive(false);
		UIManager.Manage(this.m_dymmyobj_for_calc_cell_depth);
		this.m_cell_panel_depth = m_dymmyobj_for_calc_cell_depth.GetComponent<UIPanel>().depth;
	}

	public void SetActive(bool is_active)
	{
		m_window.m_full_window.gameObject.SetActive(is_active);
	}

	/// <summary> Open </summary>
	public void Open()
	{
		SetActive(true);
		m_window.Open();
	}

	/// <summary> Close </summary>
	public void Close()
	{
		// Unity's null check also treats a destroyed window as absent; Instance is cleared in
		// either case.
		if (m_window) {
			m_window.Close();
		}

		Instance = null;
	}

	/// <summary> ログを更新する </summary>
	public void UpdateNewLog()
	{
		// まだ読み込めていないなら
		if (m_logs_defence == null)
			return;

		// 既読状態にしたいログIDを取得
		SvGABattleDefenceLog[] log_targets = System.Array.FindAll(m_logs_defence, i => i != null && i.is_new == 1);
		long[] read_ids = System.Array.ConvertAll(log_targets, id => id.defence_log_id);

		// 1件以上あるなら送る
		if (0 < read_ids.Length)
			ReadLogRequest(read_ids);

		// Once logs are loaded, the badge is invalidated on every call, even when no log was new.
		if (SimNewBadgeManager.Instance != null)
		{
			SimNewBadgeManager.Instance.InvalidateBadge(64);
		}
	}

	#region WindowコールバックFunction
	/// <summary> Open時のバックコール </summary>
	private void OnOpen()
	{
		// 準備の終わったタイミングでログを取得しに行く
		GetGALogRequest();
	}

	/// <summary> Close時のコールバック </summary>
	private void OnClose()
	{
		// Closeした時にログを既読状態に
		UpdateNewLog();

		// 通信中なら
		if (this.m_Connector.IsConnecting)
		{
			// The read request from UpdateNewLog uses its own connector, so aborting this one does
			// not cancel it.
			this.m_Connector.Abort();
		}

		// パネルを設定したオブジェクトを監視下から外す
		UIManager.Unmanage(this.m_dymmyobj_for_calc_cell_depth);	// 外してから
		Destroy(this.m_dymmyobj_for_calc_cell_depth);				// 消す

		// EA側へ返す
		UIManager.DestroyUIObject(this.m_window.m_full_window.gameObject);
		// Raised after the window object has been handed to UIManager for destruction.
		if (eventClose != null) {
			eventClose();
		}
	}
	#endregion
	#region  サーバー通信Function
	/// <summary> 受信したログ情報の取得 </summary>
	private void GetGALogRequest()
	{
		this.m_Connector.Request(
			GameGetGALogRequest.Create(),
			this.CallbackGALog);
	}
	/// <summary> GetGALogのコールバック </summary>
	private void CallbackGALog(bool success, ServerWebResponse response)
	{
		// On failure nothing is listed and the arrays stay null, so later tab switches and
		// UpdateNewLog do nothing.
		if (success) {
			GameGetGALogResponse res_data = response as GameGetGALogResponse;
			this.m_logs_attack	 = res_data.logs_attack;
			this.m_logs_defence	 = res_data.logs_defence;
			SetList();

			// 通知バッジ
			CalcNewMarkNum();
			SetNewMarkNum();
		}
	}

	/// <summary> ログ情報を参照処理 </summary>
	private static void ReadLogRequest(long[] read_ids)
	{
		// Uses a fresh connector for each call with an empty callback, so the read request is
		// fire-and-forget and independent of the window's connector.
		ConnectBase m_connector = new ConnectBase();
		m_connector.Request(
			GameOpenGALogRequest.Create(read_ids),
			(bool success, ServerWebResponse response) => { },
			false,
			false);
	}
	#endregion
	#region UIイベントFunction
	/// <summary>
	/// Toggle events also arrive on deselection, so only the newly selected tab rebuilds. The list
	/// is cleared and refilled from the cached arrays, and then both badges are zeroed, so the
	/// defence badge disappears after the first tab change.
	/// </summary>
	private void OnClickDefenceLog(bool is_selected)
	{
		// 選択状態になったら
		if (is_selected) {
			m_window.HideCenterLabel();
			m_window.RemoveChildAll();

			SetDefenceLog();

			m_window.SetToggleMarkNum( 0, 0);
			m_window.SetToggleMarkNum( 1, 0);
		}
	}

	private void OnClickAttackLog(bool is_selected)
	{
		// 選択状態になったら
		if (is_selected) {
			m_window.HideCenterLabel();
			m_window.RemoveChildAll();

			SetAttackLog();

			m_window.SetToggleMarkNum( 0, 0);
			m_window.SetToggleMarkNum( 1, 0);
		}
	}
	#endregion
	#region キャラクター関係Function
	/// <summary> マスタデータのセット </summary>
	private void SetList()
	{
		// Fills only the tab that is selected when the logs arrive; the other tab is built when
		// its toggle is selected.
		int selected = m_window.GetSelectedToggleIndex();
		switch (selected) {
			case TabType.Defence :
				SetDefenceLog();
				break;

			case TabType.Attack :
				SetAttackLog();
				break;
		}
	}

	/// <summary> 防衛ログの設定 </summary>
	private void SetDefenceLog()
	{
		// A null array, meaning the logs are not loaded yet, leaves the list empty; an empty array
		// shows the no-log message instead.
		if (m_logs_defence != null) {
			if (m_logs_defence.Length > 0) {
				// Each cell is anchored to the previous cell's m_next_anchor, and the first to
				// null, so the cells chain in array order.
				Transform anchor = null;
				for (int i = 0; i < m_logs_defence.Length; i++) {
					GameObject cell_obj = SceneManager.Instantiate(m_log_cell_prefab) as GameObject;
					m_window.AddChild(cell_obj.transform);

					GrandArenaLogCell cell_log = cell_obj.GetComponent<GrandArenaLogCell>();
					cell_log.SetAnchor(anchor);
					anchor = cell_log.m_next_anchor;
					cell_log.SetDefenceLogData(m_logs_defence[i], this);
				}
				m_window.SetRepositionNow();

				// After the grid repositions, the window resets its scroll position.
				m_window.m_ui_grid.onReposition = () => { m_window.ResetPostion(); };
			} else {
				m_window.SetCenterLabelText(Localization.Get("GA_LOG_NO_DEF_LOG_MSG"));	// 防衛ログはありません
			}
		}
	}

	/// <summary> 攻撃ログの設定 </summary>
	private void SetAttackLog()
	{
		if (m_logs_attack != null) {
			if (m_logs_attack.Length > 0) {
				Transform anchor = null;
				for (int i = 0; i < m_logs_attack.Length; i++) {
					GameObject cell_obj = SceneManager.Instantiate(m_log_cell_prefab) as GameObject;
					m_window.AddChild(cell_obj.transform);

					GrandArenaLogCell cell_log = cell_obj.GetComponent<GrandArenaLogCell>();
					cell_log.SetAnchor(anchor);
					anchor = cell_log.m_next_anchor;
					cell_log.SetAttackLogData(m_logs_attack[i], this);
				}
				m_window.SetRepositionNow();

				m_window.m_ui_grid.onReposition = () => { m_window.ResetPostion(); };
			} else {
				m_window.SetCenterLabelText(Localization.Get("GA_LOG_NO_ATK_LOG_MSG"));	// 攻撃ログはありません
			}
		}
	}
	#endregion

	#region フレンド関係Function
	/// <summary> フレンドリクエスト </summary>
	public void SendFriendRequest(int user_id, string name, int gameDefFriendReq)
	{
		// Uses the window's shared connector; on success, a completion dialog shows the requested
		// user's name.
		FriendUtil.CreateRequestFriend(this.m_Connector, (bool success, ServerWebResponse response) => {
			if (success) {
				FriendUtil.OpenRequestedCompleteDialog(name);
			}
		}).SendRequest(user_id, gameDefFriendReq);
	}
	#endregion

	#region 通知バッジ
	private void CalcNewMarkNum()
	{
		// Expects the defence array to be loaded, which holds because it is called only after a
		// successful fetch. Only the defence tab gets a count; the attack badge stays 0.
		m_defense_new_count = 0;

		foreach (var log in m_logs_defence)
			if (log.is_new == 1)
				m_defense_new_count++;
	}
	private void SetNewMarkNum()
	{
		m_window.SetToggleMarkNum(TabType.Defence, m_defense_new_count);
	}
	#endregion

}
