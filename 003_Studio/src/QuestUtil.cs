/*
 * Answers quest questions for the game by joining the player's quest records
 * (UserDataManager.Quests, keyed by quest id) to the master quest table (BaseDataManager's
 * questList) on quest id. One "last quest" pair of user and base records is kept in static fields:
 * SetLastQuest fills it, ClearLastQuest empties it, and the GetLast accessors read it, returning 0
 * or null when it is empty. The query methods filter the joined records by area, hub, area-id
 * series, kind, clear state and a start/end window checked against TimeUtil.Now. The jump methods
 * first check open state and can ask for confirmation through DialogMessage. On a positive reply,
 * or at once without a dialog, they write the target into GameWork.s_map_start_data and then call
 * SceneManager.ChangeScene, with FindMapSceneByAreaId choosing the scene.
 */
using System;
using System.Collections.Generic;
using TALVORA.Utility;

/*
 *  ゲーム内で使用する、クエストに関連した共通関数
 *  
 */
public class QuestUtil
{
	// The map series whose areas are not chained by buttons (MapBase).
	public const int QuestSeriesAdventure = GameDef.MAP_SERIES_EVENT;
	/// <summary>
	/// These are constants, so their values are copied into the code that uses them at compile
	/// time; a change to GameDef reaches callers only when they are rebuilt.
	/// </summary>
	public const int QuestSeriesAdventureForHard = GameDef.MAP_SERIES_EXPEDITION;

	// Quest kinds (SvQuestData.type) as the map draws them.
	public const int QuestTypeMap = GameDef.QUEST_MAIN;
	public const int QuestTypeExtend = GameDef.QUEST_SUB;
	public const int QuestTypeBattle = GameDef.QUEST_SPECIAL;
	public const int QuestTypeDrama = GameDef.QUEST_CHARACTER;
	public const int QuestTypeHifu = GameDef.QUEST_FRIEND_SHARE;

	/// <summary>
	/// The two fields are always set together and cleared together, but either one can be null on
	/// its own when the id is missing from one of the two tables.
	/// </summary>
	private static SvQuestAllData m_last_user_quest;
	private static SvQuestData m_last_base_quest;

	#region 一時クエストデータの操作

	/// <summary>
	/// 指定された一時クエストデータのセット
	/// </summary>
	public static void SetLastQuest(int quest_id)
	{
		// Each lookup returns null rather than throwing when the id is missing from its table.
		m_last_user_quest = GetUserQuestByID(quest_id);
		m_last_base_quest = GetBaseQuestByID(quest_id);
	}

	/// <summary>
	/// 一時クエストデータのクリア
	/// </summary>
	public static void ClearLastQuest()
	{
		m_last_user_quest = null;
		m_last_base_quest = null;
	}

	/// <summary>
	/// 一時クエストデータを終了状態に
	/// </summary>
	public static void SetLastQuestFinished()
	{
		if (m_last_user_quest != null) {
			// Only the user record's cleared flag changes. When no last quest is set, the call
			// does nothing.
			m_last_user_quest.is_cleared = 1;
		}
	}

	/// <summary>
	/// 一時クエストデータ（ユーザーデータ）の取得
	/// </summary>
	/// <returns></returns>
	public static SvQuestAllData GetLastUserQuest()
	{
		return m_last_user_quest;
	}


	/// <summary>
	/// 一時クエストデータの、マップデータの取得
	/// </summary>
	/// <returns></returns>
	public static SvMapData GetLastMapData()
	{
		// With no last quest, GetLastAreaId gives 0, so map data is looked up for area 0.
		return BaseDataManager.GetMapData(GetLastAreaId());
	}

	/// <summary>
	/// 一時クエストデータ（ベースデータ）の取得
	/// </summary>
	/// <returns></returns>
	public static SvQuestData GetLastBaseQuest()
	{
		return m_last_base_quest;
	}

	/// <summary>
	/// 指定されたエリアがイベントエリアかどうか
	/// </summary>
	/// <returns></returns>
	public static bool IsTravelEventArea(int area_id)
	{
		// Any event data keyed on the area is enough to return true; the event's own content is
		// not checked.
		SvEventData eventData = BaseDataManager.GetEventDataByAreaId(area_id);
		if (eventData != null)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 一時クエストデータの、使用修練IDの取得
	/// </summary>
	/// <returns></returns>
	public static int GetLastCultivateId(int step)
	{
		int id = 0;
		if (m_last_base_quest != null) {
			// Step 0, 1 and 2 pick cultivate_id1, cultivate_id2 and cultivate_id3 in turn, so step
			// 1 returns cultivate_id2. Any other step, or no last quest, leaves the result at 0.
			switch (step) {
				case 0:
					id = m_last_base_quest.cultivate_id1;
					break;
				case 1:
					id = m_last_base_quest.cultivate_id2;
					break;
				case 2:
					id = m_last_base_quest.cultivate_id3;
					break;
			}
		}
		return id;
	}

	/// <summary>
	/// 一時クエストの、エリアIDの取得
	/// </summary>
	/// <returns></returns>
	public static int GetLastAreaId()
	{
		if (m_last_base_quest != null) {
			return m_last_base_quest.area_id;
		}
		return 0;
	}

	/// <summary>
	/// 一時クエストの、拠点IDの取得
	/// </summary>
	/// <returns></returns>
	public static int GetLastHubId()
	{
		if (m_last_base_quest != null) {
			return m_last_base_quest.position_id;
		}
		return 0;
	}

	/// <summary>
	/// 一時クエストの、クエストタイプの取得
	/// </summary>
	/// <returns></returns>
	public static int GetLastQuestType()
	{
		if (m_last_base_quest != null) {
			return m_last_base_quest.type;
		}
		return 0;
	}

	/// <summary>
	/// 一時クエストの、クエストIDの取得
	/// </summary>
	/// <returns></returns>
	public static int GetLastQuestId()
	{
		// This reads the user record, while the other GetLast getters read the base record. If
		// only the base record was found, this returns 0 while GetLastAreaId still returns a real
		// area.
		if (m_last_user_quest != null) {
			return m_last_user_quest.quest_id;
		}
		return 0;
	}

	/// <summary>
	/// エリアIDから終盤クエストを取得
	/// </summary>
	/// <param name="area_id"></param>
	/// <returns></returns>
	public static SvQuestData GetFinalStoryQuest(int area_id)
	{
		QuestListPerArea quest_list = BaseDataManager.GetQuestListPerMap(area_id);
		if (quest_list == null) {
			return null;
		}
		// Returns the first story quest in list order whose cultivate_map_id is nonzero. It
		// returns null when the area has no list or no quest qualifies.
		foreach (SvQuestData data in quest_list.m_story_quests)
		{
			if (data.cultivate_map_id != 0) 
			{
				return data;
			}
		}
		return null;
	}

	#endregion

	#region クエスト情報の取得

	/// <summary>
	/// 指定されたクエストIDの、ユーザークエストデータを取得
	/// </summary>
	public static SvQuestAllData GetUserQuestByID(int quest_id)
	{
		// The ContainsKey check means an unknown id gives null instead of a KeyNotFoundException
		// from the indexer.
		if (UserDataManager.Quests.ContainsKey(quest_id)) {
			return (UserDataManager.Quests[quest_id]);
		}
		return null;
	}

	/// <summary>
	/// 指定されたクエストIDの、ベースクエストデータを取得
	/// </summary>
	public static SvQuestData GetBaseQuestByID(int quest_id)
	{
		if (BaseDataManager.GetBaseData().questList.ContainsKey(quest_id))
		{
			return (BaseDataManager.GetBaseData().questList[quest_id]);
		}
		return null;
	}

	/// <summary>
	/// 指定されたエリアIDと拠点IDに一致する、クエストリストを返す
	/// </summary>
	public static List<SvQuestAllData> GetUserQuestsByAreaAndHub(int area_id, int hub_id, bool ignore_repeat = false)
	{
		List<SvQuestAllData> list = new List<SvQuestAllData>();
		foreach(SvQuestAllData data in UserDataManager.Quests.Values)
		{
			// User records with no matching base record are skipped.
			SvQuestData q_data = GetBaseQuestByID(data.quest_id);
			
			if (q_data == null)
				continue;

			if (q_data.area_id != area_id)
				continue;

			// A hub_id of 0 works as a wildcard and keeps quests at every position in the area.
			if (!(q_data.position_id == hub_id ||  hub_id == 0))
				continue;

			// Keeps repeatable quests and uncleared quests. With ignore_repeat true, cleared
			// quests that cannot be repeated are kept as well.
			if (!(q_data.is_repeatable == 1 || data.is_cleared == 0 || ignore_repeat))
				continue;

			DateTime now = TimeUtil.Now;
			DateTime sDate = TimeUtil.GetDateTime(q_data.start_time, true);
			DateTime eDate = TimeUtil.GetDateTime(q_data.end_time, true);

			// Both ends of the window are inclusive: a quest is kept when start <= now <= end.
			if (sDate > now || eDate < now)
				continue;

			list.Add(data);
		}
		return list;
	}

	/// <summary>
	/// 指定されたエリアIDと拠点IDに一致する、クエストリストを返す
	/// </summary>
	public static List<SvQuestData> GetBaseQuestsByAreaAndHub(int area_id, int hub_id)
	{
		List<SvQuestData> list = new List<SvQuestData>();
		foreach (SvQuestData data in BaseDataManager.GetBaseData().questList.Values)
		{
			if (data.area_id != area_id)
				continue;

			// Unlike the user-data version, hub 0 is not a wildcard here and there is no clear or
			// repeat filter.
			if (data.position_id != hub_id)
				continue;

			DateTime now = TimeUtil.Now;
			DateTime sDate = TimeUtil.GetDateTime(data.start_time, true);
			DateTime eDate = TimeUtil.GetDateTime(data.end_time, true);

			if (sDate > now || eDate < now)
				continue;

			list.Add(data);
		}
		return list;
	}

	/// <summary>
	/// クエストリストを返す
	/// </summary>
	public static List<SvQuestAllData> GetUserQuestBySeries(int[] ids)
	{
		List<SvQuestAllData> list = new List<SvQuestAllData>();
		foreach (SvQuestAllData data in UserDataManager.Quests.Values)
		{
			SvQuestData q_data = GetBaseQuestByID(data.quest_id);
			
			if (q_data == null)
				continue;

			// A quest is kept when its area id appears anywhere in ids; an empty ids array gives
			// an empty list.
			bool check = false;
			foreach(int idx in ids)
			{
				if (idx == q_data.area_id)
				{
					check = true;
					break;
				}
			}
			if (!check)
				continue;

			DateTime now = TimeUtil.Now;
			DateTime sDate = TimeUtil.GetDateTime(q_data.start_time, true);
			DateTime eDate = TimeUtil.GetDateTime(q_data.end_time, true);

			if (sDate > now || eDate < now)
				continue;

			list.Add(data);
		}
		return list;
	}

	/// <summary>
	/// クエストリストを返す
	/// </summary>
	public static List<SvQuestData> GetBaseQuestBySeries(int[] ids)
	{
		List<SvQuestData> list = new List<SvQuestData>();
		// Unlike the user-data version, no start/end time window is applied here.
		foreach (SvQuestData data in BaseDataManager.GetBaseData().questList.Values)
		{
			bool check = false;
			foreach (int idx in ids)
			{
				if (idx == data.area_id)
				{
					check = true;
					break;
				}
			}
			if (!check)
				continue;

			list.Add(data);
		}
		return list;
	}

	/// <summary>
	/// 指定されたクエスト種類のクエストリストを取得
	/// </summary>
	public static List<SvQuestData> GetBaseQuestsByKind(QUEST_KIND kind)
	{
		List<SvQuestData> list = new List<SvQuestData>();
		foreach (SvQuestData data in BaseDataManager.GetBaseData().questList.Values)
		{
			// kind is compared by its integer value with the table's type field.
			if (data.type != (int)kind)
				continue;

			list.Add(data);
		}
		return list;
	}

	/// <summary>
	/// 指定されたクエスト種類のクエストリストを取得
	/// </summary>
	public static List<SvQuestAllData> GetUserQuestsByKind(int gd_kind)
	{
		List<SvQuestAllData> list = new List<SvQuestAllData>();
		foreach (SvQuestAllData data in UserDataManager.Quests.Values)
		{
			SvQuestData q_data = GetBaseQuestByID(data.quest_id);
			if (q_data.type != gd_kind)
				continue;

			list.Add(data);
		}
		return list;
	}

	/// <summary>
	/// フレンドガチャ用に、お知らせ表示の必要なクエストがあるかを判定
	/// </summary>
	public static bool HasFriendShare(int g_type = 0)
	{
		MapSeries series = null;
		// A g_type of NONE means no series filter; any other value is used as the MapSeries key
		// that limits which areas count.
		if (g_type != (int)QUEST_TYPE.NONE)
		{
			series = DataTableManager.GetData<MapSeries>(g_type);
		}

		// Returns true at the first qualifying quest and false when none qualifies.
		foreach (SvQuestAllData data in UserDataManager.Quests.Values)
		{
			SvQuestData q_data = GetBaseQuestByID(data.quest_id);

			// シリーズ番号にのみ対象
			if (g_type != (int)QUEST_TYPE.NONE)
			{
				bool check = false;
				foreach (int idx in series.GetIds())
				{
					if (idx == q_data.area_id)
					{
						check = true;
						break;
					}
				}
				if (!check)
					continue;
			}

			// フレンドシェアクエストで
			if (q_data.type != (int)QUEST_KIND.IS_RECOVER)
				continue;

			// エリア解放済み
			if (!UserDataManager.Areas.ContainsKey(q_data.area_id))
				continue;
			// The area must be present in Areas and also set to true to count as opened.
			if (!UserDataManager.Areas[q_data.area_id])
				continue;

			// 期限が切れておらず
			if (data.has_expiration != 1)
				continue;

			DateTime now = TimeUtil.Now;
			DateTime eDate = TimeUtil.GetDateTime(data.expiration_time, true);

			// The expiry check is strict, so a quest that expires exactly now no longer counts.
			if (eDate <= now)
				continue;
	
			return true;
		}
		return false;
	}

	/// <summary>
	/// 指定されたエリアに紐づくクエストを、すべてクリアしているかどうか
	/// </summary>
	public static bool IsAreaComplete(int area_id)
	{
		// The result starts as true, so an area with no counted quests is reported as complete.
		bool check = true;
		foreach (SvQuestData data in BaseDataManager.GetBaseData().questList.Values)
		{
			if (data.area_id != area_id)
				continue;

			// 判定から除外される種類
			if (data.type == (int)QUEST_KIND.CULTIVATION ||
				data.type == (int)QUEST_KIND.WARDROBE_UP ||
				data.type == (int)QUEST_KIND.GROWTH_ACHIEVE
				)
			{
				continue;
			}

			SvQuestAllData u_data = GetUserQuestByID(data.id);
			// A missing user record counts as not cleared. The loop stops at the first quest that
			// is not cleared.
			if (u_data == null || u_data.is_cleared == 0)
			{
				check = false;
				break;
			}
		}
		return check;
	}

	/// <summary>
	/// 指定されたエリアに新着クエストがあるかどうか
	/// </summary>
	public static bool HasNewQuest(int area_id)
	{
		foreach (SvQuestAllData data in UserDataManager.Quests.Values)
		{
			SvQuestData q_data = GetBaseQuestByID(data.quest_id);
			if (q_data.area_id == area_id)
			{
				// Returns true at the first quest in the area with is_new set to 1.
				if (data.is_new == 1)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// マップ移動前に、次クエストマークを表示するか判断する
	/// </summary>
	public static bool HasNextQuest(int area_id)
	{
		foreach (SvQuestAllData data in UserDataManager.Quests.Values)
		{
			SvQuestData q_data = GetBaseQuestByID(data.quest_id);
			if (q_data.area_id == area_id)
			{
				// 戦闘クエスト
				if (data.is_cleared == 0 && q_data.type == (int)QUEST_KIND.BATTLE)
				{
					return true;
				}
			}
		}
		return false;
	}

	#endregion

	#region 移動前の判定用

	/// <summary>
	/// 指定されたクエストが遊べる状態かどうか
	/// </summary>
	public static bool CanPlayQuest(int quest_id)
	{
		// The player must hold a record for the quest, and its hub must also be open.
		SvQuestAllData userQuest = GetUserQuestByID(quest_id);
		if (userQuest == null)
			return false;

		return IsHubOpened(quest_id);
	}

	/// <summary>
	/// 指定されたエリアが解放されているかどうか
	/// </summary>
	public static bool IsAreaOpened(int area_id)
	{
		if (!UserDataManager.Areas.ContainsKey(area_id))
			return false;
		if (!UserDataManager.Areas[area_id])
			return false;

		return true;
	}

	/// <summary>
	/// 指定され拠点が解放されているかどうか
	/// </summary>
	public static bool IsHubOpened(int quest_id)
	{
		SvQuestData questData = GetBaseQuestByID(quest_id);
		if (questData == null)
			return false;

		int area_id = questData.area_id;
		int hub_id = questData.position_id;
		return IsHubOpened(area_id, hub_id);
	}

	/// <summary>
	/// 指定されたエリアと拠点が解放されているかどうか
	/// </summary>
	public static bool IsHubOpened(int area_id, int hub_id)
	{
		if (!IsAreaOpened(area_id))
		{
			return false;
		}
		// Once the area is open, HUB_1 needs nothing more.
		if (hub_id == (int)VALUE.HUB_1)
		{
			return true;
		}

		// Any other hub opens when some cleared quest in the same area has cultivate_id1 equal to
		// hub_id. For example, hub 3 opens after any cleared quest in that area has cultivate_id1
		// = 3.
		foreach (SvQuestAllData userQuest in UserDataManager.Quests.Values)
		{
			SvQuestData quest = GetBaseQuestByID(userQuest.quest_id);
			if (userQuest.is_cleared == 1 &&
				quest.area_id == area_id &&
				quest.cultivate_id1 == hub_id
			)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// フレンドシェアクエストかどうか
	/// </summary>
	public static bool IsFriendShare(int quest_id)
	{
		SvQuestData quest = GetBaseQuestByID(quest_id);
		if (quest == null)
			return false;

		return quest.type == (int)QUEST_KIND.IS_RECOVER ? true : false;
	}

	/// <summary>
	/// フレンドシェアクエストが遊べる状態かどうか
	/// </summary>
	public static bool IsFriendShareOpened(int quest_id)
	{
		// Runs the same checks as HasFriendShare for one quest, but without its series filter or
		// area-open check.
		SvQuestAllData userQuest = GetUserQuestByID(quest_id);
		if (userQuest == null)
			return false;

		SvQuestData quest = GetBaseQuestByID(quest_id);
		if (quest == null)
			return false;

		// フレンドシェアクエストで
		if (quest.type != (int)QUEST_KIND.IS_RECOVER)
			return false;

		// 期限が切れておらず
		if (userQuest.has_expiration != 1)
			return false;

		DateTime now = TimeUtil.Now;
		DateTime eDate = TimeUtil.GetDateTime(userQuest.expiration_time, true);
		if (eDate <= now)
			return false;

		return true;
	}

	#endregion


	#region シーン移動

	/// <summary>
	/// 指定されたクエストIDのシーンに移動
	/// </summary>
	public static bool JumpQuestMap(int quest_id, bool do_confirm, DIALOG_KIND kind = DIALOG_KIND.NONE)
	{
		// The return value is true once the dialog opens, even if the player then declines,
		// because the jump runs later in the callback.
		if (!CanPlayQuest(quest_id))
			return false;

		SvQuestData quest = GetBaseQuestByID(quest_id);
		if (do_confirm) {
			DialogMessage.Open(kind, null, 
				(WindowResponse.Reply rep) => {
					if (rep == WindowResponse.Reply.POSITIVE) {
						JumpQuest(quest);
					}
				});
		} else {
			JumpQuest(quest);
		}
		return true;
	}

	/// <summary>
	/// 指定されたクエストIDの拠点に移動
	/// </summary>
	private static void JumpQuest(SvQuestData quest_base)
	{
		// The start data is written before the scene change so that it is in place when the new
		// scene begins.
		GameWork.s_map_start_data.m_is_open_quest = true;
		GameWork.s_map_start_data.m_open_quest_area = quest_base.area_id;
		GameWork.s_map_start_data.m_open_quest_hub = quest_base.position_id;
		GameWork.s_map_start_data.m_open_quest_id = quest_base.id;

		SvMapData mData = BaseDataManager.GetMapData(quest_base.area_id);
		// Event quests always go to travel_map, whether or not the map is in hard mode.
		if (IsEventQuest(quest_base.id)) {
			SceneManager.ChangeScene(SceneUtil.GetSceneChangeParam(Scene.travel_map));

		} else if (mData.is_hard_mode == 1) {
			// As in JumpArea, an area absent from both series falls back to the normal map scene.
			Scene map = FindMapSceneByAreaId(mData.area_id, (int)QUEST_TYPE.MAIN_H, (int)QUEST_TYPE.SUB_2_H);
			if (map == Scene.None) {
				map = Scene.map;
			}
			SceneManager.ChangeScene(SceneUtil.GetSceneChangeParam(map));

		} else {
			// Normal mode searches MAIN_N first and then SUB_2_N; the first series that holds the
			// area decides the scene.
			Scene map = FindMapSceneByAreaId(mData.area_id, (int)QUEST_TYPE.MAIN_N, (int)QUEST_TYPE.SUB_2_N);
			if (map == Scene.None) {
				map = Scene.map;
			}
			SceneManager.ChangeScene(SceneUtil.GetSceneChangeParam(map));
		}
	}

	/// <summary>
	/// 指定されたクエストIDのエリアに移動（フレンドシェア用）
	/// </summary>
	public static bool JumpAreaMap(int quest_id, bool do_confirm, DIALOG_KIND kind = DIALOG_KIND.NONE)
	{
		SvQuestData quest_base = GetBaseQuestByID(quest_id);
		// Only the area has to be open; the hub is not checked, unlike in JumpQuestMap.
		if (!IsAreaOpened(quest_base.area_id)) {
			return false;
		}
		if (do_confirm) {
			DialogMessage.Open(kind, null, 
				(WindowResponse.Reply rep) => {
					if (rep == WindowResponse.Reply.POSITIVE) {
						JumpArea(quest_base);
					}
				});
		} else {
			JumpArea(quest_base);
		}
		return true;
	}

	/// <summary>
	/// 指定されたクエストIDのエリアに移動
	/// </summary>
	private static void JumpArea(SvQuestData quest_base)
	{
		GameWork.s_map_start_data.m_is_open_quest = true;
		GameWork.s_map_start_data.m_open_quest_area = quest_base.area_id;
		// Hub 0 and quest id 0 open the area without picking a hub or quest.
		GameWork.s_map_start_data.m_open_quest_hub = 0;
		GameWork.s_map_start_data.m_open_quest_id = 0;

		SvMapData mData;
		// The quest's kind chooses the scene; only the default branch uses the hard-mode flag from
		// the map data.
		switch (quest_base.type) {
			case (int)QUEST_KIND.EVENT_SUB:
			case (int)QUEST_KIND.IS_RECOVER:
				SceneManager.ChangeScene(SceneUtil.GetSceneChangeParam(Scene.event_map));
				break;

			case (int)QUEST_KIND.EXPEDITION:
				SceneManager.ChangeScene(SceneUtil.GetSceneChangeParam(Scene.expedition_map));
				break;

			default:
				mData = BaseDataManager.GetMapData(quest_base.area_id);
				if (mData.is_hard_mode == 1) {
					Scene map = FindMapSceneByAreaId(mData.area_id, (int)QUEST_TYPE.MAIN_H, (int)QUEST_TYPE.SUB_2_H);
					if (map == Scene.None) {
						map = Scene.map;
					}
					SceneManager.ChangeScene(SceneUtil.GetSceneChangeParam(map));
				} else {
					Scene map = FindMapSceneByAreaId(mData.area_id, (int)QUEST_TYPE.MAIN_N, (int)QUEST_TYPE.SUB_2_N);
					if (map == Scene.None) {
						map = Scene.map;
					}
					SceneManager.ChangeScene(SceneUtil.GetSceneChangeParam(map));
				}
				break;
		}
	}

	/// <summary>
	/// 指定されたクエストIDの拠点に移動
	/// </summary>
	public static bool JumpHubMap(int quest_id, bool do_confirm, DIALOG_KIND kind = DIALOG_KIND.NONE)
	{
		// Open state is checked before any dialog opens. If the check fails, the method returns
		// false and shows nothing.
		if (!IsHubOpened(quest_id))
			return false;

		SvQuestData quest_base = GetBaseQuestByID(quest_id);
		if (do_confirm) {
			DialogMessage.Open(kind, null, 
				(WindowResponse.Reply rep) => {
					if (rep == WindowResponse.Reply.POSITIVE) {
						JumpHub(quest_base);
					}
				});
		} else {
			JumpHub(quest_base);
		}
		return true;
	}

	/// <summary>
	/// 指定されたエリアと拠点に移動（フレンドシェア用）
	/// </summary>
	public static bool JumpFriendShareHub(int area_id, int hub_id)
	{
		// Series are searched in the order EVENT, TRAVEL, VORTEX; an area found in none of them
		// returns false without showing a dialog.
		Scene map = FindMapSceneByAreaId(area_id,
			(int)QUEST_TYPE.EVENT, (int)QUEST_TYPE.TRAVEL, (int)QUEST_TYPE.VORTEX
			);

		if (map == Scene.None)
		{
			return false;
		}

		bool check = false;
		// Event and vortex maps need only an open area. Any other scene, which here can only be
		// travel_map, also needs the hub to be open.
		switch (map)
		{
			case Scene.event_map:
			case Scene.vortex_map:
				check = IsAreaOpened(area_id);
				break;

			default:
				check = IsHubOpened(area_id, hub_id);
				break;
		}

		if (!check)
		{
			DialogMessage.Open(DIALOG_KIND.FRIEND_SHARE_QUEST_NOT_OPENED, null, null);
			return false;
		}

		ChangeSceneParam param = SceneUtil.GetSceneChangeParam(map);
		// These two flags are set only on this path; the other jumps pass GetSceneChangeParam's
		// result unchanged.
		param.user_data = true;
		param.stack = true;

		JumpHub(area_id, hub_id, param);
		return true;
	}

	/// <summary>
	/// 指定されたクエストIDの拠点に移動
	/// </summary>
	private static void JumpHub(SvQuestData quest_base)
	{
		// This always goes to Scene.map, whatever series the area belongs to.
		JumpHub(quest_base.area_id, quest_base.position_id, SceneUtil.GetSceneChangeParam(Scene.map));
	}

	/// <summary>
	/// 指定されたクエストIDの拠点に移動
	/// </summary>
	private static void JumpHub(int area_id, int hub_id, ChangeSceneParam scene_param)
	{
		GameWork.s_map_start_data.m_is_open_quest = true;
		GameWork.s_map_start_data.m_open_quest_area = area_id;
		GameWork.s_map_start_data.m_open_quest_hub = hub_id;
		// A quest id of -1 marks a hub jump, unlike JumpArea's 0 and JumpQuest's real quest id.
		GameWork.s_map_start_data.m_open_quest_id = -1;

		SceneManager.ChangeScene(scene_param);
	}

	/// <summary>
	/// エリアIDから、そのエリアが属しているシーンを判定
	/// </summary>
	public static Scene FindMapSceneByAreaId(int area_id, params int[] map_series)
	{
		// The series are checked in the order passed, so an area that is in two of them resolves
		// to the earlier one. NONE entries and series with no table row are skipped.
		for (int i = 0; i < map_series.Length; i++)
		{
			if (map_series[i] == (int)QUEST_TYPE.NONE)
				continue;
			
			MapSeries series = DataTableManager.GetData<MapSeries>(map_series[i]);
			if (series == null)
				continue;

			foreach (int idx in series.GetIds())
			{
				if (idx == area_id)
				{
					// A series that has no case in FindMapSceneByMapSeries makes this return
					// Scene.None even though the area was found.
					return FindMapSceneByMapSeries(map_series[i]);
				}
			}
		}
		return Scene.None;
	}

	/// <summary>
	/// マップシリーズからシーンを判定
	/// </summary>
	private static Scene FindMapSceneByMapSeries(int map_series)
	{
		switch(map_series)
		{
			case (int)QUEST_TYPE.MAIN_N:
				return Scene.map;
			
			case (int)QUEST_TYPE.MAIN_H:
				return Scene.hard_map;
			
			// EVENT_PICKUP and EVENT both lead to event_map.
			case (int)QUEST_TYPE.EVENT_PICKUP:
				return Scene.event_map;

			case (int)QUEST_TYPE.EVENT:
				return Scene.event_map;
	
			case (int)QUEST_TYPE.EXPEDITION:
				return Scene.expedition_map;
	
			case (int)QUEST_TYPE.TRAVEL:
				return Scene.travel_map;
	
			case (int)QUEST_TYPE.SUB_2_N:
				return Scene.second_map;
	
			case (int)QUEST_TYPE.SUB_2_H:
				return Scene.second_hard_map;

			case (int)QUEST_TYPE.VORTEX:
				return Scene.vortex_map;
		}
		return Scene.None;
	}

	/// <summary>
	/// 指定されたエリアIDのうち、最終エリアのIDを取得する
	/// </summary>
	public static int GetLimitArea(int[] ids)
	{
		// The result starts at the last element, and each enabled id then overwrites it, so the
		// result is the last enabled id in array order. For ids {10, 11, 12} with 10 and 11
		// enabled, it returns 11; with none enabled, it returns 12. An empty array throws
		// IndexOutOfRangeException.
		int id = ids[ids.Length - 1];
		foreach(int idx in ids)
		{
			if (BaseDataManager.GetMapEnable(idx))
			{
				id = idx;
			}
		}
		return id;
	}

	/// <summary>
	/// ハードモードが解放されているか
	/// </summary>
	public static bool IsOpenHardMode()
	{
		MapSeries hard_data = DataTableManager.GetData<MapSeries>((int)QUEST_TYPE.MAIN_H);
		// Hard mode counts as open when the first area id of the MAIN_H series is present in Areas
		// and set to true.
		int first_id = hard_data.GetIds()[0];
		return (UserDataManager.Areas.ContainsKey(first_id) && UserDataManager.Areas[first_id]);
	}

	/// <summary>
	/// 現在遊べるクエストかどうか
	/// </summary>
	public static bool IsPlayableQuest(int quest_type)
	{
		// 現在無効なクエストかどうか判定し、無効なら判定に引っかからないようにする
		if (quest_type == (int)QUEST_TYPE.GUILD)
		{
			// Only the GUILD type can be reported as unplayable, and only when GuildID equals
			// VALUE.FREE.
			if (UserDataManager.GuildID == (int)VALUE.FREE)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// イベントクエストかどうか
	/// </summary>
	public static bool IsEventQuest(int quest_id)
	{
		// Uses the same event-data test as IsTravelEventArea, applied to the quest's area. An
		// unknown quest id returns false.
		if (BaseDataManager.GetBaseData().questList.ContainsKey(quest_id))
		{
			SvQuestData quest = BaseDataManager.GetBaseData().questList[quest_id];
			SvEventData includeEvent = BaseDataManager.GetEventDataByAreaId(quest.area_id);
			return (includeEvent != null);
		}
		return false;
	}

	#endregion
}
