using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The chat client. Once the chat server's address (GetUrl), the player's data and the chat master
/// data are there, it starts a chat (ChatStart: the rooms and the hidden players), lists the group
/// rooms (channels), then asks the chat server every POLL_INTERVAL seconds for the messages posted
/// since the newest one it holds. Messages are kept by category (ChatMessageList), new ones wait in
/// PopMessageList for the one-line ticker, and OnMessageUpdated tells the screens.
/// </summary>
public class ChatManager : SingletonBase<ChatManager>
{
	/// <summary>True keeps the messages by category in ChatMessageList (the screens read them from there).</summary>
	public const bool USE_CHAT_MSG_LIST = true;

	/// <summary>Seconds between two asks for new messages.</summary>
	public const float POLL_INTERVAL = 3.0f;

	/// <summary>Told when messages arrived, were added or must be shown again (the open screen sets it).</summary>
	public System.Action OnMessageUpdated;

	private ConnectBase m_poll_connector = new ConnectBase();
	private ConnectBase m_send_connector = new ConnectBase();
	private ConnectBase m_room_connector = new ConnectBase();

	private ChatMessageList m_msg_list = new ChatMessageList();
	private List<SSvChatMessage> m_messages = new List<SSvChatMessage>();
	private List<SSvChatMessage> m_pop_messages = new List<SSvChatMessage>();
	private List<SSvChatGroupRoom> m_group_rooms = new List<SSvChatGroupRoom>();
	private SSvChatRoom[] m_rooms = new SSvChatRoom[0];
	private List<int> m_black_list = new List<int>();
	private Queue<ChatTimeLineData> m_timeline = new Queue<ChatTimeLineData>();

	private bool m_enable = true;
	private bool m_started = false;
	private bool m_polling = false;
	private long m_last_uid = 0;
	private int m_view_max = 50;
	private int m_channel = 0;
	/// <summary>True once a channel is entered, until its messages are asked for from its first.</summary>
	private bool m_channel_entered = false;

	/// <summary>Set to false the chat stops (no asks for messages, nothing sent) until set true again.</summary>
	public bool Enable
	{
		get { return m_enable; }
		set { m_enable = value; }
	}

	/// <summary>True once the chat has started on the chat server and is enabled.</summary>
	public bool IsAvaliable
	{
		get { return m_enable && m_started; }
	}

	/// <summary>The res_code of the last call that the chat server refused.</summary>
	public int ErrorResCode { get; private set; }

	public SSvChatRoom[] RoomList { get { return m_rooms; } }
	public List<SSvChatGroupRoom> GroupRoomList { get { return m_group_rooms; } }
	/// <summary>The players whose messages are hidden.</summary>
	public List<int> BlackList { get { return m_black_list; } }
	/// <summary>The newest messages of every category, oldest first.</summary>
	public List<SSvChatMessage> MessageList { get { return m_messages; } }
	/// <summary>The messages not yet shown by the one-line ticker.</summary>
	public List<SSvChatMessage> PopMessageList { get { return m_pop_messages; } }
	/// <summary>The newest message held.</summary>
	public SSvChatMessage PrevMessage { get; private set; }

	private void Start()
	{
		StartCoroutine(Run());
	}

	protected override void OnSingletonDestroy()
	{
		Stop();
	}

	/// <summary>Starts the chat again from the beginning (the chat settings changed).</summary>
	public void ReStart()
	{
		StopAllCoroutines();
		Stop();
		StartCoroutine(Run());
	}

	private void Stop()
	{
		foreach (ConnectBase connector in new ConnectBase[] { m_poll_connector, m_send_connector, m_room_connector })
		{
			if (connector.IsConnecting)
			{
				connector.Abort();
			}
		}
		m_started = false;
		m_polling = false;
	}

	private IEnumerator Run()
	{
		while (string.IsNullOrEmpty(NetworkContext.chatURL) || !UserDataManager.IsReady
			|| !BaseDataManager.IsValidBaseData() || BaseDataManager.GetSvChatData() == null
			|| !GameFunction.IsEnabled(GameFunction.EnableType.CHAT) || !m_enable)
		{
			yield return null;
		}

		m_view_max = BaseDataManager.GetSvChatData().max_message;
		m_msg_list.Init();
		m_messages.Clear();
		m_pop_messages.Clear();
		m_last_uid = 0;
		PrevMessage = null;

		bool done = false;
		bool success = false;
		m_room_connector.Request(ChatStartRequest.Create(UserDataManager.UserID.ToString()), (ok, response) =>
		{
			if (ok)
			{
				ChatStartResponse res = (ChatStartResponse)response;
				m_rooms = res.room ?? new SSvChatRoom[0];
				m_black_list = new List<int>(res.black_list ?? new int[0]);
			}
			success = ok;
			done = true;
		}, true, false, OnError, null);
		while (!done) yield return null;
		if (!success) yield break;

		done = false;
		m_room_connector.Request(ChatGroupRoomListRequest.Create(), (ok, response) =>
		{
			if (ok)
			{
				m_group_rooms = new List<SSvChatGroupRoom>(((ChatGroupRoomListResponse)response).group_room_array ?? new SSvChatGroupRoom[0]);
			}
			success = ok;
			done = true;
		}, true, false, OnError, null);
		while (!done) yield return null;
		if (!success) yield break;

		m_started = true;

		while (true)
		{
			if (m_enable)
			{
				Poll();
			}
			yield return new WaitForSeconds(POLL_INTERVAL);
		}
	}

	/// <summary>Asks the chat server for the messages posted since the newest one held.</summary>
	private void Poll()
	{
		if (m_polling || !IsAvaliable)
		{
			return;
		}
		m_polling = true;
		int chan = m_channel;
		bool entered = m_channel_entered;
		m_channel_entered = false;
		m_poll_connector.Request(ChatGetMessageRequest.Create(entered ? 0 : m_last_uid, chan), (ok, response) =>
		{
			m_polling = false;
			if (ok)
			{
				AddServerMessages(((ChatGetMessageResponse)response).messages, chan, entered);
			}
			else
			{
				m_channel_entered |= entered;
			}
		}, true, false, OnError, null);
	}

	/// <summary>A channel's messages asked for before another was entered are dropped; a channel entered takes its older messages too.</summary>
	private void AddServerMessages(SSvChatMessage[] messages, int chan, bool entered)
	{
		if (messages == null || messages.Length == 0)
		{
			return;
		}
		List<SSvChatMessage> added = new List<SSvChatMessage>();
		foreach (SSvChatMessage msg in messages)
		{
			bool channel = msg.cat == ChatCategoryName.CHANNEL;
			if ((channel && chan != m_channel) || (msg.uid <= m_last_uid && !(channel && entered)))
			{
				continue;
			}
			m_last_uid = System.Math.Max(m_last_uid, msg.uid);
			added.Add(msg);
		}
		if (added.Count > 0)
		{
			AddMessages(added);
		}
	}

	private void AddMessages(List<SSvChatMessage> messages)
	{
		m_msg_list.Add(messages);
		foreach (SSvChatMessage msg in messages)
		{
			m_messages.Add(msg);
			if (!m_black_list.Contains(msg.user_id))
			{
				m_pop_messages.Add(msg);
			}
			PrevMessage = msg;
		}
		if (m_messages.Count > m_view_max)
		{
			m_messages.RemoveRange(0, m_messages.Count - m_view_max);
		}
		if (OnMessageUpdated != null)
		{
			OnMessageUpdated();
		}
	}

	/// <summary>Adds a message made by the client itself (it is not sent to the chat server).</summary>
	public void AddClChatMessage(ClChatMessage msg)
	{
		AddMessages(new List<SSvChatMessage> { msg });
	}

	public void RemovePopupMessage(SSvChatMessage msg)
	{
		m_pop_messages.Remove(msg);
	}

	/// <summary>The messages of the given categories, newest first (as many as the chat shows).</summary>
	public List<SSvChatMessage> GetMessageList(params string[] cats)
	{
		return m_msg_list.GetMessages(cats);
	}

	/// <summary>The newest message of a category.</summary>
	public SSvChatMessage GetPrevMessage(string cat)
	{
		return m_msg_list.PrevMessage(cat);
	}

	/// <summary>Drops the messages held for a category (the channel was changed).</summary>
	public void RemoveCategoryMessage(string cat)
	{
		m_msg_list.Clear(cat);
		m_messages.RemoveAll((SSvChatMessage msg) => msg.cat == cat);
		m_pop_messages.RemoveAll((SSvChatMessage msg) => msg.cat == cat);
		if (OnMessageUpdated != null)
		{
			OnMessageUpdated();
		}
	}

	/// <summary>Posts a message to the chat server, then asks for the new messages at once.</summary>
	public void SubmitMessage(string cat, int chan, string msg, int world_id, int target_id)
	{
		if (!IsAvaliable)
		{
			return;
		}
		m_send_connector.Request(ChatSayRequest.Create(cat, chan, msg, world_id, target_id), (ok, response) =>
		{
			if (ok)
			{
				Poll();
			}
		}, true, false, OnError, null);
	}

	/// <summary>Queues a message that the game posts for the player (a rare hero, a job change, a shared quest).</summary>
	public void AddTimeLineData(ChatTimeLineData data)
	{
		m_timeline.Enqueue(data);
	}

	/// <summary>Posts the queued timeline messages, once the chat is available.</summary>
	public void CheckTimeLineData()
	{
		if (!IsAvaliable)
		{
			return;
		}
		while (m_timeline.Count > 0)
		{
			ChatTimeLineData data = m_timeline.Dequeue();
			SubmitMessage(data.Category, data.Channel, data.Message, 0, 0);
		}
	}

	public bool IsCreatedGroupRomm(int chan)
	{
		return GetGroupRoom(chan) != null;
	}

	public SSvChatGroupRoom GetGroupRoom(int chan)
	{
		return m_group_rooms.Find((SSvChatGroupRoom room) => room.chan == chan);
	}

	public void RequestGroupRoomJoin(int chan, string password, System.Action<bool> callback)
	{
		RequestGroupRoom(ChatGroupRoomJoinRequest.Create(chan, password), callback);
	}

	public void RequestGroupRoomCreate(int chan, string title, string password, System.Action<bool> callback)
	{
		RequestGroupRoom(ChatGroupRoomCreateRequest.Create(chan, title, password), callback);
	}

	private void RequestGroupRoom(ServerWebRequestFunctions funcs, System.Action<bool> callback)
	{
		m_room_connector.Request(funcs, (ok, response) =>
		{
			// A refused create (the room stands already) brings the standing room too; it is kept
			// so that the room can be joined.
			SSvChatGroupRoom room = (response is ChatGroupRoomJoinResponse)
				? ((ChatGroupRoomJoinResponse)response).group_room
				: (response is ChatGroupRoomCreateResponse) ? ((ChatGroupRoomCreateResponse)response).group_room : null;
			if (room != null)
			{
				SSvChatGroupRoom held = GetGroupRoom(room.chan);
				if (held == null)
				{
					m_group_rooms.Add(room);
				}
				else
				{
					held.user_num = room.user_num;
				}
			}
			if (!ok && response != null)
			{
				ErrorResCode = response.res_code;
			}
			if (callback != null)
			{
				callback(ok);
			}
		}, true, false, OnError, null);
	}

	/// <summary>Where new messages are asked for: the group room of the channel category.</summary>
	public void SetCategoryAndChannel(string cat, int chan)
	{
		if (cat == ChatCategoryName.CHANNEL && chan != m_channel)
		{
			// The channel left: its messages go, and the one entered is asked for from its first.
			m_channel = chan;
			m_channel_entered = true;
			RemoveCategoryMessage(ChatCategoryName.CHANNEL);
		}
		Poll();
	}

	/// <summary>Keeps the refused call's code; the chat shows no dialog for it.</summary>
	private bool OnError(ServerWebResponse response)
	{
		ErrorResCode = response.res_code;
		return true;
	}
}
