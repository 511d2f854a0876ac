/*
 * Answers questions about the guild-battle formations stored in UserDataManager.GvGDeckList:
 * whether a commander is in use, and which ship or commander ids are in use. Every method walks
 * the same three levels, from the location key to each formation's Value to that formation's deck
 * slots, and skips null slots. The "Other" variants leave out every slot of the one formation
 * whose location key and index both match the arguments, so a formation being edited does not
 * count against itself. The ship-id sets leave out mother ships, which are checked on the record
 * that UserDataManager.Ships holds for the slot's ship_id. The commander-id sets take every
 * non-null slot.
 */
using System.Collections.Generic;

/// <summary>
/// GvG関係Util
/// </summary>
public class GvGUtil
{
	/// <summary>
	/// 他編成陣に指定の司令官が設定されているかを返します
	/// location_id番目の陣、index番目の編成は除く
	/// </summary>
	public static bool IsSetOtherGvgDeckHero(long hero_id, int location_id, int index)
	{
		// An empty list gives false here, or an empty set in the methods below, without walking
		// anything.
		if (UserDataManager.GvGDeckList.Count == 0) {
			return false;
		}

		foreach(var w in UserDataManager.GvGDeckList) {
			foreach(var work in w.Value) {
				foreach( var ship in work.Value.deck ) {
					// 指定の編成は無視
					if (work.Value.index == index && w.Key == location_id) {
						// The exclusion needs both keys to match. For example, location_id 2 with
						// index 1 skips formation 1 of location 2 only, while formation 1 of
						// location 3 is still searched.
						continue;
					}
					if ( ship == null) continue;

					if (ship.hero_id == hero_id) {
						// The method returns at the first match, so the order of the walk does not
						// change the answer.
						return true;
					}
				}
			}
		}
		return false;
	}

		/// <summary>
		/// GVG編成の司令官IDが使われているかどうかを返します
		/// </summary>
		public static bool IsSetGvgDeckHero(long hero_id)
		{
			if (UserDataManager.GvGDeckList.Count == 0) {
				return false;
			}
			
			foreach(var w in UserDataManager.GvGDeckList) {
				foreach(var work in w.Value) {
					foreach( var ship in work.Value.deck ) {
						if ( ship == null) continue;
						
						if (ship.hero_id == hero_id) {
							return true;
						}
					}
				}
			}
			return false;
		}

	/// <summary>
	/// 他編成陣の艦IDリストを返す
	/// location_id番目の陣、index番目の編成は除く
	/// </summary>
	public static HashSet<long> OtherGvgDeckShipIdList(int location_id, int index)
	{
		HashSet<long> result = new HashSet<long>();

		if (UserDataManager.GvGDeckList.Count == 0) {
			return result;
		}
		
		foreach(var w in UserDataManager.GvGDeckList) {
			foreach(var work in w.Value) {
				foreach( var ship in work.Value.deck ) {
					// 指定の編成は無視
					if (work.Value.index == index && w.Key == location_id) {
						continue;
					}
					if ( ship == null) continue;
					// マザーは含めない
					if ( ShipUtil.IsMotherShip( UserDataManager.Ships[ship.ship_id].ship_id )) continue;

					// Because the result is a HashSet, a ship placed in two formations appears
					// only once.
					result.Add(ship.ship_id );
				}
			}
		}
		return result;
	}

		/// <summary>
		/// 他編成陣の指揮官IDリストを返す
		/// location_id番目の陣、index番目の編成は除く
		/// </summary>
		public static HashSet<long> OtherGvgDeckHeroIdList(int location_id, int index)
		{
			HashSet<long> result = new HashSet<long>();
			
			if (UserDataManager.GvGDeckList.Count == 0) {
				return result;
			}
			
			foreach(var w in UserDataManager.GvGDeckList) {
				foreach(var work in w.Value) {
					foreach( var ship in work.Value.deck ) {
						// 指定の編成は無視
						if (work.Value.index == index && w.Key == location_id) {
							continue;
						}
						if ( ship == null) continue;
						
						// Commander ids are not filtered, so every non-null slot adds its hero_id.
						result.Add(ship.hero_id );
					}
				}
			}
			return result;
		}

	/// <summary>
	/// 全編成陣の艦IDリストを返す
	/// </summary>
	public static HashSet<long> GvgDeckShipIdList()
	{
		HashSet<long> result = new HashSet<long>();
		
		if (UserDataManager.GvGDeckList.Count == 0) {
			return result;
		}
		
		foreach(var w in UserDataManager.GvGDeckList) {
			foreach(var work in w.Value) {
				foreach( var ship in work.Value.deck ) {
					if ( ship == null) continue;
					// マザーは含めない
					if ( ShipUtil.IsMotherShip( UserDataManager.Ships[ship.ship_id].ship_id )) continue;
					
					result.Add(ship.ship_id );
				}
			}
		}
		return result;
	}

	/// <summary>
	/// 全編成陣の指揮官IDリストを返す
	/// </summary>
	public static HashSet<long> GvgDeckHeroIdList()
	{
		HashSet<long> result = new HashSet<long>();
		
		if (UserDataManager.GvGDeckList.Count == 0) {
			return result;
		}
		
		foreach(var w in UserDataManager.GvGDeckList) {
			foreach(var work in w.Value) {
				foreach( var ship in work.Value.deck ) {
					if ( ship == null) continue;
					
					result.Add(ship.hero_id );
				}
			}
		}
		return result;
	}
	
}
