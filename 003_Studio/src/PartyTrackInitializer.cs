/*
 * Reports fixed event IDs and purchases through Partytrack. The component removes itself in Start,
 * so only its static methods do any work.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class PartyTrackInitializer : MonoBehaviour {
	void Start () {
		DestroyObject (this);
	}

	// チュートリアルDone
	public static void TutorialDone()
	{
		Partytrack.sendEvent (36239);
	}
	// エリア1Done
	public static void Area1Done()
	{
		Partytrack.sendEvent (47756);
	}
	// 課金
	public static void SendPayment(string name, string price_str)
	{
		// Keeps only digits and dots, so "¥1,200" parses as 1200. An input with no digits leaves
		// an empty string, which makes double.Parse throw.
		Regex regex = new Regex( "[^0-9.]" );
		price_str = regex.Replace(price_str, string.Empty);
		print ("PartyTrack SendPayment name=" + name + "price=" + double.Parse(price_str));
		Partytrack.sendPayment (name, 1, "JPY", double.Parse(price_str));
	}
}
