/// <summary>
/// The WaitDownload phase of the intro tutorial, played in the boot scene while BootMain downloads
/// and loads the common data: it plays its drama, and a command in it is warned about and counts as
/// done at once. It does not end with its drama: BootMain begins the game summary once its loads
/// are done.
/// </summary>
public class TutorialFirstDownload : TutorialPhaseSequenceBase
{
	protected override string DramaFilePath
	{
		get { return "Tutorial/intro/waitdownload"; }
	}

	public override int PhaseNumber { get { return (int)TutorialIntroDef.WaitDownload; } }
	public override TutorialType TutorialType { get { return TutorialType.Intro; } }

	protected override void OnTutorialCommand(string param)
	{
		TutorialCommandWarning(param);
	}

	protected override bool IsTutorialCommandDone()
	{
		return true;
	}

	public override void End()
	{
	}
}
