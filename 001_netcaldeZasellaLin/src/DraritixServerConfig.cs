/*
 * Holds the fixed HTTP settings, per-stage base addresses, endpoint paths and token ingredients
 * that DraritixServerRequest reads when it builds, signs and posts each request.
 */
using System.Security.Cryptography;

namespace net.caldeZa.sellaLin
{
	class DraritixServerConfig
	{
		public static readonly string Method = "POST";
		public static readonly string ContentType = "application/x-www-form-urlencoded";
		
		/// <summary>
		/// Copied into HttpWebRequest.KeepAlive, so each attempt opens its own connection.
		/// </summary>
		public const bool KeepAlive = false;
		// do not change
		public const int ReconnectMax = 3;
		/// <summary>
		/// In milliseconds, assigned to HttpWebRequest.Timeout on each attempt.
		/// </summary>
		public const int TimeOut = 5000;
		
		// The setting STUDIO_SERVER, where it is set, points every stage at that server.
		public static readonly string DomainNameSetting = System.Environment.GetEnvironmentVariable("STUDIO_SERVER");
		/// <summary>
		/// Read once at type initialization; the fallback is used only when the variable is unset.
		/// </summary>
		public static readonly string DomainNameDevelop = DomainNameSetting ?? "http://172.31.40.53:1234";
		public static readonly string DomainNameStaging = DomainNameSetting ?? "http://api-gateway-staging.example";
		public static readonly string DomainNameProduction = DomainNameSetting ?? "https://api-gateway.example";
		
		public static readonly string PathGetUrl = "/api/v2/SGN/GetUrl.php";
		public static readonly string PathCheckDeviceId = "/api/v2/SGN/GSSystemCheckDeviceInfo.php";
		public static readonly string PathRegisterDeviceId = "/api/v2/SGN/GSSystemGameAccountRegister.php";
		public static readonly string PathLoginDeviceId = "/api/v2/SGN/GSSystemGameAccountLogin.php";
		public static readonly string PathLoginLog = "/api/v2/SGN/GSSystemGameAccountLoginLog.php";
		public static readonly string PathCheckOpenId = "/api/v2/SGN/GSSystemCheckOpenIdInfo.php";
		public static readonly string PathLoginOpenId = "/api/v2/SGN/GSSystemGameAccountOpenIdLogin.php";
		public static readonly string PathBindOpenId = "/api/v2/SGN/GSSystemGameAccountOpenIdBind.php";
		
		/// <summary>
		/// Indexed by (int)StageType, so its order must stay Develop, Staging, Production.
		/// </summary>
		public static readonly string[] StageTypeName = {"_Developer_", "_Staging_", "_Production_"};
		/// <summary>
		/// Appended last in every keyCode input, after game and stage name.
		/// </summary>
		public static readonly string ServerCodes = "<SERVER_CODE>";
	}
}
