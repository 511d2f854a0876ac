/*
 * Reads the reply by stepping the helper coroutine for this type and stops at the helper's first
 * exception.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameImmediateBuildUserLandmark: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameImmediateBuildUserLandmarkResponse : ServerWebResponse
{

	public GameImmediateBuildUserLandmarkResponse()
	{
		__type = "GameImmediateBuildUserLandmark";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameImmediateBuildUserLandmarkResponse(dictionary, this); ; )
		{
			try
			{
				// MoveNext is wrapped on its own because C# allows no yield return inside a try
				// that has a catch.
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
