/*
 * Builds and sends a request to join the guild picked in the search. Setup fills an editable
 * profile from the player's leader hero, first mother ship, name, level and the current time, and
 * the hero and ship icons open pickers that swap the selection. The request button is enabled only
 * while both a hero and a ship are selected; pressing it opens a confirmation dialog, whose join
 * event triggers the server call. An accepted reply hands off to Guild.Check, while any other
 * reply marks the selected result as requested, clears the join-request search result, closes the
 * dialog and steps back.
 */
using System;
using UnityEngine;

public class GuildSearchJoinRequest : GuildSearchState
{
	[SerializeField]
	private GuildSearchResultCell m_select_guild_cell;

	[SerializeField]
	private GuildProfileEditable m_guild_profile;

	[SerializeField]
	private UIButton m_button_back;

	[SerializeField]
	private UIButton m_button_request;

	[SerializeField]
	private UILabel m_label_comment_caption;

	[SerializeField]
	private UILabel m_label_request_time_title;

	private SvGuildSearchResult m_result;

	private SvUserHeroData m_select_hero;

	private SvShipAllData m_select_ship;

	/// <summary>
	/// Owned by this state; OnDestroy aborts it if a request is still outstanding.
	/// </summary>
	private ConnectBase m_Connector = new ConnectBase();

	/// <summary>
	/// Dialog from the latest request press; Setup clears it, and a non-accepted reply closes it.
	/// </summary>
	private GuildSearchJoinRequestConfitmDialog m_dialog;

	private void Awake()
	{
		UIEventListener.Get(this.m_button_back.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickBack);
		UIEventListener.Get(this.m_button_request.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickRequest);
		this.m_label_request_time_title.text = Localization.Get("GUILD_SEARCH_REQUEST_JOIN_TIME");
		// The 20 formatted into the caption is the same number passed as the last argument to
		// SetDefaultValue in Setup, so keep the two in step.
		this.m_label_comment_caption.text = Localization.Get(string.Format(Localization.Get("GUILD_SEARCH_REQUEST_JOIN_INPUT_COMMENT_CAPTION"), 20));
		// Stays disabled until Setup or a picker calls OnChangeButtonState with both a hero and a
		// ship chosen.
		this.m_button_request.isEnabled = false;
	}

	private void OnDestroy()
	{
		if (this.m_Connector.IsConnecting)
		{
			this.m_Connector.Abort();
		}
	}

	public override void Setup()
	{
		this.m_dialog = null;
		this.m_result = this.GuildSearch.SelectResult;
		this.m_select_guild_cell.Setup(null, this.m_result, -1, false);
		// Remains -1 for CreateHeroIcon if no hero has is_leader == 1; otherwise the first leader
		// met in enumeration order wins.
		long heroID = -1L;
		foreach (SvUserHeroData current in UserDataManager.Heroes.Values)
		{
			if (current.is_leader == 1)
			{
				heroID = current.user_hero_id;
				this.m_select_hero = current;
				break;
			}
		}
		this.m_guild_profile.CreateHeroIcon(heroID, 100);
		long shipID = -1L;
		foreach (SvShipAllData current2 in UserDataManager.Ships.Values)
		{
			if (ShipUtil.IsMotherShip(current2.ship_id))
			{
				// The icon and later selections use key, while IsMotherShip is checked against
				// ship_id.
				shipID = current2.key;
				this.m_select_ship = current2;
				break;
			}
		}
		this.m_guild_profile.CreateShipIcon(shipID);
		this.m_guild_profile.CalcFightingPower();
		this.m_guild_profile.HeroIcon.eventClicked = new Action<IconBase>(this.OnClickHeroIcon);
		this.m_guild_profile.ShipIcon.eventClicked = new Action<IconBase>(this.OnClickShipIcon);
		this.m_guild_profile.SetDefaultValue(null, 0, 0, 0, 0, Localization.Get("GUILD_SEARCH_REQUEST_JOIN_INPUT_COMMENT"), 20);
		this.m_guild_profile.LeaderName = UserDataManager.Param.name;
		this.m_guild_profile.LeaderLevel = UserDataManager.Param.level;
		this.m_guild_profile.CreateTime = TimeManager.CurrentTime;
		// The button becomes enabled only if both loops above found a match.
		this.OnChangeButtonState();
	}

	public override void Reflesh()
	{
	}

	private void OnClickHeroIcon(IconBase icon)
	{
		// The current hero is preselected in the picker, or -1 when none is chosen.
		long defID = (this.m_select_hero != null) ? this.m_select_hero.user_hero_id : -1L;
		SelectTabMenu selectTabMenu = SelectTabMenu.CreateTabMenu(base.gameObject, PANEL_TYPE.UI_DIALOG);
		selectTabMenu.SetCrewSettingHeroList(defID, delegate(SelectTabItemPart item)
		{
			// Tapping a rental hero that cannot be chosen does nothing and leaves the menu open.
			if (SelectTabMenu.IsUnableSelectRentalHero(item))
			{
				return;
			}
			long personal_id = item.m_tab_item_data.personal_id;
			this.m_select_hero = UserDataManager.Heroes[personal_id];
			this.m_guild_profile.CreateHeroIcon(personal_id, 100);
			this.m_guild_profile.CalcFightingPower();
			this.OnChangeButtonState();
			selectTabMenu.CloseAndDestroy();
		}, delegate(SelectTabItemPart item)
		{
			// The second handler only opens the hero detail window for the tapped entry.
			ChatHeroWindow.CreateAndOpen(item.m_tab_item_data.personal_id, true);
		}, null, null, true);
	}

	private void OnClickShipIcon(IconBase icon)
	{
		// Same pattern as the hero picker: preselect the current ship, or -1.
		long defID = (this.m_select_ship != null) ? this.m_select_ship.key : -1L;
		SelectTabMenu selectTabMenu = SelectTabMenu.CreateTabMenu(base.gameObject, PANEL_TYPE.UI_DIALOG);
		selectTabMenu.SetShipListInHomePort(defID, delegate(SelectTabItemPart item)
		{
			long personal_id = item.m_tab_item_data.personal_id;
			this.m_select_ship = UserDataManager.Ships[personal_id];
			this.m_guild_profile.CreateShipIcon(personal_id);
			this.m_guild_profile.CalcFightingPower();
			this.OnChangeButtonState();
			selectTabMenu.CloseAndDestroy();
		}, null, null, null);
	}

	private void OnChangeButtonState()
	{
		this.m_button_request.isEnabled = (this.m_select_hero != null && this.m_select_ship != null);
	}

	private void OnClickBack(GameObject obj)
	{
		SeManager.PlaySelect();
		base.BackState(false);
	}

	private void OnClickRequest(GameObject obj)
	{
		SeManager.PlaySelect();
		this.m_dialog = GuildSearchJoinRequestConfitmDialog.CreateAndOpen(this.m_guild_profile);
		// Each press creates a new dialog and subscribes GuildJoinRequest to it.
		this.m_dialog.eventJoinRequest += new Action(this.GuildJoinRequest);
	}

	private void GuildJoinRequest()
	{
		// Hero, ship and comment are read back from the profile rather than from m_select_hero and
		// m_select_ship.
		this.m_Connector.Request(GameGuildJoinRequestRequest.Create(this.m_result.guild_id, UserDataManager.UserID, this.m_guild_profile.UserHeroID, this.m_guild_profile.UserShipID, this.m_guild_profile.Comment), delegate(bool success, ServerWebResponse response)
		{
			// Unity's overloaded == makes a destroyed component compare equal to null, so a reply
			// that arrives after this state is destroyed is dropped.
			if (this == null)
			{
				return;
			}
			// Failed calls just return; error display goes through Guild.GuildErrorHandler passed
			// below.
			if (!success)
			{
				return;
			}
			GameGuildJoinRequestResponse gameGuildJoinRequestResponse = (GameGuildJoinRequestResponse)response;
			// Only accept_flag == 1 counts as accepted; any other value takes the pending-request
			// branch.
			if (gameGuildJoinRequestResponse.accept_flag == 1)
			{
				Guild.Check();
			}
			else
			{
				// Status 2 is what GuildSearchResultCell shows as requested, with its request
				// button hidden.
				base.GuildSearch.SelectResult.guild_status = 2;
				base.GuildSearch.ClearJoinRequestSearchResult();
				this.m_dialog.Close();
				base.BackState(true);
			}
		}, false, true, new ServerWebAccessManager.ErrorMessageHandler(Guild.GuildErrorHandler), null);
	}
}
