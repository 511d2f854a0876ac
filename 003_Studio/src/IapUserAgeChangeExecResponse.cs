/*
 * IapUserAgeChangeExec reply with one int, limit, which starts at 0. ParseResponse steps the
 * helper enumerator and stores any parse exception through SetException.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>Reply of IapUserAgeChangeExec: the fields that ServerResponseParseHelper reads into it.</summary>
public class IapUserAgeChangeExecResponse : ServerWebResponse
{
	public int limit;

	public IapUserAgeChangeExecResponse()
	{
		__type = "IapUserAgeChangeExec";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		for (IEnumerator en = ServerResponseParseHelper.ParseClass_IapUserAgeChangeExecResponse(dictionary, this); ; )
		{
			try
			{
				if (!en.MoveNext()) break;
			}
			catch (System.Exception ex)
			{
				SetException(ex);
				// Recording the exception ends the loop, so no further steps run.
				break;
			}
			yield return en;
		}
	}
}
