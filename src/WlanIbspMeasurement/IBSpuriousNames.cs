/*
 * Holds the string keys under which the in-band spurious measurement's views, settings, results
 * and display controls are requested by name. Most keys are compile-time constants, so their text
 * is copied into each caller when it compiles, and changing one means rebuilding every caller. The
 * marker keys are static readonly fields instead, so they are read at run time from this class.
 * Several values do not match their member names, so callers must look keys up through these
 * members rather than retype the names.
 */
#region Using directives


#endregion

namespace BriroDor.Measurements.WlanIbspMeasurement
{
    // This class is the namespace for the
    // ibspurious measurement name DataRequestor 
    // keys.
    public class IBSpuriousNames
    {
		// Meas view names
		public const string MeasMethod = "MeasMethod";
		/// <summary>
		/// Keys for the trace and waveform views, kept in the same group as the measurement method
		/// selection.
		/// </summary>
		public const string RfEnvelopeTrace = "RfEnvelopeTrace";
		public const string SpectrumTrace = "SpectrumTrace";
		public const string DemodWaveform = "DemodWaveform";
		public const string IqRawDataTrace = "IqRawDataTrace";
		public const string FftOverlapFactor = "FftOverlapFactor";
		
		// Other measurement related key name strings 
		public const string StandSetting = "StandSetting";
		/// <summary>
		/// Keys for the setup values of a sweep: channel and frequencies, guard and timing, sync
		/// step and sweep count.
		/// </summary>
		public const string ChannelNum = "ChannelNum";
		public const string TxFrequency = "TxFrequency";
		public const string StartFrequency = "StartFrequency";
		public const string StopFrequency = "StopFrequency";
		public const string ACLRCenterFrequency = "ACLRCenterFrequency";
		public const string ClearPeakHold = "ClearPeakHold";
		public const string GuardInterval = "GuardInterval";
        public const string TimeGuardDelay = "TimeGuardDelay";
        public const string GuardStartTime = "GuardStartTime";
        public const string FftStopTime = "FftStopTime";
		public const string SyncStep = "SyncStep";
		public const string SweepNum = "SweepNum";
		public const string GuardPosition = "GuardPosition";
        public const string TimeOffset = "TimeOffset";
		public const string MeasTime = "MeasTime";
		/// <summary>
		/// Keys for the power results, covering the band powers, the DTT channel powers, the
		/// adjacent powers and the reference and total powers.
		/// </summary>
		public const string BandPowers = "BandPowers";
		public const string DTTChanPowers = "DTTChanPowers";
		public const string AdjacentPowers = "AdjacentPowers";
		public const string TxRefPower = "TxRefPower";
		public const string TotalPower = "TotalPower";
		/// <summary>
		/// Powers at the first and second offsets above and below the transmit channel.
		/// </summary>
		public const string Pos1TxPower = "Pos1TxPower";
		public const string Neg1TxPower = "Neg1TxPower";
		public const string Pos2TxPower = "Pos2TxPower";
		public const string Neg2TxPower = "Neg2TxPower";
		public const string BandPowersStartFreq = "BandPowersStartFreq";
		public const string BandPowersStopFreq = "BandPowersStopFreq";
		public const string TxRefIndex = "TxRefIndex";
		public const string NumOfExceptions = "NumOfExceptions";
		/// <summary>
		/// Max-prefixed keys pair with the current-result keys above, as held peak values beside
		/// the latest ones.
		/// </summary>
		public const string MaxSpectrumTrace = "MaxSpectrumTrace";
		public const string MaxTxRefPower = "MaxTxRefPower";
		public const string MaxPos1TxPower = "MaxPos1TxPower";
		public const string MaxNeg1TxPower = "MaxNeg1TxPower";
		public const string MaxPos2TxPower = "MaxPos2TxPower";
		public const string MaxNeg2TxPower = "MaxNeg2TxPower";
		public const string MaxNumOfExceptions = "MaxNumOfExceptions";
		public const string MaxRFEnvPower = "MaxRFEnvPower";
		public const string PowerClass = "PowerClass";
		public const string Aclr = "Aclr";
		/// <summary>
		/// One ACLR array key for each of five power classes, chosen by the PowerClass setting.
		/// </summary>
		public const string PClass1AclrArray = "PClass1AclrArray";
		public const string PClass2AclrArray = "PClass2AclrArray";
		public const string PClass3AclrArray = "PClass3AclrArray";
		public const string PClass4AclrArray = "PClass4AclrArray";
		public const string PClass5AclrArray = "PClass5AclrArray";
		public const string ACLRChannel1 = "ACLRChannel1";
		public const string ACLRChannel2 = "ACLRChannel2";
		public const string ACLRChannel3 = "ACLRChannel3";
        /// <summary>
        /// The value carries a different prefix from the member name, so a lookup must use the
        /// member itself.
        /// </summary>
        public static readonly string MarkerIntTraceArray = "MarkerIntTraceArray";
        public static readonly string MarkerFunctionType = "MonitorSpecMarkerFunctionType";
        public static readonly string MarkerFunctionDispY = "MonitorSpecMarkerDunctionDispY";
        public static readonly string MarkerBandSpan = "MonitorSpecMarkerBandSpan";
        public static readonly string MarkerBandLeft = "MonitorSpecMarkerBandLeft";
        public static readonly string MarkerBandRight = "MonitorSpecMarkerBandRight";
        public static readonly string IsMarkerFctnOn = "MonitorSpecIsMarkerFctnOn";
        public const string LimitBandPowers = "LimitBandPowers";
		/// <summary>
		/// Pass or fail keys, one for the band powers and one for each of the four offset powers.
		/// </summary>
		public const string BandPowersLimitTest = "BandPowersLimitTest";
		public const string Pos1LimitTest = "Pos1LimitTest";
		public const string Neg1LimitTest = "Neg1LimitTest";
		public const string Pos2LimitTest = "Pos2LimitTest";
		public const string Neg2LimitTest = "Neg2LimitTest";
		public const string PacketLength = "PacketLength";
		public const string Payload = "Payload";
		public const string PacketType = "PacketType";
		public const string MaskPositionAuto = "MaskPositionAuto";
		public const string MaskPositionType = "MaskPositionType";
		/// <summary>
		/// The key text is "AclrAcqTime", not the member name.
		/// </summary>
		public const string AcquisitionTime = "AclrAcqTime";
		public const string SweepPointsAuto = "SweepPointsAuto";
		public const string SampleInterval = "SampleInterval";
		public const string SampleRate = "SampleRate";

		// ViewSelect is a Meas Param and should use MeasKey
		public const string ViewSelect = "ViewSelect";
		// ViewSelectNum is not a Meas Param, it is a scalar that is 
		// requested using a string and does not inherit from MeasKey
		public const string ViewSelectNum = "ViewSelectNum";

		// used in SoftPanel
		public const string DeltaFreq = "Delta Freq";
		/// <summary>
		/// Unlike the other keys, DeltaFreq above contains a space, so it must be matched exactly
		/// as written.
		/// </summary>
		public const string FftPoints = "FftPoints";
		public const string DemodPoints = "DemodPoints";
		public const string CurrentBurst = "CurrentBurst";
        /// <summary>
        /// Display scaling keys. The suffix names the view each key applies to: RF envelope, FFT or
        /// demodulation.
        /// </summary>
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
        /// <summary>
        /// X-axis keys. Only the reference position and the auto scale carry a view suffix.
        /// </summary>
        public const string XReferenceValue = "XReferenceValue";
        public const string XScalePerDivision = "XScalePerDivision";
        public const string XRefPosition_RfEnv = "XRefPosition_RfEnv";
        public const string XAutoScale_RfEnv = "XAutoScale_RfEnv";
    }
}
