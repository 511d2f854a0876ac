/*
 * Shows one guild member's profile in a dialog and lets the viewer act on it. The viewer's own
 * profile can change its hero, ship and comment and can leave the guild; other members can be
 * visited, force-removed or given a new role, as CanLeaveForce and CanEditRoll allow by comparing
 * role values. Open runs Setup, which records the starting state and wires the buttons, and the
 * hero and ship pickers update the selected ids and recompute power. OnConfirm sends a profile
 * update or a role appointment and closes only on success, and closing ends in DestroyWindow,
 * which reports a user id or -1 to the closed callback.
 */
using System;
using UnityEngine;

public class GuildMemberProfileWindow : WindowContentBase
{
	[SerializeField]
	private GuildMemberProfile m_profile;

	[SerializeField]
	private Transform m_hero_root;

	[SerializeField]
	private Transform m_ship_root;

	[SerializeField]
	private GameObject m_leave_button;

	[SerializeField]
	private UILabel m_leave_label;

	[SerializeField]
	private GameObject m_leave_force_button;

	[SerializeField]
	private UILabel m_leave_force_label;

	[SerializeField]
	private GameObject m_visit_button;

	[SerializeField]
	private UILabel m_visit_label;

	[SerializeField]
	private GameObject m_member_comment_root;

	[SerializeField]
	private GameObject m_my_comment_root;

	[SerializeField]
	private UILabel m_my_comment;

	[SerializeField]
	private UISprite m_icon_bg;

	[SerializeField]
	private GameObject m_officer_sort_root;

	[SerializeField]
	private GuildOfficerSettingButton m_officer_edit_button;

	[SerializeField]
	private GameObject m_cant_edit_root;

	[SerializeField]
	private UILabel m_roll_status;

	[SerializeField]
	private UIInput m_input_comment;

	[SerializeField]
	private UILabel m_comment_limit;

	[SerializeField]
	private UIButton m_confirm_button;

	[SerializeField]
	private UILabel m_confirm_label;

	/// <summary>
	/// The member shown; set to null after a forced removal so GetChangeUserId still reports the
	/// removed user's id.
	/// </summary>
	private SvGuildMember m_member_data;

	/// <summary>
	/// Index into the array from UseRollType, not a role value; for example with [2, 100], index 1
	/// means role value 100.
	/// </summary>
	private int m_roll_count;

	private HeroIcon m_hero_icon;

	private ShipIcon m_ship_icon;

	private int m_init_user_id;

	/// <summary>
	/// Stays -1 unless the shown member is the viewer's own guild entry, which keeps IsChangeHero
	/// false for every other member.
	/// </summary>
	private long m_init_user_hero_id = -1L;

	/// <summary>
	/// Stays -1 for other members in the same way, keeping IsChangeShip false for them.
	/// </summary>
	private long m_init_user_ship_id = -1L;

	private int m_init_roll_status;

	/// <summary>
	/// Set after a successful profile update or appointment so that the closed callback receives
	/// the member's id instead of -1.
	/// </summary>
	private bool m_is_change;

	/// <summary>
	/// Personal id of the chosen hero; UpdatePower skips the hero and crew lookup for any value not
	/// above 0.
	/// </summary>
	private long m_selected_hero_id = -1L;

	private long m_selected_ship_id = -1L;

	private ConnectBase m_Connector = new ConnectBase();

	private Action<int> m_closed_callback;

	/// <summary>
	/// Subscribers are combined into m_closed_callback; Open assigns that field directly, replacing
	/// anything added earlier.
	/// </summary>
	public event Action<int> m_closed_delegate
	{
		add
		{
			Action<int> action = this.m_closed_callback;
			this.m_closed_callback = (Action<int>)Delegate.Combine(action, value);
		}
		remove
		{
			Action<int> action = this.m_closed_callback;
			this.m_closed_callback = (Action<int>)Delegate.Remove(action, value);
		}
	}

	/// <summary>
	/// Closing also destroys the window, and destroying is what invokes the closed callback.
	/// </summary>
	protected override void OnClosed()
	{
		base.OnClosed();
		this.DestroyWindow();
	}

	public override void DestroyWindow()
	{
		// The callback receives the changed user id or -1, and is cleared afterwards so its
		// subscribers are no longer referenced.
		this.m_closed_callback(this.GetChangeUserId());
		this.m_closed_callback = null;
		base.DestroyWindow();
	}

	/// <summary>
	/// Returns m_init_user_id when a change was saved or the member was force-removed
	/// (m_member_data null), otherwise -1; opening and closing without confirming anything yields
	/// -1.
	/// </summary>
	private int GetChangeUserId()
	{
		if (this.m_is_change || this.m_member_data == null)
		{
			return this.m_init_user_id;
		}
		return -1;
	}

	public static GuildMemberProfileWindow Open(SvGuildMember member, Action<int> closed)
	{
		// Setup runs before the callback is assigned and before Open shows the window.
		GuildMemberProfileWindow guildMemberProfileWindow = WindowBase.Create<GuildMemberProfileWindow>("Assets/Resources/Prefabs/Interfaces/Guild/guild_player_profile_window.prefab", PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center, null);
		guildMemberProfileWindow.Setup(member);
		guildMemberProfileWindow.m_closed_callback = closed;
		guildMemberProfileWindow.Open();
		return guildMemberProfileWindow;
	}

	/// <summary>
	/// SetInitData must run before SetHeroIcon and SetShipIcon, because for the viewer's own
	/// profile those look up UserDataManager by the selected ids it fills in.
	/// </summary>
	public void Setup(SvGuildMember member)
	{
		this.m_member_data = member;
		this.SetInitData(member);
		this.m_profile.Setup(member);
		this.SetCommentRoot(member);
		this.SetHeroIcon(member);
		this.SetShipIcon(member);
		this.SetButtons(member);
		this.SetRollSettingButton(member);
		this.SetInputSetting();
		UIEventListener uIEventListener = UIEventListener.Get(this.m_confirm_button.gameObject);
		uIEventListener.onClick = OnConfirm;
		this.m_confirm_label.text = Localization.Get("GUILD_MEMBER_PROFILE_EDIT_WINDOW_CONFIRM");
		this.SetConfirmButtonEnable(true);
	}

	private void SetInitData(SvGuildMember member)
	{
		this.m_init_user_id = member.user_id;
		// Only the viewer's own guild entry takes its hero and ship ids from Guild.GuildData;
		// every other member keeps -1.
		if (member.user_id == Guild.MyGuildMemberData.user_id)
		{
			this.m_init_user_hero_id = Guild.GuildData.uniq_hero_id;
			this.m_init_user_ship_id = Guild.GuildData.uniq_ship_id;
			this.m_selected_hero_id = Guild.GuildData.uniq_hero_id;
			this.m_selected_ship_id = Guild.GuildData.uniq_ship_id;
		}
		this.m_init_roll_status = member.roll_status;
	}

	private void SetCommentRoot(SvGuildMember member)
	{
		// The viewer's own profile shows the editable comment root with the stored comment;
		// IsChengeComment later compares that label with member.comment.
		if (member.user_id == UserDataManager.UserID)
		{
			this.m_my_comment_root.SetActive(true);
			this.m_member_comment_root.SetActive(false);
			this.m_my_comment.text = member.comment;
		}
		else
		{
			this.m_my_comment_root.SetActive(false);
			this.m_member_comment_root.SetActive(true);
		}
	}

	private void SetButtons(SvGuildMember member)
	{
		if (member.user_id == UserDataManager.UserID)
		{
			this.m_visit_button.SetActive(false);
			this.m_leave_button.SetActive(true);
			this.m_leave_label.text = Localization.Get("GUILD_WINDOW_TOP_LEAVE");
			UIEventListener.Get(this.m_leave_button).onClick = OnClickLeaveButton;
		}
		else
		{
			this.m_visit_button.SetActive(true);
			this.m_leave_button.SetActive(false);
			this.m_visit_label.text = Localization.Get("GUILD_WINDOW_TOP_VISIT");
			UIEventListener.Get(this.m_visit_button).onClick = OnClickVisitButton;
		}
		// The force-remove button is hidden first and shown only when CanLeaveForce allows it.
		this.m_leave_force_button.SetActive(false);
		if (this.CanLeaveForce(member))
		{
			this.m_leave_force_button.SetActive(true);
			this.m_leave_force_label.text = Localization.Get("GUILD_WINDOW_TOP_LEAVE_FORCE");
			UIEventListener.Get(this.m_leave_force_button).onClick = OnClickLeaveForce;
		}
	}

	/// <summary>
	/// True only for another member, when the viewer's role value is not 100 and the member's value
	/// is equal or higher; viewer 2 and member 100 gives true, viewer 2 and member 1 gives false.
	/// </summary>
	private bool CanLeaveForce(SvGuildMember member)
	{
		if (member.user_id != UserDataManager.UserID && Guild.MyGuildMemberData.roll_status != 100 && member.roll_status >= Guild.MyGuildMemberData.roll_status)
		{
			return true;
		}
		return false;
	}

	private void SetInputSetting()
	{
		// Every edit is passed through InputValidator.Escape; the field holds one line of at most
		// 20 characters, and the limit label shows the same 20.
		this.m_input_comment.onValidate = InputValidator.OnValidate_HasCharacter;
		EventDelegate.Add(this.m_input_comment.onChange, delegate
		{
			this.m_input_comment.value = InputValidator.Escape(this.m_input_comment.value);
		});
		this.m_input_comment.label.maxLineCount = 1;
		this.m_input_comment.characterLimit = 20;
		this.m_comment_limit.text = string.Format(Localization.Get("GUILD_MEMBER_PROFILE_EDIT_WINDOW_COMMENT_LIMIT"), 20);
	}

	private void OnClickLeaveButton(GameObject go)
	{
		UIDialogData uIDialogData = new UIDialogData(Localization.Get("GUILD_WINDOW_TOP_LEAVE_CONFIRM_TITLE"), Localization.Get("GUILD_WINDOW_TOP_LEAVE_CONFIRM_CONTEXT"), DialogBase.Type.YesNo, Localization.Get("DIALOG_BUTTON_YES"), Localization.Get("DIALOG_BUTTON_NO"));
		DialogMessage.Open(uIDialogData, null, CheckLeave);
	}

	private void CheckLeave(WindowResponse.Reply reply)
	{
		if (reply != WindowResponse.Reply.Accept)
		{
			return;
		}
		// A viewer holding guild chain points above 0 gets a second confirmation; otherwise the
		// accepted reply goes straight to CloseLeaveWindow.
		int guild_chain_point = Guild.MyGuildMemberData.guild_chain_point;
		if (guild_chain_point > 0)
		{
			UIDialogData uIDialogData = new UIDialogData(Localization.Get("GUILD_WINDOW_TOP_LEAVE_CONFIRM_TITLE"), Localization.Get("GUILD_WINDOW_TOP_LEAVE_CONFIRM_CONTEXT_HAVE_CHAIN_POINT"), DialogBase.Type.YesNo, Localization.Get("GUILD_WINDOW_TOP_LEAVE_YES"), Localization.Get("GUILD_WINDOW_TOP_LEAVE_NO"));
			DialogMessage.Open(uIDialogData, null, CloseLeaveWindow);
		}
		else
		{
			CloseLeaveWindow(reply);
		}
	}

	private void CloseLeaveWindow(WindowResponse.Reply reply)
	{
		if (reply != WindowResponse.Reply.Accept)
		{
			return;
		}
		// Sends a release request for the shown member; on success a viewer who left their own
		// guild has the guild id invalidated before Guild.BackScene runs.
		this.m_Connector.Request(GameGuildMemberReleaseRequest.Create(Guild.GuildData.guild_id, this.m_member_data.user_id), delegate(bool success, ServerWebResponse response)
		{
			if (success)
			{
				if (this.m_member_data.user_id == UserDataManager.UserID)
				{
					Guild.SetInvalidGuildID();
				}
				Guild.BackScene(true);
			}
		}, false, true, Guild.GuildErrorHandler);
	}

	private void OnClickVisitButton(GameObject go)
	{
		UIDialogData uIDialogData = new UIDialogData(Localization.Get("GUILD_WINDOW_TOP_VISIT_CONFIRM_TITLE"), Localization.Get("GUILD_WINDOW_TOP_VISIT_CONFIRM_CONTEXT"), DialogBase.Type.YesNo, Localization.Get("DIALOG_BUTTON_YES"), Localization.Get("DIALOG_BUTTON_NO"));
		Action<WindowResponse.Reply> response = delegate(WindowResponse.Reply reply)
		{
			if (reply == WindowResponse.Reply.Accept)
			{
				FriendUtil.VisitFriend(this.m_member_data.user_id, this.m_member_data.user_name, this.m_member_data.user_level);
			}
		};
		DialogMessage.Open(uIDialogData, null, response);
	}

	private void OnClickLeaveForce(GameObject go)
	{
		UIDialogData uIDialogData = new UIDialogData(Localization.Get("GUILD_WINDOW_TOP_LEAVE_FORCE_CONFIRM_TITLE"), Localization.Get("GUILD_WINDOW_TOP_LEAVE_FORCE_CONFIRM_CONTEXT"), DialogBase.Type.YesNo, Localization.Get("DIALOG_BUTTON_YES"), Localization.Get("DIALOG_BUTTON_NO"));
		DialogMessage.Open(uIDialogData, null, CloseLeaveForceWindow);
	}

	private void CloseLeaveForceWindow(WindowResponse.Reply reply)
	{
		if (reply != WindowResponse.Reply.Accept)
		{
			return;
		}
		// On success the member is filtered out of Guild.GuildData.guild_member by user id, and
		// m_member_data is cleared before Close so GetChangeUserId reports the removed user.
		this.m_Connector.Request(GameGuildMemberReleaseForceRequest.Create(Guild.GuildData.guild_id, this.m_member_data.user_id), delegate(bool success, ServerWebResponse response)
		{
			if (success)
			{
				System.Collections.Generic.List<SvGuildMember> list = new System.Collections.Generic.List<SvGuildMember>();
				SvGuildMember[] guild_member = Guild.GuildData.guild_member;
				foreach (SvGuildMember svGuildMember in guild_member)
				{
					if (svGuildMember.user_id != this.m_member_data.user_id)
					{
						list.Add(svGuildMember);
					}
				}
				Guild.GuildData.guild_member = list.ToArray();
				this.m_member_data = null;
				Close();
			}
		}, false, true, Guild.GuildErrorHandler);
	}

	private void SetHeroIcon(SvGuildMember member)
	{
		this.SetHeroIcon(member.user_id, member.hero_id, member.hero_level, member.hero_rarity, member.hero_job_level, member.hero_awakening_type, member.roll_status);
	}

	/// <summary>
	/// The icon is created once and reused on later calls. For the viewer's own profile the hero
	/// comes from UserDataManager.Heroes by m_selected_hero_id, the passed hero fields are ignored,
	/// and a click handler is attached; other members are drawn from the passed fields.
	/// </summary>
	private void SetHeroIcon(int user_id, int hero_id, int hero_level, int rarity, int job_level, int hero_awakening_type, int roll_status)
	{
		if (this.m_hero_icon == null)
		{
			this.m_hero_icon = HeroIcon.Create();
			this.m_hero_icon.transform.parent = this.m_hero_root;
			this.m_hero_icon.transform.localPosition = Vector3.zero;
			this.m_hero_icon.transform.localScale = Vector3.one;
			this.m_hero_icon.SetDepth(this.m_icon_bg);
		}
		if (user_id == UserDataManager.UserID)
		{
			SvUserHeroData svUserHeroData = UserDataManager.Heroes[this.m_selected_hero_id];
			// Awakening is passed as a flag that is true only when awakening_type equals 2.
			this.m_hero_icon.SetHeroGuild(svUserHeroData.hero_id, svUserHeroData.level, svUserHeroData.rarity, svUserHeroData.job_level, svUserHeroData.awakening_type == 2, roll_status, HeroUtil.GetEventSpecialPoint(svUserHeroData.hero_id), HeroUtil.GetEventSpecialExp(svUserHeroData.hero_id), true);
			this.m_hero_icon.eventClicked = OnHeroIocnClicked;
		}
		else
		{
			this.m_hero_icon.SetHeroGuild(hero_id, hero_level, rarity, job_level, hero_awakening_type == 2, roll_status, HeroUtil.GetEventSpecialPoint(hero_id), HeroUtil.GetEventSpecialExp(hero_id), false);
		}
	}

	private void OnHeroIocnClicked(IconBase icon_base)
	{
		HeroIcon heroIcon = (HeroIcon)icon_base;
		// Opens a hero list with the current hero marked; the second action opens a hero detail
		// window for the tapped item.
		SelectTabMenu tab = SelectTabMenu.CreateTabMenu(base.gameObject, PANEL_TYPE.UI_DIALOG);
		Action<SelectTabItemPart> action = delegate(SelectTabItemPart item)
		{
			// A hero rejected by IsUnableSelectRentalHero, or the current hero picked again,
			// leaves the menu open and changes nothing; otherwise the id is stored, the menu
			// closes, the icon is redrawn and the power is recomputed.
			if (!SelectTabMenu.IsUnableSelectRentalHero(item) && item.m_tab_item_data.personal_id != this.m_selected_hero_id)
			{
				this.m_selected_hero_id = item.m_tab_item_data.personal_id;
				if (tab != null)
				{
					tab.CloseAndDestroy();
				}
				SvUserHeroData svUserHeroData = UserDataManager.Heroes[item.m_tab_item_data.personal_id];
				this.SetHeroIcon(UserDataManager.UserID, svUserHeroData.hero_id, svUserHeroData.level, svUserHeroData.rarity, svUserHeroData.job_level, svUserHeroData.awakening_type, this.m_member_data.roll_status);
				this.UpdatePower();
			}
		};
		Action<SelectTabItemPart> action2 = delegate(SelectTabItemPart item)
		{
			ChatHeroWindow.CreateAndOpen(item.m_tab_item_data.personal_id, true);
		};
		tab.SetCrewSettingHeroList(this.m_selected_hero_id, action, action2, null, null, true);
	}

	private void SetShipIcon(SvGuildMember member)
	{
		this.SetShipIcon(member.user_id, member.ship_id, member.ship_level);
	}

	/// <summary>
	/// Built like SetHeroIcon: the viewer's own ship comes from UserDataManager.Ships by
	/// m_selected_ship_id and becomes clickable, while other members' ships use the passed id and
	/// level.
	/// </summary>
	private void SetShipIcon(int user_id, int ship_id, int ship_level)
	{
		if (this.m_ship_icon == null)
		{
			this.m_ship_icon = ShipIcon.Create();
			this.m_ship_icon.transform.parent = this.m_ship_root;
			this.m_ship_icon.transform.localPosition = Vector3.zero;
			this.m_ship_icon.transform.localScale = Vector3.one;
			this.m_ship_icon.SetDepth(this.m_icon_bg);
		}
		if (user_id == UserDataManager.UserID)
		{
			SvShipAllData svShipAllData = UserDataManager.Ships[this.m_selected_ship_id];
			this.m_ship_icon.SetShip(svShipAllData.ship_id, svShipAllData.level, true);
			this.m_ship_icon.eventClicked = OnShipIconClicked;
		}
		else
		{
			this.m_ship_icon.SetShip(ship_id, ship_level, false);
		}
	}

	private void OnShipIconClicked(IconBase icon_base)
	{
		ShipIcon shpIcon = (ShipIcon)icon_base;
		SelectTabMenu tab = SelectTabMenu.CreateTabMenu(base.gameObject, PANEL_TYPE.UI_DIALOG);
		Action<SelectTabItemPart> action = delegate(SelectTabItemPart item)
		{
			// Picking the current ship again does nothing; a different ship is stored, then the
			// icon and power are refreshed.
			if (item.m_tab_item_data.personal_id != this.m_selected_ship_id)
			{
				this.m_selected_ship_id = item.m_tab_item_data.personal_id;
				if (tab != null)
				{
					tab.CloseAndDestroy();
				}
				SvShipAllData svShipAllData = UserDataManager.Ships[item.m_tab_item_data.personal_id];
				this.SetShipIcon(this.m_member_data.user_id, svShipAllData.ship_id, svShipAllData.level);
				this.UpdatePower();
			}
		};
		tab.SetShipListInHomePort(this.m_selected_ship_id, action);
	}

	/// <summary>
	/// Ship, hero and crew are looked up only for ids above 0; anything not selected is passed as
	/// null to FightingPower.CalcFightingPower, and the result replaces the power shown on the
	/// profile.
	/// </summary>
	private void UpdatePower()
	{
		int num = 0;
		SvShipAllData svShipAllData = null;
		SvUserHeroData svUserHeroData = null;
		SvUserCrewData[] crew_list = null;
		if (this.m_selected_ship_id > 0)
		{
			svShipAllData = UserDataManager.Ships[this.m_selected_ship_id];
		}
		if (this.m_selected_hero_id > 0)
		{
			svUserHeroData = UserDataManager.Heroes[this.m_selected_hero_id];
			crew_list = UserDataManager.Soldiers[this.m_selected_hero_id].crew_list;
		}
		num = FightingPower.CalcFightingPower(svShipAllData, svUserHeroData, crew_list);
		this.m_profile.SetPower(num);
	}

	/// <summary>
	/// The role picker lists the names in UseRollType order and preselects the member's current
	/// role, falling back to index 0 when that role is not in the list; viewer 1 and member 100
	/// gives [1, 2, 100] with index 2.
	/// </summary>
	private void SetRollSettingButton(SvGuildMember member)
	{
		this.m_officer_sort_root.SetActive(false);
		this.m_cant_edit_root.SetActive(false);
		if (this.CanEditRoll(member))
		{
			this.m_officer_sort_root.SetActive(true);
			System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
			int[] use_roll = this.UseRollType();
			int[] array = use_roll;
			foreach (int num in array)
			{
				list.Add(this.StatusName(num));
			}
			int filter = 0;
			for (int j = 0; j < use_roll.Length; j++)
			{
				if (member.roll_status == use_roll[j])
				{
					filter = j;
					break;
				}
			}
			this.m_roll_count = filter;
			this.m_officer_edit_button.CreateSortList(onRollChange, list.ToArray(), filter);
		}
		else
		{
			this.m_cant_edit_root.SetActive(true);
			this.m_roll_status.text = this.StatusName(this.m_member_data.roll_status);
		}
	}

	/// <summary>
	/// Editable only for another member whose role value is not 1, while the viewer's value is
	/// below 100.
	/// </summary>
	private bool CanEditRoll(SvGuildMember member)
	{
		if (member.user_id != UserDataManager.UserID && member.roll_status != 1 && Guild.MyGuildMemberData.roll_status < 100)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Role values offered in the picker: 2 and 100, with 1 first only when the viewer's value is
	/// 1. m_roll_count is an index into this array, so it must come out the same every time it is
	/// rebuilt.
	/// </summary>
	private int[] UseRollType()
	{
		System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
		if (Guild.MyGuildMemberData.roll_status == 1)
		{
			list.Add(1);
		}
		list.Add(2);
		list.Add(100);
		return list.ToArray();
	}

	private string StatusName(int member_status)
	{
		return GuildUtil.GetRollStatusName(member_status);
	}

	/// <summary>
	/// Only the picked index is stored; the role value is resolved through UseRollType when it is
	/// compared or sent.
	/// </summary>
	private void onRollChange(int i)
	{
		if (this.m_roll_count != i)
		{
			this.m_roll_count = i;
		}
	}

	private void SetConfirmButtonEnable(bool enable)
	{
		// Unity's bool conversion is false for a missing or destroyed button.
		if ((bool)this.m_confirm_button)
		{
			this.m_confirm_button.isEnabled = enable;
		}
	}

	private void OnConfirm(GameObject go)
	{
		// A profile change is checked first, a role change only when there is none, and with
		// neither the window simply closes.
		if (this.IsProfileChange())
		{
			this.UpdateProfile();
		}
		else if (this.IsRollChange())
		{
			this.UpdateRoll();
		}
		else
		{
			Close();
		}
	}

	private bool IsRollChange()
	{
		// Counts only while the picker is shown, comparing the starting role value with the value
		// at the picked index.
		if (this.m_officer_sort_root.activeSelf && this.m_init_roll_status != this.UseRollType()[this.m_roll_count])
		{
			return true;
		}
		return false;
	}

	private bool IsProfileChange()
	{
		if (this.IsChengeComment())
		{
			return true;
		}
		if (this.IsChangeHero())
		{
			return true;
		}
		if (this.IsChangeShip())
		{
			return true;
		}
		return false;
	}

	private bool IsChengeComment()
	{
		// Compares the comment label text, not the input field value, with the stored comment.
		if (this.m_my_comment_root.activeSelf && this.m_my_comment.text != this.m_member_data.comment)
		{
			return true;
		}
		return false;
	}

	private bool IsChangeHero()
	{
		// Both ids must be above 0, so members other than the viewer never report a hero change.
		if (this.m_init_user_hero_id > 0 && this.m_selected_hero_id > 0 && this.m_init_user_hero_id != this.m_selected_hero_id)
		{
			return true;
		}
		return false;
	}

	private bool IsChangeShip()
	{
		if (this.m_init_user_ship_id > 0 && this.m_selected_ship_id > 0 && this.m_init_user_ship_id != this.m_selected_ship_id)
		{
			return true;
		}
		return false;
	}

	private void UpdateProfile()
	{
		// Sends the selected hero and ship ids with the comment label text; the reply goes to
		// CallbackUpdateProfile.
		this.m_Connector.Request(GameGuildUpdateMemberProfileRequest.Create(Guild.GuildData.guild_id, this.m_selected_hero_id, this.m_selected_ship_id, this.m_my_comment.text), CallbackUpdateProfile, false, true, Guild.GuildErrorHandler);
	}

	private void CallbackUpdateProfile(bool success, ServerWebResponse response)
	{
		if (success)
		{
			// Copies the chosen hero and ship into Guild.GuildData and the shown member, takes
			// hero and ship power from the server response, then marks the change and closes.
			GameGuildUpdateMemberProfileResponse gameGuildUpdateMemberProfileResponse = (GameGuildUpdateMemberProfileResponse)response;
			Guild.GuildData.uniq_hero_id = this.m_selected_hero_id;
			SvUserHeroData svUserHeroData = UserDataManager.Heroes[this.m_selected_hero_id];
			this.m_member_data.hero_id = svUserHeroData.hero_id;
			this.m_member_data.hero_level = svUserHeroData.level;
			this.m_member_data.hero_rarity = svUserHeroData.rarity;
			this.m_member_data.hero_awakening_type = svUserHeroData.awakening_type;
			this.m_member_data.hero_power = gameGuildUpdateMemberProfileResponse.hero_power;
			this.m_member_data.hero_job_level = svUserHeroData.job_level;
			Guild.GuildData.uniq_ship_id = this.m_selected_ship_id;
			SvShipAllData svShipAllData = UserDataManager.Ships[this.m_selected_ship_id];
			this.m_member_data.ship_id = svShipAllData.ship_id;
			this.m_member_data.ship_level = svShipAllData.level;
			this.m_member_data.ship_power = gameGuildUpdateMemberProfileResponse.ship_power;
			this.m_member_data.comment = this.m_my_comment.text;
			this.m_is_change = true;
			Close();
		}
	}

	private void UpdateRoll()
	{
		Action<WindowResponse.Reply> action = delegate(WindowResponse.Reply reply)
		{
			if (reply == WindowResponse.Reply.Accept)
			{
				// The role value sent is looked up by index at the moment the request is made.
				this.m_Connector.Request(GameGuildExecutiveAppointRequest.Create(Guild.GuildData.guild_id, this.m_member_data.user_id, string.Empty, this.UseRollType()[this.m_roll_count]), CallbackAppoint, false, true, Guild.GuildErrorHandler);
			}
		};
		// Appointing value 1 while the viewer holds value 1 asks for confirmation first; any other
		// appointment calls the action directly with Accept.
		if (Guild.MyGuildMemberData.roll_status == 1 && this.UseRollType()[this.m_roll_count] == 1)
		{
			UIDialogData uIDialogData = new UIDialogData(Localization.Get("GUILD_WINDOW_TOP_LEADER_TRANSFER_TITLE"), Localization.Get("GUILD_WINDOW_TOP_LEADER_TRANSFER_CONTEXT"), DialogBase.Type.YesNo, Localization.Get("DIALOG_BUTTON_YES"), Localization.Get("DIALOG_BUTTON_NO"));
			DialogMessage.Open(uIDialogData, null, action);
		}
		else
		{
			action(WindowResponse.Reply.Accept);
		}
	}

	private void CallbackAppoint(bool success, ServerWebResponse response)
	{
		if (success)
		{
			// On success the member takes the new role, and giving value 1 away sets the viewer's
			// own value to 100.
			this.m_member_data.roll_status = this.UseRollType()[this.m_roll_count];
			if (this.UseRollType()[this.m_roll_count] == 1)
			{
				Guild.MyGuildMemberData.roll_status = 100;
			}
			this.m_is_change = true;
			Close();
		}
	}
}
