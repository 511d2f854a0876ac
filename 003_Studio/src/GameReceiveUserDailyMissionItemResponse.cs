/*
 * Gives the GameReceiveUserDailyMissionItem reply its own type with no fields beyond the base,
 * parsed through ServerResponseParseHelper.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameReceiveUserDailyMissionItem: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameReceiveUserDailyMissionItemResponse : ServerWebResponse
{

	public GameReceiveUserDailyMissionItemResponse()
	{
		__type = "GameReceiveUserDailyMissionItem";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// Only MoveNext runs inside the try, since C# forbids yield return in a try with a catch.
		// A thrown exception is kept through SetException and ends the loop.
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameReceiveUserDailyMissionItemResponse(dictionary, this); ; )
		{
			try
			{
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
