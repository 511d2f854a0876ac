/*
 * Holds the reply with tag gauge information: tag_progress starts as an empty SvTagProgress until
 * the parse helper fills it. ParseResponse halts at the helper's first exception, passing it to
 * SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGetTagGaugeInfoResponse : ServerWebResponse
{
	 public SvTagProgress tag_progress;

	public GameGetTagGaugeInfoResponse()
	{
		tag_progress = new SvTagProgress();
		
		this.__type = "GameGetTagGaugeInfo";
	}

	public override IEnumerator ParseResponse( Dictionary<string, object> dictionary )
	{
		IEnumerator it = ServerResponseParseHelper.ParseClass_GameGetTagGaugeInfoResponse(dictionary, this);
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
