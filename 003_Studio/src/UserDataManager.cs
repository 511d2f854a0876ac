using System.Collections.Generic;

/// <summary>
/// The player's data as the game server last sent it: the parameters, gems, items, ships, quests
/// and campaigns, kept for every screen to read and change.
/// </summary>
public partial class UserDataManager
{
	static SvUserParam s_param;
	static SvUserCP s_cp;
	static Dictionary<int, Dictionary<int, SvItemData>> s_items = new Dictionary<int, Dictionary<int, SvItemData>>();
	static Dictionary<long, SvShipAllData> s_ships = new Dictionary<long, SvShipAllData>();
	static Dictionary<int, SvQuestAllData> s_quests = new Dictionary<int, SvQuestAllData>();
	static List<SvCampaignData> s_campaign = new List<SvCampaignData>();
	static Dictionary<long, SvSoldierTeamObj> s_soldiers = new Dictionary<long, SvSoldierTeamObj>();
	static Dictionary<long, SvUserHeroData> s_heroes = new Dictionary<long, SvUserHeroData>();
	static Dictionary<long, SvUserCrewData> s_crews = new Dictionary<long, SvUserCrewData>();

	/// <summary>
	/// True once the player's parameters have come from the server.
	/// </summary>
	public static bool IsReady
	{
		get { return s_param != null; }
	}

	public static SvUserParam Param
	{
		get { return s_param; }
	}

	public static SvUserCP Cp
	{
		get { return s_cp; }
	}

	/// <summary>
	/// The items held, by category and then by id.
	/// </summary>
	public static Dictionary<int, Dictionary<int, SvItemData>> Items
	{
		get { return s_items; }
	}

	/// <summary>
	/// The ships, by their user ship id (key).
	/// </summary>
	public static Dictionary<long, SvShipAllData> Ships
	{
		get { return s_ships; }
	}

	/// <summary>
	/// The quests, by quest id.
	/// </summary>
	public static Dictionary<int, SvQuestAllData> Quests
	{
		get { return s_quests; }
	}

	public static List<SvCampaignData> Campaign
	{
		get { return s_campaign; }
	}

	/// <summary>
	/// Each hero with the crew on board, by user hero id.
	/// </summary>
	public static Dictionary<long, SvSoldierTeamObj> Soldiers
	{
		get { return s_soldiers; }
	}

	/// <summary>
	/// The heroes, by user hero id.
	/// </summary>
	public static Dictionary<long, SvUserHeroData> Heroes
	{
		get { return s_heroes; }
	}

	/// <summary>
	/// The crew, on board or not (user_hero_id 0), by user crew id.
	/// </summary>
	public static Dictionary<long, SvUserCrewData> Crews
	{
		get { return s_crews; }
	}

	/// <summary>
	/// The item of that category and id that the player holds, or null.
	/// </summary>
	public static SvItemData GetItemData( int category, int id = 0 )
	{
		Dictionary<int, SvItemData> items;
		SvItemData item;
		if ( s_items.TryGetValue( category, out items ) && items.TryGetValue( id, out item ) )
		{
			return item;
		}
		return null;
	}

	/// <summary>
	/// Takes in the data from a server answer. With all true the answer holds the whole of the
	/// player's data and replaces it; otherwise only the parts it holds are changed.
	/// </summary>
	public static void SetUserData( UserData user_data, bool all = false )
	{
		if ( user_data == null )
		{
			return;
		}
		if ( user_data.param != null )
		{
			s_param = user_data.param;
		}
		if ( user_data.cp != null )
		{
			s_cp = user_data.cp;
		}
		if ( all )
		{
			s_has_login_drama = user_data.has_login_drama == 1;
			s_items.Clear();
			s_ships.Clear();
			s_quests.Clear();
			s_soldiers.Clear();
			s_heroes.Clear();
			s_crews.Clear();
		}
		if ( user_data.items != null )
		{
			foreach ( SvItemData item in user_data.items )
			{
				Dictionary<int, SvItemData> items;
				if ( !s_items.TryGetValue( item.category, out items ) )
				{
					items = new Dictionary<int, SvItemData>();
					s_items.Add( item.category, items );
				}
				items[item.id] = item;
			}
		}
		if ( user_data.ships != null )
		{
			foreach ( SvShipAllData ship in user_data.ships )
			{
				s_ships[ship.key] = ship;
			}
		}
		if ( user_data.quests != null )
		{
			foreach ( SvQuestAllData quest in user_data.quests )
			{
				s_quests[quest.quest_id] = quest;
			}
		}
		if ( user_data.soldiers != null )
		{
			foreach ( SvSoldierTeamObj soldier in user_data.soldiers )
			{
				if ( soldier.hero != null )
				{
					s_soldiers[soldier.hero.user_hero_id] = soldier;
					s_heroes[soldier.hero.user_hero_id] = soldier.hero;
				}
				if ( soldier.crew_list != null )
				{
					foreach ( SvUserCrewData crew in soldier.crew_list )
					{
						s_crews[crew.user_crew_id] = crew;
					}
				}
			}
		}
		SetGvGDecks( user_data.gvg_decks, all );
		SetFriends( user_data.friends, user_data.friend, all );
		SetHomeData( user_data, all );
		SetUnitData( user_data, all );
		SetShopUserData( user_data, all );
		if ( user_data.campaign != null || all )
		{
			s_campaign = new List<SvCampaignData>( user_data.campaign ?? new SvCampaignData[0] );
		}
	}
}
