/*
 * Singleton that merges Android device data with Unity SystemInfo values into one JSON string. The
 * Android reader is created once in the private constructor. GetAll parses that reader's JSON,
 * adds fallback fields from Unity APIs or BundleInfo for missing keys, then serializes the result
 * again.
 */
using System.Collections;
using UnityEngine;
using LitJson;

namespace caldeZa.DeviceInfo {
	public class DeviceInfoManager {
		DeviceInfoAndroid deviceInfoAndroid;

		static readonly DeviceInfoManager _instance = new DeviceInfoManager(); 
		public static DeviceInfoManager Instance {
			get { return _instance; }
		}

		private DeviceInfoManager()
		{
			Initialize();
        }

		public DeviceInfoAndroid Android {
			get { return deviceInfoAndroid; }
		}

		private void Initialize() {
			deviceInfoAndroid = new DeviceInfoAndroid();
		}

		public string GetDeviceModel() {
			return SystemInfo.deviceModel;
		}

		public string GetDeviceName() {
			return SystemInfo.deviceName;
		}

		public string GetDeviceUniqueldentifier() {
			return SystemInfo.deviceUniqueIdentifier;
		}

		public string GetOperatingSystem() {
			return SystemInfo.operatingSystem;
		}

		public string GetSystemLanguage() {
			return Application.systemLanguage.ToString();
		}

		public string GetScreenSize() {
			// The smaller dimension always comes first, so 1920 wide by 1080 high gives
			// "1080x1920", the same as a portrait screen.
			return ( Screen.width >= Screen.height ) ? ( Screen.height + "x" + Screen.width ) : ( Screen.width + "x" + Screen.height );
		}

		public int GetSystemMemorySize() {
			return SystemInfo.systemMemorySize;
		}

		public string GetAll() {
			// Android DeviceInfo
			JsonData info = JsonMapper.ToObject( deviceInfoAndroid.GetAll() );
			// Contains checks key presence only, so a key the Android side returned with an empty
			// string keeps that empty value instead of the fallback.
			IDictionary infoDict = info;

			// InGame
			if( !infoDict.Contains( "device" ) ) {
				info["device"] = GetDeviceModel();
			}

			if( !infoDict.Contains( "deviceName" ) ) {
				info["deviceName"] = GetDeviceName();
			}

			if( !infoDict.Contains( "deviceUniqueIdentifier" ) ) {
				info["deviceUniqueIdentifier"] = GetDeviceUniqueldentifier();
			}

			if( !infoDict.Contains( "platform" ) ) {
				info["platform"] = GetOperatingSystem();
			}

			if( !infoDict.Contains( "systemLanguage" ) ) {
				info["systemLanguage"] = GetSystemLanguage();
			}

			if( !infoDict.Contains( "screenSize" ) ) {
				info["screenSize"] = GetScreenSize();
			}

			if( !infoDict.Contains( "appVersionCode" ) ) {
				info["appVersionCode"] = BundleInfo.GetBuildVersion();
			}

			return info.ToJson();
		}
	}
}
