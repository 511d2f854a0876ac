
using System;
using UnityEngine;
using System.Text;
using System.Collections.Generic;


public partial class ServerResponseParseHelper{

	public ServerResponseParseHelper()
	{
	}
	
	private static void ParseStruct_SSvChatRoom_Core(Dictionary<string, System.Object> dictionary, ref SSvChatRoom target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "chan", ref target.chan, ref stringBuilder);
		ParseString(dictionary, "cat", ref target.cat, ref stringBuilder);
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ParseInt(dictionary, "say", ref target.say, ref stringBuilder);
	}
	
	// 構造体 SSvChatRoom
	public static void ParseStruct_SSvChatRoom(Dictionary<string, System.Object> dictionary, string stName, ref SSvChatRoom target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			target = new SSvChatRoom();
			
			Dictionary<string, System.Object> dic = (Dictionary<string, System.Object> )dictionary[stName];
			
			ParseStruct_SSvChatRoom_Core(dic, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	// 構造体の配列 SSvChatRoom
	public static void ParseStructArray_SSvChatRoom(Dictionary<string, System.Object> dictionary, string stName, ref SSvChatRoom[] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List< System.Object> list = (List< System.Object>)dictionary[stName];
			
			target = new SSvChatRoom[list.Count];
			
			int i=0;
			foreach(System.Object val in list)
			{
				target[i] = new SSvChatRoom();
				
				Dictionary<string, System.Object> dic = (Dictionary<string, System.Object> )val;
				
				ParseStruct_SSvChatRoom_Core(dic, ref target[i], ref stringBuilder);
				
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	// 構造体の配列の配列 SSvChatRoom
	public static void ParseStructArrayArray_SSvChatRoom(Dictionary<string, System.Object> dictionary, string stName, ref SSvChatRoom[][] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List< System.Object> list1st = (List< System.Object>)dictionary[stName];
			
			target = new SSvChatRoom[list1st.Count][];
			
			int i=0;
			foreach(System.Object val1st in list1st)
			{
				List< System.Object> list2nd = (List< System.Object>)val1st ;
				
				target[i] = new SSvChatRoom[list2nd.Count];
				
				int j=0;
				foreach(System.Object val in list2nd)
				{
					target[i][j] = new SSvChatRoom();
				
					Dictionary<string, System.Object> dic = (Dictionary<string, System.Object> )val;
					
					ParseStruct_SSvChatRoom_Core(dic, ref target[i][j], ref stringBuilder);
					
					j++;
				}
				
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	private static void ParseStruct_SSvChatMessage_Core(Dictionary<string, System.Object> dictionary, ref SSvChatMessage target, ref StringBuilder stringBuilder)
	{
		ParseLong(dictionary, "uid", ref target.uid, ref stringBuilder);
		ParseString(dictionary, "cat", ref target.cat, ref stringBuilder);
		ParseInt(dictionary, "world_id", ref target.world_id, ref stringBuilder);
		ParseInt(dictionary, "user_id", ref target.user_id, ref stringBuilder);
		ParseString(dictionary, "user", ref target.user, ref stringBuilder);
		ParseString(dictionary, "msg", ref target.msg, ref stringBuilder);
	}
	
	// 構造体 SSvChatMessage
	public static void ParseStruct_SSvChatMessage(Dictionary<string, System.Object> dictionary, string stName, ref SSvChatMessage target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			target = new SSvChatMessage();
			
			Dictionary<string, System.Object> dic = (Dictionary<string, System.Object> )dictionary[stName];
			
			ParseStruct_SSvChatMessage_Core(dic, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	// 構造体の配列 SSvChatMessage
	public static void ParseStructArray_SSvChatMessage(Dictionary<string, System.Object> dictionary, string stName, ref SSvChatMessage[] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List< System.Object> list = (List< System.Object>)dictionary[stName];
			
			target = new SSvChatMessage[list.Count];
			
			int i=0;
			foreach(System.Object val in list)
			{
				target[i] = new SSvChatMessage();
				
				Dictionary<string, System.Object> dic = (Dictionary<string, System.Object> )val;
				
				ParseStruct_SSvChatMessage_Core(dic, ref target[i], ref stringBuilder);
				
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	// 構造体の配列の配列 SSvChatMessage
	public static void ParseStructArrayArray_SSvChatMessage(Dictionary<string, System.Object> dictionary, string stName, ref SSvChatMessage[][] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List< System.Object> list1st = (List< System.Object>)dictionary[stName];
			
			target = new SSvChatMessage[list1st.Count][];
			
			int i=0;
			foreach(System.Object val1st in list1st)
			{
				List< System.Object> list2nd = (List< System.Object>)val1st ;
				
				target[i] = new SSvChatMessage[list2nd.Count];
				
				int j=0;
				foreach(System.Object val in list2nd)
				{
					target[i][j] = new SSvChatMessage();
				
					Dictionary<string, System.Object> dic = (Dictionary<string, System.Object> )val;
					
					ParseStruct_SSvChatMessage_Core(dic, ref target[i][j], ref stringBuilder);
					
					j++;
				}
				
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	private static void ParseStruct_SSvChatGroupRoom_Core(Dictionary<string, System.Object> dictionary, ref SSvChatGroupRoom target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "chan", ref target.chan, ref stringBuilder);
		ParseString(dictionary, "title", ref target.title, ref stringBuilder);
		ParseInt(dictionary, "user_num", ref target.user_num, ref stringBuilder);
		ParseSbyte(dictionary, "password", ref target.password, ref stringBuilder);
	}
	
	// 構造体 SSvChatGroupRoom
	public static void ParseStruct_SSvChatGroupRoom(Dictionary<string, System.Object> dictionary, string stName, ref SSvChatGroupRoom target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			target = new SSvChatGroupRoom();
			
			Dictionary<string, System.Object> dic = (Dictionary<string, System.Object> )dictionary[stName];
			
			ParseStruct_SSvChatGroupRoom_Core(dic, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	// 構造体の配列 SSvChatGroupRoom
	public static void ParseStructArray_SSvChatGroupRoom(Dictionary<string, System.Object> dictionary, string stName, ref SSvChatGroupRoom[] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List< System.Object> list = (List< System.Object>)dictionary[stName];
			
			target = new SSvChatGroupRoom[list.Count];
			
			int i=0;
			foreach(System.Object val in list)
			{
				target[i] = new SSvChatGroupRoom();
				
				Dictionary<string, System.Object> dic = (Dictionary<string, System.Object> )val;
				
				ParseStruct_SSvChatGroupRoom_Core(dic, ref target[i], ref stringBuilder);
				
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	// 構造体の配列の配列 SSvChatGroupRoom
	public static void ParseStructArrayArray_SSvChatGroupRoom(Dictionary<string, System.Object> dictionary, string stName, ref SSvChatGroupRoom[][] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List< System.Object> list1st = (List< System.Object>)dictionary[stName];
			
			target = new SSvChatGroupRoom[list1st.Count][];
			
			int i=0;
			foreach(System.Object val1st in list1st)
			{
				List< System.Object> list2nd = (List< System.Object>)val1st ;
				
				target[i] = new SSvChatGroupRoom[list2nd.Count];
				
				int j=0;
				foreach(System.Object val in list2nd)
				{
					target[i][j] = new SSvChatGroupRoom();
				
					Dictionary<string, System.Object> dic = (Dictionary<string, System.Object> )val;
					
					ParseStruct_SSvChatGroupRoom_Core(dic, ref target[i][j], ref stringBuilder);
					
					j++;
				}
				
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	private static void ParseStruct_SvAchievement_Core(Dictionary<string, System.Object> dictionary, ref SvAchievement target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "achievement_id", ref target.achievement_id, ref stringBuilder);
		ParseInt(dictionary, "place_id", ref target.place_id, ref stringBuilder);
		ParseLong(dictionary, "val", ref target.val, ref stringBuilder);
		ParseLong(dictionary, "next_val", ref target.next_val, ref stringBuilder);
		ParseInt(dictionary, "progress", ref target.progress, ref stringBuilder);
		ParseInt(dictionary, "progress_max", ref target.progress_max, ref stringBuilder);
		ParseInt(dictionary, "is_receivable", ref target.is_receivable, ref stringBuilder);
		ParseStructArray_SvItemData(dictionary, "reward_list", ref target.reward_list, ref stringBuilder);
		ParseString(dictionary, "title_text", ref target.title_text, ref stringBuilder);
		ParseString(dictionary, "explain_text", ref target.explain_text, ref stringBuilder);
		ParseString(dictionary, "gpgsid", ref target.gpgsid, ref stringBuilder);
	}
	
	// 構造体 SvAchievement
	public static void ParseStruct_SvAchievement(Dictionary<string, System.Object> dictionary, string stName, ref SvAchievement target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			target = new SvAchievement();
			
			Dictionary<string, System.Object> dic = (Dictionary<string, System.Object> )dictionary[stName];
			
			ParseStruct_SvAchievement_Core(dic, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	// 構造体の配列 SvAchievement
	public static void ParseStructArray_SvAchievement(Dictionary<string, System.Object> dictionary, string stName, ref SvAchievement[] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List< System.Object> list = (List< System.Object>)dictionary[stName];
			
			target = new SvAchievement[list.Count];
			
			int i=0;
			foreach(System.Object val in list)
			{
				target[i] = new SvAchievement();
				
				Dictionary<string, System.Object> dic = (Dictionary<string, System.Object> )val;
				
				ParseStruct_SvAchievement_Core(dic, ref target[i], ref stringBuilder);
				
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	// 構造体の配列の配列 SvAchievement
	public static void ParseStructArrayArray_SvAchievement(Dictionary<string, System.Object> dictionary, string stName, ref SvAchievement[][] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List< System.Object> list1st = (List< System.Object>)dictionary[stName];
			
			target = new SvAchievement[list1st.Count][];
			
			int i=0;
			foreach(System.Object val1st in list1st)
			{
				List< System.Object> list2nd = (List< System.Object>)val1st ;
				
				target[i] = new SvAchievement[list2nd.Count];
				
				int j=0;
				foreach(System.Object val in list2nd)
				{
					target[i][j] = new SvAchievement();
				
					Dictionary<string, System.Object> dic = (Dictionary<string, System.Object> )val;
					
					ParseStruct_SvAchievement_Core(dic, ref target[i][j], ref stringBuilder);
					
					j++;
				}
				
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	private static void ParseStruct_BaseData_Core(Dictionary<string, System.Object> dictionary, ref BaseData target, ref StringBuilder stringBuilder)
	{
		ParseStructDictionary_SvHeroData(dictionary, "heroList", ref target.heroList, ref stringBuilder);
		ParseStructDictionary_SvHeroPersonalData(dictionary, "heroPersonalList", ref target.heroPersonalList, ref stringBuilder);
		ParseStructDictionary_SvCrewData(dictionary, "crewList", ref target.crewList, ref stringBuilder);
		ParseStructArray_SvCrewSkillData(dictionary, "crewSkillList", ref target.crewSkillList, ref stringBuilder);
		ParseStructArray_SvCrewGrowthTypeData(dictionary, "crewGrowthTypeList", ref target.crewGrowthTypeList, ref stringBuilder);
		ParseStructArray_SvCrewRarityTypeData(dictionary, "crewRarityTypeList", ref target.crewRarityTypeList, ref stringBuilder);
		ParseStructDictionary_SvCrewUniqueData(dictionary, "crewUniqueList", ref target.crewUniqueList, ref stringBuilder);
		ParseStructDictionary_SvUnitTypeData(dictionary, "unitTypeList", ref target.unitTypeList, ref stringBuilder);
		ParseStructArray_SvHeroGrowthTypeData(dictionary, "heroGrowthTypeList", ref target.heroGrowthTypeList, ref stringBuilder);
		ParseStructDictionary_SvHeroRarityData(dictionary, "heroRarityList", ref target.heroRarityList, ref stringBuilder);
		ParseStructDictionary_SvHeroEvolutionData(dictionary, "heroEvolutionList", ref target.heroEvolutionList, ref stringBuilder);
		ParseStructDictionary_SvHeroSkillData(dictionary, "heroSkillList", ref target.heroSkillList, ref stringBuilder);
		ParseStructArray_SvHeroJobChangeData(dictionary, "heroJobChangeList", ref target.heroJobChangeList, ref stringBuilder);
		ParseStructDictionary_SvQuestData(dictionary, "questList", ref target.questList, ref stringBuilder);
		ParseStructArray_SvQuestRewardPackData(dictionary, "questRewardPackList", ref target.questRewardPackList, ref stringBuilder);
		ParseStructArray_SvQuestRewardFixedData(dictionary, "questRewardFixedList", ref target.questRewardFixedList, ref stringBuilder);
		ParseStructDictionary_SvShipData(dictionary, "shipList", ref target.shipList, ref stringBuilder);
		ParseStructDictionary_SvLandmarkData(dictionary, "landmarkList", ref target.landmarkList, ref stringBuilder);
		ParseStructArray_SvMapData(dictionary, "mapList", ref target.mapList, ref stringBuilder);
		ParseStructArray_SvMapHubData(dictionary, "mapHubList", ref target.mapHubList, ref stringBuilder);
		ParseStructArray_SvResCodeData(dictionary, "resCodeList", ref target.resCodeList, ref stringBuilder);
		ParseStructArray_SvResourceExchangeData(dictionary, "cpExchangeList", ref target.cpExchangeList, ref stringBuilder);
		ParseStructArray_SvResourceCpRateData(dictionary, "cpRateList", ref target.cpRateList, ref stringBuilder);
		ParseStructDictionary_SvUnitSellingData(dictionary, "unitSellingList", ref target.unitSellingList, ref stringBuilder);
		ParseStructDictionary_SvShipObjectData(dictionary, "shipObjectList", ref target.shipObjectList, ref stringBuilder);
		ParseStructDictionary_SvShipCannonData(dictionary, "shipCannonList", ref target.shipCannonList, ref stringBuilder);
		ParseStructArray_SvUserLevelData(dictionary, "userLevelList", ref target.userLevelList, ref stringBuilder);
		ParseStructArray_SvUnitCommuData(dictionary, "unitCommuList", ref target.unitCommuList, ref stringBuilder);
		ParseStructArray_SvShopProduct(dictionary, "shopProductList", ref target.shopProductList, ref stringBuilder);
		ParseStructArray_SvInAppProductData(dictionary, "inappProductList", ref target.inappProductList, ref stringBuilder);
		ParseStructArray_SvDefine(dictionary, "defineList", ref target.defineList, ref stringBuilder);
		ParseStructArray_SvChatData(dictionary, "chatList", ref target.chatList, ref stringBuilder);
		ParseStructArray_SvRotationBanner(dictionary, "bannerList", ref target.bannerList, ref stringBuilder);
		ParseStructArray_SvItemTrainingData(dictionary, "itemTrainingList", ref target.itemTrainingList, ref stringBuilder);
		ParseStructArray_SvItemResourceTicketData(dictionary, "itemResourceTicketList", ref target.itemResourceTicketList, ref stringBuilder);
		ParseStructArray_SvItemGachaTicketData(dictionary, "itemGachaTicketList", ref target.itemGachaTicketList, ref stringBuilder);
		ParseStructDictionary_SvItemJobChangeData(dictionary, "itemJobChangeList", ref target.itemJobChangeList, ref stringBuilder);
		ParseStructArray_SvItemKeyData(dictionary, "itemKeyList", ref target.itemKeyList, ref stringBuilder);
		ParseStructArray_SvQuestSpecial(dictionary, "questSpecialList", ref target.questSpecialList, ref stringBuilder);
		ParseStructArray_SvRankingData(dictionary, "rankingList", ref target.rankingList, ref stringBuilder);
		ParseStructArray_SvRankingData(dictionary, "guildRankingList", ref target.guildRankingList, ref stringBuilder);
		ParseStructDictionary_SvEventData(dictionary, "eventList", ref target.eventList, ref stringBuilder);
		ParseStructDictionary_SvGuildChainData(dictionary, "guildChainList", ref target.guildChainList, ref stringBuilder);
		ParseStructArray_SvDockyardExchageData(dictionary, "dockyardExchageList", ref target.dockyardExchageList, ref stringBuilder);
		ParseStructArray_SvLeagueData(dictionary, "leagueList", ref target.leagueList, ref stringBuilder);
		ParseStructDictionary_SvQuest3starData(dictionary, "quest3starList", ref target.quest3starList, ref stringBuilder);
		ParseStructDictionary_SvTreasureBoxData(dictionary, "treasureBoxList", ref target.treasureBoxList, ref stringBuilder);
		ParseStructArray_SvLuckyWheelData(dictionary, "luckyWheelList", ref target.luckyWheelList, ref stringBuilder);
		ParseStructDictionary_SvQuestRaidBaseData(dictionary, "questRaidBaseList", ref target.questRaidBaseList, ref stringBuilder);
	}
	
	// 構造体 BaseData
	public static void ParseStruct_BaseData(Dictionary<string, System.Object> dictionary, string stName, ref BaseData target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			target = new BaseData();
			
			Dictionary<string, System.Object> dic = (Dictionary<string, System.Object> )dictionary[stName];
			
			ParseStruct_BaseData_Core(dic, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	// 構造体の配列 BaseData
	public static void ParseStructArray_BaseData(Dictionary<string, System.Object> dictionary, string stName, ref BaseData[] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List< System.Object> list = (List< System.Object>)dictionary[stName];
			
			target = new BaseData[list.Count];
			
			int i=0;
			foreach(System.Object val in list)
			{
				target[i] = new BaseData();
				
				Dictionary<string, System.Object> dic = (Dictionary<string, System.Object> )val;
				
				ParseStruct_BaseData_Core(dic, ref target[i], ref stringBuilder);
				
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	// 構造体の配列の配列 BaseData
	public static void ParseStructArrayArray_BaseData(Dictionary<string, System.Object> dictionary, string stName, ref BaseData[][] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List< System.Object> list1st = (List< System.Object>)dictionary[stName];
			
			target = new BaseData[list1st.Count][];
			
			int i=0;
			foreach(System.Object val1st in list1st)
			{
				List< System.Object> list2nd = (List< System.Object>)val1st ;
				
				target[i] = new BaseData[list2nd.Count];
				
				int j=0;
				foreach(System.Object val in list2nd)
				{
					target[i][j] = new BaseData();
				
					Dictionary<string, System.Object> dic = (Dictionary<string, System.Object> )val;
					
					ParseStruct_BaseData_Core(dic, ref target[i][j], ref stringBuilder);
					
					j++;
				}
				
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	private static void ParseStruct_SvHeroData_Core(Dictionary<string, System.Object> dictionary, ref SvHeroData target, ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ParseInt(dictionary, "personal_id", ref target.personal_id, ref stringBuilder);
		ParseInt(dictionary, "growth_type", ref target.growth_type, ref stringBuilder);
		ParseInt(dictionary, "max_hp", ref target.max_hp, ref stringBuilder);
		ParseInt(dictionary, "init_hp", ref target.init_hp, ref stringBuilder);
		ParseInt(dictionary, "init_atk", ref target.init_atk, ref stringBuilder);
		ParseInt(dictionary, "max_atk", ref target.max_atk, ref stringBuilder);
		ParseInt(dictionary, "init_rarity", ref target.init_rarity, ref stringBuilder);
		ParseInt(dictionary, "init_cannon_skill", ref target.init_cannon_skill, ref stringBuilder);
		ParseInt(dictionary, "max_cannon_skill", ref target.max_cannon_skill, ref stringBuilder);
		ParseInt(dictionary, "init_cannon_interval", ref target.init_cannon_interval, ref stringBuilder);
		ParseInt(dictionary, "max_cannon_interval", ref target.max_cannon_interval, ref stringBuilder);
		ParseInt(dictionary, "wanted_poster", ref target.wanted_poster, ref stringBuilder);
		ParseInt(dictionary, "color", ref target.color, ref stringBuilder);
		ParseStructArray_SkillOneData(dictionary, "skill_data", ref target.skill_data, ref stringBuilder);
		ParseStruct_SkillOneData(dictionary, "tokusei_data", ref target.tokusei_data, ref stringBuilder);
		ParseIntArray(dictionary, "job_change_skills", ref target.job_change_skills, ref stringBuilder);
		ParseFloatArray(dictionary, "job_change_hp_coef", ref target.job_change_hp_coef, ref stringBuilder);
		ParseFloatArray(dictionary, "job_change_atk_coef", ref target.job_change_atk_coef, ref stringBuilder);
		ParseFloatArray(dictionary, "job_change_c_skill_coef", ref target.job_change_c_skill_coef, ref stringBuilder);
		ParseFloatArray(dictionary, "job_change_c_interval_coef", ref target.job_change_c_interval_coef, ref stringBuilder);
		ParseInt(dictionary, "is_mob", ref target.is_mob, ref stringBuilder);
		ParseInt(dictionary, "is_public", ref target.is_public, ref stringBuilder);
		ParseInt(dictionary, "sp_event_id", ref target.sp_event_id, ref stringBuilder);
		ParseInt(dictionary, "sp_add", ref target.sp_add, ref stringBuilder);
		ParseFloat(dictionary, "sp_exp_rate", ref target.sp_exp_rate, ref stringBuilder);
		ParseFloat(dictionary, "ga_hp_rate", ref target.ga_hp_rate, ref stringBuilder);
		ParseFloat(dictionary, "ga_atk_rate", ref target.ga_atk_rate, ref stringBuilder);
		ParseFloat(dictionary, "ga_cannon_skill_rate", ref target.ga_cannon_skill_rate, ref stringBuilder);
		ParseFloat(dictionary, "ga_cannon_interval_rate", ref target.ga_cannon_interval_rate, ref stringBuilder);
		ParseFloat(dictionary, "fighting", ref target.fighting, ref stringBuilder);
	}
	
	// 構造体 SvHeroData
	public static void ParseStruct_SvHeroData(Dictionary<string, System.Object> dictionary, string stName, ref SvHeroData target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			target = new SvHeroData();
			
			Dictionary<string, System.Object> dic = (Dictionary<string, System.Object> )dictionary[stName];
			
			ParseStruct_SvHeroData_Core(dic, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	// 構造体の配列 SvHeroData
	public static void ParseStructArray_SvHeroData(Dictionary<string, System.Object> dictionary, string stName, ref SvHeroData[] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List< System.Object> list = (List< System.Object>)dictionary[stName];
			
			target = new SvHeroData[list.Count];
			
			int i=0;
			foreach(System.Object val in list)
			{
				target[i] = new SvHeroData();
				
				Dictionary<string, System.Object> dic = (Dictionary<string, System.Object> )val;
				
				ParseStruct_SvHeroData_Core(dic, ref target[i], ref stringBuilder);
				
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	// 構造体の配列の配列 SvHeroData
	public static void ParseStructArrayArray_SvHeroData(Dictionary<string, System.Object> dictionary, string stName, ref SvHeroData[][] target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List< System.Object> list1st = (List< System.Object>)dictionary[stName];
			
			target = new SvHeroData[list1st.Count][];
			
			int i=0;
			foreach(System.Object val1st in list1st)
			{
				List< System.Object> list2nd = (List< System.Object>)val1st ;
				
				target[i] = new SvHeroData[list2nd.Count];
				
				int j=0;
				foreach(System.Object val in list2nd)
				{
					target[i][j] = new SvHeroData();
				
					Dictionary<string, System.Object> dic = (Dictionary<string, System.Object> )val;
					
					ParseStruct_SvHeroData_Core(dic, ref target[i][j], ref stringBuilder);
					
					j++;
				}
				
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	// 構造体のdictionary SvHeroData
	public static void ParseStructDictionary_SvHeroData(Dictionary<string, System.Object> dictionary, string stName, ref Dictionary<int, SvHeroData> target, ref StringBuilder stringBuilder)
	{
		if(dictionary.ContainsKey(stName))
		{
			List< System.Object> list = (List< System.Object>)dictionary[stName];
			target = new Dictionary<int, SvHeroData>();
			
			int i=0;
			foreach(System.Object val in list)
			{
				SvHeroData temp = new SvHeroData();
				
				Dictionary<string, System.Object> dic = (Dictionary<string, System.Object> )val;
				
				ParseStruct_SvHeroData_Core(dic, ref temp, ref stringBuilder);
				
				target[temp.id] = temp;
				
				i++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
}
