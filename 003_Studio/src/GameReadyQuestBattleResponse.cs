/*
 * Holds the reply for a quest's sortie window and fills its two arrays from the decoded reply
 * dictionary in a single pass.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Response for a quest's sortie window: the helpers to choose from and the enemy ships.
/// </summary>
public class GameReadyQuestBattleResponse : ServerWebResponse
{
	public SvFriendProfileData[] helper_list;
	public SvShipAllData[] enemy_ships;

	public GameReadyQuestBattleResponse()
	{
		// Both arrays start as null and stay null until parsing fills them.
		helper_list = null;
		enemy_ships = null;
		this.__type = "GameReadyQuestBattle";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		// All three parse calls share one StringBuilder and run on the first MoveNext. Any
		// exception is kept through SetException instead of escaping, and the enumerator then ends
		// without yielding a value.
		try
		{
			StringBuilder sb = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, this, ref sb);
			ServerResponseParseHelper.ParseStructArray_SvFriendProfileData(dictionary, "helper_list", ref helper_list, ref sb);
			ServerResponseParseHelper.ParseStructArray_SvShipAllData(dictionary, "enemy_ships", ref enemy_ships, ref sb);
		}
		catch (System.Exception ex)
		{
			SetException(ex);
		}
		yield break;
	}
}
