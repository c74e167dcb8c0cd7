using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Event args passed when an ad failed to load.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the message of the ad that failed to load.
        /// </summary>
        public string Message { get; set; }
    }
}
