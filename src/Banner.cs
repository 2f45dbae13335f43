using UnityEngine;
using GoogleMobileAds.Api;

public class Banner : MonoBehaviour {
	
	BannerView bannerView;
	
	void Start()
	{
		
		// Banner is created each time this object starts and destroyed with it.
		bannerView = new BannerView("YOUR_ADMOB_BANNER_ID", AdSize.Banner, AdPosition.TopLeft);
		AdRequest request = new AdRequest.Builder().Build();
		
		bannerView.LoadAd(request);
	}
	
	void Update()
	{
	}
	
	void OnDestroy()
	{
		bannerView.Destroy();
	}
}
