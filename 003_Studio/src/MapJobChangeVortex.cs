/*
 * Runs the map for one map series: it decides how each hub looks from quest state and adds weekday
 * quests that the user does not yet hold. CheckHubOpen checks each base quest in the series and
 * then grays out or hides hub positions in two passes. Timed quests also schedule their hub to be
 * hidden when they expire. Quest lists are sorted by priority from high to low, then by id from
 * low to high.
 */
using System.Collections;
using System.Collections.Generic;

public class MapJobChangeVortex : MapBase
{
	protected override int m_map_series { get { return (int)MapDataSeriesDef.JOBCHANGEVORTEX; } }

	public MapJobChangeVortex() {}

	public override void InsertDialog_ExceptBackFromRTS()
	{
		base.InsertDialog_ExceptBackFromRTS();

		if ( ! TutorialManager.IsTutorial )
		{
			// Insertion dialogs are evaluated only outside the tutorial.
			SingletonBase<DialogInsertionManager>.Instance.EvalInsertion( InsertionPlaceDef.MAP_TREASURE, new InsertionDialogType[1] );
		}
	}

	/// <summary>
	/// For each weekday quest at this area and hub that the user does not hold, adds a placeholder
	/// user quest carrying only the quest id. One warning per call names the days of the first such
	/// quest. The base method then adds its own quests.
	/// </summary>
	protected override void GetUserQuestAdditve( int area_id, int hub_id, List<SvQuestAllData> quests )
	{
		bool is_warning = false;
		foreach ( SvQuestData basequest in QuestUtil.GetBaseQuestsByAreaAndHub( area_id, hub_id ) )
		{
			// 曜日ミッション
			if ( basequest.activate_condition == (int)QuestDef.ACTIVETE_CONDITION.WEEK )
			{
				// ユーザ保有クエストなしならユーザーのクエスト一覧に追加する
				if ( QuestUtil.GetUserQuestByID( basequest.id ) == null )
				{
					SvQuestAllData user_quest = new SvQuestAllData();
					user_quest.quest_id = basequest.id;
					if ( !is_warning )
					{
						SingletonBase<UIInstantMessage>.Instance.Add( string.Format( Localization.Get( "QUEST_LIST_WEEKLY_WARNING" ), GetWeekText( basequest.activate_parameter ) ) );
						is_warning = true;
					}
					quests.Add( user_quest );
				}
			}
		}

		base.GetUserQuestAdditve( area_id, hub_id, quests );
	}

	protected override void CheckHubOpen()
	{
		// Both maps go from position id to area id, and a value of 0 means "leave this position
		// alone". So an area id of 0 is never grayed or hidden.
		Dictionary<int, int> disable = new Dictionary<int, int>();
		Dictionary<int, int> invisible = new Dictionary<int, int>();
		foreach ( SvQuestData basequest in QuestUtil.GetBaseQuestBySeries( m_series.GetIds() ) )
		{
			SvQuestAllData user_quest = QuestUtil.GetUserQuestByID( basequest.id );

			// ユーザクエストをチェックする
			bool is_activate = false;
			if ( user_quest != null )
			{
				if ( user_quest.has_expiration == 0 )
				{
					is_activate = true;
				}
				else 
				{
					// A quest with an expiration counts only while its expiry is still in the
					// future.
					if ( TimeUtil.GetDateTime( user_quest.expiration_time ) > TimeUtil.Now )
					{
						is_activate = true;
						// Waits out the remaining time: an expiry 90 s from now hides the hub
						// after 90 s.
						StartCoroutine( FriendShareDisable ( basequest.area_id , basequest.position_id , (float)(TimeUtil.GetDateTime( user_quest.expiration_time ) - TimeUtil.Now).TotalSeconds ) );
					}
				}
			}

			// Friend-loan quests are handled as active even when the user does not hold them.
			if ( is_activate || basequest.type == (int)QuestDef.QUEST_TYPE.FRIEND_LOAN )
			{
				// ユーザ保有クエストなしなら
				if ( user_quest == null )
				{
					// エリアタイプクエストを非表示
					if ( !disable.ContainsKey( basequest.position_id ) ) disable[ basequest.position_id ] = basequest.area_id;
				}
				else 
				{
					// エリアタイプクエストを非表示
					disable[ basequest.position_id ] = 0;
				}
				// Any active quest at a position sets it to 0 in the invisible map. This overrides
				// earlier entries and blocks later ones, so a position is hidden only if none of
				// its quests are active.
				HubEnable( basequest.area_id, basequest.position_id, false );
				invisible[ basequest.position_id ] = 0;
			}
			else
			{
				// An inactive quest records its area for hiding only if the position has no entry
				// yet.
				if ( !invisible.ContainsKey( basequest.position_id ) )
				{
					invisible[ basequest.position_id ] = basequest.area_id;
				}
			}
		}

		// Grays out positions whose active quests are not held by the user; a held quest at the
		// same position wrote 0 and prevents it.
		foreach ( int position_id in disable.Keys )
		{
			if ( disable[ position_id ] != 0 )
			{
				HubSetDisabledColor( disable[ position_id ], position_id );
			}
		}

		foreach ( int position_id in invisible.Keys )
		{
			if ( invisible[ position_id ] != 0 )
			{
				HubInvisible( invisible[ position_id ], position_id );
			}
		}
	}

	private IEnumerator FriendShareDisable( int area_id , int hub_id , float time )
	{
		yield return new UnityEngine.WaitForSeconds(time);
		HubInvisible( area_id , hub_id );
	}

	/// <summary>
	/// Bit 1 is Monday through bit 64 for Sunday. For example, 5 gives "Mon", the delimiter, then
	/// "Wed"; 0 gives an empty string.
	/// </summary>
	private string GetWeekText( int week_bits )
	{
		string week = string.Empty;
		int i = 1;
		string joint_week = Localization.Get( "QUEST_LIST_WEEK_DELIMITER" );
		string[] week_array = new string[]
		{
			Localization.Get( "QUEST_LIST_WEEK_MON" ),
			Localization.Get( "QUEST_LIST_WEEK_TUE" ),
			Localization.Get( "QUEST_LIST_WEEK_WED" ),
			Localization.Get( "QUEST_LIST_WEEK_THU" ),
			Localization.Get( "QUEST_LIST_WEEK_FRI" ),
			Localization.Get( "QUEST_LIST_WEEK_SAT" ),
			Localization.Get( "QUEST_LIST_WEEK_SUN" ),
		};
		bool is_first_item = true;
		foreach ( string day in week_array )
		{
			if ( ( week_bits & i ) == i )
			{
				if ( !is_first_item )
				{
					week += joint_week;
				}

				week += day;
				is_first_item = false;
			}
			i <<= 1;
		}
		return week;
	}

	protected override int QuestListSort( SvQuestAllData a , SvQuestAllData b )
	{
		SvQuestData a_ = QuestUtil.GetBaseQuestByID( a.quest_id );
		SvQuestData b_ = QuestUtil.GetBaseQuestByID( b.quest_id );

		// priorityが違う場合は、priorityで比較
		if ( a_.priority != b_.priority )
		{
			// A higher priority sorts first: with a at 3 and b at 1, 1 - 3 = -2 puts a before b.
			// Ties go by ascending quest id.
			return b_.priority - a_.priority;
		}

		// 基礎データIDで比較
		return a.quest_id - b.quest_id;
	}
}
