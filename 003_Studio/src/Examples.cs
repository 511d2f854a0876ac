/*
 * Sample handlers that drive GoOpenID: each Init method registers this component's callbacks and
 * then starts one provider, and that provider's init callback starts its login, whose result is
 * logged.
 */
using UnityEngine;

public class Examples : MonoBehaviour {
	
	public void InitGoogle()
	{
		// SetCallback replaces all three callbacks, so the logout callback is cleared here, and
		// only the pair from the latest Init call stays registered.
		GoOpenID.Instance.SetCallback (OnGoogleInit, OnGoogleLogin);
		GoOpenID.Instance.Init (OPENID_TYPE.Google);
	}

	public void InitFacebook()
	{
		GoOpenID.Instance.SetCallback (OnFacebookInit, OnFacebookLogin);
		GoOpenID.Instance.Init (OPENID_TYPE.FaceBook);
	}

	public void OnClickFBLoginBtn()
	{
		GoOpenID.Instance.Login (OPENID_TYPE.FaceBook, "public_profile,email,user_friends");
	}

	public void OnClickFBLogoutBtn()
	{
		GoOpenID.Instance.Logout (OPENID_TYPE.FaceBook);
	}

	#region OpenID Callback Functions

	private void OnGoogleInit()
	{
		GoOpenID.Instance.Login (OPENID_TYPE.Google);
	}

	private void OnGoogleLogin(object result = null)
	{
        Debug.Log("Sample Google: " + result);
	}

	private void OnFacebookInit()
	{
		GoOpenID.Instance.Login (OPENID_TYPE.FaceBook, "public_profile,email,user_friends");
	}

	private void OnFacebookLogin(object result = null)
	{
        // The cast holds because Facebook login passes its IResult through OnLogin.
        Debug.Log("Sample Facebook: " + ((Facebook.Unity.IResult)result).ToString());
	}

	#endregion
}
