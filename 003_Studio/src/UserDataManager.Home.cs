using System.Collections.Generic;

/// <summary>
/// The home port's part of the player's data: the landmarks, the producers, the sea areas, the
/// badge flags, the expedition, the rankings and the GvG message, as the server last sent them.
/// </summary>
public partial class UserDataManager
{
	static Dictionary<long, SvLandmarkAllData> s_landmarks = new Dictionary<long, SvLandmarkAllData>();
	static Dictionary<int, SvProductAllData> s_products = new Dictionary<int, SvProductAllData>();
	static Dictionary<int, bool> s_areas = new Dictionary<int, bool>();
	static Dictionary<RankingCountTypeDef, SvUserCurrentRanking> s_current_ranking = new Dictionary<RankingCountTypeDef, SvUserCurrentRanking>();
	static int s_new_badge_flags = 0;
	static SvExpedition s_expedition = new SvExpedition();
	static SvGvGPublicityData s_gvg_publicity_data = null;

	/// <summary>
	/// The landmarks, by user landmark id.
	/// </summary>
	public static Dictionary<long, SvLandmarkAllData> Landmarks
	{
		get { return s_landmarks; }
	}

	/// <summary>
	/// The producers of the home port, by their type (RESOURCE_TYPE).
	/// </summary>
	public static Dictionary<int, SvProductAllData> Products
	{
		get { return s_products; }
	}

	/// <summary>
	/// The sea areas, by area id: true when opened (the server's areas), false when listed but
	/// closed.
	/// </summary>
	public static Dictionary<int, bool> Areas
	{
		get { return s_areas; }
	}

	/// <summary>
	/// The rankings the player stands in now, by what they count.
	/// </summary>
	public static Dictionary<RankingCountTypeDef, SvUserCurrentRanking> CurrentRanking
	{
		get { return s_current_ranking; }
	}

	/// <summary>
	/// The news badges as bits (NewBadgeFlags).
	/// </summary>
	public static int NewBadgeFlags
	{
		get { return s_new_badge_flags; }
		set { s_new_badge_flags = value; }
	}

	public static SvExpedition Expedition
	{
		get { return s_expedition; }
	}

	public static SvGvGPublicityData GvGPublicityData
	{
		get { return s_gvg_publicity_data; }
	}

	/// <summary>
	/// True when the badge of that bit (a NewBadgeFlags, SimBadge... value) is lit.
	/// </summary>
	public static bool IsBadgeValid( System.Enum badge )
	{
		return ( s_new_badge_flags & System.Convert.ToInt32( badge ) ) != 0;
	}

	public static void SetUserCp( SvUserCP cp )
	{
		if ( cp != null )
		{
			s_cp = cp;
		}
	}

	/// <summary>
	/// Takes in the items of a reply, each replacing the one of its category and id.
	/// </summary>
	public static void SetUserItems( SvItemData[] items )
	{
		SetUserData( new UserData { items = items } );
	}

	static void SetHomeData( UserData user_data, bool all )
	{
		if ( all )
		{
			s_landmarks.Clear();
			s_products.Clear();
			s_current_ranking.Clear();
			s_new_badge_flags = user_data.new_badge_flags;
		}
		if ( user_data.landmarks != null )
		{
			foreach ( SvLandmarkAllData landmark in user_data.landmarks )
			{
				s_landmarks[landmark.user_landmark_id] = landmark;
			}
		}
		if ( user_data.products != null )
		{
			foreach ( SvProductAllData product in user_data.products )
			{
				s_products[product.type] = product;
			}
		}
		if ( user_data.areas != null )
		{
			// The areas the server sends are open; the whole data drops the areas it no longer
			// holds.
			if ( all )
			{
				foreach ( int area in new List<int>( s_areas.Keys ) )
				{
					if ( System.Array.IndexOf( user_data.areas, area ) < 0 )
					{
						s_areas.Remove( area );
					}
				}
			}
			foreach ( int area in user_data.areas )
			{
				s_areas[area] = true;
			}
		}
		if ( user_data.ranking != null )
		{
			foreach ( SvUserCurrentRanking ranking in user_data.ranking )
			{
				s_current_ranking[(RankingCountTypeDef)ranking.id] = ranking;
			}
		}
		if ( user_data.expedition != null )
		{
			s_expedition = user_data.expedition;
		}
		if ( user_data.gvg_pub != null )
		{
			s_gvg_publicity_data = user_data.gvg_pub;
		}
	}
}
