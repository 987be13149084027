namespace GameAnalyticsSDK
{
    ///<summary>
    /// Enum containing different resource flow types
    ///</summary>
    public enum GAResourceFlowType
    {
        /// <summary>
        /// Explicit values stay fixed; Source adds resources, Sink removes them.
        /// </summary>
        Undefined = 0,
        Source = 1,
        Sink = 2
    }    
}
