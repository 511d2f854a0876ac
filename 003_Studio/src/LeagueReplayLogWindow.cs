/*
 * Shows a window listing league replay logs in a dynamic scrolling list of LeagueReplayLogCell
 * rows. Create loads the prefab, then Init picks the row prefab by league type and sizes the list,
 * or shows the empty-state object when there are no logs. The list's scroll-in and scroll-out
 * callbacks set up or dispose rows and keep m_cell_caches keyed by log index, and every change
 * re-chains the row anchors in index order. Rows call back into CloseCell, OpenReplayLog and
 * VisitFriend.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// リーグのリプレイログの一覧を提示するウィンドウ
/// </summary>
public class LeagueReplayLogWindow : WindowContentBase
{
    /// <summary>
    /// ログ一覧の動的リスト
    /// </summary>
    [SerializeField]
    private UIDynamicContent m_log_list;

    /// <summary>
    /// ログ一覧の構成詳細プレハブ
    /// </summary>
    [SerializeField]
    private GameObject[] m_prefabs;

    /// <summary>
    /// ログが無い時の表示
    /// </summary>
    [SerializeField]
    private GameObject m_no_log;

	/// <summary>
	/// 共通のデータ
	/// </summary>
	private LeagueCommonData m_comm;

    /// <summary>
    /// リーグのリプレイログ一覧データ
    /// </summary>
    private SvLeagueReplayLog[] m_replay_log;

    /// <summary>
    /// 各セルのキャッシュ一覧
    /// </summary>
    private Dictionary<int,LeagueReplayLogCell> m_cell_caches;

	/// <summary>
	/// 開いた時の処理
	/// </summary>
	/// <param name="comm">ウィンドウが使う共通のデータ</param>
	public static LeagueReplayLogWindow Create(LeagueCommonData comm, SvLeagueReplayLog[] replay_log)
	{
        // Init must run before Open so that the list is populated when the window appears.
        var window = WindowBase.Create<LeagueReplayLogWindow>("Assets/Resources/Prefabs/Interfaces/League/league_replay_window.prefab");
		window.SetTitle(Localization.Get("LEAGUE_REPLAY_WINDOW_TITLE"));

		window.Init(comm, replay_log);
		window.Open();
        return window;
    }

    /// <summary>
    /// 初期化処理
    /// </summary>
	public void Init(LeagueCommonData comm, SvLeagueReplayLog[] replay_log)
	{
		m_comm = comm;
        m_replay_log = replay_log;
        // The cache is rebuilt on each Init, so rows tracked before are forgotten.
        m_cell_caches = new Dictionary<int, LeagueReplayLogCell>();

        var is_view = m_replay_log.Length > 0;
        if (is_view)
        {
            // m_prefabs is indexed by the league type's integer value, so it needs one entry per
            // type in use.
            m_log_list.prefab = m_prefabs[(int)comm.LeagueType];
            m_log_list.Initialize(m_replay_log.Length, ScrollInEvent, ScrollOutEvent);
        }
        // With zero logs the list is never initialized and only the no-log object is shown.
        m_no_log.gameObject.SetActive(!is_view);
    }

    /// <summary>
    /// ウィンドウが閉じた時
    /// </summary>
    protected override void OnClosed()
    {
        base.OnClosed();
        DestroyWindow();
    }


    /// <summary>
    /// リプレイログ用ウィンドウのセルを閉じる
    /// </summary>
    public void CloseCell()
    {
		// Closes only the rows currently scrolled in; rows outside the view are not in the cache.
		foreach (var cell in m_cell_caches.Values)
		{
			cell.Close();
		}
    }

	/// <summary>
	/// リプレイログの表示
	/// </summary>
	public void OpenReplayLog(SvLeagueReplayLog replay_log)
	{
		var atk_name = replay_log.atk_player.name;
		var def_name = replay_log.def_player.name;
		// This follows m_comm's league type, while each row decides its own layout from its
		// serialized m_type.
		if (m_comm.LeagueType == League.Type.PVP)
		{
			BtlStart.StartPvPReplay(atk_name, def_name, replay_log.pvp_log.atk_party, replay_log.pvp_log.def_party, replay_log.pvp_log.replay_cmd);
		}
		else
		{
			GrandArenaReplayWindow.Open(replay_log);
		}
	}

	/// <summary>
	/// 進入する
	/// </summary>
	public void VisitFriend(SvLeagueReplayLogPlayer player)
	{
		m_comm.VisitFriend(player.user_id, player.name, player.level);
	}

	/// <summary>
	/// セルのアンカー情報を更新
	/// </summary>
	private void UpdateCellAnchor()
	{
		var add_anchor = null as Transform;
		// Rows are sorted by log index so that each one anchors to the row above it. With cached
		// indices 3, 4 and 5: row 3 gets null, row 4 gets row 3's m_next_anchor, and row 5 gets
		// row 4's.
		foreach (var cell in LinqWrapper.Linq.OrderBy(m_cell_caches, cell => cell.Key))
		{
			cell.Value.SetAnchor(add_anchor);
			add_anchor = cell.Value.m_next_anchor;
		}
	}

    /// <summary>
    /// ログ一覧がスクロールインした時
    /// </summary>
    private void ScrollInEvent(int index, Transform go)
    {
        var cell = go.GetComponent<LeagueReplayLogCell>();
        cell.Setup(this, m_replay_log[index]);
        // Dictionary.Add throws if the index is already cached, so an index has to scroll out
        // before it can scroll in again.
        m_cell_caches.Add(index, cell);

        this.UpdateCellAnchor();
    }

    /// <summary>
    /// ログ一覧がスクロールアウトした時
    /// </summary>
    private void ScrollOutEvent(int index, Transform go)
    {
		var cell = go.GetComponent<LeagueReplayLogCell>();
		cell.Dispose();
		m_cell_caches.Remove(index);

		this.UpdateCellAnchor();
    }
}
