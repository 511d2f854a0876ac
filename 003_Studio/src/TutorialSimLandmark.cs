/*
 * Tutorial phase 12 that plays the sim_08 drama and, on command s105, hands control to a
 * TutorialLandmark_1 sequence, updating it each frame before the base sequence.
 */
using UnityEngine;
using Drama;
using Drama.Command;

public class TutorialSimLandmark : TutorialPhaseSequenceBase
{
	TutorialLandmark_1 m_current;

	public TutorialSimLandmark()
	{
	}

	protected override string DramaFilePath
	{
		get { return "Tutorial/ingame/sim_08"; }
	}
	
	public override int  PhaseNumber
	{
		get { return 12; }
	}
	
	public override TutorialType TutorialType
	{
		get { return TutorialType.Ingame; }
	}
	
	protected override void OnTutorialCommand(string param)
	{
		switch(param)
		{
		case "s105":
			m_current = new TutorialLandmark_1();
			break;
		default:
			TutorialCommandWarning(param);
			break;
		}
	}
	
	/// <summary>
	/// Reports false while no sequence runs, and drops a finished sequence so that later calls
	/// return false again.
	/// </summary>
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
}
