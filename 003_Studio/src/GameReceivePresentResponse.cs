/*
 * Receives the presents from the GameReceivePresent reply by stepping through
 * ServerResponseParseHelper's parse enumerator.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameReceivePresent: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameReceivePresentResponse : ServerWebResponse
{
	public SvPresent[] presents;

	public GameReceivePresentResponse()
	{
		__type = "GameReceivePresent";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// C# allows no yield return inside a try with a catch, so only MoveNext sits in the try.
		// An exception is kept through SetException and stops the loop, and each step hands back
		// en itself.
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameReceivePresentResponse(dictionary, this); ; )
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
