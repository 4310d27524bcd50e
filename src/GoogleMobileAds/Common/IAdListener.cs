namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Listens for events that happen in the lifecycle of an ad.
    /// </summary>
    internal interface IAdListener
    {
        /// <summary>
        /// Called when an ad is loaded.
        /// </summary>
        void FireAdLoaded();

        /// <summary>
        /// Called when an ad request fails to load.
        /// </summary>
        void FireAdFailedToLoad(string message);

        /// <summary>
        /// Only a failed load carries data, as a message. The other callbacks take no arguments.
        /// </summary>
        void FireAdOpened();

        void FireAdClosing();

        void FireAdClosed();

        void FireAdLeftApplication();
    }
}
