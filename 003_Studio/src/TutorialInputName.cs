/// <summary>
/// The InputName phase of the intro tutorial: it plays its drama while the name input window is
/// open, and ends once the player's name is registered and the window closes; a command in the
/// drama is warned about and counts as done at once.
/// </summary>
public class TutorialInputName : TutorialPhaseSequenceBase
{
	protected override string DramaFilePath
	{
		get { return "Tutorial/intro/inputname"; }
	}

	public override int PhaseNumber { get { return (int)TutorialIntroDef.InputName; } }
	public override TutorialType TutorialType { get { return TutorialType.Intro; } }

	bool m_named = false;

	public override void Begin(System.Action callbackDone)
	{
		base.Begin(callbackDone);
		UserNameInputWindow.CreateAndOpen().eventFinished += delegate() { m_named = true; };
	}

	public override void Update()
	{
		if (!m_named)
		{
			return;
		}
		base.Update();
	}

	protected override void OnTutorialCommand(string param)
	{
		TutorialCommandWarning(param);
	}

	protected override bool IsTutorialCommandDone()
	{
		return true;
	}
}
