/*
 * Drives the guild creation form. Awake wires each highlight frame and disables the create button,
 * and Start fills the draft profile with the player's name, level and defaults, picks the leader
 * hero and a mother ship, and subscribes to profile change events. Each change marks its frame
 * dirty, and OnNextFrame moves the highlight to the first frame still untouched. The create button
 * needs a name, a hero and a ship. Pressing it opens a confirmation dialog whose create event
 * spends gold and sends the creation request.
 */
using UnityEngine;
using System;
/// <summary>
/// ギルドの作成コンポーネント.
/// </summary>
public class GuildCreate : MonoBehaviour
{
	/// <summary>
	/// One highlight frame per form field, indexed in the order of Type. m_dirty means the field is
	/// done. m_touch_count records taps, so a value change only counts once the user has tapped
	/// that frame.
	/// </summary>
	[System.Serializable]
	private class SelectFrame
	{
		public enum Type
		{
			GuildName = 0,
			Attribute,
			LevelCondition,
			RookicCondition,
			ApprovalStatus,
			HeroIcon,
			ShipIcon,
			Comment,
		}

		[SerializeField]
		UIEventListener m_event_listener;

		[SerializeField]
		GameObject m_frame_obj;

		[SerializeField]
		bool m_touch_dirty;

		public int m_touch_count;

		public bool m_dirty;

		GuildCreate m_owner;
		//------------------------------------------
		public void Setup( GuildCreate owner )
		{
			m_owner = owner;

			if (m_event_listener)
			{
				m_event_listener.onClick = ( obj ) =>
				{
					// Clears every highlight first so at most one frame is lit after the tap.
					m_owner.DisableSelectFrameAll();

					// Frames flagged m_touch_dirty count as done on the tap itself and pass the
					// highlight on. Other frames just light themselves until a change event marks
					// them dirty.
					if( m_touch_dirty )
					{
						m_dirty = true;
						m_owner.OnNextFrame();
					}
					else
					{
						SetFrameActive(true);
					}
					// Counted after handling, so change events that follow this tap see a count
					// above zero.
					++m_touch_count;
				};
			}
		}

		public void SetFrameActive( bool is_active )
		{
			m_frame_obj.SetActive(is_active);
		}
	}

	[SerializeField]
	SelectFrame[] m_select_frames;

	[SerializeField]
	GuildProfileEditable m_guild_profile;

	[SerializeField]
	UIButton m_button_create;

	SvUserHeroData m_select_hero;

	SvShipAllData m_select_ship;

	ConnectBase m_Connector = new ConnectBase();
	//------------------------------------------
	void Awake()
	{
		foreach( SelectFrame frame in m_select_frames )
		{
			frame.Setup( this );
		}

		UIEventListener.Get(m_button_create.gameObject).onClick = OnClickCreate;
		// Stays disabled until OnChangeButtonState finds a name, a hero and a ship.
		m_button_create.isEnabled = false;
	}

	void OnDestroy()
	{
		// Stops any request still in flight when the form is destroyed.
		if( m_Connector.IsConnecting )
		{
			m_Connector.Abort();
		}
	}

	void Start()
	{
		m_guild_profile.LeaderName = UserDataManager.Param.name;
		m_guild_profile.LeaderLevel = UserDataManager.Param.level;
		m_guild_profile.Power = 0;
		m_guild_profile.CreateTime = TimeManager.CurrentTime;
		// The name starts empty, which keeps the create button disabled. The comment starts as the
		// localized default text, capped at the profile comment length.
		m_guild_profile.SetDefaultValue( string.Empty
										, (int)GuildDef.DefaultSelect.ATTRIBUTE
										, (int)GuildDef.DefaultSelect.LEVEL_CONDITION
										, (int)GuildDef.DefaultSelect.ROOKIE_CONDITION 
										, (int)GuildDef.DefaultSelect.APPROVAL_CONDITION
										, Localization.Get("GUILD_CREATE_COMMENT_DEFAULT")
										, GuildDef.MaxLength.GUILD_PROFILE_COMMENT);

		// 艦隊指揮官の初期設定
		long user_hero_id = -1;
		// Takes the first hero flagged as leader. If none is found, the id stays -1 and
		// m_select_hero stays null, which keeps creation disabled.
		foreach (SvUserHeroData hero in UserDataManager.Heroes.Values)
		{
			if (hero.is_leader == 1)
			{
				user_hero_id = hero.user_hero_id;
				m_select_hero = hero;
				break;
			}
		}

		m_guild_profile.CreateHeroIcon(user_hero_id, 1);

		// マザーシップの初期設定
		long user_ship_id = -1;
		// Same pattern for the ship: the first mother ship found, or -1 and null if there is none.
		foreach (SvShipAllData ship in UserDataManager.Ships.Values)
		{
			if (ShipUtil.IsMotherShip(ship.ship_id))
			{
				user_ship_id = ship.key;
				m_select_ship = ship;
				break;
			}
		}
		m_guild_profile.CreateShipIcon(user_ship_id);

		m_guild_profile.CalcFightingPower();

		m_guild_profile.HeroIcon.eventClicked = OnClickHeroIcon;
		m_guild_profile.ShipIcon.eventClicked = OnClickShipIcon;

		// Index 0 is GuildName, so the form opens with the name field highlighted.
		m_select_frames[0].SetFrameActive(true);

		SetChangeEvents();
	}

	void SetChangeEvents()
	{
		m_guild_profile.eventChangeGuildName += ( guild_name ) =>
		{
			// The name frame is dirty only while the name is non-empty. Clearing the name makes
			// frame 0 the first untouched frame again, so the highlight jumps back to it.
			m_select_frames[0].m_dirty = !string.IsNullOrEmpty( guild_name );
			OnNextFrame();
			OnChangeButtonState();
		};

		m_guild_profile.eventChangeAttribute += ( attribute ) =>
		{
			// A change that comes before the frame was ever tapped leaves it not dirty, so the
			// highlight does not skip past it.
			m_select_frames[1].m_dirty = m_select_frames[1].m_touch_count > 0;
			OnNextFrame();
		};

		m_guild_profile.eventChangeLevelCondition += ( level_condition ) =>
		{
			m_select_frames[2].m_dirty = m_select_frames[2].m_touch_count > 0;
			OnNextFrame();
		};

		m_guild_profile.eventChangeRookieCondition += ( rookie_condition ) =>
		{
			m_select_frames[3].m_dirty = m_select_frames[3].m_touch_count > 0;
			OnNextFrame();
		};

		m_guild_profile.eventChangeApprovalStatus += ( approval_status ) =>
		{
			m_select_frames[4].m_dirty = m_select_frames[4].m_touch_count > 0;
			OnNextFrame();
		};

		m_guild_profile.eventChangeComment += ( comment ) =>
		{
			// Index 7 is Comment. Frames 5 and 6, the hero and ship, are marked dirty by the icon
			// selection handlers instead.
			m_select_frames[7].m_dirty = m_select_frames[7].m_touch_count > 0;
			OnNextFrame();
		};
	}

	public void SetActive( bool is_active )
	{
		gameObject.SetActive(is_active);
	}

	private void CalcFightingPower()
	{
		int power = FightingPower.CalcFightingPower( m_select_ship, m_select_hero );
		m_guild_profile.Power = power;
	}

	void DisableSelectFrameAll()
	{
		foreach( SelectFrame frame in m_select_frames ) 
		{
			frame.SetFrameActive(false);
		}
	}

	void OnNextFrame()
	{
		// Lights the first frame that is not dirty, in array order. For example, with frames 0 and
		// 1 dirty and frame 2 not, frame 2 lights. When every frame is dirty, none is lit.
		DisableSelectFrameAll();

		foreach( SelectFrame frame in m_select_frames ) 
		{
			if( !frame.m_dirty )
			{
				frame.SetFrameActive(true);
				break;
			}
		}
	}

	void OnChangeButtonState()
	{
		// Re-evaluated only on name changes and on hero or ship selection, since the other fields
		// do not affect whether creation is allowed.
		m_button_create.isEnabled = !string.IsNullOrEmpty( m_guild_profile.GuildName ) && m_select_hero != null && m_select_ship != null;
	}

	void OnClickHeroIcon(IconBase icon)
	{
		DisableSelectFrameAll();
		m_select_frames[(int)SelectFrame.Type.HeroIcon].SetFrameActive(true);
		long curr = m_select_hero != null ? m_select_hero.user_hero_id : -1;

		SelectTabMenu select_tab_menu = SelectTabMenu.CreateTabMenu(base.gameObject, PANEL_TYPE.UI_DIALOG);
		select_tab_menu.SetCrewSettingHeroList(curr, (SelectTabItemPart item) =>
		{
			// A rental hero that cannot be chosen is ignored, and the menu stays open for another
			// pick.
			if (SelectTabMenu.IsUnableSelectRentalHero(item))
			{
				return;
			}
			long user_hero_id = item.m_tab_item_data.personal_id;
			// The picked id is looked up in the player's own hero table, which becomes both the
			// profile icon and the source for the power figure.
			m_select_hero = UserDataManager.Heroes[user_hero_id];
			m_guild_profile.CreateHeroIcon(user_hero_id, 1);
			m_guild_profile.CalcFightingPower();
			select_tab_menu.CloseAndDestroy();
			m_select_frames[(int)SelectFrame.Type.HeroIcon].m_dirty = true;
			OnNextFrame();
			OnChangeButtonState();
		}
		, (SelectTabItemPart item) =>
		{
			// Second callback: opens the hero's detail window without changing the selection.
			ChatHeroWindow.CreateAndOpen(item.m_tab_item_data.personal_id, true);
		});
	}

	private void OnClickShipIcon(IconBase icon)
	{
		DisableSelectFrameAll();
		m_select_frames[(int)SelectFrame.Type.ShipIcon].SetFrameActive(true);
		long curr = m_select_ship != null ? m_select_ship.key : -1;

		SelectTabMenu select_tab_menu = SelectTabMenu.CreateTabMenu(base.gameObject, PANEL_TYPE.UI_DIALOG);
		select_tab_menu.SetShipListInHomePort(curr, (SelectTabItemPart item) =>
		{
			long user_ship_id = item.m_tab_item_data.personal_id;
			m_select_ship = UserDataManager.Ships[user_ship_id];
			m_guild_profile.CreateShipIcon(user_ship_id);
			m_guild_profile.CalcFightingPower();
			select_tab_menu.CloseAndDestroy();
			m_select_frames[(int)SelectFrame.Type.ShipIcon].m_dirty = true;
			OnNextFrame();
			OnChangeButtonState();
		});
	}

	private void OnClickCreate(GameObject go)
	{
		SeManager.PlaySelect();

		// The dialog shows m_guild_profile as it is now. CreateGuild runs only when the dialog
		// raises eventCreate.
		GuildCreateComfirmDialog comfirm = GuildCreateComfirmDialog.CreateAndOpen(m_guild_profile);
		comfirm.eventCreate += CreateGuild;
	}

	private void CreateGuild()
	{
		// Spends the creation gold cost together with the creation request built from the draft
		// profile. The player's user id fills two of the request's arguments.
		ResourceConsumeManager.Consume(ConsumeType.Gold, GuildUtil.GetGuildCreateGoldCost(), null, true,
			GameGuildCreateRequest.Create(UserDataManager.UserID, m_guild_profile.UserHeroID, m_guild_profile.UserShipID, m_guild_profile.GuildName,
										UserDataManager.UserID, m_guild_profile.Attribute, m_guild_profile.LevelCondition, m_guild_profile.RookieCondition,
										m_guild_profile.ApproveStatus, m_guild_profile.Comment),
			(success, response) =>
			{
				// Unity reports a destroyed component as null, so a response arriving after the
				// form is gone is dropped.
				if (this == null)
					return;
				if (success)
				{
					//新規作成成功時
					Guild.Check();
				}
			}, null, Guild.GuildErrorHandler);
	}
}
