/*
 * Declares an ad manager built on the Google Mobile Ads API: banner and interstitial ad unit ids,
 * loaded flags, banner heights in dp and pixels, and calls to request, show and hide banners. Its
 * handler methods take (sender, EventArgs) arguments like the SDK's load, failure and close
 * events. TryShowInterstitial returns a bool and takes an optional callback for when the ad
 * closes.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public interface IAdsManager
{
    bool ShowingAds { get; }

    bool BannerLoaded { get; }
    bool InterstitialLoaded { get; }

    string BannerAdUnitId { get; }
    string InterstitialAdUnitId { get; }

    int BannerDPHeight { get; }
    int SmartBannerPxHeight { get; }
    int BannerPxHeight { get; }

    void VerifyBanner();
    void RequestBanner(AdSize adSize = null);
    void BannerView_OnAdLoaded(System.Object sender, System.EventArgs e);
    void BannerView_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e);
    void HideBanner();
    void ShowBanner();
    void RegisterOnBannerLoadedCallback(UnityAction<float> Callback);

    void VerifyInterstitial();
    void RequestInterstitial();
    void Interstitial_OnAdLoaded(System.Object sender, System.EventArgs e);
    void Interstitial_OnAdFailedToLoad(System.Object sender, AdFailedToLoadEventArgs e);
    void Interstitial_OnAdClosed(System.Object sender, System.EventArgs e);
    bool IsInterestitialReady();
    bool TryShowInterstitial(System.Action InterstitialCloseCallback = null);
}
