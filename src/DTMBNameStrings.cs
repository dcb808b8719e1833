namespace BriroDor.Measurements
{
    /// <summary>
    /// DTMB name strings
    /// </summary>
    public class DTMBNameStrings
    {
        /// <summary>
        /// Some of the values below have no spaces, e.g. "ModType", unlike the same idea in ISDBT,
        /// so keys cannot be derived from each other.
        /// </summary>
        public const string DTMB = "DTMB";

        /// <summary>
        /// Used for show, hide BW select status
        /// </summary>
        public const string HeaderType = "Header Type";

        public const string RadioBW = "Radio BW";
        /// <summary>
        /// The spelling differs from ISDBT's "Mod Type".
        /// </summary>
        public const string ModType = "ModType";
        public const string Mode = "Mode";
        public const string DeviceType = "Device Type";

        public const string RadioStd = "Radio Std";

        /// <summary>
        /// According to the digital video standard this is used to control the layout of view configure panel.
        /// </summary>
        public const string ViewDisplayPanelShowStatus = "ViewDisplayPanelShowStatus";

        /// <summary>
        /// Used for show, hide Radio Bw panel
        /// </summary>
        public const string RadioBWPanelShowStatus = "RadioBWPanelShowStatus";

        /// <summary>
        ///  Pilot Insertion Flag
        /// </summary>
        public const string PilotInsertionFlag = "PilotInsertionFlag";
    }

    /// <summary>
    /// Messages for DTMB measurement
    /// </summary>
    public class DTMBNameStringsMessage
    {

    }
}
