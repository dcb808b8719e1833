namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// This class contains the string tokens used as keys and identifiers for various command types.
    /// </summary>
    internal static class MsrAcprNameStrings
    {
        #region MC specific strings
        /// <summary>
        /// ScpiName - MsrAcprViewSelection. 
        /// Token used to access the ViewSelection and result view parameters.
        /// </summary>
        public const string ViewSelection = "MsrAcprViewSelection";
        
        /// <summary>
        /// ScpiName - MsrAcprViewNumSelection. 
        /// Token used to access the command for selecting what view is displayed for given view number.
        /// </summary>
        public const string ViewNumSelection = "MsrAcprViewNumSelection";

        /// <summary>
        /// ScpiName - MsrPowerResultSelection. 
        /// Token used to access the PowerResult and result view parameters
        /// </summary>
        public const string PowerResultSelection = "MsrPowerResultSelection";
        
        #endregion        
    }
}
