// Stand-in for Facebook.Unity.FB (Facebook SDK for Unity): no network and no dialog. Init finishes
// at once; a login answers cancelled unless a test has set StandInAccount, the account that the
// user would approve in the login dialog.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	public static class FB
	{
		/// <summary>Stand-in only: the account a login dialog would hand back; null answers every login as cancelled.</summary>
		public static AccessToken StandInAccount { get; set; }

		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn
		{
			get
			{
				AccessToken token = AccessToken.CurrentAccessToken;
				return token != null && token.ExpirationTime > DateTime.Now;
			}
		}

		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
		{
			IsInitialized = true;
			Console.WriteLine("[FB] Init");
			if (onInitComplete != null)
			{
				onInitComplete();
			}
		}

		public static void ActivateApp()
		{
			Console.WriteLine("[FB] ActivateApp");
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			ResultBase result;
			if (StandInAccount == null)
			{
				result = new ResultBase(null, true, null);
			}
			else
			{
				AccessToken.CurrentAccessToken = StandInAccount;
				result = new ResultBase(null, false, StandInAccount);
			}
			Console.WriteLine("[FB] LogInWithReadPermissions: " + result);
			if (callback != null)
			{
				callback(result);
			}
		}

		public static void LogOut()
		{
			AccessToken.CurrentAccessToken = null;
			Console.WriteLine("[FB] LogOut");
		}

		public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null)
		{
			Console.WriteLine("[FB] LogPurchase: " + logPurchase + " " + currency + " " + MiniJSON.Json.Serialize(parameters));
		}

		public static class Canvas
		{
			public static void Pay(string product, string action = "purchaseitem", int quantity = 1, FacebookDelegate<IPayResult> callback = null)
			{
					var result = new ResultBase("Pay is not available on this platform", false, null);
				Console.WriteLine("[FB] Canvas.Pay " + product + " x" + quantity + ": " + result);
				if (callback != null)
				{
					callback(result);
				}
			}
		}
	}
}
