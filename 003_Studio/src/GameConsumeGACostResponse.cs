/*
 * Fills a GameConsumeGACost reply through its helper enumerator; an exception while stepping ends
 * parsing and is stored with SetException, not thrown.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameConsumeGACost: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameConsumeGACostResponse : ServerWebResponse
{

	public GameConsumeGACostResponse()
	{
		__type = "GameConsumeGACost";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameConsumeGACostResponse(dictionary, this); ; )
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
			// Yields the inner enumerator object itself, not its Current value.
			yield return en;
		}
	}
}
