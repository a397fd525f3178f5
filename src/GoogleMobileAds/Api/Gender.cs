namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Specifies the gender of a user for use in ad targeting.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown comes first, so it is the value of a Gender that is never set.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
