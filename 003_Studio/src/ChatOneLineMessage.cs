/*
 * Shows pending chat popup messages one at a time in a single label. OnMessageUpdated reads
 * ChatManager's popup list. It queues messages that are neither queued nor already shown, and asks
 * ChatManager to remove the others. It then starts the UpdateOneLineMessage coroutine if that is
 * not running. The coroutine formats and shows each queued message, records its uid in a static
 * shown-list, removes it from ChatManager and waits before the next one. It clears the label when
 * the queue empties or the chat window opens. Setup must run to hook OnMessageUpdated into
 * ChatManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChatOneLineMessage : MonoBehaviour {

	private const string SPACE = " ";

	[SerializeField]
	private float m_update_interval = 0.5f;
	[SerializeField]
	private UICustomLabel m_chat_label;

	private long m_last_pop_uid;
	private Queue<SSvChatMessage> m_pop_msg_queue;
	private List<SSvChatMessage> m_remove_work;
	private bool m_update_on;

	/// <summary>
	/// These lists are static, so uids shown by one instance stay blocked for later instances.
	/// Client-made and server messages are tracked apart, so the same uid number can appear in
	/// both. Awake empties a list once it holds more than 100 uids.
	/// </summary>
	private static List<long> s_sv_disped_uid = new List<long>();
	private static List<long> s_cl_disped_uid = new List<long>();


	public void Setup()
	{
		m_update_on = false;
		ForceUpdateOneLineMessage();

		// Plain assignment replaces whatever handler ChatManager held before. OnDestroy detaches
		// it with -=.
		ChatManager.Instance.OnMessageUpdated = OnMessageUpdated;
	}

	private void Awake()
	{
		if (s_sv_disped_uid.Count > 100)
		{
			s_sv_disped_uid.Clear();
		}

		if (s_cl_disped_uid.Count > 100)
		{
			s_cl_disped_uid.Clear();
		}

		m_last_pop_uid = 0;
		m_pop_msg_queue = new Queue<SSvChatMessage>();
		m_remove_work = new List<SSvChatMessage>();
		SetOneLineMessage("");
		m_update_on = false;
	}

	private void OnDestroy()
	{
		StopUpdateOneLineMessage();

		if (ChatViewController.Instance != null)
		{
			ChatViewController.Instance.RemoveOneLineMessage(this);
		}

		if (ChatManager.Instance != null)
		{
			ChatManager.Instance.OnMessageUpdated -= OnMessageUpdated;
		}
	}

	private void OnMessageUpdated()
	{
		foreach (SSvChatMessage msg in ChatManager.Instance.PopMessageList)
		{
			long uid = msg.uid;
			// A message counts for queueing only when it is not already in the queue and its uid
			// is absent from the shown-list that matches its type.
			bool is_disped = !m_pop_msg_queue.Contains(msg);
			if (msg is ClChatMessage)
			{
				is_disped &= ! s_cl_disped_uid.Contains(uid);
			}
			else
			{
				is_disped &= !s_sv_disped_uid.Contains(uid);
			}

			if (is_disped)
			{
				m_pop_msg_queue.Enqueue(msg);
			}
			else
			{
				// Rejected messages are gathered here and removed from ChatManager after the loop,
				// not while PopMessageList is being enumerated.
				m_remove_work.Add(msg);
			}
		}

		foreach (SSvChatMessage msg in m_remove_work)
		{
			ChatManager.Instance.RemovePopupMessage(msg);
		}

		// start
		if (!m_update_on && m_pop_msg_queue.Count > 0)
		{
			StartUpdateOneLineMessage();
		}
	}

	private void SetOneLineMessage(string msg)
	{
		m_chat_label.SetTagText(msg);
	}

	private void ForceUpdateOneLineMessage()
	{
		OnMessageUpdated();
	}


	private void StopUpdateOneLineMessage()
	{
		StopCoroutine(UpdateOneLineMessage());
	}

	private void StartUpdateOneLineMessage()
	{
		StartCoroutine(UpdateOneLineMessage());
	}

	private IEnumerator UpdateOneLineMessage()
	{
		m_update_on = true;

		float update_interval = 0;

		while (m_pop_msg_queue.Count > 0)
		{
			// Breaking leaves the remaining messages queued. Closing the chat window calls Setup
			// again, which re-runs OnMessageUpdated and restarts this coroutine because
			// m_update_on is reset below.
			if (ChatViewController.IsOpenWindow)
			{
				break;
			}

			update_interval = m_update_interval;

			SSvChatMessage chat_msg = m_pop_msg_queue.Dequeue();

			ChatMessageProcessor.Tag.ParseData[] parse_datas = null;
			if (ChatMessageProcessor.TryParse(chat_msg, out parse_datas))
			{
				SetOneLineMessage( Process(chat_msg, parse_datas) );
			}
			else
			{
				// A message that fails to parse leaves the label unchanged and waits 0 seconds, so
				// the next message follows at once.
				update_interval = 0;
			}

			long uid = chat_msg.uid;
			if (chat_msg is ClChatMessage)
			{
				if (! s_cl_disped_uid.Contains(uid))
				{
					s_cl_disped_uid.Add(uid);
				}
			}
			else
			{
				if (!s_sv_disped_uid.Contains(uid))
				{
					s_sv_disped_uid.Add(uid);
				}
			}

			ChatManager.Instance.RemovePopupMessage(chat_msg);

			// Example: three parseable messages with m_update_interval 0.5 appear at 0, 0.5 and
			// 1.0 seconds, and the label is cleared at 1.5 seconds.
			yield return new WaitForSeconds(update_interval);
		}

		SetOneLineMessage(string.Empty);
		m_update_on = false;
		yield break;
	}

	private string Process(SSvChatMessage chat_msg, ChatMessageProcessor.Tag.ParseData[] tags)
	{
		ChatRoomData room_data = ChatViewController.GetChatRoomData(chat_msg.cat);
		// A category without a room definition produces an empty line.
		if (room_data == null)
		{
			return string.Empty;
		}

		if (ChatMessageProcessor.ContainsChatTag(chat_msg.msg))
		{
			return Process_TagMessage(chat_msg, tags);
		}

		return Process_SimpleMessage(chat_msg, room_data.color);
	}

	private string Process_TagMessage(SSvChatMessage chat_msg, ChatMessageProcessor.Tag.ParseData[] parse_datas)
	{
		if (parse_datas == null)
		{
			return string.Empty;
		}

		string oneline_text = string.Empty;

		foreach (ChatMessageProcessor.Tag.ParseData data in parse_datas)
		{
			// Each parsed segment is followed by one space, so segments "A" and "B" give "A B ".
			oneline_text += data.message;
			oneline_text += SPACE;
		}

		return oneline_text;
	}

	private string Process_SimpleMessage(SSvChatMessage chat_msg, ChatColor.Type color_type)
	{
		string oneline_text = string.Empty;

		// The result is the colored, underlined user name, the raw message and a trailing space,
		// all wrapped in the room's color tag.
		oneline_text += ChatUtil.GetUserNameText(chat_msg.user, color_type);
		oneline_text += chat_msg.msg;
		oneline_text += SPACE;

		oneline_text = SetColorTag(oneline_text, color_type);

		return oneline_text;
	}

	private static string SetColorTag(string text, ChatColor.Type color_type)
	{
		return ChatMessageProcessor.SetColorTag(text, color_type);
	}
}
