using UnityEngine;

/// <summary>
/// Content shown in a tab window: a full window frame that carries a sort button (the list of
/// entries the content can be switched between).
/// </summary>
public partial class FullWindowBase
{
	private const string TAB_WINDOW_PATH = "Assets/Resources/Prefabs/Interfaces/Common/common_tab_window.prefab";

	/// <summary>
	/// Loads the content prefab and puts it in a new tab window.
	/// </summary>
	public static FullWindowBase CreateContentAndTabWindow(string content_prefab_name, PANEL_TYPE panel = PANEL_TYPE.UI_DIALOG)
	{
		Object content = ResourceLoader.Load(content_prefab_name);
		GameObject content_instance = (GameObject)Object.Instantiate(content);
		return CreateFullWindow(content_instance, panel, TAB_WINDOW_PATH);
	}

	/// <summary>
	/// Shows the tab window's sort button with its title and entries.
	/// </summary>
	public void CreateSortList(string title, System.Func<int, bool> can_sort_change, System.Action sort_change_error, System.Action<int> sort_change, string[] sort_value, int default_sort_count = -1)
	{
		TabWindow tab_window = (TabWindow)m_full_window;
		tab_window.CreateSortList(can_sort_change, sort_change_error, sort_change, sort_value, default_sort_count);
		tab_window.SetButtonTitle(title);
	}
}
