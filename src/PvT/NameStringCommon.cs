using System;


namespace BriroDor.Measurements.PvT {

    /// <summary>
    /// NameString for Pvt
    /// The following classes are named by the concept.
    ///	
    /// NameStringCommon:		For all platforms		Soft key text, Title, and SCPI node
    /// NameStringAvg:			For all platforms		Definition of Avg Type
    /// NameStringDataAcq		For all platforms		Definition of Actual Acq Points, Adc Dither, Adc Dither Auto, Mean Power, Peak to Mean
    /// </summary>

    public class NameStringCommon
    {
        /// <summary>
        /// StringTable for SoftKey
        /// </summary>
        public const string SoftKeyString = "Power vs Time";
        /// <summary>
        /// Soft key strings hold two parts separated by '|', while the matching titles below use a
        /// plain space.
        /// </summary>
        public const string SoftKeyStringForGmsk = "GMSK|Power vs Time";
        public const string SoftKeyStringForEdge = "EDGE|Power vs Time";

        /// <summary>
        /// StringTable for Graph Title
        /// </summary>
        public const string TitleString = "Power vs Time";
        public const string TitleStringForGmsk = "GMSK Power vs Time";
        public const string TitleStringForEdge = "EDGE Power vs Time";

        /// <summary>
        /// StringTable for SCPI
        /// </summary>
        public const string ScpiString = "PVTime";
        /// <summary>
        /// Only EDGE has its own SCPI node here, so other variants share ScpiString.
        /// </summary>
        public const string ScpiStringForEdge = "EPVTime";
    }
}
