/*
 * Orders a player's crew members for a list: Sort stores a condition index, and CompareFunc then
 * compares two SvUserCrewData records by that condition. Each stat condition puts the larger value
 * first. On a tie it drops into the default branch, which groups by crew type from
 * BaseDataManager's crewList and then puts the larger user_crew_id first. The skill-bonus
 * conditions share CompareSkillParam, which reads one effect id per condition through CrewUtil.
 * Sort must run before CompareFunc is used, because the shared field chooses the branch.
 */
using UnityEngine;

public class SortListCrew
{
	/// <summary>
	/// Values are matched by their integer position, since Sort casts the caller's int straight to
	/// this enum, so reordering or inserting members changes which index picks which branch.
	/// </summary>
	public enum CrewSortCondition
	{
		SORT_CONDITTON_CREW_GOT = 0,
		SORT_CONDITION_CREW_TYPE,
		SORT_CONDITION_CREW_LEVEL,
		SORT_CONDITION_CREW_RARITY,
		SORT_CONDITION_CREW_HP,
		SORT_CONDITION_CREW_ATTACK,
		SORT_CONDITION_CREW_FIRE_SKILL,
		SORT_CONDITION_CREW_FIRE_INTERVAL,
		SORT_CONDITION_CREW_HP_UP,
		SORT_CONDITION_CREW_ATTACK_UP,
		SORT_CONDITION_CREW_CANNON_SKILL_UP,
		SORT_CONDITION_CREW_CANNON_INTERVAL_UP,
		SORT_CONDITION_CREW_SHIP_ATTACK_UP,
		SORT_CONDITION_CREW_SOLDIER_ATTACK_UP,
		SORT_CONDITION_CREW_MONSTER_ATTACK_UP,
		SORT_CONDITION_CREW_SHIP_DEFENSE_UP,
		SORT_CONDITION_CREW_SOLDIER_DEFENSE_UP,
		SORT_CONDITION_CREW_MONSTER_DEFENSE_UP,
		SORT_CONDITION_CREW_SKILL_INTERVAL_UP,
		SORT_CONDITION_CREW_MOVE_SPEED_UP,
		SORT_CONDITION_CREW_SWIM_SPEED_UP,
		SORT_CONDITION_CREW_CRITICAL_UP,
		SORT_CONDITION_CREW_EXP_UP,
		SORT_CONDITION_CREW_PARALYSIS_RESIST,
		SORT_CONDITION_CREW_POISON_RESIST,
		SORT_CONDITION_CREW_DEBUFF_RESIST,
		SORT_CONDITION_CREW_CHAIN_HEAL,
	}

	public CrewSortCondition m_crew_sort_condition;

	/// <summary>
	/// Only records the condition and does not reorder anything, so any comparison that uses
	/// CompareFunc afterwards picks up the new field. An int outside the enum still casts and lands
	/// in the default branch.
	/// </summary>
	public virtual void Sort( int condition ) {
		m_crew_sort_condition = (CrewSortCondition)condition;
	}

	/// <summary>
	/// Returns a negative value when a should come first, so "b - a" gives descending order: levels
	/// 30 and 25 give 25 - 30 = -5, which puts the level-30 crew first. Conditions with no case of
	/// their own, such as SORT_CONDITION_CREW_TYPE, go straight to the default branch.
	/// </summary>
	public virtual int CompareFunc( SvUserCrewData a, SvUserCrewData b ) {
		switch( m_crew_sort_condition ) {
		case CrewSortCondition.SORT_CONDITION_CREW_LEVEL:
			if( a.level != b.level ) return( b.level - a.level );
			goto default;
		case CrewSortCondition.SORT_CONDITION_CREW_RARITY:
			if( a.rarity != b.rarity ) return( b.rarity - a.rarity );
			goto default;
		case CrewSortCondition.SORT_CONDITION_CREW_HP:
			if( a.hp != b.hp ) return( b.hp - a.hp );
			goto default;
		case CrewSortCondition.SORT_CONDITION_CREW_ATTACK:
			if( a.atk != b.atk ) return( b.atk - a.atk );
			goto default;
		// Compares user_crew_id alone with no fallback, so the larger id comes first and equal ids
		// tie.
		case CrewSortCondition.SORT_CONDITTON_CREW_GOT:
			if( b.user_crew_id > a.user_crew_id ) return( 1 );
			else if( b.user_crew_id == a.user_crew_id ) return( 0 );
			else return( -1 );
		case CrewSortCondition.SORT_CONDITION_CREW_FIRE_SKILL:
			if( a.cannon_skill != b.cannon_skill ) return( b.cannon_skill - a.cannon_skill );
			goto default;
		case CrewSortCondition.SORT_CONDITION_CREW_FIRE_INTERVAL:
			if( a.cannon_interval != b.cannon_interval ) return( b.cannon_interval - a.cannon_interval );
			goto default;
		// Each skill-bonus case below passes its own fixed effect id, 1 through 19 in enum order.
		// It returns only when the two values differ, so equal bonuses fall through to the type
		// ordering.
		case CrewSortCondition.SORT_CONDITION_CREW_HP_UP: {
			int hp = CompareSkillParam(a, b, 1);
			if( hp != 0 )
				return hp;
			goto default;
		}
		case CrewSortCondition.SORT_CONDITION_CREW_ATTACK_UP: {
			int atk = CompareSkillParam(a, b, 2);
			if( atk != 0 )
				return atk;
			goto default;
		}
		case CrewSortCondition.SORT_CONDITION_CREW_CANNON_SKILL_UP: {
			int cannon_skill = CompareSkillParam(a, b, 3);
			if( cannon_skill != 0 )
				return cannon_skill;
			goto default;
		}
		case CrewSortCondition.SORT_CONDITION_CREW_CANNON_INTERVAL_UP: {
			int cannon_interval = CompareSkillParam(a, b, 4);
			if( cannon_interval != 0 )
				return cannon_interval;
			goto default;
		}
		case CrewSortCondition.SORT_CONDITION_CREW_SHIP_ATTACK_UP: {
			int target_ship_atk = CompareSkillParam(a, b, 5);
			if( target_ship_atk != 0 )
				return target_ship_atk;
			goto default;
		}
		case CrewSortCondition.SORT_CONDITION_CREW_SOLDIER_ATTACK_UP: {
			int target_soldier_atk = CompareSkillParam(a, b, 6);
			if( target_soldier_atk != 0 )
				return target_soldier_atk;
			goto default;
		}
		case CrewSortCondition.SORT_CONDITION_CREW_MONSTER_ATTACK_UP: {
			int target_monster_atk = CompareSkillParam(a, b, 7);
			if( target_monster_atk != 0 )
				return target_monster_atk;
			goto default;
		}
		case CrewSortCondition.SORT_CONDITION_CREW_SHIP_DEFENSE_UP: {
			int from_ship_atk = CompareSkillParam(a, b, 8);
			if ( from_ship_atk != 0 )
				return from_ship_atk;
			goto default;
		}
		case CrewSortCondition.SORT_CONDITION_CREW_SOLDIER_DEFENSE_UP: {
			int from_soldier_atk = CompareSkillParam(a, b, 9);
			if( from_soldier_atk != 0 )
				return from_soldier_atk;
			goto default;
		}
		case CrewSortCondition.SORT_CONDITION_CREW_MONSTER_DEFENSE_UP: {
			int from_monster_atk = CompareSkillParam(a, b, 10);
			if( from_monster_atk != 0 )
				return from_monster_atk;
			goto default;
		}
		case CrewSortCondition.SORT_CONDITION_CREW_SKILL_INTERVAL_UP: {
			int skill_interval = CompareSkillParam(a, b, 11);
			if( skill_interval != 0 )
				return skill_interval;
			goto default;
		}
		case CrewSortCondition.SORT_CONDITION_CREW_MOVE_SPEED_UP: {
			int move_speed = CompareSkillParam(a, b, 12);
			if( move_speed != 0 )
				return move_speed;
			goto default;
		}
		case CrewSortCondition.SORT_CONDITION_CREW_SWIM_SPEED_UP: {
			int swim_speed = CompareSkillParam(a, b, 13);
			if( swim_speed != 0 )
				return swim_speed;
			goto default;
		}
		case CrewSortCondition.SORT_CONDITION_CREW_CRITICAL_UP: {
			int cannon_crit = CompareSkillParam(a, b, 14);
			if( cannon_crit != 0 )
				return cannon_crit;
			goto default;
		}
		case CrewSortCondition.SORT_CONDITION_CREW_EXP_UP: {
			int inc_exp = CompareSkillParam(a, b, 15);
			if( inc_exp != 0 )
				return inc_exp;
			goto default;
		}
		case CrewSortCondition.SORT_CONDITION_CREW_PARALYSIS_RESIST: {
			int paralysis = CompareSkillParam(a, b, 16);
			if ( paralysis != 0 )
				return paralysis;
			goto default;
		}
		case CrewSortCondition.SORT_CONDITION_CREW_POISON_RESIST: {
			int poison = CompareSkillParam(a, b, 17);
			if ( poison != 0 )
				return poison;
			goto default;
		}
		case CrewSortCondition.SORT_CONDITION_CREW_DEBUFF_RESIST: {
			int debuff = CompareSkillParam(a, b, 18);
			if ( debuff != 0 )
				return debuff;
			goto default;
		}
		case CrewSortCondition.SORT_CONDITION_CREW_CHAIN_HEAL: {
			int chain_heal = CompareSkillParam(a, b, 19);
			if ( chain_heal != 0 )
				return chain_heal;
			goto default;
		}
		default: {
			// Each record's crew_id indexes the master crew list to get its crew_type_id. Types
			// sort ascending: types 2 and 5 give 2 - 5 = -3, so type 2 leads.
			int a_type = BaseDataManager.GetBaseData().crewList[a.crew_id].crew_type_id;
			int b_type = BaseDataManager.GetBaseData().crewList[b.crew_id].crew_type_id;
			if( a_type == b_type ) {
				// Within one type the larger user_crew_id comes first, the same rule as the
				// acquired-order condition.
				if( b.user_crew_id > a.user_crew_id ) return( 1 );
				else if( b.user_crew_id == a.user_crew_id ) return( 0 );
				else return( -1 );
			}
			return( a_type - b_type );
		}
		}
	}
	
	/// <summary>
	/// Returns b minus a, so the crew with the larger effect parameter sorts first; a result of 0
	/// tells CompareFunc to fall back to the default ordering.
	/// </summary>
	private int CompareSkillParam(SvUserCrewData crew_a, SvUserCrewData crew_b, int effect_id)
	{
		// 実数で判定
		int a = CrewUtil.GetCrewSkillEffectParam(crew_a, effect_id);
		int b = CrewUtil.GetCrewSkillEffectParam(crew_b, effect_id);
		
		return b - a;
	}
	
}
