/*
 * Coordinates chat UI state. The selected category and channel are kept in static fields. A fixed
 * table of room definitions lists which message categories each room displays. An open/closed flag
 * for the log window pauses the one-line message. On Start, if no channel is chosen and chat is
 * enabled, it picks a random channel and joins or creates that group room through ChatManager. It
 * retries as a join after a create fails because the room already exists. It also opens friend
 * profile windows through a 30-entry profile cache, adds users to the black list, forwards
 * submitted messages and requests guild points for alliance chat.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChatViewController : SingletonBase<ChatViewController>
{
	/// <summary>
	/// One connector serves profile requests, friend windows and guild-point requests.
	/// OnSingletonDestroy aborts it if a request is still in flight.
	/// </summary>
	private ConnectBase m_Connector = new ConnectBase();

	/// <summary>
	/// The category stays null until Start supplies a default. Channel -1 means none is chosen yet,
	/// which makes Start pick and join one.
	/// </summary>
	private static string s_select_category = null;
	private static int    s_select_channel  = -1;
	private static ChatUserCasheHolder s_user_cache = new ChatUserCasheHolder(30);

	/// <summary>
	/// Each room's disp_cats lists the message categories shown in that room. For example, the
	/// Channel room shows system, channel, all and alliance messages, while the Alliance room shows
	/// only system and alliance messages.
	/// </summary>
	private static Dictionary<string, ChatRoomData> s_room_defines = new Dictionary<string, ChatRoomData>()
	{
		{
			ChatCategoryName.SYSTEM,
			new ChatRoomData
			{
				cat_type = ChatCategory.System,
				name_key = string.Empty,
				tab_index = -1,
				color = ChatColor.Type.System,
				disp_cats = new string[]  // categoryがこの配列に含まれていれば表示対象
				{
					ChatCategoryName.SYSTEM
				}
			}
		},
		{
			ChatCategoryName.CHANNEL,
			new ChatRoomData
			{
				cat_type = ChatCategory.Channel,
				name_key = "CHAT_CHANNEL_TAB",    // 言語テーブル参照して表示時になんとかする
				tab_index = 0,
				color = ChatColor.Type.Channel,
				disp_cats = new string[]  // categoryがこの配列に含まれていれば表示対象
				{
					ChatCategoryName.SYSTEM,
					ChatCategoryName.CHANNEL,
					ChatCategoryName.ALL,
					ChatCategoryName.ALLIANCE,
				}
			}
		},
		{
			ChatCategoryName.ALL,
			new ChatRoomData
			{
				cat_type = ChatCategory.All,
				name_key = "CHAT_ALL_TAB",
				tab_index = 1,
				color = ChatColor.Type.All,
				disp_cats = new string[]
				{
					ChatCategoryName.SYSTEM,
					ChatCategoryName.ALL,
					ChatCategoryName.ALLIANCE,
				}
			}
		},
		{
			ChatCategoryName.ALLIANCE,
			new ChatRoomData
			{
				cat_type = ChatCategory.Alliance,
				name_key = "CHAT_ALLIANCE_TAB",
				tab_index = 2,
				color = ChatColor.Type.Alliance,
				disp_cats = new string[]
				{
					ChatCategoryName.SYSTEM,
					ChatCategoryName.ALLIANCE,
				}
			}
		},
	};

	private bool m_open_window = false;
	private ChatOneLineMessage m_one_line_message;

	public static string SelectCategory { get { return s_select_category; } }
	public static int SelectChannel { get { return s_select_channel; } }

	public static void ChangeCategory(string category)
	{
		s_select_category = category;
	}

	/// <summary>
	/// A message is shown only when its sender is not black-listed and the selected room's
	/// disp_cats contains its category. An unknown selected category hides everything.
	/// </summary>
	public static bool IsDispOK(SSvChatMessage msg)
	{
		// 表示禁止キャッシュに登録
		if (ChatManager.Instance.BlackList.Contains(msg.user_id))
		{
			return false;
		}

		ChatRoomData room_data = GetChatRoomData(SelectCategory);

		// This is equivalent to room_data != null && room_data.IsDispOK(msg.cat).
		return !(room_data == null || !room_data.IsDispOK(msg.cat));
	}

	public static ChatRoomData[] GetChatRoomDataAll()
	{
		return LinqWrapper.Linq.ToArray(s_room_defines.Values);
	}

	public static ChatRoomData GetChatRoomData(string cat)
	{
		if ( ! s_room_defines.ContainsKey(cat) )
		{
			return null;
		}

		return s_room_defines[cat];
	}

	public static ChatRoomData GetSelectRoomData()
	{
		return GetChatRoomData(SelectCategory);
	}

	public static bool IsOpenWindow
	{
		// This reads the flag through the singleton Instance, so it depends on that instance
		// existing.
		get { return SingletonBase<ChatViewController>.Instance.m_open_window; }
	}


	private static void ChooseChannel()
	{
		SvChatData data = BaseDataManager.GetSvChatData();

		// The server's channel_range is used, or 20 when no chat data exists. The integer
		// Random.Range excludes its maximum, so a range of 20 picks 0 to 19.
		int range = (data == null) ? 20 : data.channel_range;
		s_select_channel = UnityEngine.Random.Range(0, range);
	}

	private static void LoadChannel()
	{
		s_select_channel = SystemFunction.LoadLocalInt("chat_channel_key", 0);
	}
	private static void SaveChannel()
	{
		// The value is clamped to at least 0, so the unset value -1 is stored as channel 0.
		SystemFunction.SaveLocalInt("chat_channel_key", Mathf.Max(SelectChannel, 0));
	}

	protected override void OnSingletonDestroy()
	{
		if (ChatManager.Instance != null)
		{
			// Setting the handler to null drops every subscriber, including the one
			// ChatOneLineMessage added.
			ChatManager.Instance.OnMessageUpdated = null;
		}

		if (m_Connector != null && m_Connector.IsConnecting)
		{
			m_Connector.Abort();
		}
	}

	private void OnAppicationQuit()
	{
	}

	public void Start()
	{
		ChatColor.Setup();

		if (s_select_category == null)
		{
			s_select_category = "wg";
		}

		// A join is attempted only while no channel is chosen and ChatManager reports chat as
		// enabled.
		if (s_select_channel == -1 && ChatManager.Instance.Enable)
		{
			ChooseChannel();
			JoinGroupRoom(SelectChannel);
		}
	}

	public void SetOneLineMessage(ChatOneLineMessage one_line_message)
	{
		m_one_line_message = one_line_message;
		// Setup re-reads pending popups, and resetting the flag lets its coroutine display them.
		m_one_line_message.Setup();

		m_open_window = false;
	}

	public void RemoveOneLineMessage(ChatOneLineMessage one_line_message)
	{
		if (m_one_line_message == one_line_message)
		{
			m_one_line_message = null;
		}
	}

	public ChatLogWindow OpenChatLogWindow(ChatCategory select_cat = ChatCategory.Channel)
	{
		if (!GameFunction.IsEnabled(GameFunction.EnableType.CHAT))
		{
			return null;
		}

		s_select_category = ChatCategoryName.TypeToName(select_cat);

		m_open_window = true;
		ChatLogWindow wnd = ChatLogWindow.CreateAndOpen(select_cat);
		// Closing the window clears the flag and re-runs Setup so that queued one-line messages
		// resume.
		wnd.m_window.CloseButtonDelegate = (GameObject obj)=>{
			m_open_window = false;

			if (m_one_line_message)
			{
				m_one_line_message.Setup();
			}
		};
		return wnd;
	}

	public void SubmitMessage(string message)
	{
		// Only the CHANNEL category sends the selected channel number; other categories send 0.
		int ch  = (SelectCategory == ChatCategoryName.CHANNEL) ? SelectChannel : 0;
		ChatManager.Instance.SubmitMessage(SelectCategory, ch, message, 0, 0);

		//　ギルド発言してたら貢献度ゲット
		GainGuildPoint();
	}

	public void JoinGroupRoom(int chan, System.Action delg = null)
	{
		StopCoroutine(_JoinGroupRoom(chan, delg));
		StartCoroutine(_JoinGroupRoom(chan, delg));
	}

	private IEnumerator _JoinGroupRoom(int chan, System.Action delg)
	{
		// The coroutine polls once per frame until ChatManager reports it is available.
		while (!ChatManager.Instance.IsAvaliable)
		{
			yield return null;
		}

		if (ChatManager.Instance.IsCreatedGroupRomm(chan))
		{
			RequestGroupRoomJoin(chan, delg);
		}
		else
		{
			RequestGroupRoomCreate(chan, delg);
		}
	}

	private void RetryJoinGroupRoom(int chan, System.Action delg, float wait = 1.0f)
	{
		StopCoroutine(_RetryJoinGroupRoom(chan, delg, wait));
		StartCoroutine(_RetryJoinGroupRoom(chan, delg, wait));
	}

	private IEnumerator _RetryJoinGroupRoom(int chan, System.Action delg, float wait)
	{
		yield return new WaitForSeconds(wait);

		JoinGroupRoom(chan, delg);
	}

	private void RequestGroupRoomJoin(int chan, System.Action delg)
	{
		ChatManager.Instance.RequestGroupRoomJoin(chan, string.Empty, (bool is_success) => 
		{
			// A failed join does nothing further; only a failed create can lead to a retry.
			if (is_success)
			{
				string cat = SelectCategory;

				// 参加に成功したら次回起動時の為に保存(優先は現在のカテゴリに戻すので退避)
				EnterGroupRoom(ChatCategoryName.CHANNEL, chan, delg);
				if (cat != ChatCategoryName.CHANNEL)
				{
					ChangeCategory(cat);
				}
			}
		});
	}

	private void RequestGroupRoomCreate(int chan, System.Action delg)
	{
		ChatManager.Instance.RequestGroupRoomCreate(chan, ChatUtil.GetChannelText(chan), string.Empty, (bool is_success) => 
		{
			if (is_success)
			{
				string cat = SelectCategory;

				// 作成に成功したら次回起動時の為に保存(優先は現在のカテゴリに戻すので退避)
				EnterGroupRoom(ChatCategoryName.CHANNEL, chan, delg);
				if (cat != ChatCategoryName.CHANNEL)
				{
					ChangeCategory(cat);
				}
			}
			else
			{
				// Only the already-exists error turns into a join retry after 1 second. Any other
				// failure stops here.
				if (ChatManager.Instance.ErrorResCode == ResCode.CHAT_GROUPROOM_CREATE_ALREADY_EXIST)	// GROUP_ALREADY_ENTRIED (同じグループが作られている)だった場合
				{
					// Create失敗だったらJoin
					ChatManager.Instance.GetGroupRoom(chan).title = ChatUtil.GetChannelText(chan);	// 勝手にロビーに参加者数書いちゃってるからダイアログと同じのにしておく
					RetryJoinGroupRoom(chan, delg, 1.0f);
				}
			}
		});
	}

	private void EnterGroupRoom(string cat, int chan, System.Action delg)
	{
		// 入室処理
		s_select_category = cat;
		s_select_channel  = chan;

		// The callback runs after the static selection is updated but before ChatManager is told
		// the new category and channel.
		if (delg != null)
		{
			delg();
		}

		// chat保存先変更
		ChatManager.Instance.SetCategoryAndChannel(SelectCategory, SelectChannel);
	}

	public void OpenFriendDialog(int user_id)
	{
		// Non-positive ids are ignored.
		if (user_id <= 0)
		{
			return;
		}

		// 自分自身は非表示
		if (user_id == UserDataManager.UserID)
		{
			return;
		}

		// A cached profile opens immediately. Otherwise the profile is requested, and
		// CallbackGetProfile caches it and opens the window.
		if (s_user_cache.Has(user_id))
		{
			ChatFriendWindow
				.CreateAndOpen(s_user_cache.GetSvFriendProfileData(user_id), m_Connector);
		}
		else
		{
			GetProfileRequest(user_id);
		}
	}

	private void GetProfileRequest(int user_id)
	{
		m_Connector.Request
		(
			GameGetProfileRequest.Create(user_id),
			this.CallbackGetProfile,
			false, true, null, null
		);
	}

	private void CallbackGetProfile(bool success, ServerWebResponse response)
	{
		// On failure no window opens and nothing is cached.
		if (success)
		{
			GameGetProfileResponse cast = (GameGetProfileResponse)response;
			SvFriendProfileData friend_profile = cast.user;

			// ローカルに保存
			s_user_cache.Add(friend_profile.user_id, friend_profile);
			
			ChatFriendWindow
				.CreateAndOpen(friend_profile, m_Connector);
		}
	}

	public void OpenConfirmBlackListDialog(SvFriendProfileData friend_data, 
	                                       System.Action opened = null, System.Action<WindowResponse.Reply> closed = null)
	{
		UIDialogData data = new UIDialogData((string)null, 
		                                      string.Format(Localization.Get("CHAT_HIDE_DIALOG_COTEXT"), 
		                                            friend_data.name),
                                              DialogBase.Type.Confirm,
                                              Localization.Get("DIALOG_BUTTON_OK"),
                                              (string)null);

		// The handler is appended to the caller's closed delegate, so the caller's handler still
		// runs and the user is black-listed only on OK.
		closed += (WindowResponse.Reply reply)=>{
			if (reply == WindowResponse.Reply.OK)
			{
				AddBlackList(friend_data.user_id);
			}
		};

		DialogMessage.Open(data, opened, closed, false, UIAnchor.Side.Center, PANEL_TYPE.UI_DIALOG, true);
	}

	private void AddBlackList(int user_id)
	{
		// Re-running the update handler right away hides the blocked user's messages currently on
		// display.
		ChatManager.Instance.BlackList.Add(user_id);

		// 現在表示中の分は即時反映
		ChatManager.Instance.OnMessageUpdated();
	}

	public void SubmitTimeLine_FriendShareQuest()
	{
		var query = UserDataManager.Quests.Values;
		// Only quests with friend share opened, a rare base quest (is_rare == 1) and an opener
		// other than the current user are passed on, so ChatUtil's own-user branch is not reached
		// from here.
		SvQuestAllData[] quests = LinqWrapper.Linq.ToArray(LinqWrapper.Linq.Where(query, (SvQuestAllData q) => 
			       QuestUtil.IsFriendShareOpened(q.quest_id) && 
			           QuestUtil.GetBaseQuestByID(q.quest_id).is_rare == 1 && 
					       q.open_user_id != UserDataManager.UserID));

		ChatUtil.SubmitTimeLine_FriendShareQuest(quests);
	}


	private void GainGuildPoint()
	{
		// ギルド発言してたら
		if (SelectCategory != ChatCategoryName.ALLIANCE)
		{
			return;
		}

		// ギルド所属してたら
		if (UserDataManager.GuildID <= 0)
		{
			return;
		}

		// ギルド貢献度ゲット回数が規定回数以下だったら
		if (UserDataManager.UserGuildData.todays_chat_gain_num < BaseDataManager.GetDefineData(DefineDataType.GUILD_POINT_CHAT_NUM))
		{
			// Example: with a daily limit of 3 and 2 gains so far today, a request is sent. On
			// success the count becomes 3 and later alliance messages send no request. A failed
			// request leaves the count unchanged.
			m_Connector.Request
				(
					GameGuildGainPointByChatRequest.Create(UserDataManager.UserID),
					(bool success, ServerWebResponse responce) => 
					{
						if (success)
						{
							UserDataManager.UserGuildData.todays_chat_gain_num += 1;
						}
					},
					false, false, null, null
				);
		}
	}
}
