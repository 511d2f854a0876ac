// Stand-in for NoahUnity.Noah (the Noah ad/offer SDK): there is no ad service here, so it shows
// nothing and reports no offer, review or id; every call is logged.
using System;

namespace NoahUnity
{
	public class Noah
	{
		public enum Orientation
		{
			DEFAULT,
		}

		public enum BannerSize
		{
			SIZE_320x50,
		}

		public enum BannerEffect
		{
			SLIDE_UP,
		}

		static readonly Noah s_instance = new Noah();

		public static Noah Instance
		{
			get { return s_instance; }
		}

		string m_guid = null;

		static void Log(string message)
		{
			Console.WriteLine("[Noah] " + message);
		}

		public void SetGUID(string guid)
		{
			m_guid = guid;
			Log("SetGUID " + guid);
		}

		// The id is handed out by the ad service, which is not here.
		public string GetNoahID()
		{
			return null;
		}

		public bool GetReviewFlag()
		{
			return false;
		}

		public bool GetOfferFlag()
		{
			return false;
		}

		public void Review(string tag)
		{
			Log("Review " + tag);
		}

		public void Offer(string guid, Orientation orientation)
		{
			Log("Offer " + guid + " " + orientation);
		}

		public void ShowBannerView(BannerSize size, int x, int y)
		{
			Log("ShowBannerView " + size);
		}

		public void SetBannerEffect(BannerEffect effect)
		{
			Log("SetBannerEffect " + effect);
		}

		public void CloseBanner()
		{
			Log("CloseBanner");
		}
	}
}
