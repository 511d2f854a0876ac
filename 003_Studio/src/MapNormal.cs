/// <summary>
/// The harbour of a normal sea chart; each chart (MapFirst, MapSecond, MapHard...) names its own
/// map series, and MapBase does the rest.
/// </summary>
public class MapNormal : MapBase
{
	// The sea chart's in-game tutorial once the chart is set up (the first of TutorialManager's map list whose condition holds), as the home port asks for its own; the event and travel charts keep theirs empty.
	public override void CheckIngameTutorial()
	{
		TutorialManager.RequestIngameTutorial_MAP();
	}

	// An open area's first hub is open, as OpenFirstHub opens it when the area opens.
	protected override void FirstHubEnable(int area)
	{
		GetArea(area).GetHub(0).Enable();
	}
}
