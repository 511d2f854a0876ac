/*
 * Fills a GameExchageDockyardPoint reply from its helper; stepping stops when the helper ends or
 * throws.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameExchageDockyardPoint: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameExchageDockyardPointResponse : ServerWebResponse
{

	public GameExchageDockyardPointResponse()
	{
		__type = "GameExchageDockyardPoint";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// The helper is called in the loop's initializer, outside the try, so only exceptions
		// raised while stepping it reach SetException.
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameExchageDockyardPointResponse(dictionary, this); ; )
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
