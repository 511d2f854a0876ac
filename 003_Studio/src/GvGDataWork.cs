/// <summary>
/// Builds the per-phase view of a GvG map response: it wraps both guilds, converts the attack logs
/// and copies phase timing and the current user's stamina. GvGMain creates one after each
/// successful map request and reads the phase ID, times and BGM from it to choose which side to
/// show.
/// </summary>
public class GvGDataWork {

	GvGGuildDataWork		my_guild;
	GvGGuildDataWork		enemy_guild;
	SvGvGMap				map_data;
	GvgAttackLogWork[]		gvg_map_update_works;
	int						phase_id;
	long					start_time;
	long					end_time;
	long					last_access;
	string					defence_map_name;	
	string					attack_map_name;

	public GvGDataWork( GameGvgMapResponse resp ){
		this.my_guild			= new GvGGuildDataWork( resp.my_guild, resp.map_data.defence_map_tex, true );
		// The player's guild is paired with the defence map texture and the enemy with the attack
		// map texture; that name later selects the map prefab GvGMap loads.
		this.enemy_guild		= new GvGGuildDataWork( resp.enmy_guild, resp.map_data.attack_map_tex, false );
		// Without logs MapUpdateWorks stays null, and callers receive it as null.
		if( resp.map_logs != null ){
			this.gvg_map_update_works= new GvgAttackLogWork[resp.map_logs.Length];
			for( int i = 0; i < this.gvg_map_update_works.Length; i++ ){
				this.gvg_map_update_works[i] = new GvgAttackLogWork( resp.map_logs[i] );
			}
		}

		this.map_data			= resp.map_data;
		this.phase_id			= resp.phase_id;
		this.start_time			= resp.start_time;
		this.end_time			= resp.end_time;
		this.last_access		= resp.last_gvg_access;

		// Stamina stays 0 when the current user is not among my_guild's members.
		if( resp.my_guild.members != null ){
			foreach( var member in resp.my_guild.members ){
				if( UserDataManager.UserID == member.user_id ){
					this.GvgStaminaMax = member.stamina_max;
					this.GvgStaminaCrnt= member.stamina_crnt;
				}
			}
		}
	}

	public GvGGuildDataWork		MySide {
		get{ return this.my_guild; }
	}

	public GvGGuildDataWork		EnemySide{
		get{ return this.enemy_guild; }
	}

	public GvgAttackLogWork[]	MapUpdateWorks{
		get{ return this.gvg_map_update_works;	}
	}

	public int					PhaseId{
		get{ return this.phase_id; }
	}

	public long					PhaseStartTime{
		get{ return this.start_time; }
	}
	
	public long					PhaseEndTime{
		get{ return this.end_time; }
	}

	public long LastAccessTime{
		get{ return this.last_access; }
	}

	public string				Bgm {
		// Phase 1 gives the provision track, 2 the battle track and 3 the result track; any other
		// phase, including 0, yields an empty string.
		get{
			if( this.phase_id == 1 ){
				return this.map_data.provision_bgm;
			}else if( this.phase_id == 2 ){
				return this.map_data.battle_bgm;
			}else if( this.phase_id == 3 ) {
				return this.map_data.result_bgm;
			}

			return string.Empty;
		}
	}

	public int 	GvgStaminaCrnt { get; set; }
	public int 	GvgStaminaMax { get; set; }

}
