namespace GoogleMobileAds.Common {
    ///<summary>
    /// IGoogleMobileAdsClient encapsulates an underlying ad agent.
    ///</summary>
    public interface IMobileAdsClient {
        ///<summary>
        /// This method must be run on the main Unity thread. Errors otherwise.
        /// Initializes the Google mobile ad client. This should be the first method
        /// invoked whenever implementing the the IGoogleMobileAdsClient interface
        ///</summary>
        void Initialize(string appId);

        ///<summary>
        /// Sets the amount the of the audio app is using.
        /// This affects the volume of all video ads displayed in this application.
        /// Valid range [0.0, 1.0].
        ///</summary>
        void SetApplicationVolume(float volume);

        ///<summary>
        /// Sets wether the audio of the app should be muted.
        /// This affects the volume of all video ads displayed in this application.
        ///</summary>
        void SetApplicationMuted(bool muted);

        ///<summary>
        /// On iOS, sets whether the app should be paused when ad is clicked.
        ///</summary>
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
