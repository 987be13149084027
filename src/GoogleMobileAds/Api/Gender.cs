namespace GoogleMobileAds.Api {
    ///<summary>
    /// Specifies gender as used by custom targeting feature.
    ///</summary>
    public enum Gender : int {
        /// <summary>
        /// Unknown is 0, so an unassigned Gender reads as Unknown.
        /// </summary>
        Unknown = 0,
        Male = 1,
        Female = 2
    };
}
