using UnityEngine;

/// <summary>
/// After a first quest battle with a helper who is not yet a friend, this screen offers to send
/// the helper a friend request; m_end tells the battle that the player has answered.
/// </summary>
public class UIResultFriend : MonoBehaviour
{
	public UILabel m_name_label;
	public UILabel m_level_label;
	public UIEventListener m_close_button;
	public UIEventListener m_request_button;
	public bool m_end;
	public SvFriendProfileData m_helper;

	void Awake()
	{
		m_close_button.onClick = OnClickClose;
		m_request_button.onClick = OnClickRequest;
	}

	public void Open(SvFriendProfileData helper)
	{
		m_helper = helper;
		m_end = false;
		if (m_name_label != null) m_name_label.text = helper.name;
		if (m_level_label != null) m_level_label.text = helper.level.ToString();
	}

	/// <summary>The close button: the player goes on without a request.</summary>
	public void OnClickClose(GameObject go)
	{
		m_end = true;
	}

	/// <summary>The request button: the helper is sent a friend request (from after a quest), and the player goes on.</summary>
	public void OnClickRequest(GameObject go)
	{
		FriendUtil.CreateRequestFriend(new ConnectBase(), (success, response) => m_end = true).SendRequest(m_helper.user_id, GameDef.APOLLO_FRIEND_REQ_AFTER_QUEST);
	}
}
