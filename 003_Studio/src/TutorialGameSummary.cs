/*
 * Plays the intro drama. On the "change_leader" command it hands control to a
 * TutorialGameSummary_ChangeLeader step, which Update drives each frame until that step reports
 * done. End then builds TutorialGameSummary_ShowTutorialIntoEnd, whose constructor sends the
 * achievement reward request.
 */
using UnityEngine;

public class TutorialGameSummary : TutorialPhaseSequenceBase
{
	private TutorialGameSummaryBase m_current = null;
		
	public override int PhaseNumber{ get { return (int)TUTORIAL_PHASE.game_summary; } }
	public override TutorialType TutorialType {	get { return TutorialType.Intro; } }
	
	protected override string DramaFilePath
	{ 
		get{ return "Tutorial/intro/tutorial_01_c"; }
	}

	protected override void OnDramaLoadDone()
	{
		base.OnDramaLoadDone ();
	}

	public override void Begin( System.Action callbackDone )
	{
		base.Begin( callbackDone );
	}

	protected override void OnTutorialCommand( string param )
	{
		switch (param)
		{
			case "change_leader":		m_current = new TutorialGameSummary_ChangeLeader();		break;
		}
	}
	protected override bool IsTutorialCommandDone()
	{
		// With no active step this reports not done; a finished step is dropped so the next
		// command starts fresh.
		if (m_current == null)
			return false;
		
		var done = m_current.IsTutorialCommandDone();
		if (done)
			m_current = null;
		
		return done;
	}

	public override void Update()
	{
		if (m_current != null)
			m_current.Update();
		
		base.Update ();
	}
	
	public override void End ()
	{
		base.End ();

		var work = new TutorialGameSummary_ShowTutorialIntoEnd();
	}
	
}
