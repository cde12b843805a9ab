using UnityEngine;

/// <summary>
/// Shows the interstitial ad of the result panel. Creates a GameObject carrying AdmobManager on first
/// use, as WState.Instance does.
/// </summary>
public class AdmobManager : MonoBehaviour
{
    private static AdmobManager admobManager;

    public static AdmobManager Instance
    {
        get
        {
            if (admobManager == null)
            {
                GameObject go = new GameObject();
                go.AddComponent<AdmobManager>();
                admobManager = go.GetComponent<AdmobManager>();
            }

            return admobManager;
        }
    }

    public void showInterstitailAd()
    {
        GoogleMobileAds.Api.InterstitialAd interstitial = new GoogleMobileAds.Api.InterstitialAd("YOUR_AD_UNIT_ID");
        GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
        interstitial.LoadAd(request);
        interstitial.Show();
    }
}
