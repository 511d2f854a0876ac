/*
 * Confirmation dialog for guild creation. It shows a read-only copy of the draft profile and the
 * gold cost on the create button. Back closes the dialog, and closing destroys it. Create only
 * raises eventCreate for the form to act on; the dialog does not close itself there.
 */
using UnityEngine;
/// <summary>
/// ギルド作成確認ダイアログ.
/// </summary>
public class GuildCreateComfirmDialog : WindowContentBase
{
	public event System.Action eventCreate = null;
	[SerializeField]
	GuildProfile m_guild_prfile;
	[SerializeField]
	UIButton m_button_back;
	[SerializeField]
	UIButton m_button_create;
	[SerializeField]
	UICustomLabel m_label_create;

	//------------------------------------------
	protected override void Awake()
	{
		base.Awake();
		UIEventListener.Get(m_button_back.gameObject).onClick = OnClickClose;
		UIEventListener.Get(m_button_create.gameObject).onClick = OnClickCreate;
	}

	public void Setup( GuildProfileBase guild_profile )
	{
		// The button text includes the gold cost from GuildUtil, the same figure GuildCreate
		// spends.
		m_label_create.SetTagText(string.Format(Localization.Get("GUILD_CREATE_COMFIRM_CREATE_BUTTON"), GuildUtil.GetGuildCreateGoldCost()));
		m_guild_prfile.SetGuildProfile(guild_profile);
	}

	protected override void OnOpend()
	{
		base.OnOpend();
	}

	protected override void OnClosed()
	{
		base.OnClosed();
		DestroyWindow();
	}
	//------------------------------------------
	private void OnClickClose(GameObject obj)
	{
		SeManager.PlaySelect();
		Close();
	}

	private void OnClickCreate(GameObject obj)
	{
		SeManager.PlaySelect();

		// The null check covers a dialog with no subscriber, where pressing create only plays the
		// sound.
		if( eventCreate != null )
		{
			eventCreate();
		}
	}
	#region
	//------------------------------------------
	public static GuildCreateComfirmDialog CreateAndOpen( GuildProfileBase guild_profile )
	{
		// プレハブロード
		GuildCreateComfirmDialog dialog = WindowBase.Create<GuildCreateComfirmDialog>("Assets/Resources/Prefabs/Interfaces/Guild/guild_create_comfirm_dialog.prefab", PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center, "dialog_guild_create_comfirm");
		dialog.Setup(guild_profile);
		dialog.Open();

		return dialog;
	}
	#endregion
}
