/*
 * Holds fixed string names for ISDB-T settings: standard, bandwidth, mode, FFT and guard interval,
 * segment and layer tables, names marked Tsb, and CSV export names. There is also an empty message
 * class. No member has behaviour; all are const strings copied into callers when they compile.
 */
namespace BriroDor.Measurements
{
    /// <summary>
    /// ISDBT name strings
    /// </summary>
    public class ISDBTNameStrings
    {
        /// <summary>
        /// The value contains a hyphen that the constant name lacks.
        /// </summary>
        public const string ISDBT = "ISDB-T";
        /// <summary>
        /// These three texts are the same as the RadioStd, RadioBW and Mode values in other
        /// standards' name classes, so the text alone does not show which standard it belongs to.
        /// </summary>
        public const string RadioStd = "Radio Std";
        public const string RadioBW = "Radio BW";
        public const string Mode = "Mode";
        public const string FFTSize = "FFT Size";
        /// <summary>
        /// The setting name is the short "GI". The export name further down spells out "Guard
        /// Interval", so the two texts differ.
        /// </summary>
        public const string GuardInterval = "GI";
        public const string SegNum = "Segment Num";
        public const string SegNumEnum = "SegNumEnum";
        public const string SegNumTmm = "SegNumTmm";       //for step key's diff (8 for TDMB and 13 for ISDB-T)
        public const string SegConfigV = "SegConfigV";
        public const string PartialReception = "PartialReception";
        //table
        public const string LayerASegCount = "Layer A Segment Count";
        /// <summary>
        /// Each of layers A, B and C has a segment-count name and a mod-type name.
        /// </summary>
        public const string LayerAModType = "Layer A Mod Type";
        public const string LayerBSegCount = "Layer B Segment Count";
        public const string LayerBModType = "Layer B Mod Type";
        public const string LayerCSegCount = "Layer C Segment Count";
        public const string LayerCModType = "Layer C Mod Type";

        /// <summary>
        /// The Tsb set has segment counts for layers A, B and C, but mod types for A and B only.
        /// </summary>
        public const string LayerASegCount_Tsb = "Layer A Segment Count Tsb";
        public const string LayerAModType_Tsb = "Layer A Mod Type Tsb";
        public const string LayerBSegCount_Tsb = "Layer B Segment Count Tsb";
        public const string LayerBModType_Tsb = "Layer B Mod Type Tsb";
        public const string LayerCSegCount_Tsb = "Layer C Segment Count Tsb";
        //tsb only
        public const string CenterSubChan = "Center Sub-channel";
        /// <summary>
        /// Most V-suffixed names start their text with "Vector-", but SuperSegTypeV and
        /// ModPerLayerV do not. Their export names further down do carry "Vector-".
        /// </summary>
        public const string NumSuperSeg = "SuperSeg Num";
        public const string NumTypeA = "TypeA Num";
        public const string SuperSegTypeV = "SuperSeg Type";
        public const string NumSegPerSuperSegV = "Vector-Seg Num Per SuperSeg";
        public const string CtrSubChannelV = "Vector-Center SubChannel";
        public const string CtrFreqDiffV = "Vector-Center Frequency Difference";
        public const string NumSegPerLayerV = "Vector-Seg Num Per Layer";
        public const string ModPerLayerV = "Modulation Per Layer";
        public const string PartialReceptionV = "Vector-Partial Reception";
        public const string ModPerSegV = "Modulation Per Seg";
        //CSV export related
        public const string ImportFileValid = "Import File Valid";
        public const string GuardIntervaltoExport = "Guard Interval";
        public const string SuperSegTypeVtoExport = "Vector-SuperSeg Type";
        public const string ModPerLayerVtoExport = "Vector-Modulation Per Layer";
        public const string ModPerSegVtoExport = "Vector-Modulation Per Seg";


    }

    /// <summary>
    /// Messages for ISDBT measurement
    /// </summary>
    public class ISDBTNameStringsMessage
    {

    }
}
