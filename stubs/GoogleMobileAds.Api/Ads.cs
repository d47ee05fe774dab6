// Stand-in for the Google Mobile Ads SDK (no ad server here): LoadAd makes an ad ready, IsLoaded says
// so, Show shows it (counted) and uses it up; a banner is shown or hidden; Destroy releases an ad.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

    public class RewardBasedVideoAd
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
        bool loaded;
        public int shown;
        public string adUnitId;
        public void LoadAd(AdRequest request, string adUnitId) { this.adUnitId = adUnitId; loaded = true; }
        public bool IsLoaded() { return loaded; }
        public void Show() { if (loaded) { shown++; loaded = false; } }
    }

    public class InterstitialAd
    {
        public static int shown;
        public readonly string adUnitId;
        bool loaded;
        public event EventHandler<EventArgs> OnAdClosed;
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        /// <summary>
        /// Ready at once here; the SDK loads over the network, and IsLoaded stays false until that
        /// load completes.
        /// </summary>
        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() { return loaded; }
        public void Show()
        {
            if (!loaded) return;
            shown++;
            loaded = false;
            // Closed at once here; the SDK raises OnAdClosed only when the user dismisses the ad.
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
        public void Destroy() { loaded = false; }
    }

    public class BannerView
    {
        public static BannerView last;
        public readonly string adUnitId;
        public bool loaded, visible;
        public BannerView(string adUnitId, AdSize size, AdPosition position) { this.adUnitId = adUnitId; last = this; }
        public void LoadAd(AdRequest request) { loaded = true; visible = true; }
        public void Show() { visible = true; }
        public void Hide() { visible = false; }
        public void Destroy() { loaded = visible = false; }
    }
}
