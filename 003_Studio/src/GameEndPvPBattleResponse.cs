/*
 * Reads the end-of-PvP reply: the shared ServerWebResponse fields, a result object read key by
 * key, and the levelup data. All parsing runs in one try before the iterator ends, so the whole
 * reply is read on the first step. An exception skips the remaining steps and is stored with
 * SetException.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Response of an ended PvP battle: the ranks and points before and after, and the level-up.
/// </summary>
public class GameEndPvPBattleResponse : ServerWebResponse
{
	public SvPvPResultData result;
	public SvLevelupData levelup;

	public GameEndPvPBattleResponse()
	{
		// Both members start as new objects, so they are not null even if parsing fails before it
		// reaches them.
		result = new SvPvPResultData();
		levelup = new SvLevelupData();
		this.__type = "GameEndPvPBattle";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		try
		{
			StringBuilder sb = new StringBuilder();
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, this, ref sb);
			// result is replaced by a new object rather than filled in place.
			result = ParsePvPResult(dictionary, "result");
			ServerResponseParseHelper.ParseStruct_SvLevelupData(dictionary, "levelup", ref levelup, ref sb);
		}
		catch (System.Exception ex)
		{
			SetException(ex);
		}
		yield break;
	}

	static SvPvPResultData ParsePvPResult(Dictionary<string, object> dictionary, string name)
	{
		SvPvPResultData data = new SvPvPResultData();
		object value;
		// A missing key, or a value that is not a dictionary, such as "result": 5, leaves d null,
		// and an empty result is returned.
		Dictionary<string, object> d = (dictionary.TryGetValue(name, out value)) ? value as Dictionary<string, object> : null;
		if (d == null) return data;
		StringBuilder sb = new StringBuilder();
		// Each ParseInt reads one key of the nested dictionary into the matching field by ref.
		ServerResponseParseHelper.ParseInt(d, "opponent_rank_point_before", ref data.opponent_rank_point_before, ref sb);
		ServerResponseParseHelper.ParseInt(d, "opponent_rank_point", ref data.opponent_rank_point, ref sb);
		ServerResponseParseHelper.ParseInt(d, "opponent_rank", ref data.opponent_rank, ref sb);
		ServerResponseParseHelper.ParseInt(d, "my_deco_point_before", ref data.my_deco_point_before, ref sb);
		ServerResponseParseHelper.ParseInt(d, "my_deco_point", ref data.my_deco_point, ref sb);
		ServerResponseParseHelper.ParseInt(d, "my_rank_before", ref data.my_rank_before, ref sb);
		ServerResponseParseHelper.ParseInt(d, "my_rank", ref data.my_rank, ref sb);
		ServerResponseParseHelper.ParseInt(d, "my_rank_point_before", ref data.my_rank_point_before, ref sb);
		ServerResponseParseHelper.ParseInt(d, "my_rank_point", ref data.my_rank_point, ref sb);
		return data;
	}
}
