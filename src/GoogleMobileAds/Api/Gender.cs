namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender defines the gender of the user of this device.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Specifies that the user's gender is unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Specifies that the user is male.
        /// </summary>
        Male = 1,

        /// <summary>
        /// Specifies that the user is female.
        /// </summary>
        Female = 2,
    }
}
