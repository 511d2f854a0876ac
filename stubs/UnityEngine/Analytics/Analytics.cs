// Stand-in for UnityEngine.Analytics.Analytics (Unity engine API): no analytics service here; every
// report only logs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		static AnalyticsResult Log(string what)
		{
			Console.WriteLine("[Analytics] " + what);
			// Every call returns Ok in this stub, whereas Unity can report other results such as
			// NotInitialized or a disabled service.
			return AnalyticsResult.Ok;
		}

		public static AnalyticsResult SetUserId(string userId)
		{
			return Log("SetUserId " + userId);
		}

		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			string data = eventData == null ? "" : string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value));
			return Log("CustomEvent " + customEventName + " {" + data + "}");
		}

		public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
		{
			return Log("Transaction " + productId + " " + amount + " " + currency);
		}
	}
}
