/*
 * Receives the LuckywheelResultBoard reply into result and two arrays. The parse helper is stepped
 * once per yield, and its first exception is stored with SetException.
 */
using System.Collections.Generic;

public class GameLuckywheelResultBoardResponse : ServerWebResponse
{
	public System.Int32 result;
	public System.String[] resultBoardNameList;
	public SvItemData[] resultBoardList;
	

	public GameLuckywheelResultBoardResponse()
	{
		result = 0;
		// The two arrays are separate fields, and nothing here checks that their lengths match.
		resultBoardNameList = null;
		resultBoardList = null;
		__type = "GameLuckywheelResultBoard";
	}

	public override System.Collections.IEnumerator ParseResponse( Dictionary<string, object> dictionary)
	{
		var parser = ServerResponseParseHelper.ParseClass_GameLuckywheelResultBoardResponse(dictionary, this);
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
