/*
 * Tutorial phase 38 follows up on the gold resource ship. Command m113 starts
 * TutorialSimResourceShip2_1, and command m114 starts TutorialSimResourceShip2_2, which is done as
 * soon as it is built. The first sequence finds the gold ship in the fleet, pans the camera to it
 * and focuses it. On tap it opens the ship, then points at the fleet upgrade button and finally at
 * the upgrade window's confirm button. The focus circle and arrow live on the outer class and are
 * destroyed after the final tap.
 */
using System;
using UnityEngine;
using Drama;
using Drama.Command;

public class TutorialSimResourceShip2 : TutorialPhaseSequenceBase
{
	private TutorialSimResourceShip2Base m_current;
	private MapMain m_map_main;
	private SimMain m_sim_main;
	private FocusCircle  m_focus;
	private PointingArrow m_arrow;
	private TimeCounter m_timer;

	public TutorialSimResourceShip2()
	{
	}
	
	protected override string DramaFilePath
	{
		get { return "Tutorial/ingame/map_22_sim_b"; }
	}
	
	public override int  PhaseNumber
	{
		get { return 38; }
	}
	
	public override TutorialType TutorialType
	{
		get { return TutorialType.Ingame; }
	}

	protected override void OnDramaLoadDone()
	{
		base.OnDramaLoadDone();
	}
	
	protected override void OnTutorialCommand(string param)
	{
		switch(param)
		{
		case "m113":
			// m_sim_main is set only here, and the m113 sequence reads it through m_tutorial.
			m_sim_main = SimMain.GetSimMain();
			m_current = new TutorialSimResourceShip2_1(this);
			break;
		case "m114":
			m_current = new TutorialSimResourceShip2_2(this);
			break;
		default:
			break;
		}
	}
	
	protected override bool IsTutorialCommandDone()
	{
		if(m_current == null)
		{
			return false;
		}
		
		bool done = m_current.IsTutorialCommandDone();
		
		if(done)
		{
			m_current = null;
		}
		return done;
	}
	
	public override void Update()
	{
		if(m_current != null)
		{
			m_current.Update();
		}
		
		base.Update();
	}

	private abstract class TutorialSimResourceShip2Base 
	{
		protected bool m_done;
		protected TutorialSimResourceShip2 m_tutorial;
		protected Procedure m_proc = new Procedure();
		protected TutorialSimResourceShip2Base(TutorialSimResourceShip2 tutorial)
		{
			m_tutorial = tutorial;
		}
		
		public bool IsTutorialCommandDone()
		{
			return m_done;
		}
		
		public void Update()
		{
			m_proc.Execute();
		}
		
		public virtual bool DummyCommunication(Type type, Action<bool,ServerWebResponse> callback)
		{
			return false;
		}
	}

	private class TutorialSimResourceShip2_1 : TutorialSimResourceShip2Base
	{
		private TimeCounter timer;
		private SimShip gold_ship;
		
		public TutorialSimResourceShip2_1(TutorialSimResourceShip2 tutorial) : base(tutorial)
		{
			m_proc.Func = TapShip;
		}
		
		private void TapShip()
		{
			SimShip[] ships = m_tutorial.m_sim_main.GetFleetSetManager.m_ship_list.ToArray();
			
			foreach( SimShip ship in ships)
			{
				if(ship.m_ship_data.ship_type == BTL_SHIP_TYPE.RESOURCE_GOLD)
				{
					gold_ship = ship;
					break;
				}
			}
			
			// With no gold ship yet, the step stays set and the fleet list is scanned again on a
			// later update.
			if(gold_ship == null)
			{
				return;
			}
			// The timer uses the pan duration, so WaitCameraMove starts highlighting once the
			// camera arrives.
			float move_time = 0.1f;
			m_tutorial.m_sim_main.GetCamera.MoveHorizontal( gold_ship.gameObject.transform.position, m_tutorial.m_sim_main.GetCamera.transform.localRotation, m_tutorial.m_sim_main.GetCamera.GetComponent<Camera>().orthographicSize, move_time, UITweener.Method.EaseInOut);
			timer = new TimeCounter(move_time, true);
			
			m_proc.Func = WaitCameraMove;
		}
		
		private void WaitCameraMove()
		{
			if( ! timer.IsReached )
			{
				return ;
			}
			
			Action<GameObject> action = (GameObject obj) =>
			{	gold_ship.OnTapEvent();
				
				m_proc.Func = TapUpgrade;
			};
			
			m_tutorial.m_focus = FocusCircle.Create();
			m_tutorial.m_arrow = PointingArrow.Create();
			
			// The 3D focus sits 10 units above the ship, and the arrow is offset 40 units downward
			// from the top side of the circle sprite.
			m_tutorial.m_focus.SetTarget_3D(gold_ship.gameObject, 300, 300,  Vector3.up *10, 300, 300, action);
			
			m_tutorial.m_arrow.SetTarget(m_tutorial.m_focus.circle, UIAnchor.Side.Top , Vector3.down * 40);
			
			m_proc.Func = null;
		}

		private void TapUpgrade()
		{
			GameObject btn = m_tutorial.m_sim_main.GetSimUI.m_fleet_set_ui.m_upgrade_button.gameObject;
			UISprite sp = btn.GetComponentInChildren<UISprite>();
			Bounds b = sp.CalculateBounds();
			
			Action<GameObject> on_tap = (GameObject obj) =>{
				UIEventListener.Get(btn).onClick(btn);
				// The upgrade tap keeps the circle and arrow alive so TapOK can retarget them.
				m_proc.Func = TapOK;
			};
			
			m_tutorial.m_arrow.SetTarget(sp, UIAnchor.Side.Top, Vector3.zero);
			m_tutorial.m_focus.SetTarget(btn, (int)(b.size.x * 2.0f), (int)(b.size.y * 2.0f), Vector3.zero, on_tap);
			
			m_proc.Func = null;
		}

		private void TapOK()
		{
			ShipUpgradeInfoWindow win = ShipUpgradeInfoWindow.Instance;
			// Waits for the upgrade info window to exist before pointing at its button.
			if(win == null)
			{
				return;
			}
			GameObject btn = win.UpgradeButton;
			UISprite sp = btn.GetComponentInChildren<UISprite>();
			Bounds b = sp.CalculateBounds();
			
			Action<GameObject> on_tap = (GameObject obj) =>{
				UIEventListener.Get(btn).onClick(btn);
				
				GameObject.Destroy(m_tutorial.m_arrow.gameObject);
				GameObject.Destroy(m_tutorial.m_focus.gameObject);
				
				m_done = true;
			};
			
			m_tutorial.m_arrow.SetTarget(sp, UIAnchor.Side.Top, Vector3.zero);
			m_tutorial.m_focus.SetTarget(btn, (int)(b.size.x * 2.0f), (int)(b.size.y * 2.0f), Vector3.zero, on_tap);
			
			m_proc.Func = null;
		}
	
	}

	/// <summary>
	/// The m114 sequence has no steps: m_done is set in the constructor, so it reports done on the
	/// first poll.
	/// </summary>
	private class TutorialSimResourceShip2_2 : TutorialSimResourceShip2Base
	{
		public TutorialSimResourceShip2_2(TutorialSimResourceShip2 tutorial) : base(tutorial)
		{
			m_done = true;
		}
	}
}
