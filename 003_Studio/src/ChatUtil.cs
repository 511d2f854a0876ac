/*
 * Turns game events into chat content. Each SubmitTimeLine_ method does nothing until the intro
 * tutorial is done. It builds tagged message strings through ChatMessageProcessor and adds them to
 * the selected channel's timeline. When the user belongs to a guild it also adds them to the
 * alliance timeline, and it finishes with CheckTimeLineData. Friend-share quests opened by other
 * users instead become client-made chat messages. These are deduplicated by quest and opener
 * through a static map of expiration times. Helpers also format user names and channel titles and
 * build a connection-error system message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// An immutable record of category, channel number and message text passed to
/// ChatManager.AddTimeLineData.
/// </summary>
public class ChatTimeLineData
{
	public ChatTimeLineData(string category, int channel, string message)
	{
		this.Category = category;
		this.Channel = channel;
		this.Message = message;
	}

	public string Category { get; private set; }
	public int Channel { get; private set; }
	public string Message { get; private set; }
}

public class ChatUtil
{
	/// <summary>
	/// Maps "questid_userid" to the last expiration_time posted, and is emptied once it exceeds 100
	/// entries.
	/// </summary>
	static Dictionary<string, long> CheckedFriendShareQuest = new Dictionary<string, long>();

	public static bool s_auto_chat = false;
	
	public static void SubmitTimeLine_HeroRare(params SvUserHeroData[] heroes)
	{
		if (heroes == null)
		{
			return;
		}

        if (!TutorialManager.IsIntroDone)
        {
        	return;
        }

		foreach (SvUserHeroData data in heroes)
		{
			if (data == null)
			{
				continue;
			}

			// Each hero whose rarity reaches the ChatDef threshold posts one message to the
			// channel timeline.
			if (data.rarity >= ChatDef.TIMELINE_COND_HERO_RARITY)
			{
				string message = CreateTimeLineMsg_HeroRare(data, UserDataManager.Param.name);
				ChatManager.Instance.AddTimeLineData(CreateTimeLineData(ChatCategoryName.CHANNEL, ChatViewController.SelectChannel, message));

				// A guild id above 0 means the user is in a guild, so the same text also goes to
				// the alliance timeline with channel 0.
				if (UserDataManager.GuildID > 0)
				{
					ChatManager.Instance.AddTimeLineData(CreateTimeLineData(ChatCategoryName.ALLIANCE, 0, message));
				}
			}
		}

		ChatManager.Instance.CheckTimeLineData();
	}

	public static void SubmitTimeLine_JobChange(params SvUserHeroData[] heroes)
	{
        if (heroes == null)
		{
			return;
		}

        if (!TutorialManager.IsIntroDone)
        {
            return;
        }

		foreach (SvUserHeroData data in heroes)
		{
			if (data == null)
			{
				continue;
			}

			// Each hero that HeroUtil reports as job-changed posts, as with the rarity case.
			if ( HeroUtil.IsJobChanged(data.job_level) )
			{
				string message = CreateTimeLineMsg_JobChange(data, UserDataManager.Param.name);
				ChatManager.Instance.AddTimeLineData(CreateTimeLineData(ChatCategoryName.CHANNEL, ChatViewController.SelectChannel, message));

				if (UserDataManager.GuildID > 0)
				{
					ChatManager.Instance.AddTimeLineData(CreateTimeLineData(ChatCategoryName.ALLIANCE, 0, message));
				}
			}
		}

		ChatManager.Instance.CheckTimeLineData();
	}

	public static void SubmitTimeLine_FriendShareQuest(params SvQuestAllData[] quests)
	{
		if (quests == null)
		{
			return;
		}

        if (!TutorialManager.IsIntroDone)
        {
            return;
        }

		foreach (SvQuestAllData data in quests)
		{
			int user_id = data.open_user_id;

			// Quests the current user opened go to the timeline under the user's own name. All
			// others become client-made channel messages below.
			if (user_id == UserDataManager.UserID)
			{
				string user_name = UserDataManager.Param.name;
				string message = CreateTimeLineMsg_FriendShare(data, user_name);
				ChatManager.Instance.AddTimeLineData(CreateTimeLineData(ChatCategoryName.CHANNEL, ChatViewController.SelectChannel, message));

				if (UserDataManager.GuildID > 0)
				{
					ChatManager.Instance.AddTimeLineData(CreateTimeLineData(ChatCategoryName.ALLIANCE, 0, message));
				}
			}
			else
			{
				// Example: quest 12 opened by user 345 gives key "12_345". A repeat with the same
				// expiration is skipped, and a new expiration updates the entry and posts again.
				string key = string.Format("{0}_{1}", data.quest_id, user_id);
				if (CheckedFriendShareQuest.ContainsKey(key))
				{
					long exp_time = CheckedFriendShareQuest[key];
					if (exp_time == data.expiration_time)
					{
						continue;
					}

					CheckedFriendShareQuest[key] = data.expiration_time;
				}
				else
				{
					CheckedFriendShareQuest.Add(key, data.expiration_time);
				}

				long uid = 0;
				// ChatManager.USE_CHAT_MSG_LIST decides whether the previous channel message comes
				// from the per-category list or from PrevMessage.
				SSvChatMessage prev_msg = ChatManager.USE_CHAT_MSG_LIST ? ChatManager.Instance.GetPrevMessage(ChatCategoryName.CHANNEL) : ChatManager.Instance.PrevMessage;
				if (prev_msg != null)
				{
					uid = prev_msg.uid;
					if (prev_msg is ClChatMessage)
					{
						// The new uid follows the previous message. A client-made previous with
						// uid 7 gives 8, a server previous with uid 7 gives 7, and no previous
						// message gives 0.
						++uid;
					}
				}

				// The opener's display name is taken from the first general_text entry, so the
				// array needs at least one element.
				string user_name = data.general_text[0];
				ClChatMessage new_msg = CreateClChatMessage(uid, ChatCategoryName.CHANNEL, user_id, user_name,
				                            CreateTimeLineMsg_FriendShare(data, user_name));
				ChatManager.Instance.AddClChatMessage(new_msg);
			}
		}

		ChatManager.Instance.CheckTimeLineData();

		if (CheckedFriendShareQuest.Count > 100)
		{
			CheckedFriendShareQuest.Clear();
		}
	}

	public static ClChatMessage CreateClChatMessage(
		long arg_uid, string arg_cat, int arg_user_id, string arg_user, string arg_msg, int arg_world_id = -1)
	{
		ClChatMessage msg = new ClChatMessage();
		msg.uid = arg_uid;
		msg.cat = arg_cat;
		msg.user_id = arg_user_id;
		msg.user = arg_user;
		msg.msg = arg_msg;
		msg.world_id = arg_world_id;

		return msg;
	}

	private static ChatTimeLineData CreateTimeLineData(string category, int channel, string message)
	{
		return new ChatTimeLineData(category, channel, message);
	}

	private static string CreateTimeLineMsg_HeroRare(SvUserHeroData hero, string name)
	{
		return ChatMessageProcessor.CreateHeroTag(hero.hero_id, name, hero.level, hero.evolve_count, hero.rarity, 
		                                          hero.awakening_type, hero.job_level
		                                     );
	}

	private static string CreateTimeLineMsg_JobChange(SvUserHeroData hero, string name)
	{
		return ChatMessageProcessor.CreateJobTag(hero.hero_id, name, hero.level, hero.evolve_count, hero.rarity, 
		                                         hero.awakening_type, hero.job_level
		                                    );
	}

	private static string CreateTimeLineMsg_FriendShare(SvQuestAllData quest, string name)
	{
		return ChatMessageProcessor.CreateQuestTag(quest.quest_id, name);
	}


	public static string GetUserNameText(string user_name, ChatColor.Type color_type)
	{
		user_name = ChatColor.GetTextColorCode(user_name, color_type);
		// The color-coded name sits between literal square brackets inside the [u] and [/u]
		// markers.
		string text = string.Format("[u][{0}][/u]", user_name);
		return text;
	}

	public static string GetChannelText(int ch)
	{
		// The localized CHAT_CHANNEL_TAB text is used as a format string with the channel number
		// as its argument.
		return string.Format(Localization.Get("CHAT_CHANNEL_TAB"), ch);
	}

	public static SSvChatMessage GetConnetErrorMessage()
	{
		// The system message uses uid long.MaxValue, user id -1 and world id -1.
		return CreateSSvChatMessage(
			long.MaxValue, ChatCategoryName.SYSTEM,  -1, "SYSTEM", Localization.Get("CHAT_MSG_CONNECT_ERROR"), -1);
	}

	private static SSvChatMessage CreateSSvChatMessage(
		long arg_uid, string arg_cat, int arg_user_id, string arg_user, string arg_msg, int arg_world_id = -1)
	{
		SSvChatMessage msg = new SSvChatMessage();
		msg.uid = arg_uid;
		msg.cat = arg_cat;
		msg.user_id = arg_user_id;
		msg.user = arg_user;
		msg.msg = arg_msg;
		msg.world_id = arg_world_id;
		return msg;
	}


	public static IEnumerator SubmitRandomMessage(float interval = 2.5f)
	{
		yield break;
	}
}
