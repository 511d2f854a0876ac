/*
 * Shows the player's PvP defence and attack battle logs in a two-tab scrolling list window, and
 * marks unread defence logs as read when the window closes. CreateAndOpen closes any existing
 * Instance, builds the tab-list window, attaches this component, then calls Load, SetActive and
 * Open in that order; Load hooks OnOpen and OnClose to the window's delegates. Opening sends the
 * log request, and its callback stores both arrays, builds the cells for the selected tab and sets
 * the defence badge count. Switching tabs clears and rebuilds the cells from the stored arrays.
 * Closing sends the read request, aborts any pending request, destroys the window and raises
 * eventClose.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PvPLogWindow : MonoBehaviour
{
    /// <summary>
    /// Raised last in OnClose, after the window's objects have been handed to UIManager for
    /// destruction.
    /// </summary>
    public System.Action eventClose;
    public ScrollListWithTabWindow m_window;
    /// <summary>
    /// Shared by the log request and SendFriendRequest; OnClose aborts it if it is still
    /// connecting.
    /// </summary>
    private ConnectBase m_Connector = new ConnectBase();

    /// <summary>
    /// Both arrays stay null until CallbackPvPLog succeeds; until then the tab builders add no
    /// cells and UpdateNewLog returns early.
    /// </summary>
    private SvPvPBattleAttackLog[] m_logs_attack;
    private SvPvPBattleDefenceLog[] m_logs_defence;

    public static List<long> m_log_read_list = new List<long>();

    private GameObject m_log_cell_prefab;

    /// <summary>
    /// Toggle indices of the two tabs; Load selects toggle 0, so the defence tab is the one filled
    /// when the first response arrives.
    /// </summary>
    private struct TabType
    {
        public const int Defence = 0;
        public const int Attack = 1;
    };

    /// <summary>
    /// Number of defence entries with is_new == 1 in the last response; it is the only badge count
    /// ever set above zero.
    /// </summary>
    private int m_defense_new_count;

    /// <summary>
    /// Hidden object carrying a UIPanel, registered with UIManager so that its panel depth can be
    /// read; it is unregistered in OnClose.
    /// </summary>
    private GameObject m_dymmyobj_for_calc_cell_depth;

    private int m_cell_panel_depth;

    /// <summary>
    /// Read once at the end of Load; later changes to the dummy panel's depth are not reflected
    /// here.
    /// </summary>
    public int CellPanelDepth
    {
        get { return this.m_cell_panel_depth; }
    }

    public static PvPLogWindow Instance;

    public static PvPLogWindow CreateAndOpen()
    {
        // Only one window is kept: the previous one is closed, which also clears Instance, before
        // a new one is built.
        if (Instance != null)
        {
            Instance.Close();
        }

        ScrollListWithTabWindow content_window = FullWindowBase.CreateContentAndFullWindow(
            "Assets/Resources/Prefabs/Interfaces/Common/common_tab_list.prefab", PANEL_TYPE.UI_DIALOG
            ) as ScrollListWithTabWindow;

        content_window.SetDelegate();

        PvPLogWindow this_window = content_window.gameObject.AddComponent<PvPLogWindow>();

        // Load runs before Open so that the tabs are set up and the opened and closed handlers are
        // attached when the window opens.
        this_window.Load();
        this_window.SetActive(true);
        this_window.Open();

        Instance = this_window;

        return this_window;
    }

    /// <summary>
    /// ウィンドウ ロード
    /// </summary>
    public void Load()
    {
        m_window = GetComponent<ScrollListWithTabWindow>();
        // OnOpen starts the log request; OnClose does the read marking and teardown.
        m_window.OpenedDelegate += OnOpen;
        m_window.ClosedDelegate += OnClose;

        m_window.SetDisableDragIfFits(true);

        // プルダウン設定
        m_window.SetTabLayout(ScrollListWithTabWindow.TabLayout.Two);

        m_window.SelectToggle(0);

        m_window.SetToggleText((int)TabType.Defence, Localization.Get("LOG_TAB_DEFENCE"));
        m_window.SetToggleText((int)TabType.Attack, Localization.Get("LOG_TAB_ATTACK"));
        m_window.SetToggleChangeEvent((int)TabType.Defence, OnClickDefenceLog);
        m_window.SetToggleChangeEvent((int)TabType.Attack, OnClickAttackLog);

        // Both badges start at zero; CallbackPvPLog later sets the defence count.
        m_window.SetToggleMarkNum((int)TabType.Defence, 0);
        m_window.SetToggleMarkNum((int)TabType.Attack, 0);

        m_window.HideCenterLabel();

        m_log_cell_prefab = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Sim/log_cell.prefab") as GameObject;

        // 「個人戦記録」セルの背景UIPanelのdepth情報を取得
        m_dymmyobj_for_calc_cell_depth = new GameObject("dymmyobj_for_calc_cell_depth");
        m_dymmyobj_for_calc_cell_depth.AddComponent<UIPanel>();
        m_dymmyobj_for_calc_cell_depth.transform.parent = this.m_window.transform;
        m_dymmyobj_for_calc_cell_depth.gameObject.SetActive(false);
        UIManager.Manage(m_dymmyobj_for_calc_cell_depth, true);

        // The depth is taken after the object has been registered with UIManager.
        m_cell_panel_depth = m_dymmyobj_for_calc_cell_depth.GetComponent<UIPanel>().depth;
    }

    public void SetActive(bool is_active)
    {
        // This toggles the full window that holds the content window, not this component's own
        // game object.
        m_window.m_full_window.gameObject.SetActive(is_active);
    }

    public void Open()
    {
        SetActive(true);
        m_window.Open();
    }

    public void Close()
    {
        // Unity's null check skips an already destroyed window, but Instance is cleared either
        // way.
        if (m_window)
        {
            m_window.Close();
        }

        Instance = null;
    }

    /// <summary>
    /// Only defence entries carry an unread flag. Entries still marked new in the last response are
    /// sent as read; when there are none, no request is made. The log window badge is cleared
    /// either way once the logs have arrived.
    /// </summary>
    public void UpdateNewLog()
    {
        // Logs not yet arrived (closed while asked for): the badge stays, as GrandArenaLogWindow's does.
        if (m_logs_defence == null) return;
        if (m_logs_defence != null)
        {
            // Null entries are skipped. Example: entries with ids 5, 6, 7 and is_new 1, 0, 1 give
            // [5, 7].
            long[] is_new_ids = System.Array.ConvertAll(
                    System.Array.FindAll(m_logs_defence, (i) => i != null && i.is_new == 1), (i) => i.defence_log_id
                    );

            if (0 < is_new_ids.Length)
            {
                ReadPvPLogRequest(is_new_ids);
            }
        }

        if (SingletonBase<SimNewBadgeManager>.Instance != null)
        {
            SingletonBase<SimNewBadgeManager>.Instance.InvalidateBadge(NewBadgeKind.LogWindow);
        }
    }

    private void OnOpen()
    {
        // The coroutine only issues the request and ends; the result arrives through
        // CallbackPvPLog.
        StartCoroutine(GetPvPLogRequest());
    }

    private void OnClose()
    {
        // Read marking runs first, while m_logs_defence is still held and before the window is
        // destroyed.
        UpdateNewLog();

        if (m_Connector.IsConnecting)
        {
            m_Connector.Abort();
        }

        UIManager.Unmanage(m_dymmyobj_for_calc_cell_depth);

        UIManager.DestroyUIObject(this.m_window.m_full_window.gameObject);

        if (eventClose != null)
        {
            eventClose();
        }
    }

    #region Request, Response

    /// <summary>
    /// PvPログ取得
    /// </summary>
    private IEnumerator GetPvPLogRequest()
    {
        m_Connector.Request(GameGetPvPLogRequest.Create(), CallbackPvPLog);
        yield break;
    }

    /// <summary>
    /// PvPログ取得レスポンス
    /// </summary>
    /// <param name="success"></param>
    /// <param name="response"></param>
    private void CallbackPvPLog(bool success, ServerWebResponse response)
    {
        if (success)
        {
            // On failure nothing is stored and the list stays empty.
            GameGetPvPLogResponse get = response as GameGetPvPLogResponse;

            m_logs_attack = get.logs_attack;
            m_logs_defence = get.logs_defence;

            SetList();

            // The count is taken after the cells are built; only the defence tab shows it, and the
            // attack badge stays at zero.
            CalcNewMarkNum();
            SetNewMarkNum();
        }
    }
    #endregion

    #region Event

    /// <summary>
    /// 防衛戦ログ OnClick
    /// </summary>
    private void OnClickDefenceLog(bool is_selected)
    {
        if (is_selected)
        {
            m_window.HideCenterLabel();

            // Old cells are removed before the rebuild, so cells from the other tab never remain.
            m_window.RemoveChildAll();

            SetDefenceLog();

            // Selecting either tab clears both badge counts.
            m_window.SetToggleMarkNum((int)TabType.Defence, 0);
            m_window.SetToggleMarkNum((int)TabType.Attack, 0);
        }
    }

    /// <summary>
    /// 挑発戦ログ OnClick
    /// </summary>
    private void OnClickAttackLog(bool is_selected)
    {
        if (is_selected)
        {
            m_window.HideCenterLabel();

            m_window.RemoveChildAll();

            SetAttackLog();

            m_window.SetToggleMarkNum((int)TabType.Defence, 0);
            m_window.SetToggleMarkNum((int)TabType.Attack, 0);
        }
    }

    #endregion

    #region SetList

    private void SetList()
    {
        // Only the selected tab is built here; the other tab is built when its toggle is selected.
        int index = m_window.GetSelectedToggleIndex();

        switch (index)
        {
            // 防衛ログ
            case (int)TabType.Defence:
                SetDefenceLog();
                break;

            // 挑発戦ログ
            case (int)TabType.Attack:
                SetAttackLog();
                break;
        }
    }

    private void SetDefenceLog()
    {
        if (m_logs_defence != null)
        {
			if (0 < m_logs_defence.Length)
			{
                Transform prev_cell_anchor = null;

				for (int i = 0; i < m_logs_defence.Length; i++)
				{
					GameObject cell = SceneManager.Instantiate(m_log_cell_prefab) as GameObject;
					m_window.AddChild(cell.transform);

					PvPLogCell log_cell = cell.GetComponent<PvPLogCell>();

                    // Each cell is anchored to the previous cell's m_next_anchor, and the first
                    // cell gets null, so the cells form a chain in array order.
                    log_cell.SetAnchor(prev_cell_anchor);
                    
                    prev_cell_anchor = log_cell.m_next_anchor;

					// Defence cells get the defence entry with null in the attack slot, and the
					// window itself is passed along.
					log_cell.SetLogData(PVP_LOG_TYPE.DEFENCE, m_logs_defence[i], null, this);

					log_cell.SetText();
				}

                // onReposition is assigned after the immediate reposition and replaces any earlier
                // handler, so later grid repositions reset the list position.
                m_window.SetRepositionNow();
                m_window.m_ui_grid.onReposition = () => 
                {
                    m_window.ResetPostion();
                };
			}
            else
            {
				// The message is shown only for an empty array; a null array shows nothing.
				m_window.SetCenterLabelText(Localization.Get("LOG_NO_DEF_LOG_MSG"));
            }
        }
    }

    private void SetAttackLog()
    {
        if (m_logs_attack != null)
        {
			if (0 < m_logs_attack.Length)
			{
                Transform prev_cell_anchor = null;

				for (int i = 0; i < m_logs_attack.Length; i++)
				{
					GameObject cell = SceneManager.Instantiate(m_log_cell_prefab) as GameObject;
					m_window.AddChild(cell.transform);

					PvPLogCell log_cell = cell.GetComponent<PvPLogCell>();

                    log_cell.SetAnchor(prev_cell_anchor);

                    prev_cell_anchor = log_cell.m_next_anchor;

					// Attack cells get null in the defence slot, the reverse of SetDefenceLog.
					log_cell.SetLogData(PVP_LOG_TYPE.ATTACK, null, m_logs_attack[i], this);

					log_cell.SetText();
				}

                m_window.SetRepositionNow();
                m_window.m_ui_grid.onReposition = () =>
                {
                    m_window.ResetPostion();
                };
			}
            else
            {
				m_window.SetCenterLabelText(Localization.Get("LOG_NO_ATK_LOG_MSG"));
            }
        }
    }

    #endregion

    /// <summary>
    /// PvPログ 既読リクエスト
    /// </summary>
    private static void ReadPvPLogRequest(long[] read_ids)
    {
        // A new connector is used, so the abort of m_Connector in OnClose, which runs right after
        // UpdateNewLog, does not affect this request; its result is ignored.
        ConnectBase connector = new ConnectBase();

        connector.Request(GameOpenPvPLogRequest.Create(read_ids), (success, response) =>
        {
            if (success)
            {
            }
        }, false, false);
    }

    // 採用（白枠）or フレンドリクエストを送る
    public void SendFriendRequest(int user_id, string name, int gameDefFriendReq)
    {
        // This uses m_Connector, so closing the window aborts a friend request that is still
        // pending. On success a completion dialog names the user.
        FriendUtil.RequestFriend connector = FriendUtil.CreateRequestFriend(m_Connector, (success, response) =>
        {
            if (success)
            {
                FriendUtil.OpenRequestedCompleteDialog(name,null,null);
            }
        });

        connector.SendRequest(user_id, gameDefFriendReq);
    }

    private void CalcNewMarkNum()
    {
        // The count is reset first, so a repeated response does not add to the old total.
        m_defense_new_count = 0;

        for (int i = 0; i < m_logs_defence.Length; i++)
        {
            if (m_logs_defence[i].is_new == 1)
            {
                m_defense_new_count++;
            }
        }
    }

    private void SetNewMarkNum()
    {
        m_window.SetToggleMarkNum((int)TabType.Defence, m_defense_new_count);
    }

}
