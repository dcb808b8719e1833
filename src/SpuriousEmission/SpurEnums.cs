namespace BriroDor.Measurements.SpuriousEmission
{
    using BriroDor.Types;
    using Keysight.Ccl.Api.UI;

    /// <summary>
    /// Auto sweep time rules selection enumerator. 
    /// </summary>
    public enum AutoSweepTimeRulesSelection
    {
        /// <summary> 
        /// Sweep Time Normal mode
        /// </summary>
        [ScpiName("NORMal")]
        [EnumGuiName("SweepTimeNormal")]
        Norm,
        
        /// <summary> 
        /// Sweep Time Accuracy mode
        /// </summary>
        [ScpiName("ACCuracy")]
        [EnumGuiName("SweepTimeAccuracy")]
        Accy,       
    }
    /// <summary> 
    /// Detector Type enumerator for Detector1 property. 
    /// </summary>
    public enum Detector1Selection
    {
        /// <summary> 
        /// Select detector type as Normal 
        /// </summary>
        [ScpiName("NORMal")]
        [GuiName("Normal")]
        Normal,

        /// <summary> 
        /// Select detector type as Average 
        /// </summary>
        [ScpiName("AVERage")]
        [GuiName("Average")]
        Average,

        /// <summary> 
        /// Select detector type as Positive Peak 
        /// </summary>
        [ScpiName("POSitive")]
        [GuiName("Peak")]
        Peak,    

        /// <summary> 
        /// Select detector type as Sample 
        /// </summary>
        [ScpiName("SAMPle")]
        [GuiName("Sample")]
        Sample,

        /// <summary> 
        /// Select detector type as Negative Peek 
        /// </summary>
        [ScpiName("NEGative")]
        [GuiName("Negative Peak")]
        NegativePeak,

        /// <summary>
        /// Detector type as RMS
        /// </summary>
        [ScpiName("RMS")]
        [GuiName("RMS")]
        RMS,
        PeakSampleSweep
    }

    /// <summary> 
    /// Detector Type enumerator for Detector2 property. 
    /// </summary>
    public enum Detector2Selection
    {
        /// <summary> 
        /// Select detector type as Off 
        /// </summary>
        [ScpiName("OFF")]
        [GuiName("Off")]
        Off,

        /// <summary> 
        /// Select detector type as Normal 
        /// </summary>
        [ScpiName("NORMal")]
        [GuiName("Normal")]
        Normal,

        /// <summary> 
        /// Select detector type as Average 
        /// </summary>
        [ScpiName("AVERage")]
        [GuiName("Average")]
        Average,

        /// <summary> 
        /// Select detector type as Positive Peak 
        /// </summary>
        [ScpiName("POSitive")]
        [GuiName("Peak")]
        Peak,
        
        /// <summary> 
        /// Select detector type as Sample 
        /// </summary>
        [ScpiName("SAMPle")]
        [GuiName("Sample")]
        Sample,

        /// <summary> 
        /// Select detector type as Negative Peek 
        /// </summary>
        [ScpiName("NEGative")]
        [GuiName("Negative Peak")]
        NegativePeak,

        /// <summary>
        /// Detector type as RMS
        /// </summary>
        [ScpiName("RMS")]
        [GuiName("RMS")]

        RMS
    }

    /// <summary>
    /// Type of main carrier frequency parameter
    /// </summary>
    public enum FrequencyType
    {
        /// <summary>
        /// Main carrier frequency is absolute
        /// </summary>
        [ScpiName("ABSolute")]
        [GuiName("Abs")]
        Absolute,

        /// <summary>
        /// Main carrier frequency is offset
        /// </summary>
        [ScpiName("OFFSet")]
        [GuiName("Offset")]
        Offset
    }

    /// <summary>
    /// Mc Type of main carrier frequency parameter
    /// </summary>
    public enum McFrequencyType
    {
        /// <summary>
        /// Main carrier frequency is absolute
        /// </summary>
        [ScpiName("ABSolute")]
        [GuiName("Abs")]
        Absolute,

        /// <summary>
        /// Main carrier frequency is offset
        /// </summary>
        [ScpiName("OFFSet")]
        [GuiName("Offset")]
        Offset
    }

    /// <summary>
    /// Type of Offset Side parameter
    /// </summary>
    public enum McOffsetSide
    {
        /// <summary>
        /// Offset Side is Negative
        /// </summary>
        [ScpiName("NEGative")]
        [GuiName("Negative")]
        Negative,

        /// <summary>
        /// Offset Side is Positive
        /// </summary>
        [ScpiName("POSitive")]
        [GuiName("Positive")]
        Positive
    }

    /// <summary>
    /// Mc Spurious Emission Names
    /// </summary>
    public static class McSpurNameStrings
    {
        /// <summary>
        /// McSpurFrequencyTypeArray
        /// </summary>
        public const string FrequencyTypeArray = "McSpurFrequencyTypeArray";

        /// <summary>
        /// McSpurFrequencyTypeList
        /// </summary>
        public const string FrequencyTypeList = "McSpurFrequencyTypeList";

        /// <summary>
        /// McSpurOffsetStartFreqArray
        /// </summary>
        public const string OffsetStartFreqArray = "McSpurOffsetStartFreqArray";

        /// <summary>
        /// McSpurOffsetStopFreqArray
        /// </summary>
        public const string OffsetStopFreqArray = "McSpurOffsetStopFreqArray";

        /// <summary>
        /// McSpurOffsetSideArray
        /// </summary>
        public const string OffsetSideArray = "McSpurOffsetSideArray";

        /// <summary>
        /// McSpurOffsetSideList
        /// </summary>
        public const string OffsetSideList = "McSpurOffsetSideList";
    }

    /// <summary>
    /// Type of Meas Type parameter
    /// </summary>
    public enum MeasTypeSelection
    {
        /// <summary>
        /// Measurement Type Examine
        /// </summary>
        [ScpiName("EXAMine")]
        [EnumGuiName("MeasTypeExamine")]
        Examine,
        
        /// <summary>
        /// Measurement Type Full
        /// </summary>
        [ScpiName("FULL")]
        [EnumGuiName("MeasTypeFull")]
        Full
    }

    /// <summary>
    /// Msr Spurious Emission Names
    /// </summary>
    public static class MsrSpurNameStrings
    {
        /// <summary>
        /// MsrSpurFrequencyTypeArray
        /// </summary>
        public const string FrequencyTypeArray = "MsrSpurFrequencyTypeArray";

        /// <summary>
        /// MsrSpurFrequencyTypeList
        /// </summary>
        public const string FrequencyTypeList = "MsrSpurFrequencyTypeList";

        /// <summary>
        /// MsrSpurOffsetStartFreqArray
        /// </summary>
        public const string OffsetStartFreqArray = "MsrSpurOffsetStartFreqArray";

        /// <summary>
        /// MsrSpurOffsetStopFreqArray
        /// </summary>
        public const string OffsetStopFreqArray = "MsrSpurOffsetStopFreqArray";

        /// <summary>
        /// MsrSpurOffsetSideArray
        /// </summary>
        public const string OffsetSideArray = "MsrSpurOffsetSideArray";

        /// <summary>
        /// MsrSpurOffsetSideList
        /// </summary>
        public const string OffsetSideList = "MsrSpurOffsetSideList";
    }

    /// <summary>
    /// Type of Offset Side parameter
    /// </summary>
    public enum OffsetSide
    {
        /// <summary>
        /// Offset Side is Negative
        /// </summary>
        [ScpiName("NEGative")]
        [GuiName("Negative")]
        Negative,

        /// <summary>
        /// Offset Side is Positive
        /// </summary>
        [ScpiName("POSitive")]
        [GuiName("Positive")]
        Positive
    }

    /// <summary>
    /// Report Mode enumerator. 
    /// </summary>
    public enum ReportMode
    {
        /// <summary> 
        /// Report all spurs 
        /// </summary>
        [ScpiName("ALL")]
        [GuiName("All Spurs")]
        [EnumGuiName("ReportAllSpurs")]
        All,

        /// <summary> 
        /// Report limitted spurs within the limits
        /// </summary> 
        [ScpiName("LIMTest")]
        [GuiName("Limit Test")]
        [EnumGuiName("ReportLimitTest")]
        LimitTest,

        /// <summary> 
        /// Report spurs within maximum margins
        /// </summary> 
        [ScpiName("MMARgin")]      
        [GuiName("Minimum Margin")]        
        [EnumGuiName("ReportMinimumMargin")]        
        MinimumMargin,
    }

    /// <summary>
    /// View Options enumeration.
    /// </summary>
    public enum ViewSelection
    {
        /// <summary> 
        /// Spurious Result Metrics Table 
        /// </summary>
        [ScpiName("RESult")]
        ResultMetrics,

        /// <summary> 
        /// Spurious Range Table 
        /// </summary>
        [ScpiName("RANGe")]
        RangeTable,

        /// <summary> 
        /// All Range Table
        /// </summary>
        [ScpiName("ALL")]
        AllRanges,
    }
}
