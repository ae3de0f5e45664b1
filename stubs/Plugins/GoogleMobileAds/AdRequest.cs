// Stand-in for the Google Mobile Ads plug-in: ad requests, ad sizes and the load failure
// arguments.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        /// <summary>The test device name that stands for simulators and emulators.</summary>
        public const string TestDeviceSimulator = "SIMULATOR";

        private AdRequest()
        {
        }

        public class Builder
        {
            /// <summary>Test devices are always served test ads here, so the id is not kept.</summary>
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        /// <summary>The standard banner, 50 dp high.</summary>
        public static readonly AdSize Banner = new AdSize(50);

        /// <summary>The full-width banner whose height the device chooses (not known here: 0).</summary>
        public static readonly AdSize SmartBanner = new AdSize(0);

        private AdSize(int height)
        {
            Height = height;
        }

        /// <summary>Height in dp.</summary>
        public int Height { get; private set; }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }
}
