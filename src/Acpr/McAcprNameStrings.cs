namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// This class contains the string tokens used as keys and identifiers for various command types.
    /// </summary>
    public static class McAcprNameStrings
    {
        #region MC specific strings
        /// <summary>
        /// Token used to access the ViewSelection and result view parameters.  This is the only view that the new MCACP
        /// has, so we use the common one.
        /// </summary>
        public const string ViewSelection = "CommonAcprViewSelection";

        /// <summary>
        /// ScpiName - AcprViewNumSelection. 
        /// Token used to access the command for selecting what view is displayed for given view number.
        /// </summary>
        public const string ViewNumSelection = "AcprViewNumSelection";

        /// <summary>
        /// Token used to access the PowerResult and result view parameters
        /// </summary>
        public const string PowerResultSelection = "PowerResultSelection";

        /// <summary>
        /// Token used to access the assumed adjacent channels setting.
        /// </summary>
        public const string AssumedAdjChannels = "AssumedAdjChannels";

        /// <summary>
        /// Token used to store the carrier info collection in Common monitor data
        /// </summary>
        public const string CarrierInfoCollection = "CarrierInfoCollection";
        #endregion
    }
}
