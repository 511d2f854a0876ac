/*
 * Steps the helper's enumerator over the reply, ending at its end or at the first exception, which
 * SetException keeps on this response.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameCancelUserLandmark: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameCancelUserLandmarkResponse : ServerWebResponse
{

	public GameCancelUserLandmarkResponse()
	{
		__type = "GameCancelUserLandmark";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameCancelUserLandmarkResponse(dictionary, this); ; )
		{
			try
			{
				// MoveNext runs inside the try because C# forbids a yield return inside a try
				// block that has a catch.
				if (!en.MoveNext()) break;
			}
			catch (System.Exception ex)
			{
				SetException(ex);
				break;
			}
			yield return en;
		}
	}
}
