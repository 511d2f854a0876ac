/*
 * Holds what the login reply carries: tutorial progress values, borrowed_num, kiyaku_consent,
 * server_time and an item list. ParseResponse fills it by stepping ServerResponseParseHelper's
 * parser and passes any exception from that parser to SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameLoginGameAccountResponse : ServerWebResponse
{
	public int intro_tutorial;
	/// <summary>
	/// ingame_tutorial and server_time are long, while the other counters are int; item_reward_list
	/// starts null.
	/// </summary>
	public long ingame_tutorial;
	public int borrowed_num;
	public int kiyaku_consent;
	public long server_time;
	public SvItemData[] item_reward_list;

	public GameLoginGameAccountResponse()
	{
		this.intro_tutorial = 0;
		this.ingame_tutorial = 0L;
		this.borrowed_num = 0;
		this.kiyaku_consent = 0;
		this.server_time = 0L;
		this.item_reward_list = null;
		this.__type = "GameLoginGameAccount";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameLoginGameAccountResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!e.MoveNext())
				{
					break;
				}
			}
			catch (Exception ex)
			{
				this.SetException(ex);
				yield break;
			}
			yield return e;
		}
		yield break;
	}
}
