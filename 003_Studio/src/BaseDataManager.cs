/*
 * Holds one set of master data and builds static lookup tables from it, so other code can fetch
 * records by id, category and level. SetBaseData is the entry point. It clears every table, runs
 * each builder over the incoming BaseData, and only then stores that object in m_basedata, so
 * IsValidBaseData reports true only once every table is filled. Several builders also change the
 * incoming data itself: they turn "<BR>" markers into newlines and add generated hard-difficulty
 * quests to questList. Getters read either the built tables or m_basedata directly, and most
 * return null on a missing key; those that read m_basedata need SetBaseData to have run with
 * non-null data first.
 */
using System;
using System.Collections.Generic;
using LinqWrapper;

// BaseDataアクセス用マネージャー
public partial class BaseDataManager : SingletonBase<BaseDataManager>
{
	private static Dictionary<string, float> m_define_data = new Dictionary<string, float>();				// 設定データリスト
	private static Dictionary<int, Dictionary<int, SvHeroLevelData>> m_hero_level = new Dictionary<int, Dictionary<int, SvHeroLevelData>>();	// カテゴリ毎の経験値リスト(提督)
	private static Dictionary<int, Dictionary<int, SvCrewLevelData>> m_crew_level = new Dictionary<int, Dictionary<int, SvCrewLevelData>>();	// シップ用経験値リスト
	private static Dictionary<int, List<SvHeroJobChangeData>> m_hero_job_change_list = new Dictionary<int, List<SvHeroJobChangeData>>(); // ヒーロー毎の職業変更リスト
	private static Dictionary<int, Dictionary<int, SvMapHubData>> m_map_hub = new Dictionary<int, Dictionary<int, SvMapHubData>>() ;	// マップ毎のHub情報
	/// <summary>
	/// Keyed by ship id, then by level id, and filled from each ship's level array.
	/// </summary>
	private static Dictionary<int, Dictionary<int, SvShipLevelData>> m_ship_lv = new Dictionary<int, Dictionary<int, SvShipLevelData>>();
	private static Dictionary<int, Dictionary<int, SvShipObjectLevelData>> m_shipobj_lv = new Dictionary<int, Dictionary<int, SvShipObjectLevelData>>();
	private static Dictionary<int, Dictionary<int, SvShipCannonLevelData>> m_cannon_lv = new Dictionary<int, Dictionary<int, SvShipCannonLevelData>>();
	private static Dictionary<int, SvUserLevelData> m_user_level_data = new Dictionary<int, SvUserLevelData>();
	private static Dictionary<int, HeroPersonalData> m_hero_personal_data = new Dictionary<int, HeroPersonalData>();

	/// <summary>
	/// Keyed by serif set id and communication type together. Each value gathers every row for that
	/// pair, in source order.
	/// </summary>
	private static Dictionary<PairIdKey, UnitCommuDataList> m_unit_commu_data = new Dictionary<PairIdKey, UnitCommuDataList>();
	private static Dictionary<int, SvCrewSkillData> m_crew_skill_data = new Dictionary<int, SvCrewSkillData>();
	private static Dictionary<int, Dictionary<int, SvCrewRarityData>> m_crew_rarity_data = new Dictionary<int, Dictionary<int, SvCrewRarityData>>();		// カテゴリ毎のレアリティ情報

	private static Dictionary<int, Dictionary<int, SvItemTrainingData>> m_item_training = new Dictionary<int, Dictionary<int, SvItemTrainingData>>();
	private static Dictionary<int, Dictionary<int, SvItemResourceTicketData>> m_item_resource_ticket = new Dictionary<int, Dictionary<int, SvItemResourceTicketData>>();
	private static Dictionary<int, Dictionary<int, SvItemGachaTicketData>> m_item_gacha_ticket = new Dictionary<int, Dictionary<int, SvItemGachaTicketData>>();
	private static Dictionary<int, SvItemKeyData> m_item_key = new Dictionary<int, SvItemKeyData>();
	private static Dictionary<int, SvItemJobChangeData> m_item_job_change = new Dictionary<int, SvItemJobChangeData>();

	private static Dictionary<int, List<SvRotationBanner>> m_rot_banner = new Dictionary<int, List<SvRotationBanner>>();
	private static Dictionary<int, SvMapData> m_map_data = new Dictionary<int, SvMapData>();

	private static Dictionary<int, QuestListPerArea> m_quests_per_map = new Dictionary<int, QuestListPerArea>() ;		// マップ毎の出撃可能クエスト
	private static Dictionary<int, SvItemData[]> m_quest_reward_list = new Dictionary<int, SvItemData[]>();				// クエスト報酬報酬アイテムリスト
	private static Dictionary<int, SvFixedItemData[]> m_quest_fixed_reward_list = new Dictionary<int, SvFixedItemData[]>();			// クエスト確定報酬アイテムリスト

	private static Dictionary<int, SvEventData> m_event_data_by_map_id = new Dictionary<int, SvEventData>();		// イベント情報 Area ID で検索

	private static Dictionary<int, SvGuildChainData> m_guild_chain_data_list = new Dictionary<int, SvGuildChainData>();	// ギルド連鎖情報
	private static Dictionary<int, SvLeagueData> m_league_data_list = new Dictionary<int, SvLeagueData>();	// ギルド連盟情報

	/// <summary>
	/// Holds the data last passed to SetBaseData. It stays null until every table is built, and
	/// getters that read it directly need it to be set.
	/// </summary>
	private static BaseData m_basedata = null;

	// クエストの3スター情報取得
	public static SvQuest3starData GetSvQuest3starData(int questID) {
		// Returns the 3-star entry only when the quest id is present in both questList and
		// quest3starList. A missing 3-star table, or a missing entry in either, gives null.
		// Because SetQuestList adds hard quests to questList, a hard id passes the first check
		// whenever quest3starList also holds it.
		SvQuestData _questData = null;
		SvQuest3starData _quest3starData = null;
		m_basedata.questList.TryGetValue(questID, out _questData);
		if (m_basedata.quest3starList != null) {
			m_basedata.quest3starList.TryGetValue(questID, out _quest3starData);
		}

		if (null == _questData || null == _quest3starData) {
			return null;
		}

		return _quest3starData;
	}

	// BaseData が有効か
	public static bool IsValidBaseData()
	{
		return (m_basedata != null);
	}

	// BaseDataを無効にして除去
	private static void Clear()
	{
		// Empties every lookup table and drops m_basedata, so a reload never mixes records from
		// two data sets.
		m_hero_job_change_list.Clear();
		m_define_data.Clear();
		m_hero_level.Clear();
		m_crew_level.Clear();
		m_map_hub.Clear();
		m_ship_lv.Clear();
		m_shipobj_lv.Clear();
		m_cannon_lv.Clear();
		m_user_level_data.Clear();
		m_hero_personal_data.Clear();
		m_unit_commu_data.Clear();
		m_crew_skill_data.Clear();
		m_crew_rarity_data.Clear();
		m_item_training.Clear();
		m_item_resource_ticket.Clear();
		m_item_gacha_ticket.Clear();
		m_item_key.Clear();
		m_rot_banner.Clear();
		m_map_data.Clear();
		m_quests_per_map.Clear();
		m_quest_reward_list.Clear();
		m_quest_fixed_reward_list.Clear();
		m_item_job_change.Clear();
		m_event_data_by_map_id.Clear();
		m_guild_chain_data_list.Clear();
		m_league_data_list.Clear();
		m_basedata = null;
	}

    // ベースデータ登録
	// 各マスタ情報
    public static void SetBaseData(BaseData basedata)
    {
		// Because clearing comes first, passing null simply unloads everything: the builders are
		// skipped and m_basedata ends up null.
		Clear();

		if (basedata != null)
		{
			SetHeroGrowthType(basedata);
			SetHeroJobChange(basedata);
			SetHeroSkil(basedata);
			SetCrewGrowthType(basedata);
			SetMapHub(basedata);
			SetDefineData(basedata);
			SetShipLevelData(basedata);
			SetShipObjectLevelData(basedata);
			SetShipCannonLevelData(basedata);
			// Runs before SetQuestList, so the awakening chains it collects come from questList
			// before any generated hard quests are added. Hard copies of awakening quests
			// therefore appear in no chain.
			BuildHeroPersonalData(basedata);
			SetUserLevelData(basedata);
			SetUnitCommuData(basedata);
			SetCrewSkillData(basedata);
			SetCrewRarityData(basedata);
			SetItemTrainingData(basedata);
			SetItemResourceTicketData(basedata);
			SetItemGachaTicketData(basedata);
			SetItemKeyData(basedata);
			SetRoationBannerData(basedata);
			SetMapEnable(basedata);
			SetQuestRewardList(basedata);
			// Adds hard quests to basedata.questList itself, so the stored BaseData holds more
			// quests than the caller passed in.
			SetQuestList( basedata );
			SetItemJobChangeData(basedata);
			SetEventData(basedata);
			SetGuildChainData(basedata);
			SetLeagueData(basedata);
		}

        // Assigned last, so IsValidBaseData turns true only after all tables exist.
        m_basedata = basedata;
    }

	private static void BuildHeroPersonalData(BaseData basedata)
	{
		foreach(KeyValuePair<int, SvHeroPersonalData> pair in basedata.heroPersonalList)
		{
			// Replaces "<BR>" in the description with a newline, then wraps the record in a fresh
			// HeroPersonalData keyed by the same id.
			SvHeroPersonalData data = basedata.heroPersonalList[pair.Key];
			data.description = data.description.Replace("<BR>", "\n");
			m_hero_personal_data[pair.Key] = new HeroPersonalData();
			m_hero_personal_data[pair.Key].m_personal_data = pair.Value;
		}

		// Linking comes after every wrapper exists, because both helpers skip any personal id that
		// has no wrapper.
		SetAwakeningQuestListTo(m_hero_personal_data, basedata.questList);
		SetHeroListTo(m_hero_personal_data, basedata.heroList);
	}
	
	private static void SetAwakeningQuestListTo(Dictionary<int, HeroPersonalData> heroes, Dictionary<int, SvQuestData> questList)
	{
		if (null == questList)
		{
			return;
		}
		
		Dictionary<int,SvQuestData>.ValueCollection values = questList.Values;
		// Only AWAKENING quests are kept, and only those whose awaken_hero_personal_id is not 0.
		SvQuestData[] awakeningQuestList = values.Where( i => i.type == QuestTypes.Enums.AWAKENING && i.awaken_hero_personal_id != 0 ).ToArray();
		
		foreach ( var awakeningQuest in awakeningQuestList )
		{
			// Quests that name a personal id with no wrapper are skipped.
			if ( ! m_hero_personal_data.ContainsKey(awakeningQuest.awaken_hero_personal_id) )
			{
				continue;
			}
			
			List<SvQuestData> data = m_hero_personal_data[awakeningQuest.awaken_hero_personal_id].m_awakening_quests;
			data.Add( awakeningQuest );
			
			SvQuestData nextQuestData = awakeningQuest;
			// Walks back along prerequisites: while a quest's activate_condition is GRANDS_QUEST,
			// its activate_parameter is taken as the id of the next quest to add. For example,
			// awakening quest 50 with parameter 40, quest 40 with parameter 30, and quest 30 with
			// another condition give the list 50, 40, 30.
			while( nextQuestData.activate_condition == (int)QuestTypes.ActivateCondition.GRANDS_QUEST )
			{
				int current_id = nextQuestData.activate_parameter;
				nextQuestData = questList[nextQuestData.activate_parameter];
				// Stops when the fetched quest's parameter equals the id it was looked up by, that
				// is, a quest that names itself. That quest is not added.
				if ( current_id == nextQuestData.activate_parameter )
				{
					break;// 無限ループ回避
				}
				data.Add( nextQuestData );
			}
		}
	}
	
	private static void SetHeroListTo(Dictionary<int, HeroPersonalData> heroes, Dictionary<int, SvHeroData> heroList)
	{
		if (null == heroList)
		{
			return;
		}
		
		// Appends each hero to the wrapper for its personal_id, in heroList enumeration order.
		// Heroes with an unknown personal id are dropped.
		foreach(KeyValuePair<int, SvHeroData> pair in heroList)
		{
			HeroPersonalData data;
			if ( ! heroes.TryGetValue(pair.Value.personal_id, out data ) )
			{
				continue;
			}
		
			data.m_heroes.Add( pair.Value );
		}
	}

	// 提督用経験値リスト登録
	private static void SetHeroGrowthType(BaseData basedata)
	{
		if(basedata.heroGrowthTypeList != null)
		{
			foreach (SvHeroGrowthTypeData data in basedata.heroGrowthTypeList)
			{
				// Entries that share a growth type merge into one table, and a repeated level id
				// overwrites the earlier one.
				if (!m_hero_level.ContainsKey(data.growth_type))
				{
					m_hero_level[data.growth_type] = new Dictionary<int, SvHeroLevelData>();	
				}

				foreach(SvHeroLevelData lv_data in data.level)
				{
					m_hero_level[data.growth_type][lv_data.level_id] = lv_data;	
				}
			}
		}
	}

	// 職業リスト登録
	private static void SetHeroJobChange(BaseData basedata)
	{
		if(basedata.heroJobChangeList != null)
		{
			// Groups job-change rows per hero in array order. GetSvHeroJobChangeData relies on
			// this order when it returns the first row for a job level.
			for(int i=0;i<basedata.heroJobChangeList.Length;++i)
			{
				SvHeroJobChangeData data = basedata.heroJobChangeList[i];
				if (!m_hero_job_change_list.ContainsKey(data.hero_id))
				{
					m_hero_job_change_list[data.hero_id] = new List<SvHeroJobChangeData>();
				}
				m_hero_job_change_list[data.hero_id].Add(data);
			}
		}
	}

	// ヒーロースキル
	private static void SetHeroSkil(BaseData basedata)
	{
		if(basedata.heroSkillList != null)
		{
			// Rewrites each explanation on the stored skill object. The dictionary's entries are
			// not replaced, so enumerating Keys while doing this does not disturb the enumeration.
			foreach(int key in basedata.heroSkillList.Keys)
			{
				basedata.heroSkillList[key].explanation = basedata.heroSkillList[key].explanation.Replace("<BR>","\n");;
			}
		}
	}

	// シップ用経験値リスト
	private static void SetCrewGrowthType(BaseData basedata)
	{
		if(basedata.crewGrowthTypeList != null)
		{
			foreach (SvCrewGrowthTypeData data in basedata.crewGrowthTypeList)
			{
				if (!m_crew_level.ContainsKey(data.growth_type))
				{
					m_crew_level[data.growth_type] = new Dictionary<int, SvCrewLevelData>();	
				}

				// A repeated level id within a growth type overwrites the earlier one.
				foreach(SvCrewLevelData lv_data in data.level)
				{
					m_crew_level[data.growth_type][lv_data.level_id] = lv_data;
				}
			}
		}
	}

	// マップHUB情報
	private static void SetMapHub(BaseData basedata)
	{
		if ( basedata.mapHubList != null )
		{
			foreach ( SvMapHubData svMapHubData in basedata.mapHubList )
			{
				if ( !m_map_hub.ContainsKey( svMapHubData.area_id ) )
				{
					m_map_hub[svMapHubData.area_id] = new Dictionary<int, SvMapHubData>();	
				}
				
				// Keyed by area, then by hub. A later duplicate replaces the earlier one.
				m_map_hub[svMapHubData.area_id][svMapHubData.hub_id] = svMapHubData;
			}
		}
	}

	// 設定情報登録
	private static void SetDefineData(BaseData basedata)
	{
		if(basedata.defineList != null)
		{
			foreach(SvDefine data in basedata.defineList)
			{
				// The first value for a key wins; later duplicates are ignored rather than
				// throwing.
				if( !m_define_data.ContainsKey(data.key) )
				{
					m_define_data.Add(data.key, data.value);
				}
			}
		}
	}

	// 船レベルデータ登録
	private static void SetShipLevelData(BaseData basedata)
	{
		if(basedata.shipList != null)
		{
			foreach(int key in basedata.shipList.Keys)
			{
				// Each ship gets a fresh table, and within a ship the first entry for a level id
				// wins.
				m_ship_lv[key] = new Dictionary<int, SvShipLevelData>();
				foreach ( SvShipLevelData lvdata in basedata.shipList[key].level )
				{
					if ( !m_ship_lv[key].ContainsKey(lvdata.level_id) )
					{
						m_ship_lv[key][lvdata.level_id] = lvdata;
					}
				}
			}
		}
	}

	// 船備品レベルデータ登録
	private static void SetShipObjectLevelData(BaseData basedata)
	{
		if ( basedata.shipObjectList != null )
		{
			foreach ( int key in basedata.shipObjectList.Keys )
			{
				// Follows the same per-key pattern as the ship levels, so the first entry for each
				// level id wins.
				m_shipobj_lv[key] = new Dictionary<int, SvShipObjectLevelData>();
				foreach ( SvShipObjectLevelData lvdata in basedata.shipObjectList[key].level )
				{
					if ( !m_shipobj_lv[key].ContainsKey( lvdata.level_id ) )
					{
						m_shipobj_lv[key][lvdata.level_id] = lvdata;
					}
				}
			}
		}
	}

	// 船武装データ登録
	private static void SetShipCannonLevelData(BaseData basedata)
	{
		if ( basedata.shipCannonList != null )
		{
			foreach ( int key in basedata.shipCannonList.Keys )
			{
				// Follows the same per-key pattern, so the first entry for each level id of a
				// cannon wins.
				m_cannon_lv[key] = new Dictionary<int, SvShipCannonLevelData>();
				foreach ( SvShipCannonLevelData lvdata in basedata.shipCannonList[key].level )
				{
					if ( !m_cannon_lv[key].ContainsKey( lvdata.level_id ) )
					{
						m_cannon_lv[key][lvdata.level_id] = lvdata;
					}
				}
			}
		}
	}

	// ユーザーレベル情報登録
	private static void SetUserLevelData(BaseData basedata)
	{
		if(basedata.userLevelList != null)
		{
			int jj = basedata.userLevelList.Length;
			for(int i=0;i<jj;++i)
			{
				SvUserLevelData lvdata = basedata.userLevelList[i];
				// The first entry for a level id wins.
				if( !m_user_level_data.ContainsKey(lvdata.level_id) )
				{
					m_user_level_data.Add(lvdata.level_id, lvdata);
				}
			}
		}
	}

	// ローテーションバナー情報セット
	private static void SetRoationBannerData(BaseData basedata)
	{
		if(basedata.bannerList != null)
		{
			foreach(SvRotationBanner banner in basedata.bannerList)
			{
				// Banners are grouped by group_id, in the order of the source list.
				if( !m_rot_banner.ContainsKey(banner.group_id) )
				{
					m_rot_banner.Add(banner.group_id, new List<SvRotationBanner>() );
				}
				m_rot_banner[banner.group_id].Add(banner);
			}
		}
	}
	
	private static void SetEventData(BaseData basedata)
	{
		if ( basedata.eventList != null )
		{
			foreach ( SvEventData eventData in basedata.eventList.Values )
			{
				// An event that covers several areas is indexed under each of them. An area listed
				// by more than one event keeps the first event enumerated.
				foreach ( int _area_id in eventData.area_id )
				{
					if ( !m_event_data_by_map_id.ContainsKey( _area_id ) )
					{
						m_event_data_by_map_id.Add    ( _area_id, eventData );
					}
				}
			}
		}
	}

	private static void SetGuildChainData(BaseData basedata)
	{
		if (basedata.guildChainList != null)
		{
			foreach(SvGuildChainData chainData in basedata.guildChainList.Values)
			{
				// Chain ids must be unique: Dictionary.Add throws ArgumentException on a repeated
				// id, unlike the ContainsKey-guarded builders.
				m_guild_chain_data_list.Add(chainData.id, chainData);
			}
		}
	}

	private static void SetLeagueData(BaseData basedata)
	{
		if(basedata.leagueList != null)
		{
			foreach (SvLeagueData leaguedata in basedata.leagueList)
			{
				// League ids must be unique for the same reason, since Add throws on a repeat.
				m_league_data_list.Add(leaguedata.id, leaguedata);
			}
		}
	}

	// マップ情報
	private static void SetMapEnable(BaseData basedata)
	{
		foreach( SvMapData data in basedata.mapList )
		{
			// Keyed by area id; a later duplicate replaces the earlier one.
			m_map_data[data.area_id] = data;
		}
	}

	// 高難易度クエスト情報を作成
	private static SvQuestData CreateHardQuest(SvQuestData normal_quest)
	{
		SvQuestData	hard_quest = new SvQuestData();

		// The offset keeps hard ids apart from normal ones. SetQuestList still skips any copy
		// whose id already exists.
		hard_quest.id			= normal_quest.id + GameDef.QUEST_HARD_ID_OFFSET;
		// Area ids are shifted by one million, so area 3 becomes 1000003 and hard quests land in
		// their own QuestListPerArea.
		hard_quest.area_id 		= normal_quest.area_id + 1000000;
		hard_quest.position_id 	= normal_quest.position_id;
		hard_quest.type 		= normal_quest.type;
		hard_quest.title_text	= normal_quest.title_text;
		hard_quest.detail_text	= normal_quest.detail_text;
		hard_quest.serif_text	= normal_quest.serif_text;
		hard_quest.rts_id		= normal_quest.rts_id;
		hard_quest.name_text	= normal_quest.name_text;
		hard_quest.max_sortie	= normal_quest.max_sortie;
		hard_quest.achive_condition	= normal_quest.achive_condition;
		hard_quest.time_limit	= normal_quest.time_limit;
		hard_quest.potential	= normal_quest.potential;
		// The suffix is appended to the model name, so "abc" becomes "abch_".
		hard_quest.bg_model		= normal_quest.bg_model + "h_";
		hard_quest.bgm_name		= normal_quest.bgm_name;
		hard_quest.enemy_atk	= normal_quest.enemy_atk;
		hard_quest.reward_pack_id	= normal_quest.reward_pack_id;
		hard_quest.win_gold		= normal_quest.win_gold;
		hard_quest.win_food		= normal_quest.win_food;
		hard_quest.win_gem		= normal_quest.win_gem;
		// Ship, special-item and landmark rewards and both drama names are not carried over; gold,
		// food, gem and the reward pack are.
		hard_quest.win_ship		= 0;
		hard_quest.win_sp_item_kind	= 0;
		hard_quest.win_sp_item_id	= 0;
		hard_quest.win_ship_list= null;
		hard_quest.win_landmark = 0;
		hard_quest.start_drama_name	= string.Empty;
		hard_quest.end_drama_name	= string.Empty;
		hard_quest.activate_condition	= normal_quest.activate_condition;
		hard_quest.activate_parameter	= normal_quest.activate_parameter;
		// A prerequisite of type Quest is moved to the hard counterpart, so a normal prerequisite
		// 9 becomes 9 plus QUEST_HARD_ID_OFFSET. Every other condition, GRANDS_QUEST included,
		// keeps its parameter unchanged.
		if (hard_quest.activate_condition == (int)QuestTypes.ActivateCondition.Quest)
		{
			hard_quest.activate_parameter	+= GameDef.QUEST_HARD_ID_OFFSET;
		}
		hard_quest.cultivate_id1	= normal_quest.cultivate_id1;
		hard_quest.cultivate_id2	= normal_quest.cultivate_id2;
		hard_quest.cultivate_id3	= normal_quest.cultivate_id3;
		// A zero map id stays zero; any other value is shifted the same way as area_id.
		if (normal_quest.cultivate_map_id != 0) {
			hard_quest.cultivate_map_id	= normal_quest.cultivate_map_id + 1000000;
		}
		hard_quest.awaken_hero_personal_id	= normal_quest.awaken_hero_personal_id;
		hard_quest.enable_map_object		= normal_quest.enable_map_object;
		hard_quest.is_repeatable		= normal_quest.is_repeatable;
		hard_quest.start_time			= normal_quest.start_time;
		hard_quest.end_time				= normal_quest.end_time;
		hard_quest.stamina_cost			= normal_quest.stamina_cost;
		hard_quest.gold_ship_num		= normal_quest.gold_ship_num;
		hard_quest.food_ship_num		= normal_quest.food_ship_num;
		hard_quest.req_cp_continue		= normal_quest.req_cp_continue;
		hard_quest.req_cp_recovery		= normal_quest.req_cp_recovery;
		hard_quest.enemy_giveup			= normal_quest.enemy_giveup;

		return hard_quest;
	}

	// クエストリストセット
	private static void AddQuest2QuestPerMap( SvQuestData quest )
	{
		int		area_id = quest.area_id;

		// Creates the area bucket on first use, so every area seen gets exactly one
		// QuestListPerArea.
		if ( !m_quests_per_map.ContainsKey( area_id ) )
		{
			m_quests_per_map.Add( area_id, new QuestListPerArea( area_id ) );
		}
		QuestListPerArea	areaInfo = m_quests_per_map[area_id];
		areaInfo.AddQuest( quest );
	}

	private static void SetQuestList( BaseData basedata )
	{
		// Hard copies are gathered first and added after the loop. Adding to questList while
		// enumerating its Values would throw InvalidOperationException.
		List<SvQuestData> hard_quest_list = new List<SvQuestData>();

		foreach( SvQuestData quest in basedata.questList.Values )
		{
			AddQuest2QuestPerMap( quest );

			// Only these six types get a hard copy; quests of any other type exist in normal form
			// only.
			if (    quest.type == QuestTypes.Enums.CULTIVATE
				 || quest.type == QuestTypes.Enums.DEFEAT_ENEMY
				 || quest.type == QuestTypes.Enums.ITEM_CHALLENGE
				 || quest.type == QuestTypes.Enums.EVENT
				 || quest.type == QuestTypes.Enums.PVP
				 || quest.type == QuestTypes.Enums.AWAKENING
			 )
			{
				SvQuestData	hard_quest = CreateHardQuest( quest );
				hard_quest_list.Add( hard_quest );
			}
		}

		foreach( SvQuestData hard_quest in hard_quest_list )
		{
			// An id already present in the master list wins over the generated copy, and that copy
			// is also left out of the per-area lists.
			if ( !basedata.questList.ContainsKey( hard_quest.id ) )
			{
				basedata.questList[hard_quest.id] = hard_quest;
				AddQuest2QuestPerMap( hard_quest );
			}
		}
	}

	// クエスト報酬リスト作成
	private static void SetQuestRewardList(BaseData basedata)
	{
		foreach(SvQuestRewardPackData data in basedata.questRewardPackList)
		{
			// The first pack for each id wins, and the fixed-reward list below follows the same
			// rule.
			if (!m_quest_reward_list.ContainsKey(data.id))
			{
				m_quest_reward_list.Add(data.id, data.reward_list);
			}
		}
		
		foreach(SvQuestRewardFixedData data in basedata.questRewardFixedList)
		{
			if (!m_quest_fixed_reward_list.ContainsKey(data.id))
			{
				m_quest_fixed_reward_list.Add(data.id, data.reward_fixed_list);
			}
		}
	}

	// ユニット会話リストテーブル作成
	private static void SetUnitCommuData(BaseData basedata)
	{
		if ( basedata.unitCommuList == null )
		{
			return;
		}
		UnitCommuDataList commu_list = null ;
		foreach( SvUnitCommuData data in basedata.unitCommuList )
		{
			// The shared static PairIdKey.instance is reused as the lookup key, so no key object
			// is allocated per row.
			PairIdKey.instance.id_1 = data.serif_set_id ;
			PairIdKey.instance.id_2 = data.commu_type ;
			
			if ( !m_unit_commu_data.ContainsKey( PairIdKey.instance ) )
			{
				commu_list = new UnitCommuDataList() ;
				commu_list.commu_type = data.commu_type ;
				commu_list.serif_set_id = data.serif_set_id ;
				commu_list.datas = new List<SvUnitCommuData>() ;
				// A new PairIdKey is stored as the dictionary key, because the shared instance is
				// overwritten on the next row.
				m_unit_commu_data.Add(new PairIdKey(data.serif_set_id, data.commu_type), commu_list ) ;
			}
			else
			{
				commu_list = m_unit_commu_data[PairIdKey.instance] ;
			}
			commu_list.datas.Add( data ) ;
		}
	}

	private static void SetCrewSkillData(BaseData basedata)
	{
		if(basedata.crewSkillList != null)
		{
			foreach(SvCrewSkillData data in basedata.crewSkillList)
			{
				// The first record for each skill id wins.
				if( !m_crew_skill_data.ContainsKey(data.skill) )
				{
					m_crew_skill_data.Add(data.skill, data);
				}
			}
		}
	}

	// シップレアリティ用リスト
	private static void SetCrewRarityData(BaseData basedata)
	{
		if (basedata.crewRarityTypeList != null)
		{
			foreach (SvCrewRarityTypeData data in basedata.crewRarityTypeList)
			{
				if (!m_crew_rarity_data.ContainsKey(data.rarity_type))
				{
					m_crew_rarity_data[data.rarity_type] = new Dictionary<int, SvCrewRarityData>();
				}

				foreach(SvCrewRarityData rarity_data in data.rarity)
				{
					// A repeated rarity id within a rarity type overwrites the earlier one.
					m_crew_rarity_data[data.rarity_type][rarity_data.rarity_id] = rarity_data;
				}
			}
		}
	}

	// 演習アイテム
	public static void SetItemTrainingData(BaseData basedata)
	{
		if (basedata.itemTrainingList != null)
		{
			foreach(SvItemTrainingData data in basedata.itemTrainingList)
			{
				if (!m_item_training.ContainsKey(data.item_category))
				{
					m_item_training[data.item_category] = new Dictionary<int, SvItemTrainingData>();	
				}
				// Grouped by category, then by item id; later duplicates replace earlier ones.
				// These item builders are public, so calling one outside SetBaseData adds to or
				// overwrites the current table without clearing it.
				m_item_training[data.item_category][data.item_id] = data;
			}
		}
	}
	// 資材労働クエスト購入アイテム
	public static void SetItemResourceTicketData(BaseData basedata)
	{
		if (basedata.itemResourceTicketList != null)
		{
			foreach(SvItemResourceTicketData data in basedata.itemResourceTicketList)
			{
				if (!m_item_resource_ticket.ContainsKey(data.item_category))
				{
					m_item_resource_ticket[data.item_category] = new Dictionary<int, SvItemResourceTicketData>();	
				}
				m_item_resource_ticket[data.item_category][data.item_id] = data;
			}
		}
	}
	// ガシャチケットアイテム
	public static void SetItemGachaTicketData(BaseData basedata)
	{
		if (basedata.itemGachaTicketList != null)
		{
			foreach (SvItemGachaTicketData data in basedata.itemGachaTicketList)
			{
				if (!m_item_gacha_ticket.ContainsKey(data.item_category))
				{
					m_item_gacha_ticket[data.item_category] = new Dictionary<int, SvItemGachaTicketData>();
				}
				m_item_gacha_ticket[data.item_category][data.item_id] = data;
			}
		}
	}
	// 職業変更アイテム
	public static void SetItemJobChangeData(BaseData basedata)
	{
		if(basedata.itemJobChangeList != null)
		{
			foreach(SvItemJobChangeData data in basedata.itemJobChangeList.Values)
			{
				// Keyed by each record's own id field, not by the source dictionary's key.
				m_item_job_change[data.id] = data;
			}
		}
	}
	// キー購入アイテム
	public static void SetItemKeyData(BaseData basedata)
	{
		if(basedata.itemKeyList != null)
		{
			foreach( SvItemKeyData data in basedata.itemKeyList )
			{
				m_item_key[data.item_id] = data;
			}
		}
	}

	// ユニット会話リスト取得
	public static UnitCommuDataList GetUnitCommunicationData( int serif_set_id, UNIT_COMMU_TYPE commu_type )
	{
		// Reuses the shared key. On a hit the stored list itself is returned, so changes to it
		// show in later lookups.
		PairIdKey.instance.id_1 = serif_set_id ;
		PairIdKey.instance.id_2 = (int)commu_type ;
		if ( !m_unit_commu_data.ContainsKey( PairIdKey.instance ) ) {
			return null ;
		}
		return m_unit_commu_data[PairIdKey.instance] ;
	}

	// ヒーロー人物データ
	public static HeroPersonalData GetHeroPersonalData(int hero_personal_id)
	{
		if (!m_hero_personal_data.ContainsKey(hero_personal_id))
		{
			return null;
		}

		return m_hero_personal_data[hero_personal_id];
	}

	// ヒーロー人物データ
	public static HeroPersonalData GetHeroPersonalDataFromQuestID(int quest_id)
	{
		// Searches linearly through every hero's awakening chain and returns the first owner
		// found. Hard quest ids never appear in these chains.
		foreach(HeroPersonalData personal in m_hero_personal_data.Values)
		{
			foreach(SvQuestData data in personal.m_awakening_quests)
			{
				if(data.id == quest_id)
				{
					return personal;
				}
			}
		}
		return null;
	}

	// 提督レベルデータリスト
	public static Dictionary<int, SvHeroLevelData> GetHeroLevelDataList(int growth_type)
	{
		if (!m_hero_level.ContainsKey(growth_type))
		{
			return null;
		}
		return m_hero_level[growth_type];
	}

	// 提督レベルデータ
	public static SvHeroLevelData GetHeroLevelData(int growth_type, int level)
	{
		// A two-step lookup: an unknown growth type and an unknown level both give null.
		Dictionary<int, SvHeroLevelData> lv_list = GetHeroLevelDataList(growth_type);
		if (null == lv_list)
		{
			return null;
		}

		if (!lv_list.ContainsKey(level))
		{
			return null;
		}

		return lv_list[level];
	}

	// シップレベルデータリスト
	public static Dictionary<int, SvCrewLevelData> GetCrewLevelDataList(int growth_type)
	{
		// Returns the stored level table keyed by level id, or null for an unknown growth type.
		if (!m_crew_level.ContainsKey(growth_type))
		{
			return null;
		}
		return m_crew_level[growth_type];
	}

	// シップレベルデータ
	public static SvCrewLevelData GetCrewLevelData(int growth_type, int level)
	{
		if (!m_crew_level.ContainsKey(growth_type))
		{
			return null;
		}
		if (!m_crew_level[growth_type].ContainsKey(level))
		{
			return null;
		}
		
		return m_crew_level[growth_type][level];
	}

	// マップHub情報
	public static SvMapHubData GetMapHubData(int area_id, int hub_id)
	{
		if (!m_map_hub.ContainsKey(area_id))
		{
			return null;
		}
		if (!m_map_hub[area_id].ContainsKey(hub_id))
		{
			return null;
		}

		return m_map_hub[area_id][hub_id];
	}
	
	// クエスト報酬リスト
	public static SvItemData[] GetQuestRewardPackList(int reward_pack_id)
	{
		if (m_quest_reward_list.ContainsKey(reward_pack_id))
		{
			return m_quest_reward_list[reward_pack_id];
		}
		return null;
	}
	
	// クエスト確定報酬リスト
	public static SvFixedItemData[] GetQuestFixedRewardPackList(int reward_pack_id)
	{
		if (m_quest_fixed_reward_list.ContainsKey(reward_pack_id))
		{
			return m_quest_fixed_reward_list[reward_pack_id];
		}
		return null;
	}

	// cp recovery info
	public static SvResourceCpRateData[] GetResourceCpRateData()
	{
		if(m_basedata.cpRateList == null)
		{
			return null;
		}
		// Returns the stored array itself, not a copy.
		return m_basedata.cpRateList;
	}


	// 資材交換リスト取得
	public static SvResourceExchangeData GetResourceExchangeData(int id)
	{
		if(m_basedata.cpExchangeList == null)
		{
			return null;
		}
		
		// id is a position in cpExchangeList, not a field value. With 4 entries, ids 0 to 3 return
		// entries and 4 or more return null.
		if(id >= m_basedata.cpExchangeList.Length)
		{
			return null;
		}
		
		return m_basedata.cpExchangeList[id];
	}

	// 船マスタ
	public static SvShipData GetSvShipData(int ship_id)
	{
		// Reads the master dictionary on m_basedata rather than a built table, so SetBaseData must
		// have run with non-null data.
		if(!m_basedata.shipList.ContainsKey(ship_id))
		{
			return null;
		}
		
		return m_basedata.shipList[ship_id];
	}

	// 船レベルデータ
	public static SvShipLevelData GetSvShipLevelData(int ship_id, int level)
	{
		if (!m_ship_lv.ContainsKey(ship_id))
		{
			return null;
		}
		if (!m_ship_lv[ship_id].ContainsKey(level))
		{
			return null;
		}

		return m_ship_lv[ship_id][level];
	}

	// 船備品マスタ
	public static SvShipObjectData GetSvShipObjectData(int obj_id)
	{
		if (!m_basedata.shipObjectList.ContainsKey(obj_id))
		{
			return null;
		}
		return m_basedata.shipObjectList[obj_id];
	}

	// 船備品レベルデータ
	public static SvShipObjectLevelData GetSvShipObjectLevelData(int obj_id, int level)
	{
		if (!m_shipobj_lv.ContainsKey(obj_id))
		{
			return null;
		}
		if (!m_shipobj_lv[obj_id].ContainsKey(level))
		{
			return null;
		}

		return m_shipobj_lv[obj_id][level];
	}

	// 船武装マスタ
	public static SvShipCannonData GetSvShipCannonData(int cannon_id)
	{
		if (!m_basedata.shipCannonList.ContainsKey(cannon_id))
		{
			return null;
		}
		return m_basedata.shipCannonList[cannon_id];
	}

	// 船武装レベルデータ
	public static SvShipCannonLevelData GetSvShipCannonLevelData(int cannon_id, int level)
	{
		if (!m_cannon_lv.ContainsKey(cannon_id))
		{
			return null;
		}
		if (!m_cannon_lv[cannon_id].ContainsKey(level))
		{
			return null;
		}

		return m_cannon_lv[cannon_id][level];
	}
	
	// 職業変更情報リスト
	public static List<SvHeroJobChangeData> GetSvHeroJobChangeDatas(int hero_id)
	{
		if(m_basedata.heroJobChangeList == null)
		{
			return null;
		}
		if (!m_hero_job_change_list.ContainsKey(hero_id))
		{
			return null;
		}
		// Returns the stored per-hero list, in source order.
		return m_hero_job_change_list[hero_id];
	}

	// 職業変更情報
	public static SvHeroJobChangeData GetSvHeroJobChangeData(int hero_id, int job_level)
	{
		List<SvHeroJobChangeData> data = GetSvHeroJobChangeDatas(hero_id);
		if (null == data)
		{
			return null;
		}

		// If several rows share a job level, the first one in source order is returned.
		foreach (SvHeroJobChangeData jobdata in data)
		{
			if (jobdata.job_level == job_level)
			{
				return jobdata;
			}
		}
		return null;
	}

	// 職業変更アイテムマスタ
	public static SvItemJobChangeData GetSvItemJobChangeData(int item_id)
	{
		if (null == m_basedata.itemJobChangeList)
		{
			return null;
		}
		// Unlike GetItemJobChangeData, this uses the master dictionary's indexer, so a missing id
		// throws KeyNotFoundException instead of returning null.
		return m_basedata.itemJobChangeList[item_id];
	}

	// ローテーションバナー情報
	public static List<SvRotationBanner> GetRotationBanner(int group_id)
	{
		// A missing group gives a new empty list, so callers can iterate without a null check. A
		// found group returns the stored list itself.
		if (!m_rot_banner.ContainsKey(group_id))
		{
			return new List<SvRotationBanner>();
		}
		return m_rot_banner[group_id];
	}	

	// 設定値
	public static float GetDefineData(DefineDataType type)
	{
		// Looks up the define by the enum member's name, so a member X matches the key "X".
		// Returns -1 when the key is absent, which callers cannot tell apart from a stored -1.
		if( m_define_data.ContainsKey(type.ToString()) )
		{
			return m_define_data[type.ToString()];
		}
		
		return -1;
	}

	// BaseData取得
	public static BaseData GetBaseData()
	{
		return m_basedata;
	}

	// ユーザーレベルデータ取得
	public static SvUserLevelData GetSvUserLevelData(int level)
	{
		if(m_user_level_data.ContainsKey(level))
		{
			return m_user_level_data[level];
		}
		
		return null;
	}

	// シップスキルデータ
	public static SvCrewSkillData GetCrewSkillData(int crew_skill_id)
	{
		if (!m_crew_skill_data.ContainsKey(crew_skill_id))
		{
			return null;
		}

		return m_crew_skill_data[crew_skill_id];
	}

	// シップレアリティデータ
	public static SvCrewRarityData GetSvCrewRarityData(int rarity_type, int rarity)
	{
		if (!m_crew_rarity_data.ContainsKey(rarity_type))
		{
			return null;
		}
		if (!m_crew_rarity_data[rarity_type].ContainsKey(rarity))
		{
			return null;
		}

		return m_crew_rarity_data[rarity_type][rarity];
	}

	/// <summary>
	/// 売却テーブルを取得.
	/// </summary>
	public static SvUnitSellingData GetSvUnitSellingData(int rarity)
	{
		// Keyed by rarity in the master data on m_basedata.
		if( ! m_basedata.unitSellingList.ContainsKey(rarity) )
		{
			return null;
		}
		
		return m_basedata.unitSellingList[rarity];
	}


	/// <summary>
	/// チャットテーブルを取得.
	/// </summary>
	public static SvChatData GetSvChatData()
	{
		// Only the first chat record is used; an empty or absent array gives null.
		if ( m_basedata.chatList != null && m_basedata.chatList.Length > 0 )
		{
			return m_basedata.chatList[0];
		}
		
		return null;
	}

	// 演習アイテム
	public static SvItemTrainingData GetItemTraningData(int item_category, int item_id)
	{
		// Both the category and the item id must match; if either is missing, the result is null.
		if (!m_item_training.ContainsKey(item_category))
		{
			return null;
		}
		if (!m_item_training[item_category].ContainsKey(item_id))
		{
			return null;
		}

		return m_item_training[item_category][item_id];
	}

	// 資材アイテム
	public static SvItemResourceTicketData GetItemResourceTicketData(int item_category, int item_id)
	{
		if (!m_item_resource_ticket.ContainsKey(item_category))
		{
			return null;
		}
		if (!m_item_resource_ticket[item_category].ContainsKey(item_id))
		{
			return null;
		}

		return m_item_resource_ticket[item_category][item_id];
	}
	// リクルートチケット
	public static SvItemGachaTicketData GetGachaTicketData(int item_category, int item_id)
	{
		if (!m_item_gacha_ticket.ContainsKey(item_category))
		{
			return null;
		}
		if (!m_item_gacha_ticket[item_category].ContainsKey(item_id))
		{
			return null;
		}
		return m_item_gacha_ticket[item_category][item_id];
	}

	// 職業変更アイテム
	public static SvItemJobChangeData GetItemJobChangeData(int item_id)
	{
		if (!m_item_job_change.ContainsKey(item_id))
		{
			return null;
		}
		return m_item_job_change[item_id];
	}

	// キーアイテム
	public static SvItemKeyData GetItemKeyData(int item_id)
	{
		if (!m_item_key.ContainsKey(item_id))
		{
			return null;
		}

		return m_item_key[item_id];
	}

	// マップ情報
	public static bool GetMapEnable(int area_id)
	{
		// Unknown areas count as disabled, and only an is_enable value of exactly 1 enables an
		// area.
		return ( m_map_data.ContainsKey(area_id) && m_map_data[area_id].is_enable == 1 );
	}

	// マップ情報
	public static SvMapData GetMapData(int area_id)
	{
		if (m_map_data.ContainsKey(area_id))
		{
			return m_map_data[area_id];
		}
		return null;
	}

	// マップ内に含まれる出撃可能クエスト
	public static QuestListPerArea GetQuestListPerMap( int area_id )
	{
		// Hard quests are listed under their shifted area ids, so the hard quests of area 3 are
		// found under 1000003.
		if ( m_quests_per_map.ContainsKey( area_id ) )
		{
			return m_quests_per_map[area_id];
		}
		else
		{
			return null;
		}
	}

	public static SvEventData GetEventDataByAreaId( int area_id )
	{
		// Returns the first event SetEventData registered for the area.
		if ( m_event_data_by_map_id.ContainsKey( area_id ) == false )
		{
			return null;
		}
		return m_event_data_by_map_id[area_id];
	}

	public static SvGuildChainData GetGuildChainData( int chain_id )
	{
		if ( m_guild_chain_data_list != null && m_guild_chain_data_list.ContainsKey( chain_id ) )
		{
			return m_guild_chain_data_list[chain_id];
		}
		return null;
	}

	public static SvLeagueData GetLeagueData( int league_id )
	{
		if ( m_league_data_list != null && m_league_data_list.ContainsKey( league_id ) )
		{
			return m_league_data_list[league_id];
		}
		return null;
	}

	public static SvQuestRaidBaseData GetQuestRaidBaseData( int quest_id )
	{
		if (null != m_basedata.questRaidBaseList)
		{
			// Returns null when the raid table is absent or has no entry for the quest.
			SvQuestRaidBaseData result = null;
			if( m_basedata.questRaidBaseList.TryGetValue(quest_id, out result) )
			{
				return result;
			}
		}
		return null;
	}
}
