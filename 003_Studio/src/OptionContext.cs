/*
 * Stores player options in static members. The sound, outline and shader settings persist through
 * SystemFunction.LoadInt and SaveInt under fixed keys; booleans are stored as 1 or 0, and any
 * nonzero value reads back as true. The push-category flags and the two auto-properties live only
 * in memory. Each getter returns its declared default until a value has been saved.
 */
using System.Collections.Generic;
using UnityEngine;

public class OptionContext
{
	public static readonly int VOLUME_MAX = 100;
	public static readonly int DEFAULT_VOLUME_BGM = 70;
	public static readonly int DEFAULT_VOLUME_SE = 80;
	public static readonly bool DEFAULT_ENABLE_BGM = true;
	public static readonly bool DEFAULT_ENABLE_SE = true;
	public const string keyNotificationCPItem = "cp_notify";
	public const string keyPushNoticeAll = "push_enable";
	public const string keyPrefixPushNoticeCat = "pushcat_";

	public enum SHADER_QUALITY
	{
		UNKNOWN = -1,
		LOW = 0,
		HIGH,
	}
	
	/// <summary>
	/// A category that was never set reads as false in getPushNoticeTypeEnable, and setting a type
	/// again overwrites its flag.
	/// </summary>
	private static Dictionary<string, bool> pushCategoryEnabled = new Dictionary<string, bool>();

	public static bool notificationCPItem { get; set; }
	public static bool pushEnabled { get; set; }
	
	public static void setPushNoticeTypeEnable(string type, bool enabled)
	{
		pushCategoryEnabled[type] = enabled;
	}
	public static bool getPushNoticeTypeEnable(string type)
	{
		return pushCategoryEnabled.ContainsKey(type) && pushCategoryEnabled[type];
	}
	private static readonly string keySoundEnableBGM = "sound_enable_bgm";
	public static bool enableBGM
	{
		get { return (SystemFunction.LoadInt(keySoundEnableBGM, DEFAULT_ENABLE_BGM ? 1 : 0) != 0); }
		set { SystemFunction.SaveInt(keySoundEnableBGM, value ? 1 : 0); }
	}

	private static readonly string keySoundEnableSE = "sound_enable_se";
	public static bool enableSE
	{
		get { return (SystemFunction.LoadInt(keySoundEnableSE, DEFAULT_ENABLE_SE ? 1 : 0) != 0); }
		set { SystemFunction.SaveInt(keySoundEnableSE, value ? 1 : 0); }
	}

	private static readonly string keySoundVolumeBGM = "sound_volume_bgm";
	public static int volumeBGM
	{
		get { return SystemFunction.LoadInt(keySoundVolumeBGM, DEFAULT_VOLUME_BGM); }
		// The setter stores the value unchanged; VOLUME_MAX is not applied here, so any range
		// limit rests with the caller.
		set { SystemFunction.SaveInt(keySoundVolumeBGM, value); }
	}

	private static readonly string keySoundVolumeSE = "sound_volume_se";
	public static int volumeSE
	{
		get { return SystemFunction.LoadInt(keySoundVolumeSE, DEFAULT_VOLUME_SE); }
		set { SystemFunction.SaveInt(keySoundVolumeSE, value); }
	}

	private static readonly string keyGraphicsModelOutline = "graphics_model_outline";
	public static bool modelOutline
	{
		// Defaults to 1, so outlines are on until they are turned off.
		get { return (SystemFunction.LoadInt(keyGraphicsModelOutline, 1) != 0); }
		set { SystemFunction.SaveInt(keyGraphicsModelOutline, value ? 1 : 0); }
	}

	private static readonly string keyGraphicsShaderQuality = "graphics_shader_quality";
	public static SHADER_QUALITY shaderQuality
	{
		// Returns UNKNOWN (-1) until a quality is saved. A stored integer outside the enum, such
		// as 5, is cast through unchanged and makes all three IsQuality checks false.
		get { return (SHADER_QUALITY)SystemFunction.LoadInt(keyGraphicsShaderQuality, (int)SHADER_QUALITY.UNKNOWN); }
		set { SystemFunction.SaveInt(keyGraphicsShaderQuality, (int)value); }
	}
	public static bool IsQualityHigh
	{
		get { return shaderQuality == SHADER_QUALITY.HIGH; }
	}
	public static bool IsQualityLow
	{
		get { return shaderQuality == SHADER_QUALITY.LOW; }
	}
	public static bool IsQualityUnknown
	{
		get { return shaderQuality == SHADER_QUALITY.UNKNOWN; }
	}
}
