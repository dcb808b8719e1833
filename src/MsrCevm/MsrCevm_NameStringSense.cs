/*
 * Holds string keys for the multi-standard measurement's settings, grouped per radio standard,
 * plus a spectrum-order enum with SCPI and GUI names. The string values, not the identifiers, are
 * what any consumer sees, and several values differ from their identifier. Renaming a member
 * leaves its key unchanged, while editing a value changes the key.
 */
namespace BriroDor.Measurements.MsrCevm
{
    public static class NameStringSense
    {
        // --  Average context sensitive keyword --
        public const string GsmAverageNumber = "GsmAverageNumber";
        public const string WcdmaAverageNumber = "WcdmaAverageNumber";
        /// <summary>
        /// The LTE FDD, LTE TDD and TD-SCDMA average-number keys end in "Count" rather than
        /// "Number", unlike the other standards, so lookups must use each value exactly as written.
        /// </summary>
        public const string LteFddAverageNumber = "LteFddAverageCount";
        public const string Cdma2kAverageNumber = "Cdma2kAverageNumber";
        public const string EvdoAverageNumber = "EvdoAverageNumber";
        public const string LteTddAverageNumber = "LteTddAverageCount";
        public const string TdscdmaAverageNumber = "TdscdmaAverageCount";

        public const string GsmAverageState = "GsmAverageState";
        public const string WcdmaAverageState = "WcdmaAverageState";
        public const string LteFddAverageState = "LteFddAverageState";
        public const string Cdma2kAverageState = "Cdma2kAverageState";
        public const string EvdoAverageState = "EvdoAverageState";
        public const string LteTddAverageState = "LteTddAverageState";
        public const string TdscdmaAverageState = "TdscdmaAverageState";

        public const string GsmResultSelectionList = "GsmResultSelectionList";
        /// <summary>
        /// The downlink keys for WCDMA and LTE FDD omit "Dl" in their value, while the matching
        /// uplink keys include "Ul". The two directions stay distinct only through that difference.
        /// </summary>
        public const string WcdmaDlResultSelectionList = "WcdmaResultSelectionList";
        public const string WcdmaUlResultSelectionList = "WcdmaUlResultSelectionList";
        public const string LteFddDlResultSelectionList = "LteFddResultSelectionList";
        public const string LteFddUlResultSelectionList = "LteFddUlResultSelectionList";
        public const string Cdma2kResultSelectionList = "Cdma2kResultSelectionList";
        public const string EvdoFwdResultSelectionList = "EvdoFwdResultSelectionList";
        public const string EvdoRevResultSelectionList = "EvdoRevResultSelectionList";
        public const string LteTddDlResultSelectionList = "LteTddDlResultSelectionList";
        public const string LteTddUlResultSelectionList = "LteTddUlResultSelectionList";
        public const string TdscdmaResultSelectionList = "TdscdmaResultSelectionList";

        public const string LteFddDlSetAllResults = "LteFddDlSetAllResults";
        public const string LteFddUlSetAllResults = "LteFddUlSetAllResults";
        public const string LteTddDlSetAllResults = "LteTddDlSetAllResults";
        public const string LteTddUlSetAllResults = "LteTddUlSetAllResults";

        // GSM measurements
        // -- Spectrum settings --
        public const string Spectrum = "Spectrum";   
    }

    /// <summary>
    /// Normal is 0 and Invert is 1 by implicit numbering. In each SCPI name, the upper-case part is
    /// the short form of the keyword.
    /// </summary>
    public enum SpectrumOrderType
    {
        [Keysight.Ccl.Api.UI.ScpiName("NORMal"), Keysight.Ccl.Api.UI.GuiName("Normal")]
        Normal,

        [Keysight.Ccl.Api.UI.ScpiName("INVert"), Keysight.Ccl.Api.UI.GuiName("Invert")]
        Invert
    }
}
