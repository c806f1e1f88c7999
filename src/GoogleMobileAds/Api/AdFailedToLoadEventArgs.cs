namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    /// Ad failed to load event args.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the message corresponding to the error.
        /// </summary>
        /// <value>The message.</value>
        public string Message { get; set; }
    }
}
