using System;
using UnityEngine;

/// <summary>
/// A guild's profile as a screen shows it: name, mood (attribute), level condition, rookie and
/// approval settings (1 on, 2 off), comment, and its leader with the leader's hero and ship icons,
/// power and the creation time. GuildProfile only shows it; GuildProfileEditable edits it.
/// </summary>
public class GuildProfileBase : MonoBehaviour
{
	[SerializeField] protected UILabel m_label_guild_name;
	[SerializeField] protected UILabel m_label_attribute;
	[SerializeField] protected UILabel m_label_level_condition;
	[SerializeField] protected UILabel m_label_comment;
	[SerializeField] private UILabel m_label_leader_name;
	[SerializeField] private UILabel m_label_leader_level;
	[SerializeField] private UILabel m_label_power;
	[SerializeField] private UILabel m_label_create_time;
	[SerializeField] private GameObject m_hero_icon_root;
	[SerializeField] private GameObject m_ship_icon_root;

	private string m_leader_name;
	private int m_leader_level;
	private int m_power;
	private long m_create_time;

	public string GuildName { get; set; }
	public int Attribute { get; set; }
	public int LevelCondition { get; set; }
	public int RookieCondition { get; set; }
	public int ApproveStatus { get; set; }
	public string Comment { get; set; }

	public HeroIcon HeroIcon { get; private set; }
	public ShipIcon ShipIcon { get; private set; }

	/// <summary>
	/// The player's hero and ship shown in the icons (CreateHeroIcon, CreateShipIcon); -1 for none.
	/// </summary>
	public long UserHeroID { get; private set; }
	public long UserShipID { get; private set; }

	public string LeaderName
	{
		get { return m_leader_name; }
		set
		{
			m_leader_name = value;
			SetLabel(m_label_leader_name, value);
		}
	}

	public int LeaderLevel
	{
		get { return m_leader_level; }
		set
		{
			m_leader_level = value;
			SetLabel(m_label_leader_level, value.ToString());
		}
	}

	public int Power
	{
		get { return m_power; }
		set
		{
			m_power = value;
			SetLabel(m_label_power, value.ToString());
		}
	}

	/// <summary>
	/// Milliseconds, in the units of TimeManager.CurrentTime.
	/// </summary>
	public long CreateTime
	{
		get { return m_create_time; }
		set
		{
			m_create_time = value;
			SetLabel(m_label_create_time, DateTimeOffset.FromUnixTimeMilliseconds(value).LocalDateTime.ToString("yyyy/MM/dd"));
		}
	}

	protected void Awake()
	{
		UserHeroID = -1;
		UserShipID = -1;
	}

	public virtual void SetDefaultValue(string guild_name, int attribute, int level_condition, int rookie_condition, int approve_status, string comment, int max_len_comment = 156)
	{
		GuildName = guild_name;
		Attribute = attribute;
		LevelCondition = level_condition;
		RookieCondition = rookie_condition;
		ApproveStatus = approve_status;
		Comment = comment;
		SetLabel(m_label_guild_name, guild_name);
		SetLabel(m_label_attribute, GuildDef.ATTRIBUTE.ContainsKey(attribute) ? GuildDef.ATTRIBUTE[attribute] : string.Empty);
		SetLabel(m_label_level_condition, GuildDef.LEVEL_CONDITION.ContainsKey(level_condition) ? GuildDef.LEVEL_CONDITION[level_condition] : string.Empty);
		SetLabel(m_label_comment, comment);
	}

	/// <summary>
	/// Shows a guild as the server holds it: its profile, its leader and the power of all members.
	/// </summary>
	public void SetGuildData(SvGuildData guild_data)
	{
		SvGuildProfile profile = guild_data.guild_profile;
		SetDefaultValue(profile.guild_name, profile.attribute, profile.level_condition, profile.rookie_condition, profile.approve_status, profile.comment);
		SvGuildMember leader = GuildUtil.GetLeader(guild_data.guild_member);
		SetLeader(leader);
		Power = GuildUtil.GetGuildPower(guild_data.guild_member);
		CreateTime = guild_data.guild_header.create_time;
	}

	/// <summary>
	/// Shows the leader's name, level, hero and ship.
	/// </summary>
	protected void SetLeader(SvGuildMember leader)
	{
		LeaderName = leader.user_name;
		LeaderLevel = leader.user_level;
		HeroIcon icon = NewHeroIcon();
		icon.SetHeroGuild(leader.hero_id, leader.hero_level, leader.hero_rarity, leader.hero_job_level, HeroUtil.IsAwoken((HeroAwakeningTypeDef)leader.hero_awakening_type), leader.roll_status, 0, 0f, false);
		ShipIcon ship = NewShipIcon();
		ship.SetShip(leader.ship_id, leader.ship_level, false);
	}

	/// <summary>
	/// Shows the player's hero (by user hero id; -1 or an unknown id shows none) with the given
	/// guild role.
	/// </summary>
	public void CreateHeroIcon(long user_hero_id, int roll_status)
	{
		HeroIcon icon = NewHeroIcon();
		SvUserHeroData hero;
		if (UserDataManager.Heroes.TryGetValue(user_hero_id, out hero))
		{
			UserHeroID = user_hero_id;
			icon.SetHeroGuild(hero.hero_id, hero.level, hero.rarity, hero.job_level, HeroUtil.IsAwoken((HeroAwakeningTypeDef)hero.awakening_type), roll_status, 0, 0f, true);
		}
		else
		{
			UserHeroID = -1;
			icon.SetNone();
		}
	}

	/// <summary>
	/// Shows the player's ship (by user ship id; -1 or an unknown id shows none).
	/// </summary>
	public void CreateShipIcon(long user_ship_id)
	{
		ShipIcon icon = NewShipIcon();
		SvShipAllData ship;
		if (UserDataManager.Ships.TryGetValue(user_ship_id, out ship))
		{
			UserShipID = user_ship_id;
			icon.SetShip(ship, true);
		}
		else
		{
			UserShipID = -1;
		}
	}

	/// <summary>
	/// The power of the player's hero and ship shown in the icons.
	/// </summary>
	public void CalcFightingPower()
	{
		SvUserHeroData hero;
		SvShipAllData ship;
		UserDataManager.Heroes.TryGetValue(UserHeroID, out hero);
		UserDataManager.Ships.TryGetValue(UserShipID, out ship);
		Power = FightingPower.CalcFightingPower(ship, hero);
	}

	HeroIcon NewHeroIcon()
	{
		if (HeroIcon == null)
		{
			HeroIcon = HeroIcon.Create();
			PlaceIcon(HeroIcon.gameObject, m_hero_icon_root);
		}
		return HeroIcon;
	}

	ShipIcon NewShipIcon()
	{
		if (ShipIcon == null)
		{
			ShipIcon = ShipIcon.Create();
			PlaceIcon(ShipIcon.gameObject, m_ship_icon_root);
		}
		return ShipIcon;
	}

	static void PlaceIcon(GameObject icon, GameObject root)
	{
		if (root == null)
		{
			return;
		}
		icon.transform.parent = root.transform;
		icon.transform.localPosition = Vector3.zero;
		icon.transform.localScale = Vector3.one;
	}

	protected static void SetLabel(UILabel label, string text)
	{
		if (label != null)
		{
			label.text = text ?? string.Empty;
		}
	}
}
