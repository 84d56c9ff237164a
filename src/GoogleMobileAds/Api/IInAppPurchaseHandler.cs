namespace GoogleMobileAds.Api
{
    using GoogleMobileAds.Common;

    /// <summary>
    /// Interface provided by an object that wishes to handle in-app purchase
    /// validation.
    /// </summary>
    public interface IInAppPurchaseHandler
    {
        /// <summary>
        /// Called by an InterstitialAd when an in-app purchase finishes.
        /// </summary>
        /// <param name="result">Result of an in-app purchase.</param>
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// Called when an InterstitialAd needs to check to see if an in-app
        /// purchase is valid.
        /// </summary>
        /// <returns><c>true</c> if a purchase is valid; otherwise <c>false</c>.
        /// </returns>
        /// <param name="sku">Product Identifier of the purchase.</param>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Gets the base-64 RSA public key to be used for verifying the Android
        /// purchase signature. See the <a
        /// href="https://developer.android.com/training/in-app-billing/preparing-iab-app.html#GetPubKey">
        /// Android in-app billing documentation</a> for more details.
        /// </summary>
        /// <value>The RSA public key.</value>
        string AndroidPublicKey { get; }
    }
}
