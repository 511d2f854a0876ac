/*
 * Reads device and app details from a Java plugin on Android and exposes them as a JSON string.
 * The constructor loads a Java-side map through the plugin's static dataLoad, and each getter
 * looks up one fixed key in that map, turning a null result into string.Empty. GetAll gathers 24
 * such keys, including advertising ID, hardware identifiers and network type, into a dictionary
 * and serializes it with LitJson; DeviceInfoManager then parses and extends that JSON.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

namespace caldeZa.DeviceInfo {
	public class DeviceInfoAndroid {
		/// <summary>
		/// Holds the Java map from dataLoad; every getter calls into it, so it must be loaded
		/// before any of them runs.
		/// </summary>
		private AndroidJavaObject _deviceMap = null;

		public DeviceInfoAndroid() {
			if( null != _deviceMap ) {
				return;
			}

			DataLoad();
		}

		/// <summary>
		/// Public so the map can be reloaded; each call replaces the previous map reference with a
		/// new one from the plugin.
		/// </summary>
		public void DataLoad() {
			// The using block disposes only the class handle; the returned map object is kept in
			// _deviceMap.
			using( AndroidJavaClass plugin = new AndroidJavaClass( "net.caldeza.device.DeviceInfo" ) ) {
				_deviceMap = plugin.CallStatic<AndroidJavaObject>( "dataLoad" );
			}
		}

		private string GetApiVersion() {
			// Calls the Java object's get method with the key; a null return is replaced by an
			// empty string so every value stays a string.
			string record = _deviceMap.Call<string>( "get", "apiVersion" );
			return ( null == record ) ? string.Empty : record;
		}

		private string GetAndroidId() {
			string record = _deviceMap.Call<string>( "get", "androidId" );
			return ( null == record ) ? string.Empty : record;
		}

		private string GetGoogleAdvertisingId() {
			// GoAnalytics reads this value through DeviceInfoManager and treats an empty string as
			// no advertising ID.
			string record = _deviceMap.Call<string>( "get", "googleAdvertisingId" );
			return ( null == record ) ? string.Empty : record;
		}

		private string GetGoogleAccount() {
			string record = _deviceMap.Call<string>( "get", "googleAccount" );
			return ( null == record ) ? string.Empty : record;
		}

		/// <summary>
		/// Unlike the other getters this one is public, so callers can query it alone without
		/// building the full JSON.
		/// </summary>
		public string GetReadPhoneState() {
			string record = _deviceMap.Call<string>( "get", "hasReadPhoneState" );
			return ( null == record ) ? string.Empty : record;
		}

		private string GetDeviceId() {
			string record = _deviceMap.Call<string>( "get", "deviceId" );
			return ( null == record ) ? string.Empty : record;
		}

		private string GetDeviceType() {
			string record = _deviceMap.Call<string>( "get", "deviceType" );
			return ( null == record ) ? string.Empty : record;
		}

		private string GetDeviceModel() {
			string record = _deviceMap.Call<string>( "get", "deviceModel" );
			return ( null == record ) ? string.Empty : record;
		}

		private string GetDeviceVersion() {
			string record = _deviceMap.Call<string>( "get", "deviceVersion" );
			return ( null == record ) ? string.Empty : record;
		}

		private string GetBuildId() {
			string record = _deviceMap.Call<string>( "get", "buildId" );
			return ( null == record ) ? string.Empty : record;
		}

		private string GetBoard() {
			string record = _deviceMap.Call<string>( "get", "board" );
			return ( null == record ) ? string.Empty : record;
		}

		private string GetDevice() {
			string record = _deviceMap.Call<string>( "get", "device" );
			return ( null == record ) ? string.Empty : record;
		}

		private string GetHardware() {
			string record = _deviceMap.Call<string>( "get", "hardware" );
			return ( null == record ) ? string.Empty : record;
		}

		private string GetBuildSerial() {
			string record = _deviceMap.Call<string>( "get", "buildSerial" );
			return ( null == record ) ? string.Empty : record;
		}

		private string GetIncremental() {
			string record = _deviceMap.Call<string>( "get", "incremental" );
			return ( null == record ) ? string.Empty : record;
		}

		private string GetImsi() {
			string record = _deviceMap.Call<string>( "get", "imsi" );
			return ( null == record ) ? string.Empty : record;
		}

		private string GetImei() {
			string record = _deviceMap.Call<string>( "get", "imei" );
			return ( null == record ) ? string.Empty : record;
		}

		private string GetMacAddr() {
			string record = _deviceMap.Call<string>( "get", "macAddr" );
			return ( null == record ) ? string.Empty : record;
		}

		private string GetScreenSize() {
			string record = _deviceMap.Call<string>( "get", "screenSize" );
			return ( null == record ) ? string.Empty : record;
		}

		private string GetAppId() {
			string record = _deviceMap.Call<string>( "get", "appId" );
			return ( null == record ) ? string.Empty : record;
		}

		private string GetAppVersionName() {
			string record = _deviceMap.Call<string>( "get", "appVersionName" );
			return ( null == record ) ? string.Empty : record;
		}

		private string GetAppVersionCode() {
			string record = _deviceMap.Call<string>( "get", "appVersionCode" );
			// Returned as text; because this key is always present, DeviceInfoManager keeps it
			// rather than using its BundleInfo fallback.
			return ( null == record ) ? string.Empty : record;
		}

		private string GetSdkVersion() {
			string record = _deviceMap.Call<string>( "get", "sdkVersion" );
			return ( null == record ) ? string.Empty : record;
		}

		private string GetNetworkType() {
			string record = _deviceMap.Call<string>( "get", "networkType" );
			return ( null == record ) ? string.Empty : record;
		}

		/// <summary>
		/// Each key is a separate call into Java, so one GetAll makes 24 bridge calls; Add throws
		/// on a repeated key, so each key must appear once.
		/// </summary>
		public string GetAll() {
			Dictionary<string, object> deviceInfoDict = new Dictionary<string, object>();

			deviceInfoDict.Add( "apiVersion", GetApiVersion() );
			deviceInfoDict.Add( "androidId", GetAndroidId() );
			deviceInfoDict.Add( "googleAdvertisingId", GetGoogleAdvertisingId() );
			deviceInfoDict.Add( "googleAccount", GetGoogleAccount() );
			deviceInfoDict.Add( "hasReadPhoneState", GetReadPhoneState() );
			deviceInfoDict.Add( "deviceId", GetDeviceId() );
			deviceInfoDict.Add( "deviceType", GetDeviceType() );
			deviceInfoDict.Add( "deviceModel", GetDeviceModel() );
			deviceInfoDict.Add( "deviceVersion", GetDeviceVersion() );
			deviceInfoDict.Add( "buildId", GetBuildId() );
			deviceInfoDict.Add( "board", GetBoard() );
			deviceInfoDict.Add( "device", GetDevice() );
			deviceInfoDict.Add( "hardware", GetHardware() );
			deviceInfoDict.Add( "buildSerial", GetBuildSerial() );
			deviceInfoDict.Add( "incremental", GetIncremental() );
			deviceInfoDict.Add( "imsi", GetImsi() );
			deviceInfoDict.Add( "imei", GetImei() );
			deviceInfoDict.Add( "macAddr", GetMacAddr() );
			deviceInfoDict.Add( "screenSize", GetScreenSize() );
			deviceInfoDict.Add( "appId", GetAppId() );
			deviceInfoDict.Add( "appVersionName", GetAppVersionName() );
			deviceInfoDict.Add( "appVersionCode", GetAppVersionCode() );
			deviceInfoDict.Add( "sdkVersion", GetSdkVersion() );
			deviceInfoDict.Add( "networkType", GetNetworkType() );

			// All values are strings, so the JSON holds only string fields; for example, an empty
			// apiVersion serializes as "apiVersion":"".
			return JsonMapper.ToJson( deviceInfoDict );
		}
	}
}
