/*
 * Shows one guild chain battle log entry as an expandable list cell driven by
 * GuildChainBattleLogWindow. Setup fills the labels and hero icon, resets the fleet view to the
 * player's party, and reopens the cell when its index is the window's OpenCellIndex. Open builds
 * ship icons for the chosen fleet and Close destroys them, so icons exist only while the cell is
 * open. The switch button toggles between party and enemy fleets and rebuilds the icons, and
 * dragging or scrolling on the cell asks the window to close its cells.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class GuildChainBattleLogCell : OpenAjustCell 
{	
	[SerializeField] private UILabel m_name;					// ユーザー名
	[SerializeField] private UILabel m_round;					// ラウンド
	[SerializeField] private UILabel m_time;					// 戦闘時間
	[SerializeField] private UILabel m_caption;					// 貢献ポイント キャプション
	[SerializeField] private UILabel m_point;					// 貢献ポイント
	
	[SerializeField] private UISprite m_bg;						// 背景
	[SerializeField] private GameObject m_player_cell_frame; 	// プレイヤー　セルフレーム

	[SerializeField] private Transform m_hero_icon_node;		// 提督ノード

	[SerializeField] private UIButton m_button_switch_ship;		// 艦隊切り替え　ボタン
	[SerializeField] private UILabel m_label_switch_ship;		// 艦隊切り替え　ラベル
	[SerializeField] private UILabel m_fleet_label;				// パーティー表示ラベル
	[SerializeField] private UIGrid m_ship_icon_grid;			// 艦隊アイコングリッド
	[SerializeField] private UIScrollView m_ship_icon_scroll_view;		// 艦隊アイコン　スクロールビュー
	[SerializeField] private UIPanel m_ship_icon_panel; 				// UI Panel

	[SerializeField] private UIEventListener m_event_listener;	// InputEvent

	private GuildChainBattleLogWindow m_window;
	private int m_index;
	private SvGuildChainBattleLog m_battle_log;
	private HeroIcon m_hero_icon;
	private bool m_set_depth_onece;
	private List<ShipIcon> m_ship_icon_list;
	private bool m_selected_player_mode;
	
	/*=============================================================================
	 * public method
	 * ============================================================================*/
	/**
	 * セルを開く
	 * */
	public override void Open()
	{
		base.Open();

		// Records this cell as the open one and puts its icon panel at the window's cell depth
		// before the icons are created.
		m_window.OpenCellIndex = m_index;
		m_ship_icon_panel.depth = m_window.CellPanelDepth;
		m_button_switch_ship.defaultColor = UnityEngine.Color.white;
		
		CreateShipIcon();
	}
	
	public override void Close()
	{
		// Setting -1 tells the window's CloseCell that no cell is open.
		m_window.OpenCellIndex = -1;
		base.Close();
		
		DestroyShipIcon();
	}
	
	public override void Awake()
	{
		base.Awake();
		// The icon list is created here, so CreateShipIcon and DestroyShipIcon need Awake to have
		// run first.
		m_ship_icon_list = new List<ShipIcon>();
		
		UIEventListener.Get( m_button_switch_ship.gameObject ).onClick += OnClickSwitchShip;
		
		// Assigning rather than adding replaces any earlier drag handler on this listener.
		m_event_listener.onDrag = delegate( GameObject go, Vector2 delta )
		{
			if ( m_window )
			{
				m_window.CloseCell();
			}
		};	
		m_event_listener.onScroll = delegate( GameObject go, float delta )
		{
			if ( m_window )
			{
				m_window.CloseCell();
			}
		};			
	}
	
	public override void OnDestroy()
	{
		base.OnDestroy();
		Dispose();
	}

	public void Dispose()
	{
		DestroyShipIcon();

		if ( m_hero_icon != null )
		{
			m_hero_icon.Dispose();
			m_hero_icon = null;
		}
	}

	public void Setup( GuildChainBattleLogWindow window, int index, SvGuildChainBattleLog battle_log )
	{
		m_window = window;
		m_index = index;
		m_battle_log = battle_log;
		
		m_name.text = m_battle_log.name;
		m_round.text = string.Format( Localization.Get( "GUILD_CHAIN_BATTLE_LOG_ROUND" ) , m_battle_log.round );
		m_caption.text = Localization.Get( "GUILD_CHAIN_BATTLE_LOG_POINT" );
		m_point.text = string.Format ( Localization.Get( "GUILD_CHAIN_BATTLE_LOG_POINT_UNIT" ), m_battle_log.rank_point );
		SetBattleTime( m_battle_log.battle_date );
						  
		SetPlayerCellFrame( m_battle_log.user_id == UserDataManager.UserID );
		SetHeroIcon( m_battle_log.hero_id, m_battle_log.hero_rarity, m_battle_log.hero_level, ( m_battle_log.hero_awakening == 2 ), m_battle_log.hero_job_level );	
		// Every Setup starts in player mode, so the party fleet shows first whatever mode the cell
		// was in before.
		SetSwitchShipMode( true );

		// Open must follow the assignments above, because it builds icons from m_battle_log and
		// the current mode.
		if ( m_window.OpenCellIndex == m_index )
		{
			Open();
		}
	}
	
	private void SetBattleTime( long time )
	{
		DateTime dt = TimeUtil.GetDateTime( time , true );
		// The pattern pads only the minutes, so one-digit months, days and hours print as a single
		// digit.
		m_time.text = Localization.Get( "GUILD_CHAIN_BATTLE_LOG_TIME" ) + dt.ToString( "yyyy/M/d H:mm" );
	}
	
	private void SetPlayerCellFrame( bool is_active )
	{
		m_player_cell_frame.SetActive( is_active );
	}
	
	private void SetSwitchShipMode( bool selected_player )
	{
		m_selected_player_mode = selected_player;
		// In player mode the button offers the enemy fleet and the fleet label names the player's;
		// the other mode swaps both texts.
		m_label_switch_ship.text = ( ! m_selected_player_mode ) ? Localization.Get( "GUILD_CHAIN_BATTLE_LOG_SWITCH_PL" ) : Localization.Get( "GUILD_CHAIN_BATTLE_LOG_SWITCH_EN" );
		m_fleet_label.text = ( ! m_selected_player_mode ) ? Localization.Get( "GUILD_CHAIN_BATTLE_LOG_EN_FLEET" ) : Localization.Get( "GUILD_CHAIN_BATTLE_LOG_PL_FLEET" );
	}

	private void SetHeroIcon( int id, int rarity, int level, bool is_awaken, int job_level )
	{
		// The icon is created and parented only once per cell; later calls only replace its hero
		// data.
		if ( m_hero_icon == null )
		{		
			m_hero_icon = HeroIcon.Create();

			Transform t = m_hero_icon.transform;
			t.parent = m_hero_icon_node;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;

			m_hero_icon.SetDepth( 5 );
		}

		// Only id, rarity, level and job level are filled in; the other hero fields keep their
		// defaults.
		SvUserHeroData hero_data = new SvUserHeroData();
		hero_data.rarity = rarity;
		hero_data.level = level;
		hero_data.hero_id = id;
		hero_data.job_level = job_level;
		
		m_hero_icon.SetHero( hero_data, is_awaken, 0, 0, false );
	}

	private void SetHeroIconDepth( int depth )
	{
		// The flag makes the shift apply once: a widget at depth 3 shifted by 10 stays at 13 on
		// later calls.
		if ( ! m_set_depth_onece )
		{
			UIWidget[] widgets = transform.GetComponentsInChildren<UIWidget>();
			foreach ( UIWidget w in widgets )
			{
				w.depth += depth;
			}	
			
			if ( m_hero_icon )
			{	
				m_hero_icon.SetDepth( depth );
			}
			
			m_set_depth_onece = true;
		}
	}

	private void CreateShipIcon()
	{
		// 自分のときは自分の艦隊　相手の時は相手の艦隊
		SvShipAllData[] ships = ( ! m_selected_player_mode ) ? m_battle_log.enemy : m_battle_log.party;

		// Entries that ShipUtil.IsResouce accepts are skipped; the rest become display-only icons,
		// with collider and button disabled.
		foreach ( SvShipAllData s in ships )
		{
			if ( ShipUtil.IsResouce( s.ship_id ) )
			{
				continue;
			}
			
			// アイコン
			ShipIcon icon = ShipIcon.Create();
			icon.SetShip( s, false );
			icon.SetHeroIcon();
			icon.SetActiveCollider( false );
			icon.gameObject.transform.parent = m_ship_icon_grid.gameObject.transform;
			icon.gameObject.transform.localScale = Vector3.one;
			icon.gameObject.transform.localPosition = Vector3.zero;				
			icon.GetButton().enabled = false;
			
			icon.SetDepth( 5 );
			
			m_ship_icon_list.Add( icon );
		}
		
		// グリッドの表示位置リセット
		m_ship_icon_grid.repositionNow = true;
		// Replaces any earlier handler; the scroll view is reset after the grid has laid out the
		// new icons.
		m_ship_icon_grid.onReposition = delegate()
		{
			m_ship_icon_scroll_view.ResetPosition();
			m_ship_icon_scroll_view.UpdateScrollbars();
		};
	}
	
	private void DestroyShipIcon()
	{
		// Destroys every icon this cell created and empties the list; with no icons it only
		// clears.
		for ( int i = 0; i < m_ship_icon_list.Count; i++ )
		{
			GameObject.Destroy( m_ship_icon_list[i].gameObject );
		}	
		
		m_ship_icon_list.Clear();
	}

	private void OnClickSwitchShip( GameObject go )
	{
		SeManager.PlaySelect();
		
		SetSwitchShipMode( ! m_selected_player_mode );
		DestroyShipIcon();
		CreateShipIcon();
	}
}
