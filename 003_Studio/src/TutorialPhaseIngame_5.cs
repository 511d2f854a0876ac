/*
 * Defines four ingame tutorial phases, each tied to a drama script. A phase receives script
 * commands in OnTutorialCommand, installs a step function on a Procedure that Update runs each
 * frame, and reports through IsTutorialCommandDone when the script may continue. In the crew
 * phases an Init step points a FocusCircle and PointingArrow at a real UI control and clears the
 * step. The circle's tap callback then forwards the click to that control and installs the next
 * step. TutorialTreatCrew1 requests TutorialTreatCrew2 when it ends, while the wanted poster and
 * weekly quest phases only play their scripts.
 */
using UnityEngine;
using Drama;
using SMVisualDefine;

/// <summary>
/// Guides the player from the hero list button through picking a hero, opening its crew slot and
/// placing a crew member, driven by the commands focus, s100, s101 and s102.
/// </summary>
public class TutorialTreatCrew1 : TutorialPhaseSequenceBase
{
	private SimMain m_sim_main;
	private FocusCircle m_circle;
	private PointingArrow m_arrow;
	/// <summary>
	/// Set by the last step of each command and cleared whenever a new command arrives;
	/// IsTutorialCommandDone returns it.
	/// </summary>
	private bool m_done = false;
	private TimeCounter m_timer;
	/// <summary>
	/// Holds the current step function; steps replace it to advance and clear it while waiting on a
	/// tap callback.
	/// </summary>
	private Procedure m_proc = new Procedure();

	protected override string DramaFilePath
	{
		get
		{
			return "Tutorial/ingame/sim_01_a";
		}
	}

	public override int PhaseNumber { get { return 5; } }

	public override TutorialType TutorialType
	{
		get
		{
			return TutorialType.Ingame;
		}
	}

	protected override void OnTutorialCommand(string param)
	{
		// Every command starts out not done; the steps it starts set m_done when the player
		// finishes them.
		m_done = false;
		
		switch (param)
		{
			case "focus":
				// Gives the scene 0.2 seconds before Init_focus starts looking for the sim
				// objects.
				m_timer = new TimeCounter(0.2f);
				m_proc.FuncExec = Init_focus;
				break;
			case "s100":
				m_proc.FuncExec = Init_tap_inn;
				break;
			case "s101":
				// Runs at once instead of through the procedure, because it only waits for the
				// hero-selected callback.
				Init_tap_hero();
				break;
			case "s102":
				m_proc.FuncExec = Init_tap_empty_slot;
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

	public override void End()
	{
		base.End();
		// Finishing this phase queues the second crew phase.
		TutorialManager.RequestTutorial_Ingame(
			TutorialIngameDef.SIM_TreatCrew2
		);
	}


	/// <summary>
	/// Retried every frame until the timer has run out, the sim scene exists and a building of type
	/// 3 is found; until then it returns without changing the step.
	/// </summary>
	private void Init_focus()
	{
		if (!m_timer.IsReached) return;

		// HERO_LIST ボタンにフォーカス

		var obj = SceneManager.GetSceneObject("sim");
		if (obj == null) return;

		m_sim_main = SceneManager.GetSceneObject("sim").GetComponent<SimMain>();
		SimBuilding inn = null;

		SimBuilding[] buf = SimBuildingManager.m_sim_building.ToArray();
		foreach (var buil in buf)
		{
			if (buil == null) continue;
			if (buil.m_sim_building_type == 3)
			{
				inn = buil;
				break;
			}
		}
		// 宿屋がクリア前に壊れていると、削除されているかもしれないのでチェック
		if (inn == null) return;

		{
			var cam = m_sim_main.GetCamera;
			// The target backs away from the inn along the camera's view direction by twice the
			// camera distance. For example, a distance of 10 puts it 20 units behind the inn, and
			// the camera then slides there over one second.
			var pos = inn.transform.position + (-cam.transform.forward * cam.m_camera_distanse * 2.0f);
			
			cam.MoveHorizontal(
				pos,
				cam.transform.rotation,
				cam.m_camera.orthographicSize,
				1.0f,
				UITweener.Method.EaseOut
			);

			var heroIcon = m_sim_main.GetIconManager.GetIcon(SIM_ICON_TYPE.HERO_LIST);
			m_circle = FocusCircle.Create();
			// The focus ring sits on the 3D hero list icon, offset 15 units upward, and its touch
			// handler is assigned right after.
			m_circle.SetTarget_3D(
				heroIcon.gameObject,
				200, 200,
				Vector3.up * 15,
				100,
				100,
				null
			);
			m_circle.eventTouched = OnTapSimIcon;

			// A one-second pause lets the camera move finish before the command is marked done.
			m_timer = new TimeCounter(1);
			m_proc.FuncExec = Update_focus;
		}
	}

	private void Update_focus()
	{
		if (!m_timer.IsReached) return;

		m_done = true;
		m_proc.Func = null;
	}

	/// <summary>
	/// Uses the circle created by the focus command, adds an arrow above it and then waits for the
	/// tap.
	/// </summary>
	private void Init_tap_inn()
	{
		m_circle.eventTouched = OnTapSimIcon;

		m_arrow = PointingArrow.Create();
		m_arrow.SetTarget(m_circle, UIAnchor.Side.Top);
		m_proc.Func = null;
	}

	/// <summary>
	/// Removes the overlay, passes the click to the icon through SendMessage, and waits for a hero
	/// to be selected in the list it opens.
	/// </summary>
	private void OnTapSimIcon(GameObject go)
	{
		GameObject.Destroy(m_circle.gameObject);
		if (m_arrow != null) GameObject.Destroy(m_arrow.gameObject);

		go.SendMessage("OnClick");
		m_proc.FuncExec = Wait_list;
	}

	private void Wait_list()
	{
		// The command stays open until the list reports at least one selected hero.
		if (m_sim_main.GetSimUI.m_hero_list_new.UseHeroList.SelectOpt.m_selected_heros.Count == 0) return;
		m_done = true;
		m_proc.Func = null;
	}

	/// <summary>
	/// Disables the close, picture book, sell and character buttons so that only hero selection
	/// works. The hero-selected callback enables them again, starts the crew slot step, and clears
	/// itself so later selections do nothing.
	/// </summary>
	private void Init_tap_hero()
	{
		m_proc.FuncExec = null;

		var close_button = m_sim_main.GetSimUI.m_hero_list_new.m_full_window.m_close_button.GetComponent<UIButton>();
		close_button.isEnabled = false;

		var picture_button = m_sim_main.GetSimUI.m_hero_list_new.HeroInfo.Param.PictureBookButton.GetComponent<UIButton>();
		picture_button.isEnabled = false;

		var sell_button = m_sim_main.GetSimUI.m_hero_list_new.HeroInfo.Param.SellButton.GetComponent<UIButton>();
		sell_button.isEnabled = false;

		var main_tex_button = m_sim_main.GetSimUI.m_hero_list_new.HeroInfo.Param.m_chara_tex_button.gameObject.GetComponent<UIButton>();
		main_tex_button.isEnabled = false;

		m_sim_main.GetSimUI.m_hero_list_new.UseHeroList.SelectFrame.SetActive(true);
		m_sim_main.GetSimUI.m_hero_list_new.UseHeroList.TutorialSelectFrame.SetActive(true);
		m_sim_main.GetSimUI.m_hero_list_new.UseHeroList.SetTutorialText(Localization.Get("CREW_TUTORIAL_TIP"));

		m_sim_main.GetSimUI.m_hero_list_new.m_hero_selected_callback = () =>
		{
			close_button.isEnabled = true;
			picture_button.isEnabled = true;
			sell_button.isEnabled = true;
			main_tex_button.isEnabled = true;

			m_sim_main.GetSimUI.m_hero_list_new.UseHeroList.SelectFrame.SetActive(false);
			m_proc.FuncExec = Init_tap_crew_slot;

			// もうやらないのでヌルッシュしておく
			m_sim_main.GetSimUI.m_hero_list_new.m_hero_selected_callback = null;
		};
	}

	private void Init_tap_crew_slot()
	{
		var go = m_sim_main.GetSimUI.m_hero_list_new.HeroInfo.Attachment.CrewSlot.gameObject;
		var col = go.GetComponent<BoxCollider>();

		m_circle = FocusCircle.Create();
		m_arrow = PointingArrow.Create();
		m_arrow.SetTarget(go, Vector3.zero);
		// The circle is 2.5 times the collider size, truncated to int; for example, a 40 by 30
		// collider gives 100 by 75.
		m_circle.SetTarget(
			go,
			(int)(col.size.x * 2.5f),
			(int)(col.size.y * 2.5f),
			Vector3.zero,
			Complete_tap_crew_slot
		);

		m_proc.Func = null;
	}

	private void Complete_tap_crew_slot(GameObject go)
	{
		// The real click runs before the overlay is removed.
		UIEventListener.Get(go).onClick(go);

		GameObject.Destroy(m_circle.gameObject);
		GameObject.Destroy(m_arrow.gameObject);

		m_done = true;
	}

	/// <summary>
	/// Waits frame by frame until the crew setting window exists, then focuses its empty crew slot.
	/// </summary>
	private void Init_tap_empty_slot()
	{
		if (CrewSettingWindow.Instance == null)
		{
			return;
		}

		var crew_slot = CrewSettingWindow.Instance.HeroPart.GetTutorialEmptyCrewIcon();

		var go = crew_slot.gameObject;
		var sp = crew_slot.GetButtonSprite();

		m_circle = FocusCircle.Create();
		m_arrow = PointingArrow.Create();
		m_arrow.SetTarget(sp, UIAnchor.Side.Center, Vector3.zero);
		m_circle.SetTarget(
			go,
			sp.width * 2,
			sp.height * 2,
			Vector3.zero,
			Complete_tap_empty_slot
		);

		// Parented under the window so they move with it and are destroyed along with it.
		m_arrow.transform.parent = CrewSettingWindow.Instance.transform;
		m_circle.transform.parent = CrewSettingWindow.Instance.transform;

		m_proc.Func = null;
	}

	private void Complete_tap_empty_slot(GameObject go)
	{
		UIEventListener.Get(go).onClick(go);
		SeManager.PlaySelect();
		// Later steps retarget this same circle and arrow instead of creating new ones.
		m_proc.FuncExec = Init_tap_unset_crew;
	}

	/// <summary>
	/// Moves the existing circle and arrow onto the crew icon to unset, so both must still exist
	/// from Init_tap_empty_slot.
	/// </summary>
	private void Init_tap_unset_crew()
	{
		var crew = CrewSettingWindow.Instance.CrewPart.GetTutorialCrewIcon();

		var go = crew.gameObject;
		var sp = crew.GetButtonSprite();

		m_circle.SetTarget(
			go,
			sp.width * 2,
			sp.height * 2,
			Vector3.zero,
			Comp_tap_unset_crew
		);

		m_arrow.SetTarget(
			sp,
			UIAnchor.Side.Center,
			Vector3.zero
		);

		m_arrow.transform.parent = CrewSettingWindow.Instance.transform;
		m_circle.transform.parent = CrewSettingWindow.Instance.transform;

		m_proc.Func = null;

	}

	private void Comp_tap_unset_crew(GameObject go)
	{
		UIEventListener.Get(go).onClick(go);
		SeManager.PlaySelect();
		m_proc.FuncExec = Init_tap_set;
	}

	private void Init_tap_set()
	{
		// The sprite used for sizing is the first UISprite found under the set button.
		var setBtn = CrewSettingWindow.Instance.CrewPart.GetSetButton().gameObject;
		var sp = setBtn.GetComponentInChildren<UISprite>();

		m_circle.SetTarget(
			setBtn,
			sp.width * 2,
			sp.height * 2,
			Vector3.zero,
			Comp_tap_set
		);

		m_arrow.SetTarget(
			sp,
			UIAnchor.Side.Center,
			Vector3.zero
		);

		m_proc.Func = null;

	}

	private void Comp_tap_set(GameObject go)
	{
		UIEventListener.Get(go).onClick(go);
		SeManager.PlaySelect();
		m_proc.FuncExec = Init_tap_ok;
	}

	private void Init_tap_ok()
	{
		var okBtn = CrewSettingWindow.Instance.Dialog.GetTutorialSetOkBtn();
		var sp = okBtn.GetComponentInChildren<UISprite>();

		m_circle.SetTarget(
			okBtn,
			sp.width * 2,
			sp.height * 2,
			Vector3.zero,
			Comp_tap_ok
		);

		m_arrow.SetTarget(
			sp,
			UIAnchor.Side.Center,
			Vector3.zero
		);

		m_proc.Func = null;

	}

	/// <summary>
	/// Last step of s102: clicks ok, removes the overlay and marks the command done.
	/// </summary>
	private void Comp_tap_ok(GameObject go)
	{
		UIEventListener.Get(go).onClick(go);
		SeManager.PlaySelect();
		GameObject.Destroy(m_circle.gameObject);
		GameObject.Destroy(m_arrow.gameObject);

		m_proc.Func = null;
		m_done = true;
	}

}

/// <summary>
/// Handles command s103: opens the hero list and crew window when needed, selects a hero with an
/// upgradable crew member, and guides the player to reinforce it.
/// </summary>
public class TutorialTreatCrew2 : TutorialPhaseSequenceBase
{
	private SimMain m_sim_main;
	private FocusCircle m_circle;
	private PointingArrow m_arrow;
	private bool m_done = false;
	private TimeCounter m_timer;
	private Procedure m_proc = new Procedure();

	protected override string DramaFilePath
	{
		get
		{
			return "Tutorial/ingame/sim_01_b";
		}
	}

	public override int PhaseNumber { get { return 37; } }

	public override TutorialType TutorialType
	{
		get
		{
			return TutorialType.Ingame;
		}
	}

	/// <summary>
	/// If the crew window is already open its buttons are sealed before the script starts;
	/// Check_crew_set releases them again.
	/// </summary>
	public override void Begin(System.Action callbackDone)
	{
		if (CrewSettingWindow.Instance != null)
		{
			CrewSettingWindow.Instance.TutorialSealedButtons();
		}

		base.Begin(callbackDone);
	}

	protected override void OnTutorialCommand(string param)
	{
		m_done = false;

		switch (param)
		{
			case "s103":
				m_proc.Func = Check_crew_set;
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

	/// <summary>
	/// Picks a route based on whether the crew setting window is open. If it is not, the hero list
	/// is opened and a hero selected first; if it is, the flow jumps straight to focusing a crew
	/// icon.
	/// </summary>
	private void Check_crew_set()
	{
		if (CrewSettingWindow.Instance != null)
		{
			CrewSettingWindow.Instance.TutorialReleaseButtons();
		}

		m_sim_main = SceneManager.GetSceneObject("sim").GetComponent<SimMain>();
		if (CrewSettingWindow.Instance == null)
		{
			m_proc.FuncExec = Open_hero_list;
		}
		else
		{
			m_proc.FuncExec = Init_tap_crew;
		}
	}

	private void Open_hero_list()
	{
		// Clicks the hero list button only while its window is hidden.
		if (m_sim_main.GetSimUI.m_hero_list_new.m_full_window.gameObject.activeSelf == false)
		{
			// HERO_LIST ボタン
			var heroIcon = m_sim_main.GetIconManager.GetIcon(SIM_ICON_TYPE.HERO_LIST);
			heroIcon.gameObject.SendMessage("OnClick");
			// The timer is only created here; Wait_hero_list skips the delay when the list was
			// already open.
			m_timer = new TimeCounter(0.5f);
		}

		m_proc.FuncExec = Wait_hero_list;
	}

	private void Wait_hero_list()
	{
		if (m_timer != null && !m_timer.IsReached) return;
		// Then waits until the list has a selected hero.
		if (m_sim_main.GetSimUI.m_hero_list_new.UseHeroList.SelectOpt.m_selected_heros.Count == 0) return;

		// A half-second pause before the hero is picked.
		m_timer = new TimeCounter(0.5f);
		m_proc.FuncExec = Select_hero;
	}

	/// <summary>
	/// Scans the heroes for one that has a crew member below CrewUtil.GetCrewMaxLevel(1), and
	/// clicks that icon unless it is already selected.
	/// </summary>
	private void Select_hero()
	{
		if (!m_timer.IsReached) return;

		HeroList.HeroListIcon first_icon = null;
		var heros = m_sim_main.GetSimUI.m_hero_list_new.UseHeroList.SelectOpt.m_heros;
		var selected_heros = m_sim_main.GetSimUI.m_hero_list_new.UseHeroList.SelectOpt.m_selected_heros;

		foreach (var icon in heros)
		{
			SvSoldierTeamObj soldier = UserDataManager.Soldiers[icon.UserData.user_hero_id];
			if (soldier != null)
			{
				if (soldier.crew_list != null && soldier.crew_list.Length > 0)
				{
					foreach (var crew in soldier.crew_list)
					{
						if (crew.level < CrewUtil.GetCrewMaxLevel(1))
						{
							first_icon = icon;
							break;
						}
					}
				}
			}
		}

		if (!selected_heros.Contains(first_icon))
		{
			first_icon.eventClicked(first_icon);
		}

		m_proc.FuncExec = Open_crew_set;
	}

	private void Open_crew_set()
	{
		// Clicks the crew slot of the selected hero directly, with no focus circle, then gives the
		// window half a second to appear.
		var crewSlotButton = m_sim_main.GetSimUI.m_hero_list_new.HeroInfo.Attachment.CrewSlot.gameObject;
		UIEventListener.Get(crewSlotButton).onClick(crewSlotButton);
		m_timer = new TimeCounter(0.5f);
		m_proc.FuncExec = Wait_crew_set;
	}

	private void Wait_crew_set()
	{
		if (!m_timer.IsReached) return;

		// Stays on this step until the window instance exists.
		if (CrewSettingWindow.Instance == null) return;

		m_proc.FuncExec = Init_tap_crew;
	}

	/// <summary>
	/// Focuses an upgradable crew icon in the window and creates the circle and arrow that the next
	/// two steps retarget.
	/// </summary>
	private void Init_tap_crew()
	{
		var crew = CrewSettingWindow.Instance.HeroPart.GetTutorialUpgradableCrewIcon();

		var go = crew.gameObject;
		var sp = crew.GetButtonSprite();

		m_circle = FocusCircle.Create();
		m_arrow = PointingArrow.Create();
		m_arrow.SetTarget(go, Vector3.zero);
		m_circle.SetTarget(
			go,
			sp.width * 2,
			sp.height * 2,
			Vector3.zero,
			Comp_tap_crew
		);

		m_arrow.transform.parent = CrewSettingWindow.Instance.transform;
		m_circle.transform.parent = CrewSettingWindow.Instance.transform;

		m_proc.Func = null;
	}

	private void Comp_tap_crew(GameObject go)
	{
		UIEventListener.Get(go).onClick(go);
		SeManager.PlaySelect();
		m_proc.FuncExec = Init_tap_reinforce;
	}

	private void Init_tap_reinforce()
	{
		var fgo = CrewSettingWindow.Instance.HeroPart.GetTutorialReinforceButton();
		var sp = fgo.GetComponentInChildren<UISprite>();

		m_arrow.SetTarget(
			fgo,
			Vector3.zero
		);

		m_circle.SetTarget(
			fgo,
			(int)(sp.width * 2.0f),
			sp.height * 2,
			Vector3.zero,
			Comp_tap_reinforce
		);

		m_proc.Func = null;
	}

	private void Comp_tap_reinforce(GameObject go)
	{
		UIEventListener.Get(go).onClick(go);
		SeManager.PlaySelect();
		m_proc.FuncExec = Init_tap_ok;
	}

	private void Init_tap_ok()
	{
		var okBtn = CrewSettingWindow.Instance.Dialog.GetTutorialReinforceOkBtn();
		var sp = okBtn.GetComponentInChildren<UISprite>();

		m_arrow.SetTarget(
			okBtn,
			Vector3.zero
		);

		m_circle.SetTarget(
			okBtn,
			(int)(sp.width * 2.0f),
			sp.height * 2,
			Vector3.zero,
			Comp_tap_ok
		);

		m_proc.Func = null;
	}

	/// <summary>
	/// Final step: clicks ok, removes the overlay and marks the command done.
	/// </summary>
	private void Comp_tap_ok(GameObject go)
	{
		UIEventListener.Get(go).onClick(go);
		GameObject.Destroy(m_circle.gameObject);
		GameObject.Destroy(m_arrow.gameObject);
		m_done = true;
	}
}

/// <summary>
/// Only plays its drama script; it takes no commands, so any command is passed to
/// TutorialCommandWarning and the phase never waits.
/// </summary>
public class TutorialWantedPoster : TutorialPhaseSequenceBase
{
	protected override string DramaFilePath
	{
		get
		{
			return "Tutorial/ingame/rts_03";
		}
	}

	public override int PhaseNumber { get { return 3; } }

	public override TutorialType TutorialType
	{
		get
		{
			return TutorialType.Ingame;
		}
	}

	protected override void OnDramaLoadDone()
	{
		base.OnDramaLoadDone();
	}

	protected override void OnTutorialCommand(string param)
	{
		// ここにはコマンド無い
		TutorialCommandWarning(param);
	}

	protected override bool IsTutorialCommandDone()
	{
		return true;
	}
}

/// <summary>
/// Plays its script with no commands; OnTutorialCommand ignores every parameter and
/// IsTutorialCommandDone is always true.
/// </summary>
public class TutorialWeeklyQuest : TutorialPhaseSequenceBase
{
	protected override string DramaFilePath
	{
		get
		{
			return "Tutorial/ingame/map_24";
		}
	}

	public override int PhaseNumber { get { return 39; } }

	public override TutorialType TutorialType
	{
		get
		{
			return TutorialType.Ingame;
		}
	}

	protected override void OnDramaLoadDone()
	{
		base.OnDramaLoadDone();
	}

	protected override void OnTutorialCommand(string param)
	{
	}

	protected override bool IsTutorialCommandDone()
	{
		return true;
	}
}
