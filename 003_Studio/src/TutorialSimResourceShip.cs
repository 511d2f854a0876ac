/*
 * Tutorial phase 34 guides the player through building a gold resource ship in the sim scene and
 * queues the second resource ship tutorial when it ends. Command m112 fetches SimMain and starts
 * the nested TutorialSimResourceShip1_1 sequence, while other commands are ignored without a
 * warning. The nested sequence runs in this order: build button, wait for the tab menu animation,
 * gold ship list item, camera wait, fleet upgrade button. It uses the focus circle, arrow and
 * timer stored on the outer class. Touch input is locked during the two waits and unlocked when
 * each ends.
 */
using System;
using UnityEngine;
using Drama;
using Drama.Command;

public class TutorialSimResourceShip : TutorialPhaseSequenceBase
{
	private TutorialSimResourceShip1Base m_current;
	private MapMain m_map_main;
	private SimMain m_sim_main;
	private FocusCircle  m_focus;
	private PointingArrow m_arrow;
	private TimeCounter m_timer;

	public TutorialSimResourceShip()
	{
	}
	
	protected override string DramaFilePath
	{
		get { return "Tutorial/ingame/map_22_sim_a"; }
	}
	
	public override int  PhaseNumber
	{
		get { return 34; }
	}
	
	public override TutorialType TutorialType
	{
		get { return TutorialType.Ingame; }
	}
	
	protected override void OnTutorialCommand(string param)
	{
		switch(param)
		{
		case "m112":
			m_sim_main = SimMain.GetSimMain();
			m_current = new TutorialSimResourceShip1_1(this);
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

	public override void End()
	{
		base.End();

		TutorialManager.RequestTutorial_Ingame(TutorialIngameDef.SIM_ResourceShip2);
	}
	
	/// <summary>
	/// Shared base for the nested steps: Update runs whichever step is set on m_proc, and the owner
	/// polls m_done.
	/// </summary>
	private abstract class TutorialSimResourceShip1Base
	{
		protected bool m_done;
		protected TutorialSimResourceShip m_tutorial;
		protected Procedure m_proc = new Procedure();
		protected TutorialSimResourceShip1Base(TutorialSimResourceShip tutorial)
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

	private class TutorialSimResourceShip1_1 : TutorialSimResourceShip1Base
	{
		public TutorialSimResourceShip1_1(TutorialSimResourceShip tutorial)
			: base(tutorial)
		{
			m_proc.Func = TapBuild;
		}

		/// <summary>
		/// Creates the focus circle and arrow only if they are missing, so steps reached by
		/// different paths share one pair.
		/// </summary>
		private void CreateTutorial()
		{
			if(m_tutorial.m_focus == null) m_tutorial.m_focus = FocusCircle.Create();
			if(m_tutorial.m_arrow == null) m_tutorial.m_arrow = PointingArrow.Create();
		}

		private void TapBuild()
		{
			// If the tab menu is already open, the build button is skipped and the gold ship step
			// runs next.
			if(SelectTabMenu.s_select_tab_menu != null)
			{
				m_proc.Func = TapGoldShip;
				return;
			}

			CreateTutorial();

			GameObject btn = m_tutorial.m_sim_main.GetSimUI.m_sim_main_ui.BuildButton;
			UISprite sp = btn.GetComponentInChildren<UISprite>();
			Bounds b = sp.CalculateBounds();

			Action<GameObject> on_tap = (GameObject obj) =>
			{
				m_tutorial.m_timer = new TimeCounter(0.5f, true); // fromを追うのでメニューが出てくるアニメの時間を待つ
				UIEventListener.Get(btn).onClick(btn);
				// The pair is hidden rather than destroyed so TapGoldShip can show it again.
				m_tutorial.m_arrow.gameObject.SetActive(false);
				m_tutorial.m_focus.gameObject.SetActive(false);
				m_proc.Func = WaitTabAnim;
				UIManager.LockTouch();
			};

			m_tutorial.m_arrow.SetTarget(sp, UIAnchor.Side.Top, Vector3.zero);
			m_tutorial.m_focus.SetTarget(btn, (int)(b.size.x * 2.0f), (int)(b.size.y * 2.0f), Vector3.zero, on_tap);

			m_proc.Func = null;
		}

		private void WaitTabAnim()
		{
			if(!m_tutorial.m_timer.IsReached)
			{
				return;
			}

			// Also waits until the menu list has been filled, because GetGoldShipButton reads its
			// items.
			if(SelectTabMenu.s_select_tab_menu.m_list.m_items == null)
			{
				return;
			}

			m_proc.FuncExec = TapGoldShip;
			UIManager.UnlockTouch();
		}

		private void TapGoldShip()
		{
			CreateTutorial();
			
			SelectTabItemPart item = GetGoldShipButton();
			if(item == null)
			{
				// No gold resource ship is listed, so the step ends here.
				GameObject.Destroy(m_tutorial.m_arrow.gameObject);
				GameObject.Destroy(m_tutorial.m_focus.gameObject);
				m_proc.Func = null;
				m_done = true;
				return;
			}
			UISprite sp = item.BG;
			Bounds b = sp.CalculateBounds();
			
			Action<GameObject> on_tap = (GameObject obj) =>{
				UIManager.LockTouch();
				m_tutorial.m_timer = new TimeCounter(0.2f, true); // itemを追うのでタップアニメの時間を待つ(ちょっと不安)
				UIEventListener event_listener = item.gameObject.GetComponentInChildren<UIEventListener>();
				event_listener.onClick(item.gameObject);
				m_tutorial.m_arrow.gameObject.SetActive(false);
				m_tutorial.m_focus.gameObject.SetActive(false);
				m_proc.Func = WaitCameraMove;
			};
			m_tutorial.m_arrow.gameObject.SetActive(true);
			m_tutorial.m_focus.gameObject.SetActive(true);
			
			m_tutorial.m_arrow.SetTarget(sp, UIAnchor.Side.Top, Vector3.zero);
			// The list item gets a larger circle than the buttons: bounds of 40 by 40 give 100 by
			// 100.
			m_tutorial.m_focus.SetTarget(item.gameObject, (int)(b.size.x * 2.5f), (int)(b.size.y * 2.5f), Vector3.zero, on_tap);
			m_proc.Func = null;
		}

		private SelectTabItemPart GetGoldShipButton()
		{
			// Returns the icon of the first listed item whose ship the user owns with the gold
			// resource type. Items with no owned-ship entry are skipped, and null means no match.
			SelectTabMenuListItem[] items = SelectTabMenu.s_select_tab_menu.m_list.m_items.ToArray();
			foreach(SelectTabMenuListItem item in items)
			{
				if(UserDataManager.Ships.ContainsKey(item.ItemData.personal_id))
				{
					SvShipAllData ship_data = UserDataManager.Ships[item.ItemData.personal_id];
					ClShipData c_ship_data = DataTableManager.GetData<ClShipData>(ship_data.ship_id);
					if(c_ship_data.ship_type == BTL_SHIP_TYPE.RESOURCE_GOLD)
					{
						return item.icon;
					}
				}
			}
			return null;
		}

		private void WaitCameraMove()
		{
			if(!m_tutorial.m_timer.IsReached)
			{
				return;
			}
			
			m_proc.FuncExec = TapConfirm;
		}
		
		private void TapConfirm()
		{
			// Releases the touch lock taken when the gold ship item was tapped.
			UIManager.UnlockTouch();
			GameObject btn = m_tutorial.m_sim_main.GetSimUI.m_fleet_set_ui.m_upgrade_button.gameObject;
			UISprite sp = btn.GetComponentInChildren<UISprite>();
			Bounds b = sp.CalculateBounds();
			
			Action<GameObject> on_tap = (GameObject obj) =>{
				UIEventListener.Get(btn).onClick(btn);
				
				GameObject.Destroy(m_tutorial.m_arrow.gameObject);
				GameObject.Destroy(m_tutorial.m_focus.gameObject);
				
				m_done = true;
			};
			
			// After the item tap the pair was hidden, not destroyed, so normally it is reactivated
			// here; it is recreated only if missing.
			if(m_tutorial.m_arrow == null){
				m_tutorial.m_arrow = PointingArrow.Create();
			}else {
				m_tutorial.m_arrow.gameObject.SetActive(true);
			}
			
			if(m_tutorial.m_focus == null){
				m_tutorial.m_focus = FocusCircle.Create();
			}else{
				m_tutorial.m_focus.gameObject.SetActive(true);
			}
			
			m_tutorial.m_arrow.SetTarget(sp, UIAnchor.Side.Top, Vector3.zero);
			m_tutorial.m_focus.SetTarget(btn, (int)(b.size.x * 2.0f), (int)(b.size.y * 2.0f), Vector3.zero, on_tap);
			
			m_proc.Func = null;
		}
		
	}
}
