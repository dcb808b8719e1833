namespace BriroDor.Measurements.StripChart
{
    using System;
    using Keysight.Ccl.Api.UI;

    /// <summary> 
    /// Declares the enumeration types to be used in the strip chart measurement 
    /// </summary>
    public enum ClearTrace
    {
        /// <summary>
        /// Clear Trace1 
        /// </summary>
        [ScpiName("TRACE1")]
        Trace1,

        /// <summary>
        /// Clear Trace2 
        /// </summary>
        [ScpiName("TRACE2")]
        Trace2,

        /// <summary>
        /// Clear Trace3 
        /// </summary>
        [ScpiName("TRACE3")]
        Trace3
    }

    /// <summary>
    /// Detector Type Enum.
    /// </summary>
    public enum DetectorType
    {
        /// <summary> 
        /// Select detector type as Peak 
        /// </summary>
        [ScpiName("POSitive")]
        Peak,

        /// <summary> 
        /// Select detector type as average 
        /// </summary> 
        [ScpiName("AVERage")]
        Average,

        /// <summary> 
        /// Select detector type as sample
        /// </summary>         
        [ScpiName("SAMPle")]
        Sample,

        /// <summary> 
        /// Select detector type as Negative Peak 
        /// </summary>         
        [ScpiName("NEGative")]
        NegativePeak,

        /// <summary> 
        /// Select detector type as Emi Average 
        /// </summary> 
        [ScpiName("EAVerage")]
        EmiAverage,

        /// <summary> 
        /// Select detector type as RMS Average 
        /// </summary>
        [ScpiName("RAVerage")]
        RmsAverage,

        /// <summary> 
        /// Select detector type as quasi peak 
        /// </summary> 
        [ScpiName("QPEak")]
        QuasiPeak
    }

    /// <summary>
    /// Pass Fail Flag enumeration.
    /// </summary>
    public enum LimitPassEnum
    {
        /// <summary> 
        /// Pass 
        /// </summary>
        Pass,

        /// <summary> 
        /// Fail 
        /// </summary>
        Fail
    }

    /// <summary> 
    /// Listing the marker modes 
    /// </summary>
    public enum MarkerMode
    {
        /// <summary>
        /// Marker off
        /// </summary>
        [ScpiName("OFF")]
        Off,

        /// <summary> 
        /// Normal mode 
        /// </summary> 
        [ScpiName("POSition")]
        Normal,

        /// <summary> 
        /// Delta mode 
        /// </summary>
        [ScpiName("DELTa")]
        Delta,

        /// <summary> 
        /// Fixed mode 
        /// </summary>
        [ScpiName("FIXed")]
        Fixed
    }

    /// <summary> 
    /// Marker Trace Enum 
    /// </summary>
    public enum MarkerTraceEnum
    {
        /// <summary> 
        /// Markers in Trace1 
        /// </summary> 
        [ScpiName("TRACe1")]
        Trace1,

        /// <summary> 
        /// Markers in Trace2 
        /// </summary> 
        [ScpiName("TRACe2")]
        Trace2,

        /// <summary> 
        /// Markers in Trace3 
        /// </summary> 
        [ScpiName("TRACe3")]
        Trace3
    }

    /// <summary> 
    /// Listing the criteria when a peak is found 
    /// </summary>
    public enum PeakSearchCriteria
    {
        /// <summary> 
        /// Finds the highest peak 
        /// </summary> 
        [ScpiName("MAXimum")]
        HighestPeak,

        /// <summary> 
        /// Finds the same peak that would be used on the next measurement interval 
        /// </summary> 
        [ScpiName("PARameter")]
        SameAsNextPeakCtr
    }

    /// <summary>
    /// Listing Amplitude Correction Names
    /// </summary>
    public enum SCHAmptdCorr
    {
        /// <summary>
        /// Correction1
        /// </summary>
        [ScpiName("CORR1")]
        Corr1 = 1,

        /// <summary>
        /// Correction2
        /// </summary>
        [ScpiName("CORR2")]
        Corr2 = 2,

        /// <summary>
        /// Correction3
        /// </summary>
        [ScpiName("CORR3")]
        Corr3 = 3,

        /// <summary>
        /// Correction4
        /// </summary>
        [ScpiName("CORR4")]
        Corr4 = 4,

        /// <summary>
        /// Correction5
        /// </summary>
        [ScpiName("CORR5")]
        Corr5 = 5,

        /// <summary>
        /// Correction6
        /// </summary>
        [ScpiName("CORR6")]
        Corr6 = 6,

        /// <summary>
        /// Correction7
        /// </summary>
        [ScpiName("CORR7")]
        Corr7 = 7,

        /// <summary>
        /// Correction8
        /// </summary>
        [ScpiName("CORR8")]
        Corr8 = 8,
    }

    /// <summary>
    /// Listing Limit Line Names
    /// </summary>
    public enum SCHLimitLines
    {
        /// <summary>
        /// Limit Line1
        /// </summary>
        [ScpiName("LLINE1")]
        Limit1 = 1,

        /// <summary>
        /// Limit Line2
        /// </summary>
        [ScpiName("LLINE2")]
        Limit2 = 2,

        /// <summary>
        /// Limit Line3
        /// </summary>
        [ScpiName("LLINE3")]
        Limit3 = 3,

        /// <summary>
        /// Limit Line4
        /// </summary>
        [ScpiName("LLINE4")]
        Limit4 = 4,

        /// <summary>
        /// Limit Line5
        /// </summary>
        [ScpiName("LLINE5")]
        Limit5 = 5,

        /// <summary>
        /// Limit Line6
        /// </summary>
        [ScpiName("LLINE6")]
        Limit6 = 6
    }

    /// <summary>
    /// Listing Trace Names With All Option
    /// </summary>
    public enum SCHTraceWAll
    {
        /// <summary>
        /// Trace1
        /// </summary>
        [ScpiName("TRACE1")]
        Trace1 = 1,

        /// <summary>
        /// Trace2
        /// </summary>
        [ScpiName("TRACE2")]
        Trace2 = 2,

        /// <summary>
        /// Trace3
        /// </summary>
        [ScpiName("TRACE3")]
        Trace3 = 3,

        /// <summary>
        /// All Traces
        /// </summary>
        [ScpiName("ALL")]
        All = 4,

        /// <summary>
        /// None Trace
        /// </summary>
        None = 5
    }

    /// <summary>
    /// Listing Trace Names Without All Option
    /// </summary>
    public enum SCHTraceWOAll
    {
        /// <summary>
        /// Trace1
        /// </summary>
        [ScpiName("TRACE1")]
        Trace1 = 1,

        /// <summary>
        /// Trace2
        /// </summary>
        [ScpiName("TRACE2")]
        Trace2 = 2,

        /// <summary>
        /// Trace3
        /// </summary>
        [ScpiName("TRACE3")]
        Trace3 = 3,

        /// <summary>
        /// None Trace
        /// </summary>
        None = 4
    }

    /// <summary>
    /// StripChart Meas Import and Export items
    /// </summary>
    public enum StripChartImportExportDataType
    {
        /// <summary> 
        /// Amptd Corr
        /// </summary>
        AmptdCorr,

        /// <summary> 
        /// Trace
        /// </summary>
        Trace,

        /// <summary> 
        /// LimitLines 
        /// </summary>
        LimitLines,

        /// <summary>
        /// SignalList
        /// </summary>
        SignalList,
        
        /// <summary>
        /// ScanTable
        /// </summary>
        ScanTable,
        
        /// <summary>
        /// MeasResult
        /// </summary>
        MeasResult
    }

    /// <summary> 
    /// Trace Types
    /// </summary>
    public enum TraceType
    {
        /// <summary>
        /// Clear Write Trace
        /// </summary>
        [ScpiName("WRITe")]
        ClearWrite,

        /// <summary>
        /// Trace Average
        /// </summary>
        [ScpiName("AVERage")]
        TraceAverage,

        /// <summary>
        /// Max Hold
        /// </summary>
        [ScpiName("MAXHold")]
        MaxHold
    }

    /// <summary>
    /// AmptdRef reference position 
    /// </summary> 
    public enum XRefPosition
    {
        /// <summary> 
        /// Select to display the AmptdRef at left, X coordinate xMin 
        /// </summary>
        [ScpiName("LEFT")]
        Left,

        /// <summary> 
        /// Select to display the AmptdRef at center, wmiddle of X coordinate 
        /// </summary>
        [ScpiName("CENTer")]
        Center,

        /// <summary> 
        /// Select to display the AmptdRef at right, X coordinate xMax
        /// </summary>
        [ScpiName("RIGHt")]
        Right
    }

}
