/// <summary>
/// Holds one guild's side of the GvG map. GvGMap reads map_name, locations and defenders to load
/// assets and build symbols and ship icons, and IsPlayersGuild tells it which side is shown. The
/// arrays are the response's own arrays, not copies.
/// </summary>
public class GvGGuildDataWork {
	public SvGvGLocation[]	locations;
	public SvGvGDefender[]	defenders;
	public SvGvgMember[]	members;
	public string			map_name;

	int						point_denominator;
	int						point_numerator;
	int						repeat_count;

	int						guild_id;
	string					guild_name;

	public GvGGuildDataWork( SvGvGGuild guild_data, string map_name, bool is_players_guild ){
		this.IsPlayersGuild	  = is_players_guild;
		this.guild_name       = guild_data.guild_name;
		this.locations        = guild_data.locations;
		this.defenders        = guild_data.defenders;
		this.members          = guild_data.members;
		this.map_name         = map_name;
		// Point fraction and repeat count come straight from the server record; GvGMain compares
		// MySide's RepeatCount across reloads.
		this.point_denominator= guild_data.point_denominator;
		this.point_numerator  = guild_data.point_numerator;
		this.repeat_count     = guild_data.repeat_count;
		this.guild_id		  = guild_data.guild_id;
	}

	public bool IsPlayersGuild	{ get; private set; }
	public string GuildName		{
		get{ return guild_name; }
	}
	public int PointDenominator{
		get{ return point_denominator; }
	}
	public int PointNumerator {
		get{ return point_numerator; }
	}
	public int RepeatCount {
		get{ return repeat_count; }
	}
	public int GuildID{
		get{ return guild_id; }
	}
}
