namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface provided for providing the result of an in-app purchase.  This
    /// must be passed through to the Google Mobile Ads SDK to complete the
    /// purchase validation process.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Informs the Google Mobile Ads SDK of the result of an in-app
        /// purchase.
        /// </summary>
        void FinishPurchase();

        /// <summary>
        /// Gets the product identifier.
        /// </summary>
        /// <value>The product identifier.</value>
        string ProductId { get; }
    }
}
