// Stand-in for the Google Mobile Ads plug-in: an ad service, not rebuilt, and there is no ad network
// here, so a banner is one line on the console when it shows and one when it goes.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdSize { Banner }

	public enum AdPosition { Bottom }

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build () { return new AdRequest (); }
		}
	}

	public class BannerView
	{
		string adUnitId;
		AdPosition position;

		public BannerView (string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
			this.position = position;
		}

		public void LoadAd (AdRequest request) { Console.WriteLine ("banner " + adUnitId + " shows at the " + position); }

		public void Destroy () { Console.WriteLine ("banner " + adUnitId + " is gone"); }
	}
}
