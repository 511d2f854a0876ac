using System.Collections.Generic;

/// <summary>
/// The fighting power shown for fleets and decks: the parameters of the ships' objects and of the
/// heroes (with their crews) aboard, each weighed by its master row's "fighting" rate; a colour
/// bonus multiplies the heroes of a colour.
/// </summary>
public static class FightingPower
{
	static float Rate(float fighting)
	{
		return (fighting > 0.0f) ? fighting : 1.0f;
	}

	static float CalcShip(SvShipAllData ship)
	{
		if (ship == null) return 0.0f;
		float sum = 0.0f;
		if (ship.objdata != null)
		{
			foreach (SvShipObjectOne obj in ship.objdata)
			{
				if (obj != null) sum += obj.hp + obj.atk;
			}
		}
		SvShipData sv_ship = BaseDataManager.GetSvShipData(ship.ship_id);
		return sum * Rate((sv_ship != null) ? sv_ship.fighting : 0.0f);
	}

	static float CalcHero(SvUserHeroData hero, SvUserCrewData[] crew_list, Dictionary<int, float> color_bonus)
	{
		if (hero == null) return 0.0f;
		SvHeroData sv_hero = CharaHero.GetSvHeroData(hero.hero_id);
		float power = (hero.hp + hero.atk + hero.cannon_skill + hero.cannon_interval) * Rate((sv_hero != null) ? sv_hero.fighting : 0.0f);
		if (crew_list != null)
		{
			foreach (SvUserCrewData crew in crew_list)
			{
				if (crew != null) power += crew.hp + crew.atk + crew.cannon_skill + crew.cannon_interval;
			}
		}
		float bonus;
		if (color_bonus != null && sv_hero != null && color_bonus.TryGetValue(sv_hero.color, out bonus))
		{
			power *= bonus;
		}
		return power;
	}

	public static int CalcFightingPower(SvShipAllData ship, SvUserHeroData hero)
	{
		return CalcFightingPower(ship, hero, null);
	}

	public static int CalcFightingPower(SvShipAllData ship, SvUserHeroData hero, SvUserCrewData[] crew_list)
	{
		return (int)(CalcShip(ship) + CalcHero(hero, crew_list, null));
	}

	/// <summary>The power of a fleet: every ship and every hero (with crew) aboard them.</summary>
	public static int CalcFightingPowerShipAll(SvShipAllData[] ships)
	{
		return CalcFightingPowerShipAll(ships, null);
	}

	public static int CalcFightingPowerShipAll(SvShipAllData[] ships, Dictionary<int, float> color_bonus)
	{
		if (ships == null) return 0;
		float power = 0.0f;
		foreach (SvShipAllData ship in ships)
		{
			if (ship == null) continue;
			power += CalcShip(ship);
			if (ship.soldiers == null) continue;
			foreach (SvSoldierTeamObj soldier in ship.soldiers)
			{
				if (soldier != null) power += CalcHero(soldier.hero, soldier.crew_list, color_bonus);
			}
		}
		return (int)power;
	}
}
