namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Interface for receiving lifecycle notifications for an ad.
    /// </summary>
    internal interface IAdListener
    {
        /// <summary>
        /// Called when an ad is received.
        /// </summary>
        void FireAdLoaded();

        /// <summary>
        /// Notifies that an error has occurred and there is no ad to show.
        /// </summary>
        /// <param name="message">The message associated with the reason
        /// for the error.</param>
        void FireAdFailedToLoad(string message);

        /// <summary>
        /// Called when an ad's left application notification has occurred, which
        /// is sent before the user is taken out of the application.
        /// </summary>
        void FireAdOpened();

        /// <summary>
        /// Called when an ad is about to close and return to the application, such
        /// as when the user clicks the exit button of an interstitial ad.
        /// </summary>
        void FireAdClosing();

        /// <summary>
        /// Called when an ad closed, such as when the user clicks the
        /// exit button of an interstitial ad.
        /// </summary>
        void FireAdClosed();

        /// <summary>
        /// Called when an ad left the application, such as when the
        /// user presses the home button from an open ad.
        /// </summary>
        void FireAdLeftApplication();
    }
}
