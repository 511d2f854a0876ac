/*
 * Copies text to the device clipboard through an Android plugin object. The object is created from
 * the current Unity activity on first use and then cached.
 */
using UnityEngine;

public class Clipboard
{
	/* Androidプラグイン */
	private static AndroidJavaObject AndroidPlugin
	{
		get
		{
			// Later accesses reuse the cached plugin instead of looking up the activity again.
			if(null == sm_AndroidPlugin)
			{
				AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
				AndroidJavaClass jc = new AndroidJavaClass("jp.co.dorbetor.lanvania.jack.ClipboardInterface");
				sm_AndroidPlugin = jc.CallStatic<AndroidJavaObject>("instance", activity);
			}
			return sm_AndroidPlugin;
		}
	}

    public static void SetTextToClipboard(string str)
    {
        AndroidPlugin.Call("setTextToClipBoard", str);
    }
	
	////////////////////////////////////////////////////////
    // プライベートメンバ変数
    ////////////////////////////////////////////////////////
	private static AndroidJavaObject sm_AndroidPlugin;
}
