namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The native ad types.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// The ad template with custom assets.
        /// </summary>
        CustomTemplate,
    }
}
