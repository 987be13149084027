namespace GoogleMobileAds.Api {
    ///<summary>
    /// The position on a screen to display an ad
    ///</summary>
    public enum AdPosition : int {
        /// <summary>
        /// Explicit numbers keep each position's value fixed if members are reordered.
        /// </summary>
        Top = 0,
        Bottom = 1,
        TopLeft = 2,
        TopRight = 3,
        BottomLeft = 4,
        BottomRight = 5,
        Center = 6
    };
}
