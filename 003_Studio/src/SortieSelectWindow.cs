/*
 * Runs the sortie-formation window, where the player moves ships from a pool into back, center and
 * front line lists, puts heroes on the selected ships, and sees the enemy side fetched from the
 * server. Open builds the window, SetupInfo fills the lists, icons and change backups, and
 * GetBattleReadyData then requests enemy and helper data for the current mode. The line lists,
 * m_selected_object_list, the pool icons and the cursor ship m_selected_ship are shared state that
 * every click handler updates and then refreshes through the Update* methods. Starting checks the
 * formation, sends only the changed ship-hero-index entries to the server, and then raises
 * eventWindowResponse. Mode flags (defence, grand arena, guild chain, GvG, PvP, expedition, raid)
 * choose which branch each step takes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// ==============================================
//	出撃確認画面
//==============================================
public class SortieSelectWindow : WindowContentBase
{
	/// <summary>
	/// One layout for a line: pos[i] is the world target for slot i. Each layout array is read as
	/// positions[count - 1], so element 0 places a line holding one ship, element 1 places a line
	/// holding two, and so on.
	/// </summary>
	[Serializable]
	public class ShipPosition
	{
		public Transform[] pos;
	}

	/// <summary>
	/// Multiplies the 0..1 scroll value into the ocean material's _ScrollPos x offset, so a value
	/// of 0.5 gives 2.88 and a value of 1 gives 5.76.
	/// </summary>
	const float OCEAN_SCROLL_VALUE	= 2.88f * 2f;
	[SerializeField] protected UIGrid	m_ship_pool_grid;
	[SerializeField] protected Transform		m_friend_icon_root;			//ヘルパーフレンドウィンドウの生成位置
	[SerializeField] protected UILabel			m_friend_name;				//ヘルパー名
	[SerializeField] protected UILabel			m_friend_level;				//ヘルパーレベル
	[SerializeField] protected UISprite			m_friend_bg;
	/// <summary>
	/// Slot parents for the player's lines. Their Length is the line capacity that CheckSelectAdd
	/// counts against, and UpdateSelectedIcon parents the i-th ship of a line under element i.
	/// </summary>
	[SerializeField] protected Transform[]		m_player_front;
	[SerializeField] protected Transform[]		m_player_center;
	[SerializeField] protected Transform[]		m_player_back;
	[SerializeField] protected Transform[]		m_enemy_front;
	[SerializeField] protected Transform[]		m_enemy_center;
	[SerializeField] protected Transform[]		m_enemy_back;
	/// <summary>
	/// Layout tables for lines with 1..n ships, indexed by count - 1. The enemy tables below work
	/// the same way in SetEnemyIcon.
	/// </summary>
	[SerializeField] protected ShipPosition[]	m_player_front_null_pos;
	[SerializeField] protected ShipPosition[]	m_player_center_null_pos;
	[SerializeField] protected ShipPosition[]	m_player_back_null_pos;
	[SerializeField] protected ShipPosition[]	m_enemy_front_null_pos;
	[SerializeField] protected ShipPosition[]	m_enemy_center_null_pos;
	[SerializeField] protected ShipPosition[]	m_enemy_back_null_pos;
	[SerializeField] protected UILabel			m_sortie_max_num;
	[SerializeField] protected UILabel			m_power;
	[SerializeField] protected UILabel			m_sortie_num_caption;		//出撃数=
	[SerializeField] protected UILabel			m_power_caption;			//戦力=
	[SerializeField] protected UILabel			m_start_button_caption;		//出撃スタートボタンキャプション
	[SerializeField] protected UICustomLabel	m_start_button_stamina;		//出撃スタートボタン消費AP
	[SerializeField] protected UILabel			m_single_start_button_caption;	//出撃スタートボタンキャプション
	[SerializeField] protected UIButton m_start_button_base;
	[SerializeField] public    UIEventListener m_start_button;				//出撃スタートボタン
	[SerializeField] protected UIScrollView		m_sortie_scroll_view;
	[SerializeField] protected UIScrollBar		m_sortie_scroll;
	[SerializeField] protected GameObject		m_bg_ocean;
	[SerializeField] protected Transform		m_ship_sort_root;
	[SerializeField] protected Transform		m_hero_sort_root;
	[SerializeField] protected GameObject		m_filter_type;
	[SerializeField] protected UIEventListener	m_ship_sort_close_button;
	[SerializeField] protected UIEventListener	m_hero_sort_close_button;
	[SerializeField] protected UIButton	m_ship_sort_button;
	[SerializeField] protected UIButton	m_hero_sort_button;
	[SerializeField] protected UIScrollView		m_ship_scroll_view;
	[SerializeField] protected UIScrollBar		m_ship_scroll;
	[SerializeField] protected GameObject		m_pvp_menu;
	[SerializeField] protected GameObject		m_defense_menu;
	[SerializeField] protected GameObject[]		m_enemy_normal_root;
	[SerializeField] protected GameObject		m_enemy_huge_root;
	[SerializeField] protected AsyncTexture		m_enemy_huge_texture;
	[SerializeField] protected UILabel			m_enemy_label;
	[SerializeField] protected UIEventListener	m_auto_select_button;		//自動編成ボタン
	[SerializeField] protected CampaignPartsPercentQuest m_campaign_parts;
	[SerializeField] protected GameObject		m_diagram;					//イベント地図から出撃時 -> 地図を表示する
	[SerializeField] protected UIDynamicContent	m_hero_content;
	[SerializeField] protected ScrollArrow		m_scroll_arrow;				//スクロール矢印
	[SerializeField] protected GameObject		m_ga_deck;					//GrandArena Deck
	[SerializeField] protected UILabel			m_ga_deck_label;			//GrandArena Deck Label
	[SerializeField] protected GameObject m_pvp_rank_root;
	[SerializeField] protected UILabel m_pvp_rank;
	[SerializeField] protected UIEventListener	m_log_button;				//アクションログボタン
	[SerializeField] protected GameObject		m_enemy_wave_count;			//敵Wave数表示	
	[SerializeField] protected UILabel			m_enemy_wave_count_label;	//敵Wave数表示テキスト
	[SerializeField] protected Transform		m_enemy_wave_list_root;
	[SerializeField] protected UIButton			m_enemy_wave_list_button;	//敵艦隊確認ボタン
	[SerializeField] protected UIEventListener	m_enemy_wave_close_button;
	[SerializeField] protected GameObject		m_guild_chain_menu;
	[SerializeField] protected UIEventListener	m_guild_chain_ranking_button;	//ギルドチェインランキングボタン
	[SerializeField] protected GameObject		m_gvg_menu;		//GvG司令部管理棟拠点
	[SerializeField] protected UIEventListener	m_gvg_log_button;	//GvG戦ログボタン
	[SerializeField] protected GameObject		m_enemy_wave_button;
	[SerializeField] protected GameObject		m_ship_pool_obj;
	[SerializeField] protected GameObject		m_hero_pool_obj;
	[SerializeField] protected GameObject		m_color_bonus_obj;
	[SerializeField] protected UISprite			m_color_bonus_icon;			//艦隊補正アイコン
	[SerializeField] protected UILabel			m_bonus_base;
	[SerializeField] protected UILabel			m_bonus_up;

	/// <summary>
	/// Helper chosen in SortieHelperWindow. It stays null in the other start paths, and it is
	/// passed to SetSortiePlayerData as the helper.
	/// </summary>
	private SvFriendProfileData m_friend_selected = null;
	private List<SvUserHeroData>	m_hero_pool		= new List<SvUserHeroData>();
	/// <summary>
	/// The same list object passed to Open, assigned in SetupInfo. m_ship_pool_object_list is built
	/// from it in the same order, so an index found here is used directly on the icon list.
	/// </summary>
	private List<SvShipAllData>		m_ship_pool;
	/// <summary>
	/// Cursor ship: the ship a hero tapped in the pool is put on. Null means no target, and then
	/// hero icons show as unselectable.
	/// </summary>
	private SvShipAllData			m_selected_ship = null;
	/// <summary>
	/// Selected ships per line. Their combined count is compared with m_max, and each list's order
	/// matches its slot order on screen.
	/// </summary>
	private List<SvShipAllData>		m_selected_front	= new List<SvShipAllData>();
	private List<SvShipAllData>		m_selected_center	= new List<SvShipAllData>();
	private List<SvShipAllData>		m_selected_back		= new List<SvShipAllData>();
	/// <summary>
	/// One ShipIcon per pool ship, created in pool order. OnClickSelectedIcon and SetHeroToShip
	/// index this list with positions found in m_ship_pool.
	/// </summary>
	private List<ShipIcon>			m_ship_pool_object_list	= new List<ShipIcon>();
	/// <summary>
	/// One SortieShip icon per selected ship, matched to its data by key rather than by position.
	/// </summary>
	private List<SortieShip>		m_selected_object_list	= new List<SortieShip>();
	private List<SortieShip>		m_enemy_object_list		= new List<SortieShip>();
	private SvFriendProfileData[]	m_friend;
	/// <summary>
	/// Last helper index picked, handed back to SortieHelperWindow so that the next start opens
	/// with it preselected.
	/// </summary>
	private int						m_friend_index = 0;
	private HeroIcon				m_friend_object;
	/// <summary>
	/// Sortie limit from Open. UpdateRemainCount, UpdatePoolShipIcon and OnClickStartBtn all
	/// compare the selected count with it.
	/// </summary>
	private int						m_max;
	/// <summary>
	/// Enemy power shown on the enemy side. The bonus variant is filled only in GvG and includes
	/// the color-bonus factors.
	/// </summary>
	private int						m_enemy_power			= 0;
	private int						m_enemy_power_bonus		= 0;

	private SortWorkShip.ShipSortCondition	m_ship_sort_condition;
	private SortListHero.HeroSortCondition	m_hero_sort_condition;
	private SortWorkShip					m_ship_sort_work;			// ソート処理クラス
	private SortListHeroSortieSelect		m_hero_sort_list;			// ソート処理クラス
	/// <summary>
	/// 0 while the player's fleet is shown and 1 while the enemy side is shown. UpdateFightingPower
	/// and UpdateWaveCount choose what to display from it.
	/// </summary>
	private int								m_current_sortie;			// 前段艦隊か後段艦隊が表示されているかのフラグ
	/// <summary>
	/// True while UpdateSortieScroll is animating the bar toward one end. It is set when the bar
	/// moves without a drag and cleared when an end is reached.
	/// </summary>
	private bool							m_sortie_force_scroll;		// スクロールバーを強制的に動かしているか
	/// <summary>
	/// Both dictionaries are filled at the end of SetupInfo and never updated, so PutUserHeroes and
	/// IsDefenseChanged compare the current state against the window's starting state.
	/// </summary>
	private Dictionary<long, long>			m_backup_ship_heroes = new Dictionary<long, long>();	// 艦に着艦させている船を記録しておくためのもの
	private Dictionary<long, int>			m_backup_ship_sortie = new Dictionary<long, int>();	// 艦の出撃枠を記録しておくためのもの
	/// <summary>
	/// All server requests go through this connector. DestroyWindow aborts it if a request is still
	/// running.
	/// </summary>
	private ConnectBase						m_connector = new ConnectBase();
	private SortieSelectWindowBase			m_window_base;
	/// <summary>
	/// -1 until set by Open or, for a GvG chain battle, from the map start data in SetupInfo.
	/// </summary>
	private int m_gvg_location = -1;
	private int m_gvg_deck_index = -1;
	/// <summary>
	/// Set by Open and cleared by DestroyWindow. The static getters below read it directly, so they
	/// assume a window is open.
	/// </summary>
	public static SortieSelectWindow Instance = null;
	bool m_is_defence = false;
	bool m_is_editable = true;
	bool m_is_expedition;
	bool m_is_grandareana;
	bool m_is_event = false;
	bool m_is_guild_chain = false;
	bool m_is_gvg = false;
	/// <summary>
	/// Set in SetupInfo for GvG attack and guild chain only. When set, the enemy wave list button
	/// is shown whenever the enemy side is in view.
	/// </summary>
	bool m_is_enemy_wave_visible = false;
	int m_ga_deck_index = 0;
	/// <summary>
	/// Round of the enemy wave currently shown. It is set from the ready response and by the wave
	/// buttons, and a value of 0 hides the wave label.
	/// </summary>
	int m_chain_count = 0;
	/// <summary>
	/// Smallest round in m_enemy_wave_ship_list. UpdateEnemyShips reapplies the saved HP state only
	/// when this wave is the one shown.
	/// </summary>
	int m_chain_first_count = 0;
	/// <summary>
	/// Enemy parties keyed by round number. SetEnemyWaveList fills it and CreateEnemyWaveList makes
	/// one button per entry.
	/// </summary>
	Dictionary<int, SvGuildChainRoundData> m_enemy_wave_ship_list = new Dictionary<int, SvGuildChainRoundData>();
	/// <summary>
	/// The dialogs are kept so that the static getters can return the confirmation currently open.
	/// </summary>
	private DialogBase m_auto_select_dialog = null;
	private DialogBase m_not_full_dialog = null;

	/// <summary>
	/// Set from Open's closed argument and cleared in DestroyWindow. Start paths raise Accept,
	/// Close raises Deny, and both only act when a listener is set.
	/// </summary>
	public event Action<WindowResponse.Reply> eventWindowResponse;

	// ==============================================
	// Static関数
	//==============================================
	public static GameObject GetPvPMenu()
	{
		return Instance.m_pvp_menu;
	}

	public static void CloseWindow()
	{
		// Does nothing when no window is open.
		if(Instance != null)
		{
			Instance.Close ();
		}
	}

	public static UISprite GetSortieMaxLabelBase()
	{
		// Returns the UISprite on the parent of the sortie-count label, not on the label itself.
		return Instance.m_sortie_max_num.transform.parent.GetComponent<UISprite>();
	}

	public static GameObject GetAutoSelectButton()
	{
		return Instance.m_auto_select_button.gameObject;
	}

	public static DialogBase GetAutoSelectDialog()
	{
		// Null until the auto-select button has opened its confirmation.
		if(Instance.m_auto_select_dialog != null)
		{
			return Instance.m_auto_select_dialog;
		}
		return null;
	}

	public static DialogBase GetNotFullDialog()
	{
		if(Instance.m_not_full_dialog != null)
		{
			return Instance.m_not_full_dialog;
		}
		return null;
	}

	///旅路ポイントありか
	bool IsTravelPoint()
	{
		//大戦艦選択とその他では仕様が異なるため
		if (m_is_grandareana == true)
		{
			// Grand arena and PvP get no travel points, so HeroScrollIn and HeroRefresh pass 0
			// points and 0 experience for them.
			return false;
		}

		//PvP選択だと異なるため
		if( GameWork.s_map_start_data.m_is_pvp_battle == true)
		{
			return false;
		}

		// Every other mode, including defence, guild chain and GvG, shows the event travel points.
		return true;
	}

	//出撃艦選択情報を保存する
	void SaveShips(SvShipAllData[] ships)
	{
		//出撃対象識別キー
		string save_key = string.Empty;
		// One PlayerPrefs key for PvP, one shared by all exploration quests, and one per quest
		// otherwise. For quest id 1203 the key is SORTIE_QUEST_1203.
		if (GameWork.s_map_start_data.m_is_pvp_battle == true)
		{
			save_key = "SORTIE_PVP";
		}
		else if (QuestUtil.GetBaseQuestByID(QuestUtil.GetLastQuestId()).type == (int)CampaignQuestType.EXPLORE)
		{
			save_key = "SORTIE_EXPEDITION";
		}
		else
		{
			save_key = "SORTIE_QUEST_" + QuestUtil.GetLastQuestId();
		}

		//保存文字列
		string save_data = string.Empty;
		// Each ship appends key, sortie index and hero id, each followed by an underscore, with 0
		// for a ship without a hero. Two ships give a string such as 5_100_77_9_300_0_.
		foreach (var ship in ships)
		{
			save_data +=
				ship.key + "_" +									// 艦所有ID
				ship.sortie_index + "_" +							// 出撃インデックス
				(IsHeroSet(ship) ? ship.soldiers[0].hero.user_hero_id : 0) + "_";	// 着艦ユーザーヒーローID
		}
		// Overwrites whatever was stored under the key before.
		PlayerPrefs.SetString(save_key, save_data);
	}

	/// <summary>
	/// Clears sortie_index on every ship in UserDataManager.Ships, lets SortSelectedShips number
	/// and reorder the given list, and writes the result into player slot 0 of the battle start
	/// data. The start paths call it before PutUserHeroes, so the formation request carries the new
	/// indexes.
	/// </summary>
	public static void SetSortiePlayerData(List<SvShipAllData> selected_ships, SvFriendProfileData helper_data = null)
	{
		// 艦隊をセット
		foreach ( var v in UserDataManager.Ships.Values )
		{
			// -1 marks a ship as not sorting; the assignment that follows only gives indexes to
			// ships in selected_ships.
			v.sortie_index = -1;
		}
		SortSelectedShips(selected_ships);
		SvShipAllData[] ships = selected_ships.ToArray();
		string name = UserDataManager.Param.name + Localization.Get("BTL_LBL_PIRATES");
		BtlStart.SetPlayerData(out GameWork.s_btl_start_data.player_data[0], ships, name, Vector3.zero, 0f, helper_data);
	}


	public List<ShipIcon> GetPoolShipIcon()
	{
		return m_ship_pool_object_list;
	}

	public List<SvUserHeroData> GetPoolHero()
	{
		return m_hero_pool;
	}

	public HeroIcon GetHeroIcon(SvUserHeroData hero)
	{
		// Only icons that m_hero_content currently has as children are searched, so a hero whose
		// icon has not been created returns null.
		foreach(var child in m_hero_content.GetChildren())
		{
			var hero_icon = child.transform.GetComponent<HeroIcon>();
			if(hero_icon.UserData.user_hero_id == hero.user_hero_id)
			{
				return hero_icon;
			}
		}
		return null;
	}

	public UIButton GetEnemyWaveButton()
	{
		return m_enemy_wave_list_button;
	}

	public void SetShipScrollPosition(int index)
	{
		// The scrollbars are refreshed first so that alpha and barSize reflect the current
		// content; a hidden bar (alpha 0) leaves the position alone.
		m_ship_scroll_view.UpdateScrollbars();
		if( m_ship_scroll.alpha > 0.0f )
		{
			// index / (count * (1 - barSize)), clamped to 1. For example 20 ships with a bar size
			// of 0.25 and index 5 give 5 / 15, about 0.33.
			float value = 1f / (float)(m_ship_pool.Count * (1.0f - m_ship_scroll.barSize)) * index;
			if( value > 1.0f )
			{
				value = 1.0f;
			}
			m_ship_scroll.value = value;
		}
	}

	public static SortieSelectWindow Open(List<SvShipAllData> pool, List<SvShipAllData> selected, int max_sortie, Action<WindowResponse.Reply> closed, bool is_defence, bool is_grandareana = false, int deck_index = 0, bool is_guild_chain = false, bool is_gvg = false, int gvg_location = -1, int gvg_deck_index = -1)
	{
		SortieSelectWindow ui_window = SortieSelectWindowBase.Create<SortieSelectWindow>( "Assets/Resources/Prefabs/Interfaces/Common/sortie_select_window.prefab", PANEL_TYPE.UI_DIALOG, null );
		// SetupInfo runs before Open, so the lists, icons and backups exist when the window
		// appears and before any enemy data arrives.
		ui_window.SetupInfo(pool, selected, max_sortie, is_defence, is_grandareana, deck_index, is_guild_chain, is_gvg, gvg_location, gvg_deck_index);

		if( closed != null )
		{
			ui_window.eventWindowResponse = closed;
		}

		// Instance is assigned only after setup, so the static getters see a fully built window.
		Instance = ui_window;

		ui_window.Open();

		// イントロ再生中ではない場合のみ戦闘準備情報を取得する
		if (TutorialManager.IsIntroDone == true)
		{
			// Skipped during the tutorial intro, which leaves the enemy side, the helper list and
			// the saved battle state empty.
			ui_window.GetBattleReadyData();
		}

		return ui_window;
	}

	// ==============================================
	// Unity標準関数
	//==============================================
	protected override void	Awake()
	{
		base.Awake();
		if( m_start_button != null )
		{
			// The start button adds its handler, while the auto-select button assigns its handler
			// and so replaces any handler already on it.
			m_start_button.onClick	+= OnClickStartBtn;
		}

		if( m_auto_select_button != null )
		{
			m_auto_select_button.onClick	= OnClickAutoSelect;
		}

		// Both sort close buttons send OnClick to the matching sort toggle button, so closing a
		// panel goes through the same path as toggling it.
		m_ship_sort_close_button.onClick = (GameObject go) =>
		{
			m_ship_sort_button.gameObject.SendMessage("OnClick");
		};
		m_hero_sort_close_button.onClick = (GameObject go) =>
		{
			m_hero_sort_button.gameObject.SendMessage("OnClick");
		};
		if( m_enemy_wave_close_button != null )
		{
			m_enemy_wave_close_button.onClick = (GameObject go) =>
			{
				// The close message is only forwarded when the wave list button is active, so
				// closing cannot toggle a hidden list.
				if( m_enemy_wave_list_button != null && m_enemy_wave_list_button.gameObject.activeInHierarchy )
				{
					m_enemy_wave_list_button.gameObject.SendMessage("OnClick");
				}
			};
		}

		// アクションログボタン
		if( m_log_button != null )
		{
			m_log_button.onClick	+= OnClickLogButton;
		}

		// ギルドチェインランキングボタン
		if( m_guild_chain_ranking_button != null )
		{
			m_guild_chain_ranking_button.onClick +=OnClickRankingButton;
		}

		// GvG戦ログボタン
		if( m_gvg_log_button != null )
		{
			m_gvg_log_button.onClick +=OnClickGvgLogButton;
		}
	}

	protected override void OnOpend()
	{
		m_sortie_scroll.enabled = true;
		base.OnOpend();
	}

	protected override void OnClosed()
	{
		base.OnClosed();
		DestroyWindow();
	}

	public override void DestroyWindow()
	{
		// Destroys the outer SortieSelectWindowBase, which owns this content.
		SortieSelectWindowBase.Destroy(m_window_base.gameObject);

		// The request callbacks also test this == null, which is true for a destroyed Unity
		// object, so a late reply does nothing.
		if( m_connector.IsConnecting == true )
		{
			m_connector.Abort();
		}
		eventWindowResponse = null;
		Instance = null;
	}

	public void SetWindow(SortieSelectWindowBase window)
	{
		m_window_base = window;
		// The base window calls back into OnOpend and OnClosed, and OnClosed goes on to
		// DestroyWindow.
		m_window_base.OpenedDelegate = this.OnOpend;
		m_window_base.ClosedDelegate = this.OnClosed;
		m_window_base.EnableCloseButton = m_enable_x_button;
		if (m_open_default == true)
		{
			m_window_base.Open();
		}
		else
		{
			m_window_base.Close();
		}
		// The base window's X button goes through OnReplied with Cancel rather than through Close.
		m_window_base.CloseButtonDelegate = (GameObject go) =>
		{
			OnReplied(WindowResponse.Reply.Cancel);
		};
	}

	protected void OnClickStartBtn( GameObject go )
	{
		// GetSelectedAllShips returns a new list in front, center, back order, so the checks below
		// read the current formation without changing the line lists.
		List<SvShipAllData>	ships	= GetSelectedAllShips();

		// ヒーローが設定されていない艦がある場合は出撃させない
		foreach(var ship in ships)
		{
			// The hero check runs first and returns on the first ship without a hero. An empty
			// formation passes it and is reported by the count check below.
			if((ship.soldiers == null) || (ship.soldiers.Length < 1) || (ship.soldiers[0].hero.hero_id == 0))
			{
				SingletonBase<UIInstantMessage>.Instance.Add(Localization.Get("SORTIE_SELECT_ERROR_NO_HERO"));
				return;
			}
		}

		// Only the first failing rule shows a message. The order is: no ship, over the limit, a
		// hero used twice, no mother ship, an expired rental hero.
		if(ships.Count == 0)								// 船なし
		{
			SingletonBase<UIInstantMessage>.Instance.Add( Localization.Get( "SORTIE_SELECT_ERROR_NO_SHIP" ) );
		}
		else if(ships.Count > m_max)				// 限界超過
		{
			SingletonBase<UIInstantMessage>.Instance.Add( Localization.Get( "SORTIE_SELECT_ERROR_OVER_REMAIN" ) );
		}
		else if(SortieSelect.HasSameHeroAll(ships))
		{
			SingletonBase<UIInstantMessage>.Instance.Add(Localization.Get("SORTIE_SELECT_ERROR_SAME_HERO_START"));
		}
		else if(ships.Find(a => DataTableManager.GetData<ClShipData>(a.ship_id).ship_type == BTL_SHIP_TYPE.MOTHER) == null)
		{
			SingletonBase<UIInstantMessage>.Instance.Add(Localization.Get("SORTIE_SELECT_ERROR_NO_MOTHER_SHIP"));
		}
		else if(SortieSelect.HasExpireRenalHero(ships))
		{
			SingletonBase<UIInstantMessage>.Instance.Add( Localization.Get( "SORTIE_SELECT_ERROR_EXPIRE_RENTAL_START" ) );
		}
		else
		{
			// 出撃数の限界まで艦隊編成が行われていない場合、確認ダイアログを表示
			if (TutorialManager.IsIntroDone == true && ships.Count < m_max && m_ship_pool_object_list.Find(o => o.Selected == false) != null)
			{
				// The not-full warning only appears when ships.Count is below m_max and the pool
				// still has an unselected icon. The text differs for defence, and the answer goes
				// to ConfirmStart.
				UIDialogData dialog_message = new UIDialogData(Localization.Get("SORTIE_SELECT_ERROR_NOT_FULL_CAPTION"), (m_is_defence == false) ? Localization.Get("SORTIE_SELECT_ERROR_NOT_FULL") : Localization.Get("SORTIE_SELECT_ERROR_DEFENCE_NOT_FULL"), DialogBase.Type.NoYes, Localization.Get("DIALOG_BUTTON_YES"), Localization.Get("DIALOG_BUTTON_NO"));
				m_not_full_dialog = DialogMessage.Open(dialog_message, null, ConfirmStart, false);
			}
			else
			{
				// Without a listener the button does nothing after validation.
				if( eventWindowResponse != null )
				{
					// A raid goes through StartRaid, and every other case goes through
					// StartBattle.
					if(GameWork.s_map_start_data.m_is_quest_raid)
					{
						StartRaid();
						return;
					}
					StartBattle();
				}
			}
		}
	}

	// 出撃数不足確認ダイアログのYES/NOボタン選択時の処理
	private void ConfirmStart(WindowResponse.Reply rep)
	{
		// Any answer other than Accept leaves the window open with the formation unchanged. On
		// Accept only the rental check is repeated before starting.
		if( rep == WindowResponse.Reply.Accept )
		{
			// ダイアログ表示中にレンタル期限が切れた可能性があるため、もう一度チェックを行い、
			// 出撃不可だった場合は出撃開始を行わないようにする
			if(SortieSelect.HasExpireRenalHero(GetSelectedAllShips()))
			{
				SingletonBase<UIInstantMessage>.Instance.Add( Localization.Get( "SORTIE_SELECT_ERROR_EXPIRE_RENTAL_START" ) );
			}
			else
			{
				if( eventWindowResponse != null )
				{
					if(GameWork.s_map_start_data.m_is_quest_raid)
					{
						StartRaid();
						return;
					}
					StartBattle();
				}
			}
		}
	}

	//選択艦に出撃インデックスを割り当てて並べる
	private static void SortSelectedShips(List<SvShipAllData> selected_ships)
	{
		// First pass: count middle and front ships, each capped at 6, to choose a row of sort_tbl
		// for that line.
		int tgt_center = 0;
		int tgt_front = 0;
		for(int i = 0; i<selected_ships.Count; i++)
		{
			var ship_data = DataTableManager.GetData<ClShipData>(selected_ships[i].ship_id);
			switch(ship_data.sortie_line_type)
			{
				case BTL_SORTIE_LINE_TYPE.MIDDLE:
					tgt_center++;
					break;
				case BTL_SORTIE_LINE_TYPE.FRONT:
					tgt_front++;
					break;
			}
		}
		// The cap keeps the row index within the seven rows of sort_tbl.
		if(tgt_center > 6)
		{
			tgt_center = 6;
		}
		if(tgt_front > 6)
		{
			tgt_front = 6;
		}

		// Row n lists the slot offset for the k-th ship of a line with n ships. With three front
		// ships A, B, C, row {1, 0, 2} gives A 301, B 300 and C 302, so after the final sort the
		// order is B, A, C.
		int[][]	sort_tbl	= new int[][]
		{
			new int[0]				,
			new int[1] { 0 }		,
			new int[2] { 0, 1 }		,
			new int[3] { 1, 0, 2 }	,
			new int[4] { 2, 0, 1, 3 },
			new int[5] { 1, 0, 2, 3, 4 },
			new int[6] { 1, 0, 2, 4, 3, 5 },
		};
		int back = 0;
		int center = 0;
		int front = 0;

		for( int i = 0; i < selected_ships.Count; i++ )
		{
			var ship_data = DataTableManager.GetData<ClShipData>(selected_ships[i].ship_id);
			switch(ship_data.sortie_line_type)
			{
				case BTL_SORTIE_LINE_TYPE.BACK:
					// Back ships get 100 plus their order in the list. The back count is not
					// capped, and the table is not used for them.
					selected_ships[i].sortie_index	= 100 + back;
					back++;
					break;
				case BTL_SORTIE_LINE_TYPE.MIDDLE:
					// Middle or front ships after the sixth are skipped and keep their earlier
					// index, which is -1 when the caller reset every ship.
					if( center >= 6 )
					{
						continue;
					}
					selected_ships[i].sortie_index	= 200 + sort_tbl[tgt_center][center];
					center++;
					break;
				case BTL_SORTIE_LINE_TYPE.FRONT:
					if( front >= 6 )
					{
						continue;
					}
					selected_ships[i].sortie_index	= 300 + sort_tbl[tgt_front][front];
					front++;
					break;
			}
		}
		// Ascending sortie_index puts back (1xx) before middle (2xx) before front (3xx). Skipped
		// ships still at -1 sort first.
		selected_ships.Sort((SvShipAllData a, SvShipAllData b) => { return a.sortie_index - b.sortie_index; });
	}

	// ユーザーヒーローデータをセット
	private void PutUserHeroes( Action callback, bool force_sortie = false )
	{
		// ユーザーヒーローデータをセット
		List<long>	user_ship_id_list	= new List<long>();
		// Three parallel lists, one entry per changed ship, are joined with underscores into a
		// single formation request.
		List<long>	user_hero_id_list	= new List<long>();
		List<int>	sortie_index_list	= new List<int>();
		// 着艦していたヒーローの確認
		foreach( var pool in m_ship_pool )
		{
			// A ship whose hero differs from the backup is queued with its current hero, or with 0
			// if it lost its hero. The continue keeps it from being queued again by the index
			// check below.
			if( m_backup_ship_heroes.ContainsKey(pool.key) == true )
			{
				if( IsHeroSet(pool))
				{
					if( m_backup_ship_heroes[pool.key] != pool.soldiers[0].hero.user_hero_id )
					{
						user_ship_id_list.Add(pool.key);
						user_hero_id_list.Add(pool.soldiers[0].hero.user_hero_id);
						sortie_index_list.Add(pool.sortie_index);
						continue;
					}
				}
				else
				{
					if( m_backup_ship_heroes[pool.key] != 0 )
					{
						user_ship_id_list.Add(pool.key);
						user_hero_id_list.Add(0);
						sortie_index_list.Add(pool.sortie_index);
						continue;
					}
				}
			}
			// 出撃枠に変更がある場合の処理
			if( m_backup_ship_sortie.ContainsKey(pool.key) == true )
			{
				// An index change queues the ship. With force_sortie the && binds first, so every
				// backed-up ship whose index is not 0, including those at -1, is queued.
				if( m_backup_ship_sortie[pool.key] != pool.sortie_index ||
					force_sortie == true && pool.sortie_index != 0)
				{
					user_ship_id_list.Add(pool.key);
					user_hero_id_list.Add(IsHeroSet(pool) ? pool.soldiers[0].hero.user_hero_id : 0);
					sortie_index_list.Add(pool.sortie_index);
				}
			}
		}

		// When nothing changed, no request is sent and the callback runs immediately.
		if( user_ship_id_list.Count > 0 )
		{
			var request = GameSetUserFormationRequest.Create(
				m_connector.GetUnderScoreString(user_ship_id_list.ToArray()),
				m_connector.GetUnderScoreString(user_hero_id_list.ToArray()),
				m_connector.GetUnderScoreString(sortie_index_list.ToArray()),
				m_is_defence == false ? 0 : 1 );	// 1 = 防衛編成
			// The fourth request argument is 1 for a defence formation and 0 otherwise.
			m_connector.Request(request, (bool success, ServerWebResponse resp) =>
			{
				// Unity's == on a destroyed object is true, so a reply that arrives after the
				// window was destroyed is ignored.
				if( this == null )
				{
					return;
				}
				// On failure the callback never runs and the window stays open.
				if( success == true )
				{
					callback();
				}
			});
		}
		else
		{
			callback();
		}
	}

	void StartBattle()
	{
		// Every branch below plays the start sound before its checks and requests.
		SeManager.PlaySE( "SIM_15" );

		// Grand arena renumbers the selected ships locally, raises Accept and closes; this branch
		// sends no formation request.
		if(m_is_grandareana)
		{
			//大戦艦の準備
			foreach (var ship in m_ship_pool)
			{
				ship.sortie_index	= -1;
			}
			SortSelectedShips(GetSelectedAllShips());

			//戦闘開始
			eventWindowResponse(WindowResponse.Reply.Accept);

			//パネル削除
			m_window_base.Close();
		}
		else if( m_is_defence == true && m_is_gvg == true )
		{
			// GvG defence sends its deck through its own request instead of PutUserHeroes.
			SetGvgDefense();
		}
		else if(m_is_gvg == true) // ギルドチェイン(GvG時)
		{
			// GvG attack writes the player data, sends the changed formation with force_sortie,
			// then raises Accept and closes.
			var selected_ships = GetSelectedAllShips();
			SetSortiePlayerData( selected_ships );
			PutUserHeroes( () =>
			{
				if( this == null ) return;
				// 戦闘へ
				eventWindowResponse( WindowResponse.Reply.Accept );
				// パネル削除
				m_window_base.Close();
			}, true);
		}
		else if( m_is_defence == true )
		{
			{
				// Defence renumbers the formation first so that unselected pool ships are left at
				// -1 and are found by the loop below.
				foreach (var ship in m_ship_pool)
				{
					ship.sortie_index	= -1;
				}
				SortSelectedShips(GetSelectedAllShips());
			}
			// Heroes on ships that left the defence formation are taken off, so the request sends
			// hero 0 for those ships.
			foreach (var v in m_ship_pool)
			{
				if (v.sortie_index == -1 && IsHeroSet(v))
				{
					UserDataManager.RemoveHeroFromShip(v.key, v.soldiers[0].hero);
				}
			}

			PutUserHeroes( () =>
			{
				if( this == null ) return;
				// 戦闘へ
				eventWindowResponse( WindowResponse.Reply.Accept );
				// パネル削除
				m_window_base.Close();
			}, true);
		}
		else if( GameWork.s_map_start_data.m_is_pvp_battle == true )
		{
			// PvP用
			ResourceConsumeManager.PlayInstruction(ConsumeType.PvPCost, 1, (b) =>
			{
				// Continues only when the PvP cost instruction reports true. The formation is sent
				// first, then the cost request, and only after both succeed are the ships saved
				// and the battle started.
				if (b)
				{
					var selected_ships = GetSelectedAllShips();
					SetSortiePlayerData(selected_ships, m_friend_selected);

					PutUserHeroes( () =>
					{
						if( this == null ) return;
						// PvPコストを消費する
						m_connector.Request(
							GameConsumePvPCostRequest.Create(),
							(bool success, ServerWebResponse resp) =>
							{
								if( this == null ) return;
								if( success == false ) return;
								// 記録する
								SortieSelect.RestrictOneHero (selected_ships);
								// The formation is saved under the PvP key for the next time the
								// window opens.
								SaveShips( selected_ships.ToArray() );
								// 戦闘へ
								eventWindowResponse( WindowResponse.Reply.Accept );
								// パネル削除
								m_window_base.Close();
							}
						);
					}, true );
				}
			}, null);
		}
		else if( QuestUtil.GetLastBaseQuest().is_enable_helper == 0 )
		{
			// Quests with helpers disabled first check the stamina cost computed by
			// CampaignUtil.GetCost, then show a helper-off confirmation. Only its Accept
			// continues.
			ResourceConsumeManager.PlayInstruction( ConsumeType.Stamina, CampaignUtil.GetCost( 
				QuestUtil.GetLastBaseQuest().stamina_cost, CampaignTypeDef.QUEST_REQ_STAMINA_RATE, 
				QuestUtil.GetLastAreaId(), QuestUtil.GetLastQuestType(), QuestUtil.GetLastQuestId() ), ( b ) =>
			{
				if( b )
				{
					// The confirmation's callback starts the sortie; any other reply leaves the
					// window open.
					DialogMessage.Open(DialogBase.Type.Confirm, Localization.Get("SORTIE_SELECT_HELPER_OFF_DIALOG"), string.Empty, Localization.Get("DIALOG_BUTTON_YES"), string.Empty, (System.Action)null, (WindowResponse.Reply rep) =>
					{
						if( rep == WindowResponse.Reply.Accept )
						{
							var selected_ships = GetSelectedAllShips();
							SetSortiePlayerData( selected_ships, m_friend_selected );

							PutUserHeroes( () =>
							{
								if( this == null ) return;
								// 記録する
								SortieSelect.RestrictOneHero (selected_ships);
								SaveShips( selected_ships.ToArray() );
								// 戦闘へ
								eventWindowResponse( WindowResponse.Reply.Accept );
								// パネル削除
								m_window_base.Close();
							}, true );
						}
					}, NGUIText.Alignment.Left, UIAnchor.Side.Center, PANEL_TYPE.UI_DIALOG, true);
				}
			}, null );
		}
		else
		{
			ResourceConsumeManager.PlayInstruction( ConsumeType.Stamina, CampaignUtil.GetCost( QuestUtil.GetLastBaseQuest().stamina_cost, CampaignTypeDef.QUEST_REQ_STAMINA_RATE, QuestUtil.GetLastAreaId(), QuestUtil.GetLastQuestType(), QuestUtil.GetLastQuestId() ), ( b ) =>
			{
				// The helper window opens only when the stamina instruction succeeds. Index -1
				// means it was cancelled.
				if( b == false ) return;
				// m_friend is the helper list from the battle-ready response and stays null until
				// that reply has arrived.
				SortieHelperWindow.Open( m_friend, m_friend_index, m_is_guild_chain, (int index) =>
				{
					if( index == -1 )
					{
						return;
					}
					else
					{
						// The chosen index is kept so that the helper window reopens on the same
						// helper.
						m_friend_index = index;
						var data = m_friend[index];
						m_friend_selected = data;

						// 記録する
						var selected_ships = GetSelectedAllShips();
						// Rental time may have run out while the helper window was open, so the
						// rental check is repeated before any data is sent.
						if(SortieSelect.HasExpireRenalHero(selected_ships))
						{
							SingletonBase<UIInstantMessage>.Instance.Add( Localization.Get( "SORTIE_SELECT_ERROR_EXPIRE_RENTAL_START" ) );
							return;
						}

						SetSortiePlayerData( selected_ships, m_friend_selected );
						PutUserHeroes( () =>
						{
							if( this == null ) return;
							// 出撃艦選択の編成結果を保存する
							SortieSelect.RestrictOneHero (selected_ships);
							SaveShips( selected_ships.ToArray() );
							// 戦闘へ
							eventWindowResponse( WindowResponse.Reply.Accept );
							// パネル削除
							m_window_base.Close();
						}, true );
					}
				});
			}, null);
		}
	}

	private void SetGvgDefense()
	{
		// 艦隊編成をセット
		foreach( var v in m_ship_pool )
		{
			v.sortie_index = -1;
		}
		// Pool indexes are reset and the selection is renumbered, so the deck is sent with final
		// slot indexes.
		SortSelectedShips(GetSelectedAllShips());
			
		List<long>	user_ship_id_list	= new List<long>();
		List<long>	user_hero_id_list	= new List<long>();
		List<int>	sortie_index_list	= new List<int>();

		// Every selected ship supplies soldiers[0]; OnClickStartBtn has already refused formations
		// with a ship lacking a hero.
		foreach( var v in GetSelectedAllShips() )
		{
			user_ship_id_list.Add(v.key);
			user_hero_id_list.Add(v.soldiers[0].hero.user_hero_id);
			sortie_index_list.Add(v.sortie_index);
		}

		// 防衛艦隊を送信
		m_connector.Request(
			GameGvgSetDeckRequest.Create(
				m_gvg_location,
				m_gvg_deck_index,
				m_connector.GetUnderScoreString(user_ship_id_list.ToArray()),
				m_connector.GetUnderScoreString(user_hero_id_list.ToArray()),
				m_connector.GetUnderScoreString(sortie_index_list.ToArray()),
				FightingPower.CalcFightingPowerShipAll(GetSelectedAllShips().ToArray(), GameWork.s_map_start_data.m_color_bonus),
				0 ),
		(bool success, ServerWebResponse response) =>
		{
			// The window is closed after the reply whether or not it succeeded, and Accept is
			// raised only on success.
			if( this == null ) return;
			if( success == true )
			{
				// 守備側編成結果を格納
				var res = response as GameGvgSetDeckResponse;
				// The deck cache is updated from the server's update_deck rather than from the
				// local lists.
				UserDataManager.UpdateUserGvgDeck( m_gvg_location, res.update_deck );

				// GvGマップに入ったままの可能性を考えて、呼んでおく
				if( SingletonBase<GvGMap>.Instance != null )
				{
					// The map is updated only if a GvGMap instance still exists.
					SingletonBase<GvGMap>.Instance.UpdateLocation( m_gvg_location, res.update_defenders );
				}

				//GvGマップに戻る
				eventWindowResponse( WindowResponse.Reply.Accept );

			}
			// パネル削除
			m_window_base.Close();
		});
	}

	public static void SetExpeditionSaveData( SvExpeditionSaveData save_data )
	{
		// Copies the server's saved battle state into dictionaries keyed by user ship or hero id;
		// a later entry with the same id overwrites an earlier one.
		foreach( var my_ship in save_data.my_ships )
		{
			GameWork.s_btl_start_data.save_my_ship[my_ship.user_ship_id] = my_ship;
		}

		foreach( var my_hero in save_data.my_heroes )
		{
			GameWork.s_btl_start_data.save_my_hero[my_hero.user_hero_id] = my_hero;
		}

		foreach( var enemy_ship in save_data.enemy_ships )
		{
			GameWork.s_btl_start_data.save_enemy_ship[enemy_ship.user_ship_id] = enemy_ship;
		}

		foreach( var enemy_hero in save_data.enemy_heroes )
		{
			GameWork.s_btl_start_data.save_enemy_hero[enemy_hero.user_hero_id] = enemy_hero;
		}
	}

	private void SetExpeditionIcon()
	{
		foreach( var icon in m_ship_pool_object_list )
		{
			// Pool ships without saved state are drawn at full HP by the else branch below.
			if( GameWork.s_btl_start_data.save_my_ship.ContainsKey(icon.m_sv_ship_all_data.key) )
			{
				SvShipAllData pool_ship = icon.m_sv_ship_all_data;
				var save_ship = GameWork.s_btl_start_data.save_my_ship[pool_ship.key];

				var soriti_icon = m_selected_object_list.Find(a => a.m_sv_ship_all_data.key == icon.m_sv_ship_all_data.key);

				// A ship at 0 HP is marked defeated and, if it was selected, removed from the
				// formation through RemoveSelectedShip.
				int hp = ShipUtil.CalcHP(icon.m_sv_ship_all_data, save_ship);

				if( hp == 0 )
				{
					icon.SetDefeat();

					if( soriti_icon )
					{
						var list = GetSelectedList(pool_ship);
						int list_index = list.FindIndex(o => o == pool_ship);
						RemoveSelectedShip(list_index, icon);
					}
				}
				else
				{
					int max_hp = ShipUtil.CalcMaxHP(icon.m_sv_ship_all_data);

					// The HP rate is saved HP over max HP; 300 of 1200 gives 0.25, and it is
					// applied to both the pool icon and the selected icon.
					float rate = (float)hp / (float)max_hp;

					icon.SetHP(rate);
					if( soriti_icon )
					{
						soriti_icon.SetHP(rate);
					}
				}
			}
			else
			{
				icon.SetHP(1.0f);
			}
		}

		// Hero gauges are applied only after the ship pass, because a defeat above may already
		// have removed a ship from the formation.
		foreach( var hero in m_hero_pool )
		{
			ReflectExpeditionHero(hero);
		}

		// The refreshes run after all the saved state is in place, so the icons show the final
		// state.
		UpdatePoolHeroIcon();
		UpdatePoolShipIcon();
		UpdateRemainCount();
		UpdateSelectedIcon(true);

		foreach( var icon in m_enemy_object_list )
		{
			if( GameWork.s_btl_start_data.save_enemy_ship.ContainsKey(icon.m_sv_ship_all_data.key) )
			{
				var save_ship = GameWork.s_btl_start_data.save_enemy_ship[icon.m_sv_ship_all_data.key];

				int hp = ShipUtil.CalcHP(icon.m_sv_ship_all_data, save_ship);

				if( hp == 0 )
				{
					icon.SetDefeat();
				}
				else
				{
					int max_hp = ShipUtil.CalcMaxHP(icon.m_sv_ship_all_data);

					float rate = (float)hp / (float)max_hp;

					icon.SetHP(rate);
				}

				// 敵艦に配備されているヒーローのスキルゲージ割合と配備されている艦のHPを表示
				if( icon.m_hero_icon && GameWork.s_btl_start_data.save_enemy_hero.ContainsKey(icon.m_hero_icon.UserData.user_hero_id) )
				{
					// Enemy heroes are looked up by the user hero id of the hero icon on the enemy
					// ship.
					var save_hero = GameWork.s_btl_start_data.save_enemy_hero[icon.m_hero_icon.UserData.user_hero_id];

					if (save_hero.hp == 0)
					{
						icon.m_hero_icon.SetDefeat();
					}
					else
					{
						// The gauge uses the first entry of the hero's skill_data.
						var skill_data = BaseDataManager.GetBaseData().heroSkillList[icon.m_hero_icon.SvData.skill_data[0].skill_id];

						float skill_rate = SetSkillRate( skill_data, save_hero );

						// Saved hp is divided by 1000 to give the rate, so 750 gives 0.75.
						float hp_rate    = save_hero.hp / 1000f;

						icon.m_hero_icon.SetHPSkill( hp_rate, skill_rate );
					}
				}
			}
		}
	}

	public static void SetGuildChainSaveData( SvGuildChainSaveData save_data, long[] used_hero_ids )
	{
		// Every array may be null here; missing parts are skipped rather than cleared.
		if( save_data.enemy_ships != null )
		{
			foreach( var enemy_ship in save_data.enemy_ships )
			{
				GameWork.s_btl_start_data.save_enemy_ship[enemy_ship.user_ship_id] = enemy_ship;
			}
		}

		if( save_data.enemy_heroes != null )
		{
			foreach( var enemy_hero in save_data.enemy_heroes )
			{
				GameWork.s_btl_start_data.save_enemy_hero[enemy_hero.user_hero_id] = enemy_hero;
			}
		}

		if( used_hero_ids != null )
		{
			// Used hero ids go into a HashSet, so a duplicate id has no effect.
			foreach( var hero_id in used_hero_ids )
			{
				GameWork.s_btl_start_data.guild_chain_used_hero.Add(hero_id);
			}
		}
	}

	public static void SetGvGSaveData( SvGuildChainSaveData save_data, long[] used_hero_ids, long[] used_ship_ids )
	{
		if( save_data.enemy_ships != null )
		{
			foreach( var enemy_ship in save_data.enemy_ships )
			{
				GameWork.s_btl_start_data.save_enemy_ship[enemy_ship.user_ship_id] = enemy_ship;
			}
		}

		if( save_data.enemy_heroes != null )
		{
			foreach( var enemy_hero in save_data.enemy_heroes )
			{
				GameWork.s_btl_start_data.save_enemy_hero[enemy_hero.user_hero_id] = enemy_hero;
			}
		}

		if( used_hero_ids != null )
		{
			foreach( var hero_id in used_hero_ids )
			{
				GameWork.s_btl_start_data.gvg_used_hero.Add(hero_id);
			}
		}
		// GvG also records used ships, which SetGvGIcon and UpdatePoolShipIcon then block in
		// attack mode.
		if( used_ship_ids != null )
		{
			foreach( var ship_id in used_ship_ids )
			{
				GameWork.s_btl_start_data.gvg_used_ship.Add(ship_id);
			}
		}
	}

	private void SetGuildChainIcon()
	{
		// Used guild-chain heroes are taken off their ships before the icons are refreshed.
		foreach( var hero in m_hero_pool )
		{
			ReflectGuildChainHero( hero );
		}

		UpdatePoolHeroIcon();
		UpdatePoolShipIcon();
		UpdateRemainCount();
		UpdateSelectedIcon(true);

		foreach( var icon in m_enemy_object_list )
		{
			if( GameWork.s_btl_start_data.save_enemy_ship.ContainsKey(icon.m_sv_ship_all_data.key) )
			{
				var save_ship = GameWork.s_btl_start_data.save_enemy_ship[icon.m_sv_ship_all_data.key];

				int hp = ShipUtil.CalcHP(icon.m_sv_ship_all_data, save_ship);

				if( hp == 0 )
				{
					icon.SetDefeat();
				}
				else
				{
					int max_hp = ShipUtil.CalcMaxHP(icon.m_sv_ship_all_data);

					float rate = (float)hp / (float)max_hp;

					icon.SetHP(rate);
				}

				// 敵艦に配備されているヒーローのスキルゲージ割合と配備されている艦のHPを表示
				if( icon.m_hero_icon && GameWork.s_btl_start_data.save_enemy_hero.ContainsKey(icon.m_hero_icon.UserData.user_hero_id) )
				{
					var save_hero = GameWork.s_btl_start_data.save_enemy_hero[icon.m_hero_icon.UserData.user_hero_id];

					if (save_hero.hp == 0)
					{
						icon.m_hero_icon.SetDefeat();
					}
					else
					{
						var skill_data = BaseDataManager.GetBaseData().heroSkillList[icon.m_hero_icon.SvData.skill_data[0].skill_id];
						// The guild-chain and GvG paths use the overload that takes raw wait and
						// skill values.
						float skill_rate = SetSkillRate( skill_data, save_hero.skill_wait, save_hero.skill );
						float hp_rate    = save_hero.hp / 1000f;
						icon.m_hero_icon.SetHPSkill( hp_rate, skill_rate );
					}
				}
			}
		}
	}

	private void SetGvGIcon()
	{
		// GvGで既に使用されている艦を出撃艦選択から外す
		foreach(var pool_icon in m_ship_pool_object_list)
		{
			// Each pool ship is checked against the selection by key.
			SvShipAllData pool_ship = pool_icon.m_sv_ship_all_data;
			var sortie_icon = m_selected_object_list.Find(a => a.m_sv_ship_all_data.key == pool_icon.m_sv_ship_all_data.key);

			// 攻撃編成で、GvGで使用済みの艦は選択を解除する
			if(m_is_defence == false && 
				GameWork.s_btl_start_data.gvg_used_ship.Contains(pool_ship.key))
			{
				// Only ships already in the formation need to be removed; UpdatePoolShipIcon
				// blocks the others from being selected.
				if(sortie_icon != null)
				{
					// 母艦の時は解除すると自艦隊が成り立たなくなるのでスルー
					if(ShipUtil.IsMotherShip(pool_ship.ship_id) == false)
					{
						int list_index = GetSelectedList(pool_ship).FindIndex(o => o == pool_ship);
						RemoveSelectedShip(list_index, pool_icon);
					}
				}
			}
		}

		foreach( var hero in m_hero_pool )
		{
			ReflectGvGHero( hero );
		}

		UpdatePoolHeroIcon();
		UpdatePoolShipIcon();
		UpdateRemainCount();
		UpdateSelectedIcon(true);

		foreach( var icon in m_enemy_object_list )
		{
			if( GameWork.s_btl_start_data.save_enemy_ship.ContainsKey(icon.m_sv_ship_all_data.key) )
			{
				var save_ship = GameWork.s_btl_start_data.save_enemy_ship[icon.m_sv_ship_all_data.key];

				int hp = ShipUtil.CalcHP(icon.m_sv_ship_all_data, save_ship);

				if( hp == 0 )
				{
					icon.SetDefeat();
				}
				else
				{
					int max_hp = ShipUtil.CalcMaxHP(icon.m_sv_ship_all_data);

					float rate = (float)hp / (float)max_hp;

					icon.SetHP(rate);
				}

				// 敵艦に配備されているヒーローのスキルゲージ割合と配備されている艦のHPを表示
				if( icon.m_hero_icon && GameWork.s_btl_start_data.save_enemy_hero.ContainsKey(icon.m_hero_icon.UserData.user_hero_id) )
				{
					var save_hero = GameWork.s_btl_start_data.save_enemy_hero[icon.m_hero_icon.UserData.user_hero_id];

					if (save_hero.hp == 0)
					{
						icon.m_hero_icon.SetDefeat();
					}
					else
					{
						var skill_data = BaseDataManager.GetBaseData().heroSkillList[icon.m_hero_icon.SvData.skill_data[0].skill_id];
						float skill_rate = SetSkillRate( skill_data, save_hero.skill_wait, save_hero.skill );
						float hp_rate    = save_hero.hp / 1000f;
						icon.m_hero_icon.SetHPSkill( hp_rate, skill_rate );
					}
				}
			}
		}

	}

	private void ReflectExpeditionHero( SvUserHeroData hero )
	{
		// 遠征なら交戦後のスキルゲージを艦隊一覧とヒーロー管理画面に反映
		if( QuestUtil.GetLastBaseQuest() == null )
		{
			// The guards below make the method return for anything other than an exploration
			// quest, so the many callers outside expeditions are not affected.
			return;
		}

		if( QuestUtil.GetBaseQuestByID(QuestUtil.GetLastQuestId()).type != (int)CampaignQuestType.EXPLORE )
		{
			return;
		}

		if( hero == null )
		{
			return;
		}

		// The hero's icon is looked up in both the formation and the pool by user hero id; either
		// may be missing.
		SortieShip sortie_icon = m_selected_object_list.Find(a => (a.m_hero_icon != null) && (a.m_hero_icon.UserData.user_hero_id == hero.user_hero_id));
		ShipIcon ship_list_icon = m_ship_pool_object_list.Find(a => (a.m_hero_icon != null) && (a.m_hero_icon.UserData.user_hero_id == hero.user_hero_id));

		if(GameWork.s_btl_start_data.save_my_hero.ContainsKey(hero.user_hero_id))
		{
			var save_hero = GameWork.s_btl_start_data.save_my_hero[hero.user_hero_id];

			// A hero saved at 0 HP is taken off its ship and its icons are cleared.
			if(save_hero.hp == 0)
			{
				// 艦隊一覧
				if( ship_list_icon )
				{
					// The hero is only removed from its ship when its pool icon exists.
					UserDataManager.RemoveHeroFromShip(hero.user_ship_id, hero);
					ship_list_icon.SetHeroIcon();
				}
				// 出撃艦選択
				if( sortie_icon )
				{
					sortie_icon.SetHero(null, m_is_grandareana);
				}
			}
			else
			{
				// Skill data comes from the hero master entry, using its first skill.
				var hero_data = BaseDataManager.GetBaseData().heroList[hero.hero_id];
				var skill_data = BaseDataManager.GetBaseData().heroSkillList[hero_data.skill_data[0].skill_id];

				float skill_rate = SetSkillRate( skill_data, save_hero );

				// Saved hp over 1000, so 500 gives 0.5.
				float hp_rate    = save_hero.hp / 1000f;

				// 艦隊一覧
				if( ship_list_icon )
				{
					ship_list_icon.m_hero_icon.SetHPSkill( hp_rate, skill_rate );
				}
				// 出撃艦選択
				if( sortie_icon )
				{
					sortie_icon.m_hero_icon.SetHPSkill( hp_rate, skill_rate );
				}
			}
		}
		else
		{
			// 艦隊一覧
			if( ship_list_icon )
			{
				// Heroes with no saved state show an HP rate of 1 and a skill rate of 0.
				ship_list_icon.m_hero_icon.SetHPSkill( 1.0f, 0.0f );
			}
			// 出撃艦選択
			if( sortie_icon )
			{
				sortie_icon.m_hero_icon.SetHPSkill( 1.0f, 0.0f );
			}
		}
	}

	private void ReflectGuildChainHero( SvUserHeroData hero )
	{
		// ギルドチェインクエストなら使用済みヒーローを艦隊一覧と出撃艦選択から外す
		if( QuestUtil.GetLastBaseQuest() == null )
		{
			return;
		}

		if( QuestUtil.GetBaseQuestByID(QuestUtil.GetLastQuestId()).type != (int)CampaignQuestType.GUILD_CHAIN )
		{
			return;
		}

		if( hero == null )
		{
			return;
		}

		// Only heroes in the used set of the current guild chain are taken off their ships.
		if(GameWork.s_btl_start_data.guild_chain_used_hero.Contains(hero.user_hero_id))
		{
			SortieShip sortie_icon = m_selected_object_list.Find(a => (a.m_hero_icon != null) && (a.m_hero_icon.UserData.user_hero_id == hero.user_hero_id));
			ShipIcon ship_list_icon = m_ship_pool_object_list.Find(a => (a.m_hero_icon != null) && (a.m_hero_icon.UserData.user_hero_id == hero.user_hero_id));
			// 艦隊一覧
			if( ship_list_icon )
			{
				UserDataManager.RemoveHeroFromShip(hero.user_ship_id, hero);
				ship_list_icon.SetHeroIcon();
			}
			// 出撃艦選択
			if( sortie_icon )
			{
				sortie_icon.SetHero(null, m_is_grandareana);
			}
		}
	}

	private void ReflectGvGHero( SvUserHeroData hero )
	{
		// GvGなら他の艦隊や使用済みのヒーローを艦隊一覧と出撃艦選択から外す
		if( m_is_gvg == false )
		{
			return;
		}

		if( hero == null )
		{
			return;
		}

		// Stays empty in attack mode, where the used-hero set is checked instead.
		HashSet<long> deck_heroids = new HashSet<long>();

		// In defence, heroes already placed on another GvG deck at this location are blocked.
		if( m_is_defence == true )
		{
			deck_heroids = GvGUtil.OtherGvgDeckHeroIdList(m_gvg_location, m_gvg_deck_index);
		}

		// 防衛編成で他の艦隊で使われている場合　OR　攻撃編成で使用済みの場合
		if(deck_heroids != null && deck_heroids.Contains(hero.user_hero_id) || 
			m_is_defence == false && GameWork.s_btl_start_data.gvg_used_hero.Contains(hero.user_hero_id))
		{
			// A blocked hero is removed from its ship and from both icon lists, the same way
			// ReflectGuildChainHero removes one.
			SortieShip sortie_icon = m_selected_object_list.Find(a => (a.m_hero_icon != null) && (a.m_hero_icon.UserData.user_hero_id == hero.user_hero_id));
			ShipIcon ship_list_icon = m_ship_pool_object_list.Find(a => (a.m_hero_icon != null) && (a.m_hero_icon.UserData.user_hero_id == hero.user_hero_id));
			// 艦隊一覧
			if( ship_list_icon )
			{
				UserDataManager.RemoveHeroFromShip(hero.user_ship_id, hero);
				ship_list_icon.SetHeroIcon();
			}
			// 出撃艦選択
			if( sortie_icon )
			{
				sortie_icon.SetHero(null, m_is_grandareana);
			}
		}
	}

	float SetSkillRate(SvHeroSkillData skill_data, SvSaveHero save_hero)
	{
		// Gauge fraction: while a first wait remains it is measured against first_wait_time, and
		// afterwards against interval. The saved values are divided by 1000 first.
		float skill_rate = 0;
		float denominator = 0;
		if( save_hero.skill_wait > 0 )
		{
			denominator = skill_data.first_wait_time;
			// For example first_wait_time 10 and skill_wait 4000 give (10 - 4) / 10 = 0.6. A zero
			// denominator gives infinity or NaN, because float division does not throw.
			skill_rate = (denominator - save_hero.skill_wait / 1000f) / denominator;
		}
		else
		{
			denominator = skill_data.interval;
			skill_rate = (denominator - save_hero.skill / 1000f) / denominator;
		}

		return skill_rate;
	}

	float SetSkillRate(SvHeroSkillData skill_data, float wait_value, float skill_value)
	{
		// Same formula as the overload above, taking the wait and skill values directly.
		float skill_rate = 0;
		float denominator = 0;
		if( wait_value > 0 )
		{
			denominator = skill_data.first_wait_time;
			skill_rate = (denominator - wait_value / 1000f) / denominator;
		}
		else
		{
			denominator = skill_data.interval;
			skill_rate = (denominator - skill_value / 1000f) / denominator;
		}

		return skill_rate;
	}

	// 戦闘準備情報を取得する
	private void GetBattleReadyData()
	{
		// s_btl_start_dataで持てる最大限の初期化を先んじて行っておく
		if(GameWork.s_btl_start_data != null)
		{
			// The saved-state containers are reset before any request, so icons never show state
			// from an earlier sortie, even in modes that return early below.
			GameWork.s_btl_start_data.save_my_ship = new Dictionary<long, SvSaveShip>();
			GameWork.s_btl_start_data.save_my_hero = new Dictionary<long, SvSaveHero>();
			GameWork.s_btl_start_data.save_enemy_ship = new Dictionary<long, SvSaveShip>();
			GameWork.s_btl_start_data.save_enemy_hero = new Dictionary<long, SvSaveHero>();
			GameWork.s_btl_start_data.guild_chain_used_hero = new HashSet<long>();
			GameWork.s_btl_start_data.gvg_used_hero = new HashSet<long>();
			GameWork.s_btl_start_data.gvg_used_ship = new HashSet<long>();
		}

		// GvG
		if( GameWork.s_map_start_data.m_is_gvg_chain_battle == true && m_is_defence == false )
		{
			// GvG attack only; its reply sets the attack id, the saved state, the color bonus, the
			// enemy waves and the stamina display.
			var request = GameGvgReadyBattleRequest.Create(
				m_gvg_location
			);

			m_connector.Request(request, (bool success, ServerWebResponse r) =>
			{
				if( this == null ) return;
				if( success == true )
				{
					var response = r as GameGvgReadyBattleResponse;

					GameWork.s_btl_start_data.gvg_chain_attack_id = response.attack_id;

					SvShipAllData[] round_ship = response.first_ships.party;

					SetGvGSaveData(
						response.save_data,
						response.used_hero_id_list,
						response.used_ship_id_list
					);

					// The bonus color type is stored for GetColorBonusIconName.
					GameWork.s_map_start_data.m_bonus_color_type = response.bonus_color;
					// ボーナスカラーがなければ染色係数に1．0を入れる
					foreach(ColorTypeDef color in Enum.GetValues(typeof(ColorTypeDef)))
					{
						// Only the bonus color, when it is not NONE, gets bonus_value; every other
						// color gets a factor of 1. For example, RED with 1.2 leaves all other
						// colors at 1.
						if(response.bonus_color == (int)color && response.bonus_color != (int)ColorTypeDef.NONE)
						{
							GameWork.s_map_start_data.m_color_bonus[(int)color] = response.bonus_value;
						}
						else
						{
							GameWork.s_map_start_data.m_color_bonus[(int)color] = 1;
						}
					}

					// 敵艦隊が取得できない場合は出撃できないようにする
					if( round_ship == null )
					{
						// Without an enemy party the scroll and the start button are disabled.
						m_sortie_scroll_view.enabled = false;
						m_sortie_scroll.enabled = false;
						m_start_button_base.isEnabled = false;
					}
					else
					{
						// GvG treats any party containing a MONSTER or FORT as a single huge
						// enemy.
						if( IsFleet(round_ship) == false )
						{
							SetHugeEnemyIcon(round_ship);
						}
						else
						{
							SetEnemyIcon(round_ship);
						}

						// Both the plain and the color-bonus power are kept so that
						// UpdateFightingPower can show the difference.
						m_enemy_power = FightingPower.CalcFightingPowerShipAll(round_ship);
						m_enemy_power_bonus = FightingPower.CalcFightingPowerShipAll(round_ship, GameWork.s_map_start_data.m_color_bonus);
						SetEnemyWaveList(
							response.first_ships,
							response.round,
							response.follow_ships
						);
						// Wave buttons form group 1; a button's index is its round and goes to
						// EnemyWaveConditionChanged.
						CreateEnemyWaveList(m_enemy_wave_list_root, 1, EnemyWaveConditionChanged);
						UpdateWaveCount();
					}

					//消費演習スタミナ表示
					m_start_button_stamina.SetTagText(string.Format(Localization.Get("GVG_SORTIE_STAMINA"), response.gvg_stamina, response.gvg_stamina_max));
					// With no GvG stamina left the start button is disabled.
					if(response.gvg_stamina <= 0)
					{
						m_start_button_base.isEnabled = false;
					}

					m_scroll_arrow.OnChangeScroll();

					// Used heroes and ships are removed only after the saved state above is
					// stored.
					SetGvGIcon();
				}
			}, connect_error_handler:Guild.GuildErrorHandler);

			// The GvG path ends here; the quest-based requests below never run for it.
			return;
		}

		// 大戦艦・防衛編成では敵情報を取得しない
		if( m_is_grandareana || m_is_defence )
		{
			// Grand arena and defence show no enemy side and request nothing.
			return;
		}
		// PvP（ランキング戦）
		if( GameWork.s_map_start_data.m_is_pvp_battle )
		{
			// PvP requests nothing here, while every other mode clears the helper labels first.
			return;
		}
		else
		{
			m_friend_level.text = string.Empty;
			m_friend_name.text = string.Empty;
		}

		if (QuestUtil.GetBaseQuestByID(QuestUtil.GetLastQuestId()).type == (int)CampaignQuestType.EXPLORE)  // 探索
		{
			// This flag makes UpdatePoolHeroIconOne draw the saved HP and skill gauges on hero
			// icons.
			m_is_expedition = true;

			m_connector.Request(GameReadyExpeditionBattleRequest.Create(QuestUtil.GetLastQuestId())
			, (bool success, ServerWebResponse r) =>
			{
				if( this == null ) return;
				if( success == true )
				{
					var response = r as GameReadyExpeditionBattleResponse;
					m_friend = response.helper_list;

					// Enemy ships are reordered by BtlStart.SortOpponentShips before their icons
					// are placed.
					response.enemy_ships = BtlStart.SortOpponentShips( response.enemy_ships );
					SetEnemyIcon(response.enemy_ships);

					// 遠征データを格納
					SetExpeditionSaveData(response.save_data);

					// 艦隊一覧と出撃艦選択にHPとスキルゲージ割合を反映
					SetExpeditionIcon();

					m_scroll_arrow.OnChangeScroll();

					// The enemy power comes from the reordered ships and is set after the icons.
					m_enemy_power = FightingPower.CalcFightingPowerShipAll(response.enemy_ships);
				}
			});
		}
		else if (QuestUtil.GetBaseQuestByID(QuestUtil.GetLastQuestId()).type == (int)CampaignQuestType.GUILD_CHAIN)  // ギルドチェイン
		{
			// Guild chain: the reply gives the helpers, the saved state, the used heroes, the
			// current round and the later waves.
			m_connector.Request(GameGuildChainReadyQuestBattleRequest.Create(QuestUtil.GetLastQuestId(),UserDataManager.GuildID)
			, (bool success, ServerWebResponse r) =>
			{
				if( this == null ) return;
				if( success == true )
				{
					var response = r as GameGuildChainReadyQuestBattleResponse;
					m_friend = response.helper_list;

					// Only the first wave's party is drawn at first; the other waves appear
					// through the wave buttons.
					SvShipAllData[] round_ship = response.first_ships.party;

					// ギルドチェインデータを格納
					SetGuildChainSaveData(response.save_data, response.used_hero_id_list);

					// Unlike GvG, a lone NORMAL ship also counts as a huge enemy here.
					if( IsHugeEnemy(round_ship) == false )
					{
						SetEnemyIcon(round_ship);
					}
					else
					{
						SetHugeEnemyIcon(round_ship);
					}

					// ギルドチェインの艦隊一覧と出撃艦選択にのみ使われているギルドチェインステータスを反映
					SetGuildChainIcon();

					m_scroll_arrow.OnChangeScroll();

					// 艦隊戦力計算
					var quest = QuestUtil.GetLastBaseQuest();
					var map = BaseDataManager.GetMapData(quest.area_id);
					m_enemy_power = FightingPower.CalcFightingPowerShipAll(round_ship);

					// 次のHP表示用処理
					m_chain_count = response.round;
					// The attack id is kept in the battle start data for the battle that follows.
					GameWork.s_btl_start_data.guild_chain_attack_id = response.attack_id;
					SetEnemyWaveList(
						response.first_ships,
						response.round,
						response.follow_ships
					);
					// The wave buttons are built after SetEnemyWaveList has filled the dictionary.
					CreateEnemyWaveList(m_enemy_wave_list_root, 1, EnemyWaveConditionChanged);
					UpdateWaveCount();

					// チュートリアル用トリガー
					TutorialManager.RequestTutorial_Ingame(new TutorialIngameDef[]{ TutorialIngameDef.GUILD_CHAIN_Sortie });
				}
			}, connect_error_handler: Guild.GuildErrorHandler);
		}
		else
		{
			// Plain quests: the reply supplies the helpers and the enemy ships only.
			m_connector.Request(GameReadyQuestBattleRequest.Create(QuestUtil.GetLastQuestId()), (bool success, ServerWebResponse r) =>
			{
				if( this == null ) return;
				if( success == true )
				{
					var response = r as GameReadyQuestBattleResponse;
					m_friend = response.helper_list;

					SvShipAllData[] round_ship = response.enemy_ships;
					if( IsHugeEnemy(round_ship) == false )
					{
						SetEnemyIcon(round_ship);
					}
					else
					{
						SetHugeEnemyIcon(round_ship);
					}
					m_scroll_arrow.OnChangeScroll();

					var quest = QuestUtil.GetLastBaseQuest();
					var map = BaseDataManager.GetMapData(quest.area_id);

					// Here the power comes from master data rather than from the ships: potential
					// times the area's power_ratio, truncated, so 1000 times 1.5 gives 1500.
					m_enemy_power = (int)(quest.potential * map.power_ratio);
				}
			});
		}
	}

	bool IsDefenseChanged()
	{
		// Uses the same hero and index comparisons as PutUserHeroes without force_sortie, and
		// returns at the first difference.
		foreach(var v in m_ship_pool)
		{
			if(m_backup_ship_heroes.ContainsKey(v.key))
			{
				if( IsHeroSet(v))
				{
					if(m_backup_ship_heroes[v.key] != v.soldiers[0].hero.user_hero_id)
					{
						return true;
					}
				}
				else
				{
					if(m_backup_ship_heroes[v.key] != 0)
					{
						return true;
					}
				}
			}
			if(m_backup_ship_sortie.ContainsKey(v.key))
			{
				if(m_backup_ship_sortie[v.key] != v.sortie_index)
				{
					return true;
				}
			}
		}
		return false;
	}

	public override void Close()
	{
		// Without a listener, Close does nothing, not even close the panel.
		if( eventWindowResponse != null )
		{
			if(m_is_defence == true)
			{
				// Defence closes without sending anything; a change only produces a warning.
				if(IsDefenseChanged())
				{
					// 防衛艦隊の編成を変更したまま確定せずに閉じた場合の警告
					SingletonBase<UIInstantMessage>.Instance.Add(Localization.Get("SORTIE_SELECT_WARNING_DEFENCE_CANCEL"));
				}
				eventWindowResponse( WindowResponse.Reply.Deny );

				//パネル閉じる
				m_window_base.Close();
			}
			else
			{
				// Other modes renumber the selection and send the changed formation even on
				// cancel, then raise Deny.
				foreach (var ship in m_ship_pool)
				{
					ship.sortie_index	= -1;
				}
				SortSelectedShips(GetSelectedAllShips());
				// If the request fails, the callback never runs and the window stays open.
				PutUserHeroes(() =>
				{
					if( this == null ) return;

					eventWindowResponse( WindowResponse.Reply.Deny );

					//パネル閉じる
					m_window_base.Close();

					// モデルの再生成
					if (SimMain.GetSimMain() != null)
					{
						// Hero models in the sim scene are reloaded so they match the saved
						// assignments.
						SimMain.GetSimMain().GetCharaManager.AllReloadHero();
					}
				});
			}
		}
	}

	public void Update()
	{
		// The forced scroll step runs every frame before the base update.
		UpdateSortieScroll();
		base.Update();
	}

	public void UpdateSortieScroll()
	{
		// Each frame moves the bar 0.05 toward an end. From the player side anything above 0.3
		// goes on to the enemy side, and from the enemy side it takes 0.7 or below to go back.
		if( m_sortie_force_scroll == true )
		{
			// 前段か後段かで、そちらへスクロールさせる
			if( m_current_sortie == 0 )
			{
				// For example, on side 0 at 0.4 the bar gains 0.05 per frame and reaches 1 after
				// 12 frames, which switches the view to the enemy side.
				if( m_sortie_scroll.value > 0.3f )
				{
					m_sortie_scroll.value	+= 0.05f;
				}
				else
				{
					m_sortie_scroll.value	-= 0.05f;
				}
			}
			else if( m_current_sortie == 1 )
			{
				if( m_sortie_scroll.value > 0.7f )
				{
					m_sortie_scroll.value	+= 0.05f;
				}
				else
				{
					m_sortie_scroll.value	-= 0.05f;
				}
			}
			// Reaching an end fixes the side, stops the animation, refreshes power and wave count,
			// and shows or hides the wave button.
			if( m_sortie_scroll.value >= 1.0f )
			{
				m_sortie_scroll.value	= 1.0f;
				m_current_sortie		= 1;
				m_sortie_force_scroll	= false;
				UpdateFightingPower();
				UpdateWaveCount();
				if( m_is_enemy_wave_visible )
				{
					m_enemy_wave_list_button.gameObject.SetActive(true);
				}
			}
			else if( m_sortie_scroll.value <= 0.0f )
			{
				m_sortie_scroll.value	= 0.0f;
				m_current_sortie		= 0;
				m_sortie_force_scroll	= false;
				UpdateFightingPower();
				UpdateWaveCount();
				if( m_is_enemy_wave_visible )
				{
					m_enemy_wave_list_button.gameObject.SetActive(false);
				}
			}
		}
	}

	// ==============================================
	// ローカル関数
	//==============================================
	private List<SvShipAllData> GetSelectedList(SvShipAllData ship)
	{
		// 隊列ごとの選択リストを返す（出撃インデックスが隊列の基準値未満なら基準値にそろえる）
		var ship_data = DataTableManager.GetData<ClShipData>(ship.ship_id);

		// Side effect: front and middle ships below their base index are raised to 300 or 200, so
		// a ship at -1 enters with a valid base. Back ships keep their index, and any other line
		// type returns null.
		switch(ship_data.sortie_line_type)
		{
			case BTL_SORTIE_LINE_TYPE.FRONT:
				if(ship.sortie_index < 300)
				{
					ship.sortie_index = 300;
				}
				return m_selected_front;
			case BTL_SORTIE_LINE_TYPE.MIDDLE:
				if(ship.sortie_index < 200)
				{
					ship.sortie_index = 200;
				}
				return m_selected_center;
			case BTL_SORTIE_LINE_TYPE.BACK:
				return m_selected_back;
		}
		return null;
	}

	//出撃可能艦クリック時の処理
	private void OnClickPoolShipIcon(IconBase icon_base)
	{
		ShipIcon icon = (ShipIcon)icon_base;

		SvShipAllData poolShip = icon.m_sv_ship_all_data;

		// Clicking toggles: an unselected pool ship is added and a selected one is removed.
		if(GetSelectedList(poolShip).Contains(poolShip) == false)
		{
			// アイコンプール内のアイコンで未選択のものを選択済みにする
			if( IsHeroSet(poolShip) )
			{
				// A ship with a hero plays that hero's boarding voice; an empty ship plays the
				// select sound.
				HeroUtil.PlayHeroVoice(poolShip.soldiers[0].hero.hero_id, HERO_VOICE_ID.BOARDING);
			}
			else
			{
				SeManager.PlaySelect();
			}
			GetSelectedList(poolShip).Add(poolShip);

			var sortieShip = CreateIcon(poolShip, false, OnClickSelectedIcon, OnClickSelectedHeroIcon);
			// The new icon starts at the pool icon's world position, so the non-immediate relayout
			// tweens it into its slot.
			sortieShip.transform.position = icon.transform.position;

			m_selected_object_list.Add(sortieShip);
			icon.Selected = true;
			// The cursor is moved from the new ship to the first ship without a hero.
			SetSelectedCursor(poolShip);

			UpdateSelectedIcon(false);
		}
		else
		{
			//　選択済みアイコンをクリックしたことになるので、選択解除を行う
			int index = GetSelectedList(poolShip).FindIndex(o => o == poolShip);

			// The index must be the ship's position in its own line list, which is what
			// RemoveSelectedShip expects.
			RemoveSelectedShip(index, icon);
		}
		// The selected count changed, so the hero states, pool limits and counter are refreshed.
		UpdatePoolHeroIcon();
		UpdatePoolShipIcon();
		UpdateRemainCount();
	}

	//ヒーロアイコンクリック時の処理
	private void OnClickPoolHeroIcon(IconBase icon_base)
	{
		HeroIcon icon = (HeroIcon)icon_base;
		// Puts the hero on the cursor ship, or takes it off, through SetHeroToShip.
		SetHeroToShip(icon.UserData);

		UpdateRemainCount();
	}

	//船クリック時の処理（すでに選択済み船アイコンをクリックした場合の処理）
	private void OnClickSelectedIcon(SortieShip icon)
	{
		// A tap on the cursor ship removes it from the formation, using its pool position to find
		// the matching pool icon.
		if( icon.Selected == true )
		{
			// 選択スロットから削除
			int pool_index		= m_ship_pool.FindIndex(a => icon.m_sv_ship_all_data.key == a.key);
			int selected_index	= GetSelectedList(icon.m_sv_ship_all_data).FindIndex(a => icon.m_sv_ship_all_data.key == a.key);
			RemoveSelectedShip(selected_index, m_ship_pool_object_list[pool_index]);

			UpdatePoolShipIcon();
			UpdateRemainCount();
		}
		else if( IsHeroSet( icon.m_sv_ship_all_data ) )
		{
			// ヒーローの詰めかえ
			m_selected_ship = icon.m_sv_ship_all_data;
			// Otherwise the ship becomes the cursor and its own hero is passed to SetHeroToShip.
			// Since the hero is on the cursor ship, that takes the hero off.
			int tmp = m_hero_pool.FindIndex(o => o.user_hero_id == icon.m_sv_ship_all_data.soldiers[0].hero.user_hero_id);
			if(tmp != -1)
			{
				SetHeroToShip(m_hero_pool[tmp]);
				UpdateRemainCount();
			}
		}
		else
		{
			// 船を選択しただけ
			SeManager.PlaySelect();
			// A ship without a hero just receives the cursor.
			SetSelectedCursor(icon.m_sv_ship_all_data);
		}
	}

	//戦闘に参加するヒーローアイコンをタップした際の処理
	private void OnClickSelectedHeroIcon(HeroIcon icon)
	{
		// ユーザー艦ID格納（ヒーローと船の結びつけにはこのIDを使用する）
		m_selected_ship = m_ship_pool.Find(a => a.key == icon.UserData.user_ship_id);
		// クリックしたヒーローを参加ヒーローに差し替える
		int tmp = m_hero_pool.FindIndex(o => o.user_hero_id == icon.UserData.user_hero_id);
		// The tapped hero goes through SetHeroToShip with its own ship as the cursor, which takes
		// it off that ship.
		if( tmp != -1 )
		{
			SetHeroToShip( m_hero_pool[tmp] );
			UpdateRemainCount();
		}
	}

	//自動編成ボタン
	public void OnClickAutoSelect(GameObject go)
	{
		// Auto select asks for confirmation first; a NO leaves the formation untouched.
		SeManager.PlaySelect();
		UIDialogData dialog_message = new UIDialogData(Localization.Get("SORTIE_SELECT_CAPTION_AUTO_SELECT"), Localization.Get("SORTIE_SELECT_CONFIRM_AUTO_SELECT"), DialogBase.Type.NoYes, Localization.Get("DIALOG_BUTTON_YES"), Localization.Get("DIALOG_BUTTON_NO"));
		m_auto_select_dialog = DialogMessage.Open(dialog_message, null,
		(WindowResponse.Reply rep) =>
		{
			if( rep == WindowResponse.Reply.Accept )
			{
				// Nothing changes when SortieSelect.AutoSelect returns null.
				var auto_selected_ships = SortieSelect.AutoSelect(m_max, m_is_grandareana, !m_is_defence ? (int)QuestSelectWindow.Mode.ATTACK : (int)QuestSelectWindow.Mode.DEFENCE, m_ga_deck_index, m_is_guild_chain, m_is_event, m_is_gvg, m_gvg_location, m_gvg_deck_index, m_is_defence);
				if(auto_selected_ships == null) { return; }

				// The old formation icons are destroyed and all lists are cleared before the new
				// ships are added.
				foreach(var v in m_selected_object_list)
				{
					Destroy(v.gameObject);
				}

				m_selected_object_list.Clear();
				m_selected_front.Clear();
				m_selected_center.Clear();
				m_selected_back.Clear();
				m_selected_ship = null;

				foreach(var ship in auto_selected_ships)
				{
					// GetSelectedList gives front and middle ships at least their base index
					// before they are added.
					GetSelectedList(ship).Add(ship);
					m_selected_object_list.Add(CreateIcon(ship, false, OnClickSelectedIcon, OnClickSelectedHeroIcon));
				}

				// Each line is ordered by sortie_index so that the slots follow the auto-selected
				// indexes.
				m_selected_front.Sort((SvShipAllData a, SvShipAllData b) => { return a.sortie_index - b.sortie_index; });
				m_selected_center.Sort((SvShipAllData a, SvShipAllData b) => { return a.sortie_index - b.sortie_index; });
				m_selected_back.Sort((SvShipAllData a, SvShipAllData b) => { return a.sortie_index - b.sortie_index; });

				UpdateSelectedIcon(true);

				var selected_ships = GetSelectedAllShips();

				// The cursor goes to the first back-line ship when any ship is selected.
				SetSelectedCursor(selected_ships.Count <= 0 ? null : m_selected_back[0]);

				foreach(var ship_icon in m_ship_pool_object_list)
				{
					ship_icon.SetHeroIcon();

					if( ship_icon.m_hero_icon )
					{
						ReflectExpeditionHero(ship_icon.m_hero_icon.UserData);
					}
					
					// Pool Selected flags are rebuilt from the new formation by key.
					ship_icon.Selected = selected_ships.FindIndex(a => a.key == ship_icon.m_sv_ship_all_data.key) >= 0;
				}

				UpdatePoolShipIcon();
				UpdatePoolHeroIcon();
				UpdateRemainCount();
			}
		});
	}

	//アクションログボタン
	void OnClickLogButton(GameObject go)
	{
		// The argument 0 is passed through to the log window unchanged.
		GuildChainBattleLogWindow.CreateAndOpen(0);
	}


	//ギルドチェインランキングボタン
	void OnClickRankingButton(GameObject go)
	{
		RankingWindow.OpenGuildRanking(GuildRankingCountTypeDef.GUILD_CHAIN_POINT, 0);
	}

	//GvG戦ログボタン
	void OnClickGvgLogButton(GameObject go)
	{
		var gvg_log = GvGLogWindow.CreateAndOpenFullwindow();
		gvg_log.SetupBattleActionLog(m_gvg_location, m_is_defence);
	}


	// スクロールバーでスクロールしているか（ドラッグ操作ではない）
	void OnChangeSortieScroll()
	{
		// A bar movement that is not a drag starts the forced scroll handled in
		// UpdateSortieScroll.
		if(m_sortie_force_scroll == false && m_sortie_scroll_view.isDragging == false)
		{
			m_sortie_force_scroll = true;
		}

		// Reaching an end switches the side only when it differs from the current one, so the
		// refreshes run once per switch.
		if( m_sortie_scroll.value >= 1.0f )
		{
			m_sortie_scroll.value	= 1.0f;
			if(m_current_sortie == 0)
			{
				m_current_sortie = 1;
				UpdateFightingPower();
				UpdateWaveCount();
				if( m_is_enemy_wave_visible )
				{
					m_enemy_wave_list_button.gameObject.SetActive(true);
				}
			}
		}
		else if( m_sortie_scroll.value <= 0.0f )
		{
			m_sortie_scroll.value = 0.0f;
			if(m_current_sortie == 1)
			{
				m_current_sortie = 0;
				UpdateFightingPower();
				UpdateWaveCount();
				if( m_is_enemy_wave_visible )
				{
					m_enemy_wave_list_button.gameObject.SetActive(false);
				}
			}
		}
		// The ocean background follows the bar through the material's _ScrollPos.
		float ocean_value = m_sortie_scroll.value;
		m_bg_ocean.GetComponent<Renderer>().material.SetVector("_ScrollPos", new Vector4(ocean_value * OCEAN_SCROLL_VALUE, 0.0f, 0.0f, 0.0f));
	}

	//自艦隊・敵艦隊の表示を切り替える
	public void ChangeSortieShipsScroll(int tgt_value)
	{
		// Jumps straight to the requested side without animation; asking for the side already
		// shown only updates the ocean.
		if( m_current_sortie == 0 && tgt_value == 1 )
		{
			m_sortie_scroll.value = 1;
			m_current_sortie = 1;
			UpdateFightingPower();
			UpdateWaveCount();
			if( m_is_enemy_wave_visible )
			{
				m_enemy_wave_list_button.gameObject.SetActive(true);
			}
		}
		else if( m_current_sortie == 1 && tgt_value == 0 )
		{
			m_sortie_scroll.value = 0;
			m_current_sortie = 0;
			UpdateFightingPower();
			UpdateWaveCount();
			if( m_is_enemy_wave_visible )
			{
				m_enemy_wave_list_button.gameObject.SetActive(false);
			}
		}
		float ocean_value = m_sortie_scroll.value;
		m_bg_ocean.GetComponent<Renderer>().material.SetVector("_ScrollPos", new Vector4(ocean_value * OCEAN_SCROLL_VALUE, 0.0f, 0.0f, 0.0f));
	}

	private void UpdateRemainCount()
	{
		int cnt = GetSelectedShipCount();
		if( cnt >= m_max )
		{
			// The counter turns red once the limit is reached; for example, with m_max 6 a count
			// of 6 reads 6/6 in red.
			m_sortie_max_num.text = "[ff0000]" + cnt + "/" + m_max + "[-]";
		}
		else
		{
			m_sortie_max_num.text = cnt + "/" + m_max;
		}
		// Only going over the limit, as in 7/6, starts the pulsing scale tween. Otherwise any
		// tween is stopped and the scale reset to 1.
		if( cnt > m_max )
		{
			TweenScale tween = TweenScale.Begin(m_sortie_max_num.gameObject, 0.5f, Vector3.one * 1.5f);
			tween.value	= Vector3.one * 1.2f;
			tween.SetStartToCurrentValue();
			tween.style = UITweener.Style.PingPong;
		}
		else
		{
			TweenScale tween = m_sortie_max_num.gameObject.GetComponent<TweenScale>();
			if( tween != null )
			{
				tween.enabled = false;
				m_sortie_max_num.transform.localScale = Vector3.one;
			}
		}
		// Power is refreshed together with the count, since both depend on the selection.
		UpdateFightingPower();
	}

	private void UpdateFightingPower()
	{
		if(m_current_sortie == 0)
		{
			m_power_caption.text		= Localization.Get("SORTIE_SELECT_CAPTION_POWER");
			// In GvG a color bonus that raises power shows the base value and the gain separately.
			// For example, 1000 base and 1150 with bonus show 1000 and a gain of 150.
			if( m_is_gvg == true)
			{
				int init_power = FightingPower.CalcFightingPowerShipAll(GetSelectedAllShips().ToArray());
				int bonus_power = FightingPower.CalcFightingPowerShipAll(GetSelectedAllShips().ToArray(), GameWork.s_map_start_data.m_color_bonus);
				if( bonus_power > init_power)
				{
					m_power.gameObject.SetActive(false);
					m_color_bonus_obj.SetActive(true);
					string icon_spname = GetColorBonusIconName(GameWork.s_map_start_data.m_bonus_color_type);
					if (icon_spname != null && icon_spname.Length > 0)
					{
						m_color_bonus_icon.gameObject.SetActive(true);
						m_color_bonus_icon.spriteName = icon_spname;
					}
					else
					{
						m_color_bonus_icon.gameObject.SetActive(false);
					}
					m_bonus_base.text = init_power.ToString();
					m_bonus_up.text = string.Format(Localization.Get("GVG_SORTIE_COLOR_BONUS_UP"), (bonus_power - init_power));
				}
				else
				{
					m_color_bonus_obj.SetActive(false);
					m_power.gameObject.SetActive(true);
					m_power.text = bonus_power.ToString();
				}
			}
			else
			{
				m_power.text				= FightingPower.CalcFightingPowerShipAll(GetSelectedAllShips().ToArray()).ToString();
			}
		}
		else
		{
			// The enemy side shows the stored enemy powers in red.
			m_power_caption.text		= "[ff0000]" + Localization.Get("SORTIE_SELECT_CAPTION_POWER_ENEMY") + "[-]";
			if( m_is_gvg == true)
			{
				if( m_enemy_power_bonus > m_enemy_power)
				{
					m_power.gameObject.SetActive(false);
					m_color_bonus_obj.SetActive(true);
					string icon_spname = GetColorBonusIconName(GameWork.s_map_start_data.m_bonus_color_type);
					if (icon_spname != null && icon_spname.Length > 0)
					{
						m_color_bonus_icon.gameObject.SetActive(true);
						m_color_bonus_icon.spriteName = icon_spname;
					}
					else
					{
						m_color_bonus_icon.gameObject.SetActive(false);
					}
					m_bonus_base.text = "[ff0000]" + m_enemy_power + "[-]";
					m_bonus_up.text = string.Format(Localization.Get("GVG_SORTIE_COLOR_BONUS_UP"), (m_enemy_power_bonus - m_enemy_power));
				}
				else
				{
					m_color_bonus_obj.SetActive(false);
					m_power.gameObject.SetActive(true);
					m_power.text = "[ff0000]" + m_enemy_power + "[-]";
				}
			}
			else
			{
				m_power.text = "[ff0000]" + m_enemy_power + "[-]";
			}
		}
	}

	private void UpdateWaveCount()
	{
		if(m_enemy_wave_count == null)
		{
			return;
		}
		// The wave label shows only on the enemy side, for a round above 0, and when the label
		// exists.
		if(m_current_sortie != 0 && m_chain_count > 0 && m_enemy_wave_count_label != null)
		{
			m_enemy_wave_count_label.text = string.Format(Localization.Get("GULID_CHAIN_SORTIE_WAVE_COUNT"), m_chain_count);
			m_enemy_wave_count.SetActive(true);
		}
		else
		{
			m_enemy_wave_count.SetActive(false);
		}
	}

	private int GetSelectedShipCount()
	{
		// Counts all three lines; this is the number compared with m_max.
		return m_selected_front.Count + m_selected_center.Count + m_selected_back.Count;
	}

	private List<SvShipAllData>	GetSelectedAllShips()
	{
		// A fresh list each call, so callers may sort or keep it without touching the line lists.
		List<SvShipAllData>	ships	= new List<SvShipAllData>();
		ships.AddRange(m_selected_front);
		ships.AddRange(m_selected_center);
		ships.AddRange(m_selected_back);
		return ships;
	}

	//カーソル移動する
	private void SetSelectedCursor(SvShipAllData ship_data, bool remove = false)
	{
		// Nothing happens when no ship is selected or when editing is off.
		if(GetSelectedShipCount() == 0)
		{
			return;
		}

		//編成変更不可の場合はスルー
		if(m_is_editable == false)
		{
			return;
		}

		// カーソル移動処理
		// 指定艦から順に、ヒーローが配置されていない艦を探す

		if(ship_data != null)
		{
			// 編成から参照する場合
			var selected_ships = GetSelectedAllShips();
			// Starting at the given ship and wrapping around the whole selection, the search takes
			// the first ship without a hero. When removing, the ship being removed is skipped. For
			// example, with A (hero), B (none), C (hero), a tap on A moves the cursor to B.
			bool update = false;
			for(int i = 0; i < selected_ships.Count; i++)
			{
				if(selected_ships[i].key == ship_data.key)
				{
					for(int j = 0; j < selected_ships.Count; j++)
					{
						int next = 0;
						next = (i + j) % selected_ships.Count;

						if(remove == true && selected_ships[next] == ship_data)
						{
							continue;
						}

						if(IsHeroSet(selected_ships[next]))
						{
							continue;
						}
						
						ship_data = selected_ships[next];
						update = true;
						break;
					}
					
				}
				if(update == true) break;
			}

			// 全艦にヒーローが配置されている場合
			if(update == false)
			{
				// When every ship has a hero, the cursor goes to the first ship whose key differs
				// from the given one, or to the first ship if there is no current cursor.
				int i = 0;
				for(; i < selected_ships.Count; i++)
				{
					if( m_selected_ship == null || selected_ships[i].key != ship_data.key )
					{
						ship_data	= selected_ships[i];
						break;
					}
				}
				// If no such ship exists and more than one ship is selected, the cursor is
				// cleared.
				if(selected_ships.Count != 1 && i == selected_ships.Count)
				{
					ship_data = null;
				}
			}
		}

		// Exactly the cursor ship's icon is marked selected, and its color is passed to the hero
		// sort.
		for(int i = 0; i < m_selected_object_list.Count; i++)
		{
			m_selected_object_list[i].Selected = ship_data != null && m_selected_object_list[i].m_sv_ship_all_data.key == ship_data.key;
			if(m_selected_object_list[i].Selected)
			{
				m_hero_sort_list.SetShipColor(m_selected_object_list[i].m_sv_ship_all_data);
			}
		}
		// The hero list is sorted again, since the sort uses the cursor ship's color.
		HeroSortConditionChanged((int)m_hero_sort_condition);

		// Removing the last remaining ship clears the cursor.
		if(remove && m_selected_object_list.Count <= 1)
		{
			m_selected_ship = null;
		}
		else
		{
			m_selected_ship = ship_data;
		}

		UpdatePoolHeroIcon();
	}

	private void UpdatePoolHeroIcon()
	{
		// RefreshItem leads to HeroRefresh, the refresh callback passed in SetupInfo, for each
		// created hero icon.
		m_hero_content.RefreshItem();
	}

	private void UpdatePoolHeroIconOne(HeroIcon hero_icon)
	{
		// レンタルヒーロー配備制限チェック
		if(HeroUtil.IsRental(hero_icon.UserData))
		{
			// Rental restrictions are checked first; a blocked rental hero's click shows the
			// reason instead of selecting it, and no other rule is applied.
			hero_icon.SetActiveRentalUseNum(hero_icon.UserData.rental.use_cnt >= 0);
			var rental_reason = SortieSelect.GetUnableSelectRentalHeroReson(
				hero_icon.UserData,
				m_is_defence,
				GameWork.s_map_start_data.m_is_pvp_battle,
				m_is_grandareana,
				m_is_gvg
			);
			if(string.IsNullOrEmpty(rental_reason) == false)
			{
				hero_icon.Extend_UnableSelect(HeroIconExtend_UnableSelect.Situation.Rental);
				hero_icon.eventClicked = 
				(IconBase icon) =>
				{
					SingletonBase<UIInstantMessage>.Instance.Add(rental_reason);
				};
				hero_icon.SelectedNum = 0;
				hero_icon.SetGeneralCaption(string.Empty);
				return;
			}
		}

		// 艦隊にすでに選択されていた場合のみそれ用の表示を行う
		var selected = GetSelectedAllShips();

		// A hero already on a selected ship is shown as selected.
		if(selected.Find(a => a.key == hero_icon.UserData.user_ship_id) != null)
		{
			hero_icon.Extend_UnableSelect(HeroIconExtend_UnableSelect.Situation.None);
			hero_icon.SelectedNum = 1;
			hero_icon.SetGeneralCaption(string.Empty);
		}
		else
		{
			// With no cursor ship no other hero can be picked.
			if(m_selected_ship == null)
			{
				hero_icon.Extend_UnableSelect(HeroIconExtend_UnableSelect.Situation.SortieSelect);
				hero_icon.SelectedNum = 0;
				hero_icon.SetGeneralCaption(string.Empty);
			}
			else
			{
				// A hero matching one already in the formation is blocked.
				if(SortieSelect.HasSameHero(selected, hero_icon.UserData))
				{
					hero_icon.Extend_UnableSelect(HeroIconExtend_UnableSelect.Situation.SortieSelectSameHero);
					hero_icon.SelectedNum = 0;
					hero_icon.SetGeneralCaption(string.Empty);
				}
				else
				{
					// In grand arena a hero already set on another deck of the same mode is
					// blocked.
					if(m_is_grandareana && HeroUtil.IsSetAnotherDeck((int)(!m_is_defence ? QuestSelectWindow.Mode.ATTACK : QuestSelectWindow.Mode.DEFENCE), m_ga_deck_index, hero_icon.UserData.user_hero_id))
					{
						hero_icon.Extend_UnableSelect(HeroIconExtend_UnableSelect.Situation.AnotherDeck);
						hero_icon.SelectedNum = 0;
						hero_icon.SetGeneralCaption(string.Empty);
					}
					else
					{
						hero_icon.Extend_UnableSelect(HeroIconExtend_UnableSelect.Situation.None);
						hero_icon.SelectedNum = 0;
						// A hero whose ship is not in the pool has its user_ship_id set to 0 here,
						// so this display step also changes the hero data.
						if(hero_icon.UserData.user_ship_id != 0)
						{
							if(m_ship_pool.Find(a => a.key == hero_icon.UserData.user_ship_id) != null)
							{
								hero_icon.SetGeneralCaption(Localization.Get("HERO_ICON_ON_SHIP"));
							}
							else
							{
								// 存在しないユーザー艦ID、なので表示をキャンセルしておく
								hero_icon.UserData.user_ship_id = 0;
								hero_icon.SetGeneralCaption(string.Empty);
							}
						}
						else
						{
							hero_icon.SetGeneralCaption(string.Empty);
						}
					}
				}
			}
		}

		// Mode overlays are applied after the selection state: expedition gauges, used guild-chain
		// heroes, or the GvG deck and used-hero rules.
		if(m_is_expedition)
		{
			if(GameWork.s_btl_start_data.save_my_hero.ContainsKey(hero_icon.UserData.user_hero_id))
			{
				var save_hero = GameWork.s_btl_start_data.save_my_hero[hero_icon.UserData.user_hero_id];

				if(save_hero.hp == 0)
				{
					hero_icon.SetDefeat();
				}
				else
				{
					var skill_data = BaseDataManager.GetBaseData().heroSkillList[hero_icon.SvData.skill_data[0].skill_id];
					float skill_rate = SetSkillRate( skill_data, save_hero );
					float hp_rate    = save_hero.hp / 1000f;

					hero_icon.SetHPSkill( hp_rate, skill_rate );
				}
			}
			else
			{
				hero_icon.SetHPSkill(1f, 0f);
			}
		}
		else if(m_is_guild_chain)
		{
			// A used guild-chain hero is blocked even if a rule above left it selectable.
			if(GameWork.s_btl_start_data.guild_chain_used_hero.Contains(hero_icon.UserData.user_hero_id))
			{
				hero_icon.Extend_UnableSelect(HeroIconExtend_UnableSelect.Situation.GuildChainSortie);
			}
		}
		else if( m_is_gvg )
		{
			// GvG defence blocks heroes set on another deck at this location, and attack blocks
			// used heroes.
			if( m_is_defence == true )
			{
				if( GvGUtil.IsSetOtherGvgDeckHero(hero_icon.UserData.user_hero_id, m_gvg_location, m_gvg_deck_index) )
				{
					hero_icon.Extend_UnableSelect(HeroIconExtend_UnableSelect.Situation.GvgDeck);
				}
			}
			else if( GameWork.s_btl_start_data.gvg_used_hero.Contains(hero_icon.UserData.user_hero_id) )
			{
				hero_icon.Extend_UnableSelect(HeroIconExtend_UnableSelect.Situation.GvgSortie);
			}
		}
	}

	private void UpdatePoolShipIcon()
	{
		// 現在の選択数が最大値に達している場合、選択状態になっていない艦の選択不能状態にする
		bool limit = false;
		// Once the limit is reached every unselected ship is blocked.
		if(GetSelectedShipCount() >= m_max)
		{
			limit = true;
		}
		// Filled only for GvG defence, where ships on other decks at this location are blocked.
		HashSet<long> deck_shipids = new HashSet<long>();
		if( m_is_gvg )
		{
			if( m_is_defence == true )
			{
				deck_shipids = GvGUtil.OtherGvgDeckShipIdList(m_gvg_location, m_gvg_deck_index);
			}
		}
		foreach(var icon in m_ship_pool_object_list)
		{
			var situation =  ShipIconExtend_UnableSelect.Situation.None;

			// Priority: the limit, then a full line from CheckSelectAdd, then other-deck or GvG
			// rules.
			if(limit && icon.Selected == false)
			{
				situation = ShipIconExtend_UnableSelect.Situation.SortieSelectNoMore;
			}
			else if(icon.Selected == false && CheckSelectAdd(icon.m_sv_ship_all_data) == false)
			{
				situation = ShipIconExtend_UnableSelect.Situation.SortieSelectNoMoreType;
			}
			else
			{
				// 他の艦隊ですでに使われている場合
				if(m_is_grandareana)
				{
					if( ShipUtil.IsSetAnotherDeck((int)(!m_is_defence ? QuestSelectWindow.Mode.ATTACK : QuestSelectWindow.Mode.DEFENCE), m_ga_deck_index, icon.m_sv_ship_all_data.key))
					{
						situation = ShipIconExtend_UnableSelect.Situation.AnotherDeck;
					}
				}
				else if(m_is_gvg)
				{
					if( m_is_defence == true && deck_shipids.Contains(icon.m_sv_ship_all_data.key) )
					{
						situation = ShipIconExtend_UnableSelect.Situation.GvgDeck;
					}
					// GvGで使用済みの場合
					else if( m_is_defence == false &&
						ShipUtil.IsMotherShip(icon.m_sv_ship_all_data.ship_id) == false && 
						GameWork.s_btl_start_data.gvg_used_ship.Contains(icon.m_sv_ship_all_data.key))
					{ 
						situation = ShipIconExtend_UnableSelect.Situation.GvgSortie;
					}
				}
			}

			// Each icon's state is written once per call, after every rule has been checked.
			icon.Extend_UnableSelect(situation);
			icon.SetHeroIcon();

			if(icon.m_hero_icon)
			{
				ReflectExpeditionHero(icon.m_hero_icon.UserData);
				// ReflectExpeditionHero may have taken the hero off and refreshed the icon, so the
				// hero icon is checked again before the GvG pass.
				if(icon.m_hero_icon != null)
				{
					ReflectGvGHero(icon.m_hero_icon.UserData);
				}
			}
		}
	}

	//Tween使って、移動させる
	private void MovePositionSmooth( Transform t, Vector3 target, bool immediate )
	{
		// Tweens in world space over 0.25 s, starting from the current position.
		if(immediate)
		{
			t.position	= target;
		}
		else
		{
			TweenPosition tween = TweenPosition.Begin(t.gameObject, 0.25f, target);
			tween.worldSpace	= true;
			tween.value			= t.position;
			tween.SetStartToCurrentValue();
			tween.method		= UITweener.Method.EaseInOut;
		}
	}

	//選択艦アイコンの配置を更新する
	private void UpdateSelectedIcon(bool immediate)
	{
		// Each line is placed with its own slots and layout table.
		UpdateSelectedIcon(m_selected_back,		m_player_back,	m_player_back_null_pos,		immediate);
		UpdateSelectedIcon(m_selected_center,	m_player_center,m_player_center_null_pos,	immediate);
		UpdateSelectedIcon(m_selected_front,	m_player_front,	m_player_front_null_pos,	immediate);
	}

	//選択艦アイコンを隊列内の位置へ移動させる
	private void UpdateSelectedIcon(List<SvShipAllData> ships, Transform[] parents, ShipPosition[] positions, bool immediate)
	{
		// Ship i's icon is parented under slot i and moved to the slot origin, then the slot
		// itself moves to positions[count - 1].pos[i]. For example, two center ships use layout 1,
		// positions 0 and 1.
		for(int i = 0; i < ships.Count; i++)
		{
			// 指定艦のアイコンを取得
			SortieShip sortie_ship = m_selected_object_list.Find(a => ships[i].key == a.m_sv_ship_all_data.key);
			Transform t = sortie_ship.transform;
			// Slots are shared per index, so a line needs at least as many slot parents and
			// layouts as it has ships.
			t.parent = parents[i];
			t.localScale = Vector3.one;
			if(immediate)
			{
				t.localPosition = Vector3.zero;
			}
			else
			{
				TweenPosition tween = TweenPosition.Begin(t.gameObject, 0.25f, Vector3.zero);
				tween.worldSpace = false;
				tween.value = t.localPosition;
				tween.SetStartToCurrentValue();
				tween.method = UITweener.Method.EaseInOut;
			}
			// Moving the slot rather than the icon rearranges the whole line when its ship count
			// changes.
			MovePositionSmooth(parents[i], positions[ships.Count - 1].pos[i].position, immediate);
		}
	}

	// 巨大敵か
	private bool IsHugeEnemy(SvShipAllData[] enemies)
	{
		// True if any ship is a MONSTER or FORT, or if a NORMAL ship is the only ship; one normal
		// ship counts as huge, while two do not.
		foreach(var enemy in enemies)
		{
			ClShipData ship_data = DataTableManager.GetData<ClShipData>(enemy.ship_id);
			if(ship_data.ship_type == BTL_SHIP_TYPE.MONSTER || ship_data.ship_type == BTL_SHIP_TYPE.FORT || (ship_data.ship_type == BTL_SHIP_TYPE.NORMAL && enemies.Length == 1))
			{
				return true;
			}
		}
		return false;
	}
	// 艦隊か
	private bool IsFleet(SvShipAllData[] enemies)
	{
		// False as soon as any MONSTER or FORT appears; unlike IsHugeEnemy, a lone NORMAL ship
		// counts as a fleet.
		foreach(var enemy in enemies)
		{
			ClShipData ship_data = DataTableManager.GetData<ClShipData>(enemy.ship_id);
			if(ship_data.ship_type == BTL_SHIP_TYPE.MONSTER || ship_data.ship_type == BTL_SHIP_TYPE.FORT)
			{
				return false;
			}
		}
		return true;
	}

	//巨大敵を表示する
	private void SetHugeEnemyIcon(SvShipAllData[] enemies)
	{
		// The normal line roots are hidden; activating the huge root is left to the caller.
		for(int i = 0; i < m_enemy_normal_root.Length; i++)
		{
			m_enemy_normal_root[i].SetActive(false);
		}

		foreach(var enemy in enemies)
		{
			ClShipData ship_data = DataTableManager.GetData<ClShipData>(enemy.ship_id);
			// The first MONSTER, FORT or NORMAL ship supplies the name and texture; other types
			// are skipped.
			if(ship_data.ship_type == BTL_SHIP_TYPE.MONSTER || ship_data.ship_type == BTL_SHIP_TYPE.FORT || ship_data.ship_type == BTL_SHIP_TYPE.NORMAL)
			{
				m_enemy_label.text = BaseDataManager.GetBaseData().shipList[enemy.ship_id].ship_name;
				m_enemy_huge_texture.SetTexture(ShipBase.GetShipTexturePath(enemy.ship_id, enemy.level));
				return;
			}
		}
	}

	//敵編成情報を表示する
	private void SetEnemyIcon(SvShipAllData[] enemies)
	{
		// Per-line counters give each enemy the next free slot of its line.
		int back			= 0;
		int center			= 0;
		int front			= 0;

		m_enemy_label.text = Localization.Get("SORTIE_SELECT_CAPTION_ENEMY_SHIPS");
		// The huge view is hidden because this method draws a fleet.
		m_enemy_huge_root.SetActive(false);

		for(int i = 0; i < enemies.Length; i++)
		{
			ClShipData ship_data = DataTableManager.GetData<ClShipData>(enemies[i].ship_id);
			// Enemy icons are created reversed and without click handlers, and are added to
			// m_enemy_object_list, which UpdateEnemyShips clears.
			SortieShip	icon = CreateIcon(enemies[i], true, null, null);
			m_enemy_object_list.Add(icon);
			Transform t = icon.transform;
			switch(ship_data.sortie_line_type)
			{
				case BTL_SORTIE_LINE_TYPE.BACK:
					// A line with more ships than slots stacks the extra ships on slot 0 and logs
					// an error; only the back line also pauses the editor through Debug.Break.
					if(back < m_enemy_back.Length)
					{
						t.parent = m_enemy_back[back];
						++back;
					}
					else
					{
						t.parent = m_enemy_back[0];
						Debug.LogError("規定数以上の船が設定されています");
						Debug.Break();
					}
					break;
				case BTL_SORTIE_LINE_TYPE.MIDDLE:
					if(center < m_enemy_center.Length)
					{
						t.parent = m_enemy_center[center];
						++center;
					}
					else
					{
						t.parent = m_enemy_center[0];
						Debug.LogError("規定数以上の船が設定されています");
					}
					break;
				case BTL_SORTIE_LINE_TYPE.FRONT:
					if(front < m_enemy_front.Length)
					{
						t.parent = m_enemy_front[front];
						++front;
					}
					else
					{
						t.parent = m_enemy_front[0];
						Debug.LogError("規定数以上の船が設定されています");
					}
					break;
			}
			t.localScale = Vector3.one;
			t.localPosition = Vector3.zero;
		}

		// After placement each used slot moves to the layout for its line's ship count.
		for(int i = 0; i < back; i++)
		{
			m_enemy_back[i].position = m_enemy_back_null_pos[back - 1].pos[i].position;
		}
		for(int i = 0; i < center; i++)
		{
			m_enemy_center[i].position = m_enemy_center_null_pos[center - 1].pos[i].position;
		}
		for(int i = 0; i < front; i++)
		{
			m_enemy_front[i].position = m_enemy_front_null_pos[front - 1].pos[i].position;
		}
	}

	//指定艦の隊列に空きがあるか
	private bool CheckSelectAdd(SvShipAllData ship)
	{
		// Occupancy is read from the slots' children in the scene, not from the lists.
		// DestroyAfterTween detaches a removed icon at once, so its slot counts as free right
		// away.
		var ship_data = DataTableManager.GetData<ClShipData>(ship.ship_id);
		Transform[] list = null;
		int list_max = 0;

		switch(ship_data.sortie_line_type)
		{
			case BTL_SORTIE_LINE_TYPE.BACK:
				list = m_player_back;
				list_max = m_player_back.Length;
				break;
			case BTL_SORTIE_LINE_TYPE.MIDDLE:
				list = m_player_center;
				list_max = m_player_center.Length;
				break;
			case BTL_SORTIE_LINE_TYPE.FRONT:
				list = m_player_front;
				list_max = m_player_front.Length;
				break;
		}

		if(list != null)
		{
			int cnt = 0;
			foreach( var v in list )
			{
				if( v.childCount != 0 )
				{
					++cnt;
				}
			}
			// Full when every slot has a child; an unknown line type returns false.
			if( cnt >= list_max )
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		return false;
	}

	private bool IsHeroSet( SvShipAllData ship )
	{
		// Only the first soldier is checked, and a hero_id of 0 means no hero.
		if(ship.soldiers != null && ship.soldiers.Length > 0 && ship.soldiers[0].hero.hero_id != 0)
		{
			return true;
		}
		return false;
	}

	private void DestroyAfterTween(GameObject go, Vector3 pos)
	{
		// Button scaling is turned off so that it does not fight the tweens.
		UIButtonScale scale = go.GetComponent<UIButtonScale>();
		if(scale != null)
		{
			scale.enabled = false;
		}
		// Detaching at once frees the slot for CheckSelectAdd and the layout before the object is
		// destroyed.
		go.transform.parent = null;
		TweenPosition tween = TweenPosition.Begin(go, 0.25f, pos);
		tween.worldSpace = true;
		tween.value = go.transform.position;
		tween.SetStartToCurrentValue();
		// The object is destroyed when the 0.25 s move finishes; the 0.2 s fade ends before that.
		tween.SetOnFinished(new EventDelegate(delegate()
		{
			Destroy(go);
		}));

		TweenAlpha tweenAlpha = TweenAlpha.Begin(go, 0.2f, 0.0f);
		tweenAlpha.value = 1.0f;
		tweenAlpha.SetStartToCurrentValue();
	}

	private void RemoveSelectedShip(int index, ShipIcon icon)		// index : GetSelectedList(ship)内の要素数
	{
		// The index must point into this ship's own line list.
		var selected_ships = GetSelectedList(icon.m_sv_ship_all_data);
		var clShip = DataTableManager.GetData<ClShipData>(selected_ships[index].ship_id);

		SeManager.PlayCancel();
		// The cursor moves first while the ship is still listed, and remove = true skips it in the
		// search.
		SetSelectedCursor(selected_ships[index], true);
		// 選択済みアイコンから除去し
		int selected_object_index	= m_selected_object_list.FindIndex(a => a.m_sv_ship_all_data.key == selected_ships[index].key);
		// The icon flies back to the pool icon's position before being destroyed.
		DestroyAfterTween(m_selected_object_list[selected_object_index].gameObject, icon.transform.position);
		m_selected_object_list.RemoveAt(selected_object_index);

		// ユーザー所有艦からも除去する
		selected_ships.RemoveAt(index);

		// The pool icon is deselected and the remaining ships move up to their new slots.
		icon.Selected = false;
		UpdateSelectedIcon(false);
	}

	private void SetHeroToShip(SvUserHeroData hero)
	{
		// Two phases: first the hero is taken off the ship it is on, then it is put on the cursor
		// ship if allowed.
		int			pool_index			= -1;
		SvShipAllData	selected_ship	= null;										// 出撃艦選択
		// user_ship_id 0 means the hero is on no ship and goes straight to the second phase.
		if(hero.user_ship_id != 0)													// 他船に配属されているのを外す処理の準備
		{
			pool_index = m_ship_pool.FindIndex(o => o.key == hero.user_ship_id);	// 艦隊一覧
			// GetSelectedList may raise the ship's index to its line base as a side effect.
			selected_ship	= GetSelectedList(m_ship_pool[pool_index]).Find(o => o.key == hero.user_ship_id);
			// 元艦のユーザーヒーローデータを削除
			UserDataManager.RemoveHeroFromShip(hero.user_ship_id, hero);
			// A hero taken from an unselected ship is simply removed, and the method ends.
			if(selected_ship == null)	// 出撃艦に選択されていない艦に配属されていた場合
			{
				m_ship_pool_object_list[pool_index].SetHeroIcon();
				UpdatePoolHeroIcon();
				SeManager.PlayCancel();
				return;
			}
			else if(m_selected_ship == null || selected_ship == m_selected_ship) // 艦が選択されていない場合 OR 同じ艦を選択した場合
			{
				// 出撃艦選択
				m_selected_object_list.Find(o => o.m_sv_ship_all_data.key == selected_ship.key).SetHero(null, m_is_grandareana);
				// 艦隊一覧
				int index = m_ship_pool.FindIndex(o => o.key == selected_ship.key);
				m_ship_pool_object_list[index].SetHeroIcon();

				// Taking a hero off the cursor ship, or off any ship while there is no cursor,
				// only removes it. The cursor then moves to a ship without a hero.
				if(m_selected_ship != null)
				{
					if(IsHeroSet(m_selected_ship) == false)
					{
						SetSelectedCursor(m_selected_ship);
					}
					else
					{
						SetSelectedCursor(selected_ship);
					}
				}
				else
				{
					SetSelectedCursor(selected_ship);
				}

				SeManager.PlayCancel();
				return;
			}
			else		// 別の艦を選択した後のヒーロー選択の場合
			{
				// Coming from another selected ship, that ship's icons are cleared and the hero
				// goes on to the cursor ship below.
				if(selected_ship != null)
				{
					// 出撃艦選択
					m_selected_object_list.Find(o => o.m_sv_ship_all_data.key == selected_ship.key).SetHero(null, m_is_grandareana);
					// 艦隊一覧
					int index = m_ship_pool.FindIndex(o => o.key == selected_ship.key);
					m_ship_pool_object_list[index].SetHeroIcon();
				}
				else if(pool_index != -1)
				{
					m_ship_pool_object_list[pool_index].SetHeroIcon();
					// 遠征状態を反映
					if(m_ship_pool_object_list[pool_index].m_hero_icon)
					{
						ReflectExpeditionHero(m_ship_pool_object_list[pool_index].m_hero_icon.UserData);
					}
				}
			}
		}

		// The hero is placed only with a cursor ship and when SimFunc.IsPossibleHeroSetShip allows
		// it.
		if(m_selected_ship != null && SimFunc.IsPossibleHeroSetShip(hero.user_hero_id, m_selected_ship.key))
		{
			// A hero already on the cursor ship is taken off first and its icons cleared.
			if(IsHeroSet(m_selected_ship))
			{
				// 置き換え
				int old_hero_index = m_hero_pool.FindIndex(o => m_selected_ship.soldiers[0].hero.user_hero_id == o.user_hero_id);
				if(old_hero_index != -1)
				{
					// 元のキャラクターを格納していた船を特定
					int ship_index = m_ship_pool.FindIndex(o => o.key == m_hero_pool[old_hero_index].user_ship_id);
					// 元のキャラクター参照削除
					UserDataManager.RemoveHeroFromShip(m_hero_pool[old_hero_index].user_ship_id, m_hero_pool[old_hero_index]);
					
					if(ship_index != -1)
					{
						// 元の船アイコンも変化
						// 艦隊一覧
						m_ship_pool_object_list[ship_index].SetHeroIcon();
						// 出撃艦選択
						m_selected_object_list.Find(o => o.m_sv_ship_all_data.key == m_selected_ship.key).SetHero(null, m_is_grandareana);
					}
				}
			}

			// 重複情報を解除
			SortieSelect.DropSameHero(m_ship_pool, hero);

			// ユーザーヒーローデータを選択した船に格納
			UserDataManager.InsertHeroToShip(m_selected_ship.key, hero, null);

			// 出撃させる船にアイコンを追加
			SortieShip sortie_ship = m_selected_object_list.Find(o => o.m_sv_ship_all_data.key == m_selected_ship.key);

			// The formation icon gets the new soldiers; expedition gauges are then reapplied
			// unless both grand arena and defence are set.
			if(sortie_ship != null)
			{
				sortie_ship.SetHero(m_selected_ship.soldiers, m_is_grandareana);

				// 遠征データ取得済みの場合にのみ、スキルゲージ割合とHPを再取得（遠征以外の場合はデータがなく、デフォルトに設定される値のままになる）
				if( GameWork.s_btl_start_data != null && ( !m_is_grandareana || !m_is_defence ) )
				{
					// An empty save_my_hero means no expedition state exists, so the default
					// gauges stay.
					if(GameWork.s_btl_start_data.save_my_hero.Count != 0)
					{
						if(GameWork.s_btl_start_data.save_my_hero.ContainsKey(hero.user_hero_id))
						{
							var save_hero = GameWork.s_btl_start_data.save_my_hero[hero.user_hero_id];
							var skill_data = BaseDataManager.GetBaseData().heroSkillList[sortie_ship.m_hero_icon.SvData.skill_data[0].skill_id];

							float skill_rate = SetSkillRate( skill_data, save_hero );

							float hp_rate    = save_hero.hp / 1000f;

							sortie_ship.m_hero_icon.SetHPSkill( hp_rate, skill_rate );
						}
						else
						{
							sortie_ship.m_hero_icon.SetHPSkill( 1f, 0f );
						}
					}
				}
			}

			// After a placement the pool is refreshed and the cursor moves on to the next ship
			// without a hero.
			UpdatePoolShipIcon();
			HeroUtil.PlayHeroVoice(hero.hero_id, HERO_VOICE_ID.BOARDING);
			SetSelectedCursor(m_selected_ship);
		}
		else
		{
			// If placement is refused, the cursor returns to the ship the hero came from, if any.
			if( selected_ship != null )
			{
				m_selected_ship = selected_ship;
			}
			SetSelectedCursor(m_selected_ship);
			SeManager.PlayCancel();
		}
	}

	private SortieShip CreateIcon(SvShipAllData ship, bool reverse, Action<SortieShip> click, Action<HeroIcon> click_hero)
	{
		// The grand arena flag and the handlers are passed to the icon's SetData.
		SortieShip obj = SortieShip.Create();
		obj.SetData(ship, m_is_grandareana, click, null, click_hero);
		// Enemy icons pass true to face the other way.
		obj.SetReverse(reverse);
		
		return obj;
	}
	private ShipIcon CreateShipIcon(SvShipAllData ship, bool selected, Transform parent, Action<IconBase> click)
	{
		// Pool icons show their hero and, in expeditions, the saved gauge.
		ShipIcon icon = ShipIcon.Create();
		icon.SetShip(ship, true);
		icon.SetHeroIcon();
		if(icon.m_hero_icon)
		{
			ReflectExpeditionHero(icon.m_hero_icon.UserData);
		}
		icon.Selected				= selected;
		icon.eventClicked			= click;
		icon.Extend_TouchInfoFrame();

		// A null parent leaves the icon where ShipIcon.Create put it.
		if( parent != null )
		{
			GameObject go			= icon.gameObject;
			Transform t				= go.transform;
			t.parent				= parent;
			t.localPosition			= Vector3.zero;
			t.localRotation			= Quaternion.identity;
			t.localScale			= Vector3.one;
		}
		return icon;
	}

	//ヒーローリストのスクロール時に呼ばれるActionIN
	private void HeroScrollIn(int index, Transform t)
	{
		// Called when the dynamic list shows item index; the icon is rebound to that entry of
		// m_hero_pool.
		HeroIcon hero_icon = t.GetComponent<HeroIcon>();
		SvUserHeroData user_hero = m_hero_pool[index];
		// Turning the object off and on resets it before it is bound to a new hero.
		hero_icon.gameObject.SetActive(false);
		hero_icon.gameObject.SetActive(true);
		// Travel points are 0 where IsTravelPoint is false.
		int travel_point = IsTravelPoint() == false ? 0 : HeroUtil.GetEventSpecialPoint(user_hero.hero_id);
		float travel_point_Exp = IsTravelPoint() == false ? 0 : HeroUtil.GetEventSpecialExp(user_hero.hero_id);
		hero_icon.SetHero(user_hero, HeroUtil.IsAwoken(user_hero.hero_id), travel_point, travel_point_Exp, true);

		hero_icon.SelectMode		= HeroIcon.Marker.Single;
		hero_icon.eventClicked		= OnClickPoolHeroIcon;
		hero_icon.Extend_TouchInfoFrame();
		hero_icon.RentalVisible = true;
		UpdatePoolHeroIconOne(hero_icon);
	}
	//UnitOut時
	private void HeroScrollOut(int index, Transform t)
	{

	}
	//アイコンプールのリフレッシュ時に呼ばれるアクション
	private void HeroRefresh(int index, Transform t)
	{
		//表示ユニット時にのみ存在する
		HeroIcon hero_icon = t.GetComponent<HeroIcon>();
		SvUserHeroData user_hero = m_hero_pool[index];
		// After a sort the same slot may hold a different hero, so it is rebound only when the id
		// changed. The selection state is always applied again.
		if( hero_icon.UserData.user_hero_id != user_hero.user_hero_id )
		{
			hero_icon.gameObject.SetActive(false);
			hero_icon.gameObject.SetActive(true);
			int travel_point = IsTravelPoint() == false ? 0 : HeroUtil.GetEventSpecialPoint(user_hero.hero_id);
			float travel_point_Exp = IsTravelPoint() == false ? 0 : HeroUtil.GetEventSpecialExp(user_hero.hero_id);
			hero_icon.SetHero(user_hero, HeroUtil.IsAwoken(user_hero.hero_id), travel_point, travel_point_Exp, true);
		}
		UpdatePoolHeroIconOne(hero_icon);
	}

	private void CreateSortList(Type type, Transform root, int group, Action<int> changed)
	{
		int index = 0;
		// One FilterTypeButton per enum name, labeled through Localization with the name itself;
		// the first button shown starts on.
		string[] names = Enum.GetNames(type);

		foreach( var name in names )
		{
			// イベントポイント表示切り替え
			if( type == typeof(SortListHeroSortieSelect.HeroSortCondition) &&
				m_is_event == false &&
				name == "SORT_CONDITION_HERO_EVENT" )
			{
				continue;
			}

			GameObject go			= SceneManager.Instantiate(m_filter_type) as GameObject;
			Transform t				= go.transform;
			t.parent				= root;
			t.localPosition			= Vector3.zero;
			t.localRotation			= Quaternion.identity;
			t.localScale			= Vector3.one;

			FilterTypeButton filter = go.GetComponent<FilterTypeButton>();
			filter.Set(Localization.Get(name), group, index, index == 0, changed);

			// Skipped names do not advance the index, so it counts the buttons actually shown.
			index++;
		}
	}

	private void CreateEnemyWaveList(Transform root, int group, Action<int> changed)
	{
		// 辞書内の敵ウェーブ分のボタンを生成する
		foreach(KeyValuePair<int, SvGuildChainRoundData> round_pair in m_enemy_wave_ship_list)
		{
			// The dictionary key is the round, used in the label and as the button index.
			int round = round_pair.Key;
			SvShipAllData[] enemy_ships = round_pair.Value.party;
			GameObject go = SceneManager.Instantiate(m_enemy_wave_button) as GameObject;
			Transform t = go.transform;
			t.parent = root;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;

			EnemyListButton enemy_wave_list_button = go.GetComponent<EnemyListButton>();
			string count = string.Format(Localization.Get("GULID_CHAIN_SORTIE_ENEMY_WAVE_COUNT"), round);
			bool fleet = false;
			bool special = false;
			// A boss round is marked special in GvG and fleet otherwise.
			if(round_pair.Value.is_boss == 1 && m_is_gvg)
			{
				special = true;
			}
			else if(round_pair.Value.is_boss == 1)
			{
				fleet = true;
			}
			// GvG powers include the color-bonus factors; the button for round 0 starts on.
			if( m_is_gvg == true)
			{
				enemy_wave_list_button.Set(count, FightingPower.CalcFightingPowerShipAll(enemy_ships, GameWork.s_map_start_data.m_color_bonus), fleet, special, group, round, round == 0, changed);
			}
			else
			{
				enemy_wave_list_button.Set(count, FightingPower.CalcFightingPowerShipAll(enemy_ships), fleet, special, group, round, round == 0, changed);
			}
		}
	}

	// 画面の初期設定を行う
	public void SetupInfo(List<SvShipAllData> pool, List<SvShipAllData> selected, int max_sortie, bool is_defence, bool is_grandareana, int ga_deck_index, bool is_guild_chain = false, bool is_gvg = false, int gvg_location = -1, int gvg_deck_index = -1)
	{
		// The mode flags are set first, since every later step branches on them.
		m_is_defence = is_defence;
		m_is_grandareana = is_grandareana;
		m_is_guild_chain = is_guild_chain;
		m_is_gvg = is_gvg;
		m_gvg_location = gvg_location;
		m_gvg_deck_index = gvg_deck_index;
		m_ga_deck_index = ga_deck_index;

		//ヘルパー情報の表示をクリアする
		m_friend_level.text = string.Empty;
		m_friend_name.text = string.Empty;

		m_is_event = false;
		// Only a plain quest (not grand arena, defence or PvP) can be an event, which shows the
		// event sort button.
		if (m_is_grandareana == false && m_is_defence == false && GameWork.s_map_start_data.m_is_pvp_battle == false)
		{
			var quest = QuestUtil.GetLastBaseQuest();
			if (quest != null && QuestUtil.IsEventQuest(quest.id))
			{
				m_is_event = true;
			}
		}

		// GvGのギルドチェインのときはis_gvgフラグを立てる
		if(GameWork.s_map_start_data.m_is_gvg_chain_battle == true && GameWork.s_map_start_data.m_is_pvp_battle == false && m_is_grandareana == false && m_is_guild_chain == false)
		{
			// A GvG chain battle outside PvP, grand arena and guild chain is treated as GvG,
			// taking its location from the map start data when none was passed.
			m_is_gvg = true;
			if( m_gvg_location == -1)
			{
				m_gvg_location = GameWork.s_map_start_data.m_gvg_location;
			}
		}

		m_sortie_num_caption.text = Localization.Get("SORTIE_SELECT_CAPTION_SORTIE_NUM");

		// Each mode sets up its own button captions, stamina display, scroll and menus.
		if (m_is_grandareana == true)
		{
			m_single_start_button_caption.text = Localization.Get(m_is_defence == false ? "SORTIE_SELECT_CAPTION_ATTACK_SETTING_BUTTON" : "SORTIE_SELECT_CAPTION_DEFENCE_SETTING_BUTTON");
			m_start_button_caption.gameObject.SetActive(false);
			m_start_button_stamina.gameObject.SetActive(false);
			m_sortie_scroll_view.enabled = false;
			m_sortie_scroll.enabled = false;
			m_diagram.SetActive(true);
			m_ga_deck.SetActive(true);
			m_ga_deck_label.text = string.Format(Localization.Get("SORTIE_SELECT_CAPTION_GA_DECK"), ga_deck_index + 1);
			m_start_button_base.normalSprite = "common_button_20";
		}
		else if( m_is_gvg == true)
		{
			if( m_is_defence == true )
			{
				m_single_start_button_caption.text = Localization.Get("SORTIE_SELECT_CAPTION_DEFENCE_SETTING_BUTTON");
				m_start_button_caption.gameObject.SetActive(false);
				m_start_button_stamina.gameObject.SetActive(false);
				m_sortie_scroll_view.enabled = false;
				m_sortie_scroll.enabled = false;
				m_campaign_parts.gameObject.SetActive(false);
				m_start_button_base.normalSprite = "common_button_20";
				m_gvg_menu.gameObject.SetActive(true);
				m_diagram.SetActive(true);
			}
			else
			{
				m_is_enemy_wave_visible = true;
				m_start_button_caption.text = Localization.Get("SORTIE_SELECT_CAPTION_START_BUTTON");
				m_single_start_button_caption.gameObject.SetActive(false);
				m_campaign_parts.gameObject.SetActive(false);
				// GvGの時間外であれば、ボタンを押せないようにする
				if( ((GvGMain)SingletonBase<SceneObject>.Instance).GvGData.PhaseId != 2 )
				{
					// The start button is disabled unless the GvG phase id is 2.
					m_start_button_base.isEnabled = false;
				}
				m_gvg_menu.gameObject.SetActive(true);
				m_diagram.SetActive(true);
			}
		}
		else if (m_is_defence == true)
		{
			m_single_start_button_caption.text = Localization.Get("SORTIE_SELECT_CAPTION_DEFENCE_SETTING_BUTTON");
			m_start_button_caption.gameObject.SetActive(false);
			m_start_button_stamina.gameObject.SetActive(false);
			m_sortie_scroll_view.enabled = false;
			m_sortie_scroll.enabled = false;
			m_defense_menu.SetActive(false);
			m_diagram.SetActive(true);
			m_campaign_parts.gameObject.SetActive(false);
			m_start_button_base.normalSprite = "common_button_20";
		}
		else if(m_is_guild_chain == true)
		{
			m_is_enemy_wave_visible = true;
			m_start_button_caption.text 		= Localization.Get("SORTIE_SELECT_CAPTION_START_BUTTON");
			m_single_start_button_caption.gameObject.SetActive(false);
			m_start_button_stamina.SetTagText(string.Format(Localization.Get("GUILD_CHAIN_QUEST_CELL_STAMINA"), UserDataManager.Param.guild_chain_stamina, BaseDataManager.GetDefineData(DefineDataType.GUILD_CHAIN_STAMINA_MAX)));
			// With no guild-chain stamina left the start button is disabled.
			if(UserDataManager.Param.guild_chain_stamina <= 0)
			{
				m_start_button_base.isEnabled = false;
			}
			m_guild_chain_menu.gameObject.SetActive(true);
			m_diagram.SetActive(true);
		}
		else
		{
			m_start_button_caption.text 		= Localization.Get("SORTIE_SELECT_CAPTION_START_BUTTON");
			m_single_start_button_caption.gameObject.SetActive(false);
			if (GameWork.s_map_start_data.m_is_pvp_battle == false)
			{
				var quest = QuestUtil.GetLastBaseQuest();
				// A raid quest with raid data shows the raid key cost instead of stamina.
				if(GameWork.s_map_start_data.m_is_quest_raid && BaseDataManager.GetQuestRaidBaseData(quest.id) != null)
				{
					m_campaign_parts.SetNumber("<icon=font_item_quest_raid_key_icon_32>{0}", BaseDataManager.GetQuestRaidBaseData(quest.id).cost_raid_key, QuestUtil.GetLastAreaId(), quest.type, quest.id);
				}
				else
				{
					string display = "<icon=font_stamina_icon_32>{0}";
					if(quest.activate_condition == (int)QuestActivateContition.BAREYVE_BOSS)
					{
						// Looks for any set bit among the low 32 bits of activate_parameter and
						// appends one key icon at the first it finds. For example, 4 matches at
						// bit 2, while 0 adds nothing.
						int target = 1;
						for(int i = 0; i < 32; ++i)
						{
							if((quest.activate_parameter & target) != 0)
							{
								display += " <icon=font_kora_key_icon_32>1";
								break;
							}
							target = target << 1;
						}
					}
					m_campaign_parts.SetNumber(display, QuestUtil.GetLastBaseQuest().stamina_cost, quest.area_id, quest.type, quest.id);
				}
				m_diagram.SetActive(true);
			}
			else
			{
				m_campaign_parts.gameObject.SetActive(false);
				m_start_button_stamina.SetTagText("<icon=font_pvp_icon_32>1");
				m_sortie_scroll_view.enabled = false;
				m_sortie_scroll.enabled = false;
				m_pvp_menu.SetActive(false);
				m_diagram.SetActive(true);
				// The PvP rank shows as a dash when it is -1.
				if( UserDataManager.LeaguePvP != null )
				{
					m_pvp_rank_root.SetActive( true );					
					int rank = UserDataManager.LeaguePvP.rank;
					if(rank == -1)
					{
						m_pvp_rank.text = " - ";
					}
					else
					{
						m_pvp_rank.text = "" + rank;
					}
				}
				else
				{
					m_pvp_rank_root.SetActive( false );
				}
			}
		}

		// 選択できないレンタルヒーローを艦から外す
		foreach(var v in pool)
		{
			// Rental heroes that this mode cannot use are taken off every pool ship before
			// anything is drawn.
			if(IsHeroSet(v))
			{
				var hero = UserDataManager.Heroes[v.soldiers[0].hero.user_hero_id];
				if(SortieSelect.IsUnableSelectRentalHero(hero, is_defence, GameWork.s_map_start_data.m_is_pvp_battle, m_is_grandareana, m_is_gvg))
				{
					UserDataManager.RemoveHeroFromShip(v.key, hero);
				}
			}
		}

		// The pool list is kept by reference, so later index changes land on the caller's objects.
		m_ship_pool			= pool;
		m_max				= max_sortie;
		m_current_sortie	= 0;
		m_sortie_force_scroll	= false;
		foreach(var pl in pool)
		{
			// In plain defence the heroes' defence ship ids replace user_ship_id, so the defence
			// assignment is shown and edited.
			if (m_is_grandareana == false && m_is_gvg == false && m_is_defence == true && IsHeroSet(pl))
			{
				pl.soldiers[0].hero.user_ship_id = pl.soldiers[0].hero.defense_user_ship_id;
			}
		}

		// Outside grand arena and defence, when SortieSelect.LoadShips returns true the incoming
		// selection is rebuilt from every owned ship with a level above 0 and sortie_index not -1.
		if( m_is_grandareana == false && m_is_defence == false && SortieSelect.LoadShips() )
		{
			//出撃候補から参照されるユーザー保有艦をクリア
			selected.Clear();

			//ユーザー保有艦から出撃艦情報を参照する
			foreach(var ship in UserDataManager.Ships.Values)
			{
				if(ship.level == 0)
				{
					//存在チェック
					continue;
				}

				var clShip = DataTableManager.GetData<ClShipData>(ship.ship_id);
				if(ship.sortie_index != -1)
				{
					selected.Add(ship);
				}
			}
		}

		// レンタルヒーローチェック
		foreach(var ship in selected)
		{
			// ユーザーが選択した船にヒーローが設定されている場合
			if( IsHeroSet( ship ) )
			{
				var hero = UserDataManager.Heroes[ship.soldiers[0].hero.user_hero_id];
				// 船とヒーローを取りはずす
				if (SortieSelect.IsUnableSelectRentalHero(hero, is_defence, GameWork.s_map_start_data.m_is_pvp_battle, m_is_grandareana, m_is_gvg))
				{
					UserDataManager.RemoveHeroFromShip(ship.key, hero);
				}
			}
		}

		// プールしてある船表示
		foreach(var v in pool)
		{
			// Pool icons start selected when their ship is in the selection.
			m_ship_pool_object_list.Add(CreateShipIcon(v, selected.Contains(v), m_ship_pool_grid.transform, OnClickPoolShipIcon));
		}
		if(m_ship_sort_work == null)
		{
			m_ship_sort_work	= new SortWorkShip(m_ship_pool_grid);
		}
		// The ship grid is sorted with the current condition, which is the enum default on first
		// setup.
		m_ship_sort_work.Sort((int)m_ship_sort_condition);

		// プールしてあるヒーロー表示
		foreach(var v in UserDataManager.Heroes.Values)
		{
			// The hero pool is every user hero; plain defence uses the defence ship ids here too.
			if(m_is_grandareana == false && m_is_gvg == false && m_is_defence == true)
			{
				v.user_ship_id = v.defense_user_ship_id;
			}
			m_hero_pool.Add(v);
		}
		if(m_hero_sort_list == null)
		{
			m_hero_sort_list = new SortListHeroSortieSelect();
		}
		// Only visible hero icons exist; HeroScrollIn and HeroRefresh bind them to m_hero_pool
		// entries.
		m_hero_content.Initialize(m_hero_pool.Count, HeroScrollIn, HeroScrollOut, 0, HeroRefresh);

		foreach(var ship in selected)
		{
			if( m_is_grandareana == false && m_is_gvg == false && m_is_defence == true && IsHeroSet(ship) )
			{
				ship.soldiers[0].hero.user_ship_id = ship.soldiers[0].hero.defense_user_ship_id;
			}

			var list = GetSelectedList(ship);
			// Each line takes at most 6 ships; any extra ship is reset to -1 and left out. This
			// also keeps SortSelectedShips within its table.
			if( list.Count >= 6 )
			{
				// 隊列の上限を超えた艦は出撃させない
				ship.sortie_index = -1;
				continue;
			}

			list.Add(ship);
			if(m_is_editable)
			{
				m_selected_object_list.Add(CreateIcon(ship, false, OnClickSelectedIcon, OnClickSelectedHeroIcon));
			}
			else
			{
				m_selected_object_list.Add(CreateIcon(ship, false, null, null));
			}
		}

		// 隊列ごとに出撃インデックスを振り直して並べる
		SortSelectedShips(m_selected_front, 300);
		SortSelectedShips(m_selected_center, 200);
		m_selected_back.Sort((SvShipAllData a, SvShipAllData b) => {return a.sortie_index - b.sortie_index;});

		UpdateSelectedIcon(true);
		var selected_ships = GetSelectedAllShips();
		// The cursor starts on the first selected ship, in front, center, back order.
		SetSelectedCursor(selected_ships.Count <= 0 ? null : selected_ships[0]);
		UpdatePoolShipIcon();
		UpdateRemainCount();
		// The scroll handler is registered after the initial layout.
		EventDelegate.Add( m_sortie_scroll.onChange, OnChangeSortieScroll );

		CreateSortList(typeof(SortWorkShip.ShipSortCondition), m_ship_sort_root, 1, ShipSortConditionChanged);
		CreateSortList(typeof(SortListHeroSortieSelect.HeroSortCondition), m_hero_sort_root, 1, HeroSortConditionChanged);
		// Both lists start on the first sort option.
		ShipSortConditionChanged(0);
		HeroSortConditionChanged(0);

		foreach(var v in pool)
		{
			// The backups are taken after the rental removals above, so those removals are part of
			// the baseline and are not sent as changes.
			m_backup_ship_heroes[v.key]	= IsHeroSet(v) ? v.soldiers[0].hero.user_hero_id : 0;
			m_backup_ship_sortie[v.key] = v.sortie_index;
		}
		// Each grid reposition resets the ship scroll to the top.
		m_ship_pool_grid.onReposition = delegate()
		{
			m_ship_scroll.value = 0.0f;
			m_ship_scroll_view.UpdateScrollbars();
			m_ship_scroll_view.ResetPosition();
		};
		m_scroll_arrow.OnChangeScroll();

		// When editing is off the pools and the auto-select button are hidden.
		if( m_is_editable == false )
		{
			m_ship_pool_obj.SetActive(false);
			m_hero_pool_obj.SetActive(false);
			m_auto_select_button.gameObject.SetActive(false);
		}
	}

	private void SortSelectedShips(List<SvShipAllData> ships, int base_index)
	{
		int[][]	sort_tbl	= new int[][]
		{
			new int[0]				,
			new int[1] { 0 }		,
			new int[2] { 0, 1 }		,
			new int[3] { 1, 0, 2 }	,
			new int[4] { 1, 2, 0, 3 },
			new int[5] { 1, 0, 2, 3, 4 },
			new int[6] { 1, 0, 2, 4, 3, 5 },
		};
		
		// Sort by the current index, then renumber base + 0..n-1 in that order.
		ships.Sort((SvShipAllData a, SvShipAllData b) => {return a.sortie_index - b.sortie_index;});
		int index = 0;
		foreach(var ship in ships)
		{
			ship.sortie_index = base_index + index;
			index++;
		}
		// The list is then ordered by each ship's table rank while the indexes stay as numbered.
		// For example, indexes 305, 301, 310 with base 300 become 301→300, 305→301, 310→302, and
		// row {1, 0, 2} orders them 301, 300, 302 by their original index.
		ships.Sort((SvShipAllData a, SvShipAllData b) => {return sort_tbl[ships.Count][a.sortie_index - base_index] - sort_tbl[ships.Count][b.sortie_index - base_index];});
	}

	private void ShipSortConditionChanged(int i)
	{
		// The condition is stored so that SetupInfo can reuse it on later sorts.
		m_ship_sort_condition = (SortWorkShip.ShipSortCondition)i;
		m_ship_sort_work.Sort(i);
	}

	private void HeroSortConditionChanged(int i)
	{
		// SetSelectedCursor calls this with the stored condition, so the list is sorted again
		// after each cursor move.
		m_hero_sort_condition = (SortListHero.HeroSortCondition)i;
		m_hero_sort_list.SortContidition(i);
		m_hero_pool.Sort(m_hero_sort_list.CompareFunc);
		m_hero_content.RefreshItem();
	}

	private void EnemyWaveConditionChanged(int i)
	{
		// i is the round of the tapped wave button.
		m_chain_count = i;
		UpdateEnemyShips();
		UpdateWaveCount();
		UpdateFightingPower();
	}

	private void SetEnemyWaveList(SvGuildChainRoundData first_wave, int first_round, SvGuildChainRoundData[] follow_ships)
	{
		// The first wave is added before the others, and follow-up rounds already present are
		// skipped.
		m_enemy_wave_ship_list.Add(first_round, first_wave);
		m_chain_first_count = first_round;
		if(follow_ships == null || follow_ships.Length == 0)
		{
			return;
		}
		foreach(var follow in follow_ships)
		{
			// The first count tracks the smallest round; for example, a first round of 3 with
			// follow-ups 2 and 4 gives 2.
			if(m_chain_first_count > follow.round)
			{
				m_chain_first_count = follow.round;
			}
			if(m_enemy_wave_ship_list.ContainsKey(follow.round))
			{
				continue;
			}
			m_enemy_wave_ship_list.Add(follow.round, follow);
		}
	}

	// 選択中のウェーブの敵艦隊を表示する
	private void UpdateEnemyShips()
	{
		// The previous wave's enemy icons are destroyed before the new wave is drawn.
		if(m_enemy_object_list != null && m_enemy_object_list.Count > 0)
		{
			foreach(var obj in m_enemy_object_list)
			{
				Destroy(obj.gameObject);
			}
			m_enemy_object_list.Clear();
		}

		var enemy_ships = m_enemy_wave_ship_list[m_chain_count].party;
		bool huge = false;
		// GvG uses IsFleet and other modes use IsHugeEnemy, which also treats a lone NORMAL ship
		// as huge.
		if(m_is_gvg)
		{
			huge = !IsFleet(enemy_ships);
		}
		else
		{
			huge = IsHugeEnemy(enemy_ships);
		}
		if(huge)
		{
			m_enemy_huge_root.SetActive(true);
			SetHugeEnemyIcon(enemy_ships);
		}
		else
		{
			foreach(var root in m_enemy_normal_root)
			{
				root.SetActive(true);
			}
			SetEnemyIcon(enemy_ships);
		}

		// Saved HP is reapplied only for the first wave, the one the saved state belongs to.
		if(m_chain_first_count == m_chain_count)
		{
			SetGuildChainIcon();
		}

		// The enemy powers are recomputed for the wave shown; the bonus value only in GvG.
		if( m_is_gvg == true)
		{
			m_enemy_power_bonus = FightingPower.CalcFightingPowerShipAll(enemy_ships, GameWork.s_map_start_data.m_color_bonus);
			m_enemy_power = FightingPower.CalcFightingPowerShipAll(enemy_ships);
		}
		else
		{
			m_enemy_power = FightingPower.CalcFightingPowerShipAll(enemy_ships);
		}
	}
	
	string GetColorBonusIconName(int color)
	{
		// Colors without a case return an empty name, and UpdateFightingPower then hides the icon.
		string str = string.Empty;
		switch (color)
		{
			case (int)ColorTypeDef.GREEN:
				str = "font_hero_icon_g";
				break;
			case (int)ColorTypeDef.BLUE:
				str = "font_hero_icon_b";
				break;
			case (int)ColorTypeDef.RED:
				str = "font_hero_icon_r";
				break;
			case (int)ColorTypeDef.WHITE:
				str = "font_hero_icon_w";
				break;
			default:
				break;
		}
		return str;
	}

	void StartRaid()
	{
		SeManager.PlaySE("SIM_15");

		// The raid asks the stamina instruction for 1 and continues only when it reports true.
		ResourceConsumeManager.PlayInstruction(ConsumeType.Stamina, 1, b =>
		{
			if(b)
			{
				// 艦隊をセット
				PutUserHeroes(() =>
				{
					if( this == null ) return;
					// The formation is sent first with the current indexes; the player data and
					// the saved formation are set afterwards.
					var selected_ships = GetSelectedAllShips();
					SortieSelect.RestrictOneHero(selected_ships);
					SetSortiePlayerData(selected_ships, m_friend_selected);
					SaveShips(selected_ships.ToArray());

					// 戦闘へ
					eventWindowResponse(WindowResponse.Reply.Accept);
					// パネル削除
					m_window_base.Close();
				}, true);
			}
		}, null);
	}
}
