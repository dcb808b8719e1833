/*
 * Holds the ACP measurement's string identifiers as compile-time constants and a few static
 * readonly fields, grouped by topic: measurement method and traces, transmit band-power results
 * and their maxima, limit tests, packet and mask settings, markers, acquisition timing, view
 * selection and per-view axis scaling. The class has no behavior; it only gives callers one
 * spelling for each key. Most values equal their member names, but several do not, so callers
 * should use the members rather than retyping the literals.
 */
using System;

namespace BriroDor.Measurements.AcpMeasurement
{
    /// <summary>
    /// Every member is a public string. Const members are copied into referencing assemblies when
    /// they compile, so changing a const value means rebuilding its users.
    /// </summary>
    public class AcpNames
    {
        /// <summary>
        /// Identifiers for how the measurement is made and which traces or waveforms it produces.
        /// </summary>
        public const String MeasMethod                = "MeasMethod";
        public const String FftMeasMethod             = "FftMeasMethod";
        public const String RfEnvelopeTrace           = "RfEnvelopeTrace";
        public const String SpectrumTrace             = "SpectrumTrace";
        public const String DemodWaveform             = "DemodWaveform";
        public const String IqRawDataTrace            = "IqRawDataTrace";
        public const String DetectType                = "DetectType";
        public const String FftOverlapFactor          = "FftOverlapFactor";

        /// <summary>
        /// Identifiers for the standard setting, the transmit frequencies, and the band-power
        /// results with their frequency range and reference index.
        /// </summary>
        public const String StandSetting = "StandSetting";
        public const String TxFrequency = "TxFrequency";
        public const String StartFrequency = "StartFrequency";
        public const String ClearPeakHold = "ClearPeakHold";
        public const String BandPowers = "BandPowers";
        public const String TxRefPower = "TxRefPower";
        public const String Pos1MHzTxPower = "Pos1MHzTxPower";
        public const String Neg1MHzTxPower = "Neg1MHzTxPower";
        public const String BandPowersStartFreq = "BandPowersStartFreq";
        public const String BandPowersStopFreq = "BandPowersStopFreq";
        public const String TxRefIndex = "TxRefIndex";
        public const String NumOfExceptions = "NumOfExceptions";

        /// <summary>
        /// Counterparts of the result keys above that hold maximum values.
        /// </summary>
        public const String MaxRFEnvPower = "MaxRFEnvPower";
        public const String MaxTxRefPower = "MaxTxRefPower";
        public const String MaxPos1MHzTxPower = "MaxPos1MHzTxPower";
        public const String MaxNeg1MHzTxPower = "MaxNeg1MHzTxPower";
        public const String MaxNumOfExceptions = "MaxNumOfExceptions";

        /// <summary>
        /// Identifiers for limit-test state, the far, near and relative limits, and the separate
        /// pass/fail checks on band powers and the ±1 MHz powers.
        /// </summary>
        public const String LimitTestState = "LimitTestState";
        public const String FarLimit = "FarLimit";
        public const String NearLimit = "NearLimit";
        public const String RelativeLimit = "RelativeLimit";
        public const String LimitBandPowers = "LimitBandPowers";
        public const String BandPowersLimitTest = "BandPowersLimitTest";
        public const String Pos1MHzLimitTest = "Pos1MHzLimitTest";
        public const String Neg1MHzLimitTest = "Neg1MHzLimitTest";
        public const String MarkerTraceNum = "MarkerTraceNum";

        public const String DisplayCF = "DisplayCF";
        public const String DisplayTime = "DisplayTime";

        public const String PacketLength = "PacketLength";
        public const String Payload = "Payload";
        public const String PacketType = "PacketType";
        public const String MaskPositionAuto = "MaskPositionAuto";
        public const String MaskPositionType = "MaskPositionType";
        /// <summary>
        /// The stored value, BTModeAcqTime, differs from the member name, so a lookup by the
        /// literal "AcquisitionTime" will not match.
        /// </summary>
        public const String AcquisitionTime = "BTModeAcqTime";
        public const String SweepPointsAuto = "SweepPointsAuto";

        /// <summary>
        /// These are static readonly rather than const, so their values are read at run time
        /// instead of being copied into callers at build time.
        /// </summary>
        public static readonly String MarkerIntTraceArray = "MarkerIntTraceArray";

        /// <summary>
        /// These values carry a MonitorSpec prefix that the member names lack, and each is spelled
        /// exactly as written here, so match them only through these fields.
        /// </summary>
        public static readonly String MarkerFunctionType = "MonitorSpecMarkerFunctionType";
        public static readonly String MarkerFunctionDispY = "MonitorSpecMarkerDunctionDispY";
        public static readonly String MarkerBandSpan = "MonitorSpecMarkerBandSpan";
        public static readonly String MarkerBandLeft = "MonitorSpecMarkerBandLeft";
        public static readonly String MarkerBandRight = "MonitorSpecMarkerBandRight";
        public static readonly String IsMarkerFctnOn = "MonitorSpecIsMarkerFctnOn";

        public const String CenterOfAcquisition = "CenterOfAcquisition";
        public const String SampleInterval = "SampleInterval";
        public const String EnvelopePoints = "EnvelopePoints";
        public const String SampleRate = "SampleRate";

        public const String ViewSelect = "ViewSelect";
        public const String ViewSelectNum = "ViewSelectNum";

        //common IQ plot settings
        public const String Used_Span   = "Used Span";
        /// <summary>
        /// The values for Used_Span, DeltaFreq and RBWShape contain spaces, unlike the other keys.
        /// </summary>
        public const String DeltaFreq   = "Delta Freq";
        public const String RBWShape    = "Resolution BW Shape";
        public const String FftPoints   = "FftPoints";

        public const String DemodPoints      = "DemodPoints";
        public const String DecimationRate   = "DecimationRate";

        public const String CurrentBurst     = "CurrentBurst";

        /// <summary>
        /// The _RF, _FFT and _Demod suffixes keep separate Y scaling keys for the RF envelope,
        /// spectrum and demodulation views.
        /// </summary>
        public const String ReferenceLevel_RF     = "ReferenceLevel_RF";
        public const String ScalePerDivision_RF   = "ScalePerDivision_RF";
        public const String YRefPosition_RF       = "YRefPosition_RF";
        public const String DoYAutoScale_RF       = "DoYAutoScale_RF";
        public const String YAutoScale_RF         = "YAutoScale_RF";

        public const String DoYAutoScale_FFT           = "DoYAutoScale_FFT";
        public const String YAutoScale_FFT             = "YAutoScale_FFT";

        public const String ReferenceLevel_Demod   = "ReferenceLevel_Demod";
        public const String ScalePerDivision_Demod = "ScalePerDivision_Demod";
        public const String YRefPosition_Demod     = "YRefPosition_Demod";

        /// <summary>
        /// X-axis keys: the reference value and scale per division have no view suffix, while the
        /// position and autoscale keys apply to the RF envelope view.
        /// </summary>
        public const String XReferenceValue        = "XReferenceValue";
        public const String XScalePerDivision      = "XScalePerDivision";
        public const String XRefPosition_RfEnv     = "XRefPosition_RfEnv";

        public const String XAutoScale_RfEnv       = "XAutoScale_RfEnv";
    }
}
