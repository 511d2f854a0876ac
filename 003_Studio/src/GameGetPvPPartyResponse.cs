/*
 * Holds the PvP fleet reply in party_list, filled by ServerResponseParseHelper; __type names the
 * call and is the same string the request passes to ServerWebRequest.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of GameGetPvPParty: the fields that ServerResponseParseHelper reads into it.</summary>
public class GameGetPvPPartyResponse : ServerWebResponse
{
	public SvPvPParty[] party_list;

	public GameGetPvPPartyResponse()
	{
		__type = "GameGetPvPParty";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_GameGetPvPPartyResponse(dictionary, this); ; )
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
