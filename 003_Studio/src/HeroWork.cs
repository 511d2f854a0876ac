/// <summary>
/// Gathers one hero's display data: stats and flags come from a user hero record or from explicit
/// values, while base, client, unlock and personal table rows are looked up by hero id. The table
/// lookups and the name run only while cl_data is still null. A later Set with another hero id
/// therefore keeps the first hero's tables and replaces only stats, awakening and nickname. Refresh
/// re-reads the user record by its id from UserDataManager.Heroes.
/// </summary>
public class HeroWork
{
	private SvUserHeroData user_data;

	private SvHeroData sv_data;

	private ClHeroData cl_data;

	private SvUnlockData unlock_data;

	private SvHeroPersonalData personal_data;

	private string name;

	private string nickname;

	private bool is_awoken;

	private int level;

	private int atk;

	private int hp;

	private bool is_leader;

	private int rarity;

	private int job_level;

	private bool is_rental;

	public long UserHeroId
	{
		get
		{
			// Instances built from explicit values have no user record and report 0 here.
			if (user_data != null)
			{
				return user_data.user_hero_id;
			}
			return 0L;
		}
	}

	public int HeroId
	{
		get
		{
			return cl_data.key.id;
		}
	}

	public int CharaId
	{
		get
		{
			return cl_data.character_id;
		}
	}

	public int Level
	{
		get
		{
			return level;
		}
	}

	public int TotalAtk
	{
		get
		{
			return atk;
		}
	}

	public int TotalHp
	{
		get
		{
			return hp;
		}
	}

	public string Name
	{
		get
		{
			return name;
		}
	}

	public string Nickname
	{
		get
		{
			return nickname;
		}
	}

	public bool IsAwoken
	{
		get
		{
			return is_awoken;
		}
	}

	public int PersonalId
	{
		get
		{
			return personal_data.id;
		}
	}

	public int UnitType
	{
		get
		{
			return cl_data.unit_type_id;
		}
	}

	public bool IsLeader
	{
		get
		{
			return is_leader;
		}
	}

	public int Rarity
	{
		get
		{
			return rarity;
		}
	}

	public int JobLevel
	{
		get
		{
			return job_level;
		}
	}

	public bool IsRental
	{
		get
		{
			return is_rental;
		}
	}

	public HeroWork(long user_hero_id)
	{
		Set(user_hero_id);
	}

	public HeroWork(SvUserHeroData user_data)
	{
		Set(user_data);
	}

	public HeroWork(int hero_id, int rarity, int level, int atk, int hp, int job_level)
	{
		Set(hero_id, rarity, level, atk, hp, job_level);
	}

	public string LogMessage()
	{
		return string.Format("UserId:{0} HeroId:{1} Name:{2}", UserHeroId, HeroId, Name);
	}

	public void Set(long user_hero_id)
	{
		// Indexes the dictionary directly, so the id must already be present in
		// UserDataManager.Heroes.
		SvUserHeroData heroData = UserDataManager.Heroes[user_hero_id];
		Set(heroData);
	}

	public void Set(SvUserHeroData user_data)
	{
		this.user_data = user_data;
		is_leader = user_data.is_leader == 1;
		is_rental = HeroUtil.IsRental(user_data);
		Set(user_data.hero_id, user_data.rarity, user_data.level, user_data.atk, user_data.hp, user_data.job_level);
	}

	public void Set(int hero_id, int rarity, int level, int atk, int hp, int job_level)
	{
		// cl_data doubles as the loaded flag; ForTest sets it to an empty row, which makes this
		// block skip every lookup.
		if (!HasData())
		{
			sv_data = BaseDataManager.GetBaseData().heroList[hero_id];
			cl_data = DataTableManager.GetData<ClHeroData>(hero_id);
			unlock_data = UserDataManager.GetUnlockData(6, hero_id);
			personal_data = BaseDataManager.GetBaseData().heroPersonalList[sv_data.personal_id];
			name = HeroUtil.GetName(sv_data.id);
		}
		// Without an unlock row is_awoken keeps its previous value; param_0 must parse as an
		// integer or int.Parse throws, and the value 2 marks the hero awoken.
		if (unlock_data != null)
		{
			int num = int.Parse(unlock_data.param_0);
			is_awoken = num == 2;
		}
		this.atk = atk;
		this.hp = hp;
		this.level = level;
		this.rarity = rarity;
		this.job_level = job_level;
		nickname = HeroUtil.GetNickname(HeroId);
	}

	public void Refresh()
	{
		if (user_data != null)
		{
			Set(user_data.user_hero_id);
		}
	}

	private bool HasData()
	{
		return cl_data != null;
	}

	private void ForTest()
	{
		cl_data = new ClHeroData();
	}

	public string GetTexturePath(CharacterData.CHARA_TEX_SIZE size)
	{
		return HeroUtil.GetTexturePath(HeroId, size);
	}
}
