namespace GoogleMobileAds.Common
{
    /// <summary>
    /// This interface is implemented by listener/client for platform specific event notification.
    /// </summary>
    internal interface IAdListener
    {
        /// <summary>
        /// Called when an ad is loaded into the view.
        /// </summary>
        void FireAdLoaded();

        /// <summary>
        /// Called when an ad request failed.
        /// </summary>
        /// <param name="message">Message describing what error occurred.</param>
        void FireAdFailedToLoad(string message);

        /// <summary>
        /// Called when an ad is opened.
        /// </summary>
        void FireAdOpened();

        /// <summary>
        /// Called before the ad will close; After this callback returns the ad will close.
        /// </summary>
        void FireAdClosing();

        /// <summary>
        /// Called when the ad is closed and the app can safely return to focus/active state.
        /// </summary>
        void FireAdClosed();

        /// <summary>
        /// Called when an ad leaves the application (e.g., to go to the browser).
        /// </summary>
        void FireAdLeftApplication();
    }
}
