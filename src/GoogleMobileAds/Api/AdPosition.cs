namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents a position on the screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Positions ad at the top of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// Positions ad at the bottom of the screen.
        /// Used as default value in constructors.
        /// </summary>
        Bottom,

        /// <summary>
        /// Positions ad at the top-left of the screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Positions ad at the top-right of the screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// Positions ad at the bottom-left of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Positions ad at the bottom-right of the screen.
        /// </summary>
        BottomRight
    }
}
