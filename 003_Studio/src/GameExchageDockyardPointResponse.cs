using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Response for GameExchageDockyardPoint. It has no payload fields of its own; the caller keeps its local state.
/// </summary>
public class GameExchageDockyardPointResponse : ServerWebResponse
{
	public GameExchageDockyardPointResponse()
	{
		__type = "GameExchageDockyardPoint";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		yield break;
	}
}
