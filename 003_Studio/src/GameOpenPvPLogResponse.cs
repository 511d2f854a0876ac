/*
 * Reads the GameOpenPvPLog reply by stepping ServerResponseParseHelper's enumerator, yielding to
 * the caller after each step.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameOpenPvPLog: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameOpenPvPLogResponse : ServerWebResponse
{
	public GameOpenPvPLogResponse()
	{
		__type = "GameOpenPvPLog";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameOpenPvPLogResponse(dictionary, this); ; )
		{
			try
			{
				// Only MoveNext sits in the try, because C# allows no yield return inside a try
				// that has a catch; a throwing step goes to SetException and ends the parse.
				if (!en.MoveNext()) break;
			}
			catch (System.Exception ex)
			{
				SetException(ex);
				break;
			}
			yield return en;
		}
	}
}
