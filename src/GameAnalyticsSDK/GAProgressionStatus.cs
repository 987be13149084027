namespace GameAnalyticsSDK 
{
    ///<summary>
    /// Enum containing different progresssion status types
    ///</summary>
    public enum GAProgressionStatus
    {
        /// <summary>
        /// Zero is Undefined, the default; UiManager sends Start and Complete.
        /// </summary>
        Undefined = 0,
        Start = 1,
        Complete = 2,
        Fail = 3
    }
}
