namespace BriroDor.Measurements.Pulse
{
    using BriroDor.Types;
    using CCLApi = Keysight.Ccl.Api.UI;

    ///<summary>
    /// These enum represents the full range analysis mode.
    /// </summary>
    public enum FullRangeAnalysisMode
    {
        /// <summary> There is no Full range analysis. </summary>
        [Keysight.Ccl.Api.UI.GuiName("None")]
        [Keysight.Ccl.Api.UI.ScpiName("NONE")]
        None,

        /// <summary> Provides quick power and time metrics for thr entire file.</summary>
        [Keysight.Ccl.Api.UI.GuiName("Power and Time")]
        [Keysight.Ccl.Api.UI.ScpiName("PTIMe")]
        PowerTimeMetrics,
        
        /// <summary> Provides a report of all power and time matrics.</summary>
        [Keysight.Ccl.Api.UI.GuiName("All")]
        [Keysight.Ccl.Api.UI.ScpiName("ALL")]
        AllMetrics
    }

    ///<summary>
    /// These enum represents the FrequencyReportMode.
    /// </summary>
    public enum FrequencyReportMode
    {
        /// <summary>
        /// All frequencies are displayed relative to the center frequency
        /// </summary>
        [BriroDor.Types.EnumGuiName("CommonRelative")]
        [CCLApi.ScpiName("CENTer")]
        RelativeToCenter,

        /// <summary>
        /// All frequencies are displayed as absolute values
        /// </summary>
        [BriroDor.Types.EnumGuiName("CommonAbsolute")]
        [CCLApi.ScpiName("ABSolute")]
        Absolute
    }

    /// <summary>
    /// The AmplitudeDomain controls whether voltage or power measurements can be displayed.
    /// </summary>
    public enum AmplitudeDomain
    {
        /// <summary>
        /// View amplitude results in volts.
        /// </summary>
        [CCLApi.ScpiName("VOLTage")]
        [EnumGuiName("CommonVoltage")]
        Voltage,
        /// <summary>
        /// View amplitude results in power.
        /// </summary>
        [CCLApi.ScpiName("POWer")]
        [EnumGuiName("CommonPower")]
        Power
    }

    /// <summary>
    /// The AnalysisRegionReference controls whether the limits are referenced to the center of a pulse or the edge.
    /// </summary>
    public enum AnalysisRegionReference
    {
        /// <summary>
        /// Base the analysis region limits on the center of a pulse.  EG.  If the. The analysis region is set to start at -5 us
        /// and ends at 10 us, then the limits will be 5 us before the center of the pulse, and 10 us after the center of the 
        /// pulse.
        /// </summary>
        [CCLApi.ScpiName("CENTer")]
        [EnumGuiName("PulseAnalysisRegionReferenceCenter")]
        Center,

        /// <summary>
        /// Base the analysis region limits on the rising edge of a pulse.  EG.  If the. The analysis region is set to start at -5 us
        /// and ends at 10 us, then the limits will be 5 us before the start of the pulse, and 10 us after the start of the 
        /// pulse.
        /// </summary>
        [CCLApi.ScpiName("EDGE")]
        [EnumGuiName("PulseAnalysisRegionReferenceEdge")]
        Edge
    }
    
    /// <summary>
    /// The Amplitude Trace Unit
    /// </summary>
    public enum AmplitudeTraceUnit
    {
        /// <summary>
        /// The command name is upper case DBM while the display name is dBm, so parsing by display
        /// name would not match remote commands.
        /// </summary>
        [CCLApi.ScpiName("DBM")]
        [CCLApi.GuiName("dBm")]
        Dbm,

        [CCLApi.ScpiName("V")]
        [CCLApi.GuiName("V")]
        V,

        [CCLApi.ScpiName("W")]
        [CCLApi.GuiName("W")]
        W

    }

    /// <summary>
    /// The DetectionThresholdReference controls how the detection threshold is specified.
    /// </summary>
    public enum DetectionThresholdReference
    {
        /// <summary>
        /// The Detection threshold is specified in volts or dBm relative to the top.
        /// </summary>
        [CCLApi.ScpiName("TOP")]
        [EnumGuiName("PulseDetectionThresholdReferenceRelativeToTop", Max6LineGuiName = "PulseDetectionThresholdReferenceRelativeToTopShort")]
        RelativeToTop,

        /// <summary>
        /// The Detection threshold is specified in volts or dBm relative to the base.
        /// </summary>
        [CCLApi.ScpiName("BOTTom")]
        [EnumGuiName("PulseDetectionThresholdReferenceRelativeToBase", Max6LineGuiName = "PulseDetectionThresholdReferenceRelativeToBaseShort")]
        RelativeToBase,

        /// <summary>
        /// The Detection threshold is specified in percent relative to the base.
        /// </summary>
        [CCLApi.ScpiName("RANGe")]
        [EnumGuiName("PulseDetectionThresholdReferenceRelativeToRange")]
        RelativeToRange,

        /// <summary>
        /// The Detection threshold is specified in volts or dBm.  If the signals base is above the absolute level specified, the base is used.  
        /// If the signals Top is below the top, then the analysis will yield no results because no pulses will be found.
        /// </summary>
        [CCLApi.ScpiName("ABSolute")]
        [EnumGuiName("PulseDetectionThresholdReferenceAbsolute", Max6LineGuiName = "PulseDetectionThresholdReferenceAbsoluteShort")]
        Absolute,

        /// <summary>
        /// The Detection threshold is specified in volts or dBm relative to the trigger power.  This mode is used when the signal might have dropouts 
        /// longer than the detection width.  One approach measuring the slot or pulse power of this type of signal is to set the trigger above the noise
        ///  floor, and to set the detection threshold to a level that is at the same level as that trigger level.
        /// </summary>
        [CCLApi.ScpiName("TRIGger")]
        [EnumGuiName("PulseDetectionThresholdReferenceTrigger")]
        Trigger
    }

    /// <summary>
    /// The HistogramRangeSelection is used to select the histogram range for a view of the full capture.
    /// </summary>
    public enum HistogramRangeSelection
    {
        /// <summary>
        /// Use the result range as the histogram range.
        /// </summary>
        [CCLApi.ScpiName("AUTO")]
        [EnumGuiName("CommonAutomatic")]
        Automatic,

        /// <summary>
        /// Use the data range as the histogram range.
        /// </summary>
        [CCLApi.ScpiName("FULL")]
        [EnumGuiName("CommonFull")]
        Full
    }
    
    ///<summary>
    /// These enum represents the Emitter Pulse Display Mode.
    /// </summary>
    public enum EmitterPulseDisplayModeType
    {
        /// <summary>
        /// Display all pulses for all emitters.
        /// </summary>
        [BriroDor.Types.EnumGuiName("PulseEmitterAll")]
        [CCLApi.ScpiName("ALL")]
        All,

        /// <summary>
        /// Display only the pulses for the target emitter.
        /// </summary>
        [BriroDor.Types.EnumGuiName("PulseEmitterTargetOnly")]
        [CCLApi.ScpiName("TONLy")]
        TargetOnly
    }

    /// <summary>
    /// Implemented by views that hold a selected pulse; both values come back through out
    /// parameters, so callers must supply both.
    /// </summary>
    public interface IPulseSelector
    {
        /// <summary>
        ///  To use when you have a selected pulse
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="stopTime"></param>
        void GetStartStopTime(out double startTime, out double stopTime);
    }
}
