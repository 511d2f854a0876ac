/*
 * Drives the main simulation screen's button bar. Load wires each button's click handler and
 * localized label, then slides every panel in. PlayAllTween moves all the slide tweens together,
 * with mail, VIP and the side tab handled separately. It runs in reverse when the ship build menu
 * opens and forward again when that menu closes. The build menu, its new-ship badge and the login
 * bonus calendars each combine local user data with a server request whose callback finishes the
 * work.
 */
using System.Collections.Generic;
using UnityEngine;

public class SimMainUI : MonoBehaviour
{
	// --------------------------------------------------------------------------------
	// property:
	// -----------------------------------------------------------------
	public GameObject MapButton { get { return m_map_button.gameObject; } }
	public GameObject BuildButton { get { return m_build_button.gameObject; } }
	public ChatOneLineMessage ChatOneLineMessage { get { return m_chat_message; } }
	public GameObject PvPButton { get { return m_pvp_button.m_pvp_button.gameObject; } }
	/// <summary>
	/// Null until the build menu is first opened; OpenBuildTabMenu creates it once and reuses it
	/// afterwards.
	/// </summary>
	public SelectTabMenu BuildShipSelectMenu { get { return m_select_tab_menu; } }
	public SimMainUITab TabUI { get { return m_tab; } }
	// --------------------------------------------------------------------------------
	// data member:
	// -----------------------------------------------------------------
	// 地図
	[SerializeField]
	private UIEventListener m_map_button;

	[SerializeField]
	private UILabel m_map_label;

	[SerializeField]
	private TweenPosition m_map_tween;

	[SerializeField]
	private GameObject m_map_friend_share;

	// 造船
	[SerializeField]
	private UIEventListener m_build_button;

	[SerializeField]
	private UILabel m_build_label;

	[SerializeField]
	private TweenPosition m_build_tween;

	[SerializeField]
	private GameObject m_build_badge;

	// ミッション
	[SerializeField]
	private UIEventListener m_mission_button;

	[SerializeField]
	private UILabel m_mission_label;

	[SerializeField]
	private TweenPosition m_mission_tween;

	// ショップ
	[SerializeField]
	private UIEventListener m_shop_button;

	[SerializeField]
	private UILabel m_shop_label;

	[SerializeField]
	private TweenPosition m_shop_tween;

	// チャット
	[SerializeField]
	private TweenPosition m_chat_tween;
	
	/// <summary>
	/// Every entry gets the same click handler in LoadChatButton, so each chat button opens the
	/// same channel log.
	/// </summary>
	[SerializeField]
	private UIEventListener[] m_chat_button;

	[SerializeField]
	private UILabel m_chat_label;

	[SerializeField]
	private ChatOneLineMessage m_chat_message;

	// PvPボタン
	[SerializeField]
	private TweenPosition m_pvp_tween;

	[SerializeField]
	private PvPButton m_pvp_button;

	/// <summary>
	/// The banner, item and campaign tweens have no button here and move only through PlayAllTween.
	/// </summary>
	[SerializeField]
	private TweenPosition m_banner_tween;

	// ギルド
	[SerializeField]
	private UIEventListener m_guild_button;

	[SerializeField]
	private UILabel m_guild_label;

	[SerializeField]
	private TweenPosition m_guild_tween;

	[SerializeField]
	private GameObject m_gvg_info_root;

	[SerializeField]
	private UILabel m_gvg_info_label;

	[SerializeField]
	private TweenPosition m_item_tween;

	// メール
	[SerializeField]
	private TweenPosition m_mail_tween;

	[SerializeField]
	private TweenPosition m_campain_tween;

	[SerializeField]
	private SimMainUITab m_tab;

	// VIP
	[SerializeField]
	private TweenPosition m_vip_tween;

	/// <summary>
	/// Its enabled flag follows the last direction passed to PlayMailTween, whether or not the mail
	/// badge let the mail tween move.
	/// </summary>
	[SerializeField]
	private UISprite m_vip_sprite;

	// ログインボーナス
	[SerializeField]
	private UIEventListener m_login_bonus_button;

	[SerializeField]
	private UILabel m_login_bonus_label;

	[SerializeField]
	private GameObject m_login_bonus_object;

	// ビルドメニュー
	private SelectTabMenu m_select_tab_menu;

	// ログインボーナス
	public static SvLoginBonusSpecial[] m_login_bonus_data_list = null;
	/// <summary>
	/// Index into m_login_bonus_data_list of the special calendar currently shown, reset to 0 on
	/// each button press. The static list above outlives this component, so once it has been filled
	/// the special calendars are shown again from memory without a new request.
	/// </summary>
	private int m_special_login_bonus_count = 0;

	// ================================================================================
	// public method:
	// -----------------------------------------------------------------
	public void Load()
	{
		// The loaders only assign handlers and text. The tab loads after them, and the slide-in
		// runs last with a 0.5 second delay.
		LoadMapButotn();
		LoadBuildButton();
		LoadMissionButton();
		LoadChatButton();
		LoadShopButton();
		LoadGuildButton();
		LoadLoginBonusButton();
		m_tab.LoadTab();

		PlayAllTween( true, 0.5f );
	}

	/// <summary>
	/// forward plays each tween toward its end state and false plays it back, all starting after
	/// the same delay.
	/// </summary>
	public void PlayAllTween( bool forward, float delay = 0.0f )
	{
		// 全ての物を前後に進める:
		List<TweenPosition> tween_list = new List<TweenPosition>()
		{
			m_map_tween,
			m_build_tween,
			m_shop_tween,
			m_mission_tween,
			m_chat_tween,
			m_banner_tween,
			m_item_tween,
			m_pvp_tween,
			m_campain_tween,
			m_guild_tween,
		};
		foreach( TweenPosition tween in tween_list ) 
		{
			// The delay is reassigned on every call, so the build menu's calls with the default 0
			// replace the 0.5 that Load set.
			tween.delay = delay;
			tween.Play( forward );
		}
		// メールとVIPは特例:
		PlayMailTween( forward, delay );

		// SimTabも特例:
		m_tab.PlayTween( forward, delay );
	}

	/// <summary>
	/// When going forward, the mail and VIP tweens move only while the mailbox badge is valid; when
	/// going back they always reverse. Example: with no mail badge, Load leaves the mail panel
	/// where it was but still enables the VIP sprite.
	/// </summary>
	private void PlayMailTween( bool forward, float delay )
	{
		if( forward )
		{
			if( UserDataManager.IsBadgeValid( SimBadge.MAIL_BOX ) )
			{
				m_mail_tween.delay = delay;
				m_mail_tween.Play( true );
				// VIP高速化:
				if( m_vip_tween )
				{
					// Unity's bool test on m_vip_tween skips this block when the tween is
					// unassigned or destroyed.
					m_vip_tween.delay = delay;
					m_vip_tween.Play( true );
				}
			}
		}
		else
		{
			m_mail_tween.delay = delay;
			m_mail_tween.Play( false );
			// VIP高速化:
			if( m_vip_tween )
			{
				m_vip_tween.delay = delay;
				m_vip_tween.Play( false );
			}
		}

		// VIPはここでSpriteを表示するかを決める
		m_vip_sprite.enabled = forward;
	}

	/// <summary>
	/// When no ship qualifies for the build button, the button slides out and is deactivated only
	/// in the tween's finish callback; if a ship still qualifies, nothing happens.
	/// </summary>
	public void DisableBuildButton()
	{
		bool is_build_button = IsBuildButton();
		if (!is_build_button)
		{
			m_build_tween.PlayReverse();
			m_build_tween.SetOnFinished (() => {
				m_build_button.gameObject.SetActive (false);
				});
		}
	}


	// --------------------------------------------------------------------------------
	// private method:
	// -----------------------------------------------------------------
	private void LoadMapButotn()
	{
		m_map_button.onClick = OnClickMapButton;

		m_map_friend_share.SetActive( QuestUtil.HasFriendShare( 0 ) );

		m_map_label.text = Localization.Get( "SIM_UI_MAP" );
	}

	private void LoadBuildButton()
	{
		m_build_button.onClick = OnClickBuildButton;

		// ボタンの文章を設定:
		string button_str = string.Empty;
		// Below the placement maximum the label offers building, and at or above it the label
		// offers changing. Example: with a maximum of 5 and 5 ships placed, the change label is
		// shown.
		if( SimFunc.GetPlacementShipCount() < BaseDataManager.GetDefineData( DefineDataType.SHIP_PLACEMENT_MAX ) )
		{
			button_str = Localization.Get( "SIM_UI_BUILD_SHIP" );
		}
		else
		{
			button_str = Localization.Get( "SIM_UI_CHANGE_SHIP" );
		}
		m_build_label.text = button_str;

		// バッジ:
		SetBuildBadge();
	}

	private void SetBuildBadge()
	{
		// ボタン表示判定:
		m_build_button.gameObject.SetActive( IsBuildButton() );

		// Newバッジ:
		m_build_badge.gameObject.SetActive( IsBuildNewBadge() );
	}

	/// <summary>
	/// Returns true as soon as any ship is unplaced (placement_id 0) or at level 0. Gold and food
	/// resource ships are ignored until the resource-ship tutorial is done. With no ships it
	/// returns false and the button hides.
	/// </summary>
	private bool IsBuildButton()
	{
		foreach( SvShipAllData ship_data in UserDataManager.Ships.Values )
		{
			ClShipData cl_ship_data =  DataTableManager.GetData<ClShipData>( ship_data.ship_id );
			//チュートリアル中は資源船は表示しない
			if( ( cl_ship_data.ship_type == BTL_SHIP_TYPE.RESOURCE_GOLD || cl_ship_data.ship_type == BTL_SHIP_TYPE.RESOURCE_FOOD ) && ! TutorialManager.IsIngameTutorialDone( TutorialIngameDef.MAP_ResourceShip ) ) 
			{
				continue;
			}
			else
			{
				if( ship_data.placement_id == 0 )
				{
					return true;
				}
				if( ship_data.level == 0 )
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// True while any ship still carries the new flag; OpenBuildTabMenu clears the flags after its
	/// server call.
	/// </summary>
	private bool IsBuildNewBadge()
	{
		foreach( SvShipAllData ship_data in UserDataManager.Ships.Values )
		{
			if( ship_data.is_new == (int)BoolType.DEF.TRUE )
			{
				return true;
			}
		}

		return false;
	}

	private void LoadMissionButton()
	{
		m_mission_button.onClick = OnClickMissionButton;

		m_mission_label.text = Localization.Get( "SIM_UI_MISSION" );
	}

	private void LoadChatButton()
	{
		foreach( UIEventListener button in m_chat_button )
		{
			button.onClick = OnClickChatButton;
		}

		m_chat_label.text = Localization.Get( "SIM_UI_CHAT" );
	}

	/// <summary>
	/// Only the label is set; no click handler is assigned to the shop button here.
	/// </summary>
	private void LoadShopButton()
	{
		m_shop_label.text = Localization.Get( "SIM_UI_SHOP" );
	}

	private void LoadGuildButton()
	{
		m_guild_button.onClick = OnClickGuildButton;

		m_guild_label.text = Localization.Get( "GUILD_BUTTON_NAME" );

		string gvg_msg = string.Empty;
		if( UserDataManager.GvGPublicityData != null )
		{
			gvg_msg = UserDataManager.GvGPublicityData.gvg_msg;
		}
		// The GvG box is shown only for a non-empty message; without publicity data the message
		// stays empty and the box hides.
		m_gvg_info_root.SetActive( ! string.IsNullOrEmpty( gvg_msg ) );
		m_gvg_info_label.text = gvg_msg;
	}

	// --------------------------------------------------------------------------------
	// action:
	// -----------------------------------------------------------------
	void OnClickMapButton( GameObject go )
	{
		// The saved MAP_SERIES preference picks the scene: 6, 7 and 8 each have their own map, and
		// any other value opens the standard map, including the 0 returned when the preference is
		// unset.
		SeManager.PlaySelect();

		// 選択された地図によってシーンを変える:
		switch (PlayerPrefs.GetInt("MAP_SERIES", 0))
		{
			case 6 :
				SimMain.ChangeSceneFromSim("hard_map", SceneManager.Type.Object, true, true, true, true, true, true );
				break;
			case 7:
				SimMain.ChangeSceneFromSim ("second_map", SceneManager.Type.Object, true, true, true, true, true, true);
				break;
			case 8:
				SimMain.ChangeSceneFromSim ("hard_second_map", SceneManager.Type.Object, true, true, true, true, true, true);
				break;
			default :
				SimMain.ChangeSceneFromSim( "map", SceneManager.Type.Object, true, true, true, true, true, true );
				break;
		}
	}

	/// <summary>
	/// Clicks are ignored while the build tween is enabled, because NGUI tweens disable themselves
	/// when they finish, and also while a build menu already exists.
	/// </summary>
	public void OnClickBuildButton( GameObject go )
	{
		if( m_build_tween.enabled )
		{
			return;
		}
		// すでに選択中なら終了:
		if( m_select_tab_menu != null )
		{
			return;
		}

		OpenBuildTabMenu();
	}

	/// <summary>
	/// Order matters here. The panels slide out, any facility placement buttons are dismissed, ship
	/// positions are committed and the formation mode is reset before the ship list is filled. All
	/// three callbacks slide the panels back in, and choosing or dragging out an item also places a
	/// temporary ship and destroys the menu.
	/// </summary>
	private void OpenBuildTabMenu()
	{
		FleetSetManager fleet_set = SimMain.GetSimMain().GetFleetSetManager;

		// 移動モードなら何もしない:
		if( fleet_set.SetMode == FormationSetMode.MOVE_SHIP ||
			fleet_set.SetMode == FormationSetMode.MOVE_TEMP ||
			fleet_set.SetMode == FormationSetMode.DRAG_BUILD )
		{
			// In the move or drag-build modes no menu opens and the panels stay where they are.
			return;
		}

		PlayAllTween( false );

		// 施設ビルド中なら終了:
		SimMain.GetSimMain().GetSimUI.m_building_set_ui.SetActiveButtonObj( null, 0, 0 );

		// 艦娘の位置を確定させておく:
		fleet_set.ConfirmShipPos();
		fleet_set.ChangeFormationSetMode( FormationSetMode.NONE );

		// タブを作る:
		if( m_select_tab_menu == null )
		{
			m_select_tab_menu = SelectTabMenu.CreateTabMenu( gameObject, PANEL_TYPE.UI_MAIN );
		}

		// ボタン:
		System.Action<SelectTabItemPart> selectItem = (item) =>
		{
			// キメラを配置する:
			fleet_set.BuildTempUserShip( item.m_tab_item_data.personal_id );

			// 終了:
			m_select_tab_menu.CloseAndDestroy();

			PlayAllTween( true );
		};
		// クローズ:
		System.Action<GameObject> close = (obj) =>
		{
			PlayAllTween( true );
		};
		// ドラッグアウト:
		System.Action<SelectTabItemPart, Vector2> dragOut = (item, pos) =>
		{
			// キメラを配置する:
			fleet_set.BuildTempUserShipDragOut( item.m_tab_item_data.personal_id, pos );

			// 終了:
			m_select_tab_menu.CloseAndDestroy();

			PlayAllTween( true );
		};

		// ここでバッジを消します:
		if( IsBuildNewBadge() )
		{
			// When new ships exist, the server is told they were displayed and the list is filled
			// only in the callback. That callback runs without checking success, then clears every
			// local new flag and hides the badge.
			var request = GameNotifyShipDisplayRequest.Create();
			var	connect = new ConnectBase();
			connect.Request( request, ( bool success, ServerWebResponse resp ) =>
				{
					m_select_tab_menu.SetShipList( selectItem, null, close, dragOut );

					// タブを開く前に作る方(先にクリエイトされているとバッジが消えない可能性がある):
					foreach( SvShipAllData ship_data in UserDataManager.Ships.Values )
					{
						if( ship_data.is_new == (int)BoolType.DEF.TRUE )
						{
							ship_data.is_new = (int)BoolType.DEF.FALSE;
						}
					}
					m_build_badge.gameObject.SetActive( false );
				},
				false, true );
		}
		else
		{
			// Without new ships the list is filled at once, with no request.
			m_select_tab_menu.SetShipList( selectItem, null, close, dragOut );
		}
	}

	void OnClickMissionButton( GameObject go )
	{
		AchievementWindow.CreateAndOpen(0);
	}

	void OnClickChatButton( GameObject go )
	{
		SingletonBase<ChatViewController>.Instance.OpenChatLogWindow (ChatCategory.Channel);

	}

	void OnClickGuildButton( GameObject go )
	{
		Guild.Check();
	}
	
		// ログインボーナス
	private void LoadLoginBonusButton()
	{
		m_login_bonus_button.onClick = OnClickLoginBonusButton;

		m_login_bonus_label.text = Localization.Get( "LoginBonus_Calendar" );
	}
	
	void OnClickLoginBonusButton( GameObject go )
	{
		// 特別ログインボーナスチェック
		ShowSpecialLoginBonus();
	}

	/// <summary>
	/// Special calendars come first, one after another through CloseSpecialLoginBonus, and the
	/// regular calendar follows them. A cached non-empty list is shown without a request. Otherwise
	/// the server is asked, and an empty result or a failed request goes straight to the regular
	/// calendar, leaving the cache as it was.
	/// </summary>
	private void ShowSpecialLoginBonus()
	{
		m_special_login_bonus_count = 0;

		if(m_login_bonus_data_list != null && m_login_bonus_data_list.Length>0)
		{
			EventLoginBonusWindow.ShowCalendar( m_login_bonus_data_list[m_special_login_bonus_count], CloseSpecialLoginBonus);
		}
		else
		{
			var request = GameShowLoginBonusSpecialRequest.Create();
			var	connect = new ConnectBase();
			connect.Request( request, ( bool success, ServerWebResponse resp ) =>
			{
				if(success)
				{
					var response = (GameShowLoginBonusSpecialResponse)resp;

					if(response.bonus != null && response.bonus.Length >0)
					{
						m_login_bonus_data_list = response.bonus;
						EventLoginBonusWindow.ShowCalendar( m_login_bonus_data_list[m_special_login_bonus_count], CloseSpecialLoginBonus);
					}
					else
					{
						ShowLoginBonus();
					}
				}
				else
				{
					ShowLoginBonus();
				}
			}, false, true );
		}
	}

	/// <summary>
	/// Runs when a special calendar closes and advances the index. Example: with 2 special bonuses,
	/// closing the first shows index 1, and closing that one makes the count 2, so the regular
	/// calendar opens.
	/// </summary>
	private void CloseSpecialLoginBonus()
	{
		m_special_login_bonus_count ++;
		if (m_special_login_bonus_count < m_login_bonus_data_list.Length) {
			EventLoginBonusWindow.ShowCalendar (m_login_bonus_data_list [m_special_login_bonus_count], CloseSpecialLoginBonus);
		}
		else
		{
			ShowLoginBonus();
		}
	}

	/// <summary>
	/// A cached received bonus with a seq_no above 0 and a non-empty calendar is shown locally.
	/// Otherwise the server is asked, and the result is cached and shown only on success with a
	/// received bonus whose seq_no is not 0; in every other case nothing is shown.
	/// </summary>
	private void ShowLoginBonus()
	{
		if (LoginBonus.received_bonus != null && LoginBonus.received_bonus.seq_no > 0
			&& LoginBonus.bonus_calendar != null && LoginBonus.bonus_calendar.Length > 0) {
			LoginBonusWindow.ShowCalendar (LoginBonus.received_bonus, LoginBonus.bonus_calendar, null);
		} else {
			var request = GameShowLoginBonusRequest.Create();
			var	connect = new ConnectBase();
			connect.Request( request, ( bool success, ServerWebResponse resp ) =>
			{
				if(success)
				{
					var response = (GameShowLoginBonusResponse)resp;

					if (response.received_bonus != null && response.received_bonus.seq_no != 0) {
						LoginBonus.received_bonus = response.received_bonus;
						LoginBonus.bonus_calendar = response.bonus_calendar;
						LoginBonusWindow.ShowCalendar (LoginBonus.received_bonus, LoginBonus.bonus_calendar, null);
					}
				}
			}, false, true );
		}
	}
}
