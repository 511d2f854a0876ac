using UnityEngine;

/// <summary>
/// The guild point shown in the full window's bar on the guild screens.
/// </summary>
public partial class FullWindow
{
	public void SetGuildPoint()
	{
		m_guild_point_root.SetActive(true);
		m_guild_point.text = Guild.GuildData.guild_header.guild_point.ToString();
	}
}
