/*
 * Holds user_landmark_id from the BuildUserLandmark reply, read by stepping
 * ServerResponseParseHelper's parser. C# bars yield inside a try with a catch, so only MoveNext is
 * guarded, and a failure goes to SetException and ends the loop.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameBuildUserLandmark: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameBuildUserLandmarkResponse : ServerWebResponse
{
	public long user_landmark_id;

	public GameBuildUserLandmarkResponse()
	{
		__type = "GameBuildUserLandmark";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameBuildUserLandmarkResponse(dictionary, this); ; )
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
