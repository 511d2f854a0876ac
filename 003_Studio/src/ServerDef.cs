/**
   サーバ関連の定数群です。 
 */
public class ServerDef
{
	/////////////////////////////////////
	// Constants
	public const string rootURL_Service = "https://sim.wp.social-service.example/socialsv/";
	/// <summary>
	/// This is a scheme prefix with no host; it forms a full address only when a host is appended.
	/// </summary>
	public const string simSchema		= "http://";
	/// <summary>
	/// Because this is a const, its dotted value is compiled into each assembly that references it.
	/// </summary>
	public const string version			= "1.0.8.3";

	/// UserAgent 実装固有の識別子
	public const string userAgent_SIM  = "DORBETOR Web Client for SEN 2015";
	/// UserAgent 実装固有の識別子
	public const string userAgent_CHAT = "DORBETOR Web Client for SEN 2015";

	/// SIMログイン用 ダイジェスト生成用SALT キー（※クライアントビルドでは定数固定・サーバのデータの値を使わないこと）
	public const string simLoginDigestSalt = "xxxx";
}
