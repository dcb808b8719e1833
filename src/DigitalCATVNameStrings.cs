namespace BriroDor.Measurements
{
    /// <summary>
    /// DigitalCATV name strings
    /// </summary>
    public class DigitalCATVNameStrings
    {
        /// <summary>
        /// The agent name has no space, unlike the "Analog CATV" name.
        /// </summary>
        public const string DigitalCATV = "DigitalCATV";
        /// <summary>
        /// The same text is used by the DigitalVideo, ISDBT and DTMB name classes.
        /// </summary>
        public const string RadioStd = "Radio Std";
        public const string SymbolRate = "Symbol Rate";
        public const string SymbolRateState = "Symbol Rate State";
        public const string DemodType = "Demod Type";
    }

    /// <summary>
    /// Messages for DigitalCATV measurement
    /// </summary>
    public class DigitalCATVNameStringsMessage
    {

    }
}
