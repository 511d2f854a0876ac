/*
 * Opens URLs, including this app's store page, through an Android plugin object. The object is
 * created once from the current Unity activity and cached in sm_AndroidPlugin.
 */
using UnityEngine;

public class ExternalBrowser
{
	/* Androidプラグイン */
	private static AndroidJavaObject AndroidPlugin
	{
		get
		{
			if(null == sm_AndroidPlugin)
			{
				AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
				AndroidJavaClass jc = new AndroidJavaClass("jp.co.dorbetor.lanvania.jack.ExternalBrowserInterface");
				sm_AndroidPlugin = jc.CallStatic<AndroidJavaObject>("instance", activity);
			}
			return sm_AndroidPlugin;
		}
	}
	
	/* URLを開く */
	static public bool OpenURL(string url)
	{
		AndroidPlugin.Call("openURL", url);
		
		// Returns true without checking any result from the plugin call.
		return true;
	}
	
	/* URLを開けるかどうか */
	static public bool CanOpenURL(string url)
	{
		return true;
	}

	// アプリケーション配信ページの表示
	static public void LaunchAppDownloadPage()
	{
		// Builds a market link from the package identifier that BundleInfo returns.
		string url = "market://details?id=" + BundleInfo.GetBundleIdentifier();
		OpenURL(url);
	}
	
	////////////////////////////////////////////////////////
    // プライベートメンバ変数
    ////////////////////////////////////////////////////////
	private static AndroidJavaObject sm_AndroidPlugin;
}
