using System;
using UnityEngine;

/// <summary>
/// One present in the mailbox list. Showing a new present marks it read (sent when the mailbox
/// closes); its button receives this one present and the mailbox list is redrawn.
/// </summary>
public class PresentCell : MonoBehaviour
{
	[SerializeField]
	private UILabel m_title;

	[SerializeField]
	private UILabel m_body;

	[SerializeField]
	private UICustomLabel m_reward;

	[SerializeField]
	private UIButton m_receive_btn;

	public PresentBoxWindow m_owner;

	private SvPresent m_message;

	private ConnectBase m_connector = new ConnectBase();

	public void SetMessage(SvPresent message)
	{
		this.m_message = message;
		this.m_title.text = message.title;
		this.m_body.text = message.body;
		string text = string.Empty;
		if (message.reward_list != null)
		{
			foreach (SvItemData item in message.reward_list)
			{
				text += ItemUtil.CreateItemText(item.category, item.id, item.num);
			}
		}
		this.m_reward.Clear();
		this.m_reward.SetTagText(text);
		if (message.is_new == 1)
		{
			message.is_new = PresentBoxWindow.IS_NEW_FLAG_OFF;
			if (!PresentBoxWindow.m_present_read_list.Contains(message.user_present_id))
			{
				PresentBoxWindow.m_present_read_list.Add(message.user_present_id);
			}
		}
		this.m_receive_btn.isEnabled = (message.is_received != 1);
		UIEventListener.Get(this.m_receive_btn.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickReceive);
	}

	/// <summary>
	/// Lets go of the present when the cell scrolls out of view.
	/// </summary>
	public void Dispose()
	{
		this.m_message = null;
		UIEventListener.Get(this.m_receive_btn.gameObject).onClick = null;
	}

	private void OnClickReceive(GameObject go)
	{
		if (this.m_message == null || this.m_message.is_received == 1)
		{
			return;
		}
		SvPresent message = this.m_message;
		this.m_receive_btn.isEnabled = false;
		this.m_connector.Request(GameReceivePresentRequest.Create(message.user_present_id, 0), delegate(bool success, ServerWebResponse response)
		{
			if (!success)
			{
				if (this != null && this.m_message == message)
				{
					this.m_receive_btn.isEnabled = true;
				}
				return;
			}
			PresentTools.GoPayPresentProc(message);
			message.is_received = 1;
			if (this.m_owner != null)
			{
				this.m_owner.SetDeleteMessage();
				this.m_owner.SetAllRecieveType();
			}
		}, false, false, null, null);
	}
}
