/*
 * Dialog that lists the event areas the user can enter. Open creates the window from its prefab,
 * Set fills the grid, and then the window opens. Set adds one regular cell for each fixed area
 * present in UserDataManager.Areas and one special cell for each of two campaign types that is
 * active and valid. Each cell's click plays the select sound and changes to that area's map scene.
 * On close, the response receives the reply and the window destroys itself.
 */
using UnityEngine;

public class MapEventAreaSelectWindow : WindowContentBase
{
	protected MapAreaSelectWindowResponse	m_response	= new MapAreaSelectWindowResponse();
	protected MapAreaSelectWindowResponse.Reply		m_reply;

	public UIGrid m_grid;

	/// <summary>
	/// Instantiates the prefab under the grid, then resets the local position to zero and the scale
	/// to one, because reparenting keeps the world transform.
	/// </summary>
	GameObject CreateCell(GameObject prefab)
	{
		UnityEngine.Transform grid_tr = m_grid.transform;
		GameObject cell = SceneManager.Instantiate(prefab) as GameObject;
		UnityEngine.Transform cell_tr = cell.transform;
		cell_tr.parent = grid_tr;
		cell_tr.localPosition = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
		cell_tr.localScale    = new UnityEngine.Vector3(1.0f, 1.0f, 1.0f);

		return cell;
	}

	/// <summary>
	/// The badge is shown or hidden from the flag, the tutorial lock enables its widget, and
	/// bg_index picks the cell background.
	/// </summary>
	void CreateRegularCell(GameObject prefab, string title, int bg_index, bool badge, bool tutorial_lock, UIEventListener.VoidDelegate clicked)
	{
		var obj = CreateCell(prefab);
		MapRegularEventAreaCell cell = obj.GetComponent<MapRegularEventAreaCell>();
		cell.m_title.text = title;
		cell.m_badge.gameObject.SetActive(badge);
		cell.m_tutorial_lock.enabled = tutorial_lock;
		cell.SetBG(bg_index);
		UIEventListener.Get(obj).onClick = clicked;
	}

	/// <summary>
	/// The expiry label formats time_limit as a date through a localized template.
	/// </summary>
	void CreateSpecialCell(GameObject prefab, string title, long time_limit, string bg_tex, bool badge, UIEventListener.VoidDelegate clicked)
	{
		var obj = CreateCell(prefab);
		MapSpecialEventAreaCell cell = obj.GetComponent<MapSpecialEventAreaCell>();
		cell.m_title.text = title;
		cell.m_badge.gameObject.SetActive(badge);
		cell.m_time_limit.text = string.Format(Localization.Get("MAP_UI_SPECIAL_EVENT_EXPIRE"), TimeUtil.GetDateTime(time_limit));
		cell.SetBG(bg_tex);
		UIEventListener.Get(obj).onClick = clicked;
	}

	public void Set()
	{
		m_window.TitleText = Localization.Get("MAP_UI_EVENT_AREA");

		var regular_prefab = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Map/event_area_regular_cell.prefab") as GameObject;
		var special_prefab = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Map/event_area_special_cell.prefab") as GameObject;
		
		if (UserDataManager.Areas.ContainsKey(100))
		{
			// The badge lights up when this map series has friend-share quests.
			CreateRegularCell(regular_prefab, DataTableManager.GetData<MapArea>(100).GetTitle(), 0, QuestUtil.HasFriendShare(GameDef.MAP_SERIES_EVENT), false, OnClickEventArea);
		}
		if (UserDataManager.Areas.ContainsKey(200))
		{
			CreateRegularCell(regular_prefab, DataTableManager.GetData<MapArea>(200).GetTitle(), 1, false, true, OnClickExpeditionArea);
		}
		if (UserDataManager.Areas.ContainsKey(GameDef.AREA_ID_JOBCHANGE_VORTEX))
		{
			CreateRegularCell(regular_prefab, DataTableManager.GetData<MapArea>(GameDef.AREA_ID_JOBCHANGE_VORTEX).GetTitle(), 2, QuestUtil.HasFriendShare(GameDef.MAP_SERIES_JOBCHANGE_VORTEX), true, OnClickJobChangeArea);
		}

		SvCampaignData camp;
		// A campaign needs both HasCampaign and IsCampaignValid. Its param1 names a map series,
		// and that series' first ID is the area checked against the user's areas.
		if (CampaignUtil.HasCampaign(out camp, CampaignTypeDef.AREA_CHEST_EVENT_OPEN) && CampaignUtil.IsCampaignValid(CampaignTypeDef.AREA_CHEST_EVENT_OPEN))
		{
			var series = DataTableManager.GetData<MapSeries>(camp.param1);
			var area_id = series.GetIds()[0];
			if (UserDataManager.Areas.ContainsKey(area_id))
			{
				var evt = BaseDataManager.GetEventDataByAreaId(area_id);
				var area = DataTableManager.GetData<MapArea>(area_id);
				CreateSpecialCell(special_prefab, area.GetTitle(), camp.end, area.GetBanner(), QuestUtil.HasFriendShare(GameDef.MAP_SERIES_CHEST_EVENT), OnClickAdventArea);
			}
		}

		if (CampaignUtil.HasCampaign(out camp, CampaignTypeDef.AREA_TRAVEL_OPEN) && CampaignUtil.IsCampaignValid(CampaignTypeDef.AREA_TRAVEL_OPEN))
		{
			var series = DataTableManager.GetData<MapSeries>(camp.param1);
			var area_id = series.GetIds()[0];
			if (UserDataManager.Areas.ContainsKey(area_id))
			{
				var evt = BaseDataManager.GetEventDataByAreaId(area_id);
				var area = DataTableManager.GetData<MapArea>(area_id);
				// The travel cell takes its title and end time from event data, while the chest
				// cell takes them from the area title and the campaign end.
				CreateSpecialCell(special_prefab, evt.name, evt.term_end, area.GetBanner(), QuestUtil.HasFriendShare(GameDef.MAP_SERIES_TRAVEL), OnClickTravelArea);
			}
		}

		// Set only after all cells are added, so the grid lays out the full set.
		m_grid.repositionNow = true;
	}

	void OnClickEventArea(GameObject go)
	{
		SeManager.PlaySelect();
		SceneManager.ChangeScene("event_map", SceneManager.Type.Object, true, true, false, true, true);
	}

	void OnClickExpeditionArea(GameObject go)
	{
		SeManager.PlaySelect();
		SceneManager.ChangeScene("expedition_map", SceneManager.Type.Object, true, true, false, true, true);
	}

	void OnClickJobChangeArea(GameObject go)
	{
		SeManager.PlaySelect();
		SceneManager.ChangeScene("vortex_map", SceneManager.Type.Object, true, true, false, true, true);
	}

	void OnClickTravelArea(GameObject go)
	{
		SeManager.PlaySelect();
		SceneManager.ChangeScene("travel_map", SceneManager.Type.Object, true, true, false, true, true);
	}

	void OnClickAdventArea(GameObject go)
	{
		SeManager.PlaySelect();
		SceneManager.ChangeScene("chest_map", SceneManager.Type.Object, true, true, false, true, true);
	}


	/// <summary>
	/// Requests the event-area tutorial before the base opening runs, then reports the open to the
	/// response.
	/// </summary>
	protected override void OnOpend()
	{
		TutorialManager.RequestTutorial_Ingame(TutorialIngameDef.MAP_EventArea);
		base.OnOpend();

		m_response.eventOpend();
	}

	protected override void OnClosed()
	{
		// Reports the close with the stored reply before the window is destroyed.
		base.OnClosed();

		m_response.eventClosed(m_reply);

		DestroyWindow();
	}

	public static MapEventAreaSelectWindow Open(System.Action<WindowResponse.Reply> closed)
	{
		MapEventAreaSelectWindow win = WindowBase.Create<MapEventAreaSelectWindow>("Assets/Resources/Prefabs/Interfaces/Map/event_area_select_window.prefab",
																			   PANEL_TYPE.UI_DIALOG,
																			   UIAnchor.Side.BottomLeft,
																			   null);
		win.Set();

		win.Open();

		return win;
	}

}
