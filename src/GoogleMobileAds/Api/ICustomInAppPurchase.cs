namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Object that represents a Custom in-app purchase.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the product ID of this in-app purchase.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Records the resolution of the developer for this in-app purchase.
        /// </summary>
        /// <param name="resolution">The result of the in-app purchase attempt.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
