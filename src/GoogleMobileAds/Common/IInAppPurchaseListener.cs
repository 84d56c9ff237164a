namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary>
    /// Interface for receiving information from in-app purchase events.
    /// </summary>
    internal interface IInAppPurchaseListener
    {
        /// <summary>
        /// Fires the on in-app purchase finished event.
        /// </summary>
        /// <param name="result">In-app purchase result.</param>
        void FireOnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// Validates an in-app purchase.
        /// </summary>
        /// <returns><c>true</c> if the purchase is valid, <c>false</c>
        /// otherwise.</returns>
        /// <param name="sku">Product Identifier of the purchase.</param>
        bool FireIsValidPurchase(string sku);
    }
}
