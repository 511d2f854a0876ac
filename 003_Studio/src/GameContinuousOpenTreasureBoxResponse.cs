/*
 * Holds the reply to a continuous treasure-box open: result starts as an empty SvQuestResultData
 * and openCount at 0 until the parse helper sets them. ParseResponse ends at the helper's first
 * exception, recording it via SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameContinuousOpenTreasureBoxResponse : ServerWebResponse
{
	 public SvQuestResultData result;
	 public int	openCount;

	public GameContinuousOpenTreasureBoxResponse()
	{
		result = new SvQuestResultData();
		openCount = 0;
		
		this.__type = "GameContinuousOpenTreasureBox";
	}

	public override IEnumerator ParseResponse( Dictionary<string, object> dictionary )
	{
		IEnumerator it = ServerResponseParseHelper.ParseClass_GameContinuousOpenTreasureBoxResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!it.MoveNext())
					break;
			}
			catch (Exception ex)
			{
				SetException(ex);
				break;	
			}
			yield return it;
		}
	}
}
