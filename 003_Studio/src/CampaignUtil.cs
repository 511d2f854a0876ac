/*
 * Finds which campaigns in the user's campaign list apply to an area and quest, checks that they
 * are inside their start and end time, and applies their percentage to costs. HasCampaign picks
 * the first campaign of a type whose param3, param4 and param5 filters match, with 0 or -1 in a
 * filter meaning any value. IsCampaignValid then checks area membership through
 * IsCampaignAreaValid and GetValidAreaIds, and then the time window. StartBattle saves the
 * matching battle campaigns in a static list, and IsBattleCampaign only reads that list, so
 * StartBattle has to run first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class CampaignUtil
{
	/// <summary>
	/// Checks only the type and the filters, never the time window, so callers pair it with
	/// IsCampaignValid. The result is the first matching entry in list order.
	/// </summary>
	public static bool HasCampaign(out SvCampaignData out_sv_campaign_data, CampaignTypeDef campaign_type, int area_id = 0, int quest_type = 0, int quest_id = 0)
	{
		out_sv_campaign_data = null;
		// In test mode no campaign is ever reported, and the out value stays null.
		if(TestDefine.TEST_MODE == true)
		{
			return false;
		}
		out_sv_campaign_data = UserDataManager.Campaign.Find( a => {
			if(a.type == (int)campaign_type)
			{
				// A filter of 0 or -1 on the campaign, or an argument of 0, matches anything. For
				// example, param3 = 5 with area_id = 7 fails, while the same campaign with area_id
				// = 0 passes.
				if(a.param3 == 0 || a.param3 == -1 || area_id == 0 || a.param3 == area_id)
				{
					if(a.param4 == 0 || a.param4 == -1 || quest_type == 0 || a.param4 == quest_type)
					{
						if(a.param5 == 0 || a.param5 == -1 || quest_id == 0 || a.param5 == quest_id)
						{
							return true;
						}
					}
				}
			}
			return false;
		});

		if(out_sv_campaign_data == null)
		{
			return false;
		}
		return true;
	}

	// キャンペーン範囲と期間に該当しているか
	public static bool IsCampaignValid(CampaignTypeDef campaign)
	{
		// Looks at the first entry of the type only, with no area or quest filter.
		SvCampaignData sv_campaign_date = UserDataManager.Campaign.Find( a => a.type == (int)campaign );
		if(sv_campaign_date == null )
		{
			return false;
		}
		// This relies on the default area_id of 0, which makes IsCampaignAreaValid return true at
		// once, so only the time window decides the result.
		return IsCampaignValid(sv_campaign_date);
	}
	public static bool IsCampaignValid(SvCampaignData campaign_data, int area_id = 0, int quest_type = 0, int quest_id = 0)
	{
		bool valid = IsCampaignAreaValid(campaign_data, area_id, quest_type, quest_id);

		if(valid == false)
		{
			// キャンペーン範囲と一致していない
			return false;
		}

		// 開始時間前でない 終了時間を超えていない時間であること
		DateTime start = TimeUtil.GetDateTime(campaign_data.start);
		DateTime end = TimeUtil.GetDateTime(campaign_data.end);
		// The start is inclusive and the end is exclusive. A campaign that ends at 12:00 is no
		// longer valid at exactly 12:00.
		if(start <= TimeUtil.Now && TimeUtil.Now < end)
		{
			return true;
		}

		return false;
	}

	// 今回のエリア、クエストの条件がキャンペーンの対象に該当しているか
	public static bool IsCampaignAreaValid(SvCampaignData campaign_data, int area_id, int quest_type = 0, int quest_id = 0)
	{
		bool valid = false;
		// When area_id is 0, both the area checks and the quest_type and quest_id checks are
		// skipped, and the campaign counts as applicable.
		if(area_id != 0)
		{
			// キャンペーン対象のエリアIDを取得
			int[] map_series_ids = null;
			// Only the quest and chest types listed here depend on the area. Every other type
			// passes whatever the area_id is.
			switch( (CampaignTypeDef)campaign_data.type )
			{
				// エリア判定が必要なキャンペーン
				case CampaignTypeDef.QUEST_REQ_STAMINA_RATE:
				case CampaignTypeDef.QUEST_RESOURCE_REWARD_RATE:
				case CampaignTypeDef.QUEST_ITEM_DROP_RATE:
				case CampaignTypeDef.QUEST_CREW_DROP_RATE:
				case CampaignTypeDef.QUEST_SP_SHIP_APPEAR_RATE:
				case CampaignTypeDef.QUEST_HIGH_RARITY_CREW_DROP_RATE:
				case CampaignTypeDef.QUEST_SHIP_DRAWING_DROP_RATE:
				case CampaignTypeDef.QUEST_HERO_WANTED_POSTER_DROP_RATE:
				case CampaignTypeDef.QUEST_EXP_RATE:
				case CampaignTypeDef.CHEST_EVENT_FEVER:
				case CampaignTypeDef.CHEST_EVENT_RUSH:
					map_series_ids = GetValidAreaIds(campaign_data);
					foreach(int map_series_id in map_series_ids)
					{
						if(area_id == map_series_id)
						{
							// At this point map_series_id equals area_id, so param3 is compared
							// against the requested area.
							if(campaign_data.param3 == 0 || campaign_data.param3  == -1 || campaign_data.param3 == map_series_id)
							{
								if(campaign_data.param4 == 0 || campaign_data.param4 == -1 || quest_type == 0 || campaign_data.param4 == quest_type)
								{
									if(campaign_data.param5 == 0 || campaign_data.param5 == -1 || quest_id == 0 || campaign_data.param5 == quest_id)
									{
										valid = true;
									}
								}
							}
							// 一致したエリアでキャンペーンに該当していないのでこれ以上の事象は無い
							break;
						}
					}
					break;
				default:
					// エリア判定が不要なキャンペーン
					valid = true;
					break;
			}
		}
		else
		{
			valid = true;
		}
		return valid;
	}

	//デイリーキャンペーンのIDを取得
	public static int GetCampaignID(CampaignTypeDef campaign_def)
	{
		// Returns 0 when no campaign of the type exists or it is outside its time. The area
		// defaults to 0, so only the type and the time are checked.
		var camp_id = 0;
		SvCampaignData data;
		if (HasCampaign(out data, campaign_def) && IsCampaignValid(data))
		{
			camp_id = data.campaign_id;
		}
		return camp_id;
	}

	// 現在有効なキャンペーンを取得
	public static List<SvCampaignData> GetCurrentCampaigns(int area_id = 0)
	{
		// With area_id 0 this returns every in-time campaign. With an area set, campaigns of the
		// area-dependent types must list that area, and the quest filters are treated as
		// wildcards.
		List<SvCampaignData> list = new List<SvCampaignData>();

		foreach (SvCampaignData camp in UserDataManager.Campaign)
		{
			if(IsCampaignValid(camp, area_id))
			{
				list.Add(camp);
			}
		}

		return list;
	}

	// コストの取得(キャンペーン考慮)
	public static int GetCost(int cost, CampaignTypeDef type, 
		int area_id = 0, int quest_type = 0, int quest_id = 0)
	{

		// Types not listed here return the cost unchanged.
		switch (type)
		{
			// --------------------------------------------------
			case CampaignTypeDef.SCOUT_RESET_DISCOUNT_RATE:				// スカウト隊再編成時間割引
			case CampaignTypeDef.STAMINA_DISCOUNT_RATE:					// スタミナ必要数割引
			case CampaignTypeDef.PVPCOST_DISCOUNT_RATE:					// PVPコスト必要数割引
			case CampaignTypeDef.GACOST_DISCOUNT_RATE:
			case CampaignTypeDef.DAILY_MISSION_REWARD_RATE:				// デイリーミッション達成報酬値アップ(%)
			case CampaignTypeDef.QUEST_REQ_STAMINA_RATE:				// 演習場必要スタミナ割引
			case CampaignTypeDef.SCOUT_RATE:							// 調査する際のコスト割引
			case CampaignTypeDef.CREW_LEVELUP_DISCOUNT_RATE:			// クルーレベルアップ割引
			case CampaignTypeDef.DOCKYARD_PURCHASE_RATE:				// ドックの個数購入時の割引
			case CampaignTypeDef.DOCKYARD_RESET_RATE:					// ドック時短の割引
			case CampaignTypeDef.WEEKLY_MISSION_REWARD_RATE:			// ウィークリーミッション達成時の報酬割引
				// 同じ解放条件キャンペーン かつ 有効期間中なら コスト割引
				SvCampaignData campaign_data;
				if (HasCampaign(out campaign_data,
								type,
								area_id,
								quest_type,
								quest_id) &&
									IsCampaignValid(campaign_data,
													area_id,
													quest_type,
													quest_id))
				{
					// param1 is a percentage, and integer division truncates the result. For
					// example, cost 30 with param1 80 gives 2400 / 100 = 24, and cost 5 with
					// param1 50 gives 2.
					cost = (cost * campaign_data.param1) / 100;
				}
				break;
		}
		return cost;
	}

	// 戦闘用キャンペーンの開始
	static List<SvCampaignData> m_battle_start_campaign;
	public static List<SvCampaignData> StartBattle(CampaignTypeDef[] filter, bool is_pvp)
	{
		// The list is replaced on every call. The caller gets the same list object that
		// IsBattleCampaign later searches.
		m_battle_start_campaign = new List<SvCampaignData>();

		foreach (CampaignTypeDef filter_campaign in filter)
		{
			SvQuestData quest_base = QuestUtil.GetLastBaseQuest();
			// For PvP the area is passed as 0, which skips the area and quest checks, so only the
			// type and the time matter. For quests the last base quest supplies the area, type and
			// id.
			SvCampaignData campaign = UserDataManager.Campaign.Find( a => 
								a.type == (int)filter_campaign &&
									IsCampaignValid(a,
													(is_pvp) ? 0 : quest_base.area_id, 
													quest_base.type,
													quest_base.id) );
			if(campaign != null)
			{
				m_battle_start_campaign.Add(campaign);
			}
		}
		return m_battle_start_campaign;
	}

	// 戦闘用キャンペーンが存在しているのか
	public static bool IsBattleCampaign(out SvCampaignData out_sv_campaign_data, CampaignTypeDef campaign_type)
	{
		// Returns false before any StartBattle, while the tutorial intro is unfinished, and in
		// test mode.
		out_sv_campaign_data = null;
		if(m_battle_start_campaign == null)
		{
			return false;
		}
		
		// チュートリアル未了時はCP対象外
		if(TutorialManager.IsIntroDone == false)
		{
			return false;
		}
		
		if(TestDefine.TEST_MODE == true)
		{
			return false;
		}

		// Returns the first saved entry of the requested type and leaves the list unchanged, so
		// repeated calls in one battle give the same result.
		foreach(SvCampaignData campaign in m_battle_start_campaign)
		{
			if(campaign.type == (int)campaign_type)
			{
				out_sv_campaign_data = campaign;
				//データは削除しない
				return true;
			}
		}
		return false;
	}
	
	// キャンペーン対象となるエリアのリストを返す
	private static int[] GetValidAreaIds(SvCampaignData campaign_data)
	{
		// The base list is the ids of the map series whose key is param2.
		int[] map_series_ids = DataTableManager.GetData<MapSeries>(campaign_data.param2).GetIds();
		if (campaign_data.is_guild_cmd == 1)
		{
			// For guild command campaigns, HISTORY also covers BOSS_CHALLENGE and DROP_REVIVAL
			// also covers EVENT. Union removes any duplicate ids.
			if (campaign_data.param2 == (int)MapSeries.MapSeriesId.HISTORY)
			{
				int[] extend_ids = DataTableManager.GetData<MapSeries>((int)MapSeries.MapSeriesId.BOSS_CHALLENGE).GetIds();
				map_series_ids = map_series_ids.Union(extend_ids).ToArray();
			}
			else if (campaign_data.param2 == (int)MapSeries.MapSeriesId.DROP_REVIVAL)
			{
				int[] extend_ids = DataTableManager.GetData<MapSeries>((int)MapSeries.MapSeriesId.EVENT).GetIds();
				map_series_ids = map_series_ids.Union(extend_ids).ToArray();
			}
		}
		return map_series_ids;
	}
}
