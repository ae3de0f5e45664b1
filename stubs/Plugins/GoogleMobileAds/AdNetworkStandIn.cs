// Stand-in for the Google Mobile Ads plug-in: the ad network itself. It serves a blank test ad
// for every request, one frame after the request, unless a test has told it to fail.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class AdNetworkStandIn
    {
        /// <summary>
        /// Host-facing switch: while true, every ad request fails (OnAdFailedToLoad) instead of
        /// loading. Read when LoadAd is called.
        /// </summary>
        public static bool FailToLoad;

        public const string FailureMessage = "No fill: the ad network was told to fail.";

        private static readonly List<Action> pending = new List<Action>();
        private static AdNetworkDelivery delivery;

        /// <summary>Runs the answer on the next frame, as the network answers after the request.</summary>
        internal static void Answer(Action answer)
        {
            if (delivery == null)
            {
                pending.Clear();
                var deliveryObject = new GameObject("Ad network");
                UnityEngine.Object.DontDestroyOnLoad(deliveryObject);
                delivery = deliveryObject.AddComponent<AdNetworkDelivery>();
            }

            pending.Add(answer);
        }

        internal static void DeliverPending()
        {
            var answers = pending.ToArray();
            pending.Clear();
            foreach (var answer in answers)
            {
                answer();
            }
        }
    }

    /// <summary>What the banner and the interstitial share: a load request the network answers.</summary>
    public abstract class LoadableAd
    {
        protected bool _loaded;
        protected bool _destroyed;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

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

        public void Destroy()
        {
            _destroyed = true;
        }
    }

    /// <summary>Hands the network's answers to the game, once a frame.</summary>
    internal class AdNetworkDelivery : MonoBehaviour
    {
        private void Update()
        {
            AdNetworkStandIn.DeliverPending();
        }
    }
}
