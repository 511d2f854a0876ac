/*
 * Receives the GetUserPreDownloadBonus reply through the parse helper. Each MoveNext is matched by
 * one yield, and the first exception is stored with SetException.
 */
using System.Collections.Generic;

public class GameGetUserPreDownloadBonusResponse : ServerWebResponse
{
	public System.Int32[] preIds;
	

	public GameGetUserPreDownloadBonusResponse()
	{
		// Stays null until the parse helper assigns it.
		preIds = null;
		__type = "GameGetUserPreDownloadBonus";
	}

	public override System.Collections.IEnumerator ParseResponse( Dictionary<string, object> dictionary)
	{
		var parser = ServerResponseParseHelper.ParseClass_GameGetUserPreDownloadBonusResponse(dictionary, this);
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
