// Stand-in for the Google Mobile Ads plug-in: the full-screen interstitial ad. Showing it prints
// "[ads] interstitial shown" to standard output; the ad is closed on the next frame.
using System;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd : LoadableAd
    {
        public InterstitialAd(string adUnitId)
        {
        }

        public event EventHandler<EventArgs> OnAdClosed;

        public bool IsLoaded()
        {
            return _loaded && !_destroyed;
        }

        /// <summary>Shows a loaded ad; it is used up and closes on the next frame.</summary>
        public void Show()
        {
            if (!IsLoaded()) return;

            _loaded = false;
            Console.WriteLine("[ads] interstitial shown");
            AdNetworkStandIn.Answer(() => OnAdClosed?.Invoke(this, EventArgs.Empty));
        }
    }
}
