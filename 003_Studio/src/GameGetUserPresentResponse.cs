/*
 * Receives the GetUserPresent reply into presents, which is null until parsing assigns it.
 * ParseResponse steps the helper once per yield and stops at the first exception, recording it
 * with SetException.
 */
using System.Collections.Generic;

public class GameGetUserPresentResponse : ServerWebResponse
{
	public SvPresent[] presents;
	

	public GameGetUserPresentResponse()
	{
		presents = null;
		__type = "GameGetUserPresent";
	}

	public override System.Collections.IEnumerator ParseResponse( Dictionary<string, object> dictionary)
	{
		var parser = ServerResponseParseHelper.ParseClass_GameGetUserPresentResponse(dictionary, this);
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
