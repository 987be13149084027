namespace GameAnalyticsSDK
{
    ///<summary>
    /// Enum containing different error types
    ///</summary>
    public enum GAErrorSeverity
    {
        /// <summary>
        /// Ordered least to most severe, so numeric comparison ranks severity.
        /// </summary>
        Undefined = 0,
        Debug = 1,
        Info = 2,
        Warning = 3,
        Error = 4,
        Critical = 5
    }      
}
