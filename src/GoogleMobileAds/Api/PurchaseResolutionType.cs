namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum to record the resolution of the developer for a CustomInAppPurchase.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// The purchase failed due to a technical or validation issue.
        /// </summary>
        Failure,
        
        /// <summary>
        /// The purchase was successful and the consumable was delivered to the user.
        /// </summary>
        Success,

        /// <summary>
        /// The purchase was cancelled by the user.
        /// </summary>
        Cancelled,

        /// <summary>
        /// The specified productId is not valid.
        /// </summary>
        InvalidProduct
    }
}
