/// <summary>
/// The SIM_1 phase of the intro tutorial: it plays its drama, and a command in it is
/// warned about and counts as done at once.
/// </summary>
public class TutorialSim1 : TutorialPhaseSequenceBase
{
	protected override string DramaFilePath
	{
		get { return "Tutorial/intro/sim_1"; }
	}

	public override int PhaseNumber { get { return (int)TutorialIntroDef.SIM_1; } }
	public override TutorialType TutorialType { get { return TutorialType.Intro; } }

	protected override void OnTutorialCommand(string param)
	{
		TutorialCommandWarning(param);
	}

	protected override bool IsTutorialCommandDone()
	{
		return true;
	}

	// The drama waits for the home port to load and fade in (Process_Intro's SetWaitForFadein).
	public override void Update()
	{
		if (!m_wait_fadein) base.Update();
	}
}
