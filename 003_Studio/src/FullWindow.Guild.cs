using UnityEngine;

/// <summary>
/// The guild point shown in the full window's bar on the guild screens, kept up to date once shown
/// (a guild command bought spends the guild's points).
/// </summary>
public partial class FullWindow
{
	public void SetGuildPoint()
	{
		m_guild_point_root.SetActive(true);
		m_guild_point.text = Guild.GuildData.guild_header.guild_point.ToString();
	}

	private void Update()
	{
		if (m_guild_point_root != null && m_guild_point_root.activeSelf && Guild.GuildData != null)
		{
			SetGuildPoint();
		}
	}
}
