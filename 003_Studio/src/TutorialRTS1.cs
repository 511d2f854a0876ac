/// <summary>
/// The RTS_1 phase of the intro tutorial: it plays its drama, and a command in it is
/// warned about and counts as done at once.
/// </summary>
public class TutorialRTS1 : TutorialPhaseSequenceBase
{
	protected override string DramaFilePath
	{
		get { return "Tutorial/intro/rts_1"; }
	}

	public override int PhaseNumber { get { return (int)TutorialIntroDef.RTS_1; } }
	public override TutorialType TutorialType { get { return TutorialType.Intro; } }

	protected override void OnTutorialCommand(string param)
	{
		TutorialCommandWarning(param);
	}

	protected override bool IsTutorialCommandDone()
	{
		return true;
	}
}
