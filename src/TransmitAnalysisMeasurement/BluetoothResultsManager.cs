/*
 * Collects the results of each TransmitAnalysis pass into data-dictionary parameters, traces and
 * SCPI result arrays for Bluetooth Basic, EDR and LE packets. The constructor binds every
 * parameter once, PrepareResources reserves the trace buffers, and GetResultsOnMacComplete then
 * reads the analysis object, fills the traces, and through DoAverage writes each scalar into a
 * per-burst block of slots. Within a block, the first slot holds the value the summary shows, and
 * the later slots hold maximum, minimum and average. UpdateforAvgType copies the selected slot
 * into the first one, which GetScpiIndex1Result reads, while LimitTest and the index 6 and 7
 * arrays read the later slots. Packet type numbers below 16 or from 32 up take the Basic/LE path,
 * and 16 to 31 take the EDR path.
 */
using BTEnums = BriroDor.MAC.BTEnums;
namespace BriroDor.Measurements.TransmitAnalysisMeasurement
{
    using System;
    using BriroDor.InstInterfaces;
    using BriroDor.Types;
    using BriroDor.MAC;
    using Keysight.SA.Data;
    using BriroDor.Measurements.Misc;
    using BriroDor.Instrument.Shared.Utils;
    using Agilent.Common.MemoryManager;
    using Keysight.Ccl.Api.UI;

    /// <summary>
    /// Keeps a reference to every dictionary parameter it touches, so each pass writes results in
    /// place instead of looking keys up again. The explicit casts made while binding throw
    /// InvalidCastException if a key holds a parameter of another interface type.
    /// </summary>
    public class BluetoothResultsManager
    {
        /// <summary>
        /// Capacity in floats reserved for each of the four raw trace buffers in PrepareResources:
        /// 4 × 1024 × 1024 = 4,194,304 points.
        /// </summary>
        private int m_MaxAcqPoints = 4 * 1024 * 1024;

        /// <summary>
        /// Source of every parameter bound in InitializeDataObjects, and target of the demod
        /// autoscale flag and the overall limit-fail flag.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// Analysis object whose BluetoothResult_* properties, traces and envelope peak feed every
        /// result written here.
        /// </summary>
        private TransmitAnalysis m_mac;
        private IMessageService m_messageService;    // for set status bit
        /// <summary>
        /// Used only to bracket the automatic radio switch in GetBluetoothResults with DeferResolve
        /// and Resolve.
        /// </summary>
        private BriroDor.Application.MeasurementBase m_meas;
        /// <summary>
        /// Backing buffer handed to CopyAndGetSAListValue for the RF envelope trace. This buffer
        /// and the next three each get m_MaxAcqPoints floats in PrepareResources.
        /// </summary>
        private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_IQ_Data_dBm = new ArraySegmentEx<float>();
        private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_FFT_Data_dBm = new ArraySegmentEx<float>();
        private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_Demod_Data_Hz = new ArraySegmentEx<float>();
        private Agilent.Common.MemoryManager.ArraySegmentEx<float> _demodBitsArray = new ArraySegmentEx<float>();
        /// <summary>
        /// The block frequency error, peak DEVM and RMS DEVM buffers are reserved at 300 floats
        /// each, far smaller than the raw buffers above.
        /// </summary>
        private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_Block_Freq_Error = new ArraySegmentEx<float>();
        private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_Peak_Devm_Array = new ArraySegmentEx<float>();
        private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_Rms_Devm_Array = new ArraySegmentEx<float>();

        // Results Data
        private bool m_DEVM99Enable;
        private IFrequencyParameter m_CenterFrequency, m_span;
        private IDoubleParameter m_StartFreq, m_DeltaFreq;
        private int m_AcqPoints;
        private IIntParameter m_FftPoints;
        private IIntParameter m_DemodPoints;
        private ITimeParameter m_DemodTime;
        private ITimeParameter m_DemodSampleInterval;
        private IDoubleParameter m_SampleInterval;
        private ITimeParameter m_AcquisitionTime;
        /// <summary>
        /// Burst index reported by the analysis. Per-burst scalars such as payload length and the
        /// 99% DEVM values are indexed by it directly, while slot arrays start at this index times
        /// NumAverageResultIndex.
        /// </summary>
        private IIntParameter m_CurrentBurst;
        /// <summary>
        /// m_PacketType holds the detected type and its PreviousValue drives change detection.
        /// m_PacketTypeSetting is the user choice, and only its AUTO value matters here.
        /// </summary>
        private IEnumParameter m_PacketType, m_PacketTypeSetting;
        private IIntParameterArray m_PayloadLength;
        private IIntParameterArray m_Payload;
        private IEnumParameter m_radioStd;
        private IEnumParameter _lePhy;
        /// <summary>
        /// Slot arrays. Burst b owns NumAverageResultIndex consecutive entries from b ×
        /// NumAverageResultIndex. Entry 0 is the displayed value, and each later entry is filled
        /// according to the AverageResultIndex member with that position.
        /// </summary>
        private IFrequencyParameterArray m_OffsetOmegaI;
        private IFrequencyParameterArray m_OffsetOmegaO;
        private IFrequencyParameterArray m_OffsetOmegaIPlusO;
        private IAmplitudeParameterArray m_GFSKAvgPower, m_DPSKAvgPower;
        private IRelativeAmplitudeParameterArray m_RelPowerValue;
        private IIntParameterArray m_MeasuredBits;
        private IIntParameterArray m_ErrorBits;
        private IDoubleParameterArray m_BER;
        private IDoubleParameterArray m_DEVMrms;
        private IDoubleParameterArray m_DEVMpeak;
        /// <summary>
        /// One entry per burst rather than a slot block. DoAverage stores the latest analysis value
        /// here and never averages it.
        /// </summary>
        private IDoubleParameterArray m_DEVM99Pc;
        private IDoubleParameterArray m_DEVM99PassPc;
        private ITimeParameterArray m_GuardInterval;
        private IAmplitudeParameterArray m_PeakPower;
        private IAmplitudeParameterArray m_AvgPower;
        private IFrequencyParameterArray m_CarrierFreq;
        private IFrequencyParameterArray m_DeltaF1Avg;
        private IIntParameterArray m_DeltaF1Groups;
        private IIntParameterArray m_DeltaF2Groups;
        private IFrequencyParameterArray m_DeltaF2Avg;
        private IDoubleParameterArray m_DeltaF2Passes;
        private IDoubleParameterArray m_DeltaF2F1Ratio;
        private IFrequencyParameterArray m_MaxDF1Max, m_MaxDF2Max, m_MinDF1Max, m_MinDF2Max;
        private IFrequencyParameterArray m_MaxDrift;
        private IFrequencyParameterArray m_MaxDriftRate;

        /// <summary>
        /// When false, LimitTest marks every verdict NoTest and reports no failure. It leaves the
        /// fail-status booleans as they were.
        /// </summary>
        private IBooleanParameter m_limitTestState;

        //  Average Power Part
        private IAmplitudeParameter m_AvgPowerUpper;
        /// <summary>
        /// Each limit group pairs limit values with two verdict enums. The Upper verdict receives
        /// the result for a block's second entry and the Lower verdict the result for its third
        /// entry, each checked against the full range.
        /// </summary>
        private IEnumParameter m_AvgPowerTestUpper;
        private IEnumParameter m_AvgPowerTestLower;
        private IAmplitudeParameter m_AvgPowerLower;

        //  Peak Power Part
        private IAmplitudeParameter m_PeakPowerUpper;
        /// <summary>
        /// Used only for LE packets. It is added to the fourth AvgPower entry of the block to form
        /// the peak power ceiling.
        /// </summary>
        private IRelativeAmplitudeParameter m_PeakPwrUpperRel;
        private IEnumParameter m_PeakPowerTestUpper;

        /// <summary>
        /// Fail flags written by LimitTest, each the OR of the two entry checks of its group.
        /// </summary>
        private IBooleanParameter m_AvgPowerLimitFailStatus;
        private IBooleanParameter m_PeakPowerLimitFailStatus;

        //  ICFT Part
        private IFrequencyParameter m_ICFTUpper;
        private IEnumParameter m_ICFTTestUpper;
        private IEnumParameter m_ICFTTestLower;
        private IFrequencyParameter m_ICFTLower;
        private IBooleanParameter m_ICFTLimitFailStatus;

        //  DF1Avg Part
        private IFrequencyParameter m_DF1AvgUpper;
        private IEnumParameter m_DF1AvgTestUpper;
        private IEnumParameter m_DF1AvgTestLower;
        private IFrequencyParameter m_DF1AvgLower;
        private IBooleanParameter m_DF1AvgLimitFailStatus;

        //  DF2Max Part
        private IFrequencyParameter m_DF2MaxLower;
        private IEnumParameter m_DF2MaxTestLower;
        private IBooleanParameter m_DF2MaxLimitFailStatus;

        //  DF2DF1Ratio Part
        private IEnumParameter m_DF2DF1RatioTestLower;
        private IDoubleParameter m_DF2DF1RatioLower;
        private IBooleanParameter m_DF2DF1RatioLimitFailStatus;

        /// <summary>
        /// Set true when the DF1 average, the minimum DF2 max or the DF2/DF1 ratio check failed for
        /// a Basic/LE packet.
        /// </summary>
        private IBooleanParameter m_ModCharLimitFailStatus;

        //  Drift Part
        private IFrequencyParameter m_DH1DriftUpper;
        /// <summary>
        /// Verdict enums shared by the DH1, DH3, DH5 and LE drift limit sets. LimitTest chooses the
        /// set by packet type.
        /// </summary>
        private IEnumParameter m_DriftTestUpper;
        private IEnumParameter m_DriftTestLower;
        private IFrequencyParameter m_DH1DriftLower;

        // Drift Rate
        private IFrequencyParameter m_DH1DriftRateUpper;
        private IEnumParameter m_DriftRateTestUpper;
        private IEnumParameter m_DriftRateTestLower;
        private IFrequencyParameter m_DH1DriftRateLower;

        //DH3
        private IFrequencyParameter m_DH3DriftUpper;
        private IFrequencyParameter m_DH3DriftLower;
        private IFrequencyParameter m_DH3DriftRateUpper;
        private IFrequencyParameter m_DH3DriftRateLower;

        //DH5
        private IFrequencyParameter m_DH5DriftUpper;
        private IFrequencyParameter m_DH5DriftLower;
        private IFrequencyParameter m_DH5DriftRateUpper;
        private IFrequencyParameter m_DH5DriftRateLower;

        // LE
        private IFrequencyParameter m_LEDriftUpper;
        private IFrequencyParameter m_LEDriftLower;
        private IFrequencyParameter m_LEDriftRateUpper;
        private IFrequencyParameter m_LEDriftRateLower;

        /// <summary>
        /// Carrier drift fails when either the frequency drift or the drift rate check fails.
        /// </summary>
        private IBooleanParameter m_CarrierDriftLimitFailStatus;
        private IBooleanParameter m_FreqDriftLimitFailStatus;
        private IBooleanParameter m_DriftRateLimitFailStatus;

        //  Relative Power Part
        private IRelativeAmplitudeParameter m_RelPowerUpper;
        private IEnumParameter m_RelPowerTestUpper;
        private IEnumParameter m_RelPowerTestLower;
        private IRelativeAmplitudeParameter m_RelPowerLower;
        private IBooleanParameter m_RelPowerLimitFailStatus;

        //  Freq Offset WI Part
        private IFrequencyParameter m_FreqOffsetWIUpper;
        private IEnumParameter m_FreqOffsetWITestUpper;
        private IEnumParameter m_FreqOffsetWITestLower;
        private IFrequencyParameter m_FreqOffsetWILower;

        //  Freq Offset WO Part
        private IFrequencyParameter m_FreqOffsetWOUpper;
        private IEnumParameter m_FreqOffsetWOTestUpper;
        private IEnumParameter m_FreqOffsetWOTestLower;
        private IFrequencyParameter m_FreqOffsetWOLower;

        //  Total Freq Offset Part
        private IFrequencyParameter m_TotalFreqOffsetUpper;
        private IEnumParameter m_TotalFreqOffsetTestUpper;
        private IEnumParameter m_TotalFreqOffsetTestLower;
        private IFrequencyParameter m_TotalFreqOffsetLower;

        /// <summary>
        /// EDR aggregate: set when any frequency offset or DEVM check fails. Relative power is ORed
        /// in separately to form the overall result.
        /// </summary>
        private IBooleanParameter m_FDriftModCharLimitFailStatus;
        private IBooleanParameter m_FreqOffsetWILimitFailStatus;
        private IBooleanParameter m_FreqOffsetWOLimitFailStatus;
        private IBooleanParameter m_TotalFreqLimitFailStatus;

        //  RMS DEVM Part
        private IDoubleParameter m_RmsDevmDQPSKUpper;
        /// <summary>
        /// Single verdict for RMS DEVM. The DQPSK or D8PSK upper limit is picked in LimitTest by
        /// packet type.
        /// </summary>
        private IEnumParameter m_RmsDevmTest;
        private IDoubleParameter m_RmsDevmD8PSKUpper;

        //  Peak Devm Part
        private IDoubleParameter m_PeakDevmDQPSKUpper;
        private IEnumParameter m_PeakDevmTest;
        private IDoubleParameter m_PeakDevmD8PSKUpper;

        //  PCNT 99 Devm Part
        private IDoubleParameter m_Pcnt99DevmDQPSKUpper;
        private IEnumParameter m_Pcnt99DevmTest;
        private IDoubleParameter m_Pcnt99DevmD8PSKUpper;

        private IBooleanParameter m_PeakDevmLimitFailStatus;
        private IBooleanParameter m_RmsDevmLimitFailStatus;
        private IBooleanParameter m_Pcnt99DevmLimitFailStatus;
        /// <summary>
        /// Last envelope peak accepted by UpdateTriggerLevel. It is the reference for that method's
        /// 0.5 dB change threshold.
        /// </summary>
        private IDoubleParameter m_detectedPeakPower;
        /// <summary>
        /// Envelope peak converted to a level on each pass that reports a positive raw peak.
        /// </summary>
        private IAmplitudeParameter m_MaxRFEnvPower;
        private IFrequencyParameter m_ActualRfSpectrumRBW;

        private ArrayManager<float> m_ArrayManagerFloat;

        /// <summary>
        /// Three entries, in the order RF envelope, demod waveform and spectrum. GetTraceArray
        /// refreshes them from the individual trace parameters.
        /// </summary>
        private SAListParameterArray<float> m_traceArray;

        private SAListParameter<float> m_FftSpectumTrace;
        private SAListParameter<float> m_RfEnvelopeTrace;
        private SAListParameter<float> m_DemodWaveformTrace;

        // Bluetooth Trace
        private SAListParameter<float> _demodBitsTrace;
        /// <summary>
        /// Bluetooth-only traces, filled from the analysis object's per-block vectors, or set to
        /// the one-point placeholder when a vector is missing.
        /// </summary>
        private SAListParameter<float> m_BlockFreqErrorTrace;
        private SAListParameter<float> m_RmsDevmTrace;
        private SAListParameter<float> m_PeakDevmTrace;

        // Low Energy Trace
        private SAListParameter<float> _LEAdvATrace;

        /// <summary>
        /// Returned by GetScpiIndex6Result for EDR packets. Its 33 entries match the Basic/LE array
        /// length, all NaN except the packet ID and payload length written on each call. The same
        /// instance is returned every time.
        /// </summary>
        private double[] m_basicNullArray;
        /// <summary>
        /// EDR counterpart returned by GetScpiIndex7Result for Basic/LE packets. It has 37 entries
        /// to match the EDR array, with only entries 0 and 1 refreshed.
        /// </summary>
        private double[] m_edrNullArray;

        // avarage Data
        private IIntParameter m_averageCounter;
        /// <summary>
        /// Running count of passes. DoAverage averages only when it exceeds 1, and SetHoldValues
        /// captures held values when it equals m_averageNumber.
        /// </summary>
        private IExpRepeatParameter m_averageMode;
        private IIntParameter m_averageNumber;
        private IBooleanParameter m_averageState;
        private IEnumParameter m_averageType;

        // eyeDiagram holdResult
        private IEnumParameter m_HoldResultType;
        /// <summary>
        /// NaN means nothing is held. SetHoldValues captures a value once, and DoAverage stops
        /// overwriting DeltaF1Avg while the DF1 hold is active and non-NaN.
        /// </summary>
        private IFrequencyParameter m_HoldDF1Avg;
        private IFrequencyParameter m_HoldDF2Avg;

        /// <summary>
        /// Stores the collaborators and binds every parameter before any other member can read
        /// them, then fixes the 99% DEVM enable flag. No buffers are reserved until
        /// PrepareResources.
        /// </summary>
        public BluetoothResultsManager(IDataDictionary dd, TransmitAnalysis mac, IMessageService messageService, ArrayManager<float> arrayMgrFloat, ArrayManager<double> arrayMgrDouble, BriroDor.Application.MeasurementBase meas)
        
        {
            m_data = dd;
            m_mac = mac;
            m_messageService = messageService;
            m_ArrayManagerFloat = arrayMgrFloat;
            m_meas = meas;

            InitializeDataObjects();
            if (BluetoothUtilities.IsLicensed(BriroDor.LogicalLicenseInterfaces.BluetoothType.BASIC3))
            {
                m_DEVM99Enable = true;
            }
            else
            {
                m_DEVM99Enable = false;
            }

        }

        /// <summary>
        /// Looks up every key once and keeps the interface references. Most lookups use SafeGet,
        /// while Center Frequency, Span, Start Freq and Delta Freq use the dictionary indexer.
        /// </summary>
        private void InitializeDataObjects()
        {
            #region Init Result Data Objects

            // Result Data Objects
            m_traceArray = (SAListParameterArray<float>)m_data.SafeGet("ResultTraceArray");

            // Center frequency and span are read on every pass by GetFFTData to derive the
            // spectrum start frequency and bin step.
            m_CenterFrequency = (IFrequencyParameter)m_data["Center Frequency"];
            m_span = (IFrequencyParameter)m_data["Span"];
            m_StartFreq = (IDoubleParameter)m_data["Start Freq"];
            m_DeltaFreq = (IDoubleParameter)m_data["Delta Freq"];
            m_FftPoints = m_data.SafeGet<IIntParameter>("FftPoints");

            m_DemodPoints = m_data.SafeGet<IIntParameter>("DemodPoints");
            m_DemodTime = m_data.SafeGet<ITimeParameter>("DemodTime");
            m_DemodSampleInterval = m_data.SafeGet<ITimeParameter>("DemodSampleInterval");
            m_SampleInterval = m_data.SafeGet<IDoubleParameter>("SampleInterval");
            m_AcquisitionTime = m_data.SafeGet<ITimeParameter>("BTModeAcqTime");

            // Detection, averaging and hold parameters that steer which branch DoAverage and
            // SetHoldValues take.
            m_CurrentBurst = m_data.SafeGet<IIntParameter>("CurrentBurst");
            m_PacketType = m_data.SafeGet<IEnumParameter>("DetectPacketType");
            m_PacketTypeSetting = m_data.SafeGet<IEnumParameter>("UIacketType");
            m_PayloadLength = m_data.SafeGet<IIntParameterArray>("PayloadLength");
            m_Payload = m_data.SafeGet<IIntParameterArray>("Payload");
            m_radioStd = m_data.SafeGet<IEnumParameter>("RadioMode");
            _lePhy = m_data.SafeGet<IEnumParameter>("LEPhy");
            m_OffsetOmegaI = m_data.SafeGet<IFrequencyParameterArray>("OffsetOmegaI");                    // result summary items
            m_OffsetOmegaO = m_data.SafeGet<IFrequencyParameterArray>("OffsetOmegaO");
            m_OffsetOmegaIPlusO = m_data.SafeGet<IFrequencyParameterArray>("OffsetOmegaIPlusO");
            m_GFSKAvgPower = m_data.SafeGet<IAmplitudeParameterArray>("GFSKAvgPower");
            m_DPSKAvgPower = m_data.SafeGet<IAmplitudeParameterArray>("DPSKAvgPower");
            m_RelPowerValue = m_data.SafeGet<IRelativeAmplitudeParameterArray>("RelativePower");
            m_MeasuredBits = m_data.SafeGet<IIntParameterArray>("MeasuredBits");
            m_ErrorBits = m_data.SafeGet<IIntParameterArray>("ErrorBits");
            m_BER = m_data.SafeGet<IDoubleParameterArray>("BER");
            m_DEVMrms = m_data.SafeGet<IDoubleParameterArray>("DEVMrms");
            m_DEVMpeak = m_data.SafeGet<IDoubleParameterArray>("DEVMpeak");
            m_DEVM99Pc = m_data.SafeGet<IDoubleParameterArray>("DEVM99Pc");
            m_DEVM99PassPc = m_data.SafeGet<IDoubleParameterArray>("DEVM99PassPc");
            m_GuardInterval = m_data.SafeGet<ITimeParameterArray>("GuardInterval");
            m_PeakPower = (IAmplitudeParameterArray)m_data.SafeGet("PeakPower");
            m_AvgPower = (IAmplitudeParameterArray)m_data.SafeGet("AvgPower");
            m_CarrierFreq = (IFrequencyParameterArray)m_data.SafeGet("CarrierFreq");
            m_DeltaF1Avg = (IFrequencyParameterArray)m_data.SafeGet("DeltaF1Avg");
            m_DeltaF1Groups = (IIntParameterArray)m_data.SafeGet("DeltaF1Groups");
            m_DeltaF2Groups = (IIntParameterArray)m_data.SafeGet("DeltaF2Groups");
            m_DeltaF2Avg = (IFrequencyParameterArray)m_data.SafeGet("DeltaF2Avg");
            m_DeltaF2Passes = (IDoubleParameterArray)m_data.SafeGet("DeltaF2Passes");
            m_DeltaF2F1Ratio = (IDoubleParameterArray)m_data.SafeGet("DeltaF2F1Ratio");
            m_MaxDF1Max = m_data.SafeGet<IFrequencyParameterArray>("MaxDF1Max");
            m_MaxDF2Max = m_data.SafeGet<IFrequencyParameterArray>("MaxDF2Max");
            m_MinDF1Max = m_data.SafeGet<IFrequencyParameterArray>("MinDF1Max");
            m_MinDF2Max = m_data.SafeGet<IFrequencyParameterArray>("MinDF2Max");
            m_MaxDrift = (IFrequencyParameterArray)m_data.SafeGet("MaxDrift");
            m_MaxDriftRate = (IFrequencyParameterArray)m_data.SafeGet("MaxDriftRate");
            // Average state, number, counter and type control whether DoAverage accumulates slots
            // and which slot UpdateforAvgType shows.
            m_averageMode = (IExpRepeatParameter)m_data.SafeGet("Average Mode");
            m_averageState = (IBooleanParameter)m_data.SafeGet("Average State");
            m_averageNumber = (IIntParameter)m_data.SafeGet("Average Number");
            m_averageCounter = (IIntParameter)m_data.SafeGet("Average Counter");
            m_averageType = (IEnumParameter)m_data.SafeGet("AverageType");
            m_HoldResultType = m_data.SafeGet<IEnumParameter>("HoldResultType");
            m_HoldDF1Avg = (IFrequencyParameter)m_data.SafeGet("HoldDF1Avg");
            m_HoldDF2Avg = (IFrequencyParameter)m_data.SafeGet("HoldDF2Avg");

            // LimitTest()
            m_limitTestState = (IBooleanParameter)m_data.SafeGet("LimitTestState");
            // Limit values, verdict enums and fail flags for each limit group tested in LimitTest.
            m_AvgPowerUpper = (IAmplitudeParameter)m_data.SafeGet("AvgPowerUpper");
            m_AvgPowerTestUpper = (IEnumParameter)m_data.SafeGet("AvgPowerTestUpper");
            m_AvgPowerTestLower = (IEnumParameter)m_data.SafeGet("AvgPowerTestLower");
            m_AvgPowerLower = (IAmplitudeParameter)m_data.SafeGet("AvgPowerLower");
            m_PeakPowerUpper = (IAmplitudeParameter)m_data.SafeGet("PeakPowerUpper");
            m_PeakPwrUpperRel = (IRelativeAmplitudeParameter)m_data.SafeGet("PeakPowerRel");
            m_PeakPowerTestUpper = (IEnumParameter)m_data.SafeGet("PeakPowerTestUpper");
            m_AvgPowerLimitFailStatus = (IBooleanParameter)m_data.SafeGet("AvgPowerLimitFailStatus");
            m_PeakPowerLimitFailStatus = (IBooleanParameter)m_data.SafeGet("PeakPowerLimitFailStatus");
            m_ICFTUpper = (IFrequencyParameter)m_data.SafeGet("ICFTUpper");
            m_ICFTTestUpper = (IEnumParameter)m_data.SafeGet("ICFTTestUpper");
            m_ICFTTestLower = (IEnumParameter)m_data.SafeGet("ICFTTestLower");
            m_ICFTLower = (IFrequencyParameter)m_data.SafeGet("ICFTLower");
            m_ICFTLimitFailStatus = (IBooleanParameter)m_data.SafeGet("ICFTLimitFailStatus");
            m_DF1AvgUpper = (IFrequencyParameter)m_data.SafeGet("DF1AvgUpper");
            m_DF1AvgTestUpper = (IEnumParameter)m_data.SafeGet("DF1AvgTestUpper");
            m_DF1AvgTestLower = (IEnumParameter)m_data.SafeGet("DF1AvgTestLower");
            m_DF1AvgLower = (IFrequencyParameter)m_data.SafeGet("DF1AvgLower");
            m_DF1AvgLimitFailStatus = (IBooleanParameter)m_data.SafeGet("DF1AvgLimitFailStatus");
            m_DF2MaxLower = (IFrequencyParameter)m_data.SafeGet("DF2MaxLower");
            m_DF2MaxTestLower = (IEnumParameter)m_data.SafeGet("DF2MaxTestLower");
            m_DF2MaxLimitFailStatus = (IBooleanParameter)m_data.SafeGet("DF2MaxLimitFailStatus");
            m_DF2DF1RatioTestLower = (IEnumParameter)m_data.SafeGet("DF2DF1RatioTestLower");
            m_DF2DF1RatioLower = (IDoubleParameter)m_data.SafeGet("DF2DF1RatioLower");
            m_DF2DF1RatioLimitFailStatus = (IBooleanParameter)m_data.SafeGet("DF2DF1RatioLimitFailStatus");
            m_ModCharLimitFailStatus = (IBooleanParameter)m_data.SafeGet("ModCharLimitFailStatus");
            m_DH1DriftUpper = (IFrequencyParameter)m_data.SafeGet("DH1DriftUpper");
            m_DriftTestUpper = (IEnumParameter)m_data.SafeGet("DriftTestUpper");
            m_DriftTestLower = (IEnumParameter)m_data.SafeGet("DriftTestLower");
            m_DH1DriftLower = (IFrequencyParameter)m_data.SafeGet("DH1DriftLower");
            m_DH1DriftRateUpper = (IFrequencyParameter)m_data.SafeGet("DH1DriftRateUpper");
            m_DriftRateTestUpper = (IEnumParameter)m_data.SafeGet("DriftRateTestUpper");
            m_DriftRateTestLower = (IEnumParameter)m_data.SafeGet("DriftRateTestLower");
            m_DH1DriftRateLower = (IFrequencyParameter)m_data.SafeGet("DH1DriftRateLower");
            m_DH3DriftUpper = (IFrequencyParameter)m_data.SafeGet("DH3DriftUpper");
            m_DH3DriftLower = (IFrequencyParameter)m_data.SafeGet("DH3DriftLower");
            m_DH3DriftRateUpper = (IFrequencyParameter)m_data.SafeGet("DH3DriftRateUpper");
            m_DH3DriftRateLower = (IFrequencyParameter)m_data.SafeGet("DH3DriftRateLower");
            m_DH5DriftUpper = (IFrequencyParameter)m_data.SafeGet("DH5DriftUpper");
            m_DH5DriftLower = (IFrequencyParameter)m_data.SafeGet("DH5DriftLower");
            m_DH5DriftRateUpper = (IFrequencyParameter)m_data.SafeGet("DH5DriftRateUpper");
            m_DH5DriftRateLower = (IFrequencyParameter)m_data.SafeGet("DH5DriftRateLower");
            m_LEDriftUpper = (IFrequencyParameter)m_data.SafeGet("LEDriftUpper");
            m_LEDriftLower = (IFrequencyParameter)m_data.SafeGet("LEDriftLower");
            m_LEDriftRateUpper = (IFrequencyParameter)m_data.SafeGet("LEDriftRateUpper");
            m_LEDriftRateLower = (IFrequencyParameter)m_data.SafeGet("LEDriftRateLower");
            m_CarrierDriftLimitFailStatus = (IBooleanParameter)m_data.SafeGet("CarrierDriftLimitFailStatus");
            m_FreqDriftLimitFailStatus = (IBooleanParameter)m_data.SafeGet("FreqDriftLimitFailStatus");
            m_DriftRateLimitFailStatus = (IBooleanParameter)m_data.SafeGet("DriftRateLimitFailStatus");
            m_RelPowerUpper = (IRelativeAmplitudeParameter)m_data.SafeGet("RelPowerUpper");
            m_RelPowerTestUpper = (IEnumParameter)m_data.SafeGet("RelPowerTestUpper");
            m_RelPowerTestLower = (IEnumParameter)m_data.SafeGet("RelPowerTestLower");
            m_RelPowerLower = (IRelativeAmplitudeParameter)m_data.SafeGet("RelPowerLower");
            m_RelPowerLimitFailStatus = (IBooleanParameter)m_data.SafeGet("RelPowerLimitFailStatus");
            m_FreqOffsetWIUpper = (IFrequencyParameter)m_data.SafeGet("FreqOffsetWIUpper");
            m_FreqOffsetWITestUpper = (IEnumParameter)m_data.SafeGet("FreqOffsetWITestUpper");
            m_FreqOffsetWITestLower = (IEnumParameter)m_data.SafeGet("FreqOffsetWITestLower");
            m_FreqOffsetWILower = (IFrequencyParameter)m_data.SafeGet("FreqOffsetWILower");
            m_FreqOffsetWOUpper = (IFrequencyParameter)m_data.SafeGet("FreqOffsetWOUpper");
            m_FreqOffsetWOTestUpper = (IEnumParameter)m_data.SafeGet("FreqOffsetWOTestUpper");
            m_FreqOffsetWOTestLower = (IEnumParameter)m_data.SafeGet("FreqOffsetWOTestLower");
            m_FreqOffsetWOLower = (IFrequencyParameter)m_data.SafeGet("FreqOffsetWOLower");
            m_TotalFreqOffsetUpper = (IFrequencyParameter)m_data.SafeGet("TotalFreqOffsetUpper");
            m_TotalFreqOffsetTestUpper = (IEnumParameter)m_data.SafeGet("TotalFreqOffsetTestUpper");
            m_TotalFreqOffsetTestLower = (IEnumParameter)m_data.SafeGet("TotalFreqOffsetTestLower");
            m_TotalFreqOffsetLower = (IFrequencyParameter)m_data.SafeGet("TotalFreqOffsetLower");
            m_FDriftModCharLimitFailStatus = (IBooleanParameter)m_data.SafeGet("FDriftModCharLimitFailStatus");
            m_FreqOffsetWILimitFailStatus = (IBooleanParameter)m_data.SafeGet("FreqOffsetWILimitFailStatus");
            m_FreqOffsetWOLimitFailStatus = (IBooleanParameter)m_data.SafeGet("FreqOffsetWOLimitFailStatus");
            m_TotalFreqLimitFailStatus = (IBooleanParameter)m_data.SafeGet("TotalFreqLimitFailStatus");
            m_RmsDevmDQPSKUpper = (IDoubleParameter)m_data.SafeGet("RmsDevmDQPSKUpper");
            m_RmsDevmTest = (IEnumParameter)m_data.SafeGet("RmsDevmTest");
            m_RmsDevmD8PSKUpper = (IDoubleParameter)m_data.SafeGet("RmsDevmD8PSKUpper");
            m_PeakDevmDQPSKUpper = (IDoubleParameter)m_data.SafeGet("PeakDevmDQPSKUpper");
            m_PeakDevmTest = (IEnumParameter)m_data.SafeGet("PeakDevmTest");
            m_PeakDevmD8PSKUpper = (IDoubleParameter)m_data.SafeGet("PeakDevmD8PSKUpper");
            m_Pcnt99DevmDQPSKUpper = (IDoubleParameter)m_data.SafeGet("Pcnt99DevmDQPSKUpper");
            m_Pcnt99DevmTest = (IEnumParameter)m_data.SafeGet("Pcnt99DevmTest");
            m_Pcnt99DevmD8PSKUpper = (IDoubleParameter)m_data.SafeGet("Pcnt99DevmD8PSKUpper");
            m_PeakDevmLimitFailStatus = (IBooleanParameter)m_data.SafeGet("PeakDevmLimitFailStatus");
            m_RmsDevmLimitFailStatus = (IBooleanParameter)m_data.SafeGet("RmsDevmLimitFailStatus");
            m_Pcnt99DevmLimitFailStatus = (IBooleanParameter)m_data.SafeGet("Pcnt99DevmLimitFailStatus");
            // Reference level for the RF burst trigger, updated in UpdateTriggerLevel.
            m_detectedPeakPower = (IDoubleParameter)m_data.SafeGet("DetectedPeakPowerLevelRFBurstRel");
            m_MaxRFEnvPower = (IAmplitudeParameter)m_data.SafeGet("MaxRFEnvPower");
            m_ActualRfSpectrumRBW = (IFrequencyParameter)m_data.SafeGet("ActualRfSpectrumRBW");

            // Traces
            m_FftSpectumTrace = m_data.SafeGet<SAListParameter<float>>("SpectrumTrace");
            // Trace parameters replaced each pass with data from the analysis object, or with a
            // one-point placeholder.
            m_RfEnvelopeTrace = m_data.SafeGet<SAListParameter<float>>("RfEnvelopeTrace");
            m_DemodWaveformTrace = m_data.SafeGet<SAListParameter<float>>("DemodWaveform");
            _demodBitsTrace = m_data.SafeGet<SAListParameter<float>>("DemodBitsTrace");
            m_BlockFreqErrorTrace = m_data.SafeGet<SAListParameter<float>>("BlockFreqErrorTrace");
            m_RmsDevmTrace = m_data.SafeGet<SAListParameter<float>>("RmsDevmTrace");
            m_PeakDevmTrace = m_data.SafeGet<SAListParameter<float>>("PeakDevmTrace");
            _LEAdvATrace = m_data.SafeGet<SAListParameter<float>>("LEAdvATrace");

            // Other
            m_basicNullArray = new double[33];
            // Every entry starts as NaN, so the fields GetScpiIndex6Result never writes read as
            // NaN for EDR packets.
            for (int i = 0; i < m_basicNullArray.Length; i++)
            {
                m_basicNullArray[i] = double.NaN;
            }

            m_edrNullArray = new double[37];
            // Same NaN fill for the EDR-sized array, of which only entries 0 and 1 are rewritten
            // later.
            for (int i = 0; i < m_edrNullArray.Length; i++)
            {
                m_edrNullArray[i] = double.NaN;
            }


            #endregion

        }

        #region PrepareResources/ReleaseResources/ClearTraces/ClearArray

        /// <summary>
        /// Reserves each buffer through AllocSegment and sets its length to zero. It then resets
        /// the traces and lengths, so the first pass starts from placeholders. Trace copies receive
        /// these segments, so this call must come before GetResultsOnMacComplete.
        /// </summary>
        public void PrepareResources()
        {
            m_ArrayManagerFloat.AllocSegment(m_IQ_Data_dBm, m_MaxAcqPoints).Resize(0);           // raw data
            m_ArrayManagerFloat.AllocSegment(m_FFT_Data_dBm, m_MaxAcqPoints).Resize(0);           // raw data
            m_ArrayManagerFloat.AllocSegment(m_Demod_Data_Hz, m_MaxAcqPoints).Resize(0);           // raw data
            m_ArrayManagerFloat.AllocSegment(_demodBitsArray, m_MaxAcqPoints).Resize(0);           // raw data

            m_ArrayManagerFloat.AllocSegment(m_Block_Freq_Error, 300).Resize(0);
            m_ArrayManagerFloat.AllocSegment(m_Peak_Devm_Array, 300).Resize(0);
            m_ArrayManagerFloat.AllocSegment(m_Rms_Devm_Array, 300).Resize(0);

            ClearTraces();
            ClearArray();
        }

        /// <summary>
        /// Repeats the reset from PrepareResources: placeholder traces and zero-length buffers. It
        /// makes no call on the array manager.
        /// </summary>
        public void ReleaseResources()
        {
            ClearTraces();
            ClearArray();
        }

        /// <summary>
        /// Gives every trace a one-point -999 value, then republishes the trace array so its three
        /// entries also show the placeholders instead of the previous pass's data.
        /// </summary>
        private void ClearTraces()
        {
            m_FftSpectumTrace.Value = new SAListValue<float>(new float[] { (float)-999 });
            m_RfEnvelopeTrace.Value = new SAListValue<float>(new float[] { (float)-999 });
            m_DemodWaveformTrace.Value = new SAListValue<float>(new float[] { (float)-999 });
            _demodBitsTrace.Value = new SAListValue<float>(new float[] { (float)-999 });
            m_BlockFreqErrorTrace.Value = new SAListValue<float>(new float[] { (float)-999 });
            m_RmsDevmTrace.Value = new SAListValue<float>(new float[] { (float)-999 });
            m_PeakDevmTrace.Value = new SAListValue<float>(new float[] { (float)-999 });
            _LEAdvATrace.Value = new SAListValue<float>(new float[] { (float)-999 });

            GetTraceArray();
        }

        /// <summary>
        /// Sets every buffer length to zero. Nothing is reallocated, so PrepareResources is not
        /// needed again before the next pass.
        /// </summary>
        private void ClearArray()
        {
            m_IQ_Data_dBm.Resize(0);
            m_FFT_Data_dBm.Resize(0);
            m_Demod_Data_Hz.Resize(0);
            _demodBitsArray.Resize(0);
            m_Block_Freq_Error.Resize(0);
            m_Peak_Devm_Array.Resize(0);
            m_Rms_Devm_Array.Resize(0);
        }
        #endregion

        /// <summary>
        /// Called once per finished analysis pass. The steps run in a fixed order: scalars and
        /// burst index first, then traces, then the averaging reset check, trigger level,
        /// averaging, licence masking, trace publication and packet type change handling.
        /// </summary>
        public void GetResultsOnMacComplete()
        {
            // Common Results of Basic and EDR
            m_SampleInterval.Value = m_mac.SampleInterval;
            // Reads the actual acquisition points and RBW the analysis used for this pass, rather
            // than the requested settings.
            m_AcqPoints = m_mac.ActualAcquisitionPoints;
            m_ActualRfSpectrumRBW.Value = m_mac.ActualRfSpectrumRBW;
            m_CurrentBurst.Value = m_mac.BluetoothResult_CurrentBurst;

            // Must run before the averaging check below. It stores the burst index, packet type
            // and payload length that the check and DoAverage read, and it raises status bits from
            // the error status.
            GetBluetoothResults();

            // Envelope, spectrum and demod traces are refilled before GetTraceArray publishes them
            // at the end.
            GetIQData();
            GetFFTData();
            GetDemodTrace();

            // Bluetooth Traces
            if (m_mac.BluetoothResult_BlockFreqErrorV != null)
            {
                // Each per-block trace is copied into its reserved segment when the analysis
                // provides a vector, and falls back to the one-point -999 placeholder when it is
                // null.
                m_BlockFreqErrorTrace.Value = m_mac.BluetoothResult_BlockFreqErrorV.CopyAndGetSAListValue<float, float>(m_Block_Freq_Error);
            }
            else
            {
                m_BlockFreqErrorTrace.Value = new SAListValue<float>(new float[] { (float)-999 });
            }
            if (m_mac.BluetoothResult_RmsDEVMV != null)
            {
                m_RmsDevmTrace.Value = m_mac.BluetoothResult_RmsDEVMV.CopyAndGetSAListValue<float, float>(m_Rms_Devm_Array);
            }
            else
            {
                m_RmsDevmTrace.Value = new SAListValue<float>(new float[] { (float)-999 });
            }
            if (m_mac.BluetoothResult_PeakDEVMV != null)
            {
                m_PeakDevmTrace.Value = m_mac.BluetoothResult_PeakDEVMV.CopyAndGetSAListValue<float, float>(m_Peak_Devm_Array);
            }
            else
            {
                m_PeakDevmTrace.Value = new SAListValue<float>(new float[] { (float)-999 });
            }
            // Demod bits are shown only for the BT UI type and a non-empty vector. A null or empty
            // vector yields the placeholder.
            if (BriroDor.Utils.EnumUtils.CurrentUiType == UiType.BT && m_mac.BluetoothResult_DemodBitsV != null && m_mac.BluetoothResult_DemodBitsV.Length != 0)
            {
                _demodBitsTrace.Value = m_mac.BluetoothResult_DemodBitsV.CopyAndGetSAListValue<float, float>(_demodBitsArray);
            }
            else
            {
                _demodBitsTrace.Value = new SAListValue<float>(new float[] { (float)-999 });
            }
            // Filled for the BT UI type or the PXA product family. Unlike the other traces, it
            // wraps the analysis array in a new SAListValue without going through a reserved
            // segment.
            if ((BriroDor.Utils.EnumUtils.CurrentUiType == UiType.BT
                || BriroDor.Utils.LicenseUtil.InstrumentProductFamily == Keysight.SA.InstConfInterfaces.ProductFamilyEnum.PXA)
                && m_mac.BluetoothResult_LEAdvAV != null)
            {
                _LEAdvATrace.Value = new SAListValue<float>(m_mac.BluetoothResult_LEAdvAV);
            }
            else
            {
                _LEAdvATrace.Value = new SAListValue<float>(new float[] { (float)-999 });
            }

            // With averaging on, an EMPTY packet or a negative payload length at this burst
            // restarts averaging. The counter jumps to the average number and clrAvg sends
            // DoAverage down its raw-value branch. For example, count 7 of 10 becomes 10, and this
            // pass's values fill every slot.
            bool clrAvg = false;
            if (m_averageState.Value && ((BTEnums.PacketTypeEnum)m_PacketType.Value == BTEnums.PacketTypeEnum.EMPTY
                || m_PayloadLength[m_CurrentBurst.Value].Value < 0))
            {
                m_averageCounter.Value = m_averageNumber.Value;
                clrAvg = true;
            }

            // Converts the envelope peak and, after a change of more than 0.5 dB, adjusts the RF
            // burst trigger level.
            UpdateTriggerLevel();

            // average
            DoAverage(clrAvg);

            // Must follow DoAverage, which writes the pass percentage in every branch. Without the
            // licence, the value is replaced with NaN afterwards.
            if (!m_DEVM99Enable)
            {
                m_DEVM99PassPc[m_CurrentBurst.Value].Value = double.NaN;
            }

            // Republishes the envelope, demod and spectrum traces replaced earlier in this pass.
            GetTraceArray();

            // Runs only when the detected packet type changed. It requests a Y autoscale of the
            // demod view and sets the MaxDriftRate unit suffix on every entry: "/48us" for
            // AUX_CONNECT_RSP, "/50us" otherwise. The suffix then persists until the type changes
            // again.
            if ((BTEnums.PacketTypeEnum)m_PacketType.Value != (BTEnums.PacketTypeEnum)m_PacketType.PreviousValue)
            {
                m_data.SafeGet<IBooleanParameter>("DoYAutoScale_Demod").Value = true;
                if ((BTEnums.PacketTypeEnum)m_PacketType.Value == BTEnums.PacketTypeEnum.AUX_CONNECT_RSP)
                {
                    for (int i = 0; i < m_MaxDriftRate.Size; i++)
                    {
                        m_MaxDriftRate[i].FormattedValueSuffix = "/48us";
                    }
                }
                else
                {
                    for (int i = 0; i < m_MaxDriftRate.Size; i++)
                    {
                        m_MaxDriftRate[i].FormattedValueSuffix = "/50us";
                    }
                }
            }
        }


        /// <summary>
        /// Copies the envelope trace from the analysis object's log magnitude data into its
        /// reserved buffer, or shows the placeholder when none was produced.
        /// </summary>
        private void GetIQData()
        {

            if (m_mac.IQ_Data_MagSqrLog != null)
            {
                m_RfEnvelopeTrace.Value = m_mac.IQ_Data_MagSqrLog.CopyAndGetSAListValue<float, float>(m_IQ_Data_dBm);
            }
            else
            {
                m_RfEnvelopeTrace.Value = new SAListValue<float>(new float[] { (float)-999 });
            }
        }

        /// <summary>
        /// Publishes the spectrum axis and trace. The start frequency is center − span/2 and the
        /// step is span/(points − 1). For example, center 2.402 GHz, span 4 MHz and 1001 points
        /// give a start of 2.400 GHz and a step of 4 kHz. With one point, the double division
        /// yields infinity for a nonzero span.
        /// </summary>
        private void GetFFTData()
        {
            // The axis uses the point count the analysis actually used, so start and step match
            // the copied trace length.
            int FftPoints = m_mac.FftDataUsed;
            m_FftPoints.Value = FftPoints;

            double startFreqTemp = m_CenterFrequency.Value - m_span.Value / 2;
            double deltFreqTemp = m_span.Value / (FftPoints - 1);

            m_DeltaFreq.Value = deltFreqTemp;
            m_StartFreq.Value = startFreqTemp;

            // The axis parameters are written even when the trace falls back to the placeholder.
            if (m_mac.FftData_MagSqrLog != null)
            {
                m_FftSpectumTrace.Value = m_mac.FftData_MagSqrLog.CopyAndGetSAListValue<float, float>(m_FFT_Data_dBm);
            }
            else
            {
                m_FftSpectumTrace.Value = new SAListValue<float>(new float[] { (float)-999 });
            }
        }

        /// <summary>
        /// Sets the demod trace together with its point count, sample spacing and duration. The
        /// spacing depends on the radio standard, the LE PHY and the packet type, and the duration
        /// is points × spacing.
        /// </summary>
        private void GetDemodTrace()
        {
            if (m_mac.BluetoothResult_TraceHz != null)
            {
                int DemodPoints = m_mac.BluetoothResult_TraceHz.Length;
                // The LE path stores the actual point count and picks the spacing by PHY.
                if ((BtModeStateFactory.RadioStd)m_radioStd.Value == BtModeStateFactory.RadioStd.LowEnergy)
                {
                    m_DemodPoints.Value = DemodPoints; // actual points.

                    if ((BtModeStateFactory.LEPhyEnum)_lePhy.Value == BtModeStateFactory.LEPhyEnum.LE1M ||
                        (BtModeStateFactory.LEPhyEnum)_lePhy.Value == BtModeStateFactory.LEPhyEnum.LECoded)
                    {
                        if ((BTEnums.PacketTypeEnum)m_PacketType.Value == BTEnums.PacketTypeEnum.AUX_CONNECT_REQ
                            || (BTEnums.PacketTypeEnum)m_PacketType.Value == BTEnums.PacketTypeEnum.AUX_CONNECT_RSP)
                        {
                            // 312.5 ns / 10 = 31.25 ns spacing for the two AUX_CONNECT packet
                            // types on the LE 1M and LE Coded PHYs.
                            m_DemodSampleInterval.Value = 312.5E-9 / 10;
                        }
                        else
                        {
                            // 100 ns spacing for other LE 1M and LE Coded packets.
                            m_DemodSampleInterval.Value = 1e-7;    // least common multiple
                        }
                    }
                    else
                    {
                        // 15.625 ns spacing for any other LE PHY.
                        m_DemodSampleInterval.Value = 1.5625e-8; // Getting this interval from Method::GetTraceData()
                    }
                    // For example, 3200 points at 31.25 ns give 100 µs.
                    m_DemodTime.Value = m_DemodPoints.Value * m_DemodSampleInterval.Value;
                }
                else if ((BtModeStateFactory.RadioStd)m_radioStd.Value == BtModeStateFactory.RadioStd.Basic)
                {
                    // Basic uses a fixed 100 ns spacing, so 3660 points span 366 µs. Any other
                    // radio standard leaves points, spacing and time as an earlier pass set them
                    // while the trace is still copied below.
                    m_DemodPoints.Value = DemodPoints;
                    m_DemodSampleInterval.Value = 1.0e-7;        
                    m_DemodTime.Value = m_DemodPoints.Value * m_DemodSampleInterval.Value;
                }

                m_DemodWaveformTrace.Value = m_mac.BluetoothResult_TraceHz.CopyAndGetSAListValue<float, float>(m_Demod_Data_Hz);
            }
            else
            {
                m_DemodWaveformTrace.Value = new SAListValue<float>(new float[] { (float)-999 });
                // With no trace, the point count follows the placeholder's length rather than
                // staying at the previous pass's count.
                m_DemodPoints.Value = m_DemodWaveformTrace.Value.Length;
            }
        }

        /// <summary>
        /// Pushes the three main traces into the shared array in fixed order: 0 envelope, 1 demod
        /// waveform, 2 spectrum.
        /// </summary>
        private void GetTraceArray()
        {
            m_traceArray[0].Value = m_RfEnvelopeTrace.Value;
            m_traceArray[1].Value = m_DemodWaveformTrace.Value;
            m_traceArray[2].Value = m_FftSpectumTrace.Value;
        }

        /// <summary>
        /// Stores the per-pass identity of the burst, including its index, packet type, payload and
        /// bit-group counts. It switches the radio settings when auto packet detection finds a new
        /// type, then maps the analysis error status to status bits.
        /// </summary>
        private void GetBluetoothResults()
        {
            int currBurst = m_mac.BluetoothResult_CurrentBurst;
            m_CurrentBurst.Value = currBurst;

            m_PacketType.Value = m_mac.BluetoothResult_PacketType;
            // Switches the radio only when the setting is AUTO, the detected type is positive and
            // it differs from the previous value. This means the switch happens once per change,
            // not on every pass.
            if ((BTEnums.PacketTypeEnum)m_PacketTypeSetting.Value == BTEnums.PacketTypeEnum.AUTO
                && (int)m_PacketType.Value > 0
                && m_PacketType.Value != m_PacketType.PreviousValue)
            {
                // When a deferral is already active, the switch runs inside it. Otherwise this
                // method opens a deferral, runs the switch and calls Resolve itself.
                if (m_meas.IsDeferResolve())
                {
                    TxUtilities.SetRadioByPacket((BTEnums.PacketTypeEnum)m_PacketType.Value, m_radioStd, _lePhy, m_messageService);
                }
                else
                {
                    m_meas.DeferResolve();
                    TxUtilities.SetRadioByPacket((BTEnums.PacketTypeEnum)m_PacketType.Value, m_radioStd, _lePhy, m_messageService);
                    m_meas.Resolve();
                }

            }

            // These per-burst values are indexed by the burst directly, not by slot block. The
            // reset check in GetResultsOnMacComplete reads the payload length stored here.
            m_PayloadLength[currBurst].Value = m_mac.BluetoothResult_PayloadLength;
            m_Payload[currBurst].Value = m_mac.BluetoothResult_Payload;
            m_DeltaF1Groups[currBurst].Value = m_mac.BluetoothResult_DeltaF1Groups;
            m_DeltaF2Groups[currBurst].Value = m_mac.BluetoothResult_DeltaF2Groups;

            m_MeasuredBits[currBurst].Value = m_mac.BluetoothResult_MeasuredBits;

            // Status bits are updated on every pass, after the packet data is stored.
            CheckBluetoothErrors();
        }

        /// <summary>
        /// Picks whichever of the largest positive and largest negative block frequency errors has
        /// the greater magnitude. For example, +3 kHz and −5 kHz give −5 kHz. A tie such as ±4 kHz
        /// returns the negative value, and because comparisons with NaN are false, a NaN in either
        /// input returns the negative value.
        /// </summary>
        private double ComputeOmegaO()
        {
            double maxFreqError = m_mac.BluetoothResult_MaxPosBlockFreqError;
            double minFreqError = m_mac.BluetoothResult_MaxNegBlockFreqError;

            if (Math.Abs(maxFreqError) > Math.Abs(minFreqError))
            {
                return maxFreqError;
            }
            else
            {
                return minFreqError;
            }
        }

        /// <summary>
        /// Manages the DF1 and DF2 hold modes. It clears the hold that is not selected, captures
        /// the selected hold once the averaging count is reached, and then averages a DF2/DF1 ratio
        /// built from one held value and one live value into the block's Maximum, Minimum and
        /// Average entries.
        /// </summary>
        public void SetHoldValues()
        {
            // Don't calculate if LE
            if ((int)this.PacketType >= 16 && (int)this.PacketType < 32 /* LE Packets */)
            {
                // Leaves holds and the ratio untouched for packet types 16 through 31, the range
                // the rest of the class treats as EDR.
                return;
            }

            // Same block start as DoAverage: burst index × NumAverageResultIndex.
            int cnt = m_averageCounter.Value;
            int offset = (int)AverageResultIndex.NumAverageResultIndex * m_CurrentBurst.Value;

            // if Hold Off/Auto Hold..
            if ((HoldResultType)m_HoldResultType.Value != HoldResultType.DF1)
            {
                // Clearing the hold that is not selected means that switching hold type later
                // starts a fresh capture.
                m_HoldDF1Avg.Value = double.NaN;
            }
            if ((HoldResultType)m_HoldResultType.Value != HoldResultType.DF2)
            {
                m_HoldDF2Avg.Value = double.NaN;
            }
            
            // With hold OFF, both holds are NaN and DoAverage owns the ratio.
            if ((HoldResultType)m_HoldResultType.Value == HoldResultType.OFF)
            {
                return;
            }

            // Set Hold DF1Avg value once we reach averageNumber or averaging State is off.
            if (cnt == m_averageNumber.Value || !m_averageState.Value)
            {
                // Captures only while the held value is NaN, so the first qualifying pass fixes it
                // until the hold type changes.
                if ((HoldResultType)m_HoldResultType.Value == HoldResultType.DF1)
                {
                    if (double.IsNaN(m_HoldDF1Avg.Value))
                    {
                        // The DF1 hold takes the Maximum entry of DeltaF1Avg, while the DF2 hold
                        // below takes the Minimum entry of DeltaF2Avg.
                        m_HoldDF1Avg.Value = m_DeltaF1Avg[offset + (int)AverageResultIndex.Maximum].Value;
                    }
                }
                else if ((HoldResultType)m_HoldResultType.Value == HoldResultType.DF2)
                {
                    if (double.IsNaN(m_HoldDF2Avg.Value))
                    {
                        m_HoldDF2Avg.Value = m_DeltaF2Avg[offset + (int)AverageResultIndex.Minimum].Value;
                    }
                }
            }

            // Calculate DF2DF1Ratio
            double ratio = double.NaN;
            // In DF1 mode the ratio is live DF2 / held DF1, and in DF2 mode it is held DF2 / live
            // DF1. For example, a held DF1 of 160 kHz and a live DF2 of 140 kHz give 0.875. Before
            // a capture the held value is NaN, so no ratio is formed.
            if ((HoldResultType)m_HoldResultType.Value == HoldResultType.DF1 && !double.IsNaN(m_HoldDF1Avg.Value) && !double.IsNaN(m_mac.BluetoothResult_DeltaF2Avg))
            {
                ratio = m_mac.BluetoothResult_DeltaF2Avg / m_HoldDF1Avg.Value;
            }
            if ((HoldResultType)m_HoldResultType.Value == HoldResultType.DF2 && !double.IsNaN(m_HoldDF2Avg.Value) && !double.IsNaN(m_mac.BluetoothResult_DeltaF1Avg))
            {
                ratio = m_HoldDF2Avg.Value / m_mac.BluetoothResult_DeltaF1Avg;
            }

            // Apploy Averaging.
            if (!double.IsNaN(ratio))
            {
                // Maximum and Minimum accumulate on every pass. The Average entry is seeded with
                // the ratio itself at count 1 and averaged with the count afterwards.
                m_DeltaF2F1Ratio[offset + (int)AverageResultIndex.Maximum].Value = Averaging.DoAverage(ratio, m_DeltaF2F1Ratio[offset + (int)AverageResultIndex.Maximum].Value, cnt, Averaging.AverageType.Maximum);
                m_DeltaF2F1Ratio[offset + (int)AverageResultIndex.Minimum].Value = Averaging.DoAverage(ratio, m_DeltaF2F1Ratio[offset + (int)AverageResultIndex.Minimum].Value, cnt, Averaging.AverageType.Minimum);
                if (cnt == 1)
                {
                    m_DeltaF2F1Ratio[offset + (int)AverageResultIndex.Average].Value = ratio;
                }
                else
                {
                    m_DeltaF2F1Ratio[offset + (int)AverageResultIndex.Average].Value = Averaging.DoAverage(ratio, m_DeltaF2F1Ratio[offset + (int)AverageResultIndex.Average].Value, cnt, Averaging.AverageType.Scalar);
                }
            }
        }

        /// <summary>
        /// Writes this pass's values into the current burst's slot block. Fields of the packet's
        /// own family are accumulated into Maximum, Minimum and Average entries when averaging
        /// applies. Fields of the other family are overwritten with the latest raw value in every
        /// slot, and clrAvg or a count of 1 forces raw values everywhere.
        /// </summary>
        private void DoAverage(bool clrAvg)
        {
            int cnt = m_averageCounter.Value;
            int offset = (int)AverageResultIndex.NumAverageResultIndex * m_CurrentBurst.Value;

            // Basic/LE path: packet types below 16 or from 32 up.
            if ((int)PacketType < 16 || (int)PacketType >= 32)    // if Basic/LE
            {
                // EDR-family fields are not averaged for Basic/LE packets. Every slot, including
                // entry 0, gets the raw value each pass.
                for (int i = 0; i < (int)AverageResultIndex.NumAverageResultIndex; i++)
                {
                    m_OffsetOmegaI[offset + i].Value = m_mac.BluetoothResult_HeaderFreqOffset;
                    m_OffsetOmegaO[offset + i].Value = ComputeOmegaO();
                    // Sums the entry-0 values, which the first iteration has already set and later
                    // iterations repeat.
                    m_OffsetOmegaIPlusO[offset + i].Value = m_OffsetOmegaI[offset].Value + m_OffsetOmegaO[offset].Value;
                    m_GFSKAvgPower[offset + i].Value = m_mac.BluetoothResult_GFSKAvgPower;
                    m_DPSKAvgPower[offset + i].Value = m_mac.BluetoothResult_DPSKAvgPower;

                    // A NaN in either power gives a NaN relative power, which the limit checks
                    // treat as NoTest.
                    if (double.IsNaN(m_mac.BluetoothResult_GFSKAvgPower) || double.IsNaN(m_mac.BluetoothResult_DPSKAvgPower))
                    {
                        // need not to change limitCheck Value
                        m_RelPowerValue[offset + i].Value = double.NaN;
                    }
                    else
                    {
                        // DPSK minus GFSK power. For example, −12.3 dBm and −10.1 dBm give −2.2
                        // dB.
                        m_RelPowerValue[offset + i].Value = m_DPSKAvgPower[offset + i].Value - m_GFSKAvgPower[offset + i].Value;
                    }

                    // don't use MAC_Results_ErrorBits/BluetoothResult_BER because minus bit error could be returned at accumulation phase.
                    m_ErrorBits[offset + i].Value = m_mac.BluetoothResult_ErrorBits;
                    m_BER[offset + i].Value = m_mac.BluetoothResult_BER;
                    m_DEVMrms[offset + i].Value = m_mac.BluetoothResult_MaxRmsDEVM;
                    m_DEVMpeak[offset + i].Value = m_mac.BluetoothResult_MaxPeakDEVM;
                    m_GuardInterval[offset + i].Value = m_mac.BluetoothResult_GuardInterval;

                    // PCNT 99 instead of average
                    m_DEVM99Pc[m_CurrentBurst.Value].Value = m_mac.BluetoothResult_NinetyNinthPercentileDEVM;
                    // The 99% DEVM values go to the burst's single entry with no averaging.
                    m_DEVM99PassPc[m_CurrentBurst.Value].Value = m_mac.BluetoothResult_DEVM99PassPercent;
                }

                // Accumulates only when averaging is on, at least two passes are counted and no
                // reset was requested. Otherwise the raw branch below overwrites every slot.
                if (m_averageState.Value == true && cnt > 1 && !clrAvg)
                {
                    // Starts at entry 1, so entry 0 keeps its earlier value until UpdateforAvgType
                    // copies a chosen entry into it. Any position that is not Maximum or Minimum
                    // is averaged as a scalar.
                    for (int i = 1; i < (int)AverageResultIndex.NumAverageResultIndex; i++)
                    {
                        Averaging.AverageType avType;
                        // calc min/max/avg
                        switch (i)
                        {
                            case (int)AverageResultIndex.Maximum:
                                avType = Averaging.AverageType.Maximum;
                                break;
                            case (int)AverageResultIndex.Minimum:
                                avType = Averaging.AverageType.Minimum;
                                break;
                            case (int)AverageResultIndex.Average:
                            default:
                                avType = Averaging.AverageType.Scalar;
                                break;
                        }

                        // Powers use the dBm-by-percent helper, while frequencies and ratios use
                        // DoAverage. NaN inputs are skipped so a failed pass does not disturb the
                        // accumulated entry.
                        if (!double.IsNaN(m_mac.BluetoothResult_PeakPower))
                        {
                            m_PeakPower[offset + i].Value = Averaging.DoAveragedBmByPct(m_mac.BluetoothResult_PeakPower, m_PeakPower[offset + i].Value, cnt, avType);
                        }
                        if (!double.IsNaN(m_mac.BluetoothResult_AvgPower))
                        {
                            m_AvgPower[offset + i].Value = Averaging.DoAveragedBmByPct(m_mac.BluetoothResult_AvgPower, m_AvgPower[offset + i].Value, cnt, avType);
                        }

                        double carrierFreq;

                        // Only packet types above 32 use MaxFreq, and all other types use
                        // CarrierFreq.
                        if ((int)PacketType > 32)  // Low Energy use MaxFreq
                        {
                            carrierFreq = m_mac.BluetoothResult_MaxFreq;
                        }
                        else
                        {
                            carrierFreq = m_mac.BluetoothResult_CarrierFreq;
                        }
                        if (!double.IsNaN(carrierFreq))
                        {
                            // Carrier frequency and drift use absolute-value extremes for the
                            // Maximum and Minimum entries. For example, −30 kHz beats +20 kHz for
                            // AbsMax.
                            if (avType == Averaging.AverageType.Maximum)
                            {
                                m_CarrierFreq[offset + i].Value = Averaging.DoAbsAverage(carrierFreq, m_CarrierFreq[offset + i].Value, cnt, Averaging.AverageType.AbsMax);
                            }
                            else if (avType == Averaging.AverageType.Minimum)
                            {
                                m_CarrierFreq[offset + i].Value = Averaging.DoAbsAverage(carrierFreq, m_CarrierFreq[offset + i].Value, cnt, Averaging.AverageType.AbsMin);
                            }
                            else
                            {
                                m_CarrierFreq[offset + i].Value = Averaging.DoAverage(carrierFreq, m_CarrierFreq[offset + i].Value, cnt, avType);
                            }
                        }

                        // When "Hold" setting is enabled, "hold" value should be delievered.
                        if ((HoldResultType)m_HoldResultType.Value != HoldResultType.DF1 || double.IsNaN(m_HoldDF1Avg.Value))
                        {
                            // While a DF1 hold is active and captured, DeltaF1Avg stops updating
                            // so the held value is preserved. The DF2 block below applies the same
                            // rule.
                            if (!double.IsNaN(m_mac.BluetoothResult_DeltaF1Avg))
                            {
                                m_DeltaF1Avg[offset + i].Value = Averaging.DoAverage(m_mac.BluetoothResult_DeltaF1Avg, m_DeltaF1Avg[offset + i].Value, cnt, avType);
                            }
                        }
                        if ((HoldResultType)m_HoldResultType.Value != HoldResultType.DF2 || double.IsNaN(m_HoldDF2Avg.Value))
                        {
                            if (!double.IsNaN(m_mac.BluetoothResult_DeltaF2Avg))
                            {
                                m_DeltaF2Avg[offset + i].Value = Averaging.DoAverage(m_mac.BluetoothResult_DeltaF2Avg, m_DeltaF2Avg[offset + i].Value, cnt, avType);
                            }
                        }
                        // The ratio is averaged here only with hold OFF. In DF1 or DF2 hold modes,
                        // SetHoldValues computes it from the held value.
                        if ((HoldResultType)m_HoldResultType.Value == HoldResultType.OFF &&
                            !double.IsNaN(m_mac.BluetoothResult_DeltaF2Avg) && !double.IsNaN(m_mac.BluetoothResult_DeltaF1Avg))
                        {
                            double ratio = m_mac.BluetoothResult_DeltaF2Avg / m_mac.BluetoothResult_DeltaF1Avg;
                            m_DeltaF2F1Ratio[offset + i].Value = Averaging.DoAverage(ratio, m_DeltaF2F1Ratio[offset + i].Value, cnt, avType);
                        }

                        // DF1 and DF2 extremes and pass percentages use the plain min, max or
                        // scalar average, not absolute values.
                        if (!double.IsNaN(m_mac.BluetoothResult_MaxDeltaF1Max))
                        {
                            m_MaxDF1Max[offset + i].Value = Averaging.DoAverage(m_mac.BluetoothResult_MaxDeltaF1Max, m_MaxDF1Max[offset + i].Value, cnt, avType);
                        }
                        if (!double.IsNaN(m_mac.BluetoothResult_MaxDeltaF2Max))
                        {
                            m_MaxDF2Max[offset + i].Value = Averaging.DoAverage(m_mac.BluetoothResult_MaxDeltaF2Max, m_MaxDF2Max[offset + i].Value, cnt, avType);
                        }
                        if (!double.IsNaN(m_mac.BluetoothResult_MinDeltaF1Max))
                        {
                            m_MinDF1Max[offset + i].Value = Averaging.DoAverage(m_mac.BluetoothResult_MinDeltaF1Max, m_MinDF1Max[offset + i].Value, cnt, avType);
                        }
                        if (!double.IsNaN(m_mac.BluetoothResult_MinDeltaF2Max))
                        {
                            m_MinDF2Max[offset + i].Value = Averaging.DoAverage(m_mac.BluetoothResult_MinDeltaF2Max, m_MinDF2Max[offset + i].Value, cnt, avType);
                        }
                        if (!double.IsNaN(m_mac.BluetoothResult_DeltaF2Passes))
                        {
                            m_DeltaF2Passes[offset + i].Value = Averaging.DoAverage(m_mac.BluetoothResult_DeltaF2Passes, m_DeltaF2Passes[offset + i].Value, cnt, avType);
                        }
                        // Drift and drift rate use the same absolute-value rule as carrier
                        // frequency.
                        if (!double.IsNaN(m_mac.BluetoothResult_MaxDrift))
                        {
                            if (avType == Averaging.AverageType.Maximum)
                            {
                                m_MaxDrift[offset + i].Value = Averaging.DoAbsAverage(m_mac.BluetoothResult_MaxDrift, m_MaxDrift[offset + i].Value, cnt, Averaging.AverageType.AbsMax);
                            }
                            else if (avType == Averaging.AverageType.Minimum)
                            {
                                m_MaxDrift[offset + i].Value = Averaging.DoAbsAverage(m_mac.BluetoothResult_MaxDrift, m_MaxDrift[offset + i].Value, cnt, Averaging.AverageType.AbsMin);
                            }
                            else
                            {
                                m_MaxDrift[offset + i].Value = Averaging.DoAverage(m_mac.BluetoothResult_MaxDrift, m_MaxDrift[offset + i].Value, cnt, avType);
                            }
                        }
                        if (!double.IsNaN(m_mac.BluetoothResult_MaxDriftRate))
                        {
                            if (avType == Averaging.AverageType.Maximum)
                            {
                                m_MaxDriftRate[offset + i].Value = Averaging.DoAbsAverage(m_mac.BluetoothResult_MaxDriftRate, m_MaxDriftRate[offset + i].Value, cnt, Averaging.AverageType.AbsMax);
                            }
                            else if (avType == Averaging.AverageType.Minimum)
                            {
                                m_MaxDriftRate[offset + i].Value = Averaging.DoAbsAverage(m_mac.BluetoothResult_MaxDriftRate, m_MaxDriftRate[offset + i].Value, cnt, Averaging.AverageType.AbsMin);
                            }
                            else
                            {
                                m_MaxDriftRate[offset + i].Value = Averaging.DoAverage(m_mac.BluetoothResult_MaxDriftRate, m_MaxDriftRate[offset + i].Value, cnt, avType);
                            }
                        }
                    }
                }
                else
                {
                    // Raw branch: every slot, including entry 0, takes this pass's value, so the
                    // next accumulating pass starts from it.
                    for (int i = 0; i < (int)AverageResultIndex.NumAverageResultIndex; i++)
                    {
                        m_PeakPower[offset + i].Value = m_mac.BluetoothResult_PeakPower;
                        m_AvgPower[offset + i].Value = m_mac.BluetoothResult_AvgPower;
                        if ((HoldResultType)m_HoldResultType.Value != HoldResultType.DF1 || double.IsNaN(m_HoldDF1Avg.Value))
                        {
                            m_DeltaF1Avg[offset + i].Value = m_mac.BluetoothResult_DeltaF1Avg;
                        }
                        if ((HoldResultType)m_HoldResultType.Value != HoldResultType.DF2 || double.IsNaN(m_HoldDF2Avg.Value))
                        {
                            m_DeltaF2Avg[offset + i].Value = m_mac.BluetoothResult_DeltaF2Avg;
                        }
                        m_DeltaF2Passes[offset + i].Value = m_mac.BluetoothResult_DeltaF2Passes;
                        m_MaxDF1Max[offset + i].Value = m_mac.BluetoothResult_MaxDeltaF1Max;
                        m_MaxDF2Max[offset + i].Value = m_mac.BluetoothResult_MaxDeltaF2Max;
                        m_MinDF1Max[offset + i].Value = m_mac.BluetoothResult_MinDeltaF1Max;
                        m_MinDF2Max[offset + i].Value = m_mac.BluetoothResult_MinDeltaF2Max;
                        m_MaxDrift[offset + i].Value = m_mac.BluetoothResult_MaxDrift;
                        m_MaxDriftRate[offset + i].Value = m_mac.BluetoothResult_MaxDriftRate;

                        // The ratio is recomputed from the slot values just written, which may be
                        // held DF1 or DF2 values. For example, DF2 140 kHz and DF1 160 kHz give
                        // 0.875, and a NaN in either gives NaN.
                        if (double.IsNaN(m_DeltaF2Avg[offset + i].Value) || double.IsNaN(m_DeltaF1Avg[offset + i].Value))
                        {
                            m_DeltaF2F1Ratio[offset + i].Value = double.NaN;
                        }
                        else
                        {
                            m_DeltaF2F1Ratio[offset + i].Value = m_DeltaF2Avg[offset + i].Value / m_DeltaF1Avg[offset + i].Value;   // EDR , re-calc ratio
                        }

                        // Same rule as the averaging branch: only types above 32 take MaxFreq.
                        if ((int)PacketType > 32)  // Low Energy use MaxFreq
                        {
                            m_CarrierFreq[offset + i].Value = m_mac.BluetoothResult_MaxFreq;
                        }
                        else
                        {
                            m_CarrierFreq[offset + i].Value = m_mac.BluetoothResult_CarrierFreq;
                        }
                    }
                }
            }
            else if ((int)PacketType < 32)    // EDR Packet type
            {
                // EDR path: Basic-family fields are overwritten with raw values in every slot,
                // with no averaging or hold handling.
                for (int i = 0; i < (int)AverageResultIndex.NumAverageResultIndex; i++)
                {
                    m_PeakPower[offset + i].Value = m_mac.BluetoothResult_PeakPower;
                    m_AvgPower[offset + i].Value = m_mac.BluetoothResult_AvgPower;
                    m_CarrierFreq[offset + i].Value = m_mac.BluetoothResult_CarrierFreq;
                    m_DeltaF1Avg[offset + i].Value = m_mac.BluetoothResult_DeltaF1Avg;
                    m_DeltaF2Avg[offset + i].Value = m_mac.BluetoothResult_DeltaF2Avg;
                    m_DeltaF2Passes[offset + i].Value = m_mac.BluetoothResult_DeltaF2Passes;
                    m_MaxDF1Max[offset + i].Value = m_mac.BluetoothResult_MaxDeltaF1Max;
                    m_MaxDF2Max[offset + i].Value = m_mac.BluetoothResult_MaxDeltaF2Max;
                    m_MinDF1Max[offset + i].Value = m_mac.BluetoothResult_MinDeltaF1Max;
                    m_MinDF2Max[offset + i].Value = m_mac.BluetoothResult_MinDeltaF2Max;
                    m_MaxDrift[offset + i].Value = m_mac.BluetoothResult_MaxDrift;
                    m_MaxDriftRate[offset + i].Value = m_mac.BluetoothResult_MaxDriftRate;
                }

                // The accumulation condition is the same as for Basic/LE, applied here to the
                // EDR-family fields.
                if (m_averageState.Value == true && cnt > 1 && !clrAvg)
                {
                    for (int i = 1; i < (int)AverageResultIndex.NumAverageResultIndex; i++)
                    {
                        Averaging.AverageType avType;
                        // calc min/max/avg
                        switch (i)
                        {
                            case (int)AverageResultIndex.Maximum:
                                avType = Averaging.AverageType.Maximum;
                                break;
                            case (int)AverageResultIndex.Minimum:
                                avType = Averaging.AverageType.Minimum;
                                break;
                            case (int)AverageResultIndex.Average:
                            default:
                                avType = Averaging.AverageType.Scalar;
                                break;
                        }

                        // Header frequency offset uses absolute-value extremes for Maximum and
                        // Minimum and a scalar average otherwise.
                        if (!double.IsNaN(m_mac.BluetoothResult_HeaderFreqOffset))
                        {
                            if (avType == Averaging.AverageType.Maximum)
                            {
                                m_OffsetOmegaI[offset + i].Value = Averaging.DoAbsAverage(m_mac.BluetoothResult_HeaderFreqOffset, m_OffsetOmegaI[offset + i].Value, cnt, Averaging.AverageType.AbsMax);
                            }
                            else if (avType == Averaging.AverageType.Minimum)
                            {
                                m_OffsetOmegaI[offset + i].Value = Averaging.DoAbsAverage(m_mac.BluetoothResult_HeaderFreqOffset, m_OffsetOmegaI[offset + i].Value, cnt, Averaging.AverageType.AbsMin);
                            }
                            else
                            {
                                m_OffsetOmegaI[offset + i].Value = Averaging.DoAverage(m_mac.BluetoothResult_HeaderFreqOffset, m_OffsetOmegaI[offset + i].Value, cnt, avType);
                            }
                        }
                        // ComputeOmegaO is called again for each use. Each call recomputes the
                        // value from the two block frequency error values.
                        if (!double.IsNaN(ComputeOmegaO()))
                        {
                            if (avType == Averaging.AverageType.Maximum)
                            {
                                m_OffsetOmegaO[offset + i].Value = Averaging.DoAbsAverage(ComputeOmegaO(), m_OffsetOmegaO[offset + i].Value, cnt, Averaging.AverageType.AbsMax);
                            }
                            else if (avType == Averaging.AverageType.Minimum)
                            {
                                m_OffsetOmegaO[offset + i].Value = Averaging.DoAbsAverage(ComputeOmegaO(), m_OffsetOmegaO[offset + i].Value, cnt, Averaging.AverageType.AbsMin);
                            }
                            else
                            {
                                m_OffsetOmegaO[offset + i].Value = Averaging.DoAverage(ComputeOmegaO(), m_OffsetOmegaO[offset + i].Value, cnt, avType);
                            }
                        }
                        // The total offset is the sum of the header offset and ComputeOmegaO. It
                        // is accumulated only when both are defined, again with absolute-value
                        // extremes.
                        if (!double.IsNaN(m_mac.BluetoothResult_HeaderFreqOffset) && !double.IsNaN(ComputeOmegaO()))
                        {
                            double valueTemp = m_mac.BluetoothResult_HeaderFreqOffset + ComputeOmegaO();
                            if (avType == Averaging.AverageType.Maximum)
                            {
                                m_OffsetOmegaIPlusO[offset + i].Value = Averaging.DoAbsAverage(valueTemp, m_OffsetOmegaIPlusO[offset + i].Value, cnt, Averaging.AverageType.AbsMax);
                            }
                            else if (avType == Averaging.AverageType.Minimum)
                            {
                                m_OffsetOmegaIPlusO[offset + i].Value = Averaging.DoAbsAverage(valueTemp, m_OffsetOmegaIPlusO[offset + i].Value, cnt, Averaging.AverageType.AbsMin);
                            }
                            else
                            {
                                m_OffsetOmegaIPlusO[offset + i].Value = Averaging.DoAverage(valueTemp, m_OffsetOmegaIPlusO[offset + i].Value, cnt, avType);
                            }
                        }
                        if (!double.IsNaN(m_mac.BluetoothResult_GFSKAvgPower))
                        {
                            m_GFSKAvgPower[offset + i].Value = Averaging.DoAveragedBmByPct(m_mac.BluetoothResult_GFSKAvgPower, m_GFSKAvgPower[offset + i].Value, cnt, avType);
                        }
                        if (!double.IsNaN(m_mac.BluetoothResult_DPSKAvgPower))
                        {
                            m_DPSKAvgPower[offset + i].Value = Averaging.DoAveragedBmByPct(m_mac.BluetoothResult_DPSKAvgPower, m_DPSKAvgPower[offset + i].Value, cnt, avType);
                        }
                        // Relative power is DPSK minus GFSK for this pass, accumulated with the
                        // same dBm-by-percent helper as the powers.
                        if (!double.IsNaN(m_mac.BluetoothResult_DPSKAvgPower) && !double.IsNaN(m_mac.BluetoothResult_GFSKAvgPower))
                        {
                            double valueTemp = m_mac.BluetoothResult_DPSKAvgPower - m_mac.BluetoothResult_GFSKAvgPower;
                            m_RelPowerValue[offset + i].Value = Averaging.DoAveragedBmByPct(valueTemp, m_RelPowerValue[offset + i].Value, cnt, avType);
                        }

                        // don't use BluetoothResult_ErrorBits because minus bit error could be returned.
                        if (!double.IsNaN((double)m_mac.BluetoothResult_ErrorBits))
                        {
                            // Error bits are averaged as doubles and truncated back to int. For
                            // example, an average of 2.7 bits is stored as 2.
                            m_ErrorBits[offset + i].Value = (int)Averaging.DoAverage((double)m_mac.BluetoothResult_ErrorBits, (double)m_ErrorBits[offset + i].Value, cnt, avType);
                        }
                        if (!double.IsNaN(m_mac.BluetoothResult_BER))
                        {
                            m_BER[offset + i].Value = Averaging.DoAverage(m_mac.BluetoothResult_BER, m_BER[offset + i].Value, cnt, avType);
                        }
                        if (!double.IsNaN(m_mac.BluetoothResult_MaxRmsDEVM))
                        {
                            m_DEVMrms[offset + i].Value = Averaging.DoAverage(m_mac.BluetoothResult_MaxRmsDEVM, m_DEVMrms[offset + i].Value, cnt, avType);
                        }
                        if (!double.IsNaN(m_mac.BluetoothResult_MaxPeakDEVM))
                        {
                            m_DEVMpeak[offset + i].Value = Averaging.DoAverage(m_mac.BluetoothResult_MaxPeakDEVM, m_DEVMpeak[offset + i].Value, cnt, avType);
                        }
                        if (!double.IsNaN(m_mac.BluetoothResult_GuardInterval))
                        {
                            m_GuardInterval[offset + i].Value = Averaging.DoAverage(m_mac.BluetoothResult_GuardInterval, m_GuardInterval[offset + i].Value, cnt, avType);
                        }
                    }

                    // PCNT 99 instead of average
                    m_DEVM99Pc[m_CurrentBurst.Value].Value = m_mac.BluetoothResult_NinetyNinthPercentileDEVM;
                    // Written after the slot loop, with no averaging: the latest percentile and
                    // pass percentage for the burst.
                    m_DEVM99PassPc[m_CurrentBurst.Value].Value = m_mac.BluetoothResult_DEVM99PassPercent;
                }
                else
                {
                    // Raw branch for EDR fields. The sum here uses the matching entry rather than
                    // entry 0, which holds the same value.
                    for (int i = 0; i < (int)AverageResultIndex.NumAverageResultIndex; i++)
                    {
                        m_OffsetOmegaI[offset + i].Value = m_mac.BluetoothResult_HeaderFreqOffset;
                        m_OffsetOmegaO[offset + i].Value = ComputeOmegaO();
                        m_OffsetOmegaIPlusO[offset + i].Value = m_OffsetOmegaI[offset + i].Value + m_OffsetOmegaO[offset + i].Value;
                        m_GFSKAvgPower[offset + i].Value = m_mac.BluetoothResult_GFSKAvgPower;
                        m_DPSKAvgPower[offset + i].Value = m_mac.BluetoothResult_DPSKAvgPower;

                        if (double.IsNaN(m_mac.BluetoothResult_GFSKAvgPower) || double.IsNaN(m_mac.BluetoothResult_DPSKAvgPower))
                        {
                            m_RelPowerValue[offset + i].Value = double.NaN;
                        }
                        else
                        {
                            m_RelPowerValue[offset + i].Value = m_DPSKAvgPower[offset + i].Value - m_GFSKAvgPower[offset + i].Value;
                        }

                        // don't use MAC_Results_ErrorBits/BluetoothResult_BER because minus bit error could be returned at accumulation phase.
                        m_ErrorBits[offset + i].Value = m_mac.BluetoothResult_ErrorBits;
                        m_BER[offset + i].Value = m_mac.BluetoothResult_BER;
                        m_DEVMrms[offset + i].Value = m_mac.BluetoothResult_MaxRmsDEVM;
                        m_DEVMpeak[offset + i].Value = m_mac.BluetoothResult_MaxPeakDEVM;
                        m_GuardInterval[offset + i].Value = m_mac.BluetoothResult_GuardInterval;


                    }

                    // PCNT 99 instead of average
                    m_DEVM99Pc[m_CurrentBurst.Value].Value = m_mac.BluetoothResult_NinetyNinthPercentileDEVM;
                    m_DEVM99PassPc[m_CurrentBurst.Value].Value = m_mac.BluetoothResult_DEVM99PassPercent;
                }
            }
        }

        /// <summary>
        /// The three SCPI result arrays are built fresh on each read from the current burst's
        /// slots.
        /// </summary>
        public double[] ScpiIndex1Results
        {
            get { return GetScpiIndex1Result(); }
        }

        public double[] ScpiIndex6Results
        {
            get { return GetScpiIndex6Result(); }
        }

        public double[] ScpiIndex7Results
        {
            get { return GetScpiIndex7Result(); }
        }

        /// <summary>
        /// Detected packet type as a number. The Basic/LE and EDR branches throughout the class
        /// compare it with 16 and 32.
        /// </summary>
        public double PacketType
        {
            get
            {
                return (int)m_PacketType.Value;
            }
        }

        /// <summary>
        /// Builds a 27-entry summary from entry 0 of each slot block, the value chosen by
        /// UpdateforAvgType, followed by the packet ID and payload length. Entries of the other
        /// packet family are masked to NaN.
        /// </summary>
        private double[] GetScpiIndex1Result()
        {
            int offset = (int)AverageResultIndex.NumAverageResultIndex * m_CurrentBurst.Value;
            // The order is fixed: indices 0–12 hold Basic results, 13–23 hold EDR offsets, DEVM,
            // powers, BER and error bits, and 24–26 hold the guard interval, packet ID and length.
            double[] basicAndEdrArray = new double[]
  {
    m_AvgPower[offset].Value,       //Avg Pwr  dBm
    m_PeakPower[offset].Value,      //Peak Pwr dBm
    m_DeltaF1Avg[offset].Value,     //⎮ƒ1⎮ Avg Hz
    m_DeltaF2Avg[offset].Value,     //⎮ƒ2⎮

    m_MinDF1Max[offset].Value,      //Min ⎮ƒ1⎮ Max Hz   new
    m_MaxDF1Max[offset].Value,      //Max ⎮ƒ1⎮ Max Hz   new
    m_MinDF2Max[offset].Value,      //Min ⎮ƒ2⎮ Max Hz   new
    m_MaxDF2Max[offset].Value,      //Max ⎮ƒ2⎮ Max Hz   new

    m_DeltaF2Passes[offset].Value,  //⎮ƒ2⎮ Passes %    new
    m_DeltaF2F1Ratio[offset].Value, //⎮ƒ2⎮/⎮ƒ1⎮
    m_CarrierFreq[offset].Value,    //Carrier Freq Hz
    m_MaxDrift[offset].Value,       //Max Drift Hz
    m_MaxDriftRate[offset].Value,   //Max Drift Rate Hz

    m_OffsetOmegaI[offset].Value,   //Freq Offset ωi  Hz
    m_OffsetOmegaO[offset].Value,   //Freq Offset ωo  Hz
    m_OffsetOmegaIPlusO[offset].Value,   // Freq offset ωi+o  Hz

    m_DEVMrms[offset].Value,        //RMS Devm Pct Header
    m_DEVMpeak[offset].Value,       //Peak Devm Pct Header
    m_DEVM99Pc[m_CurrentBurst.Value].Value,   //99% Devm Pct Header
    m_GFSKAvgPower[offset].Value,   //GFSK Pwr dBm
    m_DPSKAvgPower[offset].Value,   //DPSK Pwr dBm
    m_RelPowerValue[offset].Value,  //Rel Pwr dB
    m_BER[offset].Value,            //BER P
    m_ErrorBits[offset].Value,      //Error Bits P
    m_GuardInterval[offset].Value,  //Guard sec

    (int)m_PacketType.Value,        //Packet ID

    m_PayloadLength[m_CurrentBurst.Value].Value   //Length
  };

            // For Basic/LE packets, indices 13–23 become NaN, and for EDR packets, indices 0–12
            // do. Indices 24–26 are outside both ranges and are always kept.
            for (int i = 0; i < basicAndEdrArray.Length; i++)
            {
                if ((int)m_PacketType.Value < 16  /*Basic*/ || (int)PacketType >= 32 /* LE */)
                {
                    if (i >= 13 && i <= 23)    // EDR values
                    {
                        basicAndEdrArray[i] = double.NaN;
                    }
                }
                else
                {
                    if (i >= 0 && i <= 12)    // Basic values
                    {
                        basicAndEdrArray[i] = double.NaN;
                    }
                }
            }

            return basicAndEdrArray;
        }

        /// <summary>
        /// Basic/LE detail array of 33 entries: packet ID, payload length, then the block's entries
        /// 1–3 for each field. The DF1 and DF2 max rows take entry 1 of the Max array and entry 2
        /// of the Min array. EDR packets get the shared NaN array instead.
        /// </summary>
        private double[] GetScpiIndex6Result()
        {
            double[] basicResultSummary;

            int offset = (int)AverageResultIndex.NumAverageResultIndex * m_CurrentBurst.Value;

            if ((int)m_PacketType.Value < 16 /*Basic*/ || (int)PacketType >= 32 /* LE */)
            {
                basicResultSummary = new double[]
                {
                    (int)m_PacketType.Value,   //Packet ID   new

                    //Avg Pwr  dBm
                    m_PayloadLength[m_CurrentBurst.Value].Value,    // Payload Length  new
                    m_AvgPower[offset + 1].Value,
                    m_AvgPower[offset + 2].Value,
                    m_AvgPower[offset + 3].Value,

                    //Peak Pwr dBm
                    m_PeakPower[offset + 1].Value,
                    m_PeakPower[offset + 2].Value,
                    m_PeakPower[offset + 3].Value,

                    //⎮ƒ1⎮ Avg Hz
                    m_DeltaF1Avg[offset + 1].Value,
                    m_DeltaF1Avg[offset + 2].Value,
                    m_DeltaF1Avg[offset + 3].Value,

                    //⎮ƒ2⎮  Avg Hz
                    m_DeltaF2Avg[offset + 1].Value,
                    m_DeltaF2Avg[offset + 2].Value,
                    m_DeltaF2Avg[offset + 3].Value,

                    //Max/Min ⎮ƒ1⎮  Max Hz
                    m_MaxDF1Max[offset+1].Value,
                    m_MinDF1Max[offset+2].Value,

                    //Max/Min ⎮ƒ2⎮   Max Hz
                    m_MaxDF2Max[offset + 1].Value,
                    m_MinDF2Max[offset + 2].Value,


                    //⎮ƒ2⎮ Passes %
                    m_DeltaF2Passes[offset+1].Value,
                    m_DeltaF2Passes[offset+2].Value,
                    m_DeltaF2Passes[offset+3].Value,

                    //⎮ƒ2⎮/⎮ƒ1⎮
                    m_DeltaF2F1Ratio[offset+1].Value,
                    m_DeltaF2F1Ratio[offset+2].Value,
                    m_DeltaF2F1Ratio[offset+3].Value,

                    //Carrier Freq Hz
                    m_CarrierFreq[offset+1].Value,
                    m_CarrierFreq[offset+2].Value,
                    m_CarrierFreq[offset+3].Value,

                    //Max Drift Hz
                    m_MaxDrift[offset+1].Value,
                    m_MaxDrift[offset+2].Value,
                    m_MaxDrift[offset+3].Value,

                    //Max Drift Rate Hz
                    m_MaxDriftRate[offset+1].Value,
                    m_MaxDriftRate[offset+2].Value,
                    m_MaxDriftRate[offset+3].Value
                };

                return basicResultSummary;
            }
            else
            {
                // Only the packet ID and payload length are refreshed in the shared array, while
                // the rest stays NaN from initialisation.
                m_basicNullArray[0] = (int)m_PacketType.Value;
                m_basicNullArray[1] = m_PayloadLength[m_CurrentBurst.Value].Value;

                return m_basicNullArray;
            }
        }

        /// <summary>
        /// EDR detail array of 37 entries: packet ID, payload length, the burst's 99% DEVM and pass
        /// percentage, then entries 1–3 of eleven slot arrays. Basic/LE packets get the shared NaN
        /// array with the same two header entries.
        /// </summary>
        private double[] GetScpiIndex7Result()
        {
            int offset = (int)AverageResultIndex.NumAverageResultIndex * m_CurrentBurst.Value;

            if ((int)m_PacketType.Value < 16 /*Basic*/ || (int)PacketType >= 32 /* LE */)
            {
                m_edrNullArray[0] = (int)m_PacketType.Value;
                m_edrNullArray[1] = m_PayloadLength[m_CurrentBurst.Value].Value;

                return m_edrNullArray;
            }
            else
            {
                // 2 + 2 + 11 × 3 = 37 entries, matching m_edrNullArray so both outcomes have the
                // same length.
                double[] edrResultSummary = new double[37]
                {
                    (int)m_PacketType.Value,   //Packet ID   new
                    m_PayloadLength[m_CurrentBurst.Value].Value,    // Payload Length  new

                    //99% Devm Pct Header
                    m_DEVM99Pc[m_CurrentBurst.Value].Value,
                    m_DEVM99PassPc[m_CurrentBurst.Value].Value,

                    //Freq Offset ωi  Hz
                    m_OffsetOmegaI[offset+1].Value,
                    m_OffsetOmegaI[offset+2].Value,
                    m_OffsetOmegaI[offset+3].Value,

                    //Freq Offset ωo  Hz
                    m_OffsetOmegaO[offset+1].Value,
                    m_OffsetOmegaO[offset+2].Value,
                    m_OffsetOmegaO[offset+3].Value,

                    // Freq offset ωi+o  Hz
                    m_OffsetOmegaIPlusO[offset+1].Value,
                    m_OffsetOmegaIPlusO[offset+2].Value,
                    m_OffsetOmegaIPlusO[offset+3].Value,

                    //RMS Devm Pct Header
                    m_DEVMrms[offset+1].Value,
                    m_DEVMrms[offset+2].Value,
                    m_DEVMrms[offset+3].Value,

                    //Peak Devm Pct Header
                    m_DEVMpeak[offset+1].Value,
                    m_DEVMpeak[offset+2].Value,
                    m_DEVMpeak[offset+3].Value,

                    //GFSK Pwr dBm
                    m_GFSKAvgPower[offset+1].Value,
                    m_GFSKAvgPower[offset+2].Value,
                    m_GFSKAvgPower[offset+3].Value,

                    //DPSK Pwr dBm
                    m_DPSKAvgPower[offset+1].Value,
                    m_DPSKAvgPower[offset+2].Value,
                    m_DPSKAvgPower[offset+3].Value,

                    //Rel Pwr dB
                    m_RelPowerValue[offset+1].Value,
                    m_RelPowerValue[offset+2].Value,
                    m_RelPowerValue[offset+3].Value,

                    //BER P
                    m_BER[offset+1].Value,
                    m_BER[offset+2].Value,
                    m_BER[offset+3].Value,

                    //Error Bits P
                    m_ErrorBits[offset+1].Value,
                    m_ErrorBits[offset+2].Value,
                    m_ErrorBits[offset+3].Value,

                    //Guard sec
                    m_GuardInterval[offset+1].Value,
                    m_GuardInterval[offset+2].Value,
                    m_GuardInterval[offset+3].Value
                };

                return edrResultSummary;
            }
        }

        /// <summary>
        /// Copies the slot chosen by the average type into entry 0 for the packet's own family,
        /// which is the entry GetScpiIndex1Result reads. The other family's entry 0 is left as
        /// DoAverage wrote it.
        /// </summary>
        public void UpdateforAvgType()
        {
            int offset = (int)AverageResultIndex.NumAverageResultIndex * m_CurrentBurst.Value;
            int typeOffset;    // Result of Max/Min/Avg..
            // Maximum and Minimum map to their slots, and any other average type shows the Average
            // slot.
            switch ((Averaging.AverageType)m_averageType.Value)
            {
                case Averaging.AverageType.Maximum:
                    typeOffset = (int)AverageResultIndex.Maximum;
                    break;
                case Averaging.AverageType.Minimum:
                    typeOffset = (int)AverageResultIndex.Minimum;
                    break;
                default:
                    typeOffset = (int)AverageResultIndex.Average;
                    break;
            }

            // Basic/LE packets copy the power, frequency, DF and drift fields.
            if ((int)PacketType < 16 || (int)PacketType >= 32)    // if Basic/LE
            {
                m_PeakPower[offset].Value = m_PeakPower[offset + typeOffset].Value;
                m_AvgPower[offset].Value = m_AvgPower[offset + typeOffset].Value;
                m_CarrierFreq[offset].Value = m_CarrierFreq[offset + typeOffset].Value;
                m_DeltaF1Avg[offset].Value = m_DeltaF1Avg[offset + typeOffset].Value;
                m_DeltaF2Avg[offset].Value = m_DeltaF2Avg[offset + typeOffset].Value;
                m_DeltaF2F1Ratio[offset].Value = m_DeltaF2F1Ratio[offset + typeOffset].Value;
                m_DeltaF2Passes[offset].Value = m_DeltaF2Passes[offset + typeOffset].Value;
                m_MaxDF1Max[offset].Value = m_MaxDF1Max[offset + typeOffset].Value;
                m_MaxDF2Max[offset].Value = m_MaxDF2Max[offset + typeOffset].Value;
                m_MinDF1Max[offset].Value = m_MinDF1Max[offset + typeOffset].Value;
                m_MinDF2Max[offset].Value = m_MinDF2Max[offset + typeOffset].Value;
                m_MaxDrift[offset].Value = m_MaxDrift[offset + typeOffset].Value;
                m_MaxDriftRate[offset].Value = m_MaxDriftRate[offset + typeOffset].Value;
            }
            else if ((int)PacketType < 32)    // EDR Packet type
            {
                // EDR packets copy offset, power, BER, error-bit, DEVM and guard fields. The 99%
                // DEVM values have one entry per burst and no slot to choose.
                m_OffsetOmegaI[offset].Value = m_OffsetOmegaI[offset + typeOffset].Value;
                m_OffsetOmegaO[offset].Value = m_OffsetOmegaO[offset + typeOffset].Value;
                m_OffsetOmegaIPlusO[offset].Value = m_OffsetOmegaIPlusO[offset + typeOffset].Value;
                m_GFSKAvgPower[offset].Value = m_GFSKAvgPower[offset + typeOffset].Value;
                m_DPSKAvgPower[offset].Value = m_DPSKAvgPower[offset + typeOffset].Value;
                m_RelPowerValue[offset].Value = m_RelPowerValue[offset + typeOffset].Value;
                m_ErrorBits[offset].Value = m_ErrorBits[offset + typeOffset].Value;
                m_BER[offset].Value = m_BER[offset + typeOffset].Value;
                m_DEVMrms[offset].Value = m_DEVMrms[offset + typeOffset].Value;
                m_DEVMpeak[offset].Value = m_DEVMpeak[offset + typeOffset].Value;
                m_GuardInterval[offset].Value = m_GuardInterval[offset + typeOffset].Value;
            }
        }

        /// <summary>
        /// Inclusive range check that writes a verdict and returns true only on failure. NaN gives
        /// NoTest and counts as a pass. For example, with limits −20 and +20, a value of 20 passes
        /// and 20.1 fails.
        /// </summary>
        private bool CompareRangeLimit(IDoubleParameter comparedParam, IDoubleParameter limitUpper, IDoubleParameter limitLower, IEnumParameter result)
        {
            bool testFail = false;

            if (double.IsNaN(comparedParam.Value))
            {
                result.Value = LimitTestResult.NoTest;
            }
            else if (comparedParam.Value <= limitUpper.Value && comparedParam.Value >= limitLower.Value)
            {
                result.Value = LimitTestResult.Pass;
            }
            else
            {
                result.Value = LimitTestResult.Fail;
                testFail = true;
            }
            return testFail;
        }

        /// <summary>
        /// Inclusive upper check against limit plus relativeValue. For example, a relative limit of
        /// 3 with relativeValue −10 gives a ceiling of −7, so −6 fails. NaN gives NoTest and no
        /// failure.
        /// </summary>
        private bool CompareUpperLimit(IDoubleParameter comparedParam, IDoubleParameter limit, IEnumParameter result, double relativeValue = 0)
        {
            bool testFail = false;

            if (double.IsNaN(comparedParam.Value))
            {
                result.Value = LimitTestResult.NoTest;
            }
            else if (comparedParam.Value <= limit.Value + relativeValue)
            {
                result.Value = LimitTestResult.Pass;
            }
            else
            {
                result.Value = LimitTestResult.Fail;
                testFail = true;
            }
            return testFail;
        }

        /// <summary>
        /// Inclusive lower check. A value equal to the limit passes, and NaN gives NoTest and no
        /// failure.
        /// </summary>
        private bool CompareLowerLimit(IDoubleParameter comparedParam, IDoubleParameter limit, IEnumParameter result)
        {
            bool testFail = false;

            if (double.IsNaN(comparedParam.Value))
            {
                result.Value = LimitTestResult.NoTest;
            }
            else if (comparedParam.Value >= limit.Value)
            {
                result.Value = LimitTestResult.Pass;

            }
            else
            {
                result.Value = LimitTestResult.Fail;
                testFail = true;
            }
            return testFail;
        }

        /// <summary>
        /// Checks the current burst's slots against the limits of its packet family. It sets each
        /// verdict enum and fail flag, then writes the overall result to "Calculate Climits Fail".
        /// </summary>
        public void LimitTest()
        {
            // Uses a block stride of 4 and the burst index read straight from the analysis object.
            int offset = 4 * m_mac.BluetoothResult_CurrentBurst;
            bool limitFail = false;

            // Test all parameters if Limit State is ON
            if (m_limitTestState.Value)
            {
                if ((int)PacketType < 16 || (int)PacketType >= 32)    // Basic/LE packets
                {
                    // The second and third block entries are each checked against the full range.
                    // The first check sets the flag and the second ORs into it, so either entry
                    // failing fails the group.
                    m_AvgPowerLimitFailStatus.Value = CompareRangeLimit(m_AvgPower[offset + 1], m_AvgPowerUpper, m_AvgPowerLower, m_AvgPowerTestUpper);
                    m_AvgPowerLimitFailStatus.Value |= CompareRangeLimit(m_AvgPower[offset + 2], m_AvgPowerUpper, m_AvgPowerLower, m_AvgPowerTestLower);
                    // LE peak power is limited relative to the block's fourth AvgPower entry.
                    // Basic peak power uses the absolute limit with no offset.
                    if ((int)PacketType >= 32)  // LE Packets
                    {
                        m_PeakPowerLimitFailStatus.Value = CompareUpperLimit(m_PeakPower[offset + 1], m_PeakPwrUpperRel, m_PeakPowerTestUpper, m_AvgPower[offset + 3].Value);
                    }
                    else        // Basic Packets
                    {
                        m_PeakPowerLimitFailStatus.Value = CompareUpperLimit(m_PeakPower[offset + 1], m_PeakPowerUpper, m_PeakPowerTestUpper, 0);
                    }
                    m_ICFTLimitFailStatus.Value = CompareRangeLimit(m_CarrierFreq[offset + 1], m_ICFTUpper, m_ICFTLower, m_ICFTTestUpper);
                    m_ICFTLimitFailStatus.Value |= CompareRangeLimit(m_CarrierFreq[offset + 2], m_ICFTUpper, m_ICFTLower, m_ICFTTestLower);
                    m_DF1AvgLimitFailStatus.Value = CompareRangeLimit(m_DeltaF1Avg[offset + 1], m_DF1AvgUpper, m_DF1AvgLower, m_DF1AvgTestUpper);
                    m_DF1AvgLimitFailStatus.Value |= CompareRangeLimit(m_DeltaF1Avg[offset + 2], m_DF1AvgUpper, m_DF1AvgLower, m_DF1AvgTestLower);
                    // DF2 max and the DF2/DF1 ratio have only lower limits, checked on the third
                    // entry alone.
                    m_DF2MaxLimitFailStatus.Value = CompareLowerLimit(m_MinDF2Max[offset + 2], m_DF2MaxLower, m_DF2MaxTestLower);
                    m_DF2DF1RatioLimitFailStatus.Value = CompareLowerLimit(m_DeltaF2F1Ratio[offset + 2], m_DF2DF1RatioLower, m_DF2DF1RatioTestLower);

                    if (m_DF2DF1RatioLimitFailStatus.Value ||
                        m_DF1AvgLimitFailStatus.Value ||
                        m_DF2MaxLimitFailStatus.Value)
                    {
                        m_ModCharLimitFailStatus.Value = true;
                    }
                    else
                    {
                        m_ModCharLimitFailStatus.Value = false;
                    }

                    // Drift limits are chosen by packet type: DH1, DH3, DH5 or the three LE AUX
                    // types. For any other type, the drift and drift rate flags keep the values
                    // from an earlier call.
                    if ((BTEnums.PacketTypeEnum)m_PacketType.Value == BTEnums.PacketTypeEnum.DH1)
                    {
                        m_FreqDriftLimitFailStatus.Value = CompareRangeLimit(m_MaxDrift[offset + 1], m_DH1DriftUpper, m_DH1DriftLower, m_DriftTestUpper);
                        m_FreqDriftLimitFailStatus.Value |= CompareRangeLimit(m_MaxDrift[offset + 2], m_DH1DriftUpper, m_DH1DriftLower, m_DriftTestLower);
                        m_DriftRateLimitFailStatus.Value = CompareRangeLimit(m_MaxDriftRate[offset + 1], m_DH1DriftRateUpper, m_DH1DriftRateLower, m_DriftRateTestUpper);
                        m_DriftRateLimitFailStatus.Value |= CompareRangeLimit(m_MaxDriftRate[offset + 2], m_DH1DriftRateUpper, m_DH1DriftRateLower, m_DriftRateTestLower);
                    }
                    else if ((BTEnums.PacketTypeEnum)m_PacketType.Value == BTEnums.PacketTypeEnum.DH3)
                    {
                        m_FreqDriftLimitFailStatus.Value = CompareRangeLimit(m_MaxDrift[offset + 1], m_DH3DriftUpper, m_DH3DriftLower, m_DriftTestUpper);
                        m_FreqDriftLimitFailStatus.Value |= CompareRangeLimit(m_MaxDrift[offset + 2], m_DH3DriftUpper, m_DH3DriftLower, m_DriftTestLower);
                        m_DriftRateLimitFailStatus.Value = CompareRangeLimit(m_MaxDriftRate[offset + 1], m_DH3DriftRateUpper, m_DH3DriftRateLower, m_DriftRateTestUpper);
                        m_DriftRateLimitFailStatus.Value |= CompareRangeLimit(m_MaxDriftRate[offset + 2], m_DH3DriftRateUpper, m_DH3DriftRateLower, m_DriftRateTestLower);
                    }
                    else if ((BTEnums.PacketTypeEnum)m_PacketType.Value == BTEnums.PacketTypeEnum.DH5)
                    {
                        m_FreqDriftLimitFailStatus.Value = CompareRangeLimit(m_MaxDrift[offset + 1], m_DH5DriftUpper, m_DH5DriftLower, m_DriftTestUpper);
                        m_FreqDriftLimitFailStatus.Value |= CompareRangeLimit(m_MaxDrift[offset + 2], m_DH5DriftUpper, m_DH5DriftLower, m_DriftTestLower);
                        m_DriftRateLimitFailStatus.Value = CompareRangeLimit(m_MaxDriftRate[offset + 1], m_DH5DriftRateUpper, m_DH5DriftRateLower, m_DriftRateTestUpper);
                        m_DriftRateLimitFailStatus.Value |= CompareRangeLimit(m_MaxDriftRate[offset + 2], m_DH5DriftRateUpper, m_DH5DriftRateLower, m_DriftRateTestLower);
                    }
                    else if ((BTEnums.PacketTypeEnum)m_PacketType.Value == BTEnums.PacketTypeEnum.AUX_CONNECT_REQ
                        || (BTEnums.PacketTypeEnum)m_PacketType.Value == BTEnums.PacketTypeEnum.AUX_ADV_IND
                        || (BTEnums.PacketTypeEnum)m_PacketType.Value == BTEnums.PacketTypeEnum.AUX_CONNECT_RSP)
                    {
                        // All three LE AUX types share the LE drift and drift rate limits.
                        m_FreqDriftLimitFailStatus.Value = CompareRangeLimit(m_MaxDrift[offset + 1], m_LEDriftUpper, m_LEDriftLower, m_DriftTestUpper);
                        m_FreqDriftLimitFailStatus.Value |= CompareRangeLimit(m_MaxDrift[offset + 2], m_LEDriftUpper, m_LEDriftLower, m_DriftTestLower);
                        m_DriftRateLimitFailStatus.Value = CompareRangeLimit(m_MaxDriftRate[offset + 1], m_LEDriftRateUpper, m_LEDriftRateLower, m_DriftRateTestUpper);
                        m_DriftRateLimitFailStatus.Value |= CompareRangeLimit(m_MaxDriftRate[offset + 2], m_LEDriftRateUpper, m_LEDriftRateLower, m_DriftRateTestLower);
                    }

                    if (m_FreqDriftLimitFailStatus.Value || m_DriftRateLimitFailStatus.Value)
                    {
                        m_CarrierDriftLimitFailStatus.Value = true;
                    }
                    else
                    {
                        m_CarrierDriftLimitFailStatus.Value = false;
                    }

                    // Overall Basic/LE failure is any of carrier drift, modulation, average power,
                    // peak power or initial carrier frequency tolerance failing.
                    limitFail = m_CarrierDriftLimitFailStatus.Value
                                || m_ModCharLimitFailStatus.Value
                                || m_AvgPowerLimitFailStatus.Value
                                || m_PeakPowerLimitFailStatus.Value
                                || m_ICFTLimitFailStatus.Value;
                }
                else            // EDR packets
                {
                    // The EDR path checks relative power and the three frequency offsets on the
                    // second and third entries, in the same way as the Basic/LE range checks.
                    m_RelPowerLimitFailStatus.Value = CompareRangeLimit(m_RelPowerValue[offset + 1], m_RelPowerUpper, m_RelPowerLower, m_RelPowerTestUpper);
                    m_RelPowerLimitFailStatus.Value |= CompareRangeLimit(m_RelPowerValue[offset + 2], m_RelPowerUpper, m_RelPowerLower, m_RelPowerTestLower);
                    m_FreqOffsetWILimitFailStatus.Value = CompareRangeLimit(m_OffsetOmegaI[offset + 1], m_FreqOffsetWIUpper, m_FreqOffsetWILower, m_FreqOffsetWITestUpper);
                    m_FreqOffsetWILimitFailStatus.Value |= CompareRangeLimit(m_OffsetOmegaI[offset + 2], m_FreqOffsetWIUpper, m_FreqOffsetWILower, m_FreqOffsetWITestLower);
                    m_FreqOffsetWOLimitFailStatus.Value = CompareRangeLimit(m_OffsetOmegaO[offset + 1], m_FreqOffsetWOUpper, m_FreqOffsetWOLower, m_FreqOffsetWOTestUpper);
                    m_FreqOffsetWOLimitFailStatus.Value |= CompareRangeLimit(m_OffsetOmegaO[offset + 2], m_FreqOffsetWOUpper, m_FreqOffsetWOLower, m_FreqOffsetWOTestLower);
                    m_TotalFreqLimitFailStatus.Value = CompareRangeLimit(m_OffsetOmegaIPlusO[offset + 1], m_TotalFreqOffsetUpper, m_TotalFreqOffsetLower, m_TotalFreqOffsetTestUpper);
                    m_TotalFreqLimitFailStatus.Value |= CompareRangeLimit(m_OffsetOmegaIPlusO[offset + 2], m_TotalFreqOffsetUpper, m_TotalFreqOffsetLower, m_TotalFreqOffsetTestLower);

                    // The 2-Mbit types listed here use DQPSK DEVM limits, and every other EDR type
                    // uses the D8PSK limits.
                    if ((BTEnums.PacketTypeEnum)m_PacketType.Value == BTEnums.PacketTypeEnum._2DH1
                        || (BTEnums.PacketTypeEnum)m_PacketType.Value == BTEnums.PacketTypeEnum._2DH3
                        || (BTEnums.PacketTypeEnum)m_PacketType.Value == BTEnums.PacketTypeEnum._2DH5
                        || (BTEnums.PacketTypeEnum)m_PacketType.Value == BTEnums.PacketTypeEnum._2EV3
                        || (BTEnums.PacketTypeEnum)m_PacketType.Value == BTEnums.PacketTypeEnum._2EV5)
                    {
                        m_RmsDevmLimitFailStatus.Value = CompareUpperLimit(m_DEVMrms[offset + 1], m_RmsDevmDQPSKUpper, m_RmsDevmTest);
                        m_PeakDevmLimitFailStatus.Value = CompareUpperLimit(m_DEVMpeak[offset + 1], m_PeakDevmDQPSKUpper, m_PeakDevmTest);
                        // 99% DEVM is checked from the burst's single entry. RMS and peak DEVM use
                        // the block's second entry.
                        m_Pcnt99DevmLimitFailStatus.Value = CompareUpperLimit(m_DEVM99Pc[m_CurrentBurst.Value], m_Pcnt99DevmDQPSKUpper, m_Pcnt99DevmTest);
                    }
                    else
                    {
                        m_RmsDevmLimitFailStatus.Value = CompareUpperLimit(m_DEVMrms[offset + 1], m_RmsDevmD8PSKUpper, m_RmsDevmTest);
                        m_PeakDevmLimitFailStatus.Value = CompareUpperLimit(m_DEVMpeak[offset + 1], m_PeakDevmD8PSKUpper, m_PeakDevmTest);
                        m_Pcnt99DevmLimitFailStatus.Value = CompareUpperLimit(m_DEVM99Pc[m_CurrentBurst.Value], m_Pcnt99DevmD8PSKUpper, m_Pcnt99DevmTest);
                    }

                    if (m_TotalFreqLimitFailStatus.Value || m_FreqOffsetWOLimitFailStatus.Value || m_FreqOffsetWILimitFailStatus.Value
                        || m_PeakDevmLimitFailStatus.Value || m_RmsDevmLimitFailStatus.Value || m_Pcnt99DevmLimitFailStatus.Value)
                    {
                        m_FDriftModCharLimitFailStatus.Value = true;
                    }
                    else
                    {
                        m_FDriftModCharLimitFailStatus.Value = false;
                    }

                    // Overall EDR failure is the combined offset and DEVM flag or relative power.
                    limitFail = m_FDriftModCharLimitFailStatus.Value || m_RelPowerLimitFailStatus.Value;
                }
            }
            else
            {
                // With limit testing off, every verdict shows NoTest and the overall result is
                // written as false. The individual fail flags are left unchanged.
                m_AvgPowerTestUpper.Value = LimitTestResult.NoTest;
                m_AvgPowerTestLower.Value = LimitTestResult.NoTest;
                m_PeakPowerTestUpper.Value = LimitTestResult.NoTest;
                m_ICFTTestUpper.Value = LimitTestResult.NoTest;
                m_ICFTTestLower.Value = LimitTestResult.NoTest;
                m_DF1AvgTestUpper.Value = LimitTestResult.NoTest;
                m_DF1AvgTestLower.Value = LimitTestResult.NoTest;
                m_DF2MaxTestLower.Value = LimitTestResult.NoTest;
                m_DF2DF1RatioTestLower.Value = LimitTestResult.NoTest;
                m_DriftTestUpper.Value = LimitTestResult.NoTest;
                m_DriftTestLower.Value = LimitTestResult.NoTest;
                m_DriftRateTestUpper.Value = LimitTestResult.NoTest;
                m_DriftRateTestLower.Value = LimitTestResult.NoTest;
                m_RelPowerTestUpper.Value = LimitTestResult.NoTest;
                m_RelPowerTestLower.Value = LimitTestResult.NoTest;
                m_FreqOffsetWITestUpper.Value = LimitTestResult.NoTest;
                m_FreqOffsetWITestLower.Value = LimitTestResult.NoTest;
                m_FreqOffsetWOTestUpper.Value = LimitTestResult.NoTest;
                m_FreqOffsetWOTestLower.Value = LimitTestResult.NoTest;
                m_TotalFreqOffsetTestUpper.Value = LimitTestResult.NoTest;
                m_TotalFreqOffsetTestLower.Value = LimitTestResult.NoTest;
                m_RmsDevmTest.Value = LimitTestResult.NoTest;
                m_PeakDevmTest.Value = LimitTestResult.NoTest;
                m_Pcnt99DevmTest.Value = LimitTestResult.NoTest;
            }

            (m_data["Calculate Climits Fail"] as IBooleanParameter).Value = limitFail;
        }

        /// <summary>
        /// Converts the raw envelope peak to a level as 10·log10(peak) + 10. For example, 0.01
        /// gives −20 + 10 = −10. A peak of zero or below, or NaN, leaves everything unchanged.
        /// </summary>
        private void UpdateTriggerLevel()
        {
            if (m_mac.MaxRfEnvPower > 0)
            {
                m_MaxRFEnvPower.Value = 10 * Math.Log10(m_mac.MaxRfEnvPower) + 10;
            }
            else
            {
                return;
            }

            double currPeakPower = m_MaxRFEnvPower.Value;
            // The 0.5 dB threshold keeps small pass-to-pass variations from moving the trigger.
            // With −10.0 stored, −10.4 is ignored and −10.6 is stored, then the RF burst trigger
            // is adjusted if it is in use.
            if (Math.Abs(currPeakPower - m_detectedPeakPower.Value) > 0.5)
            {
                m_detectedPeakPower.Value = currPeakPower;
                if (TriggerUtils.IsRfBurstRel(this.m_data))
                {
                    TriggerUtils.AdjustRfBurstRel(this.m_mac, this.m_data, currPeakPower);
                }
            }
        }

        /// <summary>
        /// Maps the analysis error status to questionable-integrity status bits. ERR_NONE clears
        /// the demod, sync, burst-not-found and settings bits. Each error case clears and then sets
        /// only its own bit, leaving the others, and a status not listed changes nothing.
        /// </summary>
        private void CheckBluetoothErrors()
        {
            switch (m_mac.BluetoothResult_ErrorStatus)
            {
                // Only this case clears bits without setting one, so an error bit stays set until
                // a pass reports no error.
                case BTEnums.ErrorStatus.ERR_NONE:
                    m_messageService.ClearStatusBit(StatusQuestionableIntegritySignal.DemodError);
                    m_messageService.ClearStatusBit(StatusQuestionableIntegritySignal.SyncError);
                    m_messageService.ClearStatusBit(StatusQuestionableIntegritySignal.BurstNotFound);
                    m_messageService.ClearStatusBit(StatusQuestionableIntegrity.SettingsAlert);
                    break;

                // Each error case clears its bit immediately before setting it, so the set call
                // always starts from a cleared bit carrying this pass's message.
                case BTEnums.ErrorStatus.ERR_EDR_SYNC_NOT_FOUND:
                    m_messageService.ClearStatusBit(StatusQuestionableIntegritySignal.SyncError);
                    m_messageService.SetStatusBit(StatusQuestionableIntegritySignal.SyncError, "EDR sync not found");
                    break;

                case BTEnums.ErrorStatus.ERR_NO_PKT_DETECTED:
                    m_messageService.ClearStatusBit(StatusQuestionableIntegritySignal.DemodError);
                    m_messageService.SetStatusBit(StatusQuestionableIntegritySignal.DemodError, "Invalid Packet Type");
                    break;

                case BTEnums.ErrorStatus.ERR_CF_DIV_BY_1M:
                    m_messageService.ClearStatusBit(StatusQuestionableIntegrity.SettingsAlert);
                    m_messageService.SetStatusBit(StatusQuestionableIntegrity.SettingsAlert, "CF Can't be devide by 1MHz");
                    break;

                // Four statuses set DemodError with the same "Acq time too short" message:
                // too-long payload, too-small channel number, not enough payload, and not enough
                // EDR sync words.
                case BTEnums.ErrorStatus.ERR_PAYLOAD_TOO_LONG:
                    m_messageService.ClearStatusBit(StatusQuestionableIntegritySignal.DemodError);
                    m_messageService.SetStatusBit(StatusQuestionableIntegritySignal.DemodError, "Acq time too short");
                    break;

                case BTEnums.ErrorStatus.ERR_CHANNEL_NUM_TOO_SMALL:
                    m_messageService.ClearStatusBit(StatusQuestionableIntegritySignal.DemodError);
                    m_messageService.SetStatusBit(StatusQuestionableIntegritySignal.DemodError, "Acq time too short");
                    break;

                case BTEnums.ErrorStatus.ERR_NOT_ENOUGH_PAYLOAD:
                    m_messageService.ClearStatusBit(StatusQuestionableIntegritySignal.DemodError);
                    m_messageService.SetStatusBit(StatusQuestionableIntegritySignal.DemodError, "Acq time too short");
                    break;

                // The two burst-not-found statuses set the BurstNotFound bit without a message
                // text.
                case BTEnums.ErrorStatus.ERR_LE_BURST_NOT_FOUND:
                    m_messageService.ClearStatusBit(StatusQuestionableIntegritySignal.BurstNotFound);
                    m_messageService.SetStatusBit(StatusQuestionableIntegritySignal.BurstNotFound);
                    break;

                case BTEnums.ErrorStatus.ERR_BURST_NOT_FOUND:
                    m_messageService.ClearStatusBit(StatusQuestionableIntegritySignal.BurstNotFound);
                    m_messageService.SetStatusBit(StatusQuestionableIntegritySignal.BurstNotFound);
                    break;

                case BTEnums.ErrorStatus.ERR_PREAMBLE_NOT_FOUND:
                    m_messageService.ClearStatusBit(StatusQuestionableIntegritySignal.SyncError);
                    m_messageService.SetStatusBit(StatusQuestionableIntegritySignal.SyncError, "Preamble not found");
                    break;

                // Both ERR_PACKET_TYPE_WRONG and ERR_NO_PKT_DETECTED raise DemodError, with
                // messages differing only in capitalisation.
                case BTEnums.ErrorStatus.ERR_PACKET_TYPE_WRONG:
                    m_messageService.ClearStatusBit(StatusQuestionableIntegritySignal.DemodError);
                    m_messageService.SetStatusBit(StatusQuestionableIntegritySignal.DemodError, "Invalid packet type");
                    break;

                case BTEnums.ErrorStatus.ERR_UNEXPECTED_PAYLOAD_DATA:   // EDR Payload Key error
                    m_messageService.ClearStatusBit(StatusQuestionableIntegritySignal.DemodError);
                    m_messageService.SetStatusBit(StatusQuestionableIntegritySignal.DemodError, "Unexpected Payload Data Pattern");
                    break;

                case BTEnums.ErrorStatus.ERR_NOT_ENOUGH_EDR_SYNC_WORD:
                    m_messageService.ClearStatusBit(StatusQuestionableIntegritySignal.DemodError);
                    m_messageService.SetStatusBit(StatusQuestionableIntegritySignal.DemodError, "Acq time too short");
                    break;
            }
        }
    }
}
