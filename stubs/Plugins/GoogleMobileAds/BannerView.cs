// Stand-in for the Google Mobile Ads plug-in: the banner ad. A loaded banner shows unless it was
// hidden; nothing is drawn.
namespace GoogleMobileAds.Api
{
    public class BannerView : LoadableAd
    {
        private bool _hidden;

        /// <summary>The unit id, size and position only matter to a real screen.</summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        /// <summary>True while a loaded banner is neither hidden nor destroyed.</summary>
        public bool IsShowing => _loaded && !_hidden && !_destroyed;

        public void Show()
        {
            _hidden = false;
        }

        public void Hide()
        {
            _hidden = true;
        }
    }
}
