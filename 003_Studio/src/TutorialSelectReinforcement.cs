/// <summary>
/// The reinforcement step of the MAP_Resource tutorial, begun when the helper window opens; it plays
/// its drama, and a command in it is
/// warned about and counts as done at once.
/// </summary>
public class TutorialSelectReinforcement : TutorialPhaseSequenceBase
{
	protected override string DramaFilePath
	{
		get { return "Tutorial/ingame/map_resource_reinforcement"; }
	}

	public override int PhaseNumber { get { return (int)TutorialIngameDef.MAP_Resource; } }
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
