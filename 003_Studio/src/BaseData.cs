/*
 * Holds the server's master tables in one object with no behaviour of its own. Tables typed
 * Dictionary<int, T> are reached by an int key, while the array ones are read by position or by
 * scanning. No constructor fills anything, so every field stays null until a parser assigns it.
 * Code that reads a table the server did not send must allow for null.
 */
using System.Collections.Generic;

/// <summary>Server data: the fields that ServerResponseParseHelper reads into it.</summary>
public class BaseData
{
	/// <summary>
	/// A Dictionary gives direct lookup by int key, but its indexer throws on a missing key, so
	/// TryGetValue suits ids that may be absent.
	/// </summary>
	public Dictionary<int, SvHeroData> heroList;
	public Dictionary<int, SvHeroPersonalData> heroPersonalList;
	public Dictionary<int, SvCrewData> crewList;
	public SvCrewSkillData[] crewSkillList;
	public SvCrewGrowthTypeData[] crewGrowthTypeList;
	public SvCrewRarityTypeData[] crewRarityTypeList;
	public Dictionary<int, SvCrewUniqueData> crewUniqueList;
	public Dictionary<int, SvUnitTypeData> unitTypeList;
	public SvHeroGrowthTypeData[] heroGrowthTypeList;
	public Dictionary<int, SvHeroRarityData> heroRarityList;
	public Dictionary<int, SvHeroEvolutionData> heroEvolutionList;
	public Dictionary<int, SvHeroSkillData> heroSkillList;
	public SvHeroJobChangeData[] heroJobChangeList;
	public Dictionary<int, SvQuestData> questList;
	public SvQuestRewardPackData[] questRewardPackList;
	public SvQuestRewardFixedData[] questRewardFixedList;
	public Dictionary<int, SvShipData> shipList;
	public Dictionary<int, SvLandmarkData> landmarkList;
	public SvMapData[] mapList;
	public SvMapHubData[] mapHubList;
	public SvResCodeData[] resCodeList;
	public SvResourceExchangeData[] cpExchangeList;
	public SvResourceCpRateData[] cpRateList;
	public Dictionary<int, SvUnitSellingData> unitSellingList;
	public Dictionary<int, SvShipObjectData> shipObjectList;
	public Dictionary<int, SvShipCannonData> shipCannonList;
	public SvUserLevelData[] userLevelList;
	public SvUnitCommuData[] unitCommuList;
	public SvShopProduct[] shopProductList;
	public SvInAppProductData[] inappProductList;
	public SvDefine[] defineList;
	public SvChatData[] chatList;
	public SvRotationBanner[] bannerList;
	public SvItemTrainingData[] itemTrainingList;
	public SvItemResourceTicketData[] itemResourceTicketList;
	public SvItemGachaTicketData[] itemGachaTicketList;
	public Dictionary<int, SvItemJobChangeData> itemJobChangeList;
	public SvItemKeyData[] itemKeyList;
	public SvQuestSpecial[] questSpecialList;
	/// <summary>
	/// rankingList and guildRankingList share SvRankingData, so one entry type serves both tables.
	/// </summary>
	public SvRankingData[] rankingList;
	public SvRankingData[] guildRankingList;
	public Dictionary<int, SvEventData> eventList;
	public Dictionary<int, SvGuildChainData> guildChainList;
	public SvDockyardExchageData[] dockyardExchageList;
	public SvLeagueData[] leagueList;
	public Dictionary<int, SvQuest3starData> quest3starList;
	public Dictionary<int, SvTreasureBoxData> treasureBoxList;
	public SvLuckyWheelData[] luckyWheelList;
	public Dictionary<int, SvQuestRaidBaseData> questRaidBaseList;
}
