namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Values that can be used to specify the gender of a user for ad
    /// targeting.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// The gender of the user is unknown.
        /// </summary>
        Unknown,

        /// <summary>
        /// The user is male.
        /// </summary>
        Male,

        /// <summary>
        /// The user is female.
        /// </summary>
        Female
    }
}
