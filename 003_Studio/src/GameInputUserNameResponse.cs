/*
 * Reads the reply through the helper coroutine for this type and yields the helper's enumerator at
 * each step.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameInputUserName: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameInputUserNameResponse : ServerWebResponse
{

	public GameInputUserNameResponse()
	{
		__type = "GameInputUserName";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameInputUserNameResponse(dictionary, this); ; )
		{
			try
			{
				if (!en.MoveNext()) break;
			}
			catch (System.Exception ex)
			{
				// After SetException the loop ends, so parsing stops at the first error and the
				// coroutine finishes normally.
				SetException(ex);
				break;
			}
			yield return en;
		}
	}
}
