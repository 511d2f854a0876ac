// Stand-in for UnityHTTP's HTTP.Request (HTTP client plugin): the cookie jar that every request shares.
using System.Net;

namespace HTTP
{
	public class Request
	{
		/// <summary>The cookies of every request; replacing the jar drops every session.</summary>
		public static CookieContainer cookies = new CookieContainer();
	}
}
