using UnityEngine;

/// <summary>
/// What a login or registration tells the game server about this device.
/// </summary>
public class LoginUtil
{
	public class LoginInfo
	{
		public string uuid;
		// パスワードのハッシュ (無ければ保存済みのもの)
		public string hash;
		public int language;
		public string platform;
		public int platform_id;
		public int store_id;
		public string device;
		public string carrier;

		public LoginInfo(string password, int language)
		{
			this.uuid = BundleInfo.GetUUID();
			this.hash = string.IsNullOrEmpty(password) ? PlayerPrefs.GetString("account_hash") : CreateHash(password);
			this.language = language;
			this.platform = "android";
			this.platform_id = GameDef.PLATFORM_ANDROID;
			this.store_id = GameDef.STORE_GOOGLE_PLAY;
			this.device = SystemInfo.deviceModel;
			this.carrier = string.Empty;
		}
	}

	/// <summary>
	/// MD5 of the password as 32 uppercase hex characters.
	/// </summary>
	public static string CreateHash(string password)
	{
		return Utility.GetMD5String(password).ToUpperInvariant();
	}
}
