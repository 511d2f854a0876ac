/*
 * Holds the landmark reply in landmarks, an array though the request names one id;
 * ServerResponseParseHelper fills it as ParseResponse steps, and exceptions go to SetException.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameGetUserLandmark: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameGetUserLandmarkResponse : ServerWebResponse
{
	public SvLandmarkAllData[] landmarks;

	public GameGetUserLandmarkResponse()
	{
		__type = "GameGetUserLandmark";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameGetUserLandmarkResponse(dictionary, this); ; )
		{
			try
			{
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
