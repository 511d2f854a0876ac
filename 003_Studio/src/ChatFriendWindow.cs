using UnityEngine;

/// <summary>
/// The profile of a player tapped in the chat log: from it the player can be asked to be a friend,
/// visited, hidden from the chat, or their newest message reported as unfair.
/// </summary>
public class ChatFriendWindow : WindowContentBase
{
	[SerializeField] private UILabel m_name_label;
	[SerializeField] private UILabel m_level_label;
	[SerializeField] private UIButton m_request_button;
	[SerializeField] private UIButton m_visit_button;
	[SerializeField] private UIButton m_hide_button;
	[SerializeField] private UIButton m_report_button;

	private SvFriendProfileData m_friend;
	private ConnectBase m_Connector;

	public static ChatFriendWindow CreateAndOpen(SvFriendProfileData friend, ConnectBase connector)
	{
		var window = WindowContentBase.Create<ChatFriendWindow>("Assets/Resources/Prefabs/Interfaces/Sim/chat_friend_window.prefab", PANEL_TYPE.UI_DIALOG);
		window.Setup(friend, connector);
		window.Open();
		return window;
	}

	public void Setup(SvFriendProfileData friend, ConnectBase connector)
	{
		m_friend = friend;
		m_Connector = connector;

		if (m_name_label != null) m_name_label.text = friend.name;
		if (m_level_label != null) m_level_label.text = friend.level.ToString();
		// A friend or a player already asked takes no new request.
		if (m_request_button != null) m_request_button.isEnabled = !UserDataManager.Friends.ContainsKey(friend.user_id);

		if (m_request_button != null) UIEventListener.Get(m_request_button.gameObject).onClick = (go) => RequestFriend();
		if (m_visit_button != null) UIEventListener.Get(m_visit_button.gameObject).onClick = (go) => { Close(); FriendUtil.VisitFriend(m_friend, m_Connector); };
		if (m_hide_button != null) UIEventListener.Get(m_hide_button.gameObject).onClick = (go) => SingletonBase<ChatViewController>.Instance.OpenConfirmBlackListDialog(m_friend, null, (reply) => Close());
		if (m_report_button != null) UIEventListener.Get(m_report_button.gameObject).onClick = (go) => ReportUnfair();
	}

	protected override void OnClosed()
	{
		base.OnClosed();
		DestroyWindow();
	}

	public void RequestFriend()
	{
		FriendUtil.CreateRequestFriend(m_Connector, (success, response) =>
		{
			if (success)
			{
				if (m_request_button != null) m_request_button.isEnabled = false;
				FriendUtil.OpenRequestedCompleteDialog(m_friend.name);
			}
		}).SendRequest(m_friend.user_id, GameDef.APOLLO_FRIEND_REQ_CHAT);
	}

	/// <summary>Reports the player's newest message held by the chat; nothing is sent when none is held.</summary>
	public void ReportUnfair()
	{
		SSvChatMessage target = null;
		foreach (SSvChatMessage msg in SingletonBase<ChatManager>.Instance.MessageList)
		{
			if (msg.user_id == m_friend.user_id && !(msg is ClChatMessage) && (target == null || msg.uid > target.uid))
			{
				target = msg;
			}
		}
		if (target == null)
		{
			return;
		}
		m_Connector.Request(ChatUnfairReportRequest.Create(target.uid), (success, response) =>
		{
			if (success && m_report_button != null)
			{
				m_report_button.isEnabled = false;
			}
		}, false, false);
	}
}
