using UnityEngine;

/// <summary>
/// The window that a player in no guild gets from Guild.Check: search guilds and send join requests
/// (with the list of requests sent), or found a guild. The two buttons switch between them.
/// </summary>
public class GuildJoinWindow : FullWindowBase
{
	private const string PREFAB_PATH = "Assets/Resources/Prefabs/Interfaces/Guild/guild_join_window.prefab";

	[SerializeField]
	private GuildSearchMenu m_search_menu;

	[SerializeField]
	private GuildCreate m_create;

	[SerializeField]
	private UIEventListener m_search_button;

	[SerializeField]
	private UIEventListener m_create_button;

	public static GuildJoinWindow CreateAndOpen()
	{
		GuildJoinWindow window = (GuildJoinWindow)CreateContentAndFullWindow(PREFAB_PATH, PANEL_TYPE.UI_DIALOG);
		window.SetDelegate();
		window.SetActiveFullWindow(true);
		window.Open();
		return window;
	}

	private void Start()
	{
		m_search_menu.Load();
		m_search_button.onClick = OnClickSearch;
		m_create_button.onClick = OnClickCreate;
		OnClickSearch(null);
	}

	private void OnClickSearch(GameObject go)
	{
		m_create.SetActive(false);
		m_search_menu.SetActive(true);
	}

	private void OnClickCreate(GameObject go)
	{
		m_search_menu.SetActive(false);
		m_create.SetActive(true);
	}
}
