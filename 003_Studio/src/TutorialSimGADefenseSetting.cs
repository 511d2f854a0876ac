/*
 * Runs one phase of the in-game tutorial around the arena defense setting, driven by commands from
 * its drama script. Each command resets m_done and sets a step on m_proc: s001 highlights the PvP
 * button, s002 the defense entry in the battle select window, and s003 the auto-select button and
 * then the start button. Update runs the base sequence first and then the current step. A step
 * that finds its scene, window or button not ready returns before clearing the step, leaving it
 * for later updates. Each highlight forwards the tap to the real button's click handler before the
 * circle and arrow are removed and m_done is set.
 */
using System;
using UnityEngine;
using Drama;
using Drama.Command;



public class TutorialSimGADefenseSetting : TutorialPhaseSequenceBase
{
	private SimMain m_sim_main;
	private FocusCircle  m_circle;
	private PointingArrow m_arrow;
	private bool m_done;
	private TimeCounter timer;

	private Procedure m_proc = new Procedure();

	public TutorialSimGADefenseSetting()
	{
	}

	protected override string DramaFilePath
	{
		get { return "Tutorial/ingame/sim_15"; }
	}

	public override int PhaseNumber
	{
		get { return 43; }
	}

	public override TutorialType TutorialType
	{
		get { return TutorialType.Ingame; }
	}

	protected override void OnTutorialCommand(string param)
	{
		m_done = false;
		switch(param)
		{
		case "s001":
			m_proc.FuncExec = TapPvp;
			break;
		case "s002":
			m_proc.FuncExec = TapPvPSelect;
			break;
		case "s003":
			m_proc.FuncExec = TapAutoSelect;
			break;
		default:
			TutorialCommandWarning(param);
			break;

		}
	}

	protected override bool IsTutorialCommandDone()
	{
		return m_done;
	}

	public override void Update()
	{
		base.Update();

		m_proc.Execute();
	}

	private void TapPvp()
	{
		GameObject sim_object = SceneManager.GetSceneObject("sim");
		if(sim_object == null)
		{
			return;
		}

		m_sim_main = SceneManager.GetSceneObject("sim").GetComponent<SimMain>();

		m_circle = FocusCircle.Create();
		m_arrow = PointingArrow.Create();

		GameObject pvp_btn = m_sim_main.GetSimUI.m_sim_main_ui.PvPButton;
		UISprite sp = pvp_btn.GetComponent<UISprite>();
		Bounds b = sp.CalculateBounds();

		System.Action<GameObject> on_tap = (GameObject obj) =>{
			UIEventListener.Get(pvp_btn).onClick(pvp_btn);

			GameObject.Destroy(m_arrow.gameObject);
			GameObject.Destroy(m_circle.gameObject);
			m_done = true;
		};

		// The circle is twice the sprite bounds, truncated to int: bounds of 60 by 45 give 120 by
		// 90.
		m_circle.SetTarget( pvp_btn, (int)(b.size.x * 2.0f), (int)(b.size.y * 2.0f), Vector3.zero, on_tap);
		m_arrow.SetTarget(sp, UIAnchor.Side.Bottom, Vector3.zero);
		
		m_proc.Func = null;
	}

	private void TapPvPSelect()
	{
		if(PvPBattleSelectWindow.Instance != null)
		{
			GameObject select_btn = PvPBattleSelectWindow.Instance.GAMenu.m_defense_button.gameObject;
			UISprite sp = select_btn.GetComponentInChildren<UISprite>();
			
			m_circle = FocusCircle.Create();
			m_arrow = PointingArrow.Create();
			
			System.Action<GameObject> on_tap = (GameObject obj) =>{
				UIEventListener.Get(select_btn).onClick(select_btn);
				
				GameObject.Destroy(m_arrow.gameObject);
				GameObject.Destroy(m_circle.gameObject);

				m_done = true;
			};
			
			m_circle.SetTarget( select_btn, sp.width * 2, sp.height *2, Vector3.zero, on_tap);
			m_arrow.SetTarget(sp, UIAnchor.Side.Top, Vector3.zero);
			
			m_proc.Func = null;
		}
	}

	private void TapAutoSelect()
	{
		// Waits until the setting window is in defense mode; the circle and arrow made here are
		// kept for TapSelectOK, which only retargets them.
		if(GrandAreanaSettingWindow.Instance.IsDefence)
		{
			m_circle = FocusCircle.Create();
			m_arrow = PointingArrow.Create();
			
			GameObject auto_button = GrandAreanaSettingWindow.Instance.AutoSelectButton;
			UISprite sp = auto_button.GetComponentInChildren<UISprite>();
			
			System.Action<GameObject> on_tap = (GameObject obj) =>{
				UIEventListener.Get(auto_button).onClick(auto_button);
				
				// Instead of finishing, this tap moves on to the start button step, so m_done
				// stays false.
				m_proc.Func = TapSelectOK;
			};
			
			m_circle.SetTarget( auto_button, sp.width * 2, sp.height * 2, Vector3.zero, on_tap);
			m_arrow.SetTarget(sp, UIAnchor.Side.Top, Vector3.zero);
			
			m_proc.Func = null;
		}
	}

	private void TapSelectOK()
	{
		GameObject ok_button = GrandAreanaSettingWindow.Instance.StartButton;
		UIButton btn = ok_button.GetComponent<UIButton>();
		// Stays pending until the start button is enabled.
		if(btn.isEnabled)
		{
			UISprite sp = ok_button.GetComponentInChildren<UISprite>();
			
			System.Action<GameObject> on_tap = (GameObject obj) =>{
				UIEventListener.Get(ok_button).onClick(ok_button);
				
				GameObject.Destroy(m_arrow.gameObject);
				GameObject.Destroy(m_circle.gameObject);
				
				m_done = true;
			};
			
			m_circle.SetTarget( ok_button, sp.width * 2, sp.height * 2, Vector3.zero, on_tap);
			m_arrow.SetTarget(sp, UIAnchor.Side.Top, Vector3.zero);
			
			m_proc.Func = null;
		}
	}
}
