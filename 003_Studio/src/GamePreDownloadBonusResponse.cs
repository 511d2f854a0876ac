/*
 * Receives the PreDownloadBonus reply into result and preIds. The parse helper is stepped once per
 * yield, and any exception it throws is stored with SetException, which ends parsing.
 */
using System.Collections.Generic;

public class GamePreDownloadBonusResponse : ServerWebResponse
{
	public System.Int32 result;
	public System.Int32[] preIds;
	

	public GamePreDownloadBonusResponse()
	{
		// result starts at 0 and preIds starts at null, so any value the helper leaves unset keeps
		// this default.
		result = 0;
		preIds = null;
		__type = "GamePreDownloadBonus";
	}

	public override System.Collections.IEnumerator ParseResponse( Dictionary<string, object> dictionary)
	{
		var parser = ServerResponseParseHelper.ParseClass_GamePreDownloadBonusResponse(dictionary, this);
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
