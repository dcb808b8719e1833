namespace BriroDor.Measurements.TdPvT
{
    /// <summary>
    /// Class to define NameStrings for System
    /// </summary>
    public class NameStringCommon
    {
        /// <summary>
        /// Define the soft key name for this measurement.
        /// It is rendered on the soft key as-is.
        /// </summary>
        public const string SoftKeyString = "Power vs Time";

        /// <summary>
        /// Defines the header and viewtitle for this view
        /// </summary>
        public const string TitleString = "Power vs Time";

        /// <summary>
        /// Define the SCPI string name for this measurement
        /// </summary>
        public const string ScpiString = "PVTime";
    }
}
