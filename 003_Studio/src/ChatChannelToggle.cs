using System;
using UnityEngine;

/// <summary>
/// One channel (group room) in the chat log window's channel list: shows the channel's name and
/// tells the window which channel was tapped.
/// </summary>
public class ChatChannelToggle : MonoBehaviour
{
	public event Action<int> eventClicked;

	[SerializeField] private UILabel m_label;
	[SerializeField] private UIButton m_button;

	private int m_chan;

	public void Setup(int chan)
	{
		m_chan = chan;
		if (m_label != null) m_label.text = ChatUtil.GetChannelText(chan);
		UIEventListener.Get(m_button != null ? m_button.gameObject : gameObject).onClick = (go) => OnClicked();
	}

	public void OnClicked()
	{
		if (eventClicked != null)
		{
			eventClicked(m_chan);
		}
	}
}
