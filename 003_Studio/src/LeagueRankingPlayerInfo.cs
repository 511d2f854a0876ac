/*
 * Shows a ranking player's profile dialog with name, level, hero icon, the latest season's league,
 * rank and points, the last attack, a per-season history list, the player's parties and visit or
 * friend-request buttons. Create picks the PvP or arena prefab and calls Init before Open. Init
 * fills every part from the ranking entry and the server response. SetCurrentData runs before
 * SetHistoryData and sorts the response's history array in place, so the history list reads it
 * newest-first.
 */
using System;
using UnityEngine;

public class LeagueRankingPlayerInfo : WindowContentBase
{
	// 名前.
	[SerializeField]
	private UILabel m_name;

	// レベル.
	[SerializeField]
	private UILabel m_level;

	// 現在のリーグアイコン.
	[SerializeField]
	private UISprite m_current_league_icon;

	// 現在の順位.
	[SerializeField]
	private UILabel m_current_rank;

	// 現在のポイント.
	[SerializeField]
	private UILabel m_current_point;

	// ユニットアイコンの親.
	[SerializeField]
	private Transform m_icon_root;

	// 履歴.
	[SerializeField]
	private UICustomLabel[] m_logs;

	// 履歴なし.
	[SerializeField]
	private GameObject m_log_none;

	// 前回の攻撃日時.
	[SerializeField]
	private UILabel m_old_atk_time;

	// 前回の順位.
	[SerializeField]
	private UILabel m_old_rank;

	// 前回のポイント.
	[SerializeField]
	private UILabel m_old_point;

	// 前回のデッキタイトル.
	[SerializeField]
	private UILabel m_deck_title;

	// ボタンオブジェクトの親.
	[SerializeField]
	private GameObject[] m_btn_root;

	// 訪問ボタン.
	[SerializeField]
	private UIButton[] m_button_visit;

	// リクエストボタン.
	[SerializeField]
	private UIButton m_button_friend;

	// 編成.
	[SerializeField]
	private UIDeckList[] m_deck_list;

	// 編成なし.
	[SerializeField]
	private GameObject m_deck_none;

	// 汎用データ.
	private LeagueCommonData m_comm;

	// プレイヤーデータ.
	private SvLeagueRankingPlayer m_player;

	public static LeagueRankingPlayerInfo Create( LeagueCommonData comm, SvLeagueRankingPlayer player, int league_id, GameGetLeaguePlayerInfoResponse resp)
	{
		String prefabPath;
		// 選別.
		if( comm.LeagueType == League.Type.PvP ){
			prefabPath = "Assets/Resources/Prefabs/Interfaces/League/league_user_info_pvp.prefab";
		}
		else{
			prefabPath = "Assets/Resources/Prefabs/Interfaces/League/league_user_info_arena.prefab";
		}

		var dialog = WindowBase.Create<LeagueRankingPlayerInfo>( prefabPath, PANEL_TYPE.UI_DIALOG);
		dialog.SetTitle( Localization.Get( "LEAGUE_PLINFO_WINDOW_TITLE" ) );
		// Init fills the fields before Open starts the show animation.
		dialog.Init( comm, player, league_id, resp);

		// ウィンドウ表示アニメ開始.
		dialog.Open();

		return dialog;
	}

	/// <summary>
	/// Hides every button group so that none shows until Init activates the right one. Each click
	/// list is cleared before its handler is added, so each handler is attached once.
	/// </summary>
	private void Awake()
	{
		// ボタンが見えるようになるまで非表示にしておく.
		foreach (var obj in m_btn_root) obj.SetActive(false);

		// 各ボタンの設定.
		foreach (var button in m_button_visit)
		{
			button.onClick.Clear();
			EventDelegate.Add(button.onClick, OnClicked_Visit);
		}

		m_button_friend.onClick.Clear();
		EventDelegate.Add(m_button_friend.onClick, OnClicked_RequestFriend);
	}

	// 閉じる.
	protected override void OnClosed()
	{
		// The base close handling runs first, then the window object is destroyed, so an info
		// dialog is never reused after closing.
		base.OnClosed();

		// ウィンドウを削除(デストロイ).
		DestroyWindow();
	}

	public void Init( LeagueCommonData comm, SvLeagueRankingPlayer player, int league_id, GameGetLeaguePlayerInfoResponse resp)
	{
		m_comm = comm;
		m_player = player;

		// 名前.
		m_name.text = m_player.name;

		// レベル
		m_level.text = LeagueUtil.GetLvText(player.level);

		// アイコン.
		LeagueUtil.CreateHeroIcon(m_icon_root, player);

		// シーズン情報.
		var history = resp.history;

		// 現在
		SetCurrentData(player, history);

		// 履歴
		SetHistoryData(player, history, resp.last_attack_time, LeagueUtil.IsEntry(league_id));

		// 編成.
		if (m_comm.LeagueType != League.Type.PvP)
		{
			// Non-PvP responses carry three parties, which fill deck slots 0 to 2 in order; PvP
			// passes only party1.
			SetHeroDeckList(resp.party1, resp.party2, resp.party3);
		}
		else{
			SetHeroDeckList(resp.party1);
		}

		// 自分自身
		if (player.user_id == UserDataManager.UserID)
		{
			// The viewer's own entry keeps both button groups hidden.
			foreach (var obj in m_btn_root) obj.SetActive(false);
		}
		// 自分以外.
		else
		{
			// Group 0 shows only when the selected league equals the top league and
			// IsSelectedPlayerLeague is false; any other case shows group 1.
			var is_active = (m_comm.SelectedLeagueID == m_comm.TopLeagueID);
			if (is_active && !m_comm.IsSelectedPlayerLeague)
			{
				m_btn_root[0].SetActive(true);
			}
			else
			{
				m_btn_root[1].SetActive(true);
			}
		}
	}

	// 現在.
	private void SetCurrentData(SvLeagueRankingPlayer player, SvUserLeagueData[] history)
	{
		if (history != null && history.Length > 0)
		{
			// Sorts descending by term_id in place, so ids 3, 5, 4 become 5, 4, 3. The caller's
			// array keeps this order, and SetHistory later indexes it.
			Array.Sort(history, (a, b) => b.term_id - a.term_id);
			var latest = history[0];
			var is_entry = LeagueUtil.IsEntry(latest.league_id);

			// If the latest season's league_id is not an entry, the icon is hidden and the rank
			// and point labels are left untouched.
			if (is_entry)
			{
				// 現在のリーグアイコン.
				m_current_league_icon.spriteName = LeagueUtil.GetLeagueIconSprite(latest.league_id);

				// 現在の順位.
				m_current_rank.text = LeagueUtil.GetRankText(latest.rank);
			
				// 現在のポイント.
				m_current_point.text = LeagueUtil.GetPointText(latest.point);
			}
			else
			{
				m_current_league_icon.gameObject.SetActive(false);
			}
		}
		else
		{
			m_current_league_icon.gameObject.SetActive(false);
		}
	}

	// 履歴.
	private void SetHistoryData(SvLeagueRankingPlayer player, SvUserLeagueData[] history, long last_attack_time, bool is_entry)
	{
		// An entry league fills the last-result labels from the ranking entry and the attack time.
		// Otherwise the labels show placeholders built from rank -1, zero points and time -1. Both
		// branches set the deck title and fill the history list.
		if (is_entry)
		{
			// 前回の順位.
			m_old_rank.text = LeagueUtil.GetRankText(m_player.rank);

			// 前回のポイント.
			m_old_point.text = LeagueUtil.GetPointText(m_player.point);

			// 前回の攻撃時刻.
			m_old_atk_time.text = string.Format(Localization.Get("LEAGUE_PLINFO_LAST_ATK_TIME"), LeagueUtil.GetTimeText(last_attack_time));
        	m_deck_title.text = string.Format( Localization.Get("LEAGUE_PLINFO_LAST_ATK_DECK"), m_comm.SelectedTerm.name );
			// 過去の履歴.
			SetHistory(history);
		}
		else
		{
			// 前回の順位.
			m_old_rank.text = LeagueUtil.GetRankText(-1);

			// 前回のポイント.
			m_old_point.text = LeagueUtil.GetPointText(0);
			
			// 前回の攻撃時刻.
			m_old_atk_time.text = string.Format(Localization.Get("LEAGUE_PLINFO_LAST_ATK_TIME"), LeagueUtil.GetTimeText(-1));

			// 前回使用したデッキのタイトル.
        	m_deck_title.text = string.Format( Localization.Get("LEAGUE_PLINFO_LAST_ATK_DECK"), m_comm.SelectedTerm.name );

			// 過去の履歴.
			SetHistory(history);
		}
	}

	// 過去の履歴.
	private void SetHistory(SvUserLeagueData[] history)
	{
		// リセット.
		for (int i = 0; i < m_logs.Length; i++)
		{
			// Every label is blanked first, so slots beyond the available seasons stay empty.
			m_logs[i].SetTagText(string.Empty);
		}

		// シーズンの履歴.
		var terms = m_comm.TermAll;

		// 過去シーズンなし.
		if (terms.Length <= 1)
		{
			m_log_none.SetActive(true);
		}
		else
		{
			// Term 0 is skipped, and term i goes to label i-1. For example, five terms and three
			// labels fill labels 0 to 2 with terms 1 to 3, then the loop stops.
			for (int i = 1; i < terms.Length; i++)
			{
				if (i >= terms.Length) break;

				// m_logs[0].text は シーズンid 1参照なので [0] は存在しない.
				var index = i - 1;

				// 上回った場合は弾く.
				if (index >= m_logs.Length) break;

				// シーズン.
				var term = terms[i];
				// ラベル.
				var label = m_logs[index];
				// History entry i pairs with term i by position. A term with no entry still shows
				// its name, with a blank icon and block and the rank text for -1.
				string text;

				// 登録あり.
				if (history != null && i < history.Length)
				{
					// シーズン履歴.
					var sv = history[i];
					// リーグアイコン.
					var icon = IconTagDef.League.Get_24(sv.league_id);
					// ブロック名.
					var block = LeagueUtil.GetBlockNameText(sv.block_name,false);
					// ランク.
					var rank = LeagueUtil.GetRankText(sv.rank);
					// テキスト設定.
					text = string.Format( Localization.Get("LEAGUE_PLINFO_HISTORY"), term.name, icon, block, rank);
				}
				// 未登録.
				else
				{
					// テキスト設定.
					text = string.Format( Localization.Get("LEAGUE_PLINFO_HISTORY"), term.name, " ", "", LeagueUtil.GetRankText(-1));
				}

				// 未登録の際も表示させる.
				label.SetTagText(text);
			}

			// 履歴存在.
			m_log_none.SetActive(false);
		}
	}

	// ヒーロー.
	// m_deck_listが足りなくなったら参照を増やすこと.
	private void SetHeroDeckList(params SvShipAllData[][] party)
	{
		// 手持ちなし.
		var is_some = false;

		// Party i fills deck slot i, so m_deck_list needs at least as many entries as parties
		// passed. Null or empty parties leave their slot as it was.
		for (int i = 0; i < party.Length; i++)
		{
			var p = party[i];

			if(p == null)
				continue;

			// 編成内になにかしらある.
			if (p.Length > 0)
			{
				m_deck_list[i].Set(p);
				is_some = true;
			}
		}
		// 編成がなかった.
		if (!is_some)
		{
			// Deck lists are hidden only when every party was null or empty. Otherwise the slots
			// of empty parties keep their prior state.
			for (int i = 0; i < m_deck_list.Length; i++)
			{
				m_deck_list[i].gameObject.SetActive(false);
			}
		}

		m_deck_none.gameObject.SetActive(!is_some);
	}

	// 訪問が押されたとき.
	protected void OnClicked_Visit()
	{
		// Both handlers pass the stored player's data to the shared league object, which performs
		// the visit or friend request.
		m_comm.VisitFriend(m_player.user_id,m_player.name, m_player.level);
	}

	// フレンド申請が押されたとき.
	protected void OnClicked_RequestFriend()
	{
		m_comm.RequestFriend(m_player.user_id, m_player.name);
	}
}
