/*
 * Fills one row of a league replay list with a logged match between an attacking and a defending
 * player. The owning window calls Setup with itself and one log entry; Setup stores both and fills
 * each side's name, rank and win/lose banner. Open and the round tabs then call SetDeck, which
 * puts each side's ships and round result into its PlayerInfo. The replay and visit buttons, and
 * dragging or scrolling over the row, hand control back to the stored window. Dispose clears both
 * deck lists when the window drops the row.
 */
using System;
using UnityEngine;

/// <summary>
/// リーグのログデータを設定するセルクラス
/// </summary>
public class LeagueReplayLogCell : OpenAjustCell
{
	/// <summary>
	/// Chosen per prefab; it picks how the result and decks are read: the single pvp_log for PVP,
	/// or the per-round ga_log for every other type.
	/// </summary>
	[SerializeField]
	private League.Type m_type;

	/// <summary>
	/// 仕掛けた側のプレイヤーデータ
	/// </summary>
	[SerializeField]
	private PlayerInfo m_atk_player;

	/// <summary>
	/// 迎撃側のプレイヤーデータ
	/// </summary>
	[SerializeField]
	private PlayerInfo m_def_player;

	/// <summary>
	/// 閲覧ボタン
	/// </summary>
	[SerializeField]
	private UIButton m_button_replay;

	/// <summary>
	/// タブボタン
	/// </summary>
	[SerializeField]
	private UIToggle[] m_tabs;

	/// <summary>
	/// タブ名詞
	/// </summary>
	[SerializeField]
	private UILabel[] m_tab_names;

	/// <summary>
	/// 開始時刻テキスト
	/// </summary>
	[SerializeField]
	private UILabel m_btl_time;

	/// <summary>
	/// ドラッグでウィンドウを閉じるためのイベントリスナー
	/// </summary>
	[SerializeField]
	private UIEventListener m_event_listener;

	/// <summary>
	/// リプレイのロック
	/// </summary>
	[SerializeField]
	private UIButtonLock_Replay m_replay_lock;

	/// <summary>
	/// 配置されたウィンドウデータ
	/// </summary>
	private LeagueReplayLogWindow m_window;

	/// <summary>
	/// リーグのログデータ
	/// </summary>
	private SvLeagueReplayLog m_replay_log;

	/// <summary>
	/// 選択中のタブインデックス
	/// </summary>
	private int SelectTabIndex
	{
		// Returns the index of the first toggle whose value is on, or 0 when none is on. For
		// example, with toggles [off, on, off] it returns 1.
		get
		{
			for (int i = 0; i < m_tabs.Length; ++i)
			{
				if (m_tabs[i].value)
				{
					return i;
				}
			}
			return 0;
		}
	}

	/// <summary>
	/// 生成時処理
	/// </summary>
	public override void Awake()
	{
		// The base setup runs before the cell's own event wiring.
		base.Awake();

		// Clearing before adding keeps one handler per button, so running Awake again does not
		// make the replay open twice.
		m_button_replay.onClick.Clear();
		EventDelegate.Add(m_button_replay.onClick, OnClicked_Replay);

		// タブ
		if (m_tabs != null && LinqWrapper.Linq.Any(m_tabs))
		{
			for (var i = 0; i < m_tabs.Length; ++i)
			{
				// A copy of the loop counter is needed: a for-loop variable is shared by every
				// lambda created in the loop, so without the copy every tab would report the final
				// value of i.
				var index = i;
				var tab = m_tabs[i];
				tab.onChange.Clear();
				EventDelegate.Add(tab.onChange, () => 
				{
					// onChange also fires for the toggle being switched off. The value check
					// limits the sound and the deck reload to the tab that became selected.
					if (tab.value)
					{
						SeManager.PlaySelect();
						this.OnClicked_Tab(index);
					}
				});
				
				// Tab labels are numbered from 1, so tab index 0 reads as round 1. m_tab_names
				// must be at least as long as m_tabs.
				m_tab_names[i].text = string.Format(Localization.Get("LEAGUE_REPLAY_CELL_TAB_NAME"), i+1);
			}
		}

		// 各プレイヤー情報 
		m_atk_player.SetEventVisit(this.OnClicked_Visit);
		m_def_player.SetEventVisit(this.OnClicked_Visit);

		// Dragging or scrolling over the row closes every cached cell in the window, not just this
		// one. The null check covers a drag before Setup has stored a window.
		m_event_listener.onDrag = (go, delta) =>
		{
			if (m_window)
			{
				m_window.CloseCell();
			}
		};

		m_event_listener.onScroll = (go, delta) =>
		{
			if (m_window)
			{
				m_window.CloseCell();
			}
		};
	}

	/// <summary>
	/// 書き出し
	/// </summary>
	public override void Open()
	{
		// SetDeck reads m_replay_log, so Setup must already have run. It uses whatever tab is
		// selected at this point, before ResetSelectTab moves the selection to the first tab.
		this.SetDeck();
		base.Open();

		this.ResetSelectTab();
	}

	/// <summary>
	/// 閉じる
	/// </summary>
	public override void Close()
	{
		// Adds nothing to the base behaviour.
		base.Close();
	}

	/// <summary>
	/// 破棄
	/// </summary>
	public void Dispose()
	{
		// Only the deck lists are cleared. Labels and stored data stay until the next Setup
		// overwrites them.
		m_atk_player.Dispose();
		m_def_player.Dispose();
	}

	/// <summary>
	/// 情報の設定
	/// </summary>
	public void Setup(LeagueReplayLogWindow window, SvLeagueReplayLog replay_log)
	{
		m_window = window;
		m_replay_log = replay_log;

		bool is_win = false;
		// PVP takes the attacker's is_win flag directly; a value of 1 counts as a win.
		if (m_type == League.Type.PVP)
		{
			is_win = m_replay_log.atk_player.is_win == 1;
		}
		else
		{
			// In other league types, a round counts toward the attacker when its result is 1, and
			// the attacker wins overall only with more than one such round. For example, results
			// [1, 0, 1] give win_num 2, a win; [1, -1, 0] give 1, a loss.
			var win_num = 0;
			foreach (var round_data in replay_log.ga_log)
			{
				if (round_data.result == 1)
				{
					++win_num;
				}
			}
			is_win = win_num > 1;
		}
		m_atk_player.SetPlayerData(m_replay_log.atk_player, is_win);
		// The defender is always shown with the opposite of the attacker's outcome.
		m_def_player.SetPlayerData(m_replay_log.def_player, !is_win);
		m_btl_time.text = string.Format(Localization.Get("LEAGUE_PLINFO_LAST_ATK_TIME"), LeagueUtil.GetTimeText(replay_log.battle_date));
		// Viewing is locked when can_replay is 0 and unlocked for any other value.
		m_replay_lock.LockViewing(replay_log.can_replay == 0);
	}

	#region Local Methods
	/// <summary>
	/// デッキの配置
	/// </summary>
	private void SetDeck()
	{
		// Both decks and flags start as null and 0, so a round result outside -1, 0 and 1 leaves
		// each side with result flag 0.
		var atk_deck = null as SvShipAllData[];
		var def_deck = null as SvShipAllData[];
		var atk_is_win = 0;
		var def_is_win = 0;
		if (m_type == League.Type.PVP)
		{
			var pvp_log = m_replay_log.pvp_log;
			atk_deck = pvp_log.atk_party;
			def_deck = pvp_log.def_party;
			// In PVP each side's deck result comes from its own is_win, not from a shared outcome.
			atk_is_win = m_replay_log.atk_player.is_win;
			def_is_win = m_replay_log.def_player.is_win;
		}
		else
		{
			// ga_log is indexed by the selected tab, so it needs at least as many entries as there
			// are tabs that can be selected.
			var round_log = m_replay_log.ga_log[SelectTabIndex];
			atk_deck = round_log.attack_party;
			def_deck = round_log.defence_party;
			switch(round_log.result)
			{
			// A result of -1 marks both sides with -1, which SetDeckData shows as the no-battle
			// text.
			case -1:
				atk_is_win = -1;
				def_is_win = -1;
				break;
			case 1:
				atk_is_win = 1;
				def_is_win = 0;
				break;
			case 0:
				atk_is_win = 0;
				def_is_win = 1;
				break;
			}
		}

		m_atk_player.SetDeckData(atk_deck, atk_is_win);
		m_def_player.SetDeckData(def_deck, def_is_win);
	}

	/// <summary>
	/// タブ選択
	/// </summary>
	private void ResetSelectTab()
	{
		// Puts the selection back on the first round each time the cell opens.
		if (m_tabs != null && LinqWrapper.Linq.Any(m_tabs))
		{
			m_tabs[0].value = true;
		}
	}
	#endregion

	#region Callback
	/// <summary>
	/// リプレイボタンをクリックした時の処理
	/// </summary>
	private void OnClicked_Replay()
	{
		// The window decides, by league type, how the replay is played.
		m_window.OpenReplayLog(m_replay_log);
	}

	/// <summary>
	/// 進入先へ行く
	/// </summary>
	private void OnClicked_Visit(SvLeagueReplayLogPlayer player)
	{
		// The player comes from the PlayerInfo that was clicked, read at click time.
		m_window.VisitFriend(player);
	}

	/// <summary>
	/// タブを押した時の処理
	/// </summary>
	private void OnClicked_Tab(int index)
	{
		this.SetDeck();
	}
	#endregion

	/// <summary>
	/// プレイヤーログ情報を表示するクラス
	/// </summary>
	[Serializable]
	private class PlayerInfo
	{
		/// <summary>
		/// 名前テキスト
		/// </summary>
		[SerializeField]
		private UILabel[] m_names;

		/// <summary>
		/// ランクテキスト 
		/// </summary>
		[SerializeField]
		private UILabel m_rank;
		
		/// <summary>
		/// 戦闘結果
		/// </summary>
		[SerializeField]
		private UILabel m_btl_result;

		/// <summary>
		/// 戦闘結果の背景 
		/// </summary>
		[SerializeField]
		private UISprite m_btl_result_bg;

		/// <summary>
		/// ラウンド戦闘結果
		/// </summary>
		[SerializeField]
		private UILabel m_round_result;

		/// <summary>
		/// 進入ボタン
		/// </summary>
		[SerializeField]
		private UIButton m_button_visit;

		/// <summary>
		/// デッキリスト
		/// </summary>
		[SerializeField]
		private UIDeckList m_deck_list;

		/// <summary>
		/// データ
		/// </summary>
		private SvLeagueReplayLogPlayer m_player_data;

		/// <summary>
		/// 進入ボタンの処理設定
		/// </summary>
		public void SetEventVisit(Action<SvLeagueReplayLogPlayer> event_visit)
		{
			// The lambda reads m_player_data when clicked, not when wired. After SetPlayerData
			// swaps the data, the button reports the new player without being rewired.
			m_button_visit.onClick.Clear();
			EventDelegate.Add(m_button_visit.onClick, () => 
			{
				event_visit(m_player_data);
			});
		}

		/// <summary>
		/// プレイヤー情報の設定
		/// </summary>
		public void SetPlayerData(SvLeagueReplayLogPlayer player_data, bool is_win)
		{
			m_player_data = player_data;

			// Every label in m_names gets the same name, for layouts that show it more than once.
			for (var i = 0; i < m_names.Length; ++i)
			{
				m_names[i].text = m_player_data.name;
			}

			// A rank of 0 or below shows the out-of-rank text instead of a number, through
			// GetRankText.
			m_rank.text = string.Format(Localization.Get("LEAGUE_REPLAY_CELL_RANK"), LeagueUtil.GetRankText(m_player_data.rank));

			var battle_result = null as string;
			var sprite_name = null as string;
			// The banner has only two states; it has no draw or no-battle variant.
			if (is_win)
			{
				sprite_name = SPRITE_NAME.BG_WIN;
				battle_result = Localization.Get("LEAGUE_REPLAY_CELL_WIN");
			}
			else
			{
				sprite_name = SPRITE_NAME.BG_LOSE;
				battle_result = Localization.Get("LEAGUE_REPLAY_CELL_LOSE");
			}
			m_btl_result_bg.spriteName = sprite_name;
			m_btl_result.text = battle_result;
		}

		/// <summary>
		/// デッキの設定
		/// </summary>
		public void SetDeckData(SvShipAllData[] deck, int is_win)
		{
			// The list is cleared before filling, so switching tabs replaces the previous round's
			// ships instead of adding to them.
			m_deck_list.Clear();
			m_deck_list.Set(deck);

			// テキストを設定
			var text = string.Empty;
			// -1 shows the no-battle text, 0 a loss and 1 a win. Any other value leaves the label
			// empty.
			switch (is_win)
			{
			case -1:
				text = Localization.Get("LEAGUE_REPLAY_CELL_BATTLE_NONE");
				break;
			case 0:
				text = Localization.Get("LEAGUE_REPLAY_CELL_LOSE");
				break;
			case 1:
				text = Localization.Get("LEAGUE_REPLAY_CELL_WIN");
				break;
			}
			m_round_result.text = text;
		}

		/// <summary>
		/// 破棄処理
		/// </summary>
		public void Dispose()
		{
			m_deck_list.Clear();
		}
	}

	/// <summary>
	/// スプライト名称定義クラス
	/// </summary>
	private class SPRITE_NAME
	{
		/// <summary>
		/// 勝ち背景画像名 
		/// </summary>
		public const string BG_WIN = "log_win_tex";

		/// <summary>
		/// 負け背景画像名 
		/// </summary>
		public const string BG_LOSE = "log_lose_tex";
	}
}
