/*
 * Shows one Grand Arena battle log entry, either an attack or a defence log, as a cell in a
 * scrolling list, and wires its replay, revenge, visit and friend buttons. The owning window first
 * calls SetAttackLogData or SetDefenceLogData. That call records the log, the log type and the
 * parent window, fills the labels and the win/lose stars, and decides whether replay is available.
 * Open later builds opponent hero icons for each round into the per-round grids, using the
 * parent's panel depth. Close or Dispose destroys those icons. The button handlers either call
 * back into the parent window to mark logs read or send friend requests, or open the replay and
 * sortie setting windows.
 */
using System.Collections.Generic;

using UnityEngine;

public class GrandArenaLogCell : OpenAjustCell
{
	// other / private 変数

	[SerializeField]
	private UIButton m_button_replay;

	[SerializeField]
	private UIButton m_button_revenge;

	[SerializeField]
	private UIButton m_button_visit;

	[SerializeField]
	private UIButton m_button_friend;

	[SerializeField]
	private UILabel m_rank_point;

	[SerializeField]
	private UILabel m_name;

	[SerializeField]
	private UILabel m_time;

	[SerializeField]
	private UICustomLabel m_resource_gold;

	[SerializeField]
	private UICustomLabel m_resource_food;

	[SerializeField]
	private UICustomLabel m_resource_rank;

	[SerializeField]
	private UISprite m_achievement_sprite;

	[SerializeField]
	private UILabel m_achievement_text;

	/// <summary>
	/// Holds one star object per round; SetAchievement indexes it by round index, so it needs at
	/// least as many entries as a log has rounds.
	/// </summary>
	[SerializeField]
	private GameObject[] m_achievement_stars;

	[SerializeField]
	private Color m_win_color;

	[SerializeField]
	private Color m_lose_color;

	[SerializeField]
	private UILabel m_visit_label;

	[SerializeField]
	private UILabel m_friend_label;

	/// <summary>
	/// Holds one entry per displayed round; Open indexes round_log_data with the same index, so
	/// each log needs at least this many rounds.
	/// </summary>
	[SerializeField]
	private HeroDeckList[] m_hero_deck_list;

	[SerializeField]
	private UIButtonLock_Replay m_replay_lock;

	[SerializeField]
	private UIButtonLock_League m_revenge_lock;

	private SvGABattleAttackLog m_log_attack;

	private SvGABattleDefenceLog m_log_defence;

	/// <summary>
	/// Set by SetAttackLogData or SetDefenceLogData; it decides which of the two log fields the
	/// handlers read and whether the round star icons are swapped.
	/// </summary>
	private LOG_TYPE m_log_type;

	private List<HeroIcon> m_hero_icon_list;

	private GrandArenaLogWindow m_parent_window;

	/// <summary>
	/// Attacker name, defender name and rounds that are handed to the replay window. For a defence
	/// log the opponent is the attacker and the local user the defender; for an attack log it is
	/// the reverse.
	/// </summary>
	private string m_replay_atk_user_name;

	private string m_replay_def_user_name;

	private SvGARoundLogData[] m_replay_round_log_data;

	/// <summary>
	/// Background names go on m_achievement_sprite; icon names go on each round star.
	/// </summary>
	private class SPRITE_NAME
	{
		public const string ACHIEVEMENT_BG_WIN		= "log_win_tex";
		public const string ACHIEVEMENT_BG_LOSE		= "log_lose_tex";
		public const string ACHIEVEMENT_ICON_WIN	= "icon_rank_arena";
		public const string ACHIEVEMENT_ICON_LOSE	= "icon_rank_arena_lose";
	}

	public enum LOG_TYPE
	{
		DEFENCE,
		ATTACK
	}

	/// <summary>
	/// Widgets for one round: the grid receives that round's hero icons, and the scroll view's
	/// panel depth is aligned with the parent window's cells.
	/// </summary>
	[System.Serializable]
	private class HeroDeckList
	{
		[SerializeField]
		public UIScrollView m_scroll_view;

		[SerializeField]
		public UIGrid		m_ui_grid;
		[SerializeField]
		public UIScrollBar	m_scroll_bar;
	}

	/// <summary>
	/// Depends on a Set*LogData call having run first, because it reads m_log_type, the log and
	/// m_parent_window. For a defence log the icons come from each round's attack_party, and for an
	/// attack log from defence_party, so the grids show the opponent's heroes.
	/// </summary>
	public override void Open()
	{
		base.Open();
		if (this.m_log_type == LOG_TYPE.DEFENCE)
		{
			this.m_replay_atk_user_name		= this.m_log_defence.name;
			this.m_replay_def_user_name		= UserDataManager.Param.name;
			this.m_replay_round_log_data	= this.m_log_defence.round_log_data;
			for (int i = 0; i < m_hero_deck_list.Length; ++i)
				this.CreateHeroIcon(this.m_log_defence.round_log_data[i].attack_party, m_hero_deck_list[i].m_ui_grid);
		} else {
			this.m_replay_atk_user_name		= UserDataManager.Param.name;
			this.m_replay_def_user_name		= this.m_log_attack.name;
			this.m_replay_round_log_data	= this.m_log_attack.round_log_data;
			for (int i = 0; i < m_hero_deck_list.Length; ++i)
				this.CreateHeroIcon(this.m_log_attack.round_log_data[i].defence_party, m_hero_deck_list[i].m_ui_grid);
		}

		// パネルDepthを設定
		for (int i = 0; i < m_hero_deck_list.Length; ++i)
			m_hero_deck_list[i].m_scroll_view.panel.depth = this.m_parent_window.CellPanelDepth;

		// 訪問及びフレンド申請ボタンの色を白に戻す
		m_button_visit.defaultColor  = Color.white;
		m_button_friend.defaultColor = Color.white;
	}

	/// <summary>
	/// Icons are destroyed on close and rebuilt by the next Open, so reopening does not stack
	/// duplicates in the grids.
	/// </summary>
	public override void Close()
	{
		base.Close();
		this.DestroyHeroIcon();
	}

	public override void Awake()
	{
		// Creates the icon list that CreateHeroIcon and DestroyHeroIcon share, and subscribes the
		// four button handlers.
		base.Awake();

		this.m_hero_icon_list = new List<HeroIcon>();

		UIEventListener.Get(m_button_replay.gameObject)		.onClick += this.OnClickReplayButton;
		UIEventListener.Get(m_button_revenge.gameObject)	.onClick += this.OnClickRevengeButton;
		UIEventListener.Get(m_button_friend.gameObject)		.onClick += this.OnClickFriendButton;
		UIEventListener.Get(m_button_visit.gameObject)		.onClick += this.OnClickVisitButton;
	}

	public override void OnDestroy()
	{
		base.OnDestroy();

		this.m_hero_icon_list = null;
	}

	public void SetAttackLogText()
	{
		if (this.m_log_attack == null)
			return;

		m_rank_point.text = this.m_log_attack.rank_point.ToString();
		m_name.text		  = this.m_log_attack.name;
		m_time.text		  = TimeUtil.Date2String(TimeUtil.GetDateTime(this.m_log_attack.battle_date),TimeUtil.DATE_TYPE.DATETIME);
		m_resource_gold.SetTagText("<icon=font_gold_icon_20> " + this.m_log_attack.gold.ToString());
		m_resource_food.SetTagText("<icon=font_food_icon_20> "	+ this.m_log_attack.food.ToString());
		m_resource_rank.SetTagText("<icon=font_rank_arena_20> " + string.Format(Localization.Get("LOG_POINT"), this.m_log_attack.rank_point_changed));

		// 攻撃ログにはリベンジ出来ないように
		m_button_revenge.gameObject.SetActive(false);

		SetAchievement(m_log_attack.is_succeed, this.m_log_attack.round_log_data);
	}

	public void SetDefenceLogText()
	{
		if(this.m_log_defence == null)
			return;

		m_rank_point.text = this.m_log_defence.rank_point.ToString();
		m_name.text		  = this.m_log_defence.name;
		m_time.text		  = TimeUtil.Date2String(TimeUtil.GetDateTime(this.m_log_defence.battle_date),TimeUtil.DATE_TYPE.DATETIME);
		m_resource_gold.SetTagText("<icon=font_gold_icon_20> " + this.m_log_defence.gold.ToString());
		m_resource_food.SetTagText("<icon=font_food_icon_20> "	+ this.m_log_defence.food.ToString());
		m_resource_rank.SetTagText("<icon=font_rank_arena_20> " + string.Format(Localization.Get("LOG_POINT"), this.m_log_defence.rank_point_changed));

		// Revenge is offered only for defence logs. A nonzero revenge_type disables the button
		// outright; otherwise the lock depends on league aggregation.
		m_button_revenge.gameObject.SetActive(true);
		
		// リベンジの設定
		if (this.m_log_defence.revenge_type != 0)		// そもそも無理
			m_button_revenge.isEnabled = false;
		else {									// 防衛ログは集計中かどうかでロックがかかる
			// LockAggregate receives true when the GA league is not aggregating, and false while
			// it is.
			bool is_lock = !LeagueUtil.IsAggregating(League.Type.GA);
			m_revenge_lock.LockAggregate(is_lock);
		}

		SetAchievement(m_log_defence.is_succeed, this.m_log_defence.round_log_data);
	}

	/// <summary>
	/// Only result 1 counts as a win; 0, -1 or any other value takes the lose text, colour and
	/// background. For each round star, -1 leaves the sprite untouched, and 1 or 0 picks the win or
	/// lose icon, with the two swapped for defence logs. Any other value hides the star. Example: a
	/// defence log with round results 1, 0, -1 shows lose, win, and an unchanged third star.
	/// </summary>
	private void SetAchievement(int result, SvGARoundLogData[] round_log_data)
	{			
		// 勝敗の判定
		if(result == 1) {
			m_achievement_text.text = Localization.Get("LOG_CELL_WIN");
			m_achievement_text.gradientBottom = this.m_win_color;
			m_achievement_sprite.spriteName = SPRITE_NAME.ACHIEVEMENT_BG_WIN;
		}
		else {
			m_achievement_text.text = Localization.Get("LOG_CELL_LOSE");
			m_achievement_text.gradientBottom = this.m_lose_color;
			m_achievement_sprite.spriteName = SPRITE_NAME.ACHIEVEMENT_BG_LOSE;
		}

		// 戦った情報の表示
		for (int i = 0; i < round_log_data.Length; i++) {
			UISprite sprite = m_achievement_stars[i].GetComponent<UISprite>();
			switch (round_log_data[i].result) {
				case -1:
					break;

				// 勝利
				case 1:
					sprite.spriteName = (this.m_log_type == LOG_TYPE.DEFENCE) ? SPRITE_NAME.ACHIEVEMENT_ICON_LOSE :	// 防衛ログは逆
												  												SPRITE_NAME.ACHIEVEMENT_ICON_WIN;
					break;

				// 負け
				case 0:
					sprite.spriteName = (this.m_log_type == LOG_TYPE.DEFENCE) ? SPRITE_NAME.ACHIEVEMENT_ICON_WIN :
					                                          					  SPRITE_NAME.ACHIEVEMENT_ICON_LOSE;
					break;

				default:
					sprite.gameObject.SetActive(false);
					break;
			}
		}
	}

	/// <summary> アタックログの設定 </summary>
	public void SetAttackLogData(SvGABattleAttackLog log_attack, GrandArenaLogWindow window)
	{
		this.m_parent_window = window;
		this.m_log_type = LOG_TYPE.ATTACK;

		if (log_attack != null) {
			this.m_log_attack = log_attack;
		} else {
			BtlFunc.DEBUG_WARNING("SvGrandAreanaAttackLog is Null.");
			BtlFunc.DEBUG_BREAK();
		}

		// The replay fields are filled before SetupReplayButton because IsEnableReplay scans
		// m_replay_round_log_data; the log text is set last.
		this.m_replay_atk_user_name		= UserDataManager.Param.name;
		this.m_replay_def_user_name		= this.m_log_attack.name;
		this.m_replay_round_log_data	= this.m_log_attack.round_log_data;

		// can_replay is an int flag, and only the value 1 allows replay.
		SetupReplayButton(this.m_log_attack.can_replay == 1);
		SetAttackLogText();
	}

	/// <summary> ディフェンスログの設定 </summary>
	public void SetDefenceLogData(SvGABattleDefenceLog log_defence, GrandArenaLogWindow window)
	{
		this.m_parent_window = window;
		this.m_log_type = LOG_TYPE.DEFENCE;

		if (log_defence != null) {
			this.m_log_defence = log_defence;
		} else {
			BtlFunc.DEBUG_WARNING("SvGrandAreanaDefenceLog is Null.");
			BtlFunc.DEBUG_BREAK();
		}

		this.m_replay_atk_user_name		= this.m_log_defence.name;
		this.m_replay_def_user_name		= UserDataManager.Param.name;
		this.m_replay_round_log_data	= this.m_log_defence.round_log_data;

		SetupReplayButton(this.m_log_defence.can_replay == 1);
		SetDefenceLogText();
	}

	/// <summary> Dispose </summary>
	public void Dispose()
	{
		DestroyHeroIcon();
	}

	/// <summary> ヒーローアイコンの作成 </summary>
	private void CreateHeroIcon(SvShipAllData[] party, UIGrid ui_grid)
	{
		for (int i = 0; i < party.Length; ++i) {
			SvShipAllData ship_party_data = party[i];
			for (int j = 0; j < ship_party_data.soldiers.Length; ++j) {
				SvUserHeroData	 hero_data = ship_party_data.soldiers[j].hero;
				HeroIcon hero_icon		 = HeroIcon.Create();

				// ヒーローアイコンの作成
				hero_icon.SetHero(hero_data, HeroUtil.IsAwoken((HeroAwakeningTypeDef)hero_data.awakening_type), 0, 0f);
				hero_icon.SetActiveCollider(true);
				hero_icon.RentalVisible = true;
				hero_icon.gameObject.transform.parent	  	 = ui_grid.gameObject.transform;
				hero_icon.gameObject.transform.localScale	 = Vector3.one;
				hero_icon.gameObject.transform.localPosition = Vector3.zero;
				hero_icon.GetButton().enabled				 = false;
				hero_icon.SetDepth(5);
				hero_icon.SetActiveCollider(false);
				this.m_hero_icon_list.Add(hero_icon);
			}
		}

		// The grid repositions on its next update and then calls OnReposition, which refreshes the
		// scrollbars of every round's scroll view, not only this grid's.
		ui_grid.repositionNow  = true;
		ui_grid.onReposition = this.OnReposition;
	}

	/// <summary> OnReposition </summary>
	private void OnReposition()
	{
		foreach (var hero_deck_list in this.m_hero_deck_list)
			hero_deck_list.m_scroll_view.UpdateScrollbars();
	}

	/// <summary> ヒーローアイコンの破棄 </summary>
	private void DestroyHeroIcon()
	{
		// Clearing the list after destroying the icons keeps a second Close or Dispose from
		// touching icons that are already destroyed.
		for (int i = 0; i < this.m_hero_icon_list.Count; ++i)
			Object.Destroy(this.m_hero_icon_list[i].gameObject);
		this.m_hero_icon_list.Clear();
	}

	/// <summary> リプレイのセットアップ </summary>
	private void SetupReplayButton(bool can_replay) {
		// Replay needs both the server flag and the GA_REPLAY function to be enabled. Even then,
		// the button is enabled only if at least one round has replay data. Example: round results
		// -1, -1, 0 enable it because the last round is 0.
		if (can_replay && GameFunction.IsEnabled(GameFunction.EnableType.GA_REPLAY)) {
			m_replay_lock.LockViewing(false);
			m_button_replay.isEnabled = IsEnableReplay();
		} else {
			m_replay_lock.LockViewing(true);
		}
	}

	/// <summary> リプレイをするかどうか </summary>
	private bool IsEnableReplay()
	{
		// Stops at the first round that HasReplayData accepts, meaning result 0 or above; an empty
		// round array yields false.
		for (int i = 0; i < m_replay_round_log_data.Length; ++i) {
			if (GrandArenaReplayWindow.HasReplayData(m_replay_round_log_data[i])) {
				return true;
			}
		}
		return false;
	}

	/// <summary> リプレイボタンをクリックした時 </summary>
	private void OnClickReplayButton(GameObject go)
	{
		// Attack logs open the replay with atk_log true, so the trophies keep the server results;
		// defence logs get them swapped. Starting any round's replay raises eventPrepareReplay,
		// which marks the parent's new logs read.
		SeManager.PlaySelect();

		// ウィンドウを開く
		GrandArenaReplayWindow w = GrandArenaReplayWindow.Open(
			this.m_replay_atk_user_name,
			this.m_replay_def_user_name,
			this.m_replay_round_log_data,
			m_log_type == LOG_TYPE.ATTACK);

		// コールバック
		w.eventPrepareReplay += () => { m_parent_window.UpdateNewLog(); };
	}

	/// <summary> リベンジボタンをクリックした時 </summary>
	private void OnClickRevengeButton(GameObject go)
	{
		// Reachable only for defence logs, since the button is hidden for attack logs, so
		// m_log_defence is the log used. New logs are marked read before the sortie setting window
		// opens with this log's id.
		SeManager.PlaySelect();

		// ログを既読状態に
		m_parent_window.UpdateNewLog();

		// 出撃設定画面を開く
		GrandAreanaSettingWindow.Open(false, this.m_log_defence.defence_log_id);
	}

	/// <summary> フレンド申請ボタンをクリックした時 </summary>
	private void OnClickFriendButton(GameObject go)
	{
		// Sends a request to the opponent, using request code 4 for defence logs and 5 for attack
		// logs.
		SeManager.PlaySelect();

		if (this.m_log_type == LOG_TYPE.DEFENCE) {
			m_parent_window.SendFriendRequest(
				this.m_log_defence.user_id,
				this.m_log_defence.name,
				4);
		} else {
			m_parent_window.SendFriendRequest(
				this.m_log_attack.user_id,
				this.m_log_attack.name,
				5);
		}
	}

	/// <summary> 訪問ボタンをクリックした時 </summary>
	private void OnClickVisitButton(GameObject go)
	{
		// Marks new logs read, then visits the opponent of whichever log this cell holds.
		SeManager.PlaySelect();

		// ログを既読状態に
		m_parent_window.UpdateNewLog();

		if (this.m_log_type == LOG_TYPE.DEFENCE)
			FriendUtil.VisitFriend(m_log_defence.user_id, m_log_defence.name, m_log_defence.level);
		else
			FriendUtil.VisitFriend(m_log_attack.user_id, m_log_attack.name, m_log_attack.level);
	}
}
