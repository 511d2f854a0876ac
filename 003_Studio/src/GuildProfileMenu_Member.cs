/*
 * Read-only profile screen for members. Create loads the member prefab, and Setup fills a
 * GuildProfile from the current guild data; there is no save path.
 */
using UnityEngine;

public class GuildProfileMenu_Member : GuildProfileMenu_base
{
	[SerializeField] private GuildProfile m_profile;

	public static GuildProfileMenu_base Create()
	{
		GameObject obj = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Guild/guild_profile_member.prefab") as GameObject;
		GameObject menu = GameObject.Instantiate(obj);
		GuildProfileMenu_base component = menu.GetComponent<GuildProfileMenu_base>();
		return component;
	}

	public override void Setup()
	{
		base.Setup();

		m_profile.SetGuildData(Guild.GuildData);
	}
}
