/*
 * Plays a full-screen league rank-up or rank-down animation after a season ends. Create
 * instantiates the prefab inside a named UI group and calls Init. Init fills the header from the
 * pre-season result, wires the OK and present-box buttons, and has the nested DirectionParts fill
 * titles and icons. Start plays the enter animation and jingle. Either button, pressed while no
 * animation is playing, plays the exit animation, waits for it, restarts the BGM, raises
 * eventClosed or eventPresentBox and clears the group.
 */
using System;
using System.Collections;
using UnityEngine;

public class LeagueRankingResultDirection : WindowSystem
{
	/// <summary>
	/// Each state's integer value indexes ANIM_NAME_START and ANIM_NAME_END, so RankUP (0) must
	/// stay paired with the Up clips and RankDown (1) with the Down clips.
	/// </summary>
	public enum State
	{
		RankUP,
		RankDown,
	}

	/// <summary>
	/// エンターアニメ
	/// </summary>
	private readonly static string[] ANIM_NAME_START = new string[]{
		"LeagueRankInfoUpEnter",
		"LeagueRankInfoDownEnter"
	};

	/// <summary>
	/// エグジットアニメ
	/// </summary>
	private readonly static string[] ANIM_NAME_END = new string[]{
		"LeagueRankInfoUpExit",
		"LeagueRankInfoDownExit"
	};

	/// <summary>
	/// Create opens the window inside this group, and Close clears the group after the exit
	/// animation.
	/// </summary>
	private const string UI_GROUP_NAME = "league_rank_direction";

	/// <summary>
	/// ヘッダー部
	/// </summary>
	[SerializeField]
	private UISprite m_icon;
	[SerializeField]
	private UILabel m_name;
	[SerializeField]
	private UILabel m_rank;
	[SerializeField]
	private UILabel m_point;
	/// <summary>
	/// Serializable so that its references can be assigned in the inspector as a field of the
	/// window.
	/// </summary>
	[Serializable]
	private class DirectionParts
	{
		/// <summary>
		/// 変更時のタイトル
		/// </summary>
		[SerializeField]
		private UILabel m_title;
		/// <summary>
		/// 現在のリーグ帯名
		/// </summary>
		[SerializeField]
		private UILabel m_league_name;
		/// <summary>
		/// 前回のリーグアイコン
		/// </summary>
		[SerializeField]
		private UISprite m_league_icon_before;
		/// <summary>
		/// 現在のリーグアイコン
		/// </summary>
		[SerializeField]
		private UISprite m_league_icon_after;
		/// <summary>
		/// 前回のリーグ裏アイコン
		/// </summary>
		[SerializeField]
		private UISprite[] m_ornaments_before;
		/// <summary>
		/// 現在のリーグ裏アイコン
		/// </summary>
		[SerializeField]
		private UISprite[] m_ornaments_after;

		// 演出用関数

		/// <summary>
		/// リザルトをチェック
		/// </summary>
		/// <param name="rank_state"></param>
		public void Set(League.Type league_type, State rank_state, SvLeagueResult result)
		{
			// Any state other than RankUP is treated as a fall.
			if (rank_state == State.RankUP)
			{
				SetRankUp(league_type, result);
			}
			else
			{
				SetRankDown(league_type, result);
			}
		}

		/// <summary>
		/// ランク変化時(上)のセット
		/// </summary>
		private void SetRankUp(League.Type league_type, SvLeagueResult result)
		{
			// 変化なしの時はnullが入ってくる.
			var before = result.before;
			// A rise uses both leagues: before fills the before icon and ornaments, and after
			// fills the after icon, ornaments, title and name.
			var after = result.after;

			// テキスト.
			var league_name = LeagueUtil.GetLeagueName(after.league_id);
			m_title.text = string.Format( Localization.Get("LEAGUE_RESULT_RANK_UP"), LeagueTypeName(league_type), league_name );
			m_league_name.text = league_name;

			// アイコン.
			SetIconSprite(m_league_icon_before, LeagueUtil.GetLeagueIconSprite(before.league_id));
			SetIconSprite(m_league_icon_after, LeagueUtil.GetLeagueIconSprite(after.league_id));

			// 裏アイコン.
			SetOrnamentSprite(m_ornaments_before, LeagueUtil.GetLeagueBgSprite(before.league_id));
			SetOrnamentSprite(m_ornaments_after, LeagueUtil.GetLeagueBgSprite(after.league_id));
		}

		/// <summary>
		/// ランク変化時(下)のセット
		/// </summary>
		private void SetRankDown(League.Type league_type, SvLeagueResult result)
		{
			// 変化なしの時はnullが入ってくる.
			var after = result.after;

			// テキスト.
			var league_name = LeagueUtil.GetLeagueName(after.league_id);
			m_title.text = string.Format( Localization.Get("LEAGUE_RESULT_RANK_DOWN"), LeagueTypeName(league_type), league_name );
			// A fall fills only the before slots, using the new league's sprites; the after icon
			// and ornaments keep their prefab settings.
			m_league_name.text = league_name;

			// アイコン.
			SetIconSprite(m_league_icon_before, LeagueUtil.GetLeagueIconSprite(after.league_id));

			// 裏アイコン.
			SetOrnamentSprite(m_ornaments_before, LeagueUtil.GetLeagueBgSprite(after.league_id));
		}

		/// <summary>
		/// アイコンスプライトセット
		/// </summary>
		private void SetIconSprite( UISprite sprite, string name )
		{
			sprite.spriteName = name;
		}
		/// <summary>
		/// 裏アイコンスプライトセット
		/// </summary>
		private void SetOrnamentSprite(UISprite[] sprites, string name )
		{
			// 全部に同じスプライトをセットする.
			for (int i = 0; i < sprites.Length; i++)
			{
				// Every ornament gets the same background sprite, and an empty array sets nothing.
				sprites[i].spriteName = name;
			}
		}
		private string LeagueTypeName(League.Type league_type)
		{
			return (league_type == League.Type.PvP) ? Localization.Get("LEAGUE_PVP") : Localization.Get("LEAGUE_GA");
		}
	}

	[SerializeField]
	private DirectionParts m_direction_parts;
	/// <summary>
	/// ボタン
	/// </summary>
	[SerializeField]
	private UIButton m_button_presentbox;
	[SerializeField]
	private UIButton m_button_ok;
	/// <summary>
	/// 背景
	/// </summary>
	[SerializeField]
	private UIEventListener m_event_bg;
	/// <summary>
	/// アニメーション制御
	/// </summary>
	[SerializeField]
	private Animation m_animation;

	/// <summary>
	/// Kept from Init so that Start, PlayJingle and Close pick the matching clips and sounds.
	/// </summary>
	State m_rank_state;
	League.Type m_league_type;

	/// <summary>
	/// 報酬受け取り直前.
	/// </summary>
	public event Action eventPresentBox;

	/// <summary>
	/// クローズ.
	/// </summary>
	public event Action eventClosed;

	public static LeagueRankingResultDirection Create( League.Type league_type, State rank_state, SvLeagueResult result, bool is_got_reward)
	{
		// Creating the window between BeginGroup and EndGroup lets ClearGroup with the same name
		// remove it later.
		UIManager.BeginGroup( UI_GROUP_NAME );
		var obj = UIManager.Create("Assets/Resources/Prefabs/Interfaces/League/league_rank_info_eff.prefab", PANEL_TYPE.UI_DIALOG);
		var window = obj.GetComponent<LeagueRankingResultDirection>();
		UIManager.EndGroup();
		window.Init( league_type, rank_state, result, is_got_reward);

		return window;
	}

	private void Init(League.Type league_type, State rank_state, SvLeagueResult result, bool is_got_reward)
	{
		m_league_type = league_type;

		m_rank_state = rank_state;

		// 入力共通部
		// アイコン
		m_icon.spriteName = LeagueUtil.GetLeagueIconSprite(result.before.league_id);

		// 順位
		m_rank.text = LeagueUtil.GetRankText(result.before.rank);

		// ポイント
		m_point.text = LeagueUtil.GetPointText(result.before.point);
		
		// ボタン
		m_button_ok.onClick.Clear();
		// Click lists are cleared before adding, so each button calls its handler once.
		m_button_presentbox.onClick.Clear();
		EventDelegate.Add(m_button_ok.onClick, OnClose);
		EventDelegate.Add(m_button_presentbox.onClick, OnOpenPresentBox);

		// 変更演出SET、報酬受け取りボタンSET
		m_direction_parts.Set(league_type, rank_state, result);
		// Without a reward the present-box button is disabled, leaving OK as the only way out.
		m_button_presentbox.isEnabled = is_got_reward;
	}

	public void Start()
	{
		// 演出を再生
		m_animation.Play(ANIM_NAME_START[(int)m_rank_state]);
		PlayJingle();
	}

	private void PlayJingle()
	{
		// BGMを止める.
		BgmManager.StopBGM();
		// A rise plays a sound effect and a jingle, while a fall plays a different jingle only.
		// The BGM stays stopped until Close restarts it.
		switch (m_rank_state)
		{
			case State.RankUP:
				SeManager.PlaySE("SIM_04");
				SeManager.PlayJingle("ME_03");
				break;
			case State.RankDown:
				SeManager.PlayJingle("ME_02");
				break;
		}
	}

	/// <summary>
	/// アニメ終了時処理(ラベル部)
	/// </summary>
	private IEnumerator Close(Action closed_action)
	{
		// Waits each frame until the exit clip stops, then restarts the BGM and runs the caller's
		// action before clearing the UI group.
		m_animation.Play(ANIM_NAME_END[(int)m_rank_state]);

		// アニメが終わるまで待機.
		yield return new WaitWhile(() =>
		{
			return m_animation.isPlaying;
		});

		// BGMを再開.
		BgmManager.StartBGM("SIM_01");
		closed_action();
		UIManager.ClearGroup(UI_GROUP_NAME);
	}

	private void OnOpenPresentBox()
	{
		// Presses are ignored while the enter or exit clip plays, so a second press during the
		// exit starts no second Close.
		if (m_animation.isPlaying) return;
		StartCoroutine(Close(() =>
		{
			// The event is raised only if it has a subscriber; with none, the window just closes.
			if (eventPresentBox != null) eventPresentBox();
		}));
	}

	private void OnClose()
	{
		if (m_animation.isPlaying) return;
		StartCoroutine(Close(() =>
		{
			if (eventClosed != null) eventClosed();
		}));
	}
}
