/*
 * Runs the Grand Arena deck setup window, which edits either the attack or the defence deck list
 * held in UserDataManager.DeckList. Open builds the window and closes any earlier Instance.
 * SetupInfo then fills the labels, wires the buttons, saves each deck array into m_backup_deck and
 * shows each deck in m_deck. Deck editing and auto placement load a deck into UserDataManager's
 * ship data, build new SvSortieShipData arrays from it, and then put the saved ship state back
 * from m_backup_sortie. Leaving the window, or jumping to ranking, shop, log or the other mode,
 * calls FinalizeDecks: attack decks are sent to the server and defence decks are put back to the
 * saved arrays.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using gossoServerConnection;


public class GrandAreanaSettingWindow : WindowContentBase
{
	[SerializeField] protected UIEventListener m_button_modechange;
	[SerializeField] protected UIEventListener m_button_ranking;
	[SerializeField] protected UIEventListener m_button_shop;
	[SerializeField] protected UIEventListener m_button_log;
	[SerializeField] protected UIEventListener m_button_start;
	[SerializeField] protected UIButton       m_sprite_start;
	[SerializeField] protected UIEventListener m_button_auto;
	[SerializeField] protected UIButton        m_sprite_modechange;
	[SerializeField] protected UILabel         m_text_modechange;
	[SerializeField] protected UICustomLabel   m_point_text;
	[SerializeField] protected UICustomLabel   m_rank_text;
	[SerializeField] protected GameObject      m_log_badge;
	[SerializeField] protected GameObject      m_ranking_base;
	[SerializeField] protected GameObject      m_start_text;
	[SerializeField] protected UICustomLabel   m_resource_text;
	[SerializeField] protected GameObject      m_defence_text;
	/// <summary>
	/// One UI slot per deck; every loop over it also indexes the GetDecks list, so that list must
	/// have at least m_deck.Length entries.
	/// </summary>
	[SerializeField] protected GrandAreanaDeck[] m_deck;

	/// <summary>
	/// Filled by CreateSortieList: every ship that has a level and is not a resource ship;
	/// m_selected is the subset that already has a sortie_index.
	/// </summary>
	private List<SvShipAllData> m_ship_pool = new List<SvShipAllData>();
	private List<SvShipAllData> m_selected  = new List<SvShipAllData>();
	/// <summary>
	/// Picks the DECK_DEFENSE or DECK_OFFENSE list in GetDecks, and decides whether FinalizeDecks
	/// uploads the decks or restores them.
	/// </summary>
	private bool           m_is_defence;
	/// <summary>
	/// Open defaults this to -1; any positive value makes IsRevenge true, and the battle then
	/// starts as a revenge against that log.
	/// </summary>
	private long           m_revenge_log_id;
	/// <summary>
	/// User ship sortie state saved before editing or auto placement; it is reapplied afterwards so
	/// the temporary deck loading leaves no trace.
	/// </summary>
	private SvSortieShipData[] m_backup_sortie;
	/// <summary>
	/// Deck arrays as they were when SetupInfo ran, indexed like GetDecks; IsDefenseChanged
	/// compares against them and RestoreDecks puts them back.
	/// </summary>
	private SvSortieShipData[][] m_backup_deck;
	/// <summary>
	/// Per-deck ship limits read from define data, indexed by GrandArenaDeckIndex.DECK_Deck1 to
	/// DECK_Deck3.
	/// </summary>
	private int[] deck_max;
	/// <summary>
	/// The window currently open; Open closes the previous one, and Close and OnClickModeChange
	/// clear it.
	/// </summary>
	public static GrandAreanaSettingWindow Instance;

	/// <summary>
	/// Last badge state seen by OnUpdate, so SetActive is called only on a change; it starts false,
	/// so Awake hides the badge.
	/// </summary>
	private bool prev_badge_ga = false;

	/// <summary>
	/// Runs in Close before the window closes; DestroyWindow clears it so the handler is not kept
	/// after the window is gone.
	/// </summary>
	public event Action eventWindowResponce;

	public bool IsDefence { get { return m_is_defence; } }
	public bool IsRevenge { get { return m_revenge_log_id > 0; } }
	public GameObject ModeChangeButton { get { return m_button_modechange.gameObject; } }
	public GameObject AutoSelectButton { get { return m_button_auto.gameObject; } }
	public GameObject StartButton { get { return m_button_start.gameObject; } }

	protected override void Awake()
	{
		base.Awake();
		m_log_badge.SetActive(prev_badge_ga);
	}

	/// <summary>
	/// Polls the log badge flag on every update and toggles the badge only when the flag flips.
	/// </summary>
	protected override void OnUpdate()
	{
		base.OnUpdate();
		if( m_log_badge != null )
		{
			bool badge = UserDataManager.IsBadgeValid(global::UserBadgeInfo.TYPE.GA_LOG);
			if( badge != prev_badge_ga )
			{
				m_log_badge.SetActive(badge);
			}
			prev_badge_ga = badge;
		}
	}

	protected override void OnOpend()
	{
		base.OnOpend();
	}

	protected override void OnClosed()
	{
		base.OnClosed();
		DestroyWindow();
	}

	public override void DestroyWindow()
	{
		base.DestroyWindow();
		eventWindowResponce = null;
	}

	/**
	 * 開く
	 */
	public static GrandAreanaSettingWindow Open(bool is_defence, long revenge_log_id = -1, Action closed = null)
	{
		// The new window is created before the old Instance is closed, so two windows exist for a
		// moment.
		var self = WindowBase.Create<GrandAreanaSettingWindow>("Assets/Resources/Prefabs/Interfaces/Common/sortie_party_select_window.prefab");

		if(Instance != null) {
			Instance.m_window.Close();
		}

		// These must be set before SetupInfo, which reads m_is_defence for labels and deck choice.
		self.m_is_defence   = is_defence;
		self.m_revenge_log_id = revenge_log_id;
		self.SetupInfo();
		if(closed != null) {
			self.eventWindowResponce = closed;
		}
		self.Open();
		Instance = self;
		return self;
	}

	/// <summary>
	/// Instance is cleared first and the decks are finalized before the caller's callback runs, so
	/// the callback sees the uploaded or restored decks.
	/// </summary>
	public override void Close()
	{
		Instance = null;
		FinalizeDecks();

		if(eventWindowResponce != null) {
			eventWindowResponce();
		}
		m_window.Close();
	}

	/// <summary>
	/// Returns true when any deck differs from its backup: one of the two is null and the other is
	/// not, the lengths differ, or an element is a different object (compared by reference).
	/// GetDecks can shorten a deck by removing unusable heroes, and that also counts as a change.
	/// </summary>
	private bool IsDefenseChanged()
	{
		var decks = GetDecks();
		for(int i=0; i<decks.Count; i++) {
			bool a = decks[i].deck == null;
			bool b = m_backup_deck[i] == null;

			if(a != b) {
				return true;
			}

			if(!a && !b) {
				if(decks[i].deck.Length != m_backup_deck[i].Length) {
					return true;
				} else {
					for(int j=0; j<decks[i].deck.Length; j++) {
						if(decks[i].deck[j] != m_backup_deck[i][j]) {
							return true;
						}
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Every path that leaves the window calls this. In attack mode the decks are uploaded and the
	/// response is ignored. In defence mode nothing is sent, and the shown decks go back to the
	/// state saved at setup.
	/// </summary>
	private void FinalizeDecks()
	{
		if( m_is_defence==false )
		{
			// 防衛以外（攻撃）の時はサーバーと通信して整合
			SetUserDeckCommunication( ()=>
				{
					
				});
		}
		else
		{
			// 変更しているなら警告（基本ありえない）
			if(IsDefenseChanged()) {
				SingletonBase<UIInstantMessage>.Instance.Add(Localization.Get("SORTIE_SELECT_WARNING_DEFENCE_CANCEL"));
			}

			// サーバーとの通信を行わないので、表示を元に戻す。
			RestoreDecks(m_backup_deck);
		}
	}

	/// <summary>
	/// Returns the live list from UserDataManager.DeckList, so edits made through it are seen by
	/// every caller. On first use it creates BtlDef.GA_ROUND_MAX empty decks with 1-based index
	/// values. Each call also sorts every deck by sortie_index and drops entries whose hero is
	/// missing from UserDataManager.Heroes or is a rental hero that can't be selected.
	/// </summary>
	private List<SvDeckData> GetDecks()
	{
		List<SvDeckData> decks = null;
		if( m_is_defence )
		{
			if( !UserDataManager.DeckList.ContainsKey((int)GrandArenaDeckIndex.DECK_DEFENSE) )
			{
				UserDataManager.DeckList[ (int)GrandArenaDeckIndex.DECK_DEFENSE ] = new List<SvDeckData>();
				for( int i = 0; i < BtlDef.GA_ROUND_MAX; i++ )
				{
					SvDeckData deck = new SvDeckData();
					deck.type  = (int)GrandArenaDeckIndex.DECK_DEFENSE;
					deck.index = i+1; // 1始まり
					UserDataManager.DeckList[ (int)GrandArenaDeckIndex.DECK_DEFENSE ].Add( deck );
				}
			}
			decks = UserDataManager.DeckList[ (int)GrandArenaDeckIndex.DECK_DEFENSE ];
		}
		else
		{
			if( !UserDataManager.DeckList.ContainsKey((int)GrandArenaDeckIndex.DECK_OFFENSE) )
			{
				UserDataManager.DeckList[ (int)GrandArenaDeckIndex.DECK_OFFENSE ] = new List<SvDeckData>();
				for( int i = 0; i < BtlDef.GA_ROUND_MAX; i++ )
				{
					SvDeckData deck = new SvDeckData();
					deck.type  = (int)GrandArenaDeckIndex.DECK_OFFENSE;
					deck.index = i+1; // 1始まり
					UserDataManager.DeckList[ (int)GrandArenaDeckIndex.DECK_OFFENSE ].Add( deck );
				}
			}
			decks = UserDataManager.DeckList[ (int)GrandArenaDeckIndex.DECK_OFFENSE ];
		}

		foreach( var deck in decks )
		{
			if( deck.deck != null )
			{
				// Ascending sortie_index, so the flagship (index 100) comes before middle-line
				// ships (200 and up) and front-line ships (300 and up).
				Array.Sort( deck.deck, ( SvSortieShipData a, SvSortieShipData b )=>
					{
						return a.sortie_index - b.sortie_index;
					} );
				// Two passes: first count the entries that stay, then copy them. For example, 5
				// entries with one missing hero and one unusable rental hero give a new array of
				// 3. The array is replaced only when something was dropped.
				int deck_size = 0;
				// 借り英雄が外れたもの数えて、配列を縮める
				for( int i = 0; i < deck.deck.Length; i++ )
				{
					if( UserDataManager.Heroes.ContainsKey(deck.deck[i].hero_id) )
					{
						if(SortieSelect.IsUnableSelectRentalHero(UserDataManager.Heroes[deck.deck[i].hero_id], m_is_defence, false, true,false))
						{
							continue; // 外れてる
						}
						deck_size++;
					}
				}
				if( deck_size < deck.deck.Length )
				{
					SvSortieShipData[] temp = new SvSortieShipData[deck_size];
					for( int i = 0, j = 0; i < deck.deck.Length; i++ )
					{
						if( UserDataManager.Heroes.ContainsKey(deck.deck[i].hero_id) )
						{
							if(SortieSelect.IsUnableSelectRentalHero(UserDataManager.Heroes[deck.deck[i].hero_id], m_is_defence, false, true,false))
							{
								continue; // 外れてる
							}
							temp[j] = deck.deck[i];
							j++;
						}
					}
					deck.deck = temp;
				}
			}
		}

		return decks;
	}

	/// <summary>
	/// Writes each backup array back into the live deck and refreshes its UI slot; backup must have
	/// an entry for every deck.
	/// </summary>
	private void RestoreDecks(SvSortieShipData[][] backup)
	{
		var decks = GetDecks();
		for(int j=0; j<decks.Count; j++) {
			decks[j].deck = backup[j];
			m_deck[j].SetData(decks[j]);
		}
	}

	/// <summary>
	/// Builds the lists passed to SortieSelectWindow from the ship state that OnClickEditDeck has
	/// just loaded.
	/// </summary>
	private void CreateSortieList()
	{
		// UserDataManagerに乗った船とユーザーの持っている船の差分を作る
		m_ship_pool.Clear();
		m_selected.Clear();

		foreach(var ship in UserDataManager.Ships.Values) {
			if(ship.level == 0) {
				continue;
			}
			var sbase = DataTableManager.GetData<ClShipData>(ship.ship_id);
			if(sbase.ship_type == BTL_SHIP_TYPE.RESOURCE_GOLD || 
			   sbase.ship_type == BTL_SHIP_TYPE.RESOURCE_FOOD) { // 資源系なら排除
				continue;
			}
			m_ship_pool.Add(ship);
			if(ship.sortie_index != -1) {
				m_selected.Add(ship);
			}
		}
	}

	/// <summary>
	/// Reads the sortie_index values that the selection window left in UserDataManager.Ships. Each
	/// ship with an index becomes an entry, using the hero of its first soldier. The entries are
	/// sorted and stored as deck index.
	/// </summary>
	private SvDeckData CreateDeck(int index)
	{
		List<SvSortieShipData> sortie_ships = new List<SvSortieShipData>();

		foreach(var ship in UserDataManager.Ships.Values) {
			if(ship.sortie_index == -1) { continue; }
			SvSortieShipData sorite_ship = new SvSortieShipData();
			sorite_ship.ship_id = ship.key;
			sorite_ship.hero_id = ship.soldiers[0].hero.user_hero_id;
			sorite_ship.sortie_index = ship.sortie_index;
			sortie_ships.Add(sorite_ship);
		}

		var decks = GetDecks();
		sortie_ships.Sort((SvSortieShipData a, SvSortieShipData b) => {
			return a.sortie_index - b.sortie_index;
		});

		decks[index].deck  = sortie_ships.ToArray();
		return decks[index];
	}

	/// <summary>
	/// Joins each deck's ship ids, hero ids and sortie indexes with underscores, one string per
	/// deck; ship ids 12 and 34 become "12_34". A null deck sends empty strings, and only the first
	/// three decks fit. The last argument is 0 for attack and 1 for defence. The callback runs
	/// whether or not the request succeeded.
	/// </summary>
	private void SetUserDeckCommunication( Action callback )
	{
		var decks = GetDecks();

		string[] unit_key = { string.Empty, string.Empty, string.Empty };
		string[] hero_key = { string.Empty, string.Empty, string.Empty };
		string[] index    = { string.Empty, string.Empty, string.Empty };
		
		for( int i = 0; i < decks.Count; i++ )
		{
			if( decks[i].deck != null )
			{
				foreach(var sorite_ship in decks[i].deck) {
					unit_key[i] += sorite_ship.ship_id.ToString() + "_";
					hero_key[i] += sorite_ship.hero_id.ToString() + "_";
					index[i]    += sorite_ship.sortie_index.ToString() + "_";
				}
				// Removes the separator left after the last entry.
				unit_key[i] = unit_key[i].TrimEnd(new char[]{'_'});
				hero_key[i] = hero_key[i].TrimEnd(new char[]{'_'});
				index[i]    = index[i].TrimEnd(new char[]{'_'});
			}
		}
		ConnectBase connect = new ConnectBase();
		connect.Request( GameSetGADeckRequest.Create(unit_key[0],
			                                         unit_key[1],
			                                         unit_key[2],
			                                         hero_key[0],
			                                         hero_key[1],
			                                         hero_key[2],
			                                         index[0],
			                                         index[1],
			                                         index[2],
			                                         m_is_defence == false ? 0 : 1 ),
			(bool success, ServerWebResponse response)=>
			{
				callback();
			} );
	}

	/// <summary>
	/// Disables the start button if any shown deck is null, empty, or has no MOTHER-type ship. The
	/// deck's ship_id is a user ship key, so it is looked up in UserDataManager.Ships to reach the
	/// master ship id.
	/// </summary>
	private void UpdateStartButtonEnable()
	{
		List<SvDeckData> decks = GetDecks();
		bool enable = true;

		for( int i = 0; i < m_deck.Length; i++ )
		{
			if( decks[i].deck == null )
			{
				enable = false;
			}
			if( decks[i].deck != null && decks[i].deck.Length == 0 )
			{
				enable = false;
			}

			bool has_mother_ship = false; // 母艦が含まれているか
			if( decks[i].deck != null )
			{
				foreach( var ship in decks[i].deck )
				{
					ClShipData ship_data = (ClShipData)DataTableManager.GetData<ClShipData>( UserDataManager.Ships[ship.ship_id].ship_id );
					if( ship_data.ship_type == BTL_SHIP_TYPE.MOTHER )
					{
						has_mother_ship = true;
					}
				}
				if( !has_mother_ship )
				{
					enable = false;
				}
			}
		}
		var button = m_button_start.GetComponent<UIButton>();
		button.isEnabled = enable;
	}

	/**
	 * 情報を取得後、表示する情報を作成
	 */
	private void SetupInfo()
	{
		// Three slots, one for each GrandArenaDeckIndex deck value.
		deck_max = new int[3];
		deck_max[ (int)GrandArenaDeckIndex.DECK_Deck1 ] = (int)BaseDataManager.GetDefineData( DefineDataType.GA_DECK1_MAX );
		deck_max[ (int)GrandArenaDeckIndex.DECK_Deck2 ] = (int)BaseDataManager.GetDefineData( DefineDataType.GA_DECK2_MAX );
		deck_max[ (int)GrandArenaDeckIndex.DECK_Deck3 ] = (int)BaseDataManager.GetDefineData( DefineDataType.GA_DECK3_MAX );

		m_button_modechange.onClick = OnClickModeChange;
		m_button_ranking.onClick    = OnClickRanking;
		m_button_shop.onClick       = OnClickPointShop;
		m_button_log.onClick        = OnClickLog;
		m_button_start.onClick      = OnClickBattleStart;
		m_button_auto.onClick       = OnClickAutoSelect;

		// 防衛
		if(m_is_defence == true) {
			m_sprite_modechange.normalSprite = "map_pvp_button";
			m_text_modechange.text = Localization.Get("SIM_UI_ATTACK");
			m_start_text.SetActive(false);
			m_resource_text.gameObject.SetActive(false);
			m_defence_text.SetActive(true);
			m_window.TitleText = Localization.Get("GA_DECK_TITLE_DEFENSE");
			m_sprite_start.normalSprite  = "common_button_20";
		}
		// 通常
		else {
			m_sprite_modechange.normalSprite = "main_icon_party_defense";
			m_text_modechange.text = Localization.Get("SIM_UI_DEFFENSE");
			m_start_text.SetActive(true);
			m_resource_text.gameObject.SetActive(true);
			m_resource_text.SetTagText("<icon=font_item_battle_ticket_icon_32>1");
			m_defence_text.SetActive(false);
			m_window.TitleText = Localization.Get("GA_DECK_TITLE_ATTACK");
			m_sprite_start.normalSprite  = "common_button_10";
		}

		// ランキング
		if(UserDataManager.LeagueGA != null) {
			m_ranking_base.SetActive(true);
			// While league results are being tallied, rank is forced to -1, so both the points and
			// the rank show a dash.
			int rank = (LeagueUtil.IsAggregating(League.Type.GA) == false) ? UserDataManager.LeagueGA.rank : -1;
			if(rank == -1) {
				m_point_text.SetTagText("<icon=font_rank_arena_32> - ");
				m_rank_text.SetTagText(Localization.Get("RESULT_PVP_RANK") + " - ");
			} else {
				m_point_text.SetTagText("<icon=font_rank_arena_32>"+UserDataManager.LeagueGA.point);
				m_rank_text.SetTagText(Localization.Get("RESULT_PVP_RANK") + rank);
			}
		} else {
			m_ranking_base.SetActive(false);
		}

		var decks = GetDecks();
		// Taken after GetDecks has cleaned the decks, so the backup matches what is shown.
		m_backup_deck = new SvSortieShipData[3][];
		for( int i = 0; i < m_deck.Length; i++ )
		{
			m_backup_deck[i] =  decks[i].deck;
			m_deck[i].m_callback = OnClickEditDeck;
			m_deck[i].SetData( decks[i] );
			m_deck[i].SetButtonText(string.Format(Localization.Get("GA_DECK_EDIT_BUTTON"), i + 1));
		}
		// ボタンの状態を確認
		UpdateStartButtonEnable();
	}

	/**
	 * デッキ編集開始
	 */
	private void OnClickEditDeck(int index)
	{
		// Saves the user ship state, loads this deck into the ships, and opens the selection
		// window with this deck's limit. On YES the deck is rebuilt from the ships. On every reply
		// the saved state is reapplied.
		m_backup_sortie = UserDataManager.BackupUserShip().ToArray();
		var decks = GetDecks();
		UserDataManager.SetUserShipFromSortieShipData(decks != null ? decks[ index ].deck : null);
		CreateSortieList();
		SortieSelectWindow.Open(m_ship_pool, m_selected, deck_max[index], (WindowResponse.Reply rep) => {
			if(rep == WindowResponse.Reply.YES) {
				m_deck[index].SetData(CreateDeck(index));
				UpdateStartButtonEnable();
			}
			UserDataManager.SetUserShipFromSortieShipData(m_backup_sortie);
		}, m_is_defence, true, index,false, false,-1,-1);
	}

	/**
	 * 決定
	 */
	private void OnClickBattleStart(GameObject go)
	{
		// Attack mode resets the saved battle data and uploads the decks. It then spends one GA
		// ticket and starts either the revenge battle or a normal battle, and does nothing if the
		// spend fails.
		if(m_is_defence == false)
		{
			// 攻撃の場合、戦闘に進むので、セーブデータを作成する
			if(GameWork.s_btl_start_data != null)
			{
				GameWork.s_btl_start_data.save_my_ship   = new Dictionary<long, SvSaveShip>();
				GameWork.s_btl_start_data.save_my_hero   = new Dictionary<long, SvSaveHero>();
				GameWork.s_btl_start_data.save_enemy_ship = new Dictionary<long, SvSaveShip>();
				GameWork.s_btl_start_data.save_enemy_hero = new Dictionary<long, SvSaveHero>();
			}
			SetUserDeckCommunication( ()=>
				{
					// チケットを消費する、失敗したら戻る
					ResourceConsumeManager.PlayInstruction(ConsumeType.GACost, 1, (bool ret)=>{
						if(ret) {
							if(IsRevenge) {
								BtlStart.StartGrandArenaRevenge(m_revenge_log_id);
							} else {
								BtlStart.m_pvp_ready_count = 0;
								BtlStart.ReadyGrandAreanaBattle();
							}
						}
					}, null);
				});
		}
		else {
			// 防衛の場合はここでデッキ構成を終了し、通信
			// 通信してデッキ情報をサーバーにあげる
			// 戦闘に行かない
			SetUserDeckCommunication( ()=>
				{
				});
			// Closes right after sending the request, without waiting for the server response;
			// Close then runs FinalizeDecks.
			m_window.Close();
		}
	}
	
	/**
	 * 防衛デッキ調整、攻撃デッキ調整を切り替える
	 */
	private void OnClickModeChange(GameObject go)
	{
		// Instance is cleared before Open so the reopened window does not try to close this one a
		// second time; the new window uses the opposite mode and no revenge id.
		FinalizeDecks();
		Instance = null;
		m_window.Close();
		Open(!m_is_defence);
	}

	/**
	 * ランキング確認
	 */
	private void OnClickRanking(GameObject go)
	{
		FinalizeDecks();
		LeagueRankingWindow.Create(League.Type.GA);
	}

	/**
	 * ポイント交換
	 */
	private void OnClickPointShop(GameObject go)
	{
		FinalizeDecks();
		ScoutMain.s_shoptype = ScoutMain.ShopType.GrandArenaShop;
		if(SimMain.GetSimMain() != null) {
			SimMain.ChangeSceneFromSim("scout");
		} else {
			SceneManager.ChangeScene("scout", SceneManager.Type.Object);
		}
	}

	/**
	 * 戦績・ログ表示
	 */
	private void OnClickLog(GameObject go)
	{
		FinalizeDecks();
		GrandArenaLogWindow.CreateAndOpen();
	}

	/**
	 * 最大数招集できるかの確認
	 */
	private bool CanAddShip(List<SvSortieShipData> sortie_ships, SvShipAllData ship, int index)
	{
		// 合計が最大数オーバーしている場合
		if(sortie_ships.Count >= deck_max[index]) {
			return false;
		}

		var new_ship_base = DataTableManager.GetData<ClShipData>(ship.ship_id);			

		// 基礎船の数を確認する、6隻以上集められない
		int num = 0;
		foreach(var sortie_ship in sortie_ships) {
			var old_ship = UserDataManager.Ships[sortie_ship.ship_id];
			var old_ship_base = DataTableManager.GetData<ClShipData>(old_ship.ship_id);			
			if(old_ship_base.sortie_line_type == new_ship_base.sortie_line_type) {
				num++;
				if(num >= BtlDef.NEED_SHIP_NUM) {
					return false;
				}
			}
		}

		return true;
	}

	/**
	 * 載せる隊長を決定する
	 */
	private int SelectBestHero(List<SvSortieShipData> sortie_ships, List<SvUserHeroData> heroes, SvShipAllData ship)
	{
		if(heroes.Count <= 0) {
			return -1;
		}

		SvShipData sv_ship = BaseDataManager.GetSvShipData(ship.ship_id);
		int idx = heroes.FindIndex((SvUserHeroData a) => {
			return BaseDataManager.GetBaseData().heroList[a.hero_id].color == sv_ship.color &&
				   HasntSameHero(sortie_ships, a);
		});
		if(idx >= 0) {
			return idx;
		}

		idx = heroes.FindIndex((SvUserHeroData a) => {
			return HasntSameHero(sortie_ships, a);
		});
		return idx;
	}

	/// <summary>
	/// Compares personal_id rather than user hero id, so two different user heroes of the same
	/// person can't be on one deck.
	/// </summary>
	private static bool HasntSameHero(List<SvSortieShipData> sortie_ships, SvUserHeroData a)
	{
		int p1 = BaseDataManager.GetBaseData().heroList[a.hero_id].personal_id;
		foreach(var sortie_ship in sortie_ships) {
			int p2 = BaseDataManager.GetBaseData().heroList[UserDataManager.Heroes[sortie_ship.hero_id].hero_id].personal_id;
			if(p2 == p1) {
				return false;
			}
		}
		return true;
	}
	
	/**
	 * 自動配置
	 */
	private void OnClickAutoSelect(GameObject go)
	{
		SeManager.PlaySelect();
		var decks = GetDecks();
		bool full = false;
		foreach(var deck in decks ) {
			if(deck.deck != null) {
				full = true;
			}
		}

		if(TutorialManager.IsIngameTutorialPlaying(TutorialIngameDef.SIM_GADefenseSetting)) {
			full = false;
		}

		if(full == true) {
			UIDialogData data = new UIDialogData(Localization.Get("SORTIE_SELECT_CAPTION_AUTO_SELECT"),
			                                     Localization.Get("SORTIE_SELECT_CONFIRM_AUTO_SELECT"),
			                                     DialogBase.Type.NoYes,
			                                     Localization.Get("DIALOG_BUTTON_YES"),
			                                     Localization.Get("DIALOG_BUTTON_NO"));

			DialogMessage.Open(data, null, (WindowResponse.Reply rep)=> {
				if(rep == WindowResponse.Reply.YES) {
					AutoSelect();
				}
			});
		} else {
			AutoSelect();
		}
	}

	/// <summary>
	/// Splits the ships into a mother ship and a pool sorted by level, highest first. Usable heroes
	/// are also sorted by level, highest first. Each deck gets the same mother ship with its own
	/// top hero at index 100. The other ships are then dealt in turn to the decks.
	/// </summary>
	private void AutoSelect()
	{
		// 自動配置
		m_backup_sortie = UserDataManager.BackupUserShip().ToArray();
		var decks = GetDecks();
		var fleet_ships = new List<SvSortieShipData>[decks.Count];
		for(int i=0; i<decks.Count; i++) {
			fleet_ships[i] = new List<SvSortieShipData>();
		}

		SvShipAllData  flagship  = null;
		var ship_pool = new List<SvShipAllData>();
		// 旗艦とその他の船を振り分け
		foreach(var ship in UserDataManager.Ships.Values) {
			var sbase = DataTableManager.GetData<ClShipData>(ship.ship_id);
			if(ship.level == 0) {
				continue;
			}
			if(sbase.ship_type == BTL_SHIP_TYPE.RESOURCE_GOLD || 
			   sbase.ship_type == BTL_SHIP_TYPE.RESOURCE_FOOD) { // 資源系なら排除
				continue;
			}
			if(ShipUtil.IsMotherShip(ship.ship_id) == true) {
				flagship = ship;
			} else {
				ship_pool.Add(ship);
			}
		}
		ship_pool.Sort((SvShipAllData a, SvShipAllData b) => b.level - a.level);

		var hero_pool = new List<SvUserHeroData>();
		foreach(var hero_data in UserDataManager.Heroes.Values) {
			if(SortieSelect.IsUnableSelectRentalHero(hero_data, m_is_defence, false, true,false))
			{
				continue;
			}
			hero_pool.Add(hero_data);
		}		
		hero_pool.Sort((SvUserHeroData a, SvUserHeroData b) => b.level - a.level);

		// デッキ数分いないとエラー
		if(hero_pool.Count < decks.Count) {
			return;
		}

		// 旗艦は index 100にする
		for(int i=0; i<decks.Count; i++) {
			var sorite_ship = new SvSortieShipData();
			sorite_ship.ship_id      = flagship.key;
			sorite_ship.hero_id      = hero_pool[0].user_hero_id;
			sorite_ship.sortie_index = 100;
			hero_pool.RemoveAt(0);
			fleet_ships[i].Add(sorite_ship);
		}
		int fleet = 0;
		int mid_index = 200;
		int fro_index = 300;
		// Deals ships in strict rotation. With 3 decks, ships A, B, C, D by level go to decks 0,
		// 1, 2, 0. A ship refused by its deck is skipped rather than offered to another deck, and
		// the turn still moves on.
		foreach(var ship in ship_pool) {
			if(CanAddShip(fleet_ships[fleet], ship, fleet) == true) {
				var idx = SelectBestHero(fleet_ships[fleet], hero_pool, ship);
				if(idx >= 0) {
					var sorite_ship = new SvSortieShipData();
					sorite_ship.ship_id = ship.key;
					sorite_ship.hero_id = hero_pool[idx].user_hero_id;
					hero_pool.RemoveAt(idx);
					
					// Middle and front counters are shared across all decks, so the indexes only
					// keep their order within a deck. Ships of other line types get no index
					// assigned here.
					switch(DataTableManager.GetData<ClShipData>(ship.ship_id).sortie_line_type) {
					case BTL_SORTIE_LINE_TYPE.FRONT:
						sorite_ship.sortie_index = fro_index;
						fro_index++;
						break;
					case BTL_SORTIE_LINE_TYPE.MIDDLE:
						sorite_ship.sortie_index = mid_index;
						mid_index++;
						break;
					}
					fleet_ships[fleet].Add(sorite_ship);
				}
			}
			fleet++;
			fleet %= decks.Count;
		}

		// Each finished deck is loaded into the user ships as it is stored; the saved state is
		// reapplied after the loop.
		for(int i=0; i<decks.Count; i++) {
			fleet_ships[i].Sort((SvSortieShipData a , SvSortieShipData b)=> {
				return a.sortie_index - b.sortie_index;
			});
			decks[i].deck = fleet_ships[i].ToArray();
			UserDataManager.SetUserShipFromSortieShipData(decks[i].deck);
			m_deck[i].SetData(decks[i]);
		}

		UserDataManager.SetUserShipFromSortieShipData(m_backup_sortie);
		// ボタンの状態を確認
		UpdateStartButtonEnable();
	}
}
