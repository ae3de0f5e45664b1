// Stand-in for the Google Mobile Ads plug-in: the full-screen interstitial ad. Showing it prints
// "[ads] interstitial shown" to standard output; the ad is closed on the next frame.
using System;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private bool _loaded;
        private bool _destroyed;

        public InterstitialAd(string adUnitId)
        {
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        public bool IsLoaded()
        {
            return _loaded && !_destroyed;
        }

        public void LoadAd(AdRequest request)
        {
            var fail = AdNetworkStandIn.FailToLoad;
            AdNetworkStandIn.Answer(() =>
            {
                if (_destroyed) return;

                if (fail)
                {
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = AdNetworkStandIn.FailureMessage });
                    return;
                }

                _loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        /// <summary>Shows a loaded ad; it is used up and closes on the next frame.</summary>
        public void Show()
        {
            if (!IsLoaded()) return;

            _loaded = false;
            Console.WriteLine("[ads] interstitial shown");
            AdNetworkStandIn.Answer(() => OnAdClosed?.Invoke(this, EventArgs.Empty));
        }

        public void Destroy()
        {
            _destroyed = true;
        }
    }
}
