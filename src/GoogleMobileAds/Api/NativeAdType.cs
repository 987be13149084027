namespace GoogleMobileAds.Api {
    ///<summary>
    /// Identifies the ad format (type) of a native ad.
    ///</summary>
    public enum NativeAdType : int {
        /// <summary>
        /// The only member is 0, which is also this type's default.
        /// </summary>
        CustomTemplate = 0
    };
}
