using UnityEngine;
using GoogleMobileAds.Api;

public class AdMob : MonoBehaviour{

    RewardBasedVideoAd rewardBaseVideoAd ;
    InterstitialAd interstitial;
    BannerView bannerAd;

    public static AdMob instance;

    public string bannerIdAndroid = string.Empty;
    public string bannerIDIOS = string.Empty;
    public string rewardIdAndroid = string.Empty;
    public string rewardIDIOS = string.Empty;
    public string interstitialIdAndroid = string.Empty;
    public string interstitialIDIOS = string.Empty;

    private void Awake()
    {
        MakeSingleton();
    }

    void MakeSingleton()
    {
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    public void Start()
    {
        if (!GameController.instance.noAds)
        {
            rewardBaseVideoAd = RewardBasedVideoAd.Instance;

            RequestInterstitialAds();
            LoadRewardAds();
        }
    }

    private void LoadRewardAds()
    {
        string id;
#if UNITY_ANDROID
        id = rewardIdAndroid;

#elif UNITY_IPHONE
		id = rewardIDIOS;
#else
		id = "unexpected_platform";
#endif
        rewardBaseVideoAd.LoadAd(new AdRequest.Builder().Build(), id);
    }

    public void ShowRewardAds()
    {
        if (!GameController.instance.noAds)
        {
            if (rewardBaseVideoAd.IsLoaded())
            {
                rewardBaseVideoAd.Show();
                LoadRewardAds();
            }
            else
            {
                LoadRewardAds();
            }
        }
    }

    private void LoadBanner()
    {
        string id;
#if UNITY_ANDROID
        id = bannerIdAndroid;

#elif UNITY_IPHONE
		id = bannerIDIOS;
#else
		id = "unexpected_platform";
#endif
        AdRequest adRequest = new AdRequest.Builder().Build();

        // The banner this one replaces is released first.
        if (bannerAd != null)
        {
            bannerAd.Destroy();
        }
        bannerAd = new BannerView(id, AdSize.Banner, AdPosition.Bottom);
        bannerAd.LoadAd(adRequest);
    }

    public void ShowBanner()
    {
        if (!GameController.instance.noAds)
        {
            LoadBanner();
            bannerAd.Show();
        }
    }
    public void BannerHide()
    {
        if (!GameController.instance.noAds && bannerAd != null)
        {
            bannerAd.Hide();
        }
    }

    public void ShowInterstitialAds()
    {

        if (!GameController.instance.noAds)
        {
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
                RequestInterstitialAds();
            }
            else
            {
                // The ad that did not load is released before it is replaced.
                interstitial.Destroy();
                RequestInterstitialAds();
            }
        }

    }
    private void RequestInterstitialAds()
    {
        string id;
#if UNITY_ANDROID
        id = interstitialIdAndroid;

#elif UNITY_IPHONE
		id = interstitialIDIOS;
#else
		id = "unexpected_platform";
#endif

        interstitial = new InterstitialAd(id);
        AdRequest adRequest = new AdRequest.Builder().Build();
        interstitial.OnAdClosed += Interstitial_OnAdClosed;
        interstitial.LoadAd(adRequest);
    }

    private void Interstitial_OnAdClosed(object sender, System.EventArgs e)
    {
        // A shown interstitial is released once it is closed.
        ((InterstitialAd)sender).Destroy();
    }
}
