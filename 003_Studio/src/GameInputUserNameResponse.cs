using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Response for GameInputUserName. It has no payload fields of its own; the caller keeps its local state.
/// </summary>
public class GameInputUserNameResponse : ServerWebResponse
{
	public GameInputUserNameResponse()
	{
		__type = "GameInputUserName";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		yield break;
	}
}
