/*
 * Shows the guild leader comment in a dialog and lets members with a low enough role status
 * replace it. Open loads the prefab, runs Setup, stores the close callback and shows the window.
 * Input edits are escaped and checked against the stored comment to enable the confirm button.
 * Confirm sends an update request only when the text has changed, and closing always destroys the
 * window and runs the stored callback.
 */
using UnityEngine;


public class GuildCommentEditWindow : WindowContentBase
{
	[SerializeField]
	UILabel m_comment_label;

	[SerializeField]
	UIInput m_input;

	[SerializeField]
	UILabel m_limit;

	[SerializeField]
	UIButton m_confirm_button;

	[SerializeField]
	UILabel m_confirm_label;

	[SerializeField]
	BoxCollider m_input_col;

	private System.Action m_closed_delegate = null;

	private ConnectBase m_Connector = new ConnectBase();


	protected override void OnClosed()
	{
		base.OnClosed();
		DestroyWindow();
	}

	public override void DestroyWindow()
	{
		// Runs the callback passed to Open before the base teardown, so the caller hears about
		// every close, whether confirmed or not.
		m_closed_delegate();
		base.DestroyWindow();
	}
	
	public static GuildCommentEditWindow Open( string before_comment, int roll_status, System.Action closed )
	{
		GuildCommentEditWindow dialog = WindowBase.Create<GuildCommentEditWindow>("Assets/Resources/Prefabs/Interfaces/Guild/guild_comment_edit_window.prefab", PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center, null);
		dialog.Setup( before_comment, roll_status );
		dialog.m_closed_delegate = closed;
		dialog.Open();

		return dialog;
	}

	public void Setup( string comment, int roll_status )
	{
		m_comment_label.text = comment;
		// Role status gates editing: 99 shows the confirm button and enables the input collider,
		// while 100 or more hides the button and blocks taps on the input.
		bool change_button_show = roll_status < 100;
		m_confirm_button.gameObject.SetActive( change_button_show );
		m_input_col.enabled = change_button_show;

		SetInputSetting( comment );
		m_limit.text = string.Format( Localization.Get("GUILD_WINDOW_TOP_COMMAND_CHARACTER_LIMIT"), GuildDef.MaxLength.COMMAND_LEADER_COMMENT );
		m_confirm_label.text = Localization.Get( "GUILD_WINDOW_TOP_COMMAND_CONFIRM" );
		UIEventListener.Get( m_confirm_button.gameObject ).onClick = OnConfirm;
		// Starts disabled; only the onChange handler turns it on, once the text differs from the
		// stored comment.
		SetButtonEnable(false);
	}

	void SetInputSetting(string comment)
	{
		m_input.value = comment;

		m_input.onValidate = InputValidator.OnValidate_HasCharacter;
		EventDelegate.Add(m_input.onChange, delegate ()
		{
			// The value is written back escaped, so the comparison below and any later request use
			// the escaped text.
			m_input.value = InputValidator.Escape( m_input.value );
			SetButtonEnable(m_input.value != Guild.GuildData.guild_profile.dictate_comment);
		});
		m_input.label.maxLineCount = 7;
		m_input.characterLimit = GuildDef.MaxLength.COMMAND_LEADER_COMMENT;
	}

	void SetButtonEnable( bool enable )
	{
		if( m_confirm_button != null)
		{
			m_confirm_button.isEnabled = enable;
		}
	}

	void OnConfirm(GameObject go)
	{
		ChangeCommand();
	}

	void ChangeCommand()
	{
		// An unchanged comment closes the window at once without a server round trip.
		if (m_comment_label.text != Guild.GuildData.guild_profile.dictate_comment)
		{
			SvGuildData svGuildData = Guild.GuildData;
			m_Connector.Request(GameGuildUpdateDictateCommentRequest.Create(Guild.GuildData.guild_id, m_comment_label.text),
			(success, response) =>
			{
				if (success)
				{
					// The local copy is updated only on success; on failure the window stays open
					// and Guild.GuildErrorHandler gets the error.
					Guild.GuildData.guild_profile.dictate_comment = m_comment_label.text;
					Close();
				}
			},
			false, true, Guild.GuildErrorHandler);
		}
		else
		{
			Close();
		}
	}
}
