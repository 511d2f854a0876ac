/*
 * Holds the SetUserOptions reply, which has no data fields. ParseResponse relays the helper one
 * step per yield and records its first exception with SetException.
 */
using System.Collections.Generic;

public class GameSetUserOptionsResponse : ServerWebResponse
{
	

	public GameSetUserOptionsResponse()
	{
		__type = "GameSetUserOptions";
	}

	public override System.Collections.IEnumerator ParseResponse( Dictionary<string, object> dictionary)
	{
		var parser = ServerResponseParseHelper.ParseClass_GameSetUserOptionsResponse(dictionary, this);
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
