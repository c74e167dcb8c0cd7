using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Event args passed when a Custom Template Native ad's assets have
    /// successfully loaded.
    /// </summary>
    public class CustomNativeEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the CustomNativeTemplateAd instance that successfully loaded.
        /// </summary>
        public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
