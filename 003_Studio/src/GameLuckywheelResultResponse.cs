/*
 * Receives the LuckywheelResult reply into resultIndex. The parse helper is stepped once per
 * yield, and any thrown exception is stored with SetException, which ends the loop.
 */
using System.Collections.Generic;

public class GameLuckywheelResultResponse : ServerWebResponse
{
	public System.Int32[] resultIndex;
	

	public GameLuckywheelResultResponse()
	{
		// Null until the parse helper assigns it, so readers must allow for a missing array.
		resultIndex = null;
		__type = "GameLuckywheelResult";
	}

	public override System.Collections.IEnumerator ParseResponse( Dictionary<string, object> dictionary)
	{
		var parser = ServerResponseParseHelper.ParseClass_GameLuckywheelResultResponse(dictionary, this);
		while( true)
		{
			System.Exception ex = null;
			try
			{
				if( parser.MoveNext() == false)
					break;
			}
			catch( System.Exception e)
			{
				ex = e;
			}

			if( ex != null)
			{
				SetException( ex);
				break;
			}
			yield return parser;
		}
	}
}
