namespace GoogleMobileAds.Api
{
    /// <summary>
    /// AdPosition specify where a banner ad should be placed in your app's UI.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Specifies a banner positioned at the top of the screen.
        /// </summary>
        Top = 0,

        /// <summary>
        /// Specifies a banner positioned at the bottom of the screen.
        /// </summary>
        Bottom = 1,
    }
}
