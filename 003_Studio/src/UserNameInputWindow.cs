using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Dialog for choosing or changing the display name. eventFinished fires only after the server
/// accepts the name.
/// </summary>
public class UserNameInputWindow : WindowContentBase {

	[SerializeField] UIInput     m_input        = null;
	[SerializeField] UIButton    m_button       = null;
	[SerializeField] GameObject  m_signage_txt  = null;

	ConnectBase                  m_Connector    = new ConnectBase();
	Procedure                    m_Proc         = new Procedure();

	string                       m_old_user_name;

	const int LIMITLENGTH = 10;

	// Event.
	event Action       _finished;
	public  event Action eventFinished {
		add    { _finished += value; }
		remove { _finished -= value; }
	}

	// The entered user-name, trimmed and escaped.
	string UserName {
		get {
			// This is recomputed from the live input on every read, so it always reflects the
			// truncation applied in OnInputChanged.
			string name = m_input.value.TrimEnd();
			return InputValidator.Escape( name );
		}
	}

	// Create and open the window.
	public static UserNameInputWindow CreateAndOpen()
	{
		var window_content = Create<UserNameInputWindow>(
			"Assets/Resources/Prefabs/Interfaces/Common/user_name_input_window.prefab",
			PANEL_TYPE.UI_DIALOG,
			UIAnchor.Side.Center
		);

		window_content.Open();

		return window_content;
	}

	//-------------------------------------------------------------------
	// WindowContent/Awake.

	protected override void Awake()
	{
		base.Awake();

		// Set the title.
		m_window_title = Localization.Get("USER_NAME_INPUT_WINDOW_TITLE");

		// Reset the stored value.
		m_input.label.text = string.Empty;

		// Register the changed value's event.
		EventDelegate.Add(m_input.onChange, OnInputChanged);

		EventDelegate.Add(m_button.onClick, OnClicked_InputWindow);

		// Set the validator for the input field.
		m_input.onValidate = InputValidator.OnValidate_HasCharacter;

		// Reset.
		m_old_user_name = string.Empty;

		// Hide the ×-button.
		bool enable_x_button = false;

		// Show the signage.
		bool show_signage = true;

		// Set the text to the default.
		string default_text;

		// If the intro is done , ->
		if( TutorialManager.IsIntroDone )
		{
			// Overwrite the memorized user-name.
			m_old_user_name = UserDataManager.Param.name;

			// Enable the x-button.
			enable_x_button = true;

			// Discard the Signage.
			show_signage  = false;

			// Input the memorized user-name.
			default_text  = m_old_user_name;
		}
		// Else ->
		else
		{
			// Select the new-face default user name randomly.
			default_text  = SelectDefaultUserName();
		}

		// Set valid the ×.
		m_enable_x_button = enable_x_button;

		// Set the initial value in the thick-input-field.
		m_input.value = default_text;

		// indicate the Signage.
		m_signage_txt.SetActive( show_signage );


		// Runs once so the default name is cut to the limit and the decide button's state matches
		// it before the player types anything.
		OnInputChanged();
		m_Proc.Func = null;
	}

	//-------------------------------------------------------------------
	// WindowContent/Open.

	public override void DestroyWindow()
	{
		base.DestroyWindow();
	}

	/// <summary>
	/// Clears the pending step and the listeners and stops any running request, so closing the
	/// window does not leave a registration in flight.
	/// </summary>
	protected override void OnClosed()
	{
		m_Proc.Func = null;

		// Reset the event.
		_finished = null;

		// Abort the connecting.
		if(m_Connector.IsConnecting) m_Connector.Abort();

		base.OnClosed();

		// Destroy this window.
		DestroyWindow();
	}

	protected override void OnOpend()
	{
		base.OnOpend();
	}

	void Update()
	{
		m_Proc.Execute();
	}

	//-------------------------------------------------------------------
	// Commands.

	void RegisterUserName()
	{
		// With no common URL, no request is sent and the window simply stays open.
		if(NetworkContext.commonURL == string.Empty) return;

		// Connect to Server.
		m_Connector.Request(
			GameInputUserNameRequest.Create(UserName),
			CallbackRegisterUserName,
			silence_mode : false,
			use_arrow_animation : true
		);
	}

	//-------------------------------------------------------------------
	// Callbacks.

	void CallbackRegisterUserName(
		bool                 success,
		ServerWebResponse    response )
	{
		// Only a successful reply stores the name locally and closes the window. On failure the
		// stored name is left as it was.
		if (success)
		{
			// Regist user name.
			UserDataManager.Param.name = UserName;

			// Execute to close this window.
			m_Proc.Func = OnFinished;
		}
		else
		{
			// Terminate procedure.
			m_Proc.Func = null;
		}
	}

	void OnInputChanged()
	{
		// The button stays disabled for an empty name and for a name equal to the one already
		// registered.
		bool enable = false;

		// Adjust the length of the input field and get the adjusted name.
		string adjusted_name = FixNameMatchLimit(UserName);

		// Replace.
		m_input.value = adjusted_name;

		// Enable to decide only if something is entered.
		if(UserName.Length > 0) enable = (UserName != m_old_user_name);

		// It appropriate button or not.
		m_button.isEnabled = enable;
	}

	// Selected  'DECISION'.
	void OnClicked_InputWindow()
	{
		// Open the confirmation dialog.
		var dialog_data = new UIDialogData(
			Localization.Get("USER_NAME_INPUT_CONFIRM_TITLE"),
			string.Format( Localization.Get("USER_NAME_INPUT_CONFIRM_CONTEXT"), UserName ),
			DialogBase.Type.NoYes,
			Localization.Get("DIALOG_BUTTON_YES"),
			Localization.Get("DIALOG_BUTTON_NO")
		);

		DialogBase dialog = DialogMessage.Open(
			dialog_data,
			null,
			OnClicked_ConfirmDialog
		);

		// Reassigned the 'Android BackKeyDelegate'.
		dialog.m_window.AndroidBackKeyDelegate = ()=>
		{
			// The back key goes through the dialog's own close handler, so it behaves like
			// pressing its close button rather than the default back handling.
			dialog.m_window.SendMessage( "OnClickClose", dialog.gameObject, SendMessageOptions.DontRequireReceiver );
		};
	}
	// Selected the 'YES' in the confirmation dialog.
	void OnClicked_ConfirmDialog( WindowResponse.Reply reply )
	{
		// Any reply other than Yes, including closing the dialog, leaves this window open with
		// nothing sent.
		if(reply != WindowResponse.Reply.Yes) return;

		// Connect and feedback result by server.
		RegisterUserName();
	}

	// Processing to call it external .
	void OnFinished()
	{
		// Listeners run before Close, because OnClosed clears them.
		if( _finished != null ) this._finished();

		// Close this window.
		base.Close();
	}


	//-------------------------------------------------------------------
	// Tools.

	// Select the new-face default user name randomly.
	string SelectDefaultUserName()
	{
		// Make user-name list.
		var username_list = new List<string>();
		// Names come from consecutive text IDs. The first empty or missing entry ends the list, so
		// there are at most 100 candidates.
		int s = 1030000;
		int e = 1030099;
		for( int i = s; i <= e; i ++ )
		{
			string n = DataTableManager.GetText( i );
			// No more names, finish up and return.
			if(string.IsNullOrEmpty(n)) break;
			// Add a user-name.
			username_list.Add( n );
		}

		// No name.
		if( username_list.Count == 0 ) return string.Empty;

		// Lot select.
		int index = UnityEngine.Random.Range(0, username_list.Count);

		// The selected user-name
		return username_list[index];
	}

	// Fix the length of the string matching the limit.
	private string FixNameMatchLimit(string name)
	{
		string target_name = name;

		// The limit counts bytes in the platform default encoding, not characters, so one
		// multi-byte character can count for more than one. Each pass drops the last character: 12
		// single-byte characters take two passes and leave 10. An empty name skips the loop.
		while (System.Text.Encoding.Default.GetBytes(target_name).Length > LIMITLENGTH )
		{
			target_name = target_name.Remove(target_name.Length - 1);
		}

		return target_name;
	}
}
