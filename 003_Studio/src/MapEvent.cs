/*
 * Event-series map that adds placeholder entries for weekday quests the user does not have yet and
 * warns once about their days. It shows or hides hubs by friend-share state and schedules each hub
 * to disappear when its share expires. Quest lists are ordered by priority, then by ID.
 */
using System.Collections;
using System.Collections.Generic;

public class MapEvent : MapBase
{
	protected override int m_map_series
	{
		get
		{
			return 2;
		}
	}

	public override void InsertDialog_ExceptBackFromRTS()
	{
		base.InsertDialog_ExceptBackFromRTS();

		if (TutorialManager.IsTutorial == false)
		{
			InsertionDialogType[] insert_place = new InsertionDialogType[1];

			SingletonBase<DialogInsertionManager>.Instance.EvalInsertion(InsertionPlaceDef.MAP_TREASURE, insert_place);
		}
	}

	/// <summary>
	/// For each base quest with activate_condition 6 that has no user quest, adds an entry holding
	/// only the quest ID. The days message appears once, using the first such quest's
	/// activate_parameter, and the base method runs after the additions.
	/// </summary>
	protected override void GetUserQuestAdditve(int area_id, int hub_id, List<SvQuestAllData> quests)
	{
		var week_warn = false;
		foreach (var bq in QuestUtil.GetBaseQuestsByAreaAndHub(area_id, hub_id))
		{
			if (bq.activate_condition == 6)
			{
				var uq = QuestUtil.GetUserQuestByID(bq.id);
				if (uq == null)
				{
					var new_quest = new SvQuestAllData();
					new_quest.quest_id = bq.id;
					if (week_warn == false)
					{
						SingletonBase<UIInstantMessage>.Instance.Add(string.Format(Localization.Get("QUEST_LIST_WEEKLY_WARNING"), GetWeekText(bq.activate_parameter)));
						week_warn = true;
					}
					quests.Add(new_quest);
				}
			}
		}

		base.GetUserQuestAdditve(area_id, hub_id, quests);
	}

	/// <summary>
	/// Hubs are keyed by position ID only, and an area ID of 0 marks a hub that is left alone.
	/// Example: two quests at position 3, first type 7 with no user quest, then one with a user
	/// quest. The first sets show to the area ID, the second overwrites it with 0, so the hub gets
	/// no disabled color. The hide entry is set to 0 as well, so the hub is not hidden.
	/// </summary>
	protected override void CheckHubOpen()
	{
		var show_list = new Dictionary<int, int>();
		var hide_list = new Dictionary<int, int>();
		foreach (var bq in QuestUtil.GetBaseQuestBySeries(m_series.GetIds()))
		{
			var uq = QuestUtil.GetUserQuestByID(bq.id);
			var friend_share = false;
			if (uq != null)
			{
				if (uq.has_expiration == 0)
				{
					friend_share = true;
				}
				else
				{
					// A share that has not expired yet counts as active, and a coroutine is
					// started to hide the hub once the remaining seconds have passed.
					if (TimeUtil.GetDateTime(uq.expiration_time) > TimeUtil.Now)
					{
						friend_share = true;
						StartCoroutine(FriendShareDisable(bq.area_id, bq.position_id, (float)(TimeUtil.GetDateTime(uq.expiration_time) - TimeUtil.Now).TotalSeconds));
					}
				}
			}
			if (friend_share == true || bq.type == 7)
			{
				if (uq == null)
				{
					if (show_list.ContainsKey(bq.position_id) == false)
					{
						show_list[bq.position_id] = bq.area_id;
					}
				}
				else
				{
					show_list[bq.position_id] = 0;
				}
				HubEnable(bq.area_id, bq.position_id, false);
				hide_list[bq.position_id] = 0;
			}
			else
			{
				// Only the first hidden quest at a position records its area, and an earlier 0
				// from a shown quest is never replaced.
				if (hide_list.ContainsKey(bq.position_id) == false)
				{
					hide_list[bq.position_id] = bq.area_id;
				}
			}
		}
		foreach (var hub_id in show_list.Keys)
		{
			if (show_list[hub_id] != 0)
			{
				HubSetDisabledColor(show_list[hub_id], hub_id);
			}
		}
		foreach (var hub_id in hide_list.Keys)
		{
			if (hide_list[hub_id] != 0)
			{
				HubInvisible(hide_list[hub_id], hub_id);
			}
		}
	}

	System.Collections.IEnumerator FriendShareDisable(int area_id, int hub_id, float time)
	{
		yield return new UnityEngine.WaitForSeconds(time);

		HubInvisible(area_id, hub_id);

		yield break;
	}

	/// <summary>
	/// Bit 0 maps to Monday and bit 6 to Sunday. For example, week_bits 5 (binary 101) gives
	/// Monday, the delimiter, then Wednesday.
	/// </summary>
	string GetWeekText(int week_bits)
	{
		var text = string.Empty;
		int mask = 1;
		string delim = Localization.Get("QUEST_LIST_WEEK_DELIMITER");
		string[] of_week = new string[]
		{
			Localization.Get("QUEST_LIST_WEEK_MON"),
			Localization.Get("QUEST_LIST_WEEK_TUE"),
			Localization.Get("QUEST_LIST_WEEK_WED"),
			Localization.Get("QUEST_LIST_WEEK_THU"),
			Localization.Get("QUEST_LIST_WEEK_FRI"),
			Localization.Get("QUEST_LIST_WEEK_SAT"),
			Localization.Get("QUEST_LIST_WEEK_SUN"),
		};
		bool first = true;
		foreach (var w in of_week)
		{
			if ((week_bits & mask) == mask)
			{
				if (first == false)
				{
					text += delim;
				}
				text += w;

				first = false;
			}
			mask = mask << 1;
		}

		return text;
	}

	/// <summary>
	/// Higher priority sorts first: priorities 3 for a and 1 for b return -2, which places a first.
	/// Equal priorities fall back to ascending quest ID.
	/// </summary>
	protected override int QuestListSort(SvQuestAllData a, SvQuestAllData b)
	{
		var b_a = QuestUtil.GetBaseQuestByID(a.quest_id);
		var b_b = QuestUtil.GetBaseQuestByID(b.quest_id);
		if (b_a.priority != b_b.priority)
		{
			return b_b.priority - b_a.priority;
		}
		return a.quest_id - b.quest_id;
	}
}
