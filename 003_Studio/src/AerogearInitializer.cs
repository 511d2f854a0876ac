/*
 * Bridges to an Android push library through one shared Java object: Init hands it the current
 * Unity activity, a service URL and fixed credential strings, then registers the given account id.
 * UnRegister reverses the registration.
 */
using UnityEngine;

public class AerogearInitializer {

	public AerogearInitializer() {
	
	}

	private static AndroidJavaObject aeroagerAobj = new AndroidJavaObject("net.caldeza.aerogearpush.AeroGearPushInit");
	
	public static void Init(string account_id){
		string variantID = "YOUR_PUSH_VARIANT_ID";
		string secret = "YOUR_PUSH_VARIANT_SECRET";
		string googleApiProj = "YOUR_GOOGLE_API_PROJECT_NUMBER";
		string url = "http://push-service.example/ag-push/";

		aeroagerAobj.Call("aerogearInit",AerogearInitializer.GetUnityActivty(), url, variantID, secret, googleApiProj);

		aeroagerAobj.Call("register", account_id);
	}

	public static void UnRegister()
	{
		aeroagerAobj.Call("unregister");
	}

	/// <summary>
	/// Reads the static currentActivity field of Unity's player class.
	/// </summary>
	private static AndroidJavaObject GetUnityActivty() {	
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		
		return unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
	}
}
