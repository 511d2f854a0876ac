/// <summary>
/// The LEAGUE phase of the in-game tutorial: it plays its drama, and a command in it is
/// warned about and counts as done at once.
/// </summary>
public class TutorialLeague : TutorialPhaseSequenceBase
{
	protected override string DramaFilePath
	{
		get { return "Tutorial/ingame/league"; }
	}

	public override int PhaseNumber { get { return (int)TutorialIngameDef.LEAGUE; } }
	public override TutorialType TutorialType { get { return TutorialType.Ingame; } }

	protected override void OnTutorialCommand(string param)
	{
		TutorialCommandWarning(param);
	}

	protected override bool IsTutorialCommandDone()
	{
		return true;
	}
}
