/// <summary>
/// Wraps one user crew record and exposes its stats, with crew type, unit type and growth type read
/// from the base crew list entry for its crew id. Set stores the record, fills the owned
/// CrewVisual, looks up that base entry and copies the three skill ids into a new array. Every
/// property therefore reads data fixed at the last Set call.
/// </summary>
public class CrewWork
{
	private SvUserCrewData user_data;

	private SvCrewData sv_data;

	private int[] skills;

	private CrewVisual visual = new CrewVisual();

	public long UserCrewId
	{
		get
		{
			return user_data.user_crew_id;
		}
	}

	public long UserHeroId
	{
		get
		{
			return user_data.user_hero_id;
		}
	}

	public int CrewId
	{
		get
		{
			return user_data.crew_id;
		}
	}

	public int CrewType
	{
		get
		{
			return sv_data.crew_type_id;
		}
	}

	public int UnitType
	{
		get
		{
			return sv_data.unit_type_id;
		}
	}

	public int Level
	{
		get
		{
			return user_data.level;
		}
	}

	public int Atk
	{
		get
		{
			return user_data.atk;
		}
	}

	public int Hp
	{
		get
		{
			return user_data.hp;
		}
	}

	public int CannonAtk
	{
		get
		{
			return user_data.cannon_skill;
		}
	}

	public int CannonAtkSpd
	{
		get
		{
			return user_data.cannon_interval;
		}
	}

	public string Name
	{
		get
		{
			return user_data.name;
		}
	}

	public CrewVisual Visual
	{
		get
		{
			return visual;
		}
	}

	public int GrowthType
	{
		get
		{
			return sv_data.growth_type;
		}
	}

	public int Rarity
	{
		get
		{
			return user_data.rarity;
		}
	}

	public int[] Skills
	{
		get
		{
			return skills;
		}
	}

	public CrewWork(long user_crew_id)
	{
		Set(user_crew_id);
	}

	public CrewWork(SvUserCrewData user_data)
	{
		Set(user_data);
	}

	public void Set(long user_crew_id)
	{
		// An id missing from UserDataManager.Crews falls back to a default-constructed record, so
		// the base crew lookup then uses that record's default crew_id.
		if (UserDataManager.Crews.ContainsKey(user_crew_id))
		{
			SvUserCrewData user_data = UserDataManager.Crews[user_crew_id];
			Set(user_data);
		}
		else
		{
			Set(new SvUserCrewData());
		}
	}

	public void Set(SvUserCrewData user_data)
	{
		this.user_data = user_data;
		visual.Set(user_data);
		sv_data = BaseDataManager.GetBaseData().crewList[user_data.crew_id];
		skills = new int[3] { user_data.skill1_id, user_data.skill2_id, user_data.skill3_id };
	}

	private void ForTest()
	{
	}
}
