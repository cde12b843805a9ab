// Stand-in for the ad service's SDK (GoogleMobileAds.Api): no ad is fetched or shown; each ad that
// would be shown prints one line, so a run shows it.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public readonly int width, height;
        public AdSize(int width, int height) { this.width = width; this.height = height; }
    }

    public class AdRequest
    {
        public class Builder { public AdRequest Build() => new AdRequest(); }
    }

    public class BannerView
    {
        readonly string unitId;
        readonly AdSize size;
        readonly AdPosition position;
        bool loaded;

        public BannerView(string unitId, AdSize size, AdPosition position) { this.unitId = unitId; this.size = size; this.position = position; }
        public void LoadAd(AdRequest request) => loaded = true;
        public void Show() { if (loaded) Debug.Log($"Ad: banner {size.width}x{size.height} at {position} ({unitId})"); }
    }

    public class InterstitialAd
    {
        readonly string unitId;
        bool loaded;

        public InterstitialAd(string unitId) { this.unitId = unitId; }
        public void LoadAd(AdRequest request) => loaded = true;
        public void Show() { if (loaded) Debug.Log($"Ad: interstitial ({unitId})"); }
    }
}
