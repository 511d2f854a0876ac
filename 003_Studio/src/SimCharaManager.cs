using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The heroes standing on the home port's ships: after a deck change every ship takes its soldiers
/// anew from the player's data, and each hero stands idle on board.
/// </summary>
public class SimCharaManager : MonoBehaviour
{
	/// <summary>Every ship's heroes are taken away and put back from the player's ships now.</summary>
	public void AllReloadHero()
	{
		foreach (SimShip ship in FleetSetManager.SimShipList)
		{
			if (ship == null) continue;
			SvShipAllData data;
			if (UserDataManager.Ships != null && UserDataManager.Ships.TryGetValue(ship.m_user_ship_id, out data))
			{
				ship.m_sv_ship = data;
			}
			foreach (SimChara old in ship.GetComponentsInChildren<SimChara>(true))
			{
				Destroy(old.gameObject);
			}
			if (ship.m_sv_ship == null || ship.m_sv_ship.soldiers == null) continue;
			foreach (SvSoldierTeamObj soldier in ship.m_sv_ship.soldiers)
			{
				if (soldier == null || soldier.hero == null) continue;
				GameObject go = new GameObject("hero_" + soldier.hero.user_hero_id);
				go.transform.parent = ship.transform;
				go.AddComponent<SimChara>().PlayIdleMotion();
			}
		}
	}
}
