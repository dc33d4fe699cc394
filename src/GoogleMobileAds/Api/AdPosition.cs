namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the positions the AdView can be placed on the screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Top and Bottom are the only placements offered.
        /// </summary>
        Top,
        Bottom
    }
}
