/*
 * Drives a two-tab window that switches between guild search and the player's list of join
 * requests, and animates the whole menu in and out. SetActive stores a step on a Procedure that
 * Update runs each frame: Open plays the current tab's forward tweens and WaitOpen clears the
 * step, while Close plays them in reverse and WaitClose deactivates the object once they stop.
 * Selecting a tab hides the shared content first, then either swaps the search tweens in or
 * fetches join requests and shows the list or an empty message when the fetch calls back. Load,
 * which Create calls, sets up the tabs and must run first.
 */
using System;
using UnityEngine;

public class GuildSearchMenu : MonoBehaviour
{
	/// <summary>
	/// Indices match the toggle numbers 0 and 1 passed to the window in Load.
	/// </summary>
	private class TabType
	{
		public const int GuildSerach = 0;

		public const int JoinRequestList = 1;
	}

	[SerializeField]
	private GuildSearch m_guid_search;

	[SerializeField]
	private GuildJoinRequestList m_join_request;

	[SerializeField]
	private ScrollListWithTabWindow m_window;

	[SerializeField]
	private UITweener[] m_tween_sub_menu;

	[SerializeField]
	private UITweener[] m_tween_search;

	[SerializeField]
	private UITweener[] m_tween_join_req;

	/// <summary>
	/// Holds the current per-frame step; null when nothing is animating.
	/// </summary>
	private Procedure m_proc = new Procedure();

	public GuildSearch Search
	{
		get
		{
			return this.m_guid_search;
		}
	}

	/// <summary>
	/// Read fresh each time, so Open, Close and WaitClose act on whichever tab is selected on that
	/// frame.
	/// </summary>
	private int SelectTabIndex
	{
		get
		{
			return this.m_window.GetSelectedToggleIndex();
		}
	}

	public static GuildSearchMenu Create(Transform parent)
	{
		GameObject original = (GameObject)ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Guild/guild_search_tab_list.prefab");
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(original);
		// Assigning parent keeps the world position, so local position, scale and rotation are
		// reset right after.
		gameObject.transform.parent = parent;
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localScale = Vector3.one;
		gameObject.transform.localRotation = Quaternion.identity;
		GuildSearchMenu component = gameObject.GetComponent<GuildSearchMenu>();
		component.Load();
		return component;
	}

	public void Load()
	{
		// Replaces the serialized reference with the ScrollListWithTabWindow on this same object.
		this.m_window = base.GetComponent<ScrollListWithTabWindow>();
		this.m_window.SetTabLayout(ScrollListWithTabWindow.TabLayout.Two);
		this.m_window.SelectToggle(0);
		this.m_window.SetToggleText(0, Localization.Get("GUILD_JOIN_TAB_GUILD_SEARCH"));
		this.m_window.SetToggleText(1, Localization.Get("GUILD_JOIN_TAB_JOIN_REQUEST_LIST"));
		this.m_window.SetToggleChangeEvent(0, new Action<bool>(this.OnClickGuildSearch));
		this.m_window.SetToggleChangeEvent(1, new Action<bool>(this.OnClickJoinRequestList));
		// Both the center label and the join-request info start hidden until a tab is chosen.
		this.HideAllContents();
	}

	public void SetActive(bool is_active)
	{
		if (is_active)
		{
			// Activating first matters because Update does not run on an inactive object, so Open
			// would never execute; on close the object stays active until WaitClose finishes.
			base.gameObject.SetActive(true);
			this.m_proc.Func = new Action(this.Open);
		}
		else
		{
			this.m_proc.Func = new Action(this.Close);
		}
	}

	private void Update()
	{
		this.m_proc.Execute();
	}

	private void Open()
	{
		switch (this.SelectTabIndex)
		{
		// Tab 0 leaves its animation to GuildSearch, while tab 1 plays this menu's sub-menu and
		// join-request tweens.
		case 0:
			this.m_guid_search.PlayTween(true);
			break;
		case 1:
		{
			UITweener[] tween_sub_menu = this.m_tween_sub_menu;
			for (int i = 0; i < tween_sub_menu.Length; i++)
			{
				UITweener uITweener = tween_sub_menu[i];
				uITweener.PlayForward();
			}
			UITweener[] tween_join_req = this.m_tween_join_req;
			for (int j = 0; j < tween_join_req.Length; j++)
			{
				UITweener uITweener2 = tween_join_req[j];
				uITweener2.PlayForward();
			}
			break;
		}
		}
		// WaitOpen just clears the step on the next frame without waiting for the tweens.
		this.m_proc.Func = new Action(this.WaitOpen);
	}

	private void WaitOpen()
	{
		this.m_proc.Func = null;
	}

	private void Close()
	{
		switch (this.SelectTabIndex)
		{
		case 0:
			this.m_guid_search.PlayTween(false);
			break;
		case 1:
		{
			UITweener[] tween_sub_menu = this.m_tween_sub_menu;
			for (int i = 0; i < tween_sub_menu.Length; i++)
			{
				UITweener uITweener = tween_sub_menu[i];
				uITweener.PlayReverse();
			}
			UITweener[] tween_join_req = this.m_tween_join_req;
			for (int j = 0; j < tween_join_req.Length; j++)
			{
				UITweener uITweener2 = tween_join_req[j];
				uITweener2.PlayReverse();
			}
			break;
		}
		}
		this.m_proc.Func = new Action(this.WaitClose);
	}

	private void WaitClose()
	{
		switch (this.SelectTabIndex)
		{
		case 0:
			// Returning keeps the step set, so the check repeats every frame until the tween ends.
			if (this.m_guid_search.IsPlayTween())
			{
				return;
			}
			break;
		case 1:
		{
			UITweener[] tween_sub_menu = this.m_tween_sub_menu;
			for (int i = 0; i < tween_sub_menu.Length; i++)
			{
				UITweener uITweener = tween_sub_menu[i];
				// An NGUI tweener disables itself when it finishes, so any still-enabled tweener
				// keeps the menu waiting.
				if (uITweener.enabled)
				{
					return;
				}
			}
			UITweener[] tween_join_req = this.m_tween_join_req;
			for (int j = 0; j < tween_join_req.Length; j++)
			{
				UITweener uITweener2 = tween_join_req[j];
				if (uITweener2.enabled)
				{
					return;
				}
			}
			break;
		}
		}
		// Reached only once every tween for the current tab has stopped.
		base.gameObject.SetActive(false);
		this.m_proc.Func = null;
	}

	private void OnClickGuildSearch(bool is_selected)
	{
		// Calls with false, for the tab being left, are ignored.
		if (is_selected)
		{
			this.HideAllContents();
			this.SelectGuildSearch();
		}
	}

	private void OnClickJoinRequestList(bool is_selected)
	{
		if (is_selected)
		{
			this.HideAllContents();
			// Tweens and content for the list change only after the fetch calls
			// ResetJoinRequestList.
			this.m_join_request.GetJoinRequestList(new Action(this.ResetJoinRequestList));
		}
	}

	private void SelectGuildSearch()
	{
		UITweener[] tween_join_req = this.m_tween_join_req;
		for (int i = 0; i < tween_join_req.Length; i++)
		{
			UITweener uITweener = tween_join_req[i];
			uITweener.PlayReverse();
		}
		UITweener[] tween_search = this.m_tween_search;
		for (int j = 0; j < tween_search.Length; j++)
		{
			UITweener uITweener2 = tween_search[j];
			uITweener2.PlayForward();
		}
	}

	private void ResetJoinRequestList()
	{
		UITweener[] tween_search = this.m_tween_search;
		for (int i = 0; i < tween_search.Length; i++)
		{
			UITweener uITweener = tween_search[i];
			uITweener.PlayReverse();
		}
		// With no requests, the window's center label shows a no-requests message instead of the
		// info panel.
		if (this.m_join_request.HasSearchResult)
		{
			this.m_join_request.SetInfoActive(true);
		}
		else
		{
			this.m_window.SetCenterLabelText(Localization.Get("GUILD_JOIN_REQUEST_NOT_MESSAGE"));
		}
		UITweener[] tween_join_req = this.m_tween_join_req;
		for (int j = 0; j < tween_join_req.Length; j++)
		{
			UITweener uITweener2 = tween_join_req[j];
			uITweener2.PlayForward();
		}
	}

	private void HideAllContents()
	{
		this.m_window.HideCenterLabel();
		this.m_join_request.SetInfoActive(false);
	}
}
