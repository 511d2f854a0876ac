/*
 * Full-screen window listing guild battle logs, either for the whole guild page by page or for one
 * location on either side. CreateAndOpenFullwindow opens it and calls Load, which resets the
 * selection and cell cache and fetches the current GvGMain. SetupBattleActionLog then requests
 * logs, and each successful response refills the dynamic list; the first one also builds the sort
 * menu of pages and locations. Cells scrolled in and out are kept in a cache keyed by row index,
 * whose anchors are chained in index order.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ギルド対戦ログ一覧.
/// </summary>
public class GvGLogWindow : FullWindowBase
{
	/// <summary>
	/// Total entries select a whole-guild page, while Friend and Enemy entries select a location on
	/// the player's or the enemy's side.
	/// </summary>
	private enum LogType
	{
		Total = 0,
		Friend,
		Enemy,
	}

	/// <summary>
	/// One sort menu entry. Page entries carry location_id -1, and location entries carry
	/// page_index -1.
	/// </summary>
	private class GvGLogSet
	{
		public int sort_index;
		public int page_index;
		public int location_id;
		public LogType log_type;
		public string title;
	}

	private ConnectBase m_connector = new ConnectBase();

	// ダイナミックリスト.
	[SerializeField]
	private UIDynamicContent m_content;

	// ソートボタン表示用パネル.
	[SerializeField]
	private UIPanel m_sort_panel;

	// リスト本体のセル.
	// key:index /  value:セル
	private Dictionary<int, GvGBattleActionLogCell> m_cell_caches;

	/// 戦闘ログ表示セルの情報.
	public int OpenCellIndex { get; set; }

	// 現在のソート番号.
	private int m_select_sort_type;

	// Depth描画レベル.
	private int m_cell_panel_depth;

	/// 描画レベル.
	public int CellPanelDepth { get { return m_cell_panel_depth; } }

	// ------------------------------------------------
	// public method.
	// ------------------------------------------------
	/// リストの作成.
	public static GvGLogWindow CreateAndOpenFullwindow()
	{
		var fullwindow = (GvGLogWindow)CreateContentAndTabWindow(
			"Assets/Resources/Prefabs/Interfaces/GvG/gvg_log_list.prefab", 
			PANEL_TYPE.UI_DIALOG);

		fullwindow.SetDelegate();
		fullwindow.Open();
		// Sort type 0 is the first entry in the menu, which is the first total-log page.
		fullwindow.Load(0);

		return fullwindow;
	}

	/// リスト再読み込み.
	public void Load(int sort_type)
	{
		// ソート番号を保持.
		m_select_sort_type = sort_type;

		// -1 means no cell is open, which CloseCell checks before closing anything.
		OpenCellIndex = -1;
		// キャッシュセルを破棄.
		m_cell_caches = new Dictionary<int, GvGBattleActionLogCell>();

		// Depth描画情報.
		m_cell_panel_depth = m_sort_panel.depth + 1;

		// Sceneを読みなおしてGvganagerを初期化しているので、
		// UI側で、GvGManagerを参照を保持しないようにする
		m_gvg_main = (GvGMain)SingletonBase<SceneObject>.Instance;
	}


	/// フルウィンドウが開いたときの処理.
	protected override void OnOpen()
	{
		base.OnOpen();
		SetActiveFullWindow(true);
	}

	/// フルウィンドウを閉じたときの処理.
	protected override void OnClosed()
	{
		base.OnClosed();
		DestroyFullWindow();
	}
	// ソートメニュー.
	private Dictionary<int, GvGLogSet> m_log_set_dic;
	// GVGマップマネージャ(エネミー拠点地点の判別に必要)
	private GvGMain m_gvg_main;

	/// <summary>
	/// Logs from the latest successful response, indexed by list row in ScrollInEvent.
	/// </summary>
	private SvGvgBattleLog[] m_log_data;

	/// <summary>
	/// Load must have run first, because it creates the cell cache cleared here and sets
	/// m_gvg_main, which the location and sort menu paths read.
	/// </summary>
	public void SetupBattleActionLog(int location_id, bool is_friend_base, int page_index = 0)
	{
		string resourcePath = "Assets/Resources/Prefabs/Interfaces/GvG/gvg_battle_log_cell.prefab";
		GameObject prefab = ResourceLoader.Load(resourcePath) as GameObject;
		// プレハブ設定.
		m_content.prefab = prefab;

		// リストセットアップ.
		// キャッシュセルを破棄.
		m_cell_caches.Clear();

		// ログを取得
		GetLogData(location_id, is_friend_base, page_index);
	}

	void GetLogData(int location_id, bool is_friend_base, int page_index = 0)
	{
		// Any location_id of 0 or below is treated as the whole-guild log for the given page.
		if(location_id > 0)
		{	// 特定の拠点のログを取得する
			SetLocationLog(location_id, is_friend_base);
		}
		else
		{	// 全体ログを取得する.
			SetTotalLog(page_index);
		}
	}

	// 特定の拠点のログを設定する
	void SetLocationLog(int location_id, bool is_friend_base)
	{
		GvGDataWork data_work = m_gvg_main.GvGData;
		SvGvGLocation[] locations=null;
		if (is_friend_base)
		{
			locations = data_work.MySide.locations;
		}else
		{
			locations = data_work.EnemySide.locations;
		}

		int guildID = -1;

		// If no location matches, guildID stays -1 and the request is still sent with it.
		foreach (var l in locations)
		{
			if (l.location_id == location_id)
			{
				guildID = l.guild_id;
				break;
			}
		}

		m_connector.Request(
			funcs: GameGvgGetBattleLogRequest.Create(guildID, location_id, -1),
			callback: delegate(bool success, ServerWebResponse response)
			{
				if(success)
				{
					var result_value = (GameGvgGetBattleLogResponse)response;
					//ダイナミックリストセットアップ
					m_log_data = result_value.logs;
					// The list is sized to the returned log count, and its cells are filled lazily
					// through the scroll callbacks. On failure nothing here changes.
					m_content.Initialize(m_log_data.Length, ScrollInEvent, ScrollOutEvent, 0, null);

					// ソートセットアップ
					SetupSortList(location_id, is_friend_base, result_value.max_count, -1);

				}
			},
			isShowUI: false,
			showRetryDialogWhenError: true
		);
	}

	/// <summary>
	/// The page argument is both the page asked for and the menu entry marked as selected.
	/// </summary>
	void SetTotalLog(int page_index)
	{
		// The total log uses the player's own guild id with no location, asking for the given
		// page.
		m_connector.Request(
			funcs: GameGvgGetBattleLogRequest.Create(Guild.GuildData.guild_id, -1, page_index),
			callback: delegate(bool success, ServerWebResponse response)
			{
				if(success)
				{
					var result_value = (GameGvgGetBattleLogResponse)response;

					//ダイナミックリストセットアップ
					m_log_data = result_value.logs;
					m_content.Initialize(m_log_data.Length, ScrollInEvent, ScrollOutEvent, 0, null);

					// ソートセットアップ
					SetupSortList(-1, false, result_value.max_count, page_index);
					
				}
			},
			isShowUI: false,
			showRetryDialogWhenError: true
		);
	}

	/// <summary>
	/// Builds the menu only once, since m_log_set_dic persists. Later responses change nothing
	/// here, so the page count comes from the first response.
	/// </summary>
	void SetupSortList(int location_id, bool is_friend_base, int max_page, int page_index)
	{
		if(m_log_set_dic == null)
		{
			string title = Localization.Get("GVG_LOG_SELECT_LOG_BUTTON");

			m_log_set_dic = new Dictionary<int, GvGLogSet>();
			var list_title = new List<string>();

			GvGDataWork work = m_gvg_main.GvGData;

			int sortIndex = 0;

			// 全体ログ
			if (max_page == 0)
			{
				max_page = 1;
			}
			for (int page = 0; page < max_page; page++)
			{
				string page_str = string.Format(Localization.Get("GVG_LOG_TOTAL_LOG_PAGE"), (page+1));
				GvGLogSet set = new GvGLogSet();
			    set.sort_index = sortIndex;
			    set.page_index = page;
			    set.location_id = -1;
			    set.log_type = LogType.Total;
			    set.title = page_str;
			    list_title.Add(page_str);
			    m_log_set_dic.Add(sortIndex, set);
			    sortIndex++;
			}

			if(work != null)
			{
				if(work.MySide != null)
				{ // 自陣拠点
					if(work.MySide.locations != null)
					{
						foreach(var loc in work.MySide.locations)
						{
							string loc_str = Localization.Get("GVG_LOG_FRIEND_SIDE") + loc.name;
							GvGLogSet set = new GvGLogSet();
							set.sort_index = sortIndex;
							set.page_index = -1;
							set.location_id = loc.location_id;
							set.log_type = LogType.Friend;
							set.title = loc_str;
							list_title.Add(loc_str);
							m_log_set_dic.Add(sortIndex, set);

							sortIndex++;
						}
					}
				}

				if(work.EnemySide != null)
				{ // 敵陣拠点
					if(work.EnemySide.locations != null)
					{
						foreach(var loc in work.EnemySide.locations)
						{
							string loc_str = Localization.Get("GVG_LOG_ENEMY_SIDE") + loc.name;
							GvGLogSet set = new GvGLogSet();
							set.sort_index = sortIndex;
							set.page_index = -1;
							set.location_id = loc.location_id;
							set.log_type = LogType.Enemy;
							set.title = loc_str;
							list_title.Add(loc_str);
							m_log_set_dic.Add(sortIndex, set);

							sortIndex++;
						}
					}
				}
			}

			// 選択時の挙動.
			Action<int> selectAction = (int sort_count)=>
			{
				// Picking the entry already shown does nothing; any other entry reloads the logs
				// for that page or location.
				if(m_select_sort_type != sort_count)
				{
					GvGLogSet log_set = m_log_set_dic[sort_count];
					// ログが変更された.
					m_select_sort_type = sort_count;
					// ログセットアップ.
					SetupBattleActionLog(log_set.location_id, (log_set.log_type == LogType.Friend), log_set.page_index);
				}
			};
			// リストを有効にするか.
			Func<int, bool> enableListFunc = (int sort_count)=>
			{
				// Every menu entry is selectable.
				return true;
			};

			int current_index = -1;
			// A negative page means a location view, so the entry is found by side and location
			// id. For a total view, the page index doubles as the sort index because page entries
			// come first.
			if(page_index < 0)
			{	// ログ一覧から現在の拠点と一致するログを見つける
				foreach(var log_info in m_log_set_dic.Values)
				{
					if((is_friend_base && log_info.log_type == LogType.Friend) ||
						(!is_friend_base && log_info.log_type == LogType.Enemy))
					{
						if(log_info.location_id == location_id)
						{
							current_index = log_info.sort_index;
							break;
						}
					}
				}
			}else
			{
				current_index = page_index;
			}
			// The stored selection follows the entry the menu opens on, so the menu's first change
			// call below sends no second request for the log already shown.
			if(current_index >= 0)
			{
				m_select_sort_type = current_index;
			}

			CreateSortList(title, enableListFunc, null, selectAction, list_title.ToArray(), current_index);
		}
	}

	/// <summary>
	/// Caches the cell under its row index, then rechains every cached cell's anchor in index
	/// order.
	/// </summary>
	private void ScrollInEvent(int index, Transform parent)
	{
		GvGBattleActionLogCell log = parent.GetComponent<GvGBattleActionLogCell>();

		// セットアップ.
		log.Setup(this, index, m_log_data[index]);

		// キャッシュに追加
		m_cell_caches.Add(index, log);

		// アンカーを更新.
		UpdateCellAnchor();
	}

	/// <summary>
	/// Disposes the cell and drops it from the cache so the anchor chain skips it.
	/// </summary>
	private void ScrollOutEvent(int index, Transform parent)
	{
		GvGBattleActionLogCell log = parent.GetComponent<GvGBattleActionLogCell>();

		// 破棄.
		log.Dispose();

		// キャッシュから削除
		m_cell_caches.Remove(index);

		// アンカーを更新.
		UpdateCellAnchor();
	}

	// リスト情報が更新されたときのアンカー更新.
	private void UpdateCellAnchor()
	{
		// 次のセルのアンカー.
		Transform now_anchor = null;

		// インデックス順に処理.
		foreach(var cell in m_cell_caches.OrderBy(cell => cell.Key))
		{
			// アンカーをセットアップ.
			cell.Value.SetAnchor(now_anchor);

			// 次のアンカー.
			now_anchor = cell.Value.m_next_anchor;
		}
	}

	/// セルを閉じる.
	public void CloseCell()
	{
		// Closes every cached cell only while some cell is marked open.
		if(OpenCellIndex >= 0)
		{
			// 一斉に閉じる.
			foreach(var cell in m_cell_caches.Values)
			{
				cell.Close();
			}
		}
	}
		
}
