namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the position of a banner ad.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Anchor for a banner: the top or bottom edge, or one of the four corners.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
