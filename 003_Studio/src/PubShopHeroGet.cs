using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fetches, in the background, the player's data after a shop hands over a pirate (hero): a
/// purchase reserves the hero first, and StartInformation, once the hero is stored, reloads the
/// user's data so the new hero and its crew show up to date.
/// </summary>
public class PubShopHeroGet : SingletonBase<PubShopHeroGet>
{
	private List<int> m_reserved = new List<int>();

	private ConnectBase m_connector = new ConnectBase();

	public void ReserveInformation(int hero_id)
	{
		if (!m_reserved.Contains(hero_id))
		{
			m_reserved.Add(hero_id);
		}
	}

	public void StartInformation()
	{
		if (m_reserved.Count == 0)
		{
			return;
		}
		m_reserved.Clear();
		m_connector.Request(GameGetUserDataRequest.Create(), null, false, false);
	}
}
