/*
 * Steps through a list of obtained ships one at a time, showing each ship's name and image, and
 * reports back to the caller once the last ship is dismissed. Open builds the window, shows the
 * first ship, and points every close button at the OK handler. That way each close path runs the
 * overridden Close, which either advances to the next ship or finishes. On opening, the last
 * played quest id decides whether to request an in-game tutorial or load a matching drama. A
 * static Instance, set in Awake and cleared in OnDestroy, lets other code reach the open window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MapShipGotWindow : WindowContentBase
{
	/// <summary>
	/// The static helpers GetOkButton and SetOpenedDelegate dereference this field, so they work
	/// only while a window is alive.
	/// </summary>
	public static MapShipGotWindow	Instance;

	private int[]					m_ship_ids;
	private int						m_ship_num;
	/// <summary>
	/// Index into m_ship_ids of the ship on display; Close advances it, and once it reaches
	/// m_ship_num the list is finished.
	/// </summary>
	private int						m_current_ship;

	[SerializeField]
	protected UILabel				m_ship_name;

	[SerializeField]
	protected UIEventListener		m_ok_button;

	[SerializeField]
	protected AsyncTexture			m_ship_texture;

	// コールバック関数格納用
	private Action<WindowResponse.Reply>	m_window_response;

	// ここから下は本来チュートリアル用
	Dictionary<int, string> m_drama = new Dictionary<int, string>
	{
		{ 107, "Tutorial/ingame/map_05" },//一段階目
		{ 110, "Tutorial/ingame/map_06" },//一段階目
		{ 207, "Tutorial/ingame/map_07" },//二段階目
		{ 212, "Tutorial/ingame/map_08" },//二段階目
		{ 314, "Tutorial/ingame/map_09" },//三段階目
		{ 427, "Tutorial/ingame/map_10" },//四段階目
		{ 415, "Tutorial/ingame/map_11" },//黄金の住処
		{ 219, "Tutorial/ingame/map_12" },//ラブーン
		{ 516, "Tutorial/ingame/map_13" },//五段階目
		{ 616, "Tutorial/ingame/map_14" },//六段階目
		{ 629, "Tutorial/ingame/map_15" },//六段階目2
		{ 719, "Tutorial/ingame/map_23" },//七段階目
	};

	/// <summary>
	/// Adds to the same delegate that Open assigns, so handlers attached after Open also receive
	/// the reply.
	/// </summary>
	public event Action<WindowResponse.Reply> eventWindowResponce
	{ add{m_window_response += value;} remove{m_window_response -= value;} }

	//==================================================================================================
	public static GameObject GetOkButton()
	{
		return Instance.m_ok_button.gameObject;
	}

	//==================================================================================================
	public static void SetOpenedDelegate(Action opened)
	{
		Instance.m_window.OpenedDelegate += opened;
	}

	//==================================================================================================
	protected override void Awake()
	{
		Instance = this;
		// The OK button runs the same Close path as the close buttons that Open rebinds.
		this.m_ok_button.onClick = this.OnClickOK;
		base.Awake();
	}

	//==================================================================================================
	private void OnDestroy()
	{
		Instance = null;
	}

	//==================================================================================================
	protected override void OnOpend()
	{
		if (QuestUtil.GetLastQuestId() == 104)
		{
			TutorialManager.RequestTutorial_Ingame(TutorialIngameDef.MAP_Scout);
		}
		else
		{
			// m_drama maps a last-played quest id to a drama path, and a match loads that drama.
			// Quest 104 never reaches this lookup because it requests the scout tutorial instead.
			if(this.m_drama.ContainsKey(QuestUtil.GetLastQuestId()))
			{
				DramaDataManager.Instance.Load(this.m_drama[QuestUtil.GetLastQuestId()], true);
				this.m_window.EnableCloseButton = true;
			}
			else this.m_window.EnableCloseButton = true;
		}
		base.OnOpend();
	}
	//==================================================================================================
	protected override void OnClosed()
	{
		base.OnClosed();
		// DestroyWindow runs after the base close handling and also drops the stored callback.
		this.DestroyWindow();
	}

	//==================================================================================================
	public override void DestroyWindow()
	{
		base.DestroyWindow();
		// Cleared so the caller's callback is not held after the window is gone. Close invokes it
		// before calling m_window.Close, so it still runs once.
		this.m_window_response = null;
	}

	//==================================================================================================
	public static MapShipGotWindow Open(int[] ship_ids, Action<WindowResponse.Reply> closed)
	{
		string path = "Assets/Resources/Prefabs/Interfaces/Map/questclear_ship_window.prefab";

		MapShipGotWindow window = WindowBase.Create<MapShipGotWindow>(path, PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center, null);
		window.m_window.TitleText = Localization.Get("QUEST_GOT_SHIP_DETAIL_TITLE");

		window.m_ship_ids = ship_ids;
		window.m_ship_num = ship_ids.Length;
		window.m_current_ship = 0;
		// ship_ids must hold at least one id, because the first one is shown straight away.
		window.SetupInfo(ship_ids[window.m_current_ship]);

		// A null callback leaves m_window_response null, and Close then skips the reply.
		if (closed != null)
		{
			window.m_window_response = closed;
		}

		window.Open();

		// Turned off here after Open; OnOpend sets it back to true whenever the last quest is not
		// 104.
		window.m_window.EnableCloseButton = false;

		if(window.m_window.m_CloseButtons != null)
		{
			// Each close button is rebound to OnClickOK, so closing plays the select sound and
			// advances through the ship list instead of shutting the window at once.
			foreach(var button in window.m_window.m_CloseButtons)
			{
				if(button != null)
				{
					button.onClick = window.OnClickOK;
				}
			}
		}

		return window;
	}

	//==================================================================================================
	public override void Close()
	{
		// Example: with three ships, the first two Close calls show the ships at index 1 and 2.
		// The third call makes the index 3, equal to m_ship_num, and finishes.
		++m_current_ship;
		if (m_current_ship < m_ship_num)
		{
			SetupInfo(m_ship_ids[m_current_ship]);
		}
		else
		{
			//	チュートリアル専用
			if(QuestUtil.GetLastQuestId() == 205)
			{
				// Returning here keeps the window open, without calling back, while that tutorial
				// is still pending.
				if(!TutorialManager.IsIngameTutorialDone(TutorialIngameDef.MAP_ResourceShip))
				{
					TutorialManager.RequestTutorial_Ingame(TutorialIngameDef.MAP_ResourceShip);
					return;
				}
			}


			if (m_window_response != null)
			{
				// The caller always receives Deny here, before the window is closed.
				m_window_response(WindowResponse.Reply.Deny);
			}
			this.m_window.Close();
		}
	}

	//==================================================================================================
	public void CloseWithoutCallback()
	{
		// Closes directly, skipping any remaining ships and the reply to the caller.
		this.m_window.Close();
	}

	//==================================================================================================
	public void SetupInfo(int ship_id)
	{
		// 船のアイテム種別
		m_ship_name.text = ItemUtil.GetItemName(4, ship_id);
		m_ship_texture.SetTexture(ShipBase.GetShipTexturePath(ship_id, 1));
	}

	//==================================================================================================
	private void OnClickOK(GameObject go)
	{
		SeManager.PlaySelect();
		Close();
	}
}
