/*
 * Stores the notification settings with noahid as the user ID, then passes the GUID to the static
 * registerGUID method of an Android Java helper class.
 */
using UnityEngine;


public class PnoteInitializer
{
	// gossoからGUIDが取れた場合
	public static void InitGUID(string guid, string noahid)
	{
		// pnote-notificationのivKeyとqsとuserIdを設定
		// ※ivKeyとqsはPartyTrack発行のものを設定
		AppPreference.SetPnoteDef("xxxxxx", "xxxxxxxx", "xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx", noahid);

		AndroidJavaClass cls = new AndroidJavaClass("jp.co.dorbetor.lanvania.jack.PnoteUtil");
		cls.CallStatic("registerGUID", guid);
	}
}
