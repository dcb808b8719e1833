/*
 * Declares the option enums and a metadata struct for the disturbance analyzer. Most enum values
 * carry a SCPI keyword, and some carry a GUI label through GuiName or BriroDor.Types' EnumGuiName.
 * Enums with explicit numbers keep those numbers as their integer values. Enums without them count
 * from zero in declaration order, so inserting or reordering members changes the values.
 * DanAnalysisMetaData groups the settings and readings of one analysis in plain public fields.
 */
using BriroDor.Types;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    /// <summary>
    /// This enum labels its values through EnumGuiName with identifier-style strings, not through
    /// Keysight's GuiName.
    /// </summary>
    public enum ClickRateLqType
    {
        [Keysight.Ccl.Api.UI.ScpiName("USER"), EnumGuiName("CommonUserDefined")]
        User,

        [Keysight.Ccl.Api.UI.ScpiName("MEASured"), EnumGuiName("Measured")]
        Measure
    };

    /// <summary>
    /// These values have no SCPI or GUI attributes and run from 0 (Select) to 5 (TimeStamp).
    /// </summary>
    public enum CompareField
    {
        Select,
        Duration,
        Peak,
        QuasiPeak,
        TypeOfDist,
        TimeStamp
    };
    /// <summary>
    /// The numbering starts at 1, so each value matches the digit in its SCPI token, for example
    /// Corr3 is 3 and CORR3. default(DANAmptdCorr) is 0, which names no member.
    /// </summary>
    public enum DANAmptdCorr
    {
        [Keysight.Ccl.Api.UI.ScpiName("CORR1")]
        Corr1 = 1,

        [Keysight.Ccl.Api.UI.ScpiName("CORR2")]
        Corr2 = 2,

        [Keysight.Ccl.Api.UI.ScpiName("CORR3")]
        Corr3 = 3,

        [Keysight.Ccl.Api.UI.ScpiName("CORR4")]
        Corr4 = 4,

        [Keysight.Ccl.Api.UI.ScpiName("CORR5")]
        Corr5 = 5,

        [Keysight.Ccl.Api.UI.ScpiName("CORR6")]
        Corr6 = 6,

        [Keysight.Ccl.Api.UI.ScpiName("CORR7")]
        Corr7 = 7,

        [Keysight.Ccl.Api.UI.ScpiName("CORR8")]
        Corr8 = 8
    }
    /// <summary>
    /// Peak and QPeak have the same numbers here and in DANTraceWOAll, so a cast between the two
    /// enums keeps their meaning. Value 3 differs: All in this enum, None in the other.
    /// </summary>
    public enum DANTraceWAll
    {
        [Keysight.Ccl.Api.UI.ScpiName("PEAK")]
        Peak = 1,
        [Keysight.Ccl.Api.UI.ScpiName("QPEAK")]
        QPeak = 2,
        [Keysight.Ccl.Api.UI.ScpiName("ALL")]
        All = 3
    }
    /// <summary>
    /// Unlike Peak and QPeak, None has no SCPI keyword.
    /// </summary>
    public enum DANTraceWOAll
    {
        [Keysight.Ccl.Api.UI.ScpiName("PEAK")]
        Peak = 1,
        [Keysight.Ccl.Api.UI.ScpiName("QPEAK")]
        QPeak = 2,
        None = 3
    }
    /// <summary>
    /// These values have no attributes and run from 0 (AmptdCorr) to 3 (MeasResult).
    /// </summary>
    public enum DisturbanceAnalyzerImportExportDataType
    {
        AmptdCorr,
        Trace,
        DistList,
        MeasResult
    };
    /// <summary>
    /// The GUI labels give the factor each value stands for: 1, 0.66, 0.5 or Off.
    /// </summary>
    public enum Factorf
    {
        [Keysight.Ccl.Api.UI.ScpiName("F1"), Keysight.Ccl.Api.UI.GuiName("1")]
        F1,
        [Keysight.Ccl.Api.UI.ScpiName("F66"), Keysight.Ccl.Api.UI.GuiName("0.66")]
        F66,
        [Keysight.Ccl.Api.UI.ScpiName("F5"), Keysight.Ccl.Api.UI.GuiName("0.5")]
        F5,
        [Keysight.Ccl.Api.UI.ScpiName("OFF"), Keysight.Ccl.Api.UI.GuiName("Off")]
        OFF
    }
    /// <summary>
    /// Each value carries three attributes: a SCPI keyword, a frequency label, and an EnumGuiName
    /// key. MANUAL is the one value without a fixed frequency.
    /// </summary>
    public enum FrequencyRange
    {
        [Keysight.Ccl.Api.UI.ScpiName("F150KHZ"), Keysight.Ccl.Api.UI.GuiName("0.15 MHz"), EnumGuiName("F150KHz")]
        F150KHZ,

        [Keysight.Ccl.Api.UI.ScpiName("F500KHZ"), Keysight.Ccl.Api.UI.GuiName("0.5 MHz"), EnumGuiName("F500KHz")]
        F500KHZ,

        [Keysight.Ccl.Api.UI.ScpiName("F1400KHZ"), Keysight.Ccl.Api.UI.GuiName("1.4 MHz"), EnumGuiName("F1400KHz")]
        F1400KHZ,

        [Keysight.Ccl.Api.UI.ScpiName("F30MHZ"), Keysight.Ccl.Api.UI.GuiName("30.0 MHz"), EnumGuiName("F30MHz")]
        F30MHZ,

        [Keysight.Ccl.Api.UI.ScpiName("MANual"), Keysight.Ccl.Api.UI.GuiName("Manual Freq"), EnumGuiName("ManualFreq")]
        MANUAL
    };
    public enum LimitSelection	
    { 
        [Keysight.Ccl.Api.UI.ScpiName("CISPR")]
        Cispr, 

        [Keysight.Ccl.Api.UI.ScpiName("USER")]
        User 
    };

    /// <summary>
    /// Trace1 and Trace2 carry peak and quasi-peak detector names. Trace3 has only a SCPI keyword.
    /// </summary>
    public enum MarkerTraceEnum
    {

        [Keysight.Ccl.Api.UI.ScpiName("TRACe1"), EnumGuiName("DetectorPeak")]
        Trace1,

        [Keysight.Ccl.Api.UI.ScpiName("TRACe2"), EnumGuiName("DetectorQuasiPeak")]
        Trace2,

        [Keysight.Ccl.Api.UI.ScpiName("TRACe3")]
        Trace3
    }
    /// <summary>
    /// The explicit values are 0 for Peak and 1 for QuasiPeak.
    /// </summary>
    public enum SelectDetector
    {
        [Keysight.Ccl.Api.UI.ScpiName("PEAK")]
        Peak = 0,
        [Keysight.Ccl.Api.UI.ScpiName("QPEak")]
        QuasiPeak = 1
    }
    /// <summary>
    /// The sort keys take the explicit values 0 to 3.
    /// </summary>
    public enum SortDisturbances
    {
        [Keysight.Ccl.Api.UI.ScpiName("DURation")]
        Duration = 0,
        [Keysight.Ccl.Api.UI.ScpiName("DAMPlitude")]
        DetectorAmplitude = 1,
        [Keysight.Ccl.Api.UI.ScpiName("TDISturbance")]
        TypeOfDisturbance = 2,
        [Keysight.Ccl.Api.UI.ScpiName("TIME")]
        Time = 3
    }
    /// <summary>
    /// The three motor-power bands meet at 700 W and 1000 W, so every power falls into exactly one
    /// of Mp1, Mp2 or Mp3.
    /// </summary>
    public enum TerminalType 
    {
        [Keysight.Ccl.Api.UI.ScpiName("MAINS"), Keysight.Ccl.Api.UI.GuiName("Mains")]
        Mains,
        [Keysight.Ccl.Api.UI.ScpiName("LOAD"), Keysight.Ccl.Api.UI.GuiName("Load")]
        Load,
        [Keysight.Ccl.Api.UI.ScpiName("MP1"), Keysight.Ccl.Api.UI.GuiName("Motor Power <= 700W")]
        Mp1,
        [Keysight.Ccl.Api.UI.ScpiName("MP2"), Keysight.Ccl.Api.UI.GuiName("700W < Motor Power <= 1000W")]
        Mp2,
        [Keysight.Ccl.Api.UI.ScpiName("MP3"), Keysight.Ccl.Api.UI.GuiName("Motor Power > 1000W")]
        Mp3
    };
    public enum View
    {
        [Keysight.Ccl.Api.UI.ScpiName("NORMal")]
        Normal,
        [Keysight.Ccl.Api.UI.ScpiName("MRESults")]
        Mresults
    };

    /// <summary>
    /// These values count 0, 1, 2. The same-named enum in EVMDigitalVideoMeasurement uses 0, 5, 10,
    /// so a cast between the two changes the meaning of Center and Right.
    /// </summary>
    public enum XRefPosition
    {
        [Keysight.Ccl.Api.UI.ScpiName("LEFT")]
        Left,

        [Keysight.Ccl.Api.UI.ScpiName("CENTer")]
        Center,

        [Keysight.Ccl.Api.UI.ScpiName("RIGHt")]
        Right
    }
    /// <summary>
    /// Frequency range, terminal type and factor f are stored as strings, not as the enums above.
    /// The click-rate limit state is a bool, while clickRateLqState is a string.
    /// </summary>
    public struct DanAnalysisMetaData
    {
        public double centF;
        public int duration;
        public double atten;
        public double correction;
        public double clickRateLimit;
        public double limit;
        public string freqRange;
        public string terminalType;
        public string factorF;
        public double clickRateLq;
        public bool clickRateLimitState;
        public string clickRateLqState;
    }
}
