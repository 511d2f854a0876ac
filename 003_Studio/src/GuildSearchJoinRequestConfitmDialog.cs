/*
 * Shows a read-only copy of the join profile for confirmation and passes the request press on to
 * whoever subscribed to eventJoinRequest. CreateAndOpen loads the prefab, copies the profile in
 * through Setup and opens it; closing destroys the window, while the request button leaves the
 * dialog open for the subscriber to close.
 */
using System;
using UnityEngine;

public class GuildSearchJoinRequestConfitmDialog : WindowContentBase
{
	[SerializeField]
	private GuildProfile m_guild_profile;

	[SerializeField]
	private UIButton m_button_back;

	[SerializeField]
	private UIButton m_button_request;

	[SerializeField]
	private UILabel m_label_request_time_title;

	public event Action eventJoinRequest;

	protected override void Awake()
	{
		// Base initialisation runs before this dialog's own labels and button handlers are set.
		base.Awake();
		this.m_label_request_time_title.text = Localization.Get("GUILD_SEARCH_REQUEST_JOIN_TIME");
		UIEventListener.Get(this.m_button_back.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickClose);
		UIEventListener.Get(this.m_button_request.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickRequest);
	}

	public void Setup(GuildProfileBase guild_profile)
	{
		this.m_guild_profile.SetGuildProfile(guild_profile);
	}

	protected override void OnOpend()
	{
		base.OnOpend();
	}

	protected override void OnClosed()
	{
		base.OnClosed();
		// Every close destroys the window, so each CreateAndOpen builds a fresh instance.
		base.DestroyWindow();
	}

	private void OnClickClose(GameObject obj)
	{
		SeManager.PlaySelect();
		base.Close();
	}

	private void OnClickRequest(GameObject obj)
	{
		SeManager.PlaySelect();
		// With no subscriber, a press only plays the select sound.
		if (this.eventJoinRequest != null)
		{
			this.eventJoinRequest();
		}
	}

	public static GuildSearchJoinRequestConfitmDialog CreateAndOpen(GuildProfileBase guild_profile)
	{
		GuildSearchJoinRequestConfitmDialog guildSearchJoinRequestConfitmDialog = WindowBase.Create<GuildSearchJoinRequestConfitmDialog>("Assets/Resources/Prefabs/Interfaces/Guild/guild_search_join_req_confirm_dialog.prefab", PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center, "dialog_join_request_confirm");
		// Setup runs before Open so the profile is filled when the dialog appears.
		guildSearchJoinRequestConfitmDialog.Setup(guild_profile);
		guildSearchJoinRequestConfitmDialog.Open();
		return guildSearchJoinRequestConfitmDialog;
	}
}
