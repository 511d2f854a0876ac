using System.Collections.Generic;

/// <summary>
/// The player's own guild member row (user_guild_data), as the game server last sent it: the
/// guild the player is in (0 for none) and the player's own user id; and the player's GvG defence
/// decks (gvg_decks).
/// </summary>
public partial class UserDataManager
{
	static SvGuildMember s_user_guild_data = new SvGuildMember();
	static Dictionary<int, Dictionary<int, SvGvGDefenseDeckListData>> s_gvg_deck_list = new Dictionary<int, Dictionary<int, SvGvGDefenseDeckListData>>();

	public static SvGuildMember UserGuildData
	{
		get { return s_user_guild_data; }
	}

	/// <summary>
	/// The guild the player is in; 0 when in none.
	/// </summary>
	public static int GuildID
	{
		get { return s_user_guild_data.guild_id; }
	}

	/// <summary>
	/// The player's user id, which the server sends in the player's own guild member row.
	/// </summary>
	public static int UserID
	{
		get { return s_user_guild_data.user_id; }
	}

	public static void SetUserGuildData( SvGuildMember user_guild_data )
	{
		if ( user_guild_data == null )
		{
			return;
		}
		s_user_guild_data = user_guild_data;
	}

	/// <summary>
	/// The GvG defence decks, by location id and then by the deck's index (1 or 2).
	/// </summary>
	public static Dictionary<int, Dictionary<int, SvGvGDefenseDeckListData>> GvGDeckList
	{
		get { return s_gvg_deck_list; }
	}

	/// <summary>
	/// Takes in the gvg_decks of a user_data; with all true they replace the decks held.
	/// </summary>
	static void SetGvGDecks( SvGvGDefenseDeckListData[] gvg_decks, bool all )
	{
		if ( all )
		{
			s_gvg_deck_list.Clear();
		}
		if ( gvg_decks == null )
		{
			return;
		}
		foreach ( SvGvGDefenseDeckListData deck in gvg_decks )
		{
			Dictionary<int, SvGvGDefenseDeckListData> decks;
			if ( !s_gvg_deck_list.TryGetValue( deck.location_id, out decks ) )
			{
				decks = new Dictionary<int, SvGvGDefenseDeckListData>();
				s_gvg_deck_list.Add( deck.location_id, decks );
			}
			decks[deck.index] = deck;
		}
	}

	/// <summary>
	/// Drops the GvG defence decks held for one location, once the server has cleared them.
	/// </summary>
	public static void ClearUserGvgDeck( int location_id )
	{
		s_gvg_deck_list.Remove( location_id );
	}

	/// <summary>
	/// Takes in campaigns that a reply brings (a guild command's campaign); each replaces the one
	/// held under its campaign_id. With all true they replace every campaign held.
	/// </summary>
	public static void SetUserCampaign( SvCampaignData[] campaigns, bool all )
	{
		if ( all )
		{
			s_campaign.Clear();
		}
		if ( campaigns == null )
		{
			return;
		}
		foreach ( SvCampaignData campaign in campaigns )
		{
			if ( campaign == null )
			{
				continue;
			}
			s_campaign.RemoveAll( c => c.campaign_id == campaign.campaign_id );
			s_campaign.Add( campaign );
		}
	}
}
