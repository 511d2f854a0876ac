/// <summary>
/// The RTS_2 phase of the intro tutorial: the second battle, started as RTS_1 starts the first,
/// from its own sample data and quest.
/// </summary>
public class TutorialRTS2 : TutorialRTS1
{
	protected override string DramaFilePath
	{
		get { return "Tutorial/intro/rts_2"; }
	}

	protected override string SampleReply { get { return "UserData_RTS2"; } }

	protected override int QuestId { get { return 2; } }

	public override int PhaseNumber { get { return (int)TutorialIntroDef.RTS_2; } }
}
