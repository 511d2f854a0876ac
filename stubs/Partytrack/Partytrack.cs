// Stand-in for Partytrack (the Partytrack ad conversion tracking SDK): nothing is sent, every call is logged.
using System;

public static class Partytrack
{
	public static void sendEvent(int eventId)
	{
		Console.WriteLine("[Partytrack] sendEvent " + eventId);
	}

	public static void sendPayment(string itemName, int itemNum, string currency, double itemPrice)
	{
		Console.WriteLine("[Partytrack] sendPayment " + itemName + " x" + itemNum + " " + itemPrice + " " + currency);
	}
}
