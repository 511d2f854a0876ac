/*
 * Holds the OpenPresent reply, which has no fields of its own. ParseResponse steps the helper once
 * per yield and records the first exception it throws.
 */
using System.Collections.Generic;

public class GameOpenPresentResponse : ServerWebResponse
{
	

	public GameOpenPresentResponse()
	{
		__type = "GameOpenPresent";
	}

	public override System.Collections.IEnumerator ParseResponse( Dictionary<string, object> dictionary)
	{
		var parser = ServerResponseParseHelper.ParseClass_GameOpenPresentResponse(dictionary, this);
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
