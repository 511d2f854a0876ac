/*
 * Guides the player from the sim town to the job-change button, driven by the drama commands
 * "s001" to "s004". Each command clears m_done and installs a step on m_proc; Update runs that
 * step every frame through Execute, and the step sets m_done when its wait ends. "s002" leaves
 * m_circle in place for "s003", which makes the circle tappable and adds an arrow. The tap starts
 * the scene change, and "s004" then circles the job-change button in the compose scene.
 */
using UnityEngine;

public class TutorialJobChange : TutorialPhaseSequenceBase
{
	private SimMain m_sim_main = null;
	
	private ComposeMain m_compose_main = null;
	int m_count = 0;
	
	private FocusCircle m_circle;
	private PointingArrow m_arrow;
	private bool m_done;
	Drama.TimeCounter timer;
	
	private Procedure m_proc = new Procedure();

    /* ----------------------------------------
	 *  public override
	 * ----------------------------------------*/
	protected override string DramaFilePath
	{ 
		get{ return "Tutorial/ingame/sim_16"; }
	}

	public override int PhaseNumber{ get { return (int)TUTORIAL_PHASE.sim_job_change; } }
	public override TutorialType TutorialType {	get { return TutorialType.Ingame; } }
	public override bool IsSyncConnection { get { return true; } }
	protected override void OnDramaLoadDone()
	{
		base.OnDramaLoadDone ();
	}

	protected override void OnTutorialCommand( string param )
	{
		// Cleared for every command, so IsTutorialCommandDone holds the drama until the chosen
		// step finishes; unknown commands are done at once.
		m_done = false;

		switch (param)
		{
			case "s001":		timer = new Drama.TimeCounter( 0.2f, true ); m_proc.Func = Init_focus;				break;
			case "s002":		timer = new Drama.TimeCounter( 0.2f, true ); m_proc.FuncExec = Init_focus_trainingcamp;		break;
			case "s003":		m_proc.FuncExec = Init_change_scnene;		break;
			case "s004":		m_proc.FuncExec = Init_tap_job_change;		break;
			default:			m_done = true; TutorialCommandWarning( param );											break;
		}
	}
	protected override bool IsTutorialCommandDone()
	{
		return m_done;
	}

	public override void Update ()
	{
		base.Update ();

		m_proc.Execute();
	}

	/* ----------------------------------------
	 *  ジョブ！！！
	 * ----------------------------------------*/
		// 訓練所アイコンを見せる
	private void Init_focus()
	{
		// The 0.2 s timer set by "s001" delays the first look, and each early return leaves this
		// step installed on m_proc.
		if (!timer.IsReached)
			return;

		var work = SceneManager.GetSceneObject ("sim");
		if (work == null)
			return;
		
		m_sim_main = SceneManager.GetSceneObject( "sim" ).GetComponent<SimMain>();
		SimBuilding building = null;
		foreach (SimBuilding b in SimBuildingManager.m_sim_building)
		{
			if (b == null)
				continue;
			
			if( (SIM_BUILDING_TYPE)b.m_sim_building_type == SIM_BUILDING_TYPE.UPGRADE_SPACE )
			{
				building = b;
				break;
			} 
		}
		if (building == null)
			return;

		// アイコンのタップ不可能にして
		building.m_sim_icon.GetComponent<BoxCollider>().enabled = false;
			
		// 訓練所アイコンに向かってカメラを寄せる。
		var camera = m_sim_main.GetCamera;
		// The look-at point lies behind the building along the camera's view, at twice the camera
		// distance: with distance 10 and forward (0,0,1) it is the building position plus
		// (0,0,-20). The new 1 s timer gives Update_focus its delay before m_done is set.
		var look_at = building.transform.position + -camera.transform.forward * camera.m_camera_distanse * 2.0f;
		camera.MoveHorizontal( look_at, camera.transform.rotation, camera.m_camera.orthographicSize, 1.0f, UITweener.Method.EaseOut );
		timer = new Drama.TimeCounter (1.0f, true);
		m_proc.Func = Update_focus;
	}
	
	private void Update_focus()
	{
		if (!timer.IsReached)
			return;
		
		m_done = true;
		m_proc.Func = null;
	}
	
	private void Init_focus_trainingcamp()
	{
		if (!timer.IsReached)
			return;
		
		var work = SceneManager.GetSceneObject ("sim");
		if (work == null)
			return;
		
		m_sim_main = SceneManager.GetSceneObject( "sim" ).GetComponent<SimMain>();
		SimBuilding building = null;
		foreach (SimBuilding b in SimBuildingManager.m_sim_building)
		{
			// Empty entries are skipped, as in Init_focus.
			if (b == null)
				continue;

			if( (SIM_BUILDING_TYPE)b.m_sim_building_type == SIM_BUILDING_TYPE.TRAINING )
			{
				building = b;
				break;
			} 
		}
		if (building == null)
			return;

		var camera = m_sim_main.GetCamera;
		var look_at = building.transform.position + -camera.transform.forward * camera.m_camera_distanse * 2.0f;
		camera.MoveHorizontal( look_at, camera.transform.rotation, camera.m_camera.orthographicSize, 1.0f, UITweener.Method.EaseOut );

		var training_icon = SimMain.GetSimMain().GetIconManager.GetIcon(SIM_ICON_TYPE.TRAINING);

		m_circle = FocusCircle.Create();
		// The circle is 200x200 around the training icon, raised by Vector3.up * 15, and has no
		// callback yet; Init_change_scnene attaches one.
		m_circle.SetTarget_3D( training_icon.gameObject, 200, 200, Vector3.up * 15, 100, 100, null );
		timer = new Drama.TimeCounter (1.0f, true);
		m_proc.Func = Update_focus;
	}
	
	private void Init_change_scnene()
	{
		// Uses the circle left by "s002", so that command must come first.
		m_circle.eventTouched = OnTapSimIcon;
		m_arrow = PointingArrow.Create();
		m_arrow.SetTarget(m_circle, UIAnchor.Side.Top);
		m_proc.Func = null;
	}

	private void OnTapSimIcon(GameObject go)
	{
		GameObject.Destroy(m_circle.gameObject);
		GameObject.Destroy(m_arrow.gameObject);

		// The tapped object's own OnClick handler starts the scene change; Update_change_scene
		// then waits for SceneManager.IsDone.
		go.SendMessage("OnClick");
		
		m_proc.Func = Update_change_scene;
	}
	
	private void Update_change_scene()	
	{
		if(SceneManager.IsDone == false)
			return;
		
		m_done = true;
		m_proc.Func = null;
	}
	
	
	/* 訓練ボタン */
	
	private void Init_tap_job_change()
	{
		// Returns until the compose scene object exists, and this step stays installed meanwhile.
		var work = SceneManager.GetSceneObject ("compose");
		if (work == null)
			return;

		m_compose_main = SceneManager.GetSceneObject( "compose" ).GetComponent<ComposeMain>();
		var obj = m_compose_main.Top.m_jobchange_button.gameObject;
		var sprite = obj.GetComponent<UISprite>();

		m_circle = FocusCircle.Create();
		m_arrow = PointingArrow.Create();
		m_arrow.SetTarget (sprite, UIAnchor.Side.Right, new Vector3(0,0,0));
		// The circle is twice the sprite size, so a 100x50 sprite gives 200x100, and the arrow
		// sits on the sprite's right edge.
		m_circle.SetTarget (obj, sprite.width * 2, sprite.height * 2, Vector3.zero, Complete_tap_compose);
		m_proc.Func = null;
	}

	private void Complete_tap_compose(GameObject go)
	{
		// The button's own handler runs as if it had been clicked, and only then are both focus
		// objects removed and the command completed.
		m_compose_main.Top.m_jobchange_button.onClick.Invoke(go);

		GameObject.Destroy(m_circle.gameObject);
		GameObject.Destroy(m_arrow.gameObject);

		m_done = true;
		m_proc.Func = null;
	}
}
