/*
 * Shows one guild battle log entry as a list cell that can be opened to show ship icons. Setup
 * copies the log and the owning window into fields and fills the name, round, time, base name,
 * side styling, hero icon, result text and point boxes. When the window's OpenCellIndex equals
 * this cell's index, Setup reopens the cell. Open stores the index on the window and builds ship
 * icons for the fleet picked by m_selected_player_mode. Close resets the index to -1 and destroys
 * those icons. The switch button flips the mode and rebuilds the icons, and dragging or scrolling
 * the cell makes the window close the open cell.
 */
using UnityEngine;

public class GvGBattleActionLogCell : OpenAjustCell {

	// 表示を切り替える コマ、背景、攻守文字
	private const string BG_ATTACK_SPRITE_NAME = "log_cell_bg_3";
	private const string BG_DEFENSE_SPRITE_NAME = "log_cell_bg_4";
	private const string FRAME_ATTACK_SPRITE_NAME = "common_frame_56";
	private const string FRAME_DEFENSE_SPRITE_NAME = "common_frame_60";
	private const string ICON_ATTACK_SPRITE_NAME = "offense_icon";
	private const string ICON_DEFENSE_SPRITE_NAME = "defense_icon";
	/// <summary>
	/// BOX_ICON marks a point slot not yet taken, BOX_ICON_LOST a taken one, and BOX_ICON_NONE a
	/// box beyond the log's point maximum.
	/// </summary>
	private const string BOX_ICON = "gvg_box";
	private const string BOX_ICON_NONE = "gvg_box_none";
	private const string BOX_ICON_LOST = "gvg_box_lost";

	[SerializeField] private UILabel m_player_name;
	[SerializeField] private UILabel m_side;		//攻撃側防衛側
	[SerializeField] private UILabel m_round;		//戦闘回数
	[SerializeField] private UILabel m_base_name;	//拠点名
	[SerializeField] private UILabel m_time;		//戦闘時間
	[SerializeField] private UILabel m_result_text_1;	//結果
	[SerializeField] private UILabel m_result_text_2;	//結果
	[SerializeField] private UIGrid  m_gvg_box_grid;		//撃破数
	[SerializeField] private UISprite[]  m_gvg_box_icon;		//撃破数
	[SerializeField] private UISprite m_bg;
	[SerializeField] private Transform m_hero_icon_node;

	// 艦隊情報
	[SerializeField] private UIButton m_switch_button;
	[SerializeField] private UILabel m_switch_label;
	[SerializeField] private UILabel m_fleet_label;
	[SerializeField] private UIEventListener m_event_listener;
	[SerializeField] private GameObject m_player_cell_frame;
	[SerializeField] private UISprite m_side_bg;
	[SerializeField] private UISprite m_side_frame;
	[SerializeField] private UISprite m_side_icon;
	[SerializeField] private UILabel m_side_label;
	[SerializeField] private UIPanel m_ship_icon_panel;
	[SerializeField] private UIGrid   m_ship_icon_grid;

	// リプレイボタン
	[SerializeField] private GameObject m_replay_button;
	[SerializeField] private UIButtonLock_Replay m_replaye_lock;

	/// <summary>
	/// Assigned only by Setup, so it stays null until then; Open, Close and the replay and switch
	/// paths all assume Setup has run.
	/// </summary>
	private GvGLogWindow m_window;
	private int m_index;
	private SvGvgBattleLog m_log_data;
	private HeroIcon m_hero_icon;
	/// <summary>
	/// Owns the ship icons currently built for the open cell; DestroyShipIcon destroys their
	/// objects and empties it.
	/// </summary>
	private System.Collections.Generic.List<ShipIcon> m_ship_icon_list;

	private bool m_selected_player_mode; // どちらの艦隊表示か切り替える

	public SvGvgBattleLog LogData { get { return m_log_data; } }

	// インターフェース
	public override void Open()
	{
		base.Open();
		// The window keeps only one open index, so recording it here is what lets a later Setup
		// with the same index reopen this cell.
		m_window.OpenCellIndex = m_index;
		// Gives the ship icon panel the depth the window reports for cells before the icons are
		// created under it.
		m_ship_icon_panel.depth = m_window.CellPanelDepth;
		CreateShipIcon();
	}

	public override void Close()
	{
		// -1 means no cell is open, so a later Setup of this index will not call Open again.
		m_window.OpenCellIndex = -1;
        base.Close();
		// Icons are rebuilt on the next Open, so none survive a close.
		DestroyShipIcon();
    }

	public override void Awake()
	{
		base.Awake();
		// Built in Awake because Dispose and DestroyShipIcon can run before any Open and iterate
		// this list.
		m_ship_icon_list = new System.Collections.Generic.List<ShipIcon>();
		UIEventListener.Get(m_switch_button.gameObject).onClick = OnClickSwitchShip;
		// Dragging or scrolling on this cell asks the window to close the open cell; the check
		// covers events that arrive before Setup has assigned the window.
		m_event_listener.onDrag = (GameObject go, Vector2 delta) => 
		{ 
			if (m_window) { m_window.CloseCell(); }
		};
		m_event_listener.onScroll = (GameObject go, float delta) => 
		{ 
			if (m_window) { m_window.CloseCell(); }
		};
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		// Dispose also releases the hero icon, which the Close path keeps.
		Dispose();
	}

	/// <summary>
	/// A second call does nothing more, because the icon list is already empty and the hero icon
	/// field is null.
	/// </summary>
	public void Dispose()
	{
		DestroyShipIcon();
		if (m_hero_icon != null)
		{
			m_hero_icon.Dispose();
			m_hero_icon = null;
		}
	}

	// セルをセットアップする
	public void Setup(GvGLogWindow window, int index, SvGvgBattleLog log_data)
	{
		// These fields are set first because Open, GetParty and the replay handler read them later
		// through m_window, m_index and LogData.
		m_window = window;
		m_index = index;
		m_log_data = log_data;

		// 名前
		SetPlayerName(log_data.name);

		// 戦闘回数
		SetRound(log_data.round);

		// 戦闘時間
		SetBattlTime(log_data.battle_date);

		// 拠点名
		SetBaseName((log_data.is_attack == 1), log_data.location_id);

		// プレイヤー本人枠
		SetPlayerCellFrame(log_data.user_id == UserDataManager.UserID);

		// 艦隊切り替え
		SetSwitchShipMode(true);

		// 攻守
		SetSide((log_data.is_attack == 1));

		// 旗艦
		SetHeroIcon(log_data.hero_id,
					log_data.hero_rarity,
					log_data.hero_level,
					log_data.hero_awakening == 1,
					log_data.hero_job_level);

		// ポイントの最大値を取得
		int point_max = this.PointMax(log_data);

		// 結果
		SetResult((log_data.is_attack == 1),(log_data.is_succeed == 1), log_data.total_get_point, point_max);

		// リプレイボタン
		SetReplayButton();
		// A can_replay value of 0 shows the replay button as locked; any other value unlocks it.
		SetReplayLock(log_data.can_replay == 0);
		// Restores the open state for the index the window has marked as open, which also rebuilds
		// the ship icons for the new log.
		if (m_window.OpenCellIndex == m_index)
		{
			Open();
		}
	}

    /// <summary>
    /// Counts every ship object across all of the log's enemy decks whose table entry has
    /// recover_data GVG_TREASURE_RECOVER; for example, two enemy decks holding 2 and 1 such objects
    /// give 3. This count is the point maximum that the result text and boxes compare against.
    /// </summary>
    private int PointMax(SvGvgBattleLog log_data)
    {
        int count = 0;
        foreach (var data in log_data.enemy)
        {
            foreach (var ship in data.objdata)
            {
                var data2 = DataTableManager.GetData<ClShipObjectData>(ship.obj_id);
                if (data2.recover_data == RECOVER_DATA.GVG_TREASURE_RECOVER)
                {
                    ++count;
                }
            }
        }
        return count;
    }

    // プレイヤー名
	private void SetPlayerName(string name)
	{
		m_player_name.text = name;
    }

    // 戦闘回数表示
    private void SetRound(int round)
    {
        // The round number fills the first placeholder of the localized format string.
        m_round.text = string.Format(Localization.Get("GVG_LOG_BATTLE_COUNT"), round);
    }

    // 戦闘時間表示
    private void SetBattlTime(long time)
    {
        System.DateTime date = TimeUtil.GetDateTime(time, true);
        // The format gives month, day and hour without leading zeros and minutes always as two
        // digits.
        m_time.text = Localization.Get("GVG_LOG_BATTLE_TIME") + date.ToString("yyyy/M/d H:mm");
    }

    // 拠点名表示
    private void SetBaseName(bool attack, int location_id)
    {
        string name = string.Empty;
        if(attack)
        {
            // Attack logs look up the base name on the enemy side's locations, defense logs on our
            // side's; an id with no match leaves the name empty.
            foreach(var location in ((GvGMain)SingletonBase<SceneObject>.Instance).GvGData.EnemySide.locations)
            {
                if(location.location_id == location_id)
                {
                    name = location.name;
                    break;
                }
            }
        }
        else
        {
            foreach (var location in ((GvGMain)SingletonBase<SceneObject>.Instance).GvGData.MySide.locations)
            {
                if (location.location_id == location_id)
                {
                    name = location.name;
                    break;
                }
            }
        }
        m_base_name.text = name;
    }

    // プレイヤー本人欄
    private void SetPlayerCellFrame(bool is_active)
    {
        m_player_cell_frame.SetActive(is_active);
    }

    // 攻守出力
    private void SetSide(bool attack)
    {
        m_side_bg.spriteName    = attack ? BG_ATTACK_SPRITE_NAME   : BG_DEFENSE_SPRITE_NAME;
        m_side_frame.spriteName = attack ? FRAME_ATTACK_SPRITE_NAME: FRAME_DEFENSE_SPRITE_NAME;
        m_side_icon.spriteName  = attack ? ICON_ATTACK_SPRITE_NAME : ICON_DEFENSE_SPRITE_NAME;
        m_side_label.text       = attack ? Localization.Get("GVG_LOG_ATTACK") : Localization.Get("GVG_LOG_DEFENSE");
    }

    // 艦隊切り替え送出
    private void SetSwitchShipMode(bool selected_player)
    {
        m_selected_player_mode = selected_player;
        m_switch_label.text = m_selected_player_mode ? Localization.Get("GUILD_CHAIN_BATTLE_LOG_SWITCH_EN") : Localization.Get("GUILD_CHAIN_BATTLE_LOG_SWITCH_PL");
		m_fleet_label.text = m_selected_player_mode ? Localization.Get("GUILD_CHAIN_BATTLE_LOG_PL_FLEET") : Localization.Get("GUILD_CHAIN_BATTLE_LOG_EN_FLEET");
    }

	private void SetHeroIcon(int hero_id, int rarity, int level, bool is_awoken, int job_level)
	{
		// The hero icon is created once, on the first Setup, and reused afterwards; it is reset to
		// the node's origin at unit scale and its depth is set from the background sprite.
		if (m_hero_icon == null)
		{
			m_hero_icon = HeroIcon.Create();
			
			m_hero_icon.transform.parent = m_hero_icon_node;
			m_hero_icon.transform.localPosition = Vector3.zero;
			m_hero_icon.transform.localRotation = Quaternion.identity;
			m_hero_icon.transform.localScale = Vector3.one;

		    m_hero_icon.SetDepth(m_bg);
		}
		// A fresh hero record carrying only rarity, level, id and job level is built for the icon.
		SvUserHeroData hero = new SvUserHeroData();
		hero.rarity = rarity;
		hero.level = level;
		hero.hero_id = hero_id;
        hero.job_level = job_level;

		// A hero id missing from the base data hero list hides the icon instead of drawing it.
		if (BaseDataManager.GetBaseData().heroList.ContainsKey(hero_id))
		{
			m_hero_icon.gameObject.SetActive(true);
			m_hero_icon.SetHero(hero, is_awoken, 0, 0.0f, false);
		}
		else
		{
	        m_hero_icon.gameObject.SetActive(false);
		}
	}

	private void SetResult(bool is_attack, bool win, int point_crnt, int point_max)
	{
		if (is_attack) SetAttackResult(win, point_crnt, point_max);
		else SetDefenseResult(win, point_crnt, point_max);
	}

    private void SetAttackResult(bool win,int point_crnt, int point_max)
    {
        string str = string.Empty;
        if (win == true)
        {
            // 拠点潰しを判定するのはデータの取りミスが発生していると出来ない
            // 拠点ポイント数が0の場合はそもそもオブジェクトがないとの判定
            if(point_max > 0 && point_crnt >= point_max)
            {
                str = Localization.Get("GVG_LOG_BASE_SUPPRESSION");
            }
            else
            {
                str = Localization.Get("GVG_LOG_BREAK_ENEMY");
            }
        }
        else
        {
            str = Localization.Get("GVG_LOG_ATTACK_FAIL");
        }

		SetResultTextAndPoint(str, point_crnt, point_max);
    }

    private void SetDefenseResult(bool win, int point_crnt, int point_max)
    {
        string str = string.Empty;
        // On a defense log the success flag belongs to the attacker, so false means the defense
        // held; with point_max 3 and point_crnt 3 a failed defense shows the base-fall text
        // instead.
        if (win == false)
        {
            str = Localization.Get("GVG_LOG_DEFENSE_SUCCESS");
        }
        else
        {
            // 拠点潰しを判定するのはデータの取りミスが発生していると出来ない
            // 拠点ポイント数が0の場合はそもそもオブジェクトがないとの判定
            if (point_max > 0 && point_crnt >= point_max)
            {
                str = Localization.Get("GVG_LOG_BASE_FALL");
            }
            else
            {
                str = Localization.Get("GVG_LOG_DEFENSE_FAIL");
            }
        }
		SetResultTextAndPoint(str, point_crnt, point_max);
    }

	// 結果、獲得ポイント表示
	private void SetResultTextAndPoint(string text, int point_crnt, int point_max)
	{
		// ポイント表示がない場合は結果表示を大きくする
		if(point_max > 0)
		{
			m_result_text_1.gameObject.SetActive(true);
			m_result_text_2.gameObject.SetActive(false);
			m_result_text_1.text = text;

			// ガウンターボックスの表示を行う
			m_gvg_box_grid.gameObject.SetActive(true);
			// Example with 5 boxes, point_max 3 and point_crnt 1: LOST, BOX, BOX, NONE, NONE.
			// Points beyond the number of boxes are not shown.
			for (int i=0;i<m_gvg_box_icon.Length;i++)
			{
				if(i < point_max)
				{
					if(i < point_crnt)
					{
			            m_gvg_box_icon[i].spriteName = BOX_ICON_LOST;
					}
					else
					{
			            m_gvg_box_icon[i].spriteName = BOX_ICON;
					}
				}
				else
				{
			        m_gvg_box_icon[i].spriteName = BOX_ICON_NONE;
				}
			}
		}
		else
		{
			// When there is no point maximum, the second label shows the result and the box grid
			// is hidden.
			m_result_text_1.gameObject.SetActive(false);
			m_result_text_2.gameObject.SetActive(true);
			m_result_text_2.text = text;
			m_gvg_box_grid.gameObject.SetActive(false);

		}
	}


	// リプレイボタンのセットアップ
	private void SetReplayButton()
	{
		// The handler is assigned, not added, so repeated Setup calls keep a single handler.
		UIEventListener.Get(m_replay_button).onClick = OnClickReplayButton;
	}

	// リプレイボタンのロック表示
	private void SetReplayLock(bool locked)
	{
		m_replaye_lock.LockViewing(locked);
	}

	// 艦隊を作成、場所決め
	private void CreateShipIcon()
	{
		// Each icon is made display-only by turning off its collider and disabling its button; the
		// grid repositions once all icons are parented.
		SvShipAllData[] party = this.GetParty();
		foreach (var data in party)
		{
			var icon = ShipIcon.Create();
			icon.SetShip(data, false);
			icon.SetHeroIcon();
			icon.SetActiveCollider(false);

			icon.transform.parent = m_ship_icon_grid.transform;
			icon.transform.localScale = Vector3.one;
			icon.transform.localPosition = Vector3.zero;

			icon.GetButton().enabled = false;

			m_ship_icon_list.Add(icon);
		}

		m_ship_icon_grid.repositionNow = true;
	}

	// 表示するパーティを取得
	private SvShipAllData[] GetParty()
	{
		// True picks the attacking side's deck: party on attack logs and enemy on defense logs.
		// False picks the defending side's deck.
		if(m_selected_player_mode)
		{
			if(LogData.is_attack == 1) return LogData.party;
			return LogData.enemy;
		}

		if (LogData.is_attack == 1) return LogData.enemy;
		return LogData.party;
	}

	// 艦隊を破棄
	private void DestroyShipIcon()
	{
		for(int i=0;i<m_ship_icon_list.Count;i++)
		{
			// Only the icon objects are destroyed here; clearing the list afterwards keeps a later
			// Create or Dispose from touching them again.
			GameObject.Destroy(m_ship_icon_list[i].gameObject);
		}
		m_ship_icon_list.Clear();
	}

	// ボタン送出
	private void OnClickSwitchShip(GameObject go)
	{
		SeManager.PlaySelect();
		// The mode is flipped before the rebuild because CreateShipIcon reads it through GetParty.
		this.SetSwitchShipMode(!m_selected_player_mode);
		this.DestroyShipIcon();
		this.CreateShipIcon();
	}

	// ボタン送出
	private void OnClickReplayButton(GameObject go)
	{
		string my_name = string.Empty;
		string enemy_name = string.Empty;
		SvShipAllData[] my_deck = null;
		SvShipAllData[] enemy_deck = null;
		// The replay is always started from the attacker's side: on a defense log the names and
		// decks are swapped, so the enemy fleet plays as my deck.
		if(LogData.is_attack == 1)
		{
			my_name = LogData.name;
			enemy_name = LogData.enemy_name;
			my_deck = LogData.party;
			enemy_deck = LogData.enemy;
		}
		else
		{
			my_name = LogData.enemy_name;
			enemy_name = LogData.name;
			my_deck = LogData.enemy;
			enemy_deck = LogData.party;
		}
		BtlStart.StartGvGReplay(my_name, enemy_name, my_deck, enemy_deck, LogData.replay_cmd);
	}
}
