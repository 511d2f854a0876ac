/*
 * Holds the chat point reply, which has no fields of its own. ParseResponse steps the shared parse
 * helper and passes any exception it throws to SetException.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameGuildGainPointByChat: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameGuildGainPointByChatResponse : ServerWebResponse
{
	public GameGuildGainPointByChatResponse()
	{
		__type = "GameGuildGainPointByChat";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameGuildGainPointByChatResponse(dictionary, this); ; )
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
			// The yield is outside the try because C# bars yield return in a try with a catch.
			yield return en;
		}
	}
}
