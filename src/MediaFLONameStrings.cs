namespace BriroDor.Measurements
{
    /// <summary>
    /// MediaFLO name strings
    /// </summary>
    public class MediaFLONameStrings
    {
        /// <summary>
        /// MediaFLO
        /// </summary>
        public const string MediaFLO = "MediaFLO";

        /// <summary>
        /// measurement settings
        /// </summary>
        public const string WID = "WID";
        /// <summary>
        /// These keys are partly lower camel case, like "wideDataLength", and partly spaced words;
        /// they must be used exactly.
        /// </summary>
        public const string LID = "LID";
        public const string WideDataLen = "wideDataLength";
        public const string LocalDataLen = "localDataLength";
        public const string MLCNum = "MLC Number";
        /// <summary>
        /// Holds the modulation formats as a vector.
        /// </summary>
        public const string ModFormatsV = "modFormatsV";

        /// <summary>
        /// MLC List Table row header
        /// </summary>
        public const string MLCID = "MLC ID";

        /// <summary>
        /// MLC List Table index column header
        /// </summary>
        public const string MLCIndex = "MLC Index";
    }
    /// <summary>
    /// Messages for MediaFLO measurement
    /// </summary>
    public class MediaFLONameStringsMessage
    {
    }
}
