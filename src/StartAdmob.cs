using UnityEngine;

public class StartAdmob : MonoBehaviour
{
    GoogleMobileAds.Api.BannerView bannerView;
    // Use this for initialization
    void Start()
    {
        // Size is given in density-independent units, 360 by 50.
        GoogleMobileAds.Api.AdSize adSize = new GoogleMobileAds.Api.AdSize(360, 50);
        this.bannerView = new GoogleMobileAds.Api.BannerView("YOUR_AD_UNIT_ID", adSize, GoogleMobileAds.Api.AdPosition.Bottom);
        // 2. Call BannerView.LoadAd() method to load the ad.
        GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
        this.bannerView.LoadAd(request);
        // The banner is requested at the bottom and shown once when this object starts.
        this.bannerView.Show();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
