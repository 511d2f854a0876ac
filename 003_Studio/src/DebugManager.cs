using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The debug menu: a button opens the top page, whose buttons open the other pages (one for each
/// DebugState that has a page); each page has a Back button to its PrevState, Close hiding the
/// menu. Pages are drawn with Unity's immediate GUI.
/// </summary>
public class DebugManager : SingletonBase<DebugManager>
{
	/// <summary>
	/// Random tap tests, switched in the tool page.
	/// </summary>
	public static bool monkeyTest = false;
	public static bool chimpanzeeTest = false;

	private const float BUTTON_WIDTH = 120f;
	private const float BUTTON_HEIGHT = 60f;

	/// <summary>
	/// The pages in DebugState order (index 0 is the top page): every page class that the game
	/// holds, made once.
	/// </summary>
	public AbstractDebugMenu[] debug_menu = MakePages();

	private static AbstractDebugMenu[] MakePages()
	{
		List<AbstractDebugMenu> pages = new List<AbstractDebugMenu>();
		foreach (Type type in typeof(AbstractDebugMenu).Assembly.GetTypes())
		{
			if (!type.IsAbstract && typeof(AbstractDebugMenu).IsAssignableFrom(type))
			{
				pages.Add((AbstractDebugMenu)Activator.CreateInstance(type));
			}
		}
		pages.Sort((a, b) => a.ThisState().CompareTo(b.ThisState()));
		return pages.ToArray();
	}

	private DebugState m_state = DebugState.Close;

	void OnGUI()
	{
		if (m_state == DebugState.Close)
		{
			if (GUI.Button(GetRect(0f, 0f, BUTTON_WIDTH, BUTTON_HEIGHT), "DEBUG"))
			{
				ChangeState(DebugState.Top);
			}
			return;
		}

		AbstractDebugMenu menu = GetMenu(m_state);
		if (menu == null)
		{
			return;
		}
		menu.OnGUI();
		if (GUI.Button(GetRectBasedOnScreenSize(Screen.width, -BUTTON_WIDTH, Screen.height, -BUTTON_HEIGHT), "Back"))
		{
			ChangeState(menu.PrevState());
		}
	}

	/// <summary>
	/// Leaves the page shown and begins the page of state (none for Close).
	/// </summary>
	private void ChangeState(DebugState state)
	{
		AbstractDebugMenu current = GetMenu(m_state);
		if (current != null)
		{
			current.End();
		}
		m_state = state;
		AbstractDebugMenu next = GetMenu(m_state);
		if (next != null)
		{
			next.Begin();
		}
	}

	private AbstractDebugMenu GetMenu(DebugState state)
	{
		foreach (AbstractDebugMenu menu in debug_menu)
		{
			if (menu.ThisState() == state)
			{
				return menu;
			}
		}
		return null;
	}

	/// <summary>
	/// A button that opens the page of state.
	/// </summary>
	public void CreateGUIButton(Rect rect, string label, DebugState state)
	{
		if (GUI.Button(rect, label))
		{
			ChangeState(state);
		}
	}

	public void CreateGUIButton(float x, float y, string label, DebugState state)
	{
		CreateGUIButton(GetRect(x, y, BUTTON_WIDTH, BUTTON_HEIGHT), label, state);
	}

	public Rect GetRect(float x, float y, float width, float height)
	{
		return GUIScaler.Instance.GetRect(x, y, width, height);
	}

	public Rect GetRectBasedOnScreenSize(float screen_width, float x, float screen_height, float y)
	{
		return GetRectBasedOnScreenSize(screen_width, x, screen_height, y, BUTTON_WIDTH, BUTTON_HEIGHT);
	}

	public Rect GetRectBasedOnScreenSize(float screen_width, float x, float screen_height, float y, float width, float height)
	{
		return GUIScaler.Instance.GetRectBasedOnScreenSize(screen_width, x, screen_height, y, width, height);
	}

	/// <summary>
	/// Scale of the battle characters; no page changes it, so they keep their own size.
	/// </summary>
	public float GetCharacterScale()
	{
		return 1f;
	}
}
