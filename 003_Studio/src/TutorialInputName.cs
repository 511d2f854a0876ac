/// <summary>
/// The InputName phase of the intro tutorial: it plays its drama, whose "tutorial input_name" command
/// opens the name input window and waits until the player's name is registered and the window
/// closes; any other command in the drama is warned about and counts as done at once.
/// </summary>
public class TutorialInputName : TutorialPhaseSequenceBase
{
	protected override string DramaFilePath
	{
		get { return "Tutorial/intro/inputname"; }
	}

	public override int PhaseNumber { get { return (int)TutorialIntroDef.InputName; } }
	public override TutorialType TutorialType { get { return TutorialType.Intro; } }

	bool m_asked = false;
	bool m_named = false;

	protected override void OnTutorialCommand(string param)
	{
		if (param != "input_name")
		{
			TutorialCommandWarning(param);
			return;
		}
		m_asked = true;
		UserNameInputWindow.CreateAndOpen().eventFinished += delegate() { m_named = true; };
	}

	protected override bool IsTutorialCommandDone()
	{
		return !m_asked || m_named;
	}
}
