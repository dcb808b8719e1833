/*
 * Defines the string keys under which the IbspMeasurement code stores and looks up traces, state
 * values, limit-test results, display and acquisition settings, and IF settings. IBSpuriousNames
 * holds the measurement's keys and NameStringIF holds keys for IF settings. Several NameStringIF
 * values have the same text as the Key strings StateFactoryIF gives its parameters. Most values
 * repeat their constant's name, but some do not, so code reading an entry must use the constant
 * rather than retype its name.
 */
using System;

using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Utils;
using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Application.ResourceCatalog;

namespace BriroDor.Measurements.IbspMeasurement
{
    public class IBSpuriousNames
    {
        #region Intrafacial IF

        //
        // traces and state keys
        //

        public const string MeasMethod = "MeasMethod";

        //
        // trace keys
        //
        public const string RfEnvelopeTrace = "RfEnvelopeTrace";
        public const string SpectrumTrace = "SpectrumTrace";
        public const string DemodWaveform = "DemodWaveform";
        public const string IqRawDataTrace = "IqRawDataTrace";

        //
        // state keys
        //
        public const string DetectType = "DetectType";
        public const string FftOverlapFactor = "FftOverlapFactor";
        public const string StandSetting = "StandSetting";
        public const string DisplaySpan = "DisplaySpan";
        public const string TxFrequency = "TxFrequency";
        public const string StartFrequency = "StartFrequency";
        /// <summary>
        /// From here through IsMarkerFctnOn the keys are static readonly rather than const. Their
        /// values are therefore read from this class at run time instead of being copied into
        /// callers at compile time, and they cannot be used as switch case labels or attribute
        /// arguments.
        /// </summary>
        public static readonly string MarkerIntTraceArray = "MarkerIntTraceArray";
        /// <summary>
        /// The stored key carries a MonitorSpec prefix that the constant name lacks, so search for
        /// the literal as well as the constant when tracing who reads or writes this entry.
        /// </summary>
        public static readonly string MarkerFunctionType = "MonitorSpecMarkerFunctionType";
        /// <summary>
        /// The value differs from the constant name in prefix and in spelling, so only this
        /// constant matches the stored key.
        /// </summary>
        public static readonly string MarkerFunctionDispY = "MonitorSpecMarkerDunctionDispY";
        public static readonly string MarkerBandSpan = "MonitorSpecMarkerBandSpan";
        public static readonly string MarkerBandLeft = "MonitorSpecMarkerBandLeft";
        public static readonly string MarkerBandRight = "MonitorSpecMarkerBandRight";
        public static readonly string IsMarkerFctnOn = "MonitorSpecIsMarkerFctnOn";


                //
        // trace keys
        //
        public const string ClearPeakHold = "ClearPeakHold";
        public const string GuardInterval = "GuardInterval";
        public const string TimeGuardDelay = "TimeGuardDelay";
        public const string GuardStartTime = "GuardStartTime";
        public const string FftStopTime = "FftStopTime";
        public const string SyncStep = "SyncStep";
        public const string GuardPosition = "GuardPosition";
        public const string TimeOffset = "TimeOffset";
        public const string MeasTime = "MeasTime";
        public const string BandPowers = "BandPowers";
        // EDR Sync Found results
        public const string EDRSyncFound = "EDRSyncFound";
        public const string TxRefPower = "TxRefPower";
        public const string Pos500kHzTxPower = "Pos500kHzTxPower";
        public const string Neg500kHzTxPower = "Neg500kHzTxPower";
        public const string BandPowersStartFreq = "BandPowersStartFreq";
        public const string BandPowersStopFreq = "BandPowersStopFreq";
        public const string TxRefIndex = "TxRefIndex";
        public const string NumOfExceptions = "NumOfExceptions";

        //P2P measure attributes
        public const string MaxTxRefPower = "MaxTxRefPower";
        public const string MaxPos500kHzTxPower = "MaxPos500kHzTxPower";
        public const string MaxNeg500kHzTxPower = "MaxNeg500kHzTxPower";
        public const string MaxNumOfExceptions = "MaxNumOfExceptions";

        //state
        public const string MaxRFEnvPower = "MaxRFEnvPower";

        //
        // limit test state keys
        //

        public const string LimitTestState = "LimitTestState";

        public const string FarLimit = "FarLimit";
        public const string NearLimit = "NearLimit";
        public const string RelativeLimit = "RelativeLimit";
        public const string LimitBandPowers = "LimitBandPowers";
        public const string BandPowersLimitTest = "BandPowersLimitTest";
        public const string Pos500kHzLimitTest = "Pos500kHzLimitTest";
        public const string Neg500kHzLimitTest = "Neg500kHzLimitTest";

        // Marker state
        public const string MarkerTraceNum = "MarkerTraceNum";

        //
        // display state keys
        //
        public const string DisplayCF = "DisplayCF";
        public const string DisplayTime = "DisplayTime";
        // constants go into state
        public const string PacketLength = "PacketLength";
        public const string Payload = "Payload";
        public const string PacketType = "PacketType";
        public const string MaskPositionAuto = "MaskPositionAuto";
        public const string MaskPositionType = "MaskPositionType";

        //
        // Acquisition State Keys
        //
        public const string AcquisitionTime = "BTModeAcqTime";
        public const string SweepPointsAuto = "SweepPointsAuto";

        //
        // trace derived keys
        //
        public const string CenterOfAcquisition = "CenterOfAcquisition";
        public const string SampleInterval = "SampleInterval";
        public const string SampleRate = "SampleRate";

        public const string ViewSelect = "ViewSelect";
        public const string ViewSelectNum = "ViewSelectNum";
        public const string EnvelopePoints = "EnvelopePoints";
        /// <summary>
        /// The key text contains a space where the constant name has an underscore, so typing the
        /// name instead of using the constant would not match.
        /// </summary>
        public const string Used_Span = "Used Span";
        /// <summary>
        /// As with Used_Span, the stored key separates its words with a space.
        /// </summary>
        public const string DeltaFreq = "Delta Freq";
        public const string FftPoints = "FftPoints";
        public const string DemodPoints = "DemodPoints";
        
        // These are used in SA data dictionary
        public const string DecimationRate = "DecimationRate";
        public const string CurrentBurst = "CurrentBurst";

        // Y Display Parameters
        public const string ReferenceLevel_RF = "ReferenceLevel_RF";
        public const string ScalePerDivision_RF = "ScalePerDivision_RF";
        public const string YRefPosition_RF = "YRefPosition_RF";
     
        public const string DoYAutoScale_RF = "DoYAutoScale_RF";
        public const string YAutoScale_RF = "YAutoScale_RF";
        public const string DoYAutoScale_FFT = "DoYAutoScale_FFT";
        public const string YAutoScale_FFT = "YAutoScale_FFT";
        public const string ReferenceLevel_Demod = "ReferenceLevel_Demod";
        public const string ScalePerDivision_Demod = "ScalePerDivision_Demod";
        public const string YRefPosition_Demod = "YRefPosition_Demod";

        // X Display Parameters
        public const string XReferenceValue = "XReferenceValue";
        public const string XScalePerDivision = "XScalePerDivision";
        public const string XRefPosition_RfEnv = "XRefPosition_RfEnv";
        public const string XAutoScale_RfEnv = "XAutoScale_RfEnv";

        #endregion Intrafacial IF
    }

    /// <summary>
    /// The InfoBw, IFFlatnessOnOff, PreAdcFilterBw, PreAdcFilterBwOnOff and FreqRpg values equal
    /// the Key strings that StateFactoryIF assigns, so each pair must change together to keep
    /// matching. The filter-shape parameter's key, "Resolution Bandwidth Shape", has no constant
    /// here.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class NameStringIF
    {
        public const string InfoBw = "InfoBw";
        /// <summary>
        /// This value is IFGainForScpi, prefixed with IF like the constant name. StateFactoryIF
        /// sets no key of that name (its IF gain keys are IFGain and IFGainAuto).
        /// </summary>
        public const string IFGainForScpi = "IFGainForScpi";
        public const string IFFlatnessOnOff = "IFFlatnessOnOff";
        public const string PreAdcFilterBw = "PreAdcFilterBw";
        public const string PreAdcFilterBwOnOff = "PreAdcFilterBwOnOff";
        public const string FreqRpg = "FreqRpg";
    }
}
