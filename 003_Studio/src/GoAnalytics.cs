/*
 * Sends analytics calls to several backends at once: user IDs and custom events go to both GoWrap
 * and Unity Analytics, and purchases also go to the Facebook SDK. SetAdWordsTrack is a coroutine
 * that sends device advertising data in one GET request to a Google ad-services conversion URL. A
 * PlayerPrefs flag stops that request from being sent again once it has finished.
 */
using caldeza;
using UnityEngine;
using UnityEngine.Analytics;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

public static class GoAnalytics
{
	public static void SetUserID (string userID) {
		GoWrap.INSTANCE.setGuid (userID);
		Analytics.SetUserId (userID);
	}

	public static void TrackEvent (string eventName, params object[] paramList)
	{
		string category = string.Empty;
		long value = 0;
		// Only paramList[0] is read, and it must be a Dictionary<string, object> or the cast
		// throws; with no params, dict stays null and null is passed to CustomEvent.
		Dictionary<string, object> dict = ( paramList.Length <= 0 ) ? null : (Dictionary<string, object>)paramList [0];

		if( null != dict ) {
			category = ( dict.ContainsKey( "category" ) ) ? (String)dict["category"] : string.Empty;
			// Convert.ToInt64 accepts boxed numbers or numeric strings; for example, a value of
			// 3.6 becomes 4.
			value = ( dict.ContainsKey( "value" ) ) ? Convert.ToInt64( dict["value"] ) : 0;
		}

		GoWrap.INSTANCE.trackEvent (eventName, category, value);
		Analytics.CustomEvent (eventName, dict);
	}

	public static void TrackPurchase (string productId, decimal price, string currency, string receipt, string signature)
	{
		GoWrap.INSTANCE.trackPurchase (productId, currency, Convert.ToDouble (price), receipt, signature);

		var parameters = new Dictionary<string, object>();
		parameters["wp_packagename"] = productId;
		Facebook.Unity.FB.LogPurchase(Convert.ToSingle (price), currency, parameters);
		// Each backend gets the price in its own type (double, float, decimal); an empty receipt
		// or signature is passed as null.
		Analytics.Transaction(productId, price, currency, ((!string.IsNullOrEmpty(receipt)) ? receipt : null), ((!string.IsNullOrEmpty(signature)) ? signature : null));
	}

	public static IEnumerator SetAdWordsTrack(string appVersion, string bundleID) {
		int adwords = PlayerPrefs.GetInt( "caldeza.AdWords", 0 );

		if( 0 != adwords ) {
			yield break;
		}

		string deviceInfo = caldeZa.DeviceInfo.DeviceInfoManager.Instance.GetAll();
		LitJson.JsonData jd = LitJson.JsonMapper.ToObject( deviceInfo );

		WWWForm oWWWForm = new WWWForm();
		string googleAdID = jd ["googleAdvertisingId"].ToString();
		oWWWForm.AddField( "bundleid", bundleID );
		oWWWForm.AddField( "rdid", googleAdID );
		oWWWForm.AddField( "idtype", "advertisingid" );
		// lat is 1 when no advertising ID was read, else 0.
		oWWWForm.AddField( "lat", ( string.IsNullOrEmpty( googleAdID ) ) ? 1 : 0 );
		oWWWForm.AddField( "remarketing_only", "1" );
		oWWWForm.AddField( "appversion", appVersion );
		oWWWForm.AddField( "usage_tracking_enabled", "1" );

		byte[] rawData = oWWWForm.data;
		// The form's encoded body is reused as a query string, with trailing NUL characters
		// trimmed before it is appended to the URL.
		string dataString = Encoding.UTF8.GetString(rawData).TrimEnd(new char[] { '\0' });

		IEnumerator itor = GET ("https://www.googleadservices.com/pagead/conversion/YOUR_CONVERSION_ID/", dataString);

		while( itor.MoveNext() ) {
			yield return itor.Current;
		}

		// The flag is written only after the request iterator finishes, so an interrupted
		// coroutine leaves it at 0 and the request is sent again on the next call.
		PlayerPrefs.SetInt( "caldeza.AdWords", 1 );
	}

	static IEnumerator GET(string url, string data) {
		WWW www = new WWW (url + "?" + data);
		yield return www;

		if( string.IsNullOrEmpty( www.error ) ) {
			yield break;
		}
	}

	static string GetMD5Str(string str)
	{
		MD5 md5 = new MD5CryptoServiceProvider();
		byte[] buffers = Encoding.Default.GetBytes(str);
		byte[] hashedDataBytes = md5.ComputeHash(buffers);
		StringBuilder hashedDataStr = new StringBuilder();
		for (int i = 0; i < hashedDataBytes.Length; i++)
		{
			hashedDataStr.Append(hashedDataBytes[i].ToString("x2"));
		}
		return hashedDataStr.ToString();
	}
}
