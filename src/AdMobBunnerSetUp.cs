using UnityEngine;
using GoogleMobileAds.Api;

public class AdMobBunnerSetUp : MonoBehaviour 
{
	public BannerView bannerView;
	public string addUnitID = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
	private static AdMobBunnerSetUp shownBanner;	//the kept object whose banner is showing


	// Use this for initialization
	void Start ()
	{
		// A reloaded scene brings another copy; the kept one already shows the banner.
		if (shownBanner != null)
		{
			Destroy (transform.gameObject);
			return;
		}
		shownBanner = this;
		// Kept across scene loads so the banner stays at the bottom in every scene.
		DontDestroyOnLoad (transform.gameObject);
		bannerView = new BannerView (addUnitID, AdSize.Banner, AdPosition.Bottom);

		AdRequest request = new AdRequest.Builder ().Build ();

		bannerView.LoadAd (request);
	
	}
	
	/// <summary>
	/// Frees the native banner before removing this object.
	/// </summary>
	public void DestroyBanner()
	{
		bannerView.Destroy ();
		shownBanner = null;
		Destroy(this.gameObject);
	}


}
