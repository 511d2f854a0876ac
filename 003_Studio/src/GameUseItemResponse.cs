using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Response for GameUseItem. It has no payload fields of its own; the caller keeps its local state.
/// </summary>
public class GameUseItemResponse : ServerWebResponse
{
	public GameUseItemResponse()
	{
		__type = "GameUseItem";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		yield break;
	}
}
