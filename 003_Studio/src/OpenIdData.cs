// noah解析情報
public class OpenIdData {
	public string openid; //openid
	public string third_platform; //サードパーティプラットフォーム
	public string account_id; //accountid
}
