/*
 * Loads and shows Google Mobile Ads banner and interstitial ads, keeping one BannerView and one
 * InterstitialAd at a time. Awake starts two repeating checks that request whichever ad is not
 * loaded, so a failed load is retried every verifyInterval seconds. The load, fail and close
 * events set the BannerLoaded, InterstitialLoaded and ShowingAds flags that those checks read.
 * When an interstitial closes, the handler only sets a flag, and Update then restarts the
 * interstitial check from the frame loop.
 */
using GoogleMobileAds.Api;
using Sakura;
using System;
using UnityEngine;
using UnityEngine.Events;

public class AdsManager : Singleton<AdsManager>, IAdsManager
{
    BannerView banner;
    InterstitialAd interstitial;

    // Android test/real
    const string ANDROID_BANNER_ID = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
    //IOS test/real
    const string IOS_BANNER_ID = "YOUR_IOS_BANNER_AD_UNIT_ID";

    // Android test/real
    const string ANDROID_INTER_ID = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
    const string IOS_INTER_ID = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";

    const string TEST_DEVICE_ID = "YOUR_TEST_DEVICE_ID";


    [Serializable]
    class OnBannerLodedEvent : UnityEvent<float> { }
    /// <summary>
    /// Raised from BannerView_OnAdLoaded with the loaded banner's height in pixels; listeners are
    /// added through RegisterOnBannerLoadedCallback.
    /// </summary>
    OnBannerLodedEvent OnBannerLoaded = new OnBannerLodedEvent();


    public bool ShowingAds { get; private set; }
    public bool BannerLoaded { get; private set; }
    public bool InterstitialLoaded { get; private set; }

    /// <summary>
    /// Returns ANDROID_BANNER_ID, since the assignment always replaces the initial UNUSED_ID.
    /// </summary>
    public string BannerAdUnitId
    {
        get
        {
            const string UNUSED_ID = "unused";
            string id = UNUSED_ID;

            id = ANDROID_BANNER_ID;

            return id;
        }
    }
    /// <summary>
    /// Same pattern as BannerAdUnitId: always returns ANDROID_INTER_ID.
    /// </summary>
    public string InterstitialAdUnitId
    {
        get
        {
            const string UNUSED_ID = "unused";
            string id = UNUSED_ID;

            id = ANDROID_INTER_ID;

            return id;
        }
    }

    /// <summary>
    /// Converts the screen height to density-independent units (px / (dpi / 160)) and picks a
    /// banner height from that: under 400 dp gives 32, 400 to 720 gives 50, above 720 gives 90.
    /// Example: 1920 px at 480 dpi is 1920 / 3 = 640 dp, so 50.
    /// </summary>
    public int BannerDPHeight
    {
        get
        {
            int bannerHeightDP = 0;

            var heightDP = Mathf.RoundToInt(Screen.height / (Screen.dpi / 160f));

            if (heightDP < 400)
            {
                bannerHeightDP = 32;
            }
            else if (heightDP >= 400 && heightDP <= 720)
            {
                bannerHeightDP = 50;
            }
            else
            {
                bannerHeightDP = 90;
            }

            return bannerHeightDP;
        }
    }
    /// <summary>
    /// Both pixel heights are fixed once in Awake from the dpi at that time; at 480 dpi a 50 dp
    /// banner becomes 150 px.
    /// </summary>
    public int SmartBannerPxHeight { get; private set; }
    public int BannerPxHeight { get; private set; }


    /// <summary>
    /// Seconds between load checks; read only when InvokeRepeating is called in Awake and
    /// RestartVerifyInterstitial.
    /// </summary>
    public float verifyInterval = 30;

    /// <summary>
    /// The minimum amount of minutes that have to elapse before showing an interstitial after the win level screen, game over or exit through pause
    /// </summary>
    [Tooltip("The minimum amount of minutes that have to elapse before showing an interstitial after the win level screen, game over or exit through pause")]
    public float interstitialGameplayMinutes = 3;

    /// <summary>
    /// Set by RequestBanner so the load and fail handlers know which size was requested: it picks
    /// the reported pixel height and decides whether to fall back to a standard banner.
    /// </summary>
    bool tryingSmartBanner;


    void Awake()
    {
        // set px height for smart banners
        SmartBannerPxHeight = Mathf.RoundToInt(BannerDPHeight * (Screen.dpi / 160f));
        BannerPxHeight = Mathf.RoundToInt(GoogleMobileAds.Api.AdSize.Banner.Height * (Screen.dpi / 160f));
        
        // verify banner and interstitial load
        InvokeRepeating("VerifyBanner", 0, verifyInterval);
        // The zero delay runs both checks right away, so the first ads are requested without
        // waiting a full interval.
        InvokeRepeating("VerifyInterstitial", 0, verifyInterval);
    }

    bool toRestartVerifyInterstitial;
    /// <summary>
    /// Polls the flag set by ScheduleRestartVerifyInterstitial, so RestartVerifyInterstitial runs
    /// from Unity's frame loop and not from the ad close callback.
    /// </summary>
    void Update()
    {
        // verifyInterstitial procedure
        if (toRestartVerifyInterstitial)
        {
            RestartVerifyInterstitial();
        }
    }

    public void VerifyBanner()
    {
        if (!BannerLoaded)
        {
            RequestBanner();
        }
    }
    /// <summary>
    /// Requetsa and shows banner of the given size. If no size sent, tries a smart banner.
    /// </summary>
    public void RequestBanner(GoogleMobileAds.Api.AdSize adSize = null)
    {
        if (banner != null)
        {
            banner.Destroy();
        }

        // try smart banner first if no args were given
        if (adSize == null)
        {
            adSize = GoogleMobileAds.Api.AdSize.SmartBanner;
        }
        // Compared by reference, so only the AdSize.SmartBanner instance itself counts as a smart
        // banner request.
        tryingSmartBanner = object.ReferenceEquals(adSize, GoogleMobileAds.Api.AdSize.SmartBanner);

        banner = new BannerView(BannerAdUnitId, adSize, AdPosition.Top);
        AdRequest request = new AdRequest.Builder().AddTestDevice(AdRequest.TestDeviceSimulator).AddTestDevice(TEST_DEVICE_ID).Build();
        banner.LoadAd(request);
        banner.OnAdLoaded += BannerView_OnAdLoaded;
        banner.OnAdFailedToLoad += BannerView_OnAdFailedToLoad;
    }
    public void BannerView_OnAdLoaded(object sender, EventArgs e)
    {
        BannerLoaded = true;
        ShowingAds = true;

        int height = tryingSmartBanner ? SmartBannerPxHeight : BannerPxHeight;

        OnBannerLoaded.Invoke(height);
    }
    /// <summary>
    /// A failed smart banner is retried once as a standard Banner; that call clears
    /// tryingSmartBanner, so a second failure stops here and the next VerifyBanner tick starts
    /// again with a smart banner.
    /// </summary>
    public void BannerView_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        BannerLoaded = false;
        ShowingAds = false;
        if (tryingSmartBanner)
        {
            RequestBanner(GoogleMobileAds.Api.AdSize.Banner);
        }
    }

    public void HideBanner()
    {
        if (banner != null)
        { 
            banner.Hide();
        }
    }
    public void ShowBanner()
    {
        if (banner != null)
        {
            banner.Show();
        }
    }

    public void RegisterOnBannerLoadedCallback(UnityAction<float> Callback)
    {
        OnBannerLoaded.AddListener(Callback);
    }

    /// <summary>
    /// The close handler clears InterstitialLoaded, so the next tick loads a fresh ad after one has
    /// been shown.
    /// </summary>
    public void VerifyInterstitial()
    {
        if (!InterstitialLoaded)
        {
            RequestInterstitial();
        }
    }
    public void RequestInterstitial()
    {
        // destroy previous
        if (this.interstitial != null)
        {
            this.interstitial.Destroy();
        }

        // create new
        this.interstitial = new InterstitialAd(InterstitialAdUnitId);

        // load
        AdRequest request = new AdRequest.Builder().AddTestDevice(AdRequest.TestDeviceSimulator).AddTestDevice(TEST_DEVICE_ID).Build();
        interstitial.LoadAd(request);

        interstitial.OnAdLoaded += Interstitial_OnAdLoaded;
        interstitial.OnAdFailedToLoad += Interstitial_OnAdFailedToLoad;
        interstitial.OnAdClosed += Interstitial_OnAdClosed;
    }

    public void Interstitial_OnAdLoaded(object sender, EventArgs e)
    {
        InterstitialLoaded = true;
        ShowingAds = true;
    }
    public void Interstitial_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        InterstitialLoaded = false;
        ShowingAds = false;
    }
    /// <summary>
    /// Clears the loaded flag before running the caller's callback, then leaves the check restart
    /// to Update.
    /// </summary>
    public void Interstitial_OnAdClosed(object sender, EventArgs e)
    {
        InterstitialLoaded = false;

        if (InterstitialCloseCallback != null)
        {
            InterstitialCloseCallback.Invoke();
        }

        ScheduleRestartVerifyInterstitial();
    }
    /// <summary>
    /// Schedules RestartVerifyInterstitial() to call on the main thread after Unity's Update() method.
    /// </summary>
    public void ScheduleRestartVerifyInterstitial()
    {
        toRestartVerifyInterstitial = true;
    }
    /// <summary>
    /// To call after closed the interstitial, after OnAdClosed() handler. form the other thread it didn't work
    /// </summary>
    public void RestartVerifyInterstitial()
    {
        toRestartVerifyInterstitial = false;
        // Cancelling first keeps two repeating checks from running at once; the zero delay then
        // requests the next interstitial immediately.
        CancelInvoke("VerifyInterstitial");
        InvokeRepeating("VerifyInterstitial", 0, verifyInterval);
    }

    public bool IsInterestitialReady()
    {
        return interstitial != null && interstitial.IsLoaded();
    }
    Action InterstitialCloseCallback;
    // returns if it was shown
    public bool TryShowInterstitial(Action InterstitialCloseCallback = null)
    {
        // The callback is stored before the checks, so it replaces any earlier one even when this
        // call shows nothing and returns false.
        this.InterstitialCloseCallback = InterstitialCloseCallback;
        // Example: lastInterstitialTime starts at 0 and interstitialGameplayMinutes is 3, so no
        // interstitial shows before 180 unscaled seconds; after a show at 200 s, the next one
        // needs 380 s.
        float timeDiff = Time.unscaledTime - lastInterstitialTime;
        float minutesDiff = timeDiff / 60;
        bool enoughTimePassed = minutesDiff >= interstitialGameplayMinutes;
        if (IsInterestitialReady() && enoughTimePassed)
        {
            interstitial.Show();
            lastInterstitialTime = Time.unscaledTime;
            return true;
        }

        return false;
    }
    float lastInterstitialTime = 0; // last time it was shown, not last time requested
}
