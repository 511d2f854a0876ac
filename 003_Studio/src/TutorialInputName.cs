/// <summary>
/// The InputName phase of the intro tutorial: it plays its drama, and a command in it is
/// warned about and counts as done at once.
/// </summary>
public class TutorialInputName : TutorialPhaseSequenceBase
{
	protected override string DramaFilePath
	{
		get { return "Tutorial/intro/inputname"; }
	}

	public override int PhaseNumber { get { return (int)TutorialIntroDef.InputName; } }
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
