namespace GameAnalyticsSDK 
{
    ///<summary>
    /// Enum containting GA gender types
    ///</summary>
    public enum GAGender
    {
        /// <summary>
        /// Undefined is 0, so an unset field defaults to it.
        /// </summary>
        Undefined = 0,
        male = 1,
        female = 2
    }
}
