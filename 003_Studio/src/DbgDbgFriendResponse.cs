/*
 * Reads the DbgFriend reply by stepping ServerResponseParseHelper's parser. C# forbids yield
 * inside a try with a catch, so only MoveNext is guarded, and an error goes to SetException and
 * ends the loop.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of DbgDbgFriend: the fields that ServerResponseParseHelper reads into it.</summary>
public class DbgDbgFriendResponse : ServerWebResponse
{

	public DbgDbgFriendResponse()
	{
		__type = "DbgDbgFriend";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_DbgDbgFriendResponse(dictionary, this); ; )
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
