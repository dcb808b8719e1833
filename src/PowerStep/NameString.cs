/*
 * Holds string constants that name the power step measurement's parameters, traces, results,
 * button labels and alignment entries. The result serializer looks up data dictionary entries by
 * these strings, so the text value, not the constant name, must match between writer and reader.
 * Public constants are copied into referencing assemblies at compile time, so changing a value
 * means rebuilding every assembly that uses it.
 */
namespace BriroDor.Measurements.PowerStep
{
    public class NameString
    {
        /// <summary>
        /// Setup parameter keys. Several values are shortened or reworded from their constant
        /// names, such as PreambleSignature being "Preamble Sig", so search by the text value when
        /// tracing where a key is used.
        /// </summary>
        public const string MeasType  = "Meas Type";
        public const string MeasMethod  = "Meas Method";
        public const string SlotFormat  = "Slot Format";
        public const string SyncStartSlot = "Sync Start Slot";
        public const string SyncStartSlotState = "Sync Start Slot State";

        public const string SlotOffset = "Slot Offset";

        public const string MeasDelay  = "Meas Delay";
        public const string MeasIntvl  = "Meas Intvl";
        public const string PCGLength = "PCG Length";
        public const string PreambleSignature = "Preamble Sig";
        /// <summary>
        /// PreambleSignature, PreambleSignatureAuto and DetectedPreambleSignature are three
        /// distinct strings, so each names its own entry rather than sharing one.
        /// </summary>
        public const string PreambleSignatureAuto = "Preamble Sig Auto";
        public const string DetectedPreambleSignature = "Detected Preamble Sig";
        public const string PreambleLength = "Preamble Length";
        public const string MessageLength = "Message Length";
        public const string MeasOffset  = "Meas Offset";
        public const string OffPowerIntvl  = "Off Power Intvl";

        public const string RRCFilterState = "RRC Filter State";
        public const string RRCFilterAuto = "RRC Filter Auto";

        public const string CaptureIntvl  = "Capture Interval";
        /// <summary>
        /// The only difference from CaptureIntvl is the Enum suffix, which keeps the two key
        /// strings distinct so both can exist in one dictionary.
        /// </summary>
        public const string CaptureIntvlEnum = "Capture Interval Enum";

        public const string ChipRate = "Chip Rate";

        public const string PRACHNoiseFloor  = "PRACH Noise Floor";
        public const string PRACHThreshold  = "PRACH Threshold";

        public const string MeasIntvlSlotPhase = "Meas Intvl Slot Phase";

        public const string TransientPeriod = "Transient Period";

        public const string TestModleWcdma = "Test Modle Wcdma";

        public const string FirstSlotNumber = "First Slot Number";
        public const string NumberOfSlots = "Number Of Slots";
        public const string NumberOfActiveChannels = "Number Of Active Channels";

        public const string NumberOfPRACHPreamble = "Number Of PRACH Preamble";
        public const string NumberOfPRACHMessage = "Number Of PRACH Message";

        public const string SyncSlotFormatUsed = "Sync Slot Format Used";

        public const string SlotIndex = "Slot Index";

        /// <summary>
        /// Trace keys are written without spaces, unlike most parameter keys, so any reference must
        /// use this exact spelling.
        /// </summary>
        public const string IqRawDataTrace = "IqRawDataTrace";

        // Trace data 
        public const string RfEnvelopeTrace = "RfEnvelopeTrace";

        // Scalar data
        public const string SlotAbsResults = "Slot Abs Results";
        /// <summary>
        /// PowerStepMeasResultSerializer.AddResults reads these four keys, the slot phase keys and
        /// the RMS, IQ offset and frequency error keys below, and casts each entry to
        /// IListParameter.
        /// </summary>
        public const string PRACHPowerResults = "PRACH Power Results";
        public const string SlotDeltaResults = "Slot Delta Results";
        public const string SlotRelResults  = "Slot Rel Results";
        /// <summary>
        /// AddResults takes PhaseTrace, PhaseBestFitTrace and RfEnvelopeTrace from the results
        /// generator rather than through these keys.
        /// </summary>
        public const string PhaseTrace = "PhaseTrace";
        public const string PhaseBestFitTrace = "PhaseBestFitTrace";
        public const string SlotPhaseDisconResults = "Slot Phase Disconinuous Results";
        public const string SlotPhaseErrResults = "Slot Phase Error Results";

        public const string RMSEVMResults = "RMS EVM Results";
        public const string RMSMagErrResults = "RMS Magnitude Error Results";
        public const string RMSPhaseErrResults = "RMS Phase Error Results";
        public const string IQOffsetResults = "IQ Offset Results";
        public const string FreqErrResults = "Frequency Error Results";

        public const string ActiveChannelListResults = "ActiveChannelListResults";

        public const string NumOfActiveChannelsInEachSlot  = "NumOfActiveChannelsInEachSlot";

        public const string SlotNumber  = "Slot Number";

        // For UI controller
        public const string ChipPhaseTraceState = "Chip Phase Trace State";

        /// <summary>
        /// Button label strings. Some reuse words that also appear in result keys, but they are
        /// separate constants, so editing a label leaves the matching key unchanged.
        /// </summary>
        public const string ChipPowerBtnLabelText  = "Chip Power";
        public const string WaveformBtnLabelText   = "Waveform";
        public const string SlotPowerBtnLabelText  = "Slot Power";
        public const string PRACHPowerBtnLabelText = "PRACH Power";
        public const string SlotPhaseBtnLabelText  = "Slot Phase";

        public const string AutoBtnLabelText = "Auto";

        public const string SF0BtnLabelText = "SF0";
        public const string SF1BtnLabelText = "SF1";
        public const string SF2BtnLabelText = "SF2";
        public const string SF3BtnLabelText = "SF3";
        public const string SF4BtnLabelText = "SF4";
        public const string SF5BtnLabelText = "SF5";

        /// <summary>
        /// Capture interval labels double at each step: one, two, four and eight frames.
        /// </summary>
        public const string CapIntvl1FrameBtnLabelText  = "1 Frame";
        public const string CapIntvl2FramesBtnLabelText = "2 Frames";
        public const string CapIntvl4FramesBtnLabelText = "4 Frames";
        public const string CapIntvl8FramesBtnLabelText = "8 Frames";


        // For deciding results
        public const string SCPIIndex1 = "ScpiIndex1";

        /// <summary>
        /// These three are internal, so only code in this assembly can refer to them.
        /// </summary>
        internal const string PhaseTableUpdateNeeded  = "Phase Table Update Needed";
        internal const string PowerTableUpdateNeeded  = "Power Table Update Needed";
        internal const string MeasuringFlag = "Measuring Flag";

        public const string RfEnvelopeAnnotation = "RfEnvelopeAnnotation";
        public const string ChipPowerAnnotation = "ChipPowerAnnotation";

        // For Alignment
        public const string CaptureTimeDepInfoRfEnv = "CaptureTimeDepInfoRfEnv";
        /// <summary>
        /// Each alignment key exists in an RfEnv form and a PhaseErr form, giving the envelope and
        /// phase error traces separate entries for capture time and for X reference value, scale
        /// per division, reference position and auto scaling.
        /// </summary>
        public const string CaptureTimeDepInfoPhaseErr = "CaptureTimeDepInfoPhaseErr";
        public const string XRefValueDepInfoRfEnv = "XRefValueDepInfoRfEnv";
        public const string XScaleDivDepInfoRfEnv = "XScaleDivDepInfoRfEnv";
        public const string XRefPosDepInfoRfEnv = "XRefPosDepInfoRfEnv";
        public const string XAutoScalingDepInfoRfEnv = "XAutoScalingDepInfoRfEnv";
        public const string XRefValueDepInfoPhaseErr = "XRefValueDepInfoPhaseErr";
        public const string XScaleDivDepInfoPhaseErr = "XScaleDivDepInfoPhaseErr";
        public const string XRefPosDepInfoPhaseErr = "XRefPosDepInfoPhaseErr";
        public const string XAutoScalingDepInfoPhaseErr = "XAutoScalingDepInfoPhaseErr";
    }
}
