using System.Collections.Generic;

/// <summary>
/// The player's login bonus flags as the game server last sent them, the shop offers by id, the heroes
/// and crew that a draw or a purchase brings, and the user data held back (pooled) while a draw's
/// reveal plays, to be taken in once it ends.
/// </summary>
public partial class UserDataManager
{
	static int s_login_bonus;
	static int s_special_login_bonus;
	static List<UserData> s_user_data_pool = new List<UserData>();

	/// <summary>
	/// 1 (MenuManager.LOGIN_BONUS_TYPE.DEFAULT) while today's login bonus waits to be fetched.
	/// </summary>
	public static int LoginBonus
	{
		get { return s_login_bonus; }
	}

	/// <summary>
	/// 1 while the special (event) login bonus waits to be fetched.
	/// </summary>
	public static int SpecialLoginBonus
	{
		get { return s_special_login_bonus; }
	}

	/// <summary>
	/// The shop offers held (GetOffer's), by their uniq_id.
	/// </summary>
	public static Dictionary<long, SvUserCpShopOfferItem> CpShopOffer
	{
		get
		{
			var offers = new Dictionary<long, SvUserCpShopOfferItem>();
			foreach ( SvUserCpShopOfferItem offer in s_offers )
			{
				offers[offer.uniq_id] = offer;
			}
			return offers;
		}
	}

	public static void SetDownUserLoginBonusFlag()
	{
		s_login_bonus = 0;
	}

	public static void SetDownUserSpecialLoginBonusFlag()
	{
		s_special_login_bonus = 0;
	}

	public static void RemoveCpShopOfferData( long uniq_id )
	{
		s_offers = System.Array.FindAll( s_offers, o => o.uniq_id != uniq_id );
	}

	/// <summary>
	/// Adds a hero, with the crew on board (or none), or replaces it; no hero (the intro's sample data
	/// of a player who drew none) adds nothing.
	/// </summary>
	public static void InsertHero( SvUserHeroData hero, SvUserCrewData[] crew_list = null )
	{
		if ( hero == null )
		{
			return;
		}
		var soldier = new SvSoldierTeamObj();
		soldier.hero = hero;
		soldier.crew_list = crew_list ?? new SvUserCrewData[0];
		s_soldiers[hero.user_hero_id] = soldier;
		s_heroes[hero.user_hero_id] = hero;
		foreach ( SvUserCrewData crew in soldier.crew_list )
		{
			s_crews[crew.user_crew_id] = crew;
		}
	}

	/// <summary>
	/// Adds a crew member, or replaces it.
	/// </summary>
	public static void InsertCrew( SvUserCrewData crew )
	{
		s_crews[crew.user_crew_id] = crew;
	}

	/// <summary>
	/// The user data held back, oldest first.
	/// </summary>
	public static List<UserData> GetUserDataPool()
	{
		return s_user_data_pool;
	}

	/// <summary>
	/// Holds a reply's user data back until ApplyUserDataPool.
	/// </summary>
	public static void AddUserDataPool( UserData user_data )
	{
		s_user_data_pool.Add( user_data );
	}

	/// <summary>
	/// Takes in the user data held back, oldest first, and empties the pool.
	/// </summary>
	public static void ApplyUserDataPool()
	{
		var pool = s_user_data_pool;
		s_user_data_pool = new List<UserData>();
		foreach ( UserData user_data in pool )
		{
			SetUserData( user_data );
		}
	}

	/// <summary>
	/// The login bonus flags come with the whole of the player's data.
	/// </summary>
	static void SetShopUserData( UserData user_data, bool all )
	{
		if ( all )
		{
			s_login_bonus = user_data.login_bonus;
			s_special_login_bonus = user_data.special_login_bonus;
		}
	}
}
