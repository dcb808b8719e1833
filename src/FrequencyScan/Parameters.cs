using Keysight.Ccl.Api.UI;

using BriroDor.Types;


namespace BriroDor.Measurements.FrequencyScan
{
    #region Enums
    /// <summary>
    /// Class 'Enums from clr class 'FscanMeasurement device adapter'
    /// </summary>
    public enum DisplayScanTable
    {
        /// <summary>
        /// The G1 and G2 tokens select the first and second group of ranges, 1 to 5 and 6 to 10 as
        /// the member names give them.
        /// </summary>
        [ScpiName("G1")]
        Range1_5,
        [ScpiName("G2")]
        Range6_10,
        [ScpiName("OFF")]
        Off
    }

    /// <summary>
    /// Class 'Enums from clr class 'FscanMeasurement device adapter'
    /// </summary>
    public enum E7400BwccClearMark
    {
        [ScpiName("ALL")]
        All,
        [ScpiName("CURRent")]
        Current,
    }

    /// <summary>
    /// Class 'Enums from clr class 'FscanMeasurement device adapter'
    /// </summary>
    public enum E7400BwccDeleteSignal
    {
        [ScpiName("ALL")]
        All,
        [ScpiName("CURRent")]
        Current,
        [ScpiName("MARKed")]
        Marked,
        [ScpiName("UNMarked")]
        Unmarked,
    }

    /// <summary>
    /// Class 'Enums from clr class 'FscanMeasurement device adapter'
    /// </summary>
    public enum E7400BwccMarkSignal
    {
        [ScpiName("CURRent")]
        Current,
        [ScpiName("DUPLicate")]
        Duplicate,
        [ScpiName("ALL")]
        All,
    }

    /// <summary>
    /// Class 'Enums from clr class 'FscanMeasurement device adapter'
    /// </summary>
    public enum ESUBwccBlockDataTrans
    {
        [ScpiName("ALWays")]
        Always,
        [ScpiName("NEVer")]
        Never,
        Off,
        On,
        Auto,
    }

    /// <summary>
    /// Class 'Enums from clr class 'FscanMeasurement device adapter'
    /// </summary>
    public enum ESUBwccDetector
    {
        /// <summary>
        /// APeak and QuasiPeak differ from each other; APEak and QPEak must stay distinct tokens,
        /// and the CISPR detectors follow as three more separate tokens.
        /// </summary>
        [ScpiName("APEak")]
        APeak,
        [ScpiName("NEGative")]
        Negative,
        [ScpiName("POSitive")]
        Positive,
        [ScpiName("SAMPle")]
        Sample,
        [ScpiName("RMS")]
        RMS,
        [ScpiName("AVERage")]
        Average,
        [ScpiName("QPEak")]
        QuasiPeak,
        [ScpiName("CAVerage")]
        CisprAverage,
        [ScpiName("CRMS")]
        CisprRMS,
    }

    /// <summary>
    /// Class 'Enums from clr class 'FscanMeasurement device adapter'
    /// </summary>
    public enum ESUBwccFrequencyMode
    {
        [ScpiName("CW")]
        CW,
        [ScpiName("FIXed")]
        Fixed,
        [ScpiName("SWEep")]
        Sweep,
        [ScpiName("SCAN")]
        Scan,
        [ScpiName("TDOMain")]
        TDomain,
    }

    /// <summary>
    /// Class 'Enums from clr class 'FscanMeasurement device adapter'
    /// </summary>
    public enum ESUBwccPresetCompatibility
    {
        [ScpiName("FSP")]
        FSP,
        [ScpiName("OFF")]
        Off,
    }

    /// <summary>
    /// Class 'Enums from clr class 'FscanMeasurement device adapter'
    /// </summary>
    public enum ESUBwccRFInput
    {
        [ScpiName("INPUT1")]
        Input1,
        [ScpiName("INPUT2")]
        Input2,
    }

    /// <summary>
    /// Class 'Enums from clr class 'FscanMeasurement device adapter'
    /// </summary>
    public enum ESUBwccSearchMethod
    {
        [ScpiName("SUBRange")]
        Subrange,
        [ScpiName("PEAK")]
        Peak,
    }

    /// <summary>
    /// Class 'Enums from clr class 'FscanMeasurement device adapter'
    /// </summary>
    public enum ESUBwccStepSpacing
    {
        [ScpiName("LINear")]
        Linear,
        [ScpiName("LOGarithmic")]
        Logarithmic,
        [ScpiName("AUTO")]
        Auto,
    }

    /// <summary>
    /// Class 'Enums from clr class 'FscanMeasurement device adapter'
    /// </summary>
    public enum ESUBwccTraceTypeView
    {
        [ScpiName("WRITe")]
        Write,
        [ScpiName("VIEW")]
        View,
        [ScpiName("MAXHold")]
        MaxHold,
        [ScpiName("MINHold")]
        MinHold,
    }

    /// <summary>
    /// Class 'Enums from clr class 'FscanMeasurement device adapter'
    /// </summary>
    public enum ESUCMAPPDefine
    {
        [ScpiName("BLACk")]
        Black,
        [ScpiName("BLUE")]
        Blue,
        [ScpiName("BROWn")]
        Brown,
        [ScpiName("GREen")]
        Green,
        [ScpiName("CYAN")]
        Cyan,
        [ScpiName("RED")]
        Red,
        [ScpiName("MAGenta")]
        Magenta,
        [ScpiName("YELLow")]
        Yellow,
        [ScpiName("WHITe")]
        White,
        [ScpiName("DGRAy")]
        DGray,
        [ScpiName("LGRAy")]
        LGray,
        [ScpiName("LBLUe")]
        LBlue,
        [ScpiName("LGREen")]
        LGreen,
        [ScpiName("LCYan")]
        LCyan,
        [ScpiName("LRED")]
        LRed,
        [ScpiName("LMAGenta")]
        LMagenta,
    }

    /// <summary>
    /// Class 'Enums from clr class 'FscanMeasurement device adapter'
    /// </summary>
    public enum LimitPassEnum
    {
        Pass,
        FailMargin,
        Fail
    }

    /// <summary>
    /// Class 'Enums from clr class 'FscanMeasurement device adapter'
    /// </summary>
    public enum MarkerMode
    {
        [ScpiName("OFF")]
        Off,
        /// <summary>
        /// The Normal member sends POSition, so a marker in normal mode is written and read with
        /// that token, not with a token called NORMal.
        /// </summary>
        [ScpiName("POSition")]
        Normal,
        [ScpiName("DELTa")]
        Delta,
        [ScpiName("FIXed")]
        Fixed
    }

    /// <summary>
    /// Class 'Enums from clr class 'FscanMeasurement device adapter'
    /// </summary>
    public enum MarkerReadOutType
    {
        /// <summary>
        /// No ScpiName here; the trailing comments show the command forms, with ITime meaning the
        /// reciprocal of time, and Period has no listed form.
        /// </summary>
        Frequency,      // FREQuency
        Time,           // TIME
        ITime,          // 1/TIME
        Period,
    }

    /// <summary>
    /// Class 'Enums from clr class 'FscanMeasurement device adapter'
    /// </summary>
    public enum MarkerTraceEnum
    {
        /// <summary>
        /// Values start at 1 so that a trace number can be cast directly, for example 2 gives
        /// Trace2; the value 0 is not a member.
        /// </summary>
        [ScpiName("Temp1")]
        Trace1 = 1,
        [ScpiName("Temp2")]
        Trace2 = 2,
        [ScpiName("Temp3")]
        Trace3 = 3
    }

    /// <summary>
    /// Class 'Enums from clr class 'FscanMeasurement device adapter'
    /// </summary>
    public enum MeasResultAmpCorrMode
    {
        [ScpiName("OFF")]
        Off,

        /// <summary>
        /// Name sends DESCription, so only the description and comment are included, while Data
        /// sends the full table.
        /// </summary>
        [ScpiName("DESCription")]
        [EnumGuiName("DescriptionAndCommentOnly")]
        Name,

        [ScpiName("DATA")]
        [EnumGuiName("FullData")]
        Data
    }
    /// <summary>
    /// Same layout as MeasResultAmpCorrMode; keep the two in step if either gains a choice, because
    /// both use the same tokens and labels.
    /// </summary>
    public enum MeasResultLimitMode
    {
        [ScpiName("OFF")]
        Off,

        [ScpiName("DESCription")]
        [EnumGuiName("DescriptionAndCommentOnly")]
        Name,

        [ScpiName("DATA")]
        [EnumGuiName("FullData")]
        Data
    }
    /// <summary>
    /// Class 'Enums from clr class 'FscanMeasurement device adapter'
    /// </summary>
    public enum MeasResultOutputFormat
    {
        [ScpiName("HTML")]
        HTML,
        [ScpiName("PDF")]
        PDF,
        Ascii,
    }

    /// <summary>
    /// Class 'Enums from clr class 'FscanMeasurement device adapter'
    /// </summary>
    public enum MeasResultScreenMode
    {
        [ScpiName("OFF")]
        Off,

        /// <summary>
        /// The GUI labels outline and filled refer to the look shown, while the tokens FCOLor and
        /// TDColor are what the instrument reads.
        /// </summary>
        [ScpiName("FCOLor")]
        [EnumGuiName("Theme_Outline")]
        Flat,

        [ScpiName("TDColor")]
        [EnumGuiName("Theme_Filled")]
        ThreeD,
    }

    /// <summary>
    /// Class 'Enums from clr class 'FscanMeasurement device adapter'
    /// </summary>
    public enum MeasType
    {
        /// <summary>
        /// Starts at 1, so ClearAutoMeasure is 2 and ReMeasure is 3; a default-initialized value of
        /// 0 is no member.
        /// </summary>
        [ScpiName("AUTOmeas")]
        AutoMeasure = 1,
        [ScpiName("CLSMeas")]
        ClearAutoMeasure,
        [ScpiName("REMeas")]
        ReMeasure,
    }

    /// <summary>
    /// New for measurement options, defines which method is used to
    /// measure the peaks.
    /// </summary>
    public enum PeakSearchCriteria
    {
        [ScpiName("MAXimum")]
        [EnumGuiName("MaxPeak", "HighestPeak")]
        HighestPeak,

        /// <summary>
        /// PARameter makes the peak search use the same criteria as the next-peak command, with an
        /// excursion threshold label in the GUI.
        /// </summary>
        [ScpiName("PARameter")]
        [EnumGuiName(UIUsage.PartTitle, "UseExcThresh", UIUsage.EventSelect, "ExcursionThr")]
        SameAsNextPeakCtr,
        AllTraces,
    }

    /// <summary>
    /// Class 'Enums from clr class 'FscanMeasurement device adapter'
    /// </summary>
    public enum PreampMode
    {
        /// <summary>
        /// Each choice carries both an EnumGuiName pair of resource keys and a plain GuiName; keep
        /// both in step when relabeling.
        /// </summary>
        [EnumGuiName("CommonOff", "CommonOff")]
        [GuiName("Off")]
        Off,

        [EnumGuiName("CommonLow", "PreampLowBand")]
        [GuiName("Low")]
        Low,

        [EnumGuiName("CommonFull", "PreampFullRange")]
        [GuiName("Full")]
        Full,
    }

    /// <summary>
    /// Class 'Enums from clr class 'FscanMeasurement device adapter'
    /// </summary>
    public enum RangePreset
    {
        [ScpiName("CISA")]
        CISPRA,
        [ScpiName("CISB")]
        CISPRB,
        [ScpiName("CISC")]
        CISPRC,
        [ScpiName("CISD")]
        CISPRD,
        [ScpiName("CISCD")]
        CISPRCD,
        [ScpiName("CISE")]
        CISPRE,
        [ScpiName("MIL1K")]
        MIL1K,
        [ScpiName("MIL10K")]
        MIL10K,
        [ScpiName("MIL150K")]
        MIL150K,
        [ScpiName("MIL30M")]
        MIL30M,
        [ScpiName("MIL1G")]
        MIL1G,
        [ScpiName("MILGT1G")]
        MILGT1G,
    }

    /// <summary>
    /// Class 'Enums from clr class 'FscanMeasurement device adapter'
    /// </summary>
    public enum RemeasureType
    {
        [ScpiName("CURRent")]
        [EnumGuiName("CurrentSignal")]
        Current,

        [ScpiName("ALL")]
        [EnumGuiName("AllSignals")]
        All,

        [ScpiName("MARKed")]
        [EnumGuiName("MarkedSignals")]
        Marked,
    }

    /// <summary>
    /// Class 'Enums from clr class 'FscanMeasurement device adapter'
    /// </summary>
    public enum ScanSequence
    {
        [ScpiName("SCAN")]
        [EnumGuiName("ScanOnly")]
        ScanOnly,

        [ScpiName("SEARch")]
        [EnumGuiName("SearchOnly")]
        SearchOnly,

        [ScpiName("SSAMeasure")]
        [EnumGuiName("ScanSearchMeasure")]
        SSMeasure,

        [ScpiName("SASearch")]
        [EnumGuiName("ScanSearch")]
        SSearch,

        [ScpiName("SAMeasure")]
        [EnumGuiName("SearchMeasure")]
        SMeasure,

        [ScpiName("REMeasure")]
        [EnumGuiName("Remeasure")]
        Remeasure,
        BackToBackMeasurement,
        End_Stop,
        Sequential,
        OneShot,
        MultirangeOnly,
        Stepped,
        SScan,
        Free,
        Parallel,
        Overlap,
        PerRange,
        StopsOnSweep,
    }

    /// <summary>
    /// Class 'Enums from clr class 'FscanMeasurement device adapter'
    /// </summary>
    public enum ScanType
    {
        /// <summary>
        /// ScpiNameAlias lets the older tokens STEPped and SWEpt still be accepted as input, while
        /// DISCrete and SMOoth are the primary names.
        /// </summary>
        [ScpiName("DISCrete")]
        [ScpiNameAlias("STEPped")]
        [EnumGuiName("Discrete")]
        Stepped,

        [ScpiName("SMOoth")]
        [ScpiNameAlias("SWEpt")]
        [EnumGuiName("Smooth")]
        Swept,

        [ScpiName("TDOMain")]
        [EnumGuiName("TimeDomain")]
        TimeDomain,
        Auto,
        Initial,
        Adc,
        SPAN,
    }

    /// <summary>
    /// View types
    /// </summary>
    public enum FreqScanViewType
    {
        SweptMeasView,
        LimitsTableEditorView
    }
    /// <summary>
    /// Class 'Enums from clr class 'FscanMeasurement device adapter'
    /// </summary>
    public enum FreqScanViews
    {
        [ScpiName("SCAN")]
        Scan,

        [ScpiName("PBDiagram")]
        PreselBlockDiagram,
    }

    /// <summary>
    /// Import / export file type.
    /// </summary>
    public enum FScanImportExportDataType
    {
        /// <summary>
        /// Explicit values from 0 to 6; these numbers may be stored or exchanged, so add new types
        /// at the end with the next number rather than reordering.
        /// </summary>
        AmptdCorr = 0,
        Trace = 1,
        LimitLines = 2,
        SignalList = 3,
        ScanTable = 4,
        MeasResult = 5,
        AmptdCorrGroup = 6,
    }

    /// <summary>
    /// Class 'Enums from clr class 'FscanMeasurement device adapter'
    /// </summary>
    public enum RFInput
    {
        [ScpiName("RFIN")]
        Input1,
        [ScpiName("RFIN2")]
        Input2
    }

    /// <summary>
    /// Amplitude correction types
    /// </summary>
    public enum AmptdCorr
    {
        /// <summary>
        /// Values run from 1 to 8 and equal the number in each token, for example Corr3 is 3 and
        /// sends CORR3.
        /// </summary>
        [ScpiName("CORR1")]
        Corr1 = 1,

        [ScpiName("CORR2")]
        Corr2 = 2,

        [ScpiName("CORR3")]
        Corr3 = 3,

        [ScpiName("CORR4")]
        Corr4 = 4,

        [ScpiName("CORR5")]
        Corr5 = 5,

        [ScpiName("CORR6")]
        Corr6 = 6,

        [ScpiName("CORR7")]
        Corr7 = 7,

        [ScpiName("CORR8")]
        Corr8 = 8,
    }

    /// <summary>
    /// Class 'Enums from clr class 'FscanMeasurement device adapter'
    /// </summary>
    public enum CurrMeasurement
    {
        /// <summary>
        /// None is 0 and marks no measurement running; the other members follow in declaration
        /// order.
        /// </summary>
        None,
        ScanOnly,
        SearchOnly,
        SearchMeasure,
        ScanSearchMeasure,
        ScanSearch,
        RemeasureAll,
        RemeasureCurrent,
        RemeasureMarked
    }
    #endregion
}
