using System.Collections.Generic;

/// <summary>
/// The player's friends: the friend list and its summary as user_data brings them, and
/// the player's own friend code from GetUserData; the player's PvP and grand arena league data as
/// the league menu brings them; the fleet's sortie arrangement, saved and set from a deck.
/// </summary>
public partial class UserDataManager
{
	static Dictionary<int, SvFriendProfileData> s_friends = new Dictionary<int, SvFriendProfileData>();

	/// <summary>Friends and pending requests by user id (SvFriendProfileData.status tells them apart).</summary>
	public static Dictionary<int, SvFriendProfileData> Friends
	{
		get { return s_friends; }
	}

	public static SvFriendSummaryData FriendSummary { get; private set; }

	/// <summary>The code that other players search this player by.</summary>
	public static int FriendCode { get; set; }

	static void SetFriends( SvFriendProfileData[] friends, SvFriendSummaryData summary, bool all )
	{
		if ( friends != null || all )
		{
			s_friends.Clear();
			foreach ( SvFriendProfileData friend in friends ?? new SvFriendProfileData[0] )
			{
				s_friends[friend.user_id] = friend;
			}
		}
		if ( summary != null )
		{
			FriendSummary = summary;
		}
	}

	/// <summary>The player's PvP league (term, league, rank, point), from the league menu.</summary>
	public static SvUserLeagueData LeaguePvP { get; private set; }

	/// <summary>The player's grand arena league, from the league menu.</summary>
	public static SvUserLeagueData LeagueGA { get; private set; }

	public static void SetUserLeagueData( SvUserLeagueData pvp, SvUserLeagueData ga )
	{
		LeaguePvP = pvp;
		LeagueGA = ga;
	}

	/// <summary>The hero that leads the fleet (is_leader), or null when none does.</summary>
	public static SvUserHeroData LeaderUserHeroData
	{
		get
		{
			foreach ( SvUserHeroData hero in s_heroes.Values )
			{
				if ( hero.is_leader == 1 )
				{
					return hero;
				}
			}
			return null;
		}
	}

	/// <summary>
	/// The fleet's sortie as it stands: each ship with its sortie place (0 out of the sortie) and the
	/// hero aboard, to be put back with SetUserShipFromSortieShipData.
	/// </summary>
	public static List<SvSortieShipData> BackupUserShip()
	{
		List<SvSortieShipData> backup = new List<SvSortieShipData>();
		foreach ( SvShipAllData ship in s_ships.Values )
		{
			SvSortieShipData sortie = new SvSortieShipData();
			sortie.ship_id = ship.key;
			sortie.sortie_index = ship.sortie_index;
			foreach ( SvUserHeroData hero in s_heroes.Values )
			{
				if ( hero.user_ship_id == ship.key )
				{
					sortie.hero_id = hero.user_hero_id;
					break;
				}
			}
			backup.Add( sortie );
		}
		return backup;
	}

	/// <summary>
	/// Arranges the fleet as a deck holds it: the deck's ships take their sortie places and heroes,
	/// every other ship leaves the sortie. A null deck leaves every ship out.
	/// </summary>
	public static void SetUserShipFromSortieShipData( SvSortieShipData[] deck )
	{
		foreach ( SvShipAllData ship in s_ships.Values )
		{
			ship.sortie_index = -1;
			foreach ( SvSoldierTeamObj soldier in ship.soldiers ?? new SvSoldierTeamObj[0] )
			{
				SvUserHeroData on_board;
				if ( soldier?.hero != null && s_heroes.TryGetValue( soldier.hero.user_hero_id, out on_board ) )
				{
					RemoveHeroFromShip( ship.key, on_board );
				}
			}
		}
		if ( deck == null )
		{
			return;
		}
		foreach ( SvSortieShipData sortie in deck )
		{
			SvShipAllData ship;
			if ( sortie == null || !s_ships.TryGetValue( sortie.ship_id, out ship ) )
			{
				continue;
			}
			ship.sortie_index = sortie.sortie_index;
			SvUserHeroData hero;
			if ( sortie.hero_id != 0 && s_heroes.TryGetValue( sortie.hero_id, out hero ) )
			{
				InsertHeroToShip( ship.key, hero, null );
			}
		}
	}
}
