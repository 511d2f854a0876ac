/*
 * Holds the point shop lineup reply in items; ParseResponse ends at the parser's last step or at
 * its first exception, which SetException keeps on the response instead of passing up.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameGetPointShopLineup: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameGetPointShopLineupResponse : ServerWebResponse
{
	public SvUserPubShopItem[] items;

	public GameGetPointShopLineupResponse()
	{
		__type = "GameGetPointShopLineup";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameGetPointShopLineupResponse(dictionary, this); ; )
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
