/*
 * Leader view of the guild profile. It loads its prefab, binds the editable profile to the current
 * guild data, and enables Save only while some edited value differs from the stored profile. On
 * save it sends only the changed fields. Unchanged fields are marked with string.Empty or -1, and
 * after a successful request the same markers decide which stored fields are overwritten.
 */
using UnityEngine;

public class GuildProfileMenu_Leader : GuildProfileMenu_base
{
	[SerializeField] private UIButton m_save_button;
	[SerializeField] private UILabel m_save_button_title;
	[SerializeField] private GuildProfileEditable m_profile;

	private ConnectBase m_Connector = new ConnectBase();

	public static GuildProfileMenu_base Create()
	{
		GameObject obj = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Guild/guild_profile_leader.prefab") as GameObject;
		GameObject menu = GameObject.Instantiate(obj);
		// GetComponent returns null if the prefab root has no GuildProfileMenu_base component.
		GuildProfileMenu_base component = menu.GetComponent<GuildProfileMenu_base>();
		return component;
	}

	public override void Setup()
	{
		base.Setup();

		m_profile.SetGuildData(Guild.GuildData);

		UIEventListener.Get(m_save_button.gameObject).onClick = OnSaveButton;

		m_save_button_title.text = Localization.Get("GUILD_INFO_SAVE_BUTTON_TITLE");

		// Save starts disabled; only the profile's change events re-evaluate it later.
		SetButtonEnable(false);

		// These handlers are added after the profile's own handlers from Awake, so IsChange sees
		// properties that are already updated.
		SetProfileDelegate();
	}

	private void SetProfileDelegate()
	{
		m_profile.eventChangeGuildName		+= (obj) => { SetButtonEnable(IsChange()); };
		m_profile.eventChangeComment		+= (obj) => { SetButtonEnable(IsChange()); };
		m_profile.eventChangeAttribute		+= (obj) => { SetButtonEnable(IsChange()); };
		m_profile.eventChangeLevelCondition	+= (obj) => { SetButtonEnable(IsChange()); };
		m_profile.eventChangeRookieCondition+= (obj) => { SetButtonEnable(IsChange()); };
		m_profile.eventChangeApprovalStatus	+= (obj) => { SetButtonEnable(IsChange()); };
	}

	/// <summary>
	/// Stops at the first field that differs from Guild.GuildData. If every edit is reverted it
	/// returns false, and Save is disabled again.
	/// </summary>
	private bool IsChange()
	{
		if(Guild.GuildData.guild_profile.guild_name != m_profile.GuildName)
		{
			return true;
		}
		if(Guild.GuildData.guild_profile.attribute != m_profile.Attribute)
		{
			return true;
		}
		if(Guild.GuildData.guild_profile.level_condition != m_profile.LevelCondition)
		{
			return true;
		}
		if(Guild.GuildData.guild_profile.rookie_condition != m_profile.RookieCondition)
		{
			return true;
		}
		if(Guild.GuildData.guild_profile.approve_status != m_profile.ApproveStatus)
		{
			return true;
		}
		if(Guild.GuildData.guild_profile.comment != m_profile.Comment)
		{
			return true;
		}

		return false;
	}

	private void SetButtonEnable(bool active)
	{
		if(m_save_button != null)
		{
			m_save_button.isEnabled = active;
		}
	}

	private void OnSaveButton(GameObject go)
	{
		bool need_request = false;

		// For strings, string.Empty means "unchanged"; for ints, -1 means "unchanged". The request
		// builder receives these markers, and the success callback checks them again.
		string guild_name = string.Empty;
		if(Guild.GuildData.guild_profile.guild_name != m_profile.GuildName)
		{
			guild_name = m_profile.GuildName;
			need_request = true;
		}
		int attribute = -1;
		if(Guild.GuildData.guild_profile.attribute != m_profile.Attribute)
		{
			attribute = m_profile.Attribute;
			need_request = true;
		}
		int level_condition = -1;
		if(Guild.GuildData.guild_profile.level_condition != m_profile.LevelCondition)
		{
			level_condition = m_profile.LevelCondition;
			need_request = true;
		}
		int rookie_condition = -1;
		if(Guild.GuildData.guild_profile.rookie_condition != m_profile.RookieCondition)
		{
			rookie_condition = m_profile.RookieCondition;
			need_request = true;
		}
		int approve_status = -1;
		if(Guild.GuildData.guild_profile.approve_status != m_profile.ApproveStatus)
		{
			approve_status = m_profile.ApproveStatus;
			need_request = true;
		}
		string comment = string.Empty;
		if(Guild.GuildData.guild_profile.comment != m_profile.Comment)
		{
			comment = m_profile.Comment;
			need_request = true;
		}

		// If nothing differs, no request is sent.
		if(need_request)
		{
			m_Connector.Request(
				GameGuildUpdateProfileRequest.Create(Guild.GuildData.guild_id, guild_name, attribute, level_condition, rookie_condition, approve_status, comment),
				( bool success, ServerWebResponse response ) =>
				{
					// On failure nothing is changed locally and Save stays enabled. Errors go to
					// the handler passed as Guild.GuildErrorHandler.
					if(success)
					{
						SvGuildProfile profile = Guild.GuildData.guild_profile;
						// Each stored field takes the new value only where its marker shows a
						// change; the rest keep their stored values.
						profile.guild_name = (guild_name != string.Empty) ? guild_name : profile.guild_name;
						profile.attribute = (attribute != -1) ? attribute : profile.attribute;
						profile.level_condition = (level_condition != -1) ? level_condition : profile.level_condition;
						profile.rookie_condition = (rookie_condition != -1) ? rookie_condition : profile.rookie_condition;
						profile.approve_status = (approve_status != -1) ? approve_status : profile.approve_status;
						profile.comment = (comment != string.Empty) ? comment : profile.comment;

						// Save is disabled directly here because the stored data was updated
						// without raising a profile change event.
						SetButtonEnable(false);
						SingletonBase<UIInstantMessage>.Instance.Add(Localization.Get("GUILD_INFO_SAVE_COMPLETE"), ColorType.InstMessage_Accept);
					}
				},
				false,
				true,
				Guild.GuildErrorHandler
			);
		}
	}
}
