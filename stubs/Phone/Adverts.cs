// Stand-in for the phone's AdMob advert service: no advert network is reached; it prints the
// adverts that the phone would show.
using System;
using GoogleHomeActions;

namespace PhoneStandIn
{
	public class Adverts : IAdMobDisplay
	{
		bool loaded;

		public void CacheInterstitial()
		{
			loaded = true;
		}

		public bool ShowInterstitial()
		{
			if (!loaded)
				return false;
			Console.WriteLine("Full-screen advert");
			CacheInterstitial();
			return true;
		}

		public int GetBannerAdvertHeight()
		{
			return 50;
		}

		public void AddBannerAdvert(int y)
		{
			Console.WriteLine("Banner advert at " + y);
		}

		public void RemoveBannerAdvert()
		{
			Console.WriteLine("Banner advert removed");
		}
	}
}
