/*
 * A dialog that shows one trophy and one replay button per round of a Grand Arena battle, and
 * starts the chosen round's replay. It opens either from a battle log, given names, rounds and
 * whether it is an attack log, or from a league replay log. Both Setup overloads store the data
 * and call SetReplayData. SetReplayData copies each round's seed and frame range into arrays, sets
 * the trophies, and enables buttons only for rounds that have replay data. Clicking a round raises
 * eventPrepareReplay and then starts the battle replay.
 */
using UnityEngine;

public class GrandArenaReplayWindow : WindowContentBase
{
	// other / public event
	public event System.Action eventPrepareReplay;

	// other / private 変数

	[SerializeField]
	private Round[] m_rounds;									/// <summary> ラウンド情報 </summary>

	private string m_atk_user_name;
	private string m_def_user_name;
	private SvGARoundLogData[] m_round_log_data;
	private bool m_atk_log;
	/// <summary>
	/// Set only by the league Setup; it makes every played round show trophy state 1.
	/// </summary>
	private bool league_log;

	/// <summary>
	/// Indexed by round; the whole arrays go to BtlStart together with the clicked round index.
	/// </summary>
	private int[] m_replay_ran_seed;
	private int[] m_replay_start_frame;
	private int[] m_replay_end_frame;

	[System.Serializable]
	private class Round
	{
		[SerializeField]
		private UIGrandArenaTrophy m_trophy;						/// <summary> トロフィー </summary>

		[SerializeField]
		private UIEventListener m_button_replay;					/// <summary> リプレイ再生ボタン </summary>

		/// <summary>
		/// トロフィーの状態
		/// </summary>
		public void SetTrophyState(int is_win)
		{
			m_trophy.Set(is_win);
		}

		/// <summary>
		/// リプレイボタン用のCallback登録
		/// </summary>
		public void SetReplayButton_Callback(int round, System.Action<int> call_back)
		{
			// Assignment replaces any earlier handler, and the lambda captures the round index
			// that it reports.
			m_button_replay.onClick = (GameObject obj) => {
				call_back(round);
			};
		}

		/// <summary> リプレイボタンを有効にする </summary>
		public void SetReplayButton_Enable(bool is_enable)
		{
			m_button_replay.GetComponent<UIButton>().isEnabled = is_enable;
		}
	}

	/// <summary> 関数 </summary>
	/// <param name="atk_log"> 攻撃ログかどうか </param>
	public static GrandArenaReplayWindow Open(string atk_user_name, string def_user_name, SvGARoundLogData[] round_log_data, bool atk_log)
	{
		GrandArenaReplayWindow window = WindowBase.Create<GrandArenaReplayWindow>(
			"Assets/Resources/Prefabs/Interfaces/Sim/arena_replay_window.prefab",
			PANEL_TYPE.UI_DIALOG);
		window.Setup(atk_user_name, def_user_name, round_log_data, atk_log);
		window.Open();
		return window;
	}

	/// <summary> 関数 最強リーグ版 </summary>
	public static GrandArenaReplayWindow Open(SvLeagueReplayLog replay_log)
	{
		GrandArenaReplayWindow window = WindowBase.Create<GrandArenaReplayWindow>(
			"Assets/Resources/Prefabs/Interfaces/Sim/arena_replay_window.prefab",
			PANEL_TYPE.UI_DIALOG);
		window.Setup(replay_log);
		window.Open();
		return window;
	}

	/// <summary> セットアップ </summary>
	public void Setup(string atk_user_name, string def_user_name, SvGARoundLogData[] round_log_data, bool atk_log)
	{
		m_atk_user_name = atk_user_name;
		m_def_user_name = def_user_name;
		m_round_log_data = round_log_data;
		m_atk_log = atk_log;
		SetReplayData();
	}

	/// <summary> セットアップ 最強リーグ版 </summary>
	public void Setup(SvLeagueReplayLog replay_log)
	{
		m_atk_user_name = replay_log.atk_player.name;
		m_def_user_name = replay_log.def_player.name;
		m_round_log_data = replay_log.ga_log;
		league_log = true;
		SetReplayData();
	}

	protected override void OnClosed()
	{
		base.OnClosed();

		// The window is destroyed on every close, so each Open creates a fresh one.
		base.DestroyWindow();
	}

	/// <summary>
	/// 表示データをセット
	/// </summary>
	private void SetReplayData()
	{
		// Driven by the serialized round count, so round_log_data needs at least m_rounds.Length
		// entries.
		int length = m_rounds.Length;

		m_replay_ran_seed	 = new int[length];
		m_replay_start_frame = new int[length];
		m_replay_end_frame	 = new int[length];

		for (int i = 0; i < length; i++) {
			m_replay_ran_seed[i]	 = m_round_log_data[i].rand_seed;
			m_replay_start_frame[i]	 = m_round_log_data[i].start_frame;
			m_replay_end_frame[i]	 = m_round_log_data[i].end_frame;

			this.m_rounds[i].SetTrophyState(GetWinState(m_round_log_data[i].result));

			this.m_rounds[i].SetReplayButton_Callback(i, this.OnClickReplayButton);
			this.m_rounds[i].SetReplayButton_Enable(HasReplayData(m_round_log_data[i]));
		}
	}

	/// <summary>
	/// -1 passes through unchanged. League logs give 1 for any other state, and attack logs keep
	/// the state as is. Defence logs swap 1 and 0, so a defence round with result 1 shows 0. Any
	/// other state logs an error, pauses the editor, and is returned unchanged.
	/// </summary>
	private int GetWinState(int state)
	{
		if (state == -1) return state;
		if (league_log) return 1;
		if (m_atk_log) return state;
		// 防衛ログの場合は逆転させる
		if (state == 1) return 0;
		if (state == 0) return 1;
		Debug.LogError("不明な勝敗ステータスです:" + state);
		Debug.Break();
		return state;
	}

	/// <summary>
	/// リプレイボタンを押下された後の処理
	/// </summary>
	private void OnClickReplayButton(int round)
	{
		// Raised before the replay starts; the log cell uses it to mark its window's logs read.
		if (eventPrepareReplay != null)
			eventPrepareReplay();

		SvGARoundLogData log_data = m_round_log_data[round];
		BtlStart.StartGrandArenaReplay(m_atk_user_name, m_def_user_name, log_data.attack_party, log_data.defence_party,
		                                round, m_replay_ran_seed, m_replay_start_frame, m_replay_end_frame);
	}

	/// <summary> リプレイデータがあるかどうか </summary>
	public static bool HasReplayData(SvGARoundLogData log_data)
	{
		// Rounds with result -1 have no replay; the log cell applies the same test to decide
		// whether its replay button is enabled.
		return log_data.result >= 0;
	}
}
