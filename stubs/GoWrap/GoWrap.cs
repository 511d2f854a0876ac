// Stand-in for caldeza.GoWrap (the GoWrap analytics/help SDK): nothing is sent, every call is logged.
using System;

namespace caldeza
{
	public class GoWrap
	{
		public static readonly GoWrap INSTANCE = new GoWrap();

		public void setGuid(string guid)
		{
			Console.WriteLine("[GoWrap] setGuid " + guid);
		}

		public void trackEvent(string name, string category, long value)
		{
			Console.WriteLine("[GoWrap] trackEvent " + name + " " + category + " " + value);
		}

		public void trackPurchase(string productId, string currency, double price, string receipt = null, string signature = null)
		{
			Console.WriteLine("[GoWrap] trackPurchase " + productId + " " + price + " " + currency);
		}

		public void showMenu()
		{
			Console.WriteLine("[GoWrap] showMenu");
		}
	}
}
