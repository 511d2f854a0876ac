/*
 * Carries the state a map scene starts from: whether it returns from a battle and of which kind,
 * which quest to open on arrival, hard-mode achievement data and color bonuses. MapUI reads
 * m_hard_achievement and writes the open-quest fields before changing scenes. Fields the
 * constructor skips keep their C# defaults: false, 0 or null.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapStartData
{
	public bool							m_is_battle_return;
	public bool							m_is_battle_cleared;
	public long							m_quest_battle_id;
	public bool							m_is_pvp_battle;
	public bool							m_is_ga_battle;
	public bool							m_is_revenge_battle;
	public bool							m_is_guild_chain_battle;
	public bool							m_is_gvg_chain_battle;
	public int							m_pvp_user_id;
	public long							m_revenge_battle_id;

	public bool							m_is_open_quest;
	public int							m_open_quest_area;
	public int							m_open_quest_hub;
	public int							m_open_quest_id;

	public SvAchievement				m_hard_achievement;

	public int							m_gvg_location;
	public int							m_bonus_color_type;
	public Dictionary<int, float>		m_color_bonus	= new Dictionary<int, float>();
	public bool							m_is_quest_raid;

	public MapStartData()
	{
		m_is_battle_return	= false;
		m_is_pvp_battle		= false;
		m_is_ga_battle		= false;
		m_is_guild_chain_battle		= false;
		m_is_gvg_chain_battle		= false;
		m_bonus_color_type	= 0;
		m_is_quest_raid		= false;
	}
}
