// Stand-in for the Google Mobile Ads plug-in: the banner ad. A loaded banner shows unless it was
// hidden; nothing is drawn.
using System;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        private bool _loaded;
        private bool _hidden;
        private bool _destroyed;

        /// <summary>The unit id, size and position only matter to a real screen.</summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>True while a loaded banner is neither hidden nor destroyed.</summary>
        public bool IsShowing => _loaded && !_hidden && !_destroyed;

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

        public void Show()
        {
            _hidden = false;
        }

        public void Hide()
        {
            _hidden = true;
        }

        public void Destroy()
        {
            _destroyed = true;
        }
    }
}
