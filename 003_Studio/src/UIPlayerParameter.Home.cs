using UnityEngine;

/// <summary>
/// The header's resource counters: the one of the resource just collected plays its effect.
/// </summary>
public partial class UIPlayerParameter
{
	/// <summary>The effect of each counter, by RESOURCE_TYPE.</summary>
	public Animation[] m_resource_effects = new Animation[0];

	public void PlayResourceEffect(int resource_type)
	{
		if (resource_type < 0 || resource_type >= m_resource_effects.Length || m_resource_effects[resource_type] == null)
		{
			return;
		}
		m_resource_effects[resource_type].Play();
	}
}
