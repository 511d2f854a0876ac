/*
 * Holds a luckywheel init reply: costs, free play counts, a long value and an item list.
 * ParseResponse drives the parse helper and stops with SetException if a step throws.
 */
using System.Collections.Generic;

public class GameLuckywheelInitResponse : ServerWebResponse
{
	public System.Int32 result;
	public System.Int32 playOnceCost;
	public System.Int32 playTenCost;
	public System.Int32 freeplayRemainCount;
	public System.Int32 freeplayMaxCount;
	public System.Int64 luckywheelFreeNextRecTs;
	public SvItemData[] lwbList;
	

	public GameLuckywheelInitResponse()
	{
		// Each numeric field starts at 0 and lwbList starts at null, so any value the helper does
		// not write keeps this default.
		result = 0;
		playOnceCost = 0;
		playTenCost = 0;
		freeplayRemainCount = 0;
		freeplayMaxCount = 0;
		luckywheelFreeNextRecTs = 0;
		lwbList = null;
		__type = "GameLuckywheelInit";
	}

	public override System.Collections.IEnumerator ParseResponse( Dictionary<string, object> dictionary)
	{
		var parser = ServerResponseParseHelper.ParseClass_GameLuckywheelInitResponse(dictionary, this);
		while( true)
		{
			System.Exception ex = null;
			try
			{
				if( parser.MoveNext() == false)
					break;
			}
			catch( System.Exception e)
			{
				ex = e;
			}

			if( ex != null)
			{
				SetException( ex);
				break;
			}
			yield return parser;
		}
	}
}
