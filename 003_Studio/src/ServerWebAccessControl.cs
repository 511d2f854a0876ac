using System;
using System.Net;

/// <summary>
/// The link to one server type: the request now in flight to it, and the session cookies, which all
/// server types share as one cookie jar.
/// </summary>
public class ServerWebAccessControl
{
	/// <summary>False sends the form as a GET query instead of a POST body.</summary>
	public static bool isUsePOST = true;

	static readonly ServerWebAccessControl[] s_instances = new ServerWebAccessControl[(int)SERVER_TYPE.MAX];

	/// <summary>The HTTP client's shared cookie jar.</summary>
	static CookieContainer s_cookies { get { return HTTP.Request.cookies; } }
	Uri m_lastUri;

	public SERVER_TYPE ServerType { get; set; }
	public ServerWebRequest CurrentRequest { get; private set; }

	public static ServerWebAccessControl Instance(SERVER_TYPE type)
	{
		if (s_instances[(int)type] == null)
		{
			s_instances[(int)type] = new ServerWebAccessControl { ServerType = type };
		}
		return s_instances[(int)type];
	}

	/// <summary>Takes the request in flight; false while another one is still running.</summary>
	public bool Receive(ServerWebRequest oWebRequest)
	{
		if (CurrentRequest != null && CurrentRequest != oWebRequest) return false;
		CurrentRequest = oWebRequest;
		return true;
	}

	public void Abort(ServerWebRequest oWebRequest)
	{
		if (oWebRequest != null) oWebRequest.isAborted = true;
		if (CurrentRequest == oWebRequest) CurrentRequest = null;
	}

	public CookieCollection GetCookieCollection()
	{
		return m_lastUri == null ? new CookieCollection() : s_cookies.GetCookies(m_lastUri);
	}

	/// <summary>The Cookie header that a request with a session carries.</summary>
	public string GetCookieHeader(Uri uri)
	{
		return s_cookies.GetCookieHeader(uri);
	}

	/// <summary>Keeps the cookies that a reply sets: the login's reply opens the session.</summary>
	public void SetCookies(Uri uri, string setCookieHeader)
	{
		m_lastUri = uri;
		if (!string.IsNullOrEmpty(setCookieHeader)) s_cookies.SetCookies(uri, setCookieHeader);
	}
}
