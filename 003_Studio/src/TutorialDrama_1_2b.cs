/// <summary>
/// The Drama_1_2b phase of the intro tutorial: it plays its drama, and a command in it is
/// warned about and counts as done at once.
/// </summary>
public class TutorialDrama_1_2b : TutorialPhaseSequenceBase
{
	protected override string DramaFilePath
	{
		get { return "Tutorial/intro/drama_1_2b"; }
	}

	public override int PhaseNumber { get { return (int)TutorialIntroDef.Drama_1_2b; } }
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
