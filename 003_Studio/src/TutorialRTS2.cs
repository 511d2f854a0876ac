/// <summary>
/// The RTS_2 phase of the intro tutorial: it plays its drama, and a command in it is
/// warned about and counts as done at once.
/// </summary>
public class TutorialRTS2 : TutorialPhaseSequenceBase
{
	protected override string DramaFilePath
	{
		get { return "Tutorial/intro/rts_2"; }
	}

	public override int PhaseNumber { get { return (int)TutorialIntroDef.RTS_2; } }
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
