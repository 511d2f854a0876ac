/*
 * Exposes the saved login account, login world and language as static properties over
 * SystemFunction's string and int store. Setting the account also notifies onLoginAccountUpdated.
 * Unsaved world and language read as -1 and 1.
 */
using System;

public class SaveContext {

	public static Action<string> onLoginAccountUpdated;

	private static readonly string keyLoginAccount = "login_account";
	private static readonly string keyLoginWorld = "login_world";

	public static string loginAccount {
		get {
			return SystemFunction.LoadString(keyLoginAccount, string.Empty);
		}
		set {
			SystemFunction.SaveString(keyLoginAccount, value);
			if(onLoginAccountUpdated != null){ onLoginAccountUpdated.Invoke(value); }
		}
	}

	public static int loginWorld {
		get {
			return SystemFunction.LoadInt (keyLoginWorld, -1);
		}
		set {
			SystemFunction.SaveInt(keyLoginWorld, value);
		}
	}

	private static readonly string keyLanguage = "use_language";
	public static int language {
		get {
			int def = 1;
			return SystemFunction.LoadInt (keyLanguage, def);
		}
		set {
			SystemFunction.SaveInt(keyLanguage, value);
		}
	}

}
