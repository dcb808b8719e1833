/*
 * Central table of string keys used to look up parameters, traces and database entries in the
 * measurement's data dictionaries. Lookups match the exact text, including spaces and case, so
 * each value must equal the key under which the item was stored. Other files in this document
 * still pass some of the same texts as literals rather than these fields.
 */
namespace BriroDor.Measurements.SpotFrequency
{
    public class NameStrings
    {
        /// <summary>
        /// Every member is static, so no instance is needed to read any key.
        /// </summary>
        public NameStrings() { }

        /// <summary>
        /// The fields are static readonly rather than const, so their values are read at run time
        /// and are not copied into the code that references them.
        /// </summary>
        public static readonly string InitialFrequency = "InitialFrequency";
        /// <summary>
        /// The field name and its text differ here, so searches for the stored key must use
        /// DeltaFrequencyTrace.
        /// </summary>
        public static readonly string DeltaFrequency = "DeltaFrequencyTrace";
        public static readonly string CarrierPower = "CarrierPower";
        public static readonly string PhaseNoiseYRefValue = "PhaseNoiseYRefValue";   // on main trace
        public static readonly string FreqDeltaYRefValue = "FreqDeltaYRefValue";   //on delta trace
        public static readonly string PhaseNoiseScalePerDiv = "PhaseNoiseScalePerDiv";   // on main trace
        public static readonly string FreqDeltaScalePerDiv = "FreqDeltaScalePerDiv";   //on delta trace
        /// <summary>
        /// The center-frequency limit handlers fetch the spot offset parameter from the data
        /// dictionary with this key.
        /// </summary>
        public static readonly string SpotOffset = "SpotOffset";
        public static readonly string RbwSpotOffsetRatio = "RbwSpotOffsetRatio";
        public static readonly string VbwRbwRatio = "VbwRbwRatio";
        public static readonly string VbwRbwRatioAuto = "VbwRbwRatioAuto";
        public static readonly string MeasType = "MeasType";
        public static readonly string ViewSelect = "ViewSelect";
        public static readonly string TableIndex = "TableIndex";
        public static readonly string AutoScalingSSB = "AutoScalingSSB";
        public static readonly string AutoScalingDeltaFreq = "AutoScalingDeltaFreq";
        
        public static readonly string Detector = "Detector";

        public static readonly string ViewNSel = "ViewNSel";
        public static readonly string ResultTrace = "ResultTrace";
        public static readonly string ResultAvgTrace = "ResultAvgTrace";
        public static readonly string ResultDeltaTrace = "ResultDeltaTrace";
        /// <summary>
        /// This is another key whose text, CarrierPowerTrace, differs from its field name.
        /// </summary>
        public static readonly string ResultCarrierPowerTrace = "CarrierPowerTrace";
        public static readonly string SsbResult = "SsbResult";
        public static readonly string SsbAvgResult = "SsbAvgResult";
        public static readonly string ResultsUpdated = "ResultsUpdated";

        // Keys of the settings that the shared state factories (sweep, attenuation, trigger, input) store
        public static readonly string AutoCalcRFInputPowerRange = "AutoCalcRFInputPowerRange";
        /// <summary>
        /// Many of these keys contain spaces. The lookups in the other files use the same spaced
        /// text for Center Frequency, Span and Input Port, so these fields and those literals must
        /// stay identical.
        /// </summary>
        public static readonly string AutomaticTriggerTime = "Automatic Trigger Time";
        public static readonly string AutomaticTriggerTimeState = "Automatic Trigger Time State";
        public static readonly string AverageMode = "Average Mode";
        public static readonly string AverageState = "Average State";
        public static readonly string CenterFrequency = "Center Frequency";
        public static readonly string DirtyMarker = "DirtyMarker";
        public static readonly string ElecAtten = "Electrical Atten";
        public static readonly string ElecAttenState = "Electrical Atten State";
        public static readonly string ExtMixBand = "ExtMixBand";
        public static readonly string ExternalGainValueSelection = "ExternalGainValueSelection";
        public static readonly string InputCoupling = "Input Coupling";
        public static readonly string InputPort = "Input Port";
        public static readonly string LineTriggerDelay = "Line Trigger Delay";
        public static readonly string LineTriggerDelayState = "Line Trigger Delay State";
        public static readonly string LineTriggerSlope = "Line Trigger Slope";
        /// <summary>
        /// Abbreviated field names do not match the stored text: MechAtten stores under Mechanical
        /// Atten, and ElecAtten under Electrical Atten.
        /// </summary>
        public static readonly string MechAtten = "Mechanical Atten";
        public static readonly string MechanicalAttenStepEnum = "MechanicalAttenStepEnum";
        public static readonly string MinCarrierPower = "MinCarrierPower";
        public static readonly string MwPathImplemented = "Microwave Path Implemented";
        public static readonly string NoiseCorrections = "NoiseCorrections";
        /// <summary>
        /// The periodic timer keys share the prefix Periodic Timer. Delay and Delay State insert
        /// Trigger, while Offset, Period, Reset Offset Display and Sync Source do not.
        /// </summary>
        public static readonly string PeriodicTriggerTimer_Delay = "Periodic Timer Trigger Delay";
        public static readonly string PeriodicTriggerTimer_DelayState = "Periodic Timer Trigger Delay State";
        public static readonly string PeriodicTriggerTimer_Offset = "Periodic Timer Offset";
        public static readonly string PeriodicTriggerTimer_Period = "Periodic Timer Period";
        public static readonly string PeriodicTriggerTimer_ResetOffsetDisplay = "Periodic Timer Reset Offset Display";
        public static readonly string PeriodicTriggerTimer_SyncSource = "Periodic Timer Sync Source";
        public static readonly string PreAmpBand = "Internal Preamp Band";
        public static readonly string PreAmpOnOff = "Internal Preamp";
        public static readonly string PreselectorAdjust = "Preselector Adjust";
        public static readonly string RFBurstTriggerDelay = "RFBurst Trigger Delay";
        public static readonly string RFBurstTriggerDelayState = "RFBurst Trigger Delay State";
        public static readonly string RFBurstTriggerLevelAbs = "RFBurst Trigger Level Abs";
        public static readonly string RFBurstTriggerLevelRel = "RFBurst Trigger Level Rel";
        public static readonly string RFBurstTriggerSlope = "RFBurst Trigger Slope";
        public static readonly string ReferenceOscillator = "Reference Oscillator";
        /// <summary>
        /// ResBw stores under Resolution Band Width, with Band and Width split, while ResBwAuto
        /// uses Resolution Bandwidth Auto as one word, so one cannot be built from the other.
        /// </summary>
        public static readonly string ResBw = "Resolution Band Width";
        public static readonly string ResBwAuto = "Resolution Bandwidth Auto";
        public static readonly string SecondInputAtten = "SecondInputAtten";
        /// <summary>
        /// This matches the literal WpfSigTrackViewSwitchDepInfo uses to fetch the tracking flag.
        /// </summary>
        public static readonly string SignalTracking = "SignalTracking";
        public static readonly string Span = "Span";
        public static readonly string SweepTime = "Sweep Time";
        public static readonly string SweepTimeAuto = "Sweep Time Auto";
        public static readonly string TotalAtten = "TotalAtten";
        public static readonly string TrackingAccuracy = "TrackingAccuracy";
        public static readonly string TrackingSpan = "TrackingSpan";
        public static readonly string TrackingSpanAuto = "TrackingSpanAuto";
        public static readonly string TriggerHoldOffTime = "Trigger Holdoff";
        public static readonly string TriggerHoldOffTimeState = "Trigger Holdoff State";
        public static readonly string TriggerSource = "TriggerSource";
        /// <summary>
        /// Vbw stores under Video Bandwidth, with bandwidth written as one word.
        /// </summary>
        public static readonly string Vbw = "Video Bandwidth";
        public static readonly string VbwAuto = "Video Bandwidth Auto";

        // The platform database and its entries
        public static readonly string PlatformDatabase = "PlatformDatabase";
        /// <summary>
        /// These are keys inside the platform database table. CurrentCFMinMaxDepInfo fetches that
        /// table under the PlatformDatabase key and indexes it with other keys, such as
        /// RFPreselPort2CFDef.
        /// </summary>
        public static readonly string FreqMax = "FreqMax";
        public static readonly string PhaseNoiseOptAvail = "PhaseNoiseOptAvail";
        public static readonly string RbwGaussianNoiseBwFactor = "RbwGaussianNoiseBwFactor";
    }
}
