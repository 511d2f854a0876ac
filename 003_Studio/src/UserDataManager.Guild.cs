/// <summary>
/// The player's own guild member row (user_guild_data), as the game server last sent it: the
/// guild the player is in (0 for none) and the player's own user id.
/// </summary>
public partial class UserDataManager
{
	static SvGuildMember s_user_guild_data = new SvGuildMember();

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
}
