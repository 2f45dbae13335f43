using UnityEngine;
using GoogleMobileAds.Api;

public class Banner : MonoBehaviour {
	
	void Start()
	{
		
		// Banner is created each time this object starts; no reference is kept.
		BannerView bannerView = new BannerView("YOUR_ADMOB_BANNER_ID", AdSize.Banner, AdPosition.TopLeft);
		AdRequest request = new AdRequest.Builder().Build();
		
		bannerView.LoadAd(request);
	}
	
	void Update()
	{
	}
}
