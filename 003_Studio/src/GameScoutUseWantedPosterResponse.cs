/*
 * Holds the GameScoutUseWantedPoster reply: the hero gained and the item used. Both are filled
 * only by ServerResponseParseHelper's parse enumerator.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameScoutUseWantedPoster: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameScoutUseWantedPosterResponse : ServerWebResponse
{
	public SvUserHeroData hero;
	public SvItemData used_item;

	public GameScoutUseWantedPosterResponse()
	{
		__type = "GameScoutUseWantedPoster";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// Only MoveNext is in the try, as C# forbids yield return there. An exception goes to
		// SetException and the loop ends.
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameScoutUseWantedPosterResponse(dictionary, this); ; )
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
