/*
 * Sends a game's device and account calls to a per-stage HTTP server. Each public ...Async method
 * packs its arguments into a ServerRequest subclass and starts a thread. That thread's Thread...
 * method calls the matching synchronous Request... method and passes status, body and URL to the
 * callback on the worker thread. The synchronous methods build a parameter dictionary, often
 * seeded from a device-info JSON string and signed with a Unix timestamp and MD5 token. They pick
 * the base address through GetDomainName and post through Request and SendRequest. A RequestGetUrl
 * reply with ret_value 1 stores a verify_url that replaces the base address for every later call.
 */
using System.Collections.Generic;
using System.Threading;
using System;
using System.Text;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using System.Net.Security;
using System.IO;
using LitJson;

namespace net.caldeZa.sellaLin
{
	public class DraritixServerRequest
	{
		public enum StageType
		{
			Develop = 0,
			Staging = 1,
			Production = 2,
		}
		
		/// <summary>
		/// Stays empty until RequestGetUrl sees ret_value 1. Once set, no shown code clears it, and
		/// GetDomainName returns it whatever stage is asked for. All worker threads read and write
		/// this one static field.
		/// </summary>
		private static string draritixDomainName = "";
		
		/// <summary>
		/// Carries one call's arguments from a ...Async method to its worker thread. The worker
		/// sets the thread field to null after the callback returns.
		/// </summary>
		private class ServerRequest
		{
			public StageType type;
			public string game;
			public System.Action<ServerResponse> responseCallback;
			public Thread thread;
		}
		
		private class ServerRequestGetUrl : ServerRequest
		{
			public string appVersion;
		}
		
		private class ServerRequestCheckDeviceInfo : ServerRequest
		{
			public string deviceId;
		}
		
		private class ServerRequestRegisterDeviceId : ServerRequest
		{
			public string deviceId;
			public string uuid;
			public string language;
			public int platformType;
			public string deviceInfo;
		}
		
		private class ServerRequestLoginDeviceId : ServerRequest
		{
			public string deviceId;
			public string deviceInfo;
		}
		
		private class ServerRequestLoginLog : ServerRequest
		{
			public string deviceId;
			public string gameAccount;
			public string deviceInfo;
		}
		
		private class ServerRequestCheckOpenId : ServerRequest
		{
			public string openId;
			public string thirdPlatform;
		}
		
		private class ServerRequestLoginOpenId : ServerRequest
		{
			public string openId;
			public string thirdPlatform;
			public string uuid;
			public string language;
			public int platformType;
			public string deviceInfo;
		}
		
		private class ServerRequestBindOpenId : ServerRequest
		{
			public string openId;
			public string thirdPlatform;
			public string userAccount;
			public string deviceInfo;
		}
		
		/// <summary>
		/// Returns at once. The result arrives later through responseCallback on the new thread,
		/// not the caller's, so a callback that touches shared state must do its own marshalling or
		/// locking.
		/// </summary>
		public static void RequestGetUrlAsync(StageType type, string appVersion, string game, Action<ServerResponse> responseCallback)
		{
			ServerRequestGetUrl sRequest = new ServerRequestGetUrl();
			
			
			sRequest.type = type;
			sRequest.game = game;
			sRequest.appVersion = appVersion;
			sRequest.responseCallback = responseCallback;
			
			Thread thread = new Thread(new ParameterizedThreadStart(ThreadGetUrl));
			sRequest.thread = thread;
			
			thread.Start (sRequest);
		}
		
		/// <summary>
		/// Runs on the worker thread. ServerResponse is a struct, and the out arguments write
		/// straight into its fields, so all three are set before the callback sees it. A null
		/// callback just drops the result.
		/// </summary>
		private static void ThreadGetUrl(object obj)
		{
			ServerRequestGetUrl gUrl = obj as ServerRequestGetUrl;
			
			ServerResponse resp;
			
			resp.status = RequestGetUrl(gUrl.type, gUrl.appVersion, gUrl.game, out resp.response, out resp.url);
			if (gUrl.responseCallback != null)
			{
				gUrl.responseCallback(resp);
			}
			
			gUrl.thread = null;
		}
		
		public static void RequestCheckDeviceInfoAsync(StageType type, string deviceId, string game, Action<ServerResponse> responseCallback)
		{
			ServerRequestCheckDeviceInfo sRequest = new ServerRequestCheckDeviceInfo();
			sRequest.type = type;
			sRequest.game = game;
			sRequest.responseCallback = responseCallback;
			sRequest.deviceId = deviceId;
			
			Thread thread = new Thread(new ParameterizedThreadStart(ThreadCheckDeviceInfo));
			sRequest.thread = thread;
			
			thread.Start (sRequest);
		}
		
		private static void ThreadCheckDeviceInfo(object obj)
		{
			ServerRequestCheckDeviceInfo cDevice = obj as ServerRequestCheckDeviceInfo;
			
			ServerResponse resp;
			
			resp.status = RequestCheckDeviceInfo(cDevice.type, cDevice.deviceId, cDevice.game, out resp.response, out resp.url);
			if (cDevice.responseCallback != null)
			{
				cDevice.responseCallback(resp);
			}
			
			cDevice.thread = null;
		}
		
		/// <summary>
		/// Uses the same hand-off as RequestGetUrlAsync. deviceInfo must be a JSON object string
		/// because the worker passes it to ParseJsonDataToDictionary.
		/// </summary>
		public static void RequestRegisterDeviceIdAsync(StageType type, string deviceId, string game, string uuid, string language, int platformType, string deviceInfo, Action<ServerResponse> responseCallback)
		{
			ServerRequestRegisterDeviceId sRequest = new ServerRequestRegisterDeviceId();
			sRequest.type = type;
			sRequest.game = game;
			sRequest.responseCallback = responseCallback;
			sRequest.deviceId = deviceId;
			sRequest.uuid = uuid;
			sRequest.language = language;
			sRequest.platformType = platformType;
			sRequest.deviceInfo = deviceInfo;
			
			Thread thread = new Thread(new ParameterizedThreadStart(ThreadRegisterDeviceId));
			sRequest.thread = thread;
			
			thread.Start (sRequest);
		}
		
		private static void ThreadRegisterDeviceId(object obj)
		{
			ServerRequestRegisterDeviceId rDevice = obj as ServerRequestRegisterDeviceId;
			
			ServerResponse resp;
			
			resp.status = RequestRegisterDeviceId(rDevice.type, rDevice.deviceId, rDevice.game, rDevice.uuid, rDevice.language, rDevice.platformType, rDevice.deviceInfo, out resp.response, out resp.url);
			if (rDevice.responseCallback != null)
			{
				rDevice.responseCallback(resp);
			}
			
			rDevice.thread = null;
		}
		
		public static void RequestLoginDeviceIdAsync(StageType type, string deviceId, string game, string deviceInfo,  Action<ServerResponse> responseCallback)
		{
			ServerRequestLoginDeviceId sRequest = new ServerRequestLoginDeviceId();
			sRequest.type = type;
			sRequest.game = game;
			sRequest.responseCallback = responseCallback;
			sRequest.deviceId = deviceId;
			sRequest.deviceInfo = deviceInfo;
			
			Thread thread = new Thread(new ParameterizedThreadStart(ThreadLoginDeviceId));
			sRequest.thread = thread;
			
			thread.Start (sRequest);
		}
		
		private static void ThreadLoginDeviceId(object obj)
		{
			ServerRequestLoginDeviceId lDevice = obj as ServerRequestLoginDeviceId;
			
			ServerResponse resp;
			
			resp.status = RequestLoginDeviceId(lDevice.type, lDevice.deviceId, lDevice.game, lDevice.deviceInfo, out resp.response, out resp.url);
			if (lDevice.responseCallback != null)
			{
				lDevice.responseCallback(resp);
			}
			
			lDevice.thread = null;
		}
		
		public static void RequestLoginLogAsync(StageType type, string deviceId, string game, string gameAccount, string deviceInfo, Action<ServerResponse> responseCallback)
		{
			ServerRequestLoginLog sRequest = new ServerRequestLoginLog();
			sRequest.type = type;
			sRequest.game = game;
			sRequest.responseCallback = responseCallback;
			sRequest.deviceId = deviceId;
			sRequest.gameAccount = gameAccount;
			sRequest.deviceInfo = deviceInfo;
			
			Thread thread = new Thread(new ParameterizedThreadStart(ThreadLoginLog));
			sRequest.thread = thread;
			
			thread.Start (sRequest);
		}
		
		private static void ThreadLoginLog(object obj)
		{
			ServerRequestLoginLog lLog = obj as ServerRequestLoginLog;
			
			ServerResponse resp;
			
			resp.status = RequestLoginLog(lLog.type, lLog.deviceId, lLog.game, lLog.gameAccount, lLog.deviceInfo, out resp.response, out resp.url);
			if (lLog.responseCallback != null)
			{
				lLog.responseCallback(resp);
			}
			
			lLog.thread = null;
		}
		
		public static void RequestCheckOpenIdAsync(StageType type, string openId, string thirdPlatform, string game, Action<ServerResponse> responseCallback)
		{
			ServerRequestCheckOpenId sRequest = new ServerRequestCheckOpenId();
			sRequest.type = type;
			sRequest.game = game;
			sRequest.responseCallback = responseCallback;
			sRequest.openId = openId;
			sRequest.thirdPlatform = thirdPlatform;
			
			Thread thread = new Thread(new ParameterizedThreadStart(ThreadCheckOpenId));
			sRequest.thread = thread;
			
			thread.Start (sRequest);
		}
		
		private static void ThreadCheckOpenId(object obj)
		{
			ServerRequestCheckOpenId cOpenId = obj as ServerRequestCheckOpenId;
			
			ServerResponse resp;
			
			resp.status = RequestCheckOpenId(cOpenId.type, cOpenId.openId, cOpenId.thirdPlatform, cOpenId.game, out resp.response, out resp.url);
			if (cOpenId.responseCallback != null)
			{
				cOpenId.responseCallback(resp);
			}
			
			cOpenId.thread = null;
		}
		
		/// <summary>
		/// deviceInfo must be a JSON object that contains the platform and device keys, which
		/// RequestLoginOpenId reads for its token.
		/// </summary>
		public static void RequestLoginOpenIdAsync(StageType type, string openId, string thirdPlatform, string game, string uuid, string language, int platformType, string deviceInfo, Action<ServerResponse> responseCallback)
		{
			ServerRequestLoginOpenId sRequest = new ServerRequestLoginOpenId();
			sRequest.type = type;
			sRequest.game = game;
			sRequest.responseCallback = responseCallback;
			sRequest.openId = openId;
			sRequest.thirdPlatform = thirdPlatform;
			sRequest.uuid = uuid;
			sRequest.language = language;
			sRequest.platformType = platformType;
			sRequest.deviceInfo = deviceInfo;
			
			Thread thread = new Thread(new ParameterizedThreadStart(ThreadLoginOpenId));
			sRequest.thread = thread;
			
			thread.Start (sRequest);
		}
		
		private static void ThreadLoginOpenId(object obj)
		{
			ServerRequestLoginOpenId lOpenId = obj as ServerRequestLoginOpenId;
			
			ServerResponse resp;
			
			resp.status = RequestLoginOpenId(lOpenId.type, lOpenId.openId, lOpenId.thirdPlatform, lOpenId.game, lOpenId.uuid, lOpenId.language, lOpenId.platformType, lOpenId.deviceInfo, out resp.response, out resp.url);
			if (lOpenId.responseCallback != null)
			{
				lOpenId.responseCallback(resp);
			}
			
			lOpenId.thread = null;
		}
		
		public static void RequestBindOpenIdAsync(StageType type, string openId, string thirdPlatform, string game, string userAccount, string deviceInfo, Action<ServerResponse> responseCallback)
		{
			ServerRequestBindOpenId sRequest = new ServerRequestBindOpenId();
			sRequest.type = type;
			sRequest.game = game;
			sRequest.responseCallback = responseCallback;
			sRequest.openId = openId;
			sRequest.thirdPlatform = thirdPlatform;
			sRequest.userAccount = userAccount;
			sRequest.deviceInfo = deviceInfo;
			
			Thread thread = new Thread(new ParameterizedThreadStart(ThreadBindOpenId));
			sRequest.thread = thread;
			
			thread.Start (sRequest);
		}
		
		private static void ThreadBindOpenId(object obj)
		{
			ServerRequestBindOpenId bOpenId = obj as ServerRequestBindOpenId;
			
			ServerResponse resp;
			
			resp.status = RequestBindOpenId(bOpenId.type, bOpenId.openId, bOpenId.thirdPlatform, bOpenId.game, bOpenId.userAccount, bOpenId.deviceInfo, out resp.response, out resp.url);
			if (bOpenId.responseCallback != null)
			{
				bOpenId.responseCallback(resp);
			}
			
			bOpenId.thread = null;
		}
		
		/// <summary>
		/// The stage argument matters only until draritixDomainName is set. An enum value outside
		/// the three cases returns "", leaving only the endpoint path as the URL.
		/// </summary>
		private static string GetDomainName(StageType type)
		{
			if (draritixDomainName != "")
			{
				return draritixDomainName;
			}
			
			string domainName = "";
			
			switch (type)
			{
			case StageType.Develop:
				domainName = DraritixServerConfig.DomainNameDevelop;
				break;
			case StageType.Staging:
				domainName = DraritixServerConfig.DomainNameStaging;
				break;
			case StageType.Production:
				domainName = DraritixServerConfig.DomainNameProduction;
				break;
			}
			
			return domainName;
		}
		
		/// <summary>
		/// Form-encodes the pairs in dictionary enumeration order, escaping keys and values. For
		/// example, {deviceId: "a b", game: "g"} gives "deviceId=a%20b&amp;game=g", and a null
		/// value becomes "" through Convert.ToString. Null or empty input returns "", so
		/// SendRequest posts no body.
		/// </summary>
		private static string CombineParameters(Dictionary<string, object> parameters)
		{
			if (parameters == null || parameters.Count == 0)
			{
				return "";
			}
			
			string strParameters = "";
			foreach (KeyValuePair<string, object> pair in parameters)
			{
				if (strParameters.Length > 0)
				{
					strParameters += "&";
				}
				strParameters += Uri.EscapeDataString(pair.Key) + "=" + Uri.EscapeDataString(Convert.ToString(pair.Value));
			}
			
			return strParameters;
		}
		
		/// <summary>
		/// Accepts a server certificate only when SslPolicyErrors is None. Any chain, name or
		/// missing-certificate error therefore makes the HTTPS request fail with a WebException.
		/// </summary>
		public static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			return sslPolicyErrors == SslPolicyErrors.None;
		}
		
		/// <summary>
		/// Makes one POST and maps its outcome to a WebExceptionStatus. A WebException keeps its
		/// own status, an IOException becomes ReceiveFailure and a UriFormatException becomes
		/// NameResolutionFailure. Other exception types propagate to the caller. response stays ""
		/// unless a reply body was read.
		/// </summary>
		private static WebExceptionStatus SendRequest(string uri, string parameter, out string response)
		{
			
			
			WebExceptionStatus status = WebExceptionStatus.UnknownError;
			response = "";
			
			try
			{
				// ServicePointManager is process-wide, so this validator also applies to other
				// HttpWebRequest traffic in the process.
				ServicePointManager.ServerCertificateValidationCallback += new RemoteCertificateValidationCallback(ValidateServerCertificate);
				HttpWebRequest httpWebRequest = WebRequest.Create (uri) as HttpWebRequest;
				httpWebRequest.Method = DraritixServerConfig.Method;
				httpWebRequest.ContentType = DraritixServerConfig.ContentType;
				httpWebRequest.KeepAlive = DraritixServerConfig.KeepAlive;
				httpWebRequest.Timeout = DraritixServerConfig.TimeOut;
				
				if (parameter.Length > 0)
				{
					// ASCII encoding is sufficient here because CombineParameters percent-escapes
					// every character outside unreserved ASCII.
					byte[] dataArray = System.Text.Encoding.ASCII.GetBytes(parameter);
					Stream streamRequest = httpWebRequest.GetRequestStream();
					streamRequest.Write(dataArray, 0, dataArray.Length);
					streamRequest.Close();
				}
				
				// Success is set only after the whole body has been read. A failure while reading
				// therefore returns ReceiveFailure, not Success.
				using (WebResponse web  = httpWebRequest.GetResponse())
				{
					StreamReader streamReader = new StreamReader(web.GetResponseStream());
					response = streamReader.ReadToEnd();
					streamReader.Close();
					
					status = WebExceptionStatus.Success;
				}
			}
			catch (WebException exception)
			{
				// A 4xx or 5xx reply also lands here, usually as ProtocolError, and response stays
				// "" rather than holding the error body.
				status = exception.Status;
				Console.WriteLine(exception.Message);
			}
			catch (IOException)
			{
				status = WebExceptionStatus.ReceiveFailure;
			}
			catch (UriFormatException)
			{
				status = WebExceptionStatus.NameResolutionFailure;
			}
			
			return status;
		}
		
		/// <summary>
		/// Retries the same encoded body up to ReconnectMax times. For example, fail, fail, succeed
		/// returns Success with the third body. Three failures return the third attempt's status.
		/// </summary>
		private static WebExceptionStatus Request(string uri, Dictionary<string, object> parameters, out string response)
		{
			WebExceptionStatus status = WebExceptionStatus.UnknownError;
			response = "";
			
			string strParameter = CombineParameters(parameters);
			
			for (int rCount = 0; rCount < DraritixServerConfig.ReconnectMax; rCount++)
			{
				// Each attempt overwrites response, so only the last attempt's body is returned.
				status = SendRequest(uri, strParameter, out response);
				if (status == WebExceptionStatus.Success)
				{
					break;		
				}
			}
			
			return status;
		}

		/// <summary>
		/// Success here means only that a reply was read. The body is then parsed for ret_value,
		/// and only the value 1 stores verify_url for later base addresses. JSON, missing-key and
		/// number-format errors are swallowed, so the status stays Success and callers must inspect
		/// response themselves.
		/// </summary>
		public static WebExceptionStatus RequestGetUrl(DraritixServerRequest.StageType type, string appVersion, string game, out string response, out string url)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("appVersion", appVersion);
			parameters.Add("game", game);
			
			url = GetDomainName(type) + DraritixServerConfig.PathGetUrl;
			
			WebExceptionStatus status = Request(url, parameters, out response);
			
			if (status == WebExceptionStatus.Success)
			{
				try
				{
					JsonData jsonData = JsonMapper.ToObject(response); 
					int retValue = Convert.ToInt32(jsonData["ret_value"].ToString());
					if (retValue == 1)
					{
						draritixDomainName = jsonData["verify_url"].ToString();
					}
				}
				catch (Exception)
				{
				}
			}
			
			return status;
		}
		
		public static WebExceptionStatus RequestCheckDeviceInfo(DraritixServerRequest.StageType type, string deviceId, string game, out string response, out string url)
		{			
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("deviceId", deviceId);
			parameters.Add("game", game);
			
			url = GetDomainName(type) + DraritixServerConfig.PathCheckDeviceId;
			
			return Request(url, parameters, out response);
		}
		
		public static WebExceptionStatus RequestRegisterDeviceId(DraritixServerRequest.StageType type, string deviceId, string game, string uuid, string language, int platformType, string deviceInfo, out string response, out string url)
		{
			// deviceInfo fields are sent as form fields unchanged. A deviceId already in
			// deviceInfo wins over the argument. Any other key added below (game, uuid, language,
			// platformType, time, token) must not already be in deviceInfo, because Dictionary.Add
			// throws ArgumentException on a duplicate.
			Dictionary<string, object> parameters = StringTool.ParseJsonDataToDictionary(deviceInfo);
			
			if (!(parameters.ContainsKey("deviceId")))
			{
				parameters.Add("deviceId", deviceId);
			}
			parameters.Add("game", game);
			parameters.Add("uuid", uuid);
			parameters.Add("language", language);
			parameters.Add("platformType", platformType);
			
			// Whole seconds since the Unix epoch in UTC. Subtracting DateTime values compares
			// ticks only, so the Unspecified kind of the epoch value does not shift the result.
			long timestamp = (long)(System.DateTime.UtcNow - new DateTime (1970, 1, 1)).TotalSeconds;
			
			// Per-game, per-stage key. For game "g" on Staging the input is "g" + "_Staging_" +
			// ServerCodes, and the result is 32 uppercase hex digits.
			string keyCode = StringTool.MD5(game + DraritixServerConfig.StageTypeName[(int)type] + DraritixServerConfig.ServerCodes);
			
			// The token input is plain string concatenation in this exact order, with platformType
			// and timestamp written as decimal digits. deviceInfo must contain a "platform" key,
			// or the indexer throws KeyNotFoundException before anything is sent.
			string token = StringTool.MD5(uuid + language + parameters["platform"] + platformType + parameters["deviceId"] + game + timestamp + keyCode);
			
			// time and token are added after the token is computed, so neither is part of its own
			// hash input.
			parameters.Add("time", timestamp);
			parameters.Add("token", token);
			
			url = GetDomainName(type) + DraritixServerConfig.PathRegisterDeviceId;
			
			return Request(url, parameters, out response);
		}
		
		public static WebExceptionStatus RequestLoginDeviceId(DraritixServerRequest.StageType type, string deviceId, string game, string deviceInfo, out string response, out string url)
		{
			Dictionary<string, object> parameters = StringTool.ParseJsonDataToDictionary(deviceInfo);
			
			if (!(parameters.ContainsKey("deviceId")))
			{
				parameters.Add("deviceId", deviceId);
			}
			parameters.Add("game", game);
			
			long timestamp = (long)(System.DateTime.UtcNow - new DateTime (1970, 1, 1)).TotalSeconds;
			
			string keyCode = StringTool.MD5(game + DraritixServerConfig.StageTypeName[(int)type] + DraritixServerConfig.ServerCodes);
			
			// The hash uses the effective deviceId, which is the one from deviceInfo when present,
			// not necessarily the argument.
			string token = StringTool.MD5(parameters["deviceId"] + game + timestamp + keyCode);
			
			parameters.Add("time", timestamp);
			parameters.Add("token", token);
			
			url = GetDomainName(type) + DraritixServerConfig.PathLoginDeviceId;
			
			return Request(url, parameters, out response);
		}
		
		public static WebExceptionStatus RequestLoginLog(DraritixServerRequest.StageType type, string deviceId, string game, string gameAccount, string deviceInfo, out string response, out string url)
		{
			Dictionary<string, object> parameters = StringTool.ParseJsonDataToDictionary(deviceInfo);
			
			if (!(parameters.ContainsKey("deviceId")))
			{
				parameters.Add("deviceId", deviceId);
			}
			parameters.Add("game", game);
			parameters.Add("game_account", gameAccount);
			
			long timestamp = (long)(System.DateTime.UtcNow - new DateTime (1970, 1, 1)).TotalSeconds;
			
			string keyCode = StringTool.MD5(game + DraritixServerConfig.StageTypeName[(int)type] + DraritixServerConfig.ServerCodes);
			
			// gameAccount sits between game and timestamp in the hash input. The form field
			// carrying it is named game_account.
			string token = StringTool.MD5(parameters["deviceId"] + game + gameAccount + timestamp + keyCode);
			
			parameters.Add("time", timestamp);
			parameters.Add("token", token);
			
			url = GetDomainName(type) + DraritixServerConfig.PathLoginLog;
			
			return Request(url, parameters, out response);
		}
		
		public static WebExceptionStatus RequestCheckOpenId(DraritixServerRequest.StageType type, string openId, string thirdPlatform, string game, out string response, out string url)
		{			
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("openId", openId);
			parameters.Add("third_platform", thirdPlatform);
			parameters.Add("game", game);
			
			url = GetDomainName(type) + DraritixServerConfig.PathCheckOpenId;
			
			return Request(url, parameters, out response);
		}
		
		public static WebExceptionStatus RequestLoginOpenId(DraritixServerRequest.StageType type, string openId, string thirdPlatform, string game, string uuid, string language, int platformType, string deviceInfo, out string response, out string url)
		{
			// Unlike the device-ID calls, there is no existence check here. deviceInfo must not
			// already hold openId, third_platform, game, uuid, language, platformType, time or
			// token, or Add throws.
			Dictionary<string, object> parameters = StringTool.ParseJsonDataToDictionary(deviceInfo);
			parameters.Add("openId", openId);
			parameters.Add("third_platform", thirdPlatform);
			parameters.Add("game", game);
			parameters.Add("uuid", uuid);
			parameters.Add("language", language);
			parameters.Add("platformType", platformType);
			
			long timestamp = (long)(System.DateTime.UtcNow - new DateTime (1970, 1, 1)).TotalSeconds;
			
			string keyCode = StringTool.MD5(game + DraritixServerConfig.StageTypeName[(int)type] + DraritixServerConfig.ServerCodes);
			
			// Reads "platform" and "device" from the deviceInfo entries. Either key missing throws
			// KeyNotFoundException before any request is made.
			string token = StringTool.MD5(uuid + language + parameters["platform"] + platformType + parameters["device"] + openId + game + timestamp + keyCode);
			
			parameters.Add("time", timestamp);
			parameters.Add("token", token);
			
			url = GetDomainName(type) + DraritixServerConfig.PathLoginOpenId;
			
			return Request(url, parameters, out response);
		}
		
		public static WebExceptionStatus RequestBindOpenId(DraritixServerRequest.StageType type, string openId, string thirdPlatform, string game, string userAccount, string deviceInfo, out string response, out string url)
		{			
			Dictionary<string, object> parameters = StringTool.ParseJsonDataToDictionary(deviceInfo);
			parameters.Add("openId", openId);
			parameters.Add("third_platform", thirdPlatform);
			parameters.Add("game", game);
			// The userAccount argument is posted under the key accountId.
			parameters.Add("accountId", userAccount);
			
			long timestamp = (long)(System.DateTime.UtcNow - new DateTime (1970, 1, 1)).TotalSeconds;
			
			string keyCode = StringTool.MD5(game + DraritixServerConfig.StageTypeName[(int)type] + DraritixServerConfig.ServerCodes);
			
			// The token is built only from the arguments and the timestamp, so deviceInfo contents
			// do not affect it.
			string token = StringTool.MD5(openId + thirdPlatform + game + userAccount + timestamp + keyCode);
			
			parameters.Add("time", timestamp);
			parameters.Add("token", token);
			
			url = GetDomainName(type) + DraritixServerConfig.PathBindOpenId;
			
			return Request(url, parameters, out response);
		}
	}

	/// <summary>
	/// status reports the transport outcome only. Success means an HTTP reply body was read, and
	/// any server-side result code has to be read from response. url is the full address that was
	/// posted to, including a stored verify_url base.
	/// </summary>
	public struct ServerResponse
	{
		public WebExceptionStatus status;
		public string url;
		public string response;
	}

	class StringTool
	{
		/// <summary>
		/// Hashes the UTF-8 bytes of data and writes each of the 16 bytes as two uppercase hex
		/// digits, for example 0x0A as "0A", giving 32 characters.
		/// </summary>
		public static string MD5(string data)
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			
			using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
			{
				byte[] hash = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(data));
				for (int i = 0; i < hash.Length; i++)
				{
					builder.Append(hash[i].ToString("X2"));
				}
			}
			
			return builder.ToString();
		}
		
		/// <summary>
		/// Parses the string twice: JsonMapper builds a tree to fetch values, and JsonReader walks
		/// the tokens to find property names. The input is expected to be a flat JSON object.
		/// Values are stored as JsonData and become text later, when CombineParameters calls
		/// Convert.ToString on them.
		/// </summary>
		public static Dictionary<string, object> ParseJsonDataToDictionary(string deviceInfo)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			
			string pName = "";
			object pValue;
			
			JsonData jsonData = JsonMapper.ToObject(deviceInfo);
			JsonReader reader = new JsonReader(deviceInfo);
			
			while (reader.Read ())
			{
				// Every property-name token is looked up on the top-level object, whatever its
				// depth. A name that appears twice makes Add throw ArgumentException.
				if (reader.Token == JsonToken.PropertyName)
				{
					pName = reader.Value as string;
					pValue = jsonData[pName];
					
					parameters.Add(pName, pValue);
				}
			}
			
			return parameters;
		}
	}
}
