/*
 * Walks the player to the market landmark. TapMarket finds the building whose landmark id is
 * MARKET_ID, focuses it and pans the camera there. WaitMoveCamera adds an arrow and arms the tap
 * once the pan time has elapsed, and TapInfo then points at the building's info button. Update
 * runs whichever step is set on m_proc, and each step or tap callback installs the next one. The
 * owner polls IsTutorialCommandDone, and m_done is set when the info button is tapped or when no
 * market is found.
 */
using System;
using UnityEngine;
using Drama;
using Drama.Command;

public class TutorialLandmark_1
{
	public const int MARKET_ID = 11;	// 貿易所

	private bool m_done;
	private SimMain m_sim_main;
	private FocusCircle  m_focus;
	private PointingArrow m_arrow;
	private SimBuilding m_market;
	private Drama.TimeCounter timer;

	private Procedure m_proc = new Procedure();
	/// <summary>
	/// Tap handler read by the focus circle's callback; it stays null until WaitMoveCamera assigns
	/// it, so taps during the camera pan do nothing.
	/// </summary>
	private Action<GameObject> on_tap;
	public TutorialLandmark_1()
	{
		m_sim_main = SimMain.GetSimMain();
		m_proc.Func = TapMarket;
		m_focus = FocusCircle.Create();
	}

	public bool IsTutorialCommandDone()
	{
		return m_done;
	}

	public void Update()
	{
		m_proc.Execute();
	}

	private void TapMarket()
	{
		m_market = null;

		// 貿易所を探す
		foreach (SimBuilding data in SimBuildingManager.m_sim_building)
		{
			if (data == null) continue;
			if (!UserDataManager.Landmarks.ContainsKey(data.m_landmark_user_id)) continue;
			SvLandmarkAllData lm = (SvLandmarkAllData)UserDataManager.Landmarks[data.m_landmark_user_id];
			if (lm.landmark_id == MARKET_ID) {
				m_market = data;
				break;
			}
		}
		
		// With no market the command finishes at once instead of waiting for a tap.
		if(m_market == null)
		{
			m_proc.Func = null;
			m_done = true;

			DestroyFocusArrow ();
			return;
		}
		
		Action<GameObject> on_tap_action = (GameObject go) => {
			if(on_tap != null)
			{
				on_tap(go);
			}
		};
		
		m_focus.SetTarget_3D(m_market.gameObject, 300, 300,  Vector3.up *10, 300, 300, on_tap_action);
		
		float move_time = 0.2f;
		
		m_sim_main.GetCamera.MoveHorizontal( m_market.transform.position, m_sim_main.GetCamera.transform.rotation, m_sim_main.GetCamera.transform.GetComponent<Camera>().orthographicSize, move_time, UITweener.Method.EaseInOut);
		timer = new TimeCounter( move_time, true );
		
		m_proc.Func =WaitMoveCamera;
	}

	private void WaitMoveCamera()
	{
		if( ! timer.IsReached )
		{
			return ;
		}
		
		Action<GameObject> action = (GameObject obj) =>
		{	m_market.OnTapEvent();
			
			m_proc.Func = TapInfo;
		};
		
		on_tap = action;
		m_arrow = PointingArrow.Create();
		
		m_arrow.SetTarget(m_focus.circle, UIAnchor.Side.Top , Vector3.down * 40);
		
		m_proc.Func = null;
	}


	private void TapInfo()
	{
		GameObject btn = m_sim_main.GetSimUI.m_building_set_ui.InfoButton1;
		UISprite sp = btn.GetComponentInChildren<UISprite>();
		// Falls back to the second info button when the first has no sprite child.
		if(sp == null)
		{
			btn = m_sim_main.GetSimUI.m_building_set_ui.InfoButton2;
			sp = btn.GetComponentInChildren<UISprite>();
		}

		Action<GameObject> on_tap = (GameObject obj) =>
		{
			UIEventListener.Get(btn).onClick(btn);
			DestroyFocusArrow();
			m_done = true;
		};

		// The circle is square and sized from the sprite width alone: a width of 80 gives a 160 by
		// 160 circle.
		m_focus.SetTarget(btn, sp.width *2, sp.width * 2, Vector3.zero, on_tap);
		m_arrow.SetTarget(sp, UIAnchor.Side.Top, Vector3.zero);
		
		m_proc.Func = null;
	}

	private void DestroyFocusArrow()
	{
		if(m_focus != null){
			GameObject.Destroy(m_focus.gameObject);
		}
		if(m_arrow != null){
			GameObject.Destroy(m_arrow.gameObject);
		}
	}
}
