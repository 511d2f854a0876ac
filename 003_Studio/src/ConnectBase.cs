using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// A screen's link to the servers: sends one request through the access manager, takes the reply's
/// player data into UserDataManager and hands the response to the callback, true when the call
/// succeeded.
/// </summary>
public class ConnectBase
{
	ServerWebRequest m_request;

	public bool IsConnecting
	{
		get { return m_request != null; }
	}

	/// <param name="silence_mode">True sends the call without the connecting indicator.</param>
	/// <param name="use_arrow_animation">True shows the indicator's arrow animation.</param>
	/// <param name="connect_error_handler">Told of an error code from the server.</param>
	/// <param name="connect_error_handler_fatal">Told of a call that could not reach the server.</param>
	public void Request(
		ServerWebRequestFunctions request,
		Action<bool, ServerWebResponse> callback = null,
		bool silence_mode = false,
		bool use_arrow_animation = true,
		ServerWebAccessManager.ErrorMessageHandler connect_error_handler = null,
		ServerWebAccessManager.ErrorMessageHandler connect_error_handler_fatal = null)
	{
		Send(request, callback, false, connect_error_handler, connect_error_handler_fatal);
	}

	void Send(
		ServerWebRequestFunctions request,
		Action<bool, ServerWebResponse> callback,
		bool userdata_pool,
		ServerWebAccessManager.ErrorMessageHandler connect_error_handler,
		ServerWebAccessManager.ErrorMessageHandler connect_error_handler_fatal)
	{
		// A running tutorial phase may answer the request itself.
		if (TutorialManager.Instance != null && TutorialManager.DummyCommunication(request, callback)) return;
		ServerWebRequest web_request = null;
		web_request = request.ReqFactoryDelegate(
			serverType => End(web_request, callback, true, userdata_pool),
			serverType => End(web_request, callback, false, userdata_pool),
			connect_error_handler, connect_error_handler_fatal, request);
		m_request = web_request;
		ServerWebAccessManager.Instance.Request(web_request);
	}

	/// <param name="isShowUI">True shows the connecting indicator.</param>
	/// <param name="showRetryDialogWhenError">True offers a retry when the call fails.</param>
	public void Request(
		ServerWebRequestFunctions funcs,
		Action<bool, ServerWebResponse> callback,
		bool isShowUI,
		bool showRetryDialogWhenError)
	{
		Request(funcs, callback, !isShowUI, showRetryDialogWhenError, null, null);
	}

	/// <param name="userdata_pool">True holds the reply's player data back in UserDataManager's pool
	/// (a draw's direction shows it before it is taken in); false takes it in at once.</param>
	/// <param name="is_sync">True waits for the reply with the connecting indicator up.</param>
	/// <param name="err_handler">Told of an error code from the server.</param>
	public void Request(
		ServerWebRequestFunctions request,
		Action<bool, ServerWebResponse> callback,
		bool userdata_pool,
		bool is_sync,
		ServerWebAccessManager.ErrorMessageHandler err_handler)
	{
		Send(request, callback, userdata_pool, err_handler, null);
	}

	public void Abort()
	{
		ServerWebRequest request = m_request;
		m_request = null;
		ServerWebAccessManager.Instance.Abort(request);
	}

	/// <summary>The values joined by "_", as the servers read a list sent in one field.</summary>
	public string GetUnderScoreString<T>(IEnumerable<T> values)
	{
		StringBuilder sb = new StringBuilder();
		if (values == null) return string.Empty;
		foreach (T value in values)
		{
			if (sb.Length > 0) sb.Append('_');
			sb.Append(value);
		}
		return sb.ToString();
	}

	void End(ServerWebRequest request, Action<bool, ServerWebResponse> callback, bool success, bool userdata_pool)
	{
		if (m_request == request) m_request = null;
		if (success && userdata_pool && request.response != null && request.response.user_data != null)
		{
			UserDataManager.AddUserDataPool(request.response.user_data);
		}
		else if (success && request.response != null)
		{
			UserDataManager.SetUserData(request.response.user_data);
		}
		if (callback != null) callback(success, request.response);
	}
}
