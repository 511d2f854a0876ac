/*
 * Reads app identity values through an Android plugin object, which is created from the current
 * Unity activity on first use and then cached. The device UUID is generated on the first request
 * and saved through SystemFunction, so later calls return the stored value.
 */
using UnityEngine;

public class BundleInfo
{
    public enum DateStyle
    {
        FULL,
        LONG,
        MEDIUM,
        SHORT,
    }
    
    public static string GetBuildVersion()
    {
        AndroidJavaObject plugin = AndroidPlugin;
        return plugin.Call<string>("VersionName");
    }
    
    public static string GetUUID()
    {
        string uuid = SystemFunction.LoadString( uuid_key );
        // Only an empty stored value triggers generation. The phone-state permission decides
        // between the plugin's device UUID and a random one; both are upper-cased.
        if(string.IsNullOrEmpty(uuid)) 
        {
            // caldeZa to ask permission to READ_PHONE_STATE
            if( caldeZa.PermissionManager.CheckPermission("android.permission.READ_PHONE_STATE") )
            {
                uuid = AndroidPlugin.Call<string>("getUUID").ToUpper();
            }
            else
            {
                uuid = GetAnotherUUID();
            }
            SystemFunction.SaveString( uuid_key, uuid );
        }
        return uuid;
    }
    
    public static string GetAnotherUUID()
    {
        string uuid = AndroidPlugin.Call<string>("getRandomUUID").ToUpper();
        // Saves immediately, so calling this directly replaces the stored UUID.
        SystemFunction.SaveString( uuid_key, uuid );
        return uuid;
    }
    
    public static string GetBundleIdentifier()
    {
        AndroidJavaObject plugin = AndroidPlugin;
        return plugin.Call<string>("PackageName");
    }
    
    public static string GetBundleName()
    {
        string identifier = GetBundleIdentifier();
        // Takes the text after the last dot, so "a.b.c" gives "c". With no dot, LastIndexOf
        // returns -1 and the whole identifier is returned.
        return identifier.Substring( identifier.LastIndexOf( '.' ) + 1 );
    }
    
    public static void DeleteUUID()
    {
    }
    
    public static string GetBuildRevision() {
        return BuildTime.BUILD_REVISION;
    }
    
    public static string GetBuildBranch() {
        return BuildTime.BUILD_BRANCH;
    }

    static string uuid_key = "__uuid__";

    private static AndroidJavaObject AndroidPlugin
    {
        get
        {
            // The plugin is created on first access only; later calls reuse the cached instance.
            if(null == sm_AndroidPlugin)
            {
                AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaClass jc = new AndroidJavaClass("jp.co.dorbetor.lanvania.jack.BundleVersion");
                sm_AndroidPlugin = jc.CallStatic<AndroidJavaObject>("instance", activity);
            }
            return sm_AndroidPlugin;
        }
    }
    
    private static AndroidJavaObject sm_AndroidPlugin;
}
