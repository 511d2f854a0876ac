/// <summary>
/// Read-only view that joins a guild member's record with that member's defender placement. Each
/// property reads through to the wrapped objects on every access, so it reflects later changes to
/// them and throws if either was passed as null.
/// </summary>
public class GvgDefenderWork {
	SvGvgMember member;
	SvGvGDefender defender;

	public GvgDefenderWork( SvGvgMember member, SvGvGDefender defender ){
		this.member		= member;
		this.defender	= defender;
	}

	public string	Name   { get { return this.member.name; } }
	public int		UserId { get { return this.member.user_id; } }
	public int		GuildId{ get { return this.member.guild_id; } }
	public int		LocationId {
		get{ return this.defender.location_id; }
	}
	public int		Order {
		get{ return this.defender.order; }
	}
	public string	ShipTexture {
		get{ return this.defender.ship_tex; }
	}
	public string	SinkTextuer {
		get{ return this.defender.sink_tex; }
	}
	public int		StaminaMax {
		get{ return this.member.stamina_max; }
	}
	public int		StaminaCrnt {
		get{ return this.member.stamina_crnt; }
	}
}
