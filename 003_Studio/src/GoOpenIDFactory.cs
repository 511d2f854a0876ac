/// <summary>
/// Maps an OPENID_TYPE to a new Google or Facebook platform instance and throws for any other
/// value.
/// </summary>
public class GoOpenIDFactory 
{
	public static IPlatform CreatePlatform(OPENID_TYPE type)
	{
		IPlatform platform = null;
		switch (type) {
		case OPENID_TYPE.Google:
			platform = new OpenID_Google ();
			break;
		case OPENID_TYPE.FaceBook:
			platform = new OpenID_FaceBook ();
			break;
		default:
			throw new System.Exception ("OpenID: platform error");
		}
		return platform;
	}
}
