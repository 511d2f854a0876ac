/*
 * Holds the DeletePresent reply, which has no data fields of its own, and relays the parse helper
 * one step at a time.
 */
using System.Collections.Generic;

public class GameDeletePresentResponse : ServerWebResponse
{
	

	public GameDeletePresentResponse()
	{
		__type = "GameDeletePresent";
	}

	public override System.Collections.IEnumerator ParseResponse( Dictionary<string, object> dictionary)
	{
		var parser = ServerResponseParseHelper.ParseClass_GameDeletePresentResponse(dictionary, this);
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

			// The exception is caught into a local and handled here because C# does not allow
			// yield return inside a try block that has a catch clause.
			if( ex != null)
			{
				SetException( ex);
				break;
			}
			yield return parser;
		}
	}
}
