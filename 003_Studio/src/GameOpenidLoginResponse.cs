/*
 * Receives the OpenidLogin reply into account_id. The parse helper is stepped once per yield, and
 * its first exception is stored with SetException.
 */
using System.Collections.Generic;
using System;

public class GameOpenidLoginResponse : ServerWebResponse
{
	public string account_id;
	

	public GameOpenidLoginResponse()
	{
		// Starts as an empty string rather than null, so reading it before or without a parsed
		// value does not return null.
		account_id = string.Empty;
		__type = "GameOpenidLogin";
	}

	public override System.Collections.IEnumerator ParseResponse( Dictionary<string, object> dictionary)
	{
		var parser = ServerResponseParseHelper.ParseClass_GameOpenidLoginResponse(dictionary, this);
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
