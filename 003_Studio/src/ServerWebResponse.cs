using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Base of every response class: the result code, message and user data that each reply carries,
/// and the exception that a failed call or a failed parse leaves.
/// </summary>
public class ServerWebResponse
{
	public const int RES_CODE_SUCCESS = 0;

	public string __type = string.Empty;
	public int res_code;
	public string res_msg = string.Empty;
	public Exception exception;
	/// <summary>The player's data that the reply brings along, for UserDataManager.</summary>
	public UserData user_data = new UserData();

	public virtual IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		StringBuilder sb = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, this, ref sb);
		yield break;
	}

	public void SetException(Exception ex)
	{
		exception = ex;
	}

	public bool IsSuccess()
	{
		return exception == null && res_code == RES_CODE_SUCCESS;
	}
}
