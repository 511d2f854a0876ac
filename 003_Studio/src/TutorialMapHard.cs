/// <summary>
/// The MAP_Hard phase of the in-game tutorial: it plays its drama, and a command in it is
/// warned about and counts as done at once.
/// </summary>
public class TutorialMapHard : TutorialPhaseSequenceBase
{
	protected override string DramaFilePath
	{
		get { return "Tutorial/ingame/map_hard"; }
	}

	public override int PhaseNumber { get { return (int)TutorialIngameDef.MAP_Hard; } }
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
