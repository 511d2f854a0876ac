/*
 * Builds the fleet (sortie) selection screen and the rules for filling it automatically. On Start
 * the component resets the battle start data, collects every leveled, non-resource ship into a
 * pool and opens SortieSelectWindow with that pool and the ships already holding a sortie_index;
 * closing the window destroys the component and, on ACTION, runs the caller's delegate. The static
 * helpers work directly on the shared UserDataManager ships and heroes. They restore a saved
 * formation from PlayerPrefs, auto-pick ships and heroes into front and middle lines plus one
 * mother ship, and check heroes for duplicate personal_id or unusable rentals. sortie_index is the
 * shared encoding: -1 means not selected, 100 the mother ship, 200+n middle line slot n and 300+n
 * front line slot n.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SortieSelect : MonoBehaviour {
	/// <summary>
	/// Slot count per line; front and middle indexes stay below this, so 300..305 and 200..205.
	/// </summary>
	public const int SORTIE_LINE_MAX = 6;
	/// <summary>
	/// Used both as the mother ship's sortie_index and as the hero_type dictionary key for the
	/// event hero list; real colors must not collide with it.
	/// </summary>
	private const int EVENT_TYPE = 100;
	/// <summary>
	/// Run from OnClose only when the window replies ACTION; SetDelegate must be called before
	/// that.
	/// </summary>
	private System.Action m_delegate = null;
	private int m_max = 0;
	/// <summary>
	/// Static so other code can reach the open window; it is cleared only after an ACTION close.
	/// </summary>
	public static SortieSelectWindow m_window;
	/// <summary>
	/// Every ship the window may show; m_selected holds the subset with sortie_index != -1 and
	/// shares the same object references.
	/// </summary>
	private List<SvShipAllData> m_ship_pool = new List<SvShipAllData>();
	private List<SvShipAllData> m_selected = new List<SvShipAllData>();

	// Use this for initialization
	private void Start() 
	{
		// The shared battle start data is created on demand and then reset with Init before any
		// list is built.
		if( GameWork.s_btl_start_data == null )
		{
			GameWork.s_btl_start_data = new BtlStartData();
		}
		GameWork.s_btl_start_data.Init();
					
		CreateSortieList();

		// A coroutine is used because an already open window must finish closing over later frames
		// first.
		this.StartCoroutine(OpenWindow());

	}

	private IEnumerator OpenWindow()
	{
		// Opening a second window over the old one is avoided by waiting, one frame per pass,
		// until Instance becomes null.
		if( SortieSelectWindow.Instance )
		{
			SortieSelectWindow.CloseWindow();
			while( SortieSelectWindow.Instance != null )
			{
				yield return null;
			}
		}
		// Guild chain mode applies only to non-PvP maps whose last quest is a guild raid boss;
		// without map start data it stays false.
		bool is_guild_chain = false;
		if( GameWork.s_map_start_data != null )
		{
			if( !GameWork.s_map_start_data.m_is_pvp_battle
			 && QuestUtil.GetBaseQuestByID(QuestUtil.GetLastQuestId()) != null
			 && QuestUtil.GetBaseQuestByID(QuestUtil.GetLastQuestId()).type == (int)QUEST_COMPETITION_TYPE.RAID_BOSS_GUEILD )
			{
				is_guild_chain = true;
			}
		}

		// The pool and selected lists are handed over by reference, so edits the window makes to
		// them are visible here.
		m_window = SortieSelectWindow.Open( m_ship_pool, m_selected, m_max, OnClose, false, false, 0, is_guild_chain, false, -1, -1 );

	}

	/// <summary>
	/// Restores the formation stored for the current mode and returns true only when saved text was
	/// found. Returns false without touching anything while the sortie select tutorial runs.
	/// </summary>
	public static bool LoadShips()
	{
		if( TutorialManager.IsIngameTutorialPlaying( TutorialIngameDef.MAP_SortieSelect ) )
		{
			return false;
		}

		// One PlayerPrefs key per mode: PvP, GvG, expedition, or one per quest id, so each quest
		// keeps its own formation.
		string key = string.Empty;
		if( GameWork.s_map_start_data.m_is_pvp_battle )
		{
			key = "SORTIE_PVP";
		}
		else if( GameWork.s_map_start_data.m_is_gvg_chain_battle ) 
		{
			key = "SORTIE_GVG";
		}
		else if( QuestUtil.GetBaseQuestByID (QuestUtil.GetLastQuestId()).type == (int)QUEST_COMPETITION_TYPE.EXPEDITION )
		{	
			key = "SORTIE_EXPEDITION";
		}
		else
		{
			key = "SORTIE_QUEST_" + QuestUtil.GetLastQuestId();
			
		}
		string sort_text = PlayerPrefs.GetString(key, string.Empty );

		if( string.IsNullOrEmpty(sort_text) )
		{
			return false;
		}

		// Every ship is cleared first so ships not in the saved text end up unselected.
		foreach (SvShipAllData ship in UserDataManager.Ships.Values)
		{
			ship.sortie_index = -1;
		}

		// The text is flat triples "shipKey_sortieIndex_userHeroId", e.g. "12_300_7_15_200_9_"
		// gives ship 12 in front slot 0 with hero 7 and ship 15 in middle slot 0 with hero 9; the
		// trailing separator yields an empty token.
		string[] sorties = sort_text.Split('_');

		for( int i = 0; i < sorties.Length; i += 3 )
		{
			// An empty token ends parsing, which is how the trailing separator is handled.
			if( string.IsNullOrEmpty(sorties[i]) )
			{
				break;
			}

			long ship_key = long.Parse(sorties[i]);
			int sortie_index = int.Parse(sorties[i+1]);
			long user_hero_id = long.Parse(sorties[i+2]);

			// Ship keys that no longer exist are skipped, and so are their heroes.
			if( UserDataManager.Ships.ContainsKey(ship_key) )
			{
				SvShipAllData ship_all = UserDataManager.Ships[ship_key];
				// The ship's current hero is removed first so the saved hero can take its place.
				if( ship_all.soldiers != null 
				&& ship_all.soldiers.Length > 0
				&& ship_all.soldiers[0].hero.user_hero_id != 0 )
				{
					UserDataManager.RemoveHeroFromShip( ship_key , UserDataManager.Heroes[ ship_all.soldiers[0].hero.user_hero_id ] );
				}

				// A saved hero that no longer exists leaves the ship empty and its sortie_index
				// stays -1.
				if( UserDataManager.Heroes.ContainsKey(user_hero_id) )
				{
					SvUserHeroData user_hero_data = UserDataManager.Heroes[user_hero_id];
					// The hero is pulled from any other ship before it is inserted here, so one
					// hero never sits on two ships.
					if( user_hero_data.user_ship_id !=  0)
					{
						UserDataManager.RemoveHeroFromShip( user_hero_data.user_ship_id , user_hero_data );
					}

					UserDataManager.InsertHeroToShip( ship_key , user_hero_data , null );

					ship_all.sortie_index = sortie_index;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Builds the candidate heroes and ships for the given mode, then lets AutoSelectNormal fill up
	/// to max slots. Returns null when no hero qualifies. Ships are reset to -1 or marked 100 as a
	/// side effect.
	/// </summary>
	public static List<SvShipAllData> AutoSelect( int max, bool is_grandareana = false, int g_deck_type = 0, int deckindex = 0, bool is_guild_chain = false, bool event_special = false, bool is_gvg = false, int gvg_location = -1, int gvg_deck_index = -1, bool is_defense = false)
	{
		SvShipAllData m_mother_ship = null;
		Dictionary<int, List<SvUserHeroData>> hero_type = new Dictionary<int, List<SvUserHeroData>>();
		List<SvShipAllData> ships = new List<SvShipAllData>();
		// Heroes and ships from the other GvG decks; a defense deck excludes them, while an attack
		// uses the gvg_used lists instead.
		HashSet<long> gvg_heroes = null;
		HashSet<long> gvg_ships = null;
		if (is_gvg)
		{
			if (gvg_location != -1 && gvg_deck_index != -1)
			{
				gvg_heroes = GvGUtil.OtherGvgDeckHeroIdList(gvg_location, gvg_deck_index);
				gvg_ships = GvGUtil.OtherGvgDeckShipIdList(gvg_location, gvg_deck_index);
			}
			else
			{
				gvg_heroes = GvGUtil.GvgDeckHeroIdList();
				gvg_ships = GvGUtil.GvgDeckShipIdList();
			}
		}

		// Heroes are filtered in this order: knocked out in an earlier round (saved hp 0), set in
		// another grand arena deck, used in the guild chain, already used in GvG, then rental
		// rules. Deck types 2 and 4 are passed as defence.
		foreach( SvUserHeroData hero in UserDataManager.Heroes.Values )
		{
			//n回戦型ボス対戦(逃げずに戦うでダメージを受けたヒーローは使用できない)
			if( GameWork.s_btl_start_data != null
			 && GameWork.s_btl_start_data.save_my_hero != null
			 && GameWork.s_btl_start_data.save_my_hero.ContainsKey(hero.user_hero_id) 
			 && GameWork.s_btl_start_data.save_my_hero[hero.user_hero_id].hp == 0 )
			{
				continue;
			}

			//別の編成は除外
			if( is_grandareana && HeroUtil.IsSetAnotherDeck( g_deck_type , deckindex , hero.user_hero_id ) )
			{
				continue;
			}

			if (is_guild_chain && GameWork.s_btl_start_data.guild_chain_used_hero.Contains (hero.user_hero_id)) 
			{
				continue;
			}

			if (is_gvg) {
				if (is_defense) {
					if (gvg_heroes != null && gvg_heroes.Contains (hero.user_hero_id)) {
						continue;
					}
				} else {
					if (GameWork.s_btl_start_data != null 
						&& GameWork.s_btl_start_data.gvg_used_hero != null 
					    && GameWork.s_btl_start_data.gvg_used_hero.Contains (hero.user_hero_id)) {
						continue;
					}
				}
			}	
						
			//以下、出撃できないケース
			if( IsUnableSelectRentalHero(hero , g_deck_type == 2 || g_deck_type == 4 , GameWork.s_map_start_data.m_is_pvp_battle , is_grandareana, is_gvg) )
			{
				continue;
			}
						
			// Heroes are bucketed by master color so a ship can be matched with a hero of its own
			// color.
			int color = BaseDataManager.GetBaseData().heroList[ hero.hero_id ].color;
			if( !hero_type.ContainsKey(color) )
			{
				hero_type[color] = new List<SvUserHeroData>();
			}
			hero_type[color].Add( hero );
			
			// With event_special the event list is created as soon as one hero passes, even if it
			// stays empty, because SelectHeroFromShipEvent reads the key without checking.
			if( event_special )
			{
				if( !hero_type.ContainsKey(EVENT_TYPE) )
				{
					hero_type[EVENT_TYPE] = new List<SvUserHeroData>();
				}
				
				if( HeroUtil.GetEventSpecialPoint(hero.hero_id) > 0 )
				{
					hero_type[EVENT_TYPE].Add( hero );
				}
			}
		}

		// Ships are filtered the same way: level 0, gold or food resource, zero hp after a saved
		// earlier round, another grand arena deck, or GvG use. A mother ship is exempt from the
		// gvg_used check.
		foreach( SvShipAllData ship in UserDataManager.Ships.Values )
		{

			//レベル０を除外
			if( ship.level == 0 )
			{
				continue;
			}
			
			ClShipData ship_data = DataTableManager.GetData<ClShipData>( ship.ship_id );
			//母艦は別枠に
			//資源は出撃不可
			if( ship_data.ship_type == BTL_SHIP_TYPE.RESOURCE_GOLD
			 || ship_data.ship_type == BTL_SHIP_TYPE.RESOURCE_FOOD )
			{
				continue;
			}

			//n回戦型ボス対戦(逃げずに戦うでダメージを受けた艦は使用できない)
			if( GameWork.s_btl_start_data != null
			 && GameWork.s_btl_start_data.save_my_ship != null
			 && GameWork.s_btl_start_data.save_my_ship.ContainsKey(ship.key) ) 
			{
				SvSaveShip save_ship = GameWork.s_btl_start_data.save_my_ship[ship.key];
				int ship_calc_hp = ShipUtil.CalcHP( ship , save_ship );
				if( ship_calc_hp == 0 )
				{
					continue;
				}
			}

			//別の編成は除外
			if( is_grandareana && ShipUtil.IsSetAnotherDeck( g_deck_type , deckindex , ship.key ) )
			{
				continue;
			}	

			if (is_gvg) {
				if (is_defense) {
					if (gvg_ships != null && gvg_ships.Contains (ship.key)) {
						continue;
					}
				} else {
					if (ship_data.ship_type != BTL_SHIP_TYPE.MOTHER
						&& GameWork.s_btl_start_data != null
						&& GameWork.s_btl_start_data.gvg_used_ship != null
						&& GameWork.s_btl_start_data.gvg_used_ship.Contains (ship.key)) {
						continue;
					}
				}
			}
						
			// The mother ship is kept apart from the line ships; if several qualify, the last one
			// seen is used.
			if( ship_data.ship_type == BTL_SHIP_TYPE.MOTHER )
			{
				ship.sortie_index = EVENT_TYPE;
				m_mother_ship = ship;
			}
			else
			{
				ship.sortie_index = -1;
				ships.Add( ship );
			}
		}
		
		// Both modes share one placement routine and differ only in the hero pick and sort order.
		if( event_special )
		{
			return AutoSelectNormal( max , m_mother_ship , hero_type , ships , SelectHeroFromShipEvent , HeroSortEventFunc );
		}
		else
		{
			return AutoSelectNormal( max , m_mother_ship , hero_type , ships , SelectHeroFromShip , HeroSortFunc );
		}
	}

	/// <summary>
	/// Event heroes take precedence. The best hero of the ship's color is used if it is an event
	/// hero; otherwise the best event hero of any color. Without event heroes it falls back to
	/// color matching. Picks from the list heads, so lists must already be sorted.
	/// </summary>
	private static SvUserHeroData SelectHeroFromShipEvent( SvShipData sv_ship , Dictionary<int, List<SvUserHeroData>> hero_type )
	{
		SvUserHeroData hero = null;
		
		
		//イベントキャラがいるならば優先
		
		if( hero_type[EVENT_TYPE].Count > 0 )
		{
			if( hero_type.ContainsKey(sv_ship.color ) 
			&& hero_type[ sv_ship.color ].Count > 0
			&& HeroUtil.GetEventSpecialPoint(hero_type[ sv_ship.color ][0].hero_id) > 0 )
			{
				hero = hero_type[ sv_ship.color ][0];
			}
			else
			{
				hero = hero_type[EVENT_TYPE][0];
			}				
		}
		else if( hero_type.ContainsKey(sv_ship.color ) && hero_type[ sv_ship.color ].Count > 0 )
		{
			hero = hero_type[ sv_ship.color ][0];
		}
		
		return hero;	
	}

	/// <summary>
	/// Returns the best remaining hero of the ship's color, or null when that color is empty, so
	/// such a ship is left without a hero.
	/// </summary>
	private static SvUserHeroData SelectHeroFromShip( SvShipData sv_ship , Dictionary<int, List<SvUserHeroData>> hero_type )
	{
		SvUserHeroData hero = null;
		
		if( hero_type.ContainsKey(sv_ship.color ) && hero_type[ sv_ship.color ].Count > 0 )
		{
			hero = hero_type[ sv_ship.color ][0];
		}
		
		return hero;
	}
	
	/// <summary>
	/// Fills the line ships first, keeps one slot for balancing the lines and one for the mother
	/// ship, then seats the mother ship and fills leftover slots with heroes of any color. Heroes
	/// are consumed by personal_id, so no two seated heroes share one.
	/// </summary>
	private static List<SvShipAllData> AutoSelectNormal( int max , SvShipAllData mother_ship, Dictionary<int, List<SvUserHeroData>> hero_type , List<SvShipAllData> ships , Func<SvShipData , Dictionary<int, List<SvUserHeroData>> , SvUserHeroData> select_hero_func , Comparison<SvUserHeroData> hero_sort_func )
	{
		// Every bucket is sorted here so the pick functions can take index 0 as the best hero.
		int hero_total = 0;
		foreach (List<SvUserHeroData> hero_list in hero_type.Values) 
		{
			hero_list.Sort (hero_sort_func);
			hero_total += hero_list.Count;
		}
		
		if( hero_total == 0 )
		{
			return null;
		}
		
		List<SvShipAllData> result = new List<SvShipAllData>();

		// 残りは空いてる枠にレベル、ヒーローの条件でAutoSelectする
		// オート処理ではヒーローはupdateしない
		List<SvShipAllData> no_hero = new List<SvShipAllData> ();
		int h_line_index = 0;
		int m_line_index = 0;
		bool is_overed_m_line = false;
		
		// With max 1 only the mother ship is filled.
		if ( max > 1 ) 
		{
			// 艦Lvと艦オブジェクトLv平均降順でSort, 同値なら小さいデータIDから
			ships.Sort (new Comparison<SvShipAllData> ((SvShipAllData a, SvShipAllData b) => {
				// Order: ship level descending, then average object level descending, then key
				// ascending. E.g. equal levels with averages 2.0 and 3.5 give CeilToInt(1.5)=2, so
				// the 3.5 ship comes first.
				int a_lv = a.level;
				int b_lv = b.level;
				
				if (a_lv == b_lv) {
					float a_ave_lv = CalcShipObjectLevelAverage (a.objdata);
					float b_ave_lv = CalcShipObjectLevelAverage (b.objdata);
					if (a_ave_lv == b_ave_lv) {
						return (int)(a.key - b.key);
					}
					return Mathf.CeilToInt (b_ave_lv - a_ave_lv);
				} else {
					return b_lv - a_lv;
				}
			}));
			
			// Ships are taken best first; each is removed from the list whether or not it gets
			// placed.
			while (ships.Count > 0) 
			{
				SvShipAllData m_ship = ships [0];
				ClShipData d_ship = DataTableManager.GetData<ClShipData> (m_ship.ship_id);
				SvShipData sv_ship = BaseDataManager.GetBaseData().shipList[m_ship.ship_id];
				ships.RemoveAt (0);
				
				// A ship with a hero but a full line is dropped by the continue below; a ship with
				// no matching hero goes to no_hero for the last fill.
				SvUserHeroData selected_hero = select_hero_func( sv_ship , hero_type );
				
				if( selected_hero != null )
				{
					if (((int)d_ship.sortie_line_type) == (int)BTL_SORTIE_LINE_TYPE.FRONT && h_line_index < SORTIE_LINE_MAX) {
						m_ship.sortie_index = 300 + h_line_index;
						++h_line_index;
					}
					else if (d_ship.sortie_line_type == BTL_SORTIE_LINE_TYPE.MIDDLE && m_line_index < SORTIE_LINE_MAX) {
						m_ship.sortie_index = 200 + m_line_index;
						++m_line_index;
					}
					else {
						continue;
					}
					ChangeShipHero( m_ship , selected_hero.user_hero_id);
					
					// All heroes sharing this hero's personal_id leave every bucket, including the
					// event list, which holds the same objects.
					DeleteSameHero( hero_type , selected_hero.hero_id );
					
					result.Add( m_ship );
					// Stops at max - 2 placed ships; e.g. max 6 stops at 4, leaving one line slot
					// for the balancing step and one for the mother ship.
					if( (result.Count) >= max - 1 - 1 ) break;
				}
				else 
				{
					// ヒーローが枠からあぶれたら表示だけする
					no_hero.Add( m_ship );
				}
			}
			// The last line slot goes to the shorter line: middle first when front is ahead,
			// otherwise front. Only one ship is placed and the rest are collected into no_hero.
			if (ships.Count > 0 && result.Count < max - 1) {
				// 前衛, 中衛で別れるリスト
				List<SvShipAllData> h_ships = new List<SvShipAllData>();
				List<SvShipAllData> m_ships = new List<SvShipAllData>();
				
				foreach (SvShipAllData m_ship in ships)
				{
					ClShipData d_ship = DataTableManager.GetData<ClShipData> (m_ship.ship_id);
					if (((int)d_ship.sortie_line_type) == (int)BTL_SORTIE_LINE_TYPE.FRONT) {
						h_ships.Add(m_ship);
					}
					else if (d_ship.sortie_line_type == BTL_SORTIE_LINE_TYPE.MIDDLE) {
						m_ships.Add(m_ship);
					}
				}
								
				// 前衛より中衛を優先するケース
				if (h_line_index > m_line_index && m_ships.Count > 0 && m_line_index < SORTIE_LINE_MAX) {
					// Only the first middle ship with a matching hero is placed; once the flag is
					// set every later ship goes to no_hero.
					foreach (SvShipAllData m_ship in m_ships)
					{
						SvShipData sv_ship = BaseDataManager.GetBaseData ().shipList [m_ship.ship_id];
						SvUserHeroData selected_hero = select_hero_func (sv_ship, hero_type);
						
						if (!is_overed_m_line && selected_hero != null) {
							m_ship.sortie_index = 200 + m_line_index;
							++m_line_index;
							ChangeShipHero (m_ship, selected_hero.user_hero_id);
							DeleteSameHero (hero_type, selected_hero.hero_id);
							result.Add (m_ship);
							is_overed_m_line = true;
						} else {
							no_hero.Add(m_ship);
						}
					}
				}

				// 中衛より前衛を優先するケースと中衛がいなかった、あぶれたケース
				if (m_line_index > h_line_index || !is_overed_m_line ) {
					// Runs when middle is ahead or the middle step placed nothing. If the flag is
					// already set, all front ships only go to no_hero.
					if (h_ships.Count > 0 && h_line_index < SORTIE_LINE_MAX) {
						foreach (SvShipAllData m_ship in h_ships) {
							SvShipData sv_ship = BaseDataManager.GetBaseData ().shipList [m_ship.ship_id];
							SvUserHeroData selected_hero = select_hero_func (sv_ship, hero_type);
							
							if (!is_overed_m_line && selected_hero != null) {
								m_ship.sortie_index = 300 + h_line_index;
								++h_line_index;
								ChangeShipHero (m_ship, selected_hero.user_hero_id);
								DeleteSameHero (hero_type, selected_hero.hero_id);
								result.Add (m_ship);
								is_overed_m_line = true;
							} else {
								no_hero.Add(m_ship);
							}
						}
					}
				}
				// 中衛か後衛に行ってしまったらあぶれた艦は表示する
				if (is_overed_m_line) {
					// After a balancing placement the remaining ships are also kept for the final
					// fill; entries may repeat those added above.
					foreach (SvShipAllData ship in ships) {
						no_hero.Add (ship);
					}
				}
			}
		}	
		// あぶれたヒーローと成功したヒーロー
		List<SvUserHeroData> heroes = new List<SvUserHeroData>();
		
		// Whatever heroes are left, of any color, are candidates for the mother ship and the final
		// fill.
		foreach( List<SvUserHeroData> user_heroes in hero_type.Values )
		{
			heroes.AddRange(user_heroes);
		}

		if (heroes.Count < 1) {
			// あぶれたヒーローのきくものがなくて艦出撃の可能性低い場合
			int m_sortie_s_index = result.Count - 1;
			if (is_overed_m_line) m_sortie_s_index--;
			SvUserHeroData sortieed_user_hero = UserDataManager.Heroes[result [m_sortie_s_index].soldiers [0].hero.user_hero_id];
			UserDataManager.RemoveHeroFromShip (result[m_sortie_s_index].key, sortieed_user_hero);
			result.RemoveAt (m_sortie_s_index);
			heroes.Add (sortieed_user_hero);
		}
		
		// The mother ship gets the best remaining hero under the same order used for the buckets.
		heroes.Sort ( hero_sort_func );
		
		ChangeShipHero( mother_ship , heroes[0].user_hero_id );
		result.Add( mother_ship );
		
		// The flat list overload is used here because the dictionary is no longer consulted.
		DeleteSameHero( heroes , heroes[0].hero_id );

		// 空いている枠に艦が残ってたら空いてた枠にセットする
		while (heroes.Count > 0 && result.Count < max && no_hero.Count > 0) {
			// Leftover ships get the best remaining heroes regardless of color, still limited to
			// six slots per line; back line or full line ships are skipped.
			SvShipAllData m_ship = no_hero [0];
			ClShipData d_ship = DataTableManager.GetData<ClShipData> (m_ship.ship_id);
			no_hero.RemoveAt (0);
			if (((int)d_ship.sortie_line_type) == (int)BTL_SORTIE_LINE_TYPE.FRONT && h_line_index < SORTIE_LINE_MAX) {
				m_ship.sortie_index = 300 + h_line_index;
				++h_line_index;
			} else if (d_ship.sortie_line_type == BTL_SORTIE_LINE_TYPE.MIDDLE && m_line_index < SORTIE_LINE_MAX) {
				m_ship.sortie_index = 200 + m_line_index;
				++m_line_index;
			} else {
				continue;
			}
			ChangeShipHero (m_ship, heroes [0].user_hero_id);
			DeleteSameHero (heroes, heroes [0].hero_id);
			result.Add (m_ship);
		}
		
		return result;
	}
	
	/// <summary>
	/// Removes from every bucket each hero whose master personal_id equals that of hero_id.
	/// </summary>
	private static void DeleteSameHero( Dictionary<int, List<SvUserHeroData>> hero_type , int hero_id )
	{
		foreach (List<SvUserHeroData> heroes in hero_type.Values)
		{
			DeleteSameHero(heroes , hero_id );
		}
	}
	
	private static void DeleteSameHero( List<SvUserHeroData> heroes , int hero_id )
	{
		// Matching is by personal_id, so different cards of the same character are removed
		// together.
		int personal_id = BaseDataManager.GetBaseData().heroList[ hero_id ].personal_id;
		
		for( int i = 0 ; i < heroes.Count ; ++i )
		{
			if( BaseDataManager.GetBaseData().heroList[heroes[i].hero_id].personal_id == personal_id )
			{
				// The index is stepped back after RemoveAt so the element shifted into position i
				// is checked too.
				heroes.RemoveAt(i);
				i--;
			}
		}
	}

	/// <summary>
	/// A ship counts as manned when its first soldier slot has a nonzero hero_id; later slots are
	/// not checked.
	/// </summary>
	private static bool IsHeroSet(SvShipAllData ship)
	{
		if( ship.soldiers != null 
		 && ship.soldiers.Length > 0
		 && ship.soldiers[0].hero.hero_id != 0 )
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// True if any manned ship carries a hero sharing personal_id with the given hero.
	/// </summary>
	public static bool HasSameHero( List<SvShipAllData> ships, SvUserHeroData hero )
	{
		int personal_id = BaseDataManager.GetBaseData().heroList[ hero.hero_id ].personal_id;

		foreach( SvShipAllData ship in ships )
		{
			if( IsHeroSet(ship) && BaseDataManager.GetBaseData().heroList[ ship.soldiers[0].hero.hero_id ].personal_id == personal_id )
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Pairwise check over manned ships; true as soon as two different ships share a personal_id.
	/// </summary>
	public static bool HasSameHeroAll( List<SvShipAllData> ships )
	{
		for( int from = 0 ; from < ships.Count ; ++from )
		{
			if( IsHeroSet(ships[from]) )
			{
				int personal_id = BaseDataManager.GetBaseData().heroList[ ships[from].soldiers[0].hero.hero_id ].personal_id;

				for( int to = 0 ; to < ships.Count ; ++to )
				{				
					if( to != from && IsHeroSet(ships[to]) && BaseDataManager.GetBaseData().heroList[ ships[to].soldiers[0].hero.hero_id ].personal_id == personal_id )
					{
						return true;
					}
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Cuts every ship down to its first soldier slot. Heroes in other slots are taken off the ship
	/// unless they are the same user hero as the first slot.
	/// </summary>
	public static void RestrictOneHero( List<SvShipAllData> ships )
	{
		for( int ship_count = 0 ; ship_count < ships.Count ; ++ship_count )
		{
			SvSoldierTeamObj[] soldiers = ships[ship_count].soldiers;
			
			if( soldiers != null && soldiers.Length > 1 )
			{
				SvSoldierTeamObj[] new_team = new SvSoldierTeamObj[1];
				new_team[0] = soldiers[0];
				
				for( int team_idx = 1 ; team_idx < soldiers.Length ; ++team_idx )
				{
					if( new_team[0].hero.user_hero_id != soldiers[team_idx].hero.user_hero_id )
					{
						UserDataManager.RemoveHeroFromShip( ships[ship_count].key , UserDataManager.Heroes[ soldiers[team_idx].hero.user_hero_id ] );
					}
				}
				
				// The ship's array is replaced only after the removals, which still read the old
				// array.
				ships[ship_count].soldiers = new_team;
			}
		}	
	}
	
	/// <summary>
	/// Takes off every ship's first-slot hero whose personal_id matches the given hero's.
	/// </summary>
	public static void DropSameHero( List<SvShipAllData> ships, SvUserHeroData hero )
	{
		int personal_id = BaseDataManager.GetBaseData().heroList[ hero.hero_id ].personal_id;
	
		foreach( SvShipAllData ship in ships )
		{
			if( ship.soldiers != null 
			&& ship.soldiers.Length > 0
			&& ship.soldiers[0].hero.hero_id != 0
			&& BaseDataManager.GetBaseData().heroList[ ship.soldiers[0].hero.hero_id ].personal_id == personal_id )
			{
				UserDataManager.RemoveHeroFromShip( ship.key , ship.soldiers[0].hero );
			}
		}
	}
	
	/// <summary>
	/// Seats a user hero on a ship in three steps: clear the ship's current hero, take the new hero
	/// off any other ship, insert it. Skipping the middle step would leave the hero on two ships.
	/// </summary>
	private static void ChangeShipHero( SvShipAllData ship , long user_hero_id )
	{
		//指定艦
		if( ship.soldiers != null 
		&& ship.soldiers.Length > 0
		&& ship.soldiers[0].hero.user_hero_id != 0 )
		{
			//除去
			UserDataManager.RemoveHeroFromShip( ship.key , UserDataManager.Heroes[ ship.soldiers[0].hero.user_hero_id ] );
		}
		
		//他の艦から奪う
		if( UserDataManager.Heroes[ user_hero_id ].user_ship_id != 0 )
		{
			UserDataManager.RemoveHeroFromShip( UserDataManager.Heroes[ user_hero_id ].user_ship_id , UserDataManager.Heroes[ user_hero_id ] );
		}
		
		//セット
		UserDataManager.InsertHeroToShip( ship.key , UserDataManager.Heroes[ user_hero_id ] , null );
	}
	
	/// <summary>
	/// Sort order: level descending, then rarity descending, then user_hero_id ascending. E.g.
	/// levels 10 and 12 put the 12 first; equal levels and rarities put id 5 before id 8.
	/// </summary>
	private static int HeroSortFunc( SvUserHeroData a, SvUserHeroData b)
	{
		int a_lv = a.level;
		int b_lv = b.level;
		
		if( a_lv == b_lv )
		{
			int a_rarity = a.rarity;
			int b_rarity = b.rarity;
			
			if( a_rarity == b_rarity )
			{
				return (int)(a.user_hero_id - b.user_hero_id);
			}
			else
			{
				return (int)(b_rarity - a_rarity);
			}
		}
		else
		{
			return (int)(b_lv - a_lv);
		}
	}
	
	/// <summary>
	/// Same order as HeroSortFunc, except heroes with a positive event special point always come
	/// before those without.
	/// </summary>
	private static int HeroSortEventFunc( SvUserHeroData a, SvUserHeroData b)
	{
		bool a_event_chara = (HeroUtil.GetEventSpecialPoint(a.hero_id) > 0);
		bool b_event_chara = (HeroUtil.GetEventSpecialPoint(b.hero_id) > 0);
		
		if( a_event_chara != b_event_chara )
		{
			return a_event_chara ? -1 : 1;
		}
		
		int a_lv = a.level;
		int b_lv = b.level;
		
		if( a_lv == b_lv )
		{
			int a_rarity = a.rarity;
			int b_rarity = b.rarity;
			
			if( a_rarity == b_rarity )
			{
				return (int)(a.user_hero_id - b.user_hero_id);
			}
			else
			{
				return (int)(b_rarity - a_rarity);
			}
		}
		else
		{
			return (int)(b_lv - a_lv);
		}
	}

	// 艦オブジェクトLVの平均算出 
	private static float CalcShipObjectLevelAverage(SvShipObjectOne[] objs)
	{
		// Null or empty object lists average to 0, so such ships sort after any with leveled
		// objects. E.g. levels 3 and 4 give 3.5.
		if (objs == null || objs.Length == 0) return 0;

		float level = 0;
		foreach (SvShipObjectOne obj in objs) {
			level += obj.level;
		}
		return level / objs.Length;
	}
	
	/// <summary>
	/// Fills the window's lists from every ship except level 0 and gold or food resource ships;
	/// ships already holding a sortie_index are preselected.
	/// </summary>
	private void CreateSortieList()
	{
		foreach( SvShipAllData ship in UserDataManager.Ships.Values )
		{
			//資源は出撃不可
			 
			if( ship.level != 0 )
			{
				ClShipData ship_data = DataTableManager.GetData<ClShipData>( ship.ship_id );
				if( ship_data.ship_type == BTL_SHIP_TYPE.RESOURCE_GOLD
				 || ship_data.ship_type == BTL_SHIP_TYPE.RESOURCE_FOOD )
				{
					continue;
				}
					
				m_ship_pool.Add( ship );
				
				if( ship.sortie_index != -1 )
				{
					m_selected.Add( ship );
				}
			}
		}
	}
	
	/// <summary>
	/// Destroy only takes effect after the current frame, so the delegate still runs on this
	/// component.
	/// </summary>
	private void OnClose(WindowResponse.Reply rep)
	{		
		//ゲームオブジェクトの削除
		GameObject.Destroy(gameObject);

		//セット
		if( rep == WindowResponse.Reply.ACTION )
		{
			m_delegate();
			m_window = null;
		}
	}

	/// <summary>
	/// Callback run after the window closes with ACTION.
	/// </summary>
	public void SetDelegate(Action d)
	{
		m_delegate = d;
	}

	/// <summary>
	/// Slot limit passed to the window when it opens; set it before Start runs.
	/// </summary>
	public void SetMax(int m)
	{
		m_max = m;
	}

	/// <summary>
	/// True when any manned ship has a rental hero whose end_time lies before TimeUtil.Now.
	/// </summary>
	public static bool HasExpireRenalHero(List<SvShipAllData> ships)
	{
		foreach( SvShipAllData ship in ships )
		{
			if( IsHeroSet(ship) )
			{
				SvUserHeroData hero = ship.soldiers[0].hero;
				if( HeroUtil.IsRental(hero) && TimeUtil.GetDateTime( hero.rental.end_time , true ) < TimeUtil.Now ) 
				{
					return true;
				}
			}
		}
		
		return false;
	}

	//指定のレンタルヒーローが現在のデッキ内で編成できないならばtrue
	public static bool IsUnableSelectRentalHero( SvUserHeroData user_hero_data , bool is_defence , bool is_pvp , bool is_ga , bool is_gvg = false)
	{
		// A hero is unusable exactly when a reason text is returned; non-rental heroes never have
		// one.
		return !string.IsNullOrEmpty(GetUnableSelectRentalHeroReson( user_hero_data, is_defence , is_pvp , is_ga, is_gvg ));
	}

	/// <summary>
	/// Returns a localized reason or null. Mode checks run first in priority order: defence, grand
	/// arena, PvP, GvG, then the last quest's type. Then use count and expiry apply to every mode.
	/// </summary>
	public static string GetUnableSelectRentalHeroReson( SvUserHeroData user_hero_data , bool is_defence , bool is_pvp , bool is_ga, bool is_gvg )
	{
		if( HeroUtil.IsRental(user_hero_data) )
		{
			// A rental hero can never go into a defence deck, whatever its attack flags.
			if( is_defence )
			{
				return Localization.Get("RENTAL_UNABLE_SELECT_REASON_DEFENCE");
			}
			else if( is_ga )
			{
				if( user_hero_data.rental.ga_atk == 0 )
				{
					return Localization.Get("RENTAL_UNABLE_SELECT_REASON_GA");
				}
			}
			else if( is_pvp )
			{
				if( user_hero_data.rental.pvp_atk == 0 )
				{
					return Localization.Get("RENTAL_UNABLE_SELECT_REASON_PVP");
				}
			}
			else if( is_gvg )
			{
				if( user_hero_data.rental.gvg_atk == 0 )
				{
					return Localization.Get("RENTAL_UNABLE_SELECT_REASON_GVG");
				}
			}
			else 
			{
				// Outside the special modes, the permission used depends on the last quest's type:
				// expedition, guild raid boss, or any other quest.
				int quest_type = QuestUtil.GetBaseQuestByID( QuestUtil.GetLastQuestId() ).type;
				
				switch( quest_type )
				{
				case (int)QUEST_COMPETITION_TYPE.EXPEDITION:
					if( user_hero_data.rental.expedition_atk == 0 )
					{
						return Localization.Get("RENTAL_UNABLE_SELECT_REASON_EXPEDITON");
					}
					break;
				case (int)QUEST_COMPETITION_TYPE.RAID_BOSS_GUEILD:
					if( user_hero_data.rental.guild_chain_atk == 0 )
					{
						return Localization.Get("RENTAL_UNABLE_SELECT_REASON_GUILD_CHAIN");
					}
					break;
					
				default:
					if( user_hero_data.rental.quest_atk == 0 )
					{
						return Localization.Get("RENTAL_UNABLE_SELECT_REASON_QUEST");
					}
					break;
				}
			}

			//使用回数が０ならば除外
			if( user_hero_data.rental.use_cnt == 0 )
			{
				// A use count of zero blocks the hero even when the mode permits it.
				return Localization.Get("RENTAL_UNABLE_SELECT_REASON_CNT_OVER");
			}

			//期限切れならば除外
			if( TimeUtil.GetDateTime( user_hero_data.rental.end_time , true ) < TimeUtil.Now )
			{
				return Localization.Get("RENTAL_UNABLE_SELECT_REASON_TIME_OVER");
			}
		}

		// null means the hero may be selected.
		return null;
	}
}
