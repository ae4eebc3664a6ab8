using UnityEngine;
using GoogleMobileAds.Api;

public class AdMobBunnerSetUp : MonoBehaviour 
{
	public BannerView bannerView;
	public string addUnitID = "YOUR_ADMOB_BANNER_AD_UNIT_ID";


	// Use this for initialization
	void Start ()
	{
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
		Destroy(this.gameObject);
	}


}
