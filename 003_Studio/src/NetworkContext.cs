/// <summary>
/// Holds network settings as static fields shared by the whole process: service URLs that start
/// empty and are filled at run time, plus a user and password pair, a timeout and some flags. The
/// EULA and privacy-policy URLs are built once, when the type is first used, from the STUDIO_SERVER
/// environment variable or a built-in default host, with a fixed path added. setAuthInfo replaces
/// both credentials together. timeoutMsec defaults to 45000, which is 45 seconds. Request classes
/// read commonURL directly, so it must be set before any request is built.
/// </summary>
public class NetworkContext
{
	public	static  string rootURL	    = string.Empty;
	public	static  string commonURL     = string.Empty;
	public	static  string baseURL	    = string.Empty;
	public	static  string auctionURL	= string.Empty;
	public  static  string chatURL      = string.Empty;
	public  static  string assetURL     = string.Empty;
	public  static  string noticeWebURL = string.Empty;
	public  static  string helpWebURL   = string.Empty;
	public  static  string bannerWebURL = string.Empty;
	public  static  string tokushouWebURL = string.Empty;
	public  static  string policyWebURL = string.Empty;

	public  static  string bannerAssetURL = string.Empty;
	public  static  string pictureBookURL = string.Empty;

	public  static  string inviteURL    = string.Empty;
	public  static	string contactURL   = string.Empty;
	public  static	string updateURL    = string.Empty;
	public  static  string creditURL    = string.Empty;

	public  static	string eulaWebURL   = (System.Environment.GetEnvironmentVariable("STUDIO_SERVER") ?? "http://publisher.example") + "/eula-mini";
    public  static  string privacy_policyWebURL = (System.Environment.GetEnvironmentVariable("STUDIO_SERVER") ?? "http://publisher.example") + "/privacy-policy-mini";
	public	static	bool   expect100ContinueFlg = false;

    public  static	string authUser     = string.Empty;
	public  static	string authPassword = string.Empty;

	public	static	int	   timeoutMsec  = 45000;
	public	static	long   rebootTime   = 0;

	public	static	string gvgHelpUrl   = string.Empty;

	public	static	void setAuthInfo(string stUser, string stPassword)
	{
		authUser    = stUser;
		authPassword = stPassword;
	}
}
