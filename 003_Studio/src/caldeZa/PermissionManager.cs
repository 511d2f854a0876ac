/*
 * Android runtime-permission helper that calls ActivityCompat through Unity's Java bridge, using
 * the current Unity activity. CheckPermission uses the managed AndroidJavaObject API.
 * RequestPermission builds its call by hand with raw JNI so that it can pass a Java String array.
 */
using System;
using UnityEngine;

namespace caldeZa {
	public class PermissionManager {
		static AndroidJavaObject _plugin = null;

		static PermissionManager() {
			if( null == _plugin ) {
				_plugin = new AndroidJavaObject( "android.support.v4.app.ActivityCompat" );
			}
		}

		public static bool CheckPermission( string permissionID ) {
			int result = -1;

			using( AndroidJavaClass jplayer = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" ) ) {
				AndroidJavaObject jobject = jplayer.GetStatic<AndroidJavaObject>( "currentActivity" );
				result = _plugin.CallStatic<int>( "checkSelfPermission", jobject, permissionID );
			}

			// checkSelfPermission returns 0 for a granted permission, so any other result,
			// including a denied one, gives false.
			return ( 0 == result );
		}

		public static void RequestPermission( string[] permissions ) {
			using( AndroidJavaClass jplayer = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" ) ) {
				AndroidJavaObject jobject = jplayer.GetStatic<AndroidJavaObject>( "currentActivity" );
		        IntPtr objectPtr = jobject.GetRawObject();
		        IntPtr classPtr = _plugin.GetRawClass();
				IntPtr ptr = _plugin.GetRawObject();

			    jvalue[] methodArgs = new jvalue[3];

			    // Parameter [activity]
			    methodArgs[0].l = objectPtr;

			    // Parameter [permissions] : String[] convert to jobjectArray
			    methodArgs[1].l = ConvertToStringJNIArray( permissions );

			    // Parameter [requestCode] 
			    methodArgs[2].i = 1;

				// The JNI signature must match requestPermissions(Activity, String[], int)
				// exactly; the request code passed is always 1.
				IntPtr methodID = AndroidJNI.GetStaticMethodID(classPtr, "requestPermissions", "(Landroid/app/Activity;[Ljava/lang/String;I)V");
				AndroidJNI.CallStaticVoidMethod(ptr, methodID, methodArgs);
			}
		}

		private static IntPtr ConvertToStringJNIArray(string[] array) {
			IntPtr classString = AndroidJNI.FindClass("java/lang/String");
			IntPtr defaultString = AndroidJNI.NewStringUTF("");

			//[1] JNI Env NewObject Array
			IntPtr newStringArray = AndroidJNI.NewObjectArray(array.Length, classString, defaultString);

			//[2] put object data to new jobject Array
			for (int i = 0; i < array.Length; i++) {
				AndroidJNI.SetObjectArrayElement(newStringArray, i, AndroidJNI.NewStringUTF(array[i]));
			}

			return newStringArray;
		}
	}
}
