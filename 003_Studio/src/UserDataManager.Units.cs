using System.Collections.Generic;

/// <summary>
/// The player's unlock records (by item category and id), the sortie decks (by deck type), the
/// CP shop offers, and the ship equipment updates, as the game server last sent them.
/// </summary>
public partial class UserDataManager
{
	static Dictionary<int, Dictionary<int, SvUnlockData>> s_unlocks = new Dictionary<int, Dictionary<int, SvUnlockData>>();
	static Dictionary<int, List<SvDeckData>> s_deck_list = new Dictionary<int, List<SvDeckData>>();
	static SvUserCpShopOfferItem[] s_offers = new SvUserCpShopOfferItem[0];

	/// <summary>
	/// The sortie decks, by deck type, each list in the order of the decks' index.
	/// </summary>
	public static Dictionary<int, List<SvDeckData>> DeckList
	{
		get { return s_deck_list; }
	}

	/// <summary>
	/// The unlock record of that item category and id, or null while it is locked.
	/// </summary>
	public static SvUnlockData GetUnlockData( int category, int id )
	{
		Dictionary<int, SvUnlockData> unlocks;
		SvUnlockData unlock;
		if ( s_unlocks.TryGetValue( category, out unlocks ) && unlocks.TryGetValue( id, out unlock ) )
		{
			return unlock;
		}
		return null;
	}

	/// <summary>
	/// The offers shown at that place (place_id).
	/// </summary>
	public static SvUserCpShopOfferItem[] GetOffer( InsertionPlaceDef place )
	{
		return System.Array.FindAll( s_offers, o => o.place_id == (int)place );
	}

	/// <summary>
	/// Puts the equipment in the place of the one with its user_ship_obj_id on that ship.
	/// </summary>
	public static void UpdateShipobj( SvShipObjectOne obj, long user_ship_id )
	{
		SvShipAllData ship;
		if ( !s_ships.TryGetValue( user_ship_id, out ship ) || ship.objdata == null )
		{
			return;
		}
		for ( int i = 0; i < ship.objdata.Length; ++i )
		{
			if ( ship.objdata[i].user_ship_obj_id == obj.user_ship_obj_id )
			{
				ship.objdata[i] = obj;
			}
		}
	}

	/// <summary>
	/// Takes in the unlocks, decks and offers of a user_data; with all true they replace those held,
	/// else the decks of each type sent replace that type's.
	/// </summary>
	static void SetUnitData( UserData user_data, bool all )
	{
		if ( all )
		{
			s_unlocks.Clear();
			s_deck_list.Clear();
		}
		if ( user_data.unlocks != null )
		{
			foreach ( SvUnlockData unlock in user_data.unlocks )
			{
				Dictionary<int, SvUnlockData> unlocks;
				if ( !s_unlocks.TryGetValue( unlock.item_category, out unlocks ) )
				{
					unlocks = new Dictionary<int, SvUnlockData>();
					s_unlocks.Add( unlock.item_category, unlocks );
				}
				unlocks[unlock.item_id] = unlock;
			}
		}
		if ( user_data.decks != null )
		{
			foreach ( SvDeckData deck in user_data.decks )
			{
				s_deck_list.Remove( deck.type );
			}
			foreach ( SvDeckData deck in user_data.decks )
			{
				List<SvDeckData> decks;
				if ( !s_deck_list.TryGetValue( deck.type, out decks ) )
				{
					decks = new List<SvDeckData>();
					s_deck_list.Add( deck.type, decks );
				}
				decks.Add( deck );
				decks.Sort( ( a, b ) => a.index - b.index );
			}
		}
		if ( user_data.offers != null || all )
		{
			s_offers = user_data.offers ?? new SvUserCpShopOfferItem[0];
		}
	}
}
