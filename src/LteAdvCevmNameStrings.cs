/*
 * Holds string constants used as keys for LTE-Advanced composite EVM settings and results, plus a
 * separate set of display labels. There is no behaviour here, so changing a value changes the key
 * that code using the constant reads or writes.
 */
namespace BriroDor.Measurements
{
    public class LteAdvCevmNameStrings
    {
        public const string LteAdvParamSetName = "LteAdvParamSetName";
        /// <summary>
        /// Five parameter-set names indexed 0 to 4; the array reference is readonly, but any caller
        /// can still reassign its elements.
        /// </summary>
        public static readonly string[] LteAdvParamSet = { "LteAdvParamSet0", "LteAdvParamSet1", "LteAdvParamSet2", "LteAdvParamSet3", "LteAdvParamSet4" };

        public const string LteAdvAverageNumber = "Lte Adv Avg/Hold Number";
        public const string LteAdvAverageState = "Lte Adv Avg/Hold State";
        public const string CopyToComponentCarrier = "CevmCopyToComponentCarrier";
        public const string CopyFromEvm = "CopyFromEvm";
        public const string MirrorSpectrum = "MirrorSpectrum";
        public const string AutoRangeForCC = "Auto Range For CC";

        public const string SammGeneralCategoryEnable = "SammGeneralCategoryEnable";
        public const string SammGeneralMeasEnable = "SammGeneralMeasEnable";
        /// <summary>
        /// Keys for the downlink and uplink result-selection arrays; the All variants below are
        /// separate keys.
        /// </summary>
        public const string DlResultSelectionArray = "DlResultSelectionArray";
        public const string UlResultSelectionArray = "UlResultSelectionArray";
        public const string DlResultSelectionAll = "DlResultSelectionAll";
        public const string UlResultSelectionAll = "UlResultSelectionAll";

        public const string ProgressPercentage = "ProgressPercentage";
        public const string CevmSelectedComponentCarrier = "CevmSelectedComponentCarrier";

        public const string CrossCarrierCategoryEnable = "CrossCarrierCategoryEnable";
        public const string CrossCarrierMeasEnable = "CrossCarrierMeasEnable";
    }

    /// <summary>
    /// Display labels whose names end in Disp; unlike the keys above, they contain spaces and mixed
    /// case.
    /// </summary>
    public class NameStringDisp
    {
        public const string SammGeneralCategoryEnableDisp = " SAMM General Category Display Enable";
        public const string SammGeneralMeasEnableDisp = "Dummy";
        public const string DlResultSelectionArrayDisp = "DL Result Output Selection";
        public const string UlResultSelectionArrayDisp = "Uplink Result Output Selection";
        public const string CrossCCResultSelectionArrayDisp = "Cross-carrier Result Output Selection";
    }
}
