using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Sends the requests one at a time over WWW, parses each reply into its response, and tells the
/// request's delegates: a reply with an error code goes to errmsgHandler, a connection that still
/// fails after the retries goes to errmsgHandlerFatal; what no handler shows gets the default dialog.
/// </summary>
public class ServerWebAccessManager : MonoBehaviour
{
	/// <summary>Told of a failed call; returns true when it has shown the error itself.</summary>
	public delegate bool ErrorMessageHandler(ServerWebResponse response);

	/// <summary>Times a call is sent again after its connection failed.</summary>
	public const int RETRY_MAX = 3;
	/// <summary>Wait before a call is sent again, in milliseconds.</summary>
	public const int RETRY_WAIT_MSEC = 500;

	/// <summary>Debug: length of a dummy field added to every form, to try large requests.</summary>
	public static int debugDummySize = 0;

	static ServerWebAccessManager s_instance;

	readonly LinkedList<ServerWebRequest> m_queue = new LinkedList<ServerWebRequest>();
	ServerWebRequest m_current;
	WWW m_www;
	IEnumerator m_parser;
	readonly Stopwatch m_clock = new Stopwatch();
	long m_waitUntil;

	public static ServerWebAccessManager Instance
	{
		get
		{
			if (s_instance == null)
			{
				GameObject go = new GameObject("ServerWebAccessManager");
				DontDestroyOnLoad(go);
				s_instance = go.AddComponent<ServerWebAccessManager>();
			}
			return s_instance;
		}
	}

	public void Request(ServerWebRequest request)
	{
		m_queue.AddLast(request);
	}

	public void Abort(ServerWebRequest request)
	{
		if (request == null) return;
		m_queue.Remove(request);
		ServerWebAccessControl.Instance(request.ServerType).Abort(request);
		if (request == m_current)
		{
			if (m_www != null) m_www.Dispose();
			m_www = null;
			m_parser = null;
			m_current = null;
		}
	}

	public bool IsBusy
	{
		get { return m_current != null || m_queue.Count > 0; }
	}

	void Update()
	{
		if (m_current == null)
		{
			if (m_queue.Count == 0) return;
			m_current = m_queue.First.Value;
			m_queue.RemoveFirst();
			m_current.retryCount = 0;
			m_waitUntil = 0;
		}
		if (m_parser != null)
		{
			Parse();
		}
		else if (m_www == null)
		{
			if (m_clock.ElapsedMilliseconds >= m_waitUntil) Send();
		}
		else if (m_www.isDone)
		{
			Receive();
		}
		else if (m_clock.ElapsedMilliseconds - m_waitUntil > NetworkContext.timeoutMsec)
		{
			m_www.Dispose();
			m_www = null;
			Retry("timeout");
		}
	}

	void Send()
	{
		ServerWebAccessControl control = ServerWebAccessControl.Instance(m_current.ServerType);
		control.Receive(m_current);
		WWWForm form = m_current.form ?? new WWWForm();
		if (debugDummySize > 0) form.AddField("dummy", new string('0', debugDummySize));
		string url = PointAtSetting(m_current.url);
		Dictionary<string, string> headers = new Dictionary<string, string>(form.headers);
		if (m_current.sessionExist)
		{
			string cookie = control.GetCookieHeader(new Uri(url));
			if (!string.IsNullOrEmpty(cookie)) headers["Cookie"] = cookie;
		}
		if (ServerWebAccessControl.isUsePOST)
		{
			m_www = new WWW(url, form.data, headers);
		}
		else
		{
			m_www = new WWW(url + "?" + Encoding.UTF8.GetString(form.data), null, headers);
		}
		m_clock.Start();
		m_waitUntil = m_clock.ElapsedMilliseconds;
	}

	void Receive()
	{
		WWW www = m_www;
		m_www = null;
		if (!string.IsNullOrEmpty(www.error))
		{
			Retry(www.error);
			return;
		}
		string setCookie = null;
		foreach (KeyValuePair<string, string> header in www.responseHeaders)
		{
			if (string.Equals(header.Key, "Set-Cookie", StringComparison.OrdinalIgnoreCase)) setCookie = header.Value;
		}
		ServerWebAccessControl.Instance(m_current.ServerType).SetCookies(new Uri(PointAtSetting(m_current.url)), setCookie);

		ServerWebResponse response = m_current.funcs.RespFactoryDelegate();
		m_current.response = response;
		Dictionary<string, object> dictionary;
		try
		{
			dictionary = (Dictionary<string, object>)ToObject(JsonDocument.Parse(www.text).RootElement);
		}
		catch (Exception ex)
		{
			response.SetException(new GeneralException(m_current.name + ": unreadable reply: " + ex.Message));
			Finish();
			return;
		}
		m_parser = response.ParseResponse(dictionary);
		Parse();
	}

	/// <summary>Steps the response's parser once a frame, as the parse helpers expect.</summary>
	void Parse()
	{
		if (m_parser.MoveNext()) return;
		m_parser = null;
		ServerWebResponse response = m_current.response;
		if (response.exception == null && response.res_code != ServerWebResponse.RES_CODE_SUCCESS)
		{
			response.SetException(new GeneralException(response.res_msg));
		}
		Finish();
	}

	void Retry(string error)
	{
		m_current.retryCount++;
		if (m_current.retryCount <= RETRY_MAX)
		{
			UnityEngine.Debug.LogWarning(m_current.name + ": " + error + ", retry " + m_current.retryCount);
			m_waitUntil = m_clock.ElapsedMilliseconds + RETRY_WAIT_MSEC;
			return;
		}
		ServerWebResponse response = m_current.funcs.RespFactoryDelegate();
		response.SetException(new GeneralException(error));
		m_current.response = response;
		Finish();
	}

	/// <summary>Ends the request in flight and tells its delegates.</summary>
	void Finish()
	{
		ServerWebRequest request = m_current;
		m_current = null;
		ServerWebAccessControl.Instance(request.ServerType).Abort(request);
		request.isAborted = false;
		ServerWebResponse response = request.response;
		if (response.IsSuccess())
		{
			if (request.rspDelegate != null) request.rspDelegate(request.ServerType);
			return;
		}
		bool fatal = response.res_code == ServerWebResponse.RES_CODE_SUCCESS;
		ErrorMessageHandler handler = fatal ? request.errmsgHandlerFatal : request.errmsgHandler;
		if (handler == null || !handler(response))
		{
			UnityEngine.Debug.LogWarning(request.name + ": " + response.res_code + " " + response.exception.Message);
			// The default handling: a refusal's message with OK; a call that never got through, or one whose
			// session the server has ended, reboots to the login.
			if (fatal || response.res_code == ResCode.FORCE_RELOGIN)
				NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.WEBACCESS_FATAL, response.exception);
			else
				NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.WEBACCESS_NORMAL, response.exception, () => { }, Localization.Get("DIALOG_BUTTON_OK"));
		}
		if (request.rspErrDelegate != null) request.rspErrDelegate(request.ServerType);
	}

	/// <summary>The setting STUDIO_SERVER, where it is set, points the servers' fixed hosts at that address.</summary>
	static string PointAtSetting(string url)
	{
		string setting = Environment.GetEnvironmentVariable("STUDIO_SERVER");
		Uri uri = new Uri(url);
		if (string.IsNullOrEmpty(setting)) return url;
		return setting.TrimEnd('/') + uri.PathAndQuery;
	}

	/// <summary>JSON into the Dictionary/List/long/double/string shapes that the parse helpers read.</summary>
	static object ToObject(JsonElement element)
	{
		switch (element.ValueKind)
		{
			case JsonValueKind.Object:
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				foreach (JsonProperty property in element.EnumerateObject()) dictionary[property.Name] = ToObject(property.Value);
				return dictionary;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach (JsonElement item in element.EnumerateArray()) list.Add(ToObject(item));
				return list;
			case JsonValueKind.String: return element.GetString();
			case JsonValueKind.Number: return element.TryGetInt64(out long l) ? (object)l : element.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}
}
