using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The hero buttons of the player's ships: each hero (ship, team slot) has a skill button that
/// lights when the skill is ready, flashes while its condition holds, and goes dark when the hero
/// is down.
/// </summary>
public class UIShipSelector : MonoBehaviour
{
	public class HeroButton
	{
		public bool skill;
		public bool eff;
		public bool dead;
	}

	Dictionary<long, HeroButton> m_buttons = new Dictionary<long, HeroButton>();

	HeroButton Get(int ship_idx, int team_idx)
	{
		long key = ((long)ship_idx << 32) | (uint)team_idx;
		HeroButton button;
		if (!m_buttons.TryGetValue(key, out button))
		{
			button = new HeroButton();
			m_buttons[key] = button;
		}
		return button;
	}

	public void SetSkillButton(int ship_idx, int team_idx, bool active)
	{
		HeroButton button = Get(ship_idx, team_idx);
		button.skill = active && !button.dead;
	}

	public void SetSkillButtonEff(int ship_idx, int team_idx, bool active)
	{
		Get(ship_idx, team_idx).eff = active;
	}

	/// <summary>Whether the skill button flashes (the hero's skill condition holds).</summary>
	public bool IsSkillButtonActive(int ship_idx, int team_idx)
	{
		return Get(ship_idx, team_idx).eff;
	}

	public void SetHeroDead(int ship_idx, int team_idx)
	{
		HeroButton button = Get(ship_idx, team_idx);
		button.dead = true;
		button.skill = false;
		button.eff = false;
	}
}
