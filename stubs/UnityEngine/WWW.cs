// Stand-in for UnityEngine.WWW (Unity engine API): a real HTTP request (System.Net.Http) run in the background,
// or a file:// read; isDone turns true once text, bytes, error and responseHeaders are set. A coroutine may yield it.
// Like Unity's WWW it keeps no cookies: a caller reads Set-Cookie from responseHeaders and sends its own Cookie header.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient s_client = new HttpClient(new HttpClientHandler { UseCookies = false });

		readonly string m_url;
		volatile bool m_done;
		byte[] m_bytes = new byte[0];
		string m_error;
		Dictionary<string, string> m_responseHeaders = new Dictionary<string, string>();

		public WWW(string url) : this(url, (byte[])null, null)
		{
		}

		public WWW(string url, WWWForm form) : this(url, form.data, form.headers)
		{
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			m_url = url;
			Interlocked.Increment(ref s_pending);
			Task.Run(() => Run(postData, headers));
		}

		static int s_pending;

		/// <summary>Stand-in only: true while a request is under way (Host.Frame then lets wall time pass).</summary>
		public static bool AnyPending
		{
			get { return Volatile.Read(ref s_pending) > 0; }
		}

		async Task Run(byte[] postData, Dictionary<string, string> headers)
		{
			try {
				Uri uri = new Uri(m_url);
				if (uri.IsFile) {
					if (File.Exists(uri.LocalPath)) {
						m_bytes = File.ReadAllBytes(uri.LocalPath);
					} else {
						m_error = "Couldn't open file " + uri.LocalPath;
					}
					return;
				}
				HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
				string contentType = "application/x-www-form-urlencoded";
				if (postData != null) {
					req.Content = new ByteArrayContent(postData);
				}
				foreach (KeyValuePair<string, string> h in headers ?? new Dictionary<string, string>()) {
					if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) {
						contentType = h.Value;
					} else {
						req.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
				}
				if (req.Content != null) {
					req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
				}
				using (HttpResponseMessage res = await s_client.SendAsync(req)) {
					m_bytes = await res.Content.ReadAsByteArrayAsync();
					Dictionary<string, string> rh = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					foreach (var h in res.Headers) {
						rh[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					}
					m_responseHeaders = rh;
					if (!res.IsSuccessStatusCode) {
						m_error = (int)res.StatusCode + " " + res.ReasonPhrase;
					}
				}
			} catch (Exception e) {
				m_error = (e.InnerException ?? e).Message;
			} finally {
				m_done = true;
				Interlocked.Decrement(ref s_pending);
			}
		}


		/// <summary>The reply's headers, their names in capitals as Unity gives them.</summary>
		public Dictionary<string, string> responseHeaders
		{
			get { return m_done ? m_responseHeaders : new Dictionary<string, string>(); }
		}

		public bool isDone
		{
			get { return m_done; }
		}

		public float progress
		{
			get { return m_done ? 1f : 0f; }
		}

		public override bool keepWaiting
		{
			get { return !m_done; }
		}

		/// <summary>Null when the request succeeded.</summary>
		public string error
		{
			get { return m_done ? m_error : null; }
		}

		public byte[] bytes
		{
			get { return m_done ? m_bytes : new byte[0]; }
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(bytes); }
		}


		/// <summary>A blank texture: nothing is drawn here.</summary>
		public Texture2D textureNonReadable
		{
			get { return (Texture2D)Host.LoadAsset(m_url, typeof(Texture2D)); }
		}

		/// <summary>A blank bundle (no bundle data can be read here); null until done or after an error.</summary>
		public AssetBundle assetBundle
		{
			get { return m_done && m_error == null ? new AssetBundle { name = m_url } : null; }
		}

		public static string UnEscapeURL(string s)
		{
			return WebUtility.UrlDecode(s);
		}

		public void Dispose()
		{
		}
	}
}
