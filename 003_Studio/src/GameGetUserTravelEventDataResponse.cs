/*
 * Fills the travel event reply straight from the decoded dictionary in one pass. The shared base
 * fields are read first, then the three ints, then the nested next_reward object if the reply has
 * one.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Reply of GameGetUserTravelEventData: whether the event's panel shows, the player's points and
/// rank (below 0: not ranked) and the next reward with the points still wanting.
/// </summary>
public class GameGetUserTravelEventDataResponse : ServerWebResponse
{
	public int is_info_enable;
	public int my_point;
	public int my_rank;
	public SvTravelPointNextReward next_reward;

	public GameGetUserTravelEventDataResponse()
	{
		__type = "GameGetUserTravelEventData";
	}

	/// <summary>
	/// This is an iterator, so nothing is parsed until the caller first calls MoveNext, and the
	/// whole parse finishes within that call. Exceptions from the helpers reach that caller,
	/// because there is no catch here passing them to SetException.
	/// </summary>
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		StringBuilder sb = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, this, ref sb);
		ServerResponseParseHelper.ParseInt(dictionary, "is_info_enable", ref is_info_enable, ref sb);
		ServerResponseParseHelper.ParseInt(dictionary, "my_point", ref my_point, ref sb);
		ServerResponseParseHelper.ParseInt(dictionary, "my_rank", ref my_rank, ref sb);
		object reward;
		Dictionary<string, object> fields;
		// next_reward stays null unless the key exists and holds a nested dictionary. A missing
		// key or any other value type skips the block, so readers must check for null.
		if (dictionary.TryGetValue("next_reward", out reward) && (fields = reward as Dictionary<string, object>) != null)
		{
			next_reward = new SvTravelPointNextReward();
			ServerResponseParseHelper.ParseInt(fields, "item_category", ref next_reward.item_category, ref sb);
			ServerResponseParseHelper.ParseInt(fields, "item_id", ref next_reward.item_id, ref sb);
			ServerResponseParseHelper.ParseInt(fields, "item_num", ref next_reward.item_num, ref sb);
			ServerResponseParseHelper.ParseInt(fields, "remain_point", ref next_reward.remain_point, ref sb);
		}
		yield break;
	}
}
