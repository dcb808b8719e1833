namespace BriroDor.Measurements
{
    /// <summary>
    /// CMMB name strings
    /// </summary>
    public class CMMBNameStrings
    {
        /// <summary>
        /// CMMB string
        /// </summary>
        public const string CMMB = "CMMB";

        /// <summary>
        /// Radio BW item
        /// </summary>
        public const string RadioBW = "Radio BW";

        /// <summary>
        /// Mode item
        /// </summary>
        public const string Mode = "Mode";

        /// <summary>
        /// Auto detect item
        /// </summary>
        public const string AutoDetect = "AutoDetect";

        /// <summary>
        /// Device type item
        /// </summary>
        public const string DeviceType = "Device Type";
    }
    /// <summary>
    /// Messages for CMMB measurement
    /// </summary>
    public class CMMBNameStringsMessage
    {
    }
}
