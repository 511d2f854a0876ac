using UnityEngine;

/// <summary>
/// Asks the leader to confirm taking an applicant in or turning them down, then sends the answer;
/// once the server has it the applicant's cell leaves the list (and an accepted member's guild
/// data is fetched again).
/// </summary>
public class GuildPendingMemberDialog
{
	public enum DialogType
	{
		Accept,
		Reject,
	}

	private DialogType m_type;

	private SvGuildMember m_member;

	private GuildPendingMemberCell m_cell;

	private ConnectBase m_Connector = new ConnectBase();

	public static GuildPendingMemberDialog Create(DialogType type, SvGuildMember member, GuildPendingMemberCell cell, GuildPendingMemberList list)
	{
		GuildPendingMemberDialog dialog = new GuildPendingMemberDialog();
		dialog.m_type = type;
		dialog.m_member = member;
		dialog.m_cell = cell;
		string key = type == DialogType.Accept ? "GUILD_JOIN_ACCEPT_CONFIRM" : "GUILD_JOIN_REJECT_CONFIRM";
		UIDialogData data = new UIDialogData(string.Empty, string.Format(Localization.Get(key), member.user_name), DialogBase.Type.YesNo, "DIALOG_BUTTON_YES", "DIALOG_BUTTON_NO");
		DialogMessage.Open(data, null, dialog.OnReply);
		return dialog;
	}

	private void OnReply(WindowResponse.Reply reply)
	{
		if (reply != WindowResponse.Reply.Accept)
		{
			return;
		}
		int guild_id = Guild.GuildData.guild_id;
		ServerWebRequestFunctions request = m_type == DialogType.Accept
			? (ServerWebRequestFunctions)GameGuildJoinRequestAcceptRequest.Create(guild_id, m_member.user_id)
			: GameGuildJoinRequestRejectRequest.Create(guild_id, m_member.user_id);
		m_Connector.Request(request, (success, response) =>
		{
			if (!success)
			{
				return;
			}
			if (m_type == DialogType.Accept)
			{
				Guild.RefreshGuildData();
			}
			if (m_cell != null)
			{
				m_cell.ClearPendingMemberCell();
			}
		}, false, true, Guild.GuildErrorHandler);
	}
}
