/*
 * Receives the OpenIdBind reply into ret and openIdData. The parse helper is driven step by step,
 * and its first exception is kept with SetException, which stops parsing.
 */
using System.Collections.Generic;

public class GameOpenIdBindResponse : ServerWebResponse
{
	public System.Int32 ret;
	public OpenIdData[] openIdData;
	

	public GameOpenIdBindResponse()
	{
		// ret starts at 0 and openIdData starts at null, so values the helper does not set keep
		// these defaults.
		ret = 0;
		openIdData = null;
		__type = "GameOpenIdBind";
	}

	public override System.Collections.IEnumerator ParseResponse( Dictionary<string, object> dictionary)
	{
		var parser = ServerResponseParseHelper.ParseClass_GameOpenIdBindResponse(dictionary, this);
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
