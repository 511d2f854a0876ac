/*
 * Receives the GetUserOptions reply. The parse helper is given this object, and any exception
 * thrown by a parse step is stored with SetException, which ends the iteration.
 */
using System.Collections.Generic;

public class GameGetUserOptionsResponse : ServerWebResponse
{
	public SvOptionData option;
	

	public GameGetUserOptionsResponse()
	{
		// Allocated before parsing starts, so option is not null even if the helper stops early.
		option = new SvOptionData();
		__type = "GameGetUserOptions";
	}

	public override System.Collections.IEnumerator ParseResponse( Dictionary<string, object> dictionary)
	{
		var parser = ServerResponseParseHelper.ParseClass_GameGetUserOptionsResponse(dictionary, this);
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
