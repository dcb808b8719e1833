/*
 * Converts the results of a combined WCDMA measurement object (Rho, QPSK EVM and ACP, one record
 * per entry of its results table) into named parameters of a data dictionary: a flat scalar list,
 * per-slot statistics, averaged and peak-held values, pass/fail flags, code-domain lists and IQ
 * polar traces. The constructor binds every parameter through Initialize, then builds a fixed
 * interpolation impulse response from the Alpha parameter. PrepareResources allocates the
 * fixed-capacity trace buffers that the trace methods later resize and fill. For each Rho record,
 * Go has CalcCaptureTimeSummaryTrace reduce the slots into per-acquisition fields, has Average
 * fold those into the dictionary, and then reads the dictionary values back into the scalar list.
 * Values that cannot be measured are written as -999, and inactive slots get placeholders such as
 * 999 and 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Agilent.Common.MemoryManager;
using BriroDor.Dsp;
using BriroDor.MAC;
using BriroDor.Measurements;
using BriroDor.Measurements.WcdmaRho;
using BriroDor.Measurements.DemodMeasUtil;
using BriroDor.Measurements.Misc;
using BriroDor.Measurements.QpskEvm;
using BriroDor.Utils;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared.Utils;
using Common;

namespace BriroDor.Measurements.CombinedWcdma
{
    /// <summary>
    /// The per-slot arrays and the private *Slot fields are instance state.
    /// CalcCaptureTimeSummaryTrace writes them and Average reads them, so the two run as a pair for
    /// one record before the next record overwrites them. Every output goes into the data
    /// dictionary rather than being returned, and several methods select the results-table record
    /// through the FrequencyIndex parameter instead of taking it as an argument.
    /// </summary>
    public class ResultsGenerator
    {
        #region Constant

        /// <summary>
        /// -999 is the sentinel written wherever a result has no valid value: on a sync error, when
        /// a measurement is disabled, for mobile-station runs where base-station-only values do not
        /// apply, and in unused slots of the EVM offset vector. It is kept apart from the 999 and 0
        /// placeholders that CalcCaptureTimeSummaryTrace stores for inactive slots.
        /// </summary>
        private const int InvalidValueInt = -999;
        private const double InvalidValueDouble = -999;

        private const double DUMMY_TEST_RESULT = -1.0;

        #endregion

        #region private member
        /// <summary>
        /// Supplies every raw result read here: the per-record ResultsTable with its per-slot
        /// traces, the decision-point and raw IQ buffers, the code-domain vectors and the
        /// acquisition settings.
        /// </summary>
        private MAC.CombinedWcdma m_MacMeas;
        /// <summary>
        /// Both the source of the settings (limits, averaging, IQ polar options) and the
        /// destination of every result this class produces.
        /// </summary>
        private IDataDictionary m_data;
        private IMessageService m_messageService;

        /// <summary>
        /// A flat list of the selected scalar results of all records, built in Go. Each record's
        /// start position in it is stored in the EVM Vector parameter.
        /// </summary>
        private IListParameter m_ScalarResults1;

        private IIntParameter m_dpcchSlotFormatDetected;
        private IIntParameter m_prachPreambleSignatureDetected;
        /// List parameter of EVM Vector
        private IListParameter m_EvmVector;

        private IListParameter m_MagErrorVector;
        private IListParameter m_PhaseErrorVector;

        // List parameter of IQ Trace Vector
        private IListParameter m_IqTraceVector;
        /// List parameter of Pass/Fail List
        private IListParameter m_PassFailList;

        /// <summary>
        /// Each holds 1 when its limit check in CheckLimit fails and 0 when it passes, because they
        /// are set with Convert.ToInt32 of a "limit exceeded" flag.
        /// </summary>
        private IIntParameter m_RmsEvmPassFail;
        private IIntParameter m_PeakEvmPassFail;
        private IIntParameter m_RhoPassFail;
        private IIntParameter m_PeakCdePassFail;
        private IIntParameter m_FreqErrorPassFail;
        private IIntParameter m_CpichPowerPassFail;

        /// <summary>
        /// Holds five doubles per active channel: symbol rate, code index, I/Q part code, CDP in dB
        /// and CDE in dB, as assembled in CalcActiveChannelInfo.
        /// </summary>
        private IListParameter m_OvsfResultsVector;
        /// <summary>
        /// These single-slot lists are refreshed from the MAC vectors by CalcCodeDomain, which goes
        /// through the 512-element double staging buffers.
        /// </summary>
        private IListParameter m_SingleSlotCdpVector;
        private IListParameter m_SingleSlotSymbolWidth;
        private IListParameter m_SingleSlotActiveStates;

        private IListParameter m_RmsEvmVectorPerSlot;
        private IListParameter m_PeakCdeVectorPerSlot;
        private IListParameter m_FreqErrorVectorPerSlot;

        private IListParameter m_SlotCpichPowerVector;

        private IListParameter m_SlotAverageTotalPowerVector;

        /// <summary>
        /// These are the averaged results. Average writes them, either by combining with the
        /// previous value when averaging is active or by copying the current acquisition's slot
        /// mean.
        /// </summary>
        private IListParameter m_ScalarResults14;
        private IDoubleParameter m_RmsEvmAvg;
        private IDoubleParameter m_PeakEvmAvg;
        private IDoubleParameter m_MagErrorAvg;
        private IDoubleParameter m_PhaseErrorAvg;
        private IRelativeAmplitudeParameter m_IqOffsetAvg;
        private IFrequencyParameter m_FreqErrorAvg;
        private IDoubleParameter m_RhoResultAvg;
        private IRelativeAmplitudeParameter m_PeakCdeAvg;
        /// <summary>
        /// Despite its name, this receives the code index of the slot with the highest peak CDE
        /// (m_PeakCdeCodeIndexValue), not a channel count.
        /// </summary>
        private IIntParameter m_PeakCdeChNum;
        /// <summary>
        /// Integer parameter, so the fractional slot mean is truncated by the (int) casts in
        /// CalcCaptureTimeSummaryTrace and Average.
        /// </summary>
        private IIntParameter m_NumOfActiveChannelsAvg;
        private IDoubleParameter m_TimeOffsetAvg;
        private IRelativeAmplitudeParameter m_CpichPowerSlotAvg;
        private IAmplitudeParameter m_TotalPowerSlotAvg;
        /// <summary>
        /// Receives FirstPcgIndex of the meas-offset slot in CalcMeasOffsetMetricsValid, or -999 in
        /// CalcMeasOffsetMetricsInvalid.
        /// </summary>
        private IIntParameter m_FirstSlotNumber;

        /// <summary>
        /// These are the peak-held results. Average updates them with Maximum, Minimum or AbsMax
        /// combining depending on the quantity.
        /// </summary>
        private IListParameter m_ScalarResults15;
        private IDoubleParameter m_RmsEvmMax;
        private IDoubleParameter m_PeakEvmMax;
        private IDoubleParameter m_MagErrorMax;
        private IDoubleParameter m_PhaseErrorMax;
        private IRelativeAmplitudeParameter m_IqOffsetMax;
        private IFrequencyParameter m_FreqErrorMax;
        /// <summary>
        /// Holds the lowest rho rather than the highest, because lower rho is the worse result. It
        /// is fed by MathUtilities.Min over the slots and combined with AverageType.Minimum.
        /// </summary>
        private IDoubleParameter m_RhoResultMax;
        private IRelativeAmplitudeParameter m_PeakCdeMax;
        private IDoubleParameter m_TimeOffsetMax;
        private IRelativeAmplitudeParameter m_CpichPowerSlotMax;
        private IAmplitudeParameter m_TotalPowerSlotMax;
        /// <summary>
        /// These four are bound with SafeGet instead of DDUtil.NullCheck. Go scales the two
        /// averaged ones by the impedance correction factor before listing them.
        /// </summary>
        private IDoubleParameter m_IOffsetAvg;
        private IDoubleParameter m_IOffsetMax;
        private IDoubleParameter m_QOffsetAvg;
        private IDoubleParameter m_QOffsetMax;


        /// Boolean parameter of Average State
        private IBooleanParameter m_averageState;
        /// Integer parameter of Average Counter
        private IIntParameter m_averageCounter;
        /// Integer Parameter of Meas Offset
        private IIntParameter m_MeasOffset;
        /// Integer Parameter of Meas Offset Last Look
        private IIntParameter m_MeasOffsetLastLook;
        /// Frequency parameter of Chip Rate
        private IFrequencyParameter m_ChipRate;
        /// Double parameter of RMS EVM Limit
        private IDoubleParameter m_RmsEvmLimit;
        /// Double parameter of Peak EVM Limit
        private IDoubleParameter m_PeakEvmLimit;
        /// Double parameter of Rho (Composite) Limit
        private IDoubleParameter m_RhoLimit;
        /// RelativeAmplitude parameter of Peak Code Domain Error Limit
        private IRelativeAmplitudeParameter m_PeakCdeLimit;
        /// Frequency parameter of Frequency Error Limit
        private IFrequencyParameter m_FrequencyErrorLimit;
        /// RelativeAmplitude parameter of CPICH Reference Power
        private IRelativeAmplitudeParameter m_CpichReference;
        /// RelativeAmplitude parameter of CPICH Tolerance
        private IRelativeAmplitudeParameter m_CpichTolerance;
        /// Boolean parameter of EVM Result I/Q Offset
        private IBooleanParameter m_EvmResultIqOffset;
        /// RelativeAmplitude parameter of Active Set Threshold
        private IRelativeAmplitudeParameter m_ActiveSetThreshold;
        /// Boolean Parameter of Active Set Threshold Auto
        private IBooleanParameter m_ActiveSetThresholdAuto;
        /// Boolean parameter of DTX/Burst Detect
        private IBooleanParameter m_DtxBurstDetect;
 
        /// <summary>
        /// Integer parameter of Frequency Index
        /// </summary>
        private IIntParameter m_FrequencyIndex;

        #endregion


        #region conversion real data varibles
        /// <summary>
        /// Double array of firstPcgIndex.
        /// </summary>
        private double[] firstPcgIndexSlot;

        /// <summary>
        /// Double array of rms evm.
        /// </summary>
        private double[] slotRmsEvm;
        /// <summary>
        /// Double array of peak evm.
        /// </summary>
        private double[] slotPeakEvm;
        /// <summary>
        /// These parallel arrays all have one entry per slot and are reallocated together when the
        /// slot count changes. For each slot they hold the peak CDE code level, code index, I/Q
        /// part as text and as a number, and the dB value.
        /// </summary>
        private int[] slotPeakCdeCodeLevel;
        private int[] slotPeakCdeCodeIndex;
        /// <summary>
        /// Holds "I", "Q" or an empty string, as produced by ConvertIqPartMACEnumToString. Inactive
        /// slots also get an empty string.
        /// </summary>
        private string[] slotPeakCdeIqPart;
        private double[] slotPeakCdeIqPartDouble;
        private double[] slotPeakCdeValue;

        /// <summary>
        /// Double array of PeakCdeVectorPerSlot.each slot has four results, the four results are spread factor, code index,
        /// IQ part and value.
        /// </summary>
        private double[] slotPeakCde;

        /// <summary>
        /// Holds the RMS frequency error per slot. Inactive slots hold 999.
        /// </summary>
        private double[] freqError;

        /// <summary>
        /// Stored as double so that it can pass through CalcMeanInActiveSlots and
        /// MathUtilities.Max. It is truncated back to int afterwards.
        /// </summary>
        private double[] numActiveChannels;

        /// <summary>
        /// Double array of Rho
        /// </summary>
        private double[] rho;
        /// <summary>
        /// Double array of RMS magnitude error.
        /// </summary>
        private double[] slotRmsMagError;
        /// <summary>
        /// Double array of RMS phase error.
        /// </summary>
        private double[] slotRmsPhaseError;
        /// <summary>
        /// Double array of I/Q offset.
        /// </summary>
        private double[] iqOffset;
        /// <summary>
        /// Double array of TimeOffset.
        /// </summary>
        private double[] timeOffset;

        /// <summary>
        /// Holds the peak active-channel CDE per slot, converted to dB, with its code level, index
        /// and I/Q part. Inactive slots hold 0 and an empty string.
        /// </summary>
        private double[] slotPeakActiveCde;
        private int[] slotPeakActiveCdeLevel;
        private int[] slotPeakActiveCdeIndex;
        private string[] slotPeakActiveCdeIqPart;
        private double[] slotPeakActiveCdeIqPartDouble;
        /// <summary>
        /// Base-station active slots take SlotCpichPower from the record. Mobile active slots hold
        /// -999, and inactive slots hold 999.
        /// </summary>
        private double[] slotCpichPower;
        private double[] slotTotalPower;
        private double[] slotIOffset;
        private double[] slotQOffset;

        /// <summary>
        /// DOuble parameter of RmsEvmAvgSlot
        /// </summary>
        private double m_RmsEvmAvgSlot;

        /// <summary>
        /// DOuble parameter of RmsEvmMaxSlot
        /// </summary>
        private double m_RmsEvmMaxSlot;

        /// <summary>
        /// DOuble parameter of PeakEvmAvgSlot
        /// </summary>        
        private double m_PeakEvmAvgSlot;
        /// <summary>
        /// DOuble parameter of PeakEvmMaxSlot
        /// </summary>        
        private double m_PeakEvmMaxSlot;

        /// <summary>
        /// DOuble parameter of PeakCdeAvgSlot
        /// </summary>        
        private double m_PeakCdeAvgSlot;
        /// <summary>
        /// DOuble parameter of PeakCdeMaxSlot
        /// </summary>        
        private double m_PeakCdeMaxSlot;
        /// <summary>
        /// These are the code level and index of the first slot reaching this acquisition's peak
        /// CDE. Average copies them to the dictionary whenever the peak it publishes equals this
        /// acquisition's peak.
        /// </summary>
        private int m_PeakCdeCodeLevelValue;
        private int m_PeakCdeCodeIndexValue;

        /// <summary>
        /// These are the per-acquisition mean and peak of the peak active-channel CDE in dB, plus
        /// the code identifiers of the slot that produced the peak.
        /// </summary>
        private double m_PeakActiveCdeAvgSlot;
        private double m_PeakActiveCdeMaxSlot;
        private int m_PeakActiveCdeCodeLevelSlot;
        private int m_PeakActiveCdeCodeIndexSlot;

        /// <summary>
        /// DOuble parameter of FreqErrorAvgSlot
        /// </summary>        
        private double m_FreqErrorAvgSlot;
        /// <summary>
        /// DOuble parameter of FreqErrorMaxSlot
        /// </summary>        
        private double m_FreqErrorMaxSlot;

        /// <summary>
        /// Despite the Max suffix, this is the minimum rho across slots (see m_RhoResultMax).
        /// </summary>
        private double m_RhoAvgSlot;
        private double m_RhoMaxSlot;

        /// <summary>
        /// DOuble parameter of MagErrorAvgSlot
        /// </summary>        
        private double m_MagErrorAvgSlot;
        /// <summary>
        /// DOuble parameter of MagErrorMaxSlot
        /// </summary>        
        private double m_MagErrorMaxSlot;

        /// <summary>
        /// DOuble parameter of PhaseErrorAvgSlot
        /// </summary>        
        private double m_PhaseErrorAvgSlot;
        /// <summary>
        /// DOuble parameter of PhaseErrorMaxSlot
        /// </summary>        
        private double m_PhaseErrorMaxSlot;

        /// <summary>
        /// Both are -999 when the run is not a base-station run, which makes the CPICH average and
        /// peak parameters -999 as well.
        /// </summary>
        private double m_CpichAvgSlot;
        private double m_CpichMaxSlot;

        private double m_TotalPowerAvgSlot;
        private double m_TotalPowerMaxSlot;

        /// <summary>
        /// The mean and peak active-channel counts are truncated to int when assigned.
        /// </summary>
        private int m_NumOfActiveChannelsAvgSlot;
        private int m_NumOfActiveChannelsMaxSlot;

        private double m_IqOffsetAvgSlot;
        private double m_IqOffsetMaxSlot;

        private double m_TimeOffsetAvgSlot;
        private double m_TimeOffsetMaxSlot;

        private double m_IOffsetAvgSlot;
        private double m_IOffsetMaxSlot;
        private double m_QOffsetAvgSlot;
        private double m_QOffsetMaxSlot;

        /// <summary>
        /// Go sets this for each Rho record: true when the record has no active slots and false
        /// otherwise, so after Go it reflects the last Rho record processed. CalcMeasOffsetMetrics
        /// uses it to choose between the valid and invalid meas-offset paths.
        /// </summary>
        private bool m_isSyncError;
        private bool m_isAborted;
        #endregion

        #region New: Meas Offset
        /// <summary>
        /// These are the per-slot peak CDE lists and meas-offset results, taken from the single
        /// slot selected by the Meas Offset parameter.
        /// </summary>
        private IListParameter m_SlotPeakCdeCodeLevel;
        private IListParameter m_SlotPeakCdeCodeIndex;
        private IListParameter m_SlotPeakCdeIqPart;
        private IListParameter m_SlotPeakCdeValue;
        /// <summary>
        /// Written from the record's IsActiveSlotVr and immediately read back as bool[] to drive
        /// the active-slot means.
        /// </summary>
        private IListParameter m_ActiveSlotFlagVector;

        private IIntParameter m_PeakCdeCodeLevel;
        private IStringParameter m_PeakCdeCodeIq;

        private IRelativeAmplitudeParameter m_PeakActiveCdeAvg;
        private IRelativeAmplitudeParameter m_PeakActiveCdeMax;
        private IIntParameter m_PeakActiveCdeCodeLevel;
        private IIntParameter m_PeakActiveCdeCodeIndex;
        private IStringParameter m_PeakActiveCdeIqPart;
        private IIntParameter m_NumOfActiveChannelsMax;
        private IListParameter m_FirstPcgIndexVectorSlot;

        private IListParameter m_MagErrorVectorPerSlot;
        private IListParameter m_PhaseErrorVectorPerSlot;

        /// <summary>
        /// These are the meas-offset scalars. CalcMeasOffsetMetricsValid fills them from one slot,
        /// CalcQpskEvmResults from the record's QPSK EVM values, and CalcMeasOffsetMetricsInvalid
        /// sets them to -999 or empty.
        /// </summary>
        private IDoubleParameter m_RhoMeasOffset;
        private IDoubleParameter m_RmsEvmMeasOffset;
        private IDoubleParameter m_PeakEvmMeasOffset;
        private IFrequencyParameter m_FreqErrorMeasOffset;
        private IRelativeAmplitudeParameter m_CpichPowerMeasOffset;
        private IAmplitudeParameter m_TotalPowerMeasOffset;
        private IDoubleParameter m_MagErrorMeasOffset;
        private IDoubleParameter m_PhaseErrorMeasOffset;
        private IRelativeAmplitudeParameter m_IqOffsetMeasOffset;
        private IDoubleParameter m_TimeOffsetMeasOffset;
        private IIntParameter m_NumOfActiveChannelsMeasOffset;
        private IIntParameter m_PreambleSignatureResult;

        private IRelativeAmplitudeParameter m_PeakCdeMeasOffset;
        private IIntParameter m_PeakCdeCodeLevelMeasOffset;
        private IIntParameter m_PeakCdeCodeIndexMeasOffset;
        private IStringParameter m_PeakCdeIqPartMeasOffset;
        private IRelativeAmplitudeParameter m_PeakActiveCdeMeasOffset;
        private IIntParameter m_PeakActiveCdeCodeLevelMeasOffset;
        private IIntParameter m_PeakActiveCdeCodeIndexMeasOffset;
        private IStringParameter m_PeakActiveCdeIqPartMeasOffset;
        /// <summary>
        /// These take the unnormalized PSCH and SSCH powers of the meas-offset slot on base-station
        /// runs, and -999 otherwise.
        /// </summary>
        private IAmplitudeParameter m_PschAvgPower;
        private IAmplitudeParameter m_SschAvgPower;

        private IListParameter m_IPolarVector;

        private IListParameter m_QPolarVector;

        private IListParameter m_IFullPolarVector;

        private IListParameter m_QFullPolarVector;

        private IListParameter m_SingleSlotSymbolRate;

        /// <summary>
        /// True when any check in CheckLimit fails.
        /// </summary>
        private IBooleanParameter m_PassFail;
        /// <summary>
        /// These three lists hold the meas-offset, average and peak limit flags in the order RMS
        /// EVM, Peak EVM, Rho, Peak CDE, Frequency Error, CPICH. The meas-offset list has a seventh
        /// entry for the peak active CDE.
        /// </summary>
        private IListParameter m_PassFailListMeasOffset;
        private IListParameter m_PassFailListAverage;
        private IListParameter m_PassFailListPeak;
        #endregion

        /// <summary>
        /// These are the IQ polar window settings. ChipOffset and IqChips count input points, and
        /// are multiplied by 8 when Interpolation is on because each input point then becomes 8
        /// output points.
        /// </summary>
        private IIntParameter m_ChipOffset;
        private IIntParameter m_IqChips;
        private IBooleanParameter m_Interpolation;
        private IBooleanParameter m_FortyfiveDegRot;
        private IBooleanParameter m_FullVector;
        /// <summary>
        /// Read only by GetImpulseResponse, which the constructor calls once. Changing Alpha later
        /// does not change m_ImpulseResponse.
        /// </summary>
        private IDoubleParameter m_Alpha;
        /// <summary>
        /// Holds 97 taps built at construction; tap 48 is the centre. InterpolatedTrace indexes it
        /// for the 8x IQ interpolation.
        /// </summary>
        private readonly double[] m_ImpulseResponse;

        //RF Env
        private ArraySegmentEx<float> m_inactiveChipTrace = new ArraySegmentEx<float>();
        #region PreAllocate and AllocateAsNeeded array
        /// <summary>
        /// Holds decision points interleaved as I, Q pairs, so its length is twice the number of
        /// points. PrepareResources gives it a capacity of 5120 floats.
        /// </summary>
        private ArraySegmentEx<float> m_iqTrace = new ArraySegmentEx<float>();

        /// <summary>
        /// These chip-level EVM and error buffers get capacity in PrepareResources and are then set
        /// to length 0.
        /// </summary>
        private ArraySegmentEx<float> m_chipEvm = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_chipMagError = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_chipPhaseError = new ArraySegmentEx<float>();

        // IQ Polar
        private ArraySegmentEx<float> m_iqTraceInterpolatedPartial = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_iPartialTrace = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_qPartialTrace = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_iqTraceInterpolatedFull = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_iFullTrace = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_qFullTrace = new ArraySegmentEx<float>();

        // For IQ Polar
        private ArraySegmentEx<double> m_chipEvm_Copy = new ArraySegmentEx<double>();
        /// <summary>
        /// These are double-precision staging buffers. Each is passed as the second argument of
        /// ListValueUtil.CopyAndGetSAListValue when its float counterpart is published, so its
        /// capacity must cover that trace.
        /// </summary>
        private ArraySegmentEx<double> m_chipMagError_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_chipPhaseError_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_iqTrace_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_iPartialTrace_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_qPartialTrace_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_iFullTrace_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_qFullTrace_Copy = new ArraySegmentEx<double>();
        #endregion
        #region oldArrayManger
        /// <summary>
        /// These are staging buffers for the single-slot code-domain vectors copied in
        /// CalcCodeDomain, 512 entries each.
        /// </summary>
        private ArraySegmentEx<double> m_CodeDomainPowerVr_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_SymbolRateVr_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_ActiveStateVr_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_CodeDomainErrorVr_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_SymbolWidthVr_Copy = new ArraySegmentEx<double>();
        // For ACP
        private ArraySegmentEx<double> m_spectrumTrace = new ArraySegmentEx<double>();

        // For RF Env
        private ArraySegmentEx<float> m_rfEnvelopeTrace = new ArraySegmentEx<float>();
        #endregion

        #region AllocatedMems

        /// <summary>
        /// Supplied by the caller. PrepareResources takes every fixed-capacity segment used by this
        /// class from these two managers.
        /// </summary>
        private MemoryManager.ArrayManager<double> _arrayManagerDouble;
        private MemoryManager.ArrayManager<float> _arrayManagerFloat;

        #endregion

        /// <summary>
        /// These hold the I/Q part text of the peak CDE and peak active-CDE slots. They start empty
        /// and are reset to empty when CalcCaptureTimeSummaryTrace cannot locate the peak slot.
        /// </summary>
        private string m_PeakCdeCodeIqValue = string.Empty;
        private string m_PeakActiveCdeCodeIqValue = string.Empty;


        /// <summary>
        /// Initialize must run before GetImpulseResponse because the impulse response reads
        /// m_Alpha, which Initialize binds. The result is stored in a readonly field, so the taps
        /// are fixed for the lifetime of the object.
        /// </summary>
        public ResultsGenerator(MAC.CombinedWcdma macMeas,
            IDataDictionary data,
            IMessageService messageService,
            MemoryManager.ArrayManager<double> arrayManagerDouble,
            MemoryManager.ArrayManager<float> arrayManagerFloat)
        {
            m_MacMeas = macMeas;
            m_data = data;
            m_messageService = messageService;
            _arrayManagerDouble = arrayManagerDouble;
            _arrayManagerFloat = arrayManagerFloat;

            Initialize();
            m_ImpulseResponse = GetImpulseResponse();
        }

        /// <summary>
        /// Binds each dictionary entry once by name and keeps the typed reference. An entry of a
        /// different type makes the explicit cast throw InvalidCastException. Every other method
        /// dereferences these fields, so this must have run first. The constructor does that, and a
        /// later call rebinds all fields.
        /// </summary>
        public void Initialize()
        {
            m_averageState = (IBooleanParameter)DDUtil.NullCheck(m_data, "Average State");
            m_averageCounter = (IIntParameter)DDUtil.NullCheck(m_data, "Average Counter");
            m_MeasOffset = (IIntParameter)DDUtil.NullCheck(m_data, "Meas Offset");
            m_MeasOffsetLastLook = (IIntParameter)DDUtil.NullCheck(m_data, "Meas Offset Last Look");
            m_ChipRate = (IFrequencyParameter)DDUtil.NullCheck(m_data, "Chip Rate");
            m_MeasOffset = (IIntParameter)DDUtil.NullCheck(m_data, "Meas Offset");
            m_RmsEvmLimit = (IDoubleParameter)DDUtil.NullCheck(m_data, "RMS EVM Limit");
            m_PeakEvmLimit = (IDoubleParameter)DDUtil.NullCheck(m_data, "Peak EVM Limit");
            m_RhoLimit = (IDoubleParameter)DDUtil.NullCheck(m_data, "Rho (Composite) Limit");
            m_PeakCdeLimit = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_data, "Peak CDE Limit");
            m_FrequencyErrorLimit = (IFrequencyParameter)
                DDUtil.NullCheck(m_data, "Frequency Error Limit");
            m_CpichReference = (IRelativeAmplitudeParameter)
                DDUtil.NullCheck(m_data, "CPICH Reference Power");
            m_CpichTolerance = (IRelativeAmplitudeParameter)
                DDUtil.NullCheck(m_data, "CPICH Tolerance");
            m_EvmResultIqOffset = (IBooleanParameter)
                DDUtil.NullCheck(m_data, "EVM Result I/Q Offset Limit");
            m_ActiveSetThreshold = (IRelativeAmplitudeParameter)
                DDUtil.NullCheck(m_data, "Active Set Threshold");
            m_ActiveSetThresholdAuto = (IBooleanParameter)
                DDUtil.NullCheck(m_data, "Active Set Threshold Auto");
            m_DtxBurstDetect = (IBooleanParameter)
                DDUtil.NullCheck(m_data, "DTX/Burst Detect");
            // This index selects the ResultsTable record used by the meas-offset, QPSK EVM, ACP
            // and code-domain lookups. Go instead walks every record.
            this.m_FrequencyIndex = m_data.SafeGet<IIntParameter>("FrequencyIndex");

            m_ScalarResults1 = (IListParameter)DDUtil.NullCheck(m_data, "Scalar Results n=1");
            m_dpcchSlotFormatDetected = (IIntParameter)DDUtil.NullCheck(m_data, "Dpcch Slot Format Detected");
            m_prachPreambleSignatureDetected = (IIntParameter)DDUtil.NullCheck(m_data, "Prach Preamble Signature Detected");
            m_EvmVector = (IListParameter)DDUtil.NullCheck(m_data, "EVM Vector");
            m_MagErrorVector = (IListParameter)DDUtil.NullCheck(m_data, "Mag Error Vector");
            m_PhaseErrorVector = (IListParameter)DDUtil.NullCheck(m_data, "Phase Error Vector");
            m_IqTraceVector = (IListParameter)DDUtil.NullCheck(m_data, "IQ Trace Vector");
            m_PassFailList = (IListParameter)DDUtil.NullCheck(m_data, "Pass/Fail List");

            m_RmsEvmPassFail = (IIntParameter)DDUtil.NullCheck(m_data, "RMS EVM Pass/Fail Result");
            m_PeakEvmPassFail = (IIntParameter)DDUtil.NullCheck(m_data, "Peak EVM Pass/Fail Result");
            m_RhoPassFail = (IIntParameter)DDUtil.NullCheck(m_data, "Rho Pass Fail");
            m_PeakCdePassFail = (IIntParameter)DDUtil.NullCheck(m_data, "Peak CDE Pass/Fail");
            m_FreqErrorPassFail = (IIntParameter)DDUtil.NullCheck(m_data, "Frequency Error Pass/Fail");
            m_CpichPowerPassFail = (IIntParameter)DDUtil.NullCheck(m_data, "CPICH Power over a Frame Pass/Fail");

            m_OvsfResultsVector = (IListParameter)DDUtil.NullCheck(m_data, "OVSF Results Vector");
            m_SingleSlotCdpVector = (IListParameter)DDUtil.NullCheck(m_data, "CDP Vector of Single Slot");//CodeDomainPowerVr = Code Domain Power over the Single Slot
            m_SingleSlotSymbolWidth = (IListParameter)DDUtil.NullCheck(m_data, "Symbol Width of Single Slot");//SymbolWidthVr = Symbol Width of the Single Slot
            m_SingleSlotActiveStates = (IListParameter)DDUtil.NullCheck(m_data, "Active State of Single Slot");//ActiveStateVr = Active State of the Single Slot

            m_RmsEvmVectorPerSlot = (IListParameter)DDUtil.NullCheck(m_data, "RMS EVM Vector per Slot");
            m_PeakCdeVectorPerSlot = (IListParameter)DDUtil.NullCheck(m_data, "Peak CDE All Info Trace Vector");//new name for CODE BLOCK:CodeDomainErrorVr 
            m_FreqErrorVectorPerSlot = (IListParameter)DDUtil.NullCheck(m_data, "Frequency Error per Slot");
            m_SlotCpichPowerVector = (IListParameter)DDUtil.NullCheck(m_data, "Slot CPICH Power Vector");
            m_SlotAverageTotalPowerVector = (IListParameter)DDUtil.NullCheck(m_data, "Slot Average Total Power Vector");

            m_ScalarResults14 = (IListParameter)DDUtil.NullCheck(m_data, "Scalar Results n=14");
            m_RmsEvmAvg = (IDoubleParameter)DDUtil.NullCheck(m_data, "RMS EVM Avg");
            m_PeakEvmAvg = (IDoubleParameter)DDUtil.NullCheck(m_data, "Peak EVM Avg");
            m_MagErrorAvg = (IDoubleParameter)DDUtil.NullCheck(m_data, "Mag Error Avg");
            m_PhaseErrorAvg = (IDoubleParameter)DDUtil.NullCheck(m_data, "Phase Error Avg");
            m_IqOffsetAvg = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_data, "I/Q Offset");
            m_FreqErrorAvg = (IFrequencyParameter)DDUtil.NullCheck(m_data, "Frequency Error Avg");
            m_RhoResultAvg = (IDoubleParameter)DDUtil.NullCheck(m_data, "Rho Result Avg");
            m_PeakCdeAvg = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_data, "Peak Cde Result Avg");
            m_PeakCdeChNum = (IIntParameter)DDUtil.NullCheck(m_data, "Peak Cde Channel Number");
            m_NumOfActiveChannelsAvg = (IIntParameter)DDUtil.NullCheck(m_data, "Number of Active Channels Averaged");
            m_TimeOffsetAvg = (IDoubleParameter)DDUtil.NullCheck(m_data, "Time Offset Result");
            m_CpichPowerSlotAvg = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_data, "CPICH Power over a Slot");
            m_TotalPowerSlotAvg = (IAmplitudeParameter)DDUtil.NullCheck(m_data, "Total Power over a Slot");
            m_FirstSlotNumber = (IIntParameter)DDUtil.NullCheck(m_data, "First Slot Number");

            m_ScalarResults15 = (IListParameter)DDUtil.NullCheck(m_data, "Scalar Results n=15");
            m_RmsEvmMax = (IDoubleParameter)DDUtil.NullCheck(m_data, "RMS EVM Max");
            m_PeakEvmMax = (IDoubleParameter)DDUtil.NullCheck(m_data, "Peak EVM PeakHold Max");
            m_MagErrorMax = (IDoubleParameter)DDUtil.NullCheck(m_data, "Mag Error Max");
            m_PhaseErrorMax = (IDoubleParameter)DDUtil.NullCheck(m_data, "Phase Error Max");
            m_IqOffsetMax = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_data, "I/Q Offset Max");
            m_FreqErrorMax = (IFrequencyParameter)DDUtil.NullCheck(m_data, "Frequency Error Max");
            m_RhoResultMax = (IDoubleParameter)DDUtil.NullCheck(m_data, "Rho Result Max");
            m_PeakCdeMax = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_data, "Peak Cde Result Max");
            m_TimeOffsetMax = (IDoubleParameter)DDUtil.NullCheck(m_data, "Time Offset Result Max");
            m_CpichPowerSlotMax = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_data, "CPICH Power over a Slot Max");
            m_TotalPowerSlotMax = (IAmplitudeParameter)DDUtil.NullCheck(m_data, "Total Power over a Slot Max");
            this.m_IOffsetAvg = m_data.SafeGet<IDoubleParameter>("I Offset");
            this.m_IOffsetMax = m_data.SafeGet<IDoubleParameter>("I Offset Max");
            this.m_QOffsetAvg = m_data.SafeGet<IDoubleParameter>("Q Offset");
            this.m_QOffsetMax = m_data.SafeGet<IDoubleParameter>("Q Offset Max");

            #region /*Initialize New: Meas Offset*/

            m_SlotPeakCdeCodeLevel = (IListParameter)DDUtil.NullCheck(m_data, "Slot Peak CDE Code Level");
            m_SlotPeakCdeCodeIndex = (IListParameter)DDUtil.NullCheck(m_data, "Slot Peak CDE Code Index");
            m_SlotPeakCdeIqPart = (IListParameter)DDUtil.NullCheck(m_data, "Slot Peak CDE I/Q Part");
            m_SlotPeakCdeValue = (IListParameter)DDUtil.NullCheck(m_data, "Slot Peak CDE Value");
            m_ActiveSlotFlagVector = (IListParameter)DDUtil.NullCheck(m_data, "Active Slot Flag Vector");

            m_PeakCdeCodeLevel = (IIntParameter)DDUtil.NullCheck(m_data, "Peak CDE Code Level");
            m_PeakCdeCodeIq = (IStringParameter)DDUtil.NullCheck(m_data, "Peak CDE Code I/Q Type");
            m_PeakActiveCdeAvg = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_data, "Peak Active CDE Averaged");
            m_PeakActiveCdeMax = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_data, "Peak Active CDE Max");
            m_PeakActiveCdeCodeLevel = (IIntParameter)DDUtil.NullCheck(m_data, "Peak Active CDE Code Level");
            m_PeakActiveCdeCodeIndex = (IIntParameter)DDUtil.NullCheck(m_data, "Peak Active CDE Code Index");
            m_PeakActiveCdeIqPart = (IStringParameter)DDUtil.NullCheck(m_data, "Peak Active CDE I/Q Type");


            m_NumOfActiveChannelsMax = (IIntParameter)DDUtil.NullCheck(m_data, "Number of Active Channels Peak");
            m_FirstPcgIndexVectorSlot = (IListParameter)DDUtil.NullCheck(m_data, "First PCG Index Vector per Slot");

            m_MagErrorVectorPerSlot = (IListParameter)DDUtil.NullCheck(m_data, "RMS Magnitude Error per Slot");
            m_PhaseErrorVectorPerSlot = (IListParameter)DDUtil.NullCheck(m_data, "RMS Phase Error per slot");

            m_RhoMeasOffset = (IDoubleParameter)DDUtil.NullCheck(m_data, "RHO Meas Offset");
            m_RmsEvmMeasOffset = (IDoubleParameter)DDUtil.NullCheck(m_data, "RMS EVM Meas Offset");
            m_PeakEvmMeasOffset = (IDoubleParameter)DDUtil.NullCheck(m_data, "Peak EVM Meas Offset");
            m_FreqErrorMeasOffset = (IFrequencyParameter)DDUtil.NullCheck(m_data, "Frequency Error Meas Offset");
            m_CpichPowerMeasOffset = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_data, "CPICH Power Meas Offset");
            m_TotalPowerMeasOffset = (IAmplitudeParameter)DDUtil.NullCheck(m_data, "Total Power Meas Offset");
            m_MagErrorMeasOffset = (IDoubleParameter)DDUtil.NullCheck(m_data, "Mag Error Meas Offset");
            m_PhaseErrorMeasOffset = (IDoubleParameter)DDUtil.NullCheck(m_data, "Phase Error Meas Offset");
            m_IqOffsetMeasOffset = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_data, "I/Q Offset Meas Offset");
            m_TimeOffsetMeasOffset = (IDoubleParameter)DDUtil.NullCheck(m_data, "Time Offset Meas Offset");
            m_NumOfActiveChannelsMeasOffset = (IIntParameter)DDUtil.NullCheck(m_data, "Number of Active Channels Meas Offset");

            m_PeakCdeMeasOffset = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_data, "Peak CDE Meas Offset");
            m_PeakCdeCodeLevelMeasOffset = (IIntParameter)DDUtil.NullCheck(m_data, "Peak CDE Code Level Meas Offset");
            m_PeakCdeCodeIndexMeasOffset = (IIntParameter)DDUtil.NullCheck(m_data, "Peak CDE Code Index Meas Offset");
            m_PeakCdeIqPartMeasOffset = (IStringParameter)DDUtil.NullCheck(m_data, "Peak CDE I/Q Part Meas Offset");
            m_PeakActiveCdeMeasOffset = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_data, "PeakActive CDE Meas Offset");
            m_PeakActiveCdeCodeLevelMeasOffset = (IIntParameter)DDUtil.NullCheck(m_data, "PeakActive CDE Code Level Meas Offset");
            m_PeakActiveCdeCodeIndexMeasOffset = (IIntParameter)DDUtil.NullCheck(m_data, "PeakActive CDE Code Index Meas Offset");
            m_PeakActiveCdeIqPartMeasOffset = (IStringParameter)DDUtil.NullCheck(m_data, "PeakActive CDE I/Q Part Meas Offset");
            m_PschAvgPower = (IAmplitudeParameter)DDUtil.NullCheck(m_data, "Unnormalized PSCH");
            m_SschAvgPower = (IAmplitudeParameter)DDUtil.NullCheck(m_data, "Unnormalized SSCH");

            m_PreambleSignatureResult = (IIntParameter)DDUtil.NullCheck(m_data, "Wcdma Preamble Signature Result");

            m_IPolarVector = (IListParameter)DDUtil.NullCheck(m_data, "I Polar Vector");
            m_QPolarVector = (IListParameter)DDUtil.NullCheck(m_data, "Q Polar Vector");
            m_IFullPolarVector = (IListParameter)DDUtil.NullCheck(m_data, "I Full Polar Vector");
            m_QFullPolarVector = (IListParameter)DDUtil.NullCheck(m_data, "Q Full Polar Vector");

            m_SingleSlotSymbolRate = (IListParameter)DDUtil.NullCheck(m_data, "Symbol Rate of Single Slot");

            m_PassFail = (IBooleanParameter)DDUtil.NullCheck(m_data, "Pass/Fail");

            m_PassFailListMeasOffset = (IListParameter)DDUtil.NullCheck(m_data, "Pass/Fail List MeasOffset");
            m_PassFailListAverage = (IListParameter)DDUtil.NullCheck(m_data, "Pass/Fail List Average");
            m_PassFailListPeak = (IListParameter)DDUtil.NullCheck(m_data, "Pass/Fail List Peak");
            #endregion

            m_Alpha = (IDoubleParameter)DDUtil.NullCheck(m_data, "Alpha");
            m_IqChips = (IIntParameter)DDUtil.NullCheck(m_data, "IqChips");
            m_ChipOffset = (IIntParameter)DDUtil.NullCheck(m_data, "ChipOffset");
            m_Interpolation = (IBooleanParameter)DDUtil.NullCheck(m_data, "Interpolation");
            m_FortyfiveDegRot = (IBooleanParameter)DDUtil.NullCheck(m_data, "45DegRot");
            m_FullVector = (IBooleanParameter)DDUtil.NullCheck(m_data, "FullVector");
        }

        /// <summary>
        /// This is a plain flag that external code can read and set. Nothing in this class sets it.
        /// </summary>
        public bool IsAborted
        { 
            get { return m_isAborted;}
            set { m_isAborted = value; }
        }

        /// <summary>
        /// Go overwrites this for each Rho record. Setting it from outside before
        /// CalcMeasOffsetMetrics switches that method between the slot-based results and the
        /// all-invalid results.
        /// </summary>
        public bool IsSyncError
        {
            get { return m_isSyncError; }
            set { m_isSyncError = value; }
        }
        
        /// <summary>
        /// Builds the scalar result list and its offset index for every record, then refreshes the
        /// RF envelope (only when the display is enabled), the meas-offset last-look value and the
        /// relative RF burst trigger. Nothing happens when no acquisition ran, so the previous
        /// results stay in the dictionary. An ApplicationException from CalcCaptureTimeSummaryTrace
        /// escapes before m_ScalarResults1 is assigned.
        /// </summary>
        public void Go(bool isAcquisitionExecuted)
        {
            // The enable flags are read once, so a change made during the call does not affect the
            // records still to be processed.
            bool displayEnabled = DDUtil.ExtractBoolVal(m_data, "DisplayEnable");
            bool isRhoEnabled = DDUtil.ExtractBoolVal(m_data, "Rho Measurement State");
            bool isEvmqEnabled = DDUtil.ExtractBoolVal(m_data, "QPSK EVM Measurement State");
            bool isAcpEnabled = DDUtil.ExtractBoolVal(m_data, "ACP Measurement State");

            #region Scalar Results n=1
            if (isAcquisitionExecuted)
            {
                List<double> scalarResults1Array = new List<double>();
                List<double> evmVectorArray = new List<double>();
                List<double> evmVectorArrayOffset = new List<double>();

                // The loops below read entries 0-17, 0-5 and 0-8 of these arrays, so each enabled
                // selection array must hold at least that many entries.
                IBooleanParameterArray measResultsRho =
                    m_data.SafeGet<IBooleanParameterArray>("RhoResultSelectionArray");
                IBooleanParameterArray measResultsEvmq =
                    m_data.SafeGet<IBooleanParameterArray>("EvmqResultSelectionArray");
                IBooleanParameterArray measResultsAcp =
                    m_data.SafeGet<IBooleanParameterArray>("AcpResultSelectionArray");

                int numRecordLength = m_MacMeas.ResultsTable.Length;

                int numRhoResults = Convert.ToInt32(isRhoEnabled);
                int numEvmqResults = Convert.ToInt32(isEvmqEnabled);

                int numAcpResults = Convert.ToInt32(isAcpEnabled);

                int curInsertNumRho = 0;
                int curInsertNumEvmq = 0;
                int curInsertNumAcp = 0;

                // The EVM vector starts with the record count. One start position per record
                // follows, then three section offsets per record (see the AddRange below).
                evmVectorArray.Add(numRecordLength);

                double inputScale = 1.0;
                if (isRhoEnabled)
                {   
                    if (measResultsRho[16].Value || measResultsRho[17].Value)
                    {
                        inputScale = IoUtils.GetRFInputVoltageCorrectionFactor(m_data.SafeGet<IImpedanceParameter>("Impedance").Value);
                    }
                }

                // The section offsets recorded in this loop are positions in scalarResults1Array
                // taken before that section's values are appended. An empty section therefore
                // records the same position as the next one.
                for (int idx = 0;idx < numRecordLength; idx++)
                {
                    // Init
                    curInsertNumRho = 0;
                    curInsertNumEvmq = 0;
                    curInsertNumAcp = 0;

                    // Record Loop
                    evmVectorArray.Add(scalarResults1Array.Count);

                    // Rho takes priority. When it is enabled, the EVMQ section offset is -999 even
                    // if QPSK EVM is enabled, because the EVMQ branch is an else-if.
                    if (isRhoEnabled)
                    {
                        evmVectorArrayOffset.Add(scalarResults1Array.Count);
                        evmVectorArrayOffset.Add(InvalidValueDouble);
                        // A record with no active slots counts as a sync error. Each selected Rho
                        // result gets a -999 entry, so the list still holds exactly one value per
                        // selected entry.
                        if (m_MacMeas.ResultsTable[idx].NumOfActiveSlotsSr == 0)
                        {
                            m_isSyncError = true;
                            for (int i = 0; i < 18; i++)
                            {
                                if (measResultsRho[i].Value)
                                {
                                    curInsertNumRho++;
                                    scalarResults1Array.Add(InvalidValueDouble);
                                }
                            }
                        }
                        else
                        {
                            m_isSyncError = false;
                            // The order matters. CalcCaptureTimeSummaryTrace fills the *Slot
                            // fields, Average moves them into the dictionary parameters, and the
                            // switch then reads those parameters. As a result each record's values
                            // include any averaging with earlier data.
                            CalcCaptureTimeSummaryTrace(idx);
                            Average();
                            for (int i = 0; i < 18; i++)
                            {
                                if (measResultsRho[i].Value)
                                {
                                    curInsertNumRho++;
                                    // Indices 0-12 read dictionary parameters that Average just
                                    // updated, 13-15 read the record directly, and 16-17 read the
                                    // averaged I/Q offsets scaled by inputScale. Index 1 lists the
                                    // peak-held Peak EVM and index 7 the peak-held Peak CDE rather
                                    // than their averages.
                                    switch (i)
                                    {
                                        case 0:  scalarResults1Array.Add(m_RmsEvmAvg.Value); break;
                                        case 1:  scalarResults1Array.Add(m_PeakEvmMax.Value); break;
                                        case 2:  scalarResults1Array.Add(m_MagErrorAvg.Value); break;
                                        case 3:  scalarResults1Array.Add(m_PhaseErrorAvg.Value); break;
                                        case 4:  scalarResults1Array.Add(m_IqOffsetAvg.Value); break;
                                        case 5:  scalarResults1Array.Add(m_FreqErrorAvg.Value); break;
                                        case 6:  scalarResults1Array.Add(m_RhoResultAvg.Value); break;
                                        case 7:  scalarResults1Array.Add(m_PeakCdeMax.Value); break;
                                        case 8:  scalarResults1Array.Add(m_PeakCdeChNum.Value); break;
                                        case 9:  scalarResults1Array.Add(m_NumOfActiveChannelsAvg.Value); break;
                                        case 10:  scalarResults1Array.Add(m_TimeOffsetAvg.Value); break;
                                        case 11:  scalarResults1Array.Add(m_CpichPowerSlotAvg.Value); break;
                                        case 12: scalarResults1Array.Add(m_TotalPowerSlotAvg.Value); break;
                                        case 13:  scalarResults1Array.Add(m_MacMeas.ResultsTable[idx].FirstPcgIndex); break;
                                        case 14:  scalarResults1Array.Add(m_MacMeas.ResultsTable[idx].DpcchSlotFormatSr); break;
                                        case 15:  scalarResults1Array.Add(m_MacMeas.ResultsTable[idx].PreambleSignatureSr); break;
                                        case 16: scalarResults1Array.Add(m_IOffsetAvg.Value * inputScale); break;
                                        case 17: scalarResults1Array.Add(m_QOffsetAvg.Value * inputScale); break;
                                    }
                                }
                            }
                        }
                    }
                    else if (isEvmqEnabled)
                    {
                        // QPSK EVM values come straight from the record with no averaging. The Rho
                        // section offset is -999 and this section starts at the current count.
                        evmVectorArrayOffset.Add(InvalidValueDouble);
                        evmVectorArrayOffset.Add(scalarResults1Array.Count);
                        for (int i = 0; i < 6; i++)
                        {
                            if (measResultsEvmq[i].Value)
                            {
                                curInsertNumEvmq++;
                                switch (i)
                                {
                                    case 0:  scalarResults1Array.Add(m_MacMeas.ResultsTable[idx].RmsEvm); break;
                                    case 1:  scalarResults1Array.Add(m_MacMeas.ResultsTable[idx].PeakEvm); break;
                                    case 2:  scalarResults1Array.Add(m_MacMeas.ResultsTable[idx].RmsMagError); break;
                                    case 3:  scalarResults1Array.Add(m_MacMeas.ResultsTable[idx].RmsPhaseError); break;
                                    case 4:  scalarResults1Array.Add(m_MacMeas.ResultsTable[idx].RmsFreqError); break;
                                    case 5:  scalarResults1Array.Add(m_MacMeas.ResultsTable[idx].IqOffset); break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // With neither Rho nor QPSK EVM enabled, both section offsets are -999 and
                        // no values are appended for this record.
                        evmVectorArrayOffset.Add(InvalidValueDouble);
                        evmVectorArrayOffset.Add(InvalidValueDouble);
                    }

                    if (isAcpEnabled)
                    {
                        evmVectorArrayOffset.Add(scalarResults1Array.Count);
                        // Entries 0-4 of ChannelPowerTable are read unconditionally, so the table
                        // must hold at least five values whenever ACP is enabled.
                        double tx = m_MacMeas.ResultsTable[idx].ChannelPowerTable[0];
                        double tx_offset_pos = m_MacMeas.ResultsTable[idx].ChannelPowerTable[1];
                        double tx_offset_neg = m_MacMeas.ResultsTable[idx].ChannelPowerTable[2];
                        double adj_ch_neg = m_MacMeas.ResultsTable[idx].ChannelPowerTable[3];
                        double adj_ch_pos = m_MacMeas.ResultsTable[idx].ChannelPowerTable[4];
                        // Odd selections list an entry minus entry 0 and even ones list the raw
                        // entry. For example, with tx = -10 and tx_offset_pos = -55, selection 1
                        // gives -45 and selection 2 gives -55.
                        for (int i = 0; i < 9; ++i)
                        {
                            if (measResultsAcp[i].Value)
                            {
                                curInsertNumAcp++;
                                switch (i)
                                {
                                    case 0: scalarResults1Array.Add(tx); break;
                                    case 1: scalarResults1Array.Add(tx_offset_pos - tx); break;
                                    case 2: scalarResults1Array.Add(tx_offset_pos); break;
                                    case 3: scalarResults1Array.Add(tx_offset_neg - tx); break;
                                    case 4: scalarResults1Array.Add(tx_offset_neg); break;
                                    case 5: scalarResults1Array.Add(adj_ch_neg - tx); break;
                                    case 6: scalarResults1Array.Add(adj_ch_neg); break;
                                    case 7: scalarResults1Array.Add(adj_ch_pos - tx); break;
                                    case 8: scalarResults1Array.Add(adj_ch_pos); break;
                                }
                            }
                        }
                    }
                    else
                    {
                        evmVectorArrayOffset.Add(InvalidValueDouble);
                    }
                }

                // Example with two records, three Rho selections and two ACP selections: the
                // scalar list has 10 values and the EVM vector is [2, 0, 5, 0, -999, 3, 5, -999,
                // 8]. That is the count, two record starts, then (Rho, EVMQ, ACP) offsets for each
                // record.
                evmVectorArray.AddRange(evmVectorArrayOffset);

                m_ScalarResults1.Value = new ListValue(scalarResults1Array.ToArray());

                m_EvmVector.Value = new ListValue(evmVectorArray.ToArray());

                // The envelope trace is rebuilt only when the display is enabled. Otherwise the RF
                // envelope parameters keep their earlier values.
                if (displayEnabled)
                {
                    CalcRfEnvelopeTrace();
                }
                // Records which meas offset these results were produced with.
                m_MeasOffsetLastLook.Value = m_MeasOffset.Value;

                UpdateRelRfBurstTrig();
            }

            #endregion
        }

        /// <summary>
        /// Reserves fixed-capacity segments from the two array managers and then sets the logical
        /// length of each to 0. The methods that publish traces resize within these capacities, so
        /// they depend on this having run. The inactive chip trace is the exception: it is left at
        /// 2560 zeros.
        /// </summary>
        public void PrepareResources()
        {
            _arrayManagerFloat.AllocSegment(m_inactiveChipTrace, 2560);
            _arrayManagerFloat.AllocSegment(m_iqTrace, 5120);
            _arrayManagerFloat.AllocSegment(m_chipEvm, 38400);
            _arrayManagerFloat.AllocSegment(m_chipMagError, 38400);
            _arrayManagerFloat.AllocSegment(m_chipPhaseError, 38400);

            _arrayManagerDouble.AllocSegment(m_iqTrace_Copy, 5120);
            _arrayManagerDouble.AllocSegment(m_chipEvm_Copy, 38400);
            _arrayManagerDouble.AllocSegment(m_chipMagError_Copy, 38400);
            _arrayManagerDouble.AllocSegment(m_chipPhaseError_Copy, 38400);

            // For IQ Polar Part
            _arrayManagerFloat.AllocSegment(m_iqTraceInterpolatedPartial, 614400);
            _arrayManagerFloat.AllocSegment(m_iPartialTrace, 307200);
            _arrayManagerFloat.AllocSegment(m_qPartialTrace, 307200);
            _arrayManagerFloat.AllocSegment(m_iqTraceInterpolatedFull, 614400);
            _arrayManagerFloat.AllocSegment(m_iFullTrace, 307200);
            _arrayManagerFloat.AllocSegment(m_qFullTrace, 307200);

            // For IQ Polar Part
            // these four arrays need to be changed when max recordlength is changed
            _arrayManagerDouble.AllocSegment(m_iPartialTrace_Copy, 307200);
            _arrayManagerDouble.AllocSegment(m_qPartialTrace_Copy, 307200);
            _arrayManagerDouble.AllocSegment(m_iFullTrace_Copy, 307200);
            _arrayManagerDouble.AllocSegment(m_qFullTrace_Copy, 307200);

            _arrayManagerDouble.AllocSegment(m_CodeDomainPowerVr_Copy, 512);
            _arrayManagerDouble.AllocSegment(m_SymbolRateVr_Copy, 512);
            _arrayManagerDouble.AllocSegment(m_ActiveStateVr_Copy, 512);
            _arrayManagerDouble.AllocSegment(m_CodeDomainErrorVr_Copy, 512);
            _arrayManagerDouble.AllocSegment(m_SymbolWidthVr_Copy, 512);

            _arrayManagerDouble.AllocSegment(m_spectrumTrace, 393216);

            _arrayManagerFloat.AllocSegment(m_rfEnvelopeTrace, 7999992);

            // This runs after the allocation because it resizes and writes m_inactiveChipTrace. It
            // is not among the segments reset to length 0 below.
            InitializeInactiveChipTrace();

            m_iqTrace.Resize(0);

            m_chipEvm.Resize(0);
            m_chipMagError.Resize(0);
            m_chipPhaseError.Resize(0);

            m_iqTrace_Copy.Resize(0);

            m_chipEvm_Copy.Resize(0);
            m_chipMagError_Copy.Resize(0);
            m_chipPhaseError_Copy.Resize(0);

            // IQ Polar
            m_iqTraceInterpolatedPartial.Resize(0);
            m_iPartialTrace.Resize(0);
            m_qPartialTrace.Resize(0);
            m_iqTraceInterpolatedFull.Resize(0);
            m_iFullTrace.Resize(0);
            m_qFullTrace.Resize(0);

            m_iPartialTrace_Copy.Resize(0);
            m_qPartialTrace_Copy.Resize(0);
            m_iFullTrace_Copy.Resize(0);
            m_qFullTrace_Copy.Resize(0);
            m_CodeDomainPowerVr_Copy.Resize(0);
            m_SymbolRateVr_Copy.Resize(0);
            m_ActiveStateVr_Copy.Resize(0);
            m_CodeDomainErrorVr_Copy.Resize(0);
            m_SymbolWidthVr_Copy.Resize(0);
            m_spectrumTrace.Resize(0);
            m_rfEnvelopeTrace.Resize(0);
        }

        /// <summary>
        /// Drops only the per-slot arrays. Their null state makes the next
        /// CalcCaptureTimeSummaryTrace allocate them again. The managed trace segments from
        /// PrepareResources are left as they are.
        /// </summary>
        public void ReleaseResources()
        {
            firstPcgIndexSlot = null;
            slotRmsEvm = null;
            slotPeakEvm = null;
            slotPeakCdeCodeLevel = null;
            slotPeakCdeCodeIndex = null;
            slotPeakCdeIqPart = null;
            slotPeakCdeIqPartDouble = null;
            slotPeakCdeValue = null;
            slotPeakCde = null;
            freqError = null;
            numActiveChannels = null;
            rho = null;
            slotRmsMagError = null;
            slotRmsPhaseError = null;
            iqOffset = null;
            timeOffset = null;
            slotPeakActiveCde = null;
            slotPeakActiveCdeLevel = null;
            slotPeakActiveCdeIndex = null;
            slotPeakActiveCdeIqPart = null;
            slotPeakActiveCdeIqPartDouble = null;
            slotCpichPower = null;
            slotTotalPower = null;
            slotIOffset = null;
            slotQOffset = null;
        }

        /// <summary>
        /// Reduces one record's slots into per-acquisition values: a mean over active slots and a
        /// peak over all slots, plus the code identity of the peak CDE and peak active-CDE slots.
        /// Despite its name, freqIndex is the record index; Go passes its loop index. It throws
        /// ApplicationException when the slot of either peak cannot be found.
        /// </summary>
        private void CalcCaptureTimeSummaryTrace(int freqIndex)
        {
            // Rho Measurement Part Update
            bool isBase = RhoCommon.IsBase(m_data);
            int numSlots = m_MacMeas.TotalNumSlots;
            int captureChips = numSlots * 2560;
            double chipRate = m_ChipRate.Value;

            // All per-slot arrays are allocated together and are tested through firstPcgIndexSlot
            // alone. They are rebuilt only when the slot count changes or after ReleaseResources,
            // and otherwise reused and overwritten.
            if (firstPcgIndexSlot == null || firstPcgIndexSlot.Length != numSlots)
            {
                firstPcgIndexSlot = new double[numSlots];
                slotRmsEvm = new double[numSlots];
                slotPeakEvm = new double[numSlots];
                slotPeakCdeCodeLevel = new int[numSlots];
                slotPeakCdeCodeIndex = new int[numSlots];
                slotPeakCdeIqPart = new string[numSlots];
                slotPeakCdeIqPartDouble = new double[numSlots];
                slotPeakCdeValue = new double[numSlots];
                // Holds four values per slot: symbol rate from the code level, code index, I/Q
                // part code, and peak CDE in dB. Slot 2 therefore uses entries 8 to 11.
                slotPeakCde = new double[numSlots * 4];
                freqError = new double[numSlots];
                numActiveChannels = new double[numSlots];
                rho = new double[numSlots];
                slotRmsMagError = new double[numSlots];
                slotRmsPhaseError = new double[numSlots];
                iqOffset = new double[numSlots];
                timeOffset = new double[numSlots];
                slotPeakActiveCde = new double[numSlots];
                slotPeakActiveCdeLevel = new int[numSlots];
                slotPeakActiveCdeIndex = new int[numSlots];
                slotPeakActiveCdeIqPart = new string[numSlots];
                slotPeakActiveCdeIqPartDouble = new double[numSlots];
                slotCpichPower = new double[numSlots];
                slotTotalPower = new double[numSlots];
                slotIOffset = new double[numSlots];
                slotQOffset = new double[numSlots];
            }

            // This count only gates CalcMeanInActiveSlots (zero makes every mean 0). The divisor
            // there comes from the active flags.
            int orgNumSlotsFmt = m_MacMeas.ResultsTable[freqIndex].NumOfActiveSlotsSr;

            for (int i = 0; i < numSlots; i++)
            {
                if (m_MacMeas.ResultsTable[freqIndex].IsActiveSlotVr[i])
                {
                    firstPcgIndexSlot[i] = m_MacMeas.ResultsTable[freqIndex].BebopTraces[i].FirstPcgIndex;
                    slotRmsEvm[i] = m_MacMeas.ResultsTable[freqIndex].BebopTraces[i].GlobalRmsEVM;
                    slotPeakEvm[i] = m_MacMeas.ResultsTable[freqIndex].BebopTraces[i].GlobalPeakEVM;
                    int codeLevel = m_MacMeas.ResultsTable[freqIndex].BebopTraces[i].PeakCdeCodeLevel;
                    slotPeakCdeCodeLevel[i] = codeLevel;
                    slotPeakCde[i * 4] = WcdmaCommonUtil.GetSymbolRate(codeLevel);
                    int codeIndex = m_MacMeas.ResultsTable[freqIndex].BebopTraces[i].PeakCdeCodeIndex;
                    slotPeakCdeCodeIndex[i] =codeIndex;
                    slotPeakCde[i * 4 + 1] = codeIndex;
                    MAC.DemodIQPartType iqPart = m_MacMeas.ResultsTable[freqIndex].BebopTraces[i].PeakCdeIQPart;
                    slotPeakCdeIqPart[i] = ConvertIqPartMACEnumToString(iqPart);
                    // The I/Q part is stored as the numeric value of the measurement enum, with an
                    // unknown MAC value mapping to the combined type, so it fits in the double
                    // trace.
                    slotPeakCdeIqPartDouble[i] = (int)ConvertIqPartMACEnumToMeasEnum(iqPart);
                    slotPeakCde[i * 4 + 2] = slotPeakCdeIqPartDouble[i];
                    // The CDE values arrive in linear power and are stored in dB, so the peak
                    // search and the means below operate on dB values.
                    double codeValue = MathUtilities.LinearPowerToDb(m_MacMeas.ResultsTable[freqIndex].BebopTraces[i].PeakCdeValue);
                    slotPeakCdeValue[i] =codeValue;
                    slotPeakCde[i * 4 + 3] = codeValue;
                    freqError[i] = m_MacMeas.ResultsTable[freqIndex].BebopTraces[i].GlobalRmsFrequencyError;
                    rho[i] = m_MacMeas.ResultsTable[freqIndex].BebopTraces[i].GlobalRho;
                    slotRmsMagError[i] = m_MacMeas.ResultsTable[freqIndex].BebopTraces[i].GlobalRmsMagnitudeError;
                    slotRmsPhaseError[i] = m_MacMeas.ResultsTable[freqIndex].BebopTraces[i].GlobalRmsPhaseError;
                    iqOffset[i] = m_MacMeas.ResultsTable[freqIndex].BebopTraces[i].GlobalIQOffset;
                    timeOffset[i] = CalcTimeOffsetInChip(m_MacMeas.ResultsTable[freqIndex].BebopTraces[i].TimeOffset,freqIndex);
                    slotPeakActiveCde[i] = MathUtilities.LinearPowerToDb(m_MacMeas.ResultsTable[freqIndex].BebopTraces[i].PeakActiveCdeValue);
                    slotPeakActiveCdeLevel[i] = m_MacMeas.ResultsTable[freqIndex].BebopTraces[i].PeakActiveCdeCodeLevel;
                    slotPeakActiveCdeIndex[i] = m_MacMeas.ResultsTable[freqIndex].BebopTraces[i].PeakActiveCdeCodeIndex;
                    slotPeakActiveCdeIqPart[i] = ConvertIqPartMACEnumToString(m_MacMeas.ResultsTable[freqIndex].BebopTraces[i].PeakActiveCdeIQPart);
                    slotPeakActiveCdeIqPartDouble[i] = (int)ConvertIqPartMACEnumToMeasEnum(m_MacMeas.ResultsTable[freqIndex].BebopTraces[i].PeakActiveCdeIQPart);

                    // CPICH power exists only on base-station runs. Mobile active slots hold -999.
                    if (isBase)
                    {
                        slotCpichPower[i] = m_MacMeas.ResultsTable[freqIndex].SlotCpichPower[i];
                    }
                    else
                    {
                        slotCpichPower[i] = InvalidValueDouble;
                    }

                    slotTotalPower[i] = m_MacMeas.ResultsTable[freqIndex].BebopTraces[i].TotalPowerInThisSlotInDBm;
                    numActiveChannels[i] = m_MacMeas.ResultsTable[freqIndex].BebopTraces[i].NumActiveChannels;

                    slotIOffset[i] = m_MacMeas.ResultsTable[freqIndex].BebopTraces[i].IOffset;
                    slotQOffset[i] = m_MacMeas.ResultsTable[freqIndex].BebopTraces[i].QOffset;
                }
                else // not active slot
                {
                    // Inactive slots keep placeholders: 999 for EVM, CDE value, frequency error,
                    // CPICH and total power, and 0 or empty for the rest. CalcMeanInActiveSlots
                    // skips them, but the peaks below are taken over every slot, so these values
                    // take part in them.
                    firstPcgIndexSlot[i] = InvalidValueDouble;
                    slotRmsEvm[i] = 999;
                    slotPeakEvm[i] = 999;
                    slotPeakCdeCodeLevel[i] = 0;
                    slotPeakCde[i * 4] = 0;
                    slotPeakCdeCodeIndex[i] = 0;
                    slotPeakCde[i * 4 + 1] = 0;
                    slotPeakCdeIqPart[i] = string.Empty;
                    slotPeakCde[i * 4 + 2] = 0;
                    slotPeakCdeValue[i] = 999;
                    slotPeakCde[i * 4 + 3] = 999;
                    freqError[i] = 999;
                    rho[i] = 0;
                    slotRmsMagError[i] = 0;
                    slotRmsPhaseError[i] = 0;
                    iqOffset[i] = 0;
                    timeOffset[i] = 0;
                    slotPeakActiveCde[i] = 0;
                    slotPeakActiveCdeLevel[i] = 0;
                    slotPeakActiveCdeIndex[i] = 0;
                    slotPeakActiveCdeIqPart[i] = string.Empty;
                    slotCpichPower[i] = 999;
                    slotTotalPower[i] = 999;
                    numActiveChannels[i] = 0;
                    slotIOffset[i] = 0;
                    slotQOffset[i] = 0;
                }
            }

            // The flag vector is published and read back as a bool[] so that the means use exactly
            // the flags that were published.
            m_ActiveSlotFlagVector.Value = new ListValue(m_MacMeas.ResultsTable[freqIndex].IsActiveSlotVr);
            bool[] activeSlotFlag = (bool[])((ListValue)m_ActiveSlotFlagVector.Value).ToArray();

            // Example: with flags [true, false, true] and RMS EVM [2, 999, 4], the mean is (2 + 4)
            // / 2 = 3, while the max over all slots is 999.
            m_RmsEvmAvgSlot = CalcMeanInActiveSlots(activeSlotFlag, slotRmsEvm, orgNumSlotsFmt);
            m_RmsEvmMaxSlot = MathUtilities.Max<double>(slotRmsEvm);

            m_PeakEvmAvgSlot = CalcMeanInActiveSlots(activeSlotFlag, slotPeakEvm, orgNumSlotsFmt);
            m_PeakEvmMaxSlot = MathUtilities.Max<double>(slotPeakEvm);

            m_PeakCdeAvgSlot = CalcMeanInActiveSlots(activeSlotFlag,
                                                               slotPeakCdeValue,
                                                               orgNumSlotsFmt);
            m_PeakCdeMaxSlot = MathUtilities.Max<double>(slotPeakCdeValue);
            // Array.IndexOf returns the first slot holding the peak value, so on a tie the
            // earliest slot supplies the code level, index and I/Q part.
            int maxIndexPeakCde = Array.IndexOf(slotPeakCdeValue, m_PeakCdeMaxSlot);
            if (maxIndexPeakCde > -1)
            {
                m_PeakCdeCodeLevelValue = slotPeakCdeCodeLevel[maxIndexPeakCde];
                m_PeakCdeCodeIndexValue = slotPeakCdeCodeIndex[maxIndexPeakCde];
                m_PeakCdeCodeIqValue = slotPeakCdeIqPart[maxIndexPeakCde];
            }
            else
            {
                // The code fields are cleared before throwing so that they do not keep the
                // previous acquisition's identity.
                m_PeakCdeCodeLevelValue = 0;
                m_PeakCdeCodeIndexValue = 0;
                m_PeakCdeCodeIqValue = string.Empty;

                throw new ApplicationException("WCDMA ModAcc: Failed to detect slot index of Peak CDE.");
            }

            m_PeakActiveCdeAvgSlot = CalcMeanInActiveSlots(activeSlotFlag,
                                                               slotPeakActiveCde,
                                                               orgNumSlotsFmt);
            m_PeakActiveCdeMaxSlot = MathUtilities.Max<double>(slotPeakActiveCde);
            int maxIndexPeakActiveCde = Array.IndexOf(slotPeakActiveCde, m_PeakActiveCdeMaxSlot);
            if (maxIndexPeakActiveCde > -1)
            {
                m_PeakActiveCdeCodeLevelSlot = slotPeakActiveCdeLevel[maxIndexPeakActiveCde];
                m_PeakActiveCdeCodeIndexSlot = slotPeakActiveCdeIndex[maxIndexPeakActiveCde];
                m_PeakActiveCdeCodeIqValue = slotPeakActiveCdeIqPart[maxIndexPeakActiveCde];
            }
            else
            {
                m_PeakActiveCdeCodeLevelSlot = 0;
                m_PeakActiveCdeCodeIndexSlot = 0;
                m_PeakActiveCdeCodeIqValue = string.Empty;

                throw new ApplicationException("WCDMA ModAcc: Failed to detect slot index of Peak ActiveCde.");
            }

            m_FreqErrorAvgSlot = CalcMeanInActiveSlots(activeSlotFlag, freqError, orgNumSlotsFmt);
            // Frequency, magnitude, phase, time and I/Q component errors go through
            // MathUtilities.MinOrMax rather than Max. Average then combines them with AbsMax.
            m_FreqErrorMaxSlot = MathUtilities.MinOrMax(freqError);

            m_RhoAvgSlot = CalcMeanInActiveSlots(activeSlotFlag, rho, orgNumSlotsFmt);
            // Rho takes the minimum over all slots, which includes the 0 placeholders of inactive
            // slots.
            m_RhoMaxSlot = MathUtilities.Min(rho);

            m_MagErrorAvgSlot = CalcMeanInActiveSlots(activeSlotFlag,
                                                               slotRmsMagError,
                                                               orgNumSlotsFmt);
            m_MagErrorMaxSlot = MathUtilities.MinOrMax(slotRmsMagError);

            m_PhaseErrorAvgSlot = CalcMeanInActiveSlots(activeSlotFlag,
                                                                slotRmsPhaseError,
                                                                orgNumSlotsFmt);
            m_PhaseErrorMaxSlot = MathUtilities.MinOrMax(slotRmsPhaseError);
           
            // On mobile runs both CPICH values are -999 instead of being derived from the per-slot
            // -999 entries.
            if (isBase)
            {
                m_CpichAvgSlot = CalcMeanInActiveSlots(activeSlotFlag,
                                                                 slotCpichPower,
                                                                 orgNumSlotsFmt);
                m_CpichMaxSlot = MathUtilities.Max<double>(slotCpichPower);                
            }
            else
            {
                m_CpichAvgSlot = InvalidValueDouble;
                m_CpichMaxSlot = InvalidValueDouble;
            }
            m_TotalPowerAvgSlot = CalcMeanInActiveSlots(activeSlotFlag, slotTotalPower, orgNumSlotsFmt);
            m_TotalPowerMaxSlot = MathUtilities.Max<double>(slotTotalPower);

            // The (int) casts truncate, so a mean of 3.6 active channels becomes 3.
            m_NumOfActiveChannelsAvgSlot = (int)CalcMeanInActiveSlots(activeSlotFlag,numActiveChannels,orgNumSlotsFmt);
            m_NumOfActiveChannelsMaxSlot = (int)MathUtilities.Max<double>(numActiveChannels);

            m_IqOffsetAvgSlot = CalcMeanInActiveSlots(activeSlotFlag,
                                                                iqOffset,
                                                                orgNumSlotsFmt);
            m_IqOffsetMaxSlot = MathUtilities.Max<double>(iqOffset);

            m_TimeOffsetAvgSlot = CalcMeanInActiveSlots(activeSlotFlag,
                                                                  timeOffset,
                                                                  orgNumSlotsFmt);
             m_TimeOffsetMaxSlot = MathUtilities.MinOrMax(timeOffset);

            m_IOffsetAvgSlot = CalcMeanInActiveSlots(activeSlotFlag,
                                                               slotIOffset,
                                                               orgNumSlotsFmt);
            m_IOffsetMaxSlot = MathUtilities.MinOrMax(slotIOffset);

            m_QOffsetAvgSlot = CalcMeanInActiveSlots(activeSlotFlag,
                                                              slotQOffset,
                                                              orgNumSlotsFmt);
            m_QOffsetMaxSlot = MathUtilities.MinOrMax(slotQOffset);
        }

        /// <summary>
        /// Publishes the current acquisition's slot results. When averaging is on and the counter
        /// is above 1, each parameter is combined with its previous value through
        /// Averaging.DoAverage or DoAbsAverage. Otherwise the values are copied straight in, so the
        /// first acquisition of an averaging run starts from unaveraged values.
        /// </summary>
        private void Average()
        {
            if (m_averageState.Value && m_averageCounter.Value > 1)
            {
                int averageCounterValue = m_averageCounter.Value;

                // The Scalar averages combine this acquisition's slot mean with the parameter's
                // current value, weighted by the average counter.
                m_RhoResultAvg.Value = Averaging.DoAverage(m_RhoAvgSlot, m_RhoResultAvg.Value,
                    averageCounterValue, Averaging.AverageType.Scalar);
                m_RmsEvmAvg.Value = Averaging.DoAverage(m_RmsEvmAvgSlot, m_RmsEvmAvg.Value,
                    averageCounterValue, Averaging.AverageType.Scalar);
                m_PeakEvmAvg.Value = Averaging.DoAverage(m_PeakEvmAvgSlot, m_PeakEvmAvg.Value,
                    averageCounterValue, Averaging.AverageType.Scalar);
                m_PeakCdeAvg.Value = Averaging.DoAverage(m_PeakCdeAvgSlot, m_PeakCdeAvg.Value,
                    averageCounterValue, Averaging.AverageType.Scalar);

                m_PeakActiveCdeAvg.Value = Averaging.DoAverage(
                    m_PeakActiveCdeAvgSlot,
                    m_PeakActiveCdeAvg.Value,
                    averageCounterValue, Averaging.AverageType.Scalar);
                m_MagErrorAvg.Value = Averaging.DoAverage(m_MagErrorAvgSlot, m_MagErrorAvg.Value,
                    averageCounterValue, Averaging.AverageType.Scalar);
                m_PhaseErrorAvg.Value = Averaging.DoAverage(m_PhaseErrorAvgSlot,
                    m_PhaseErrorAvg.Value, averageCounterValue, Averaging.AverageType.Scalar);
                m_FreqErrorAvg.Value = Averaging.DoAverage(m_FreqErrorAvgSlot,
                    m_FreqErrorAvg.Value, averageCounterValue, Averaging.AverageType.Scalar);
                m_IqOffsetAvg.Value = Averaging.DoAverage(m_IqOffsetAvgSlot, m_IqOffsetAvg.Value,
                    averageCounterValue, Averaging.AverageType.Scalar);
                m_TimeOffsetAvg.Value = Averaging.DoAverage(m_TimeOffsetAvgSlot,
                    m_TimeOffsetAvg.Value, averageCounterValue, Averaging.AverageType.Scalar);
                m_CpichPowerSlotAvg.Value = Averaging.DoAverage(m_CpichAvgSlot,
                    m_CpichPowerSlotAvg.Value, averageCounterValue, Averaging.AverageType.Scalar);
                m_TotalPowerSlotAvg.Value = Averaging.DoAverage(m_TotalPowerAvgSlot,
                    m_TotalPowerSlotAvg.Value, averageCounterValue, Averaging.AverageType.Scalar);
                m_NumOfActiveChannelsAvg.Value = (int)Averaging.DoAverage(m_NumOfActiveChannelsAvgSlot,
                    m_NumOfActiveChannelsAvg.Value, averageCounterValue, Averaging.AverageType.Scalar);

                // Rho is peak-held as a minimum because lower rho is worse; every other peak uses
                // Maximum or AbsMax.
                m_RhoResultMax.Value = Averaging.DoAverage(
                    m_RhoMaxSlot, m_RhoResultMax.Value, averageCounterValue,
                    Averaging.AverageType.Minimum);
                m_RmsEvmMax.Value = Averaging.DoAverage(m_RmsEvmMaxSlot, m_RmsEvmMax.Value,
                    averageCounterValue, Averaging.AverageType.Maximum);
                m_PeakEvmMax.Value = Averaging.DoAverage(m_PeakEvmMaxSlot, m_PeakEvmMax.Value,
                    averageCounterValue, Averaging.AverageType.Maximum);
                m_PeakCdeMax.Value = Averaging.DoAverage(m_PeakCdeMaxSlot, m_PeakCdeMax.Value,
                    averageCounterValue, Averaging.AverageType.Maximum);
                // The code level, index and I/Q text move only when this acquisition set the held
                // peak, compared by exact double equality. Otherwise they keep naming the
                // acquisition that produced the held maximum.
                if (m_PeakCdeMax.Value == m_PeakCdeMaxSlot)
                {
                    m_PeakCdeCodeLevel.Value = m_PeakCdeCodeLevelValue;
                    m_PeakCdeChNum.Value = m_PeakCdeCodeIndexValue;
                    m_PeakCdeCodeIq.Value = m_PeakCdeCodeIqValue;
                }

                m_PeakActiveCdeMax.Value =
                    Averaging.DoAverage(m_PeakActiveCdeMaxSlot,m_PeakActiveCdeMax.Value,
                    averageCounterValue, Averaging.AverageType.Maximum);
                if (m_PeakActiveCdeMax.Value == m_PeakActiveCdeMaxSlot)
                {
                    m_PeakActiveCdeCodeLevel.Value = m_PeakActiveCdeCodeLevelSlot;
                    m_PeakActiveCdeCodeIndex.Value = m_PeakActiveCdeCodeIndexSlot;
                    m_PeakActiveCdeIqPart.Value = m_PeakActiveCdeCodeIqValue;
                }
               
                // These signed quantities are peak-held through DoAbsAverage with AbsMax. The I/Q
                // offset just below uses a plain Maximum.
                m_MagErrorMax.Value = Averaging.DoAbsAverage(m_MagErrorMaxSlot, m_MagErrorMax.Value,
                    averageCounterValue, Averaging.AverageType.AbsMax);
                m_PhaseErrorMax.Value = Averaging.DoAbsAverage(m_PhaseErrorMaxSlot,
                    m_PhaseErrorMax.Value, averageCounterValue, Averaging.AverageType.AbsMax);
                m_FreqErrorMax.Value = Averaging.DoAbsAverage(m_FreqErrorMaxSlot,
                    m_FreqErrorMax.Value, averageCounterValue, Averaging.AverageType.AbsMax);
                m_IqOffsetMax.Value = Averaging.DoAverage(m_IqOffsetMaxSlot, m_IqOffsetMax.Value, averageCounterValue, Averaging.AverageType.Maximum);
                
                m_TimeOffsetMax.Value = Averaging.DoAbsAverage(m_TimeOffsetMaxSlot,m_TimeOffsetMax.Value,
                    averageCounterValue, Averaging.AverageType.AbsMax);

                m_CpichPowerSlotMax.Value = Averaging.DoAverage(m_CpichMaxSlot,
                    m_CpichPowerSlotMax.Value, averageCounterValue, Averaging.AverageType.Maximum);

                m_TotalPowerSlotMax.Value = Averaging.DoAverage(m_TotalPowerMaxSlot,
                    m_TotalPowerSlotMax.Value, averageCounterValue, Averaging.AverageType.Maximum);
                m_NumOfActiveChannelsMax.Value = (int)Averaging.DoAverage(m_NumOfActiveChannelsMaxSlot,
                    m_NumOfActiveChannelsMax.Value, averageCounterValue, Averaging.AverageType.Maximum);

                m_IOffsetAvg.Value = Averaging.DoAverage(m_IOffsetAvgSlot, m_IOffsetAvg.Value, 
                    averageCounterValue, Averaging.AverageType.Scalar);
                m_IOffsetMax.Value = Averaging.DoAverage(m_IOffsetMaxSlot, m_IOffsetMax.Value,
                    averageCounterValue, Averaging.AverageType.Maximum);
                m_QOffsetAvg.Value = Averaging.DoAverage(m_QOffsetAvgSlot, m_QOffsetAvg.Value,
                    averageCounterValue, Averaging.AverageType.Scalar);
                m_QOffsetMax.Value = Averaging.DoAverage(m_QOffsetMaxSlot, m_QOffsetMax.Value,
                    averageCounterValue, Averaging.AverageType.Maximum);
            }
            else
            {
                // Without averaging, every average and peak parameter, and the peak code identity,
                // is overwritten by this acquisition alone.
                m_RhoResultAvg.Value = m_RhoAvgSlot;
                m_RmsEvmAvg.Value = m_RmsEvmAvgSlot;
                m_PeakEvmAvg.Value = m_PeakEvmAvgSlot;
                m_PeakCdeAvg.Value = m_PeakCdeAvgSlot;

                m_PeakActiveCdeAvg.Value = m_PeakActiveCdeAvgSlot;
                m_MagErrorAvg.Value = m_MagErrorAvgSlot;
                m_PhaseErrorAvg.Value = m_PhaseErrorAvgSlot;
                m_FreqErrorAvg.Value = m_FreqErrorAvgSlot;
                m_IqOffsetAvg.Value = m_IqOffsetAvgSlot;
                m_TimeOffsetAvg.Value = m_TimeOffsetAvgSlot;
                m_CpichPowerSlotAvg.Value = m_CpichAvgSlot;
                m_TotalPowerSlotAvg.Value = m_TotalPowerAvgSlot;
                m_NumOfActiveChannelsAvg.Value = m_NumOfActiveChannelsAvgSlot;
                m_IOffsetAvg.Value = m_IOffsetAvgSlot;
                m_QOffsetAvg.Value = m_QOffsetAvgSlot;

                m_RhoResultMax.Value = m_RhoMaxSlot;
                m_RmsEvmMax.Value = m_RmsEvmMaxSlot;
                m_PeakEvmMax.Value = m_PeakEvmMaxSlot;
                m_PeakCdeMax.Value = m_PeakCdeMaxSlot;
                m_PeakCdeCodeLevel.Value = m_PeakCdeCodeLevelValue;
                m_PeakCdeChNum.Value = m_PeakCdeCodeIndexValue;
                m_PeakCdeCodeIq.Value = m_PeakCdeCodeIqValue;

                m_PeakActiveCdeMax.Value = m_PeakActiveCdeMaxSlot;
                m_PeakActiveCdeCodeLevel.Value = m_PeakActiveCdeCodeLevelSlot;
                m_PeakActiveCdeCodeIndex.Value = m_PeakActiveCdeCodeIndexSlot;
                m_PeakActiveCdeIqPart.Value = m_PeakActiveCdeCodeIqValue;

                m_MagErrorMax.Value = m_MagErrorMaxSlot;
                m_PhaseErrorMax.Value = m_PhaseErrorMaxSlot;
                m_FreqErrorMax.Value = m_FreqErrorMaxSlot;
                m_IqOffsetMax.Value = m_IqOffsetMaxSlot;
                m_TimeOffsetMax.Value = m_TimeOffsetMaxSlot;
                m_CpichPowerSlotMax.Value = m_CpichMaxSlot;
                m_TotalPowerSlotMax.Value = m_TotalPowerMaxSlot;
                m_NumOfActiveChannelsMax.Value = m_NumOfActiveChannelsMaxSlot;
                m_IOffsetMax.Value = m_IOffsetMaxSlot;
                m_QOffsetMax.Value =  m_QOffsetMaxSlot;
            }
        }

        /// <summary>
        /// On a sync error every meas-offset result is set to its invalid value. Otherwise they are
        /// read from the slot chosen by Meas Offset in the record chosen by FrequencyIndex.
        /// </summary>
        private void CalcMeasOffsetMetrics()
        {
            bool isBase = RhoCommon.IsBase(m_data);
            if (!m_isSyncError)
            {
                CalcMeasOffsetMetricsValid(isBase);
            }
            else
            {
                CalcMeasOffsetMetricsInvalid();
            }
        }

        /// <summary>
        /// Copies the MAC single-slot vectors into dictionary lists. It rebuilds the OVSF results
        /// from the active channel list, taking the adjusted list on base-station runs and
        /// ActiveChannelListV otherwise.
        /// </summary>
        private void CalcCodeDomain()
        {
            bool isBase = RhoCommon.IsBase(m_data);

            m_SingleSlotCdpVector.Value =
                (ListValue)ListValueUtil.CopyAndGetSAListValue(m_MacMeas.CodeDomainPowerVr, m_CodeDomainPowerVr_Copy);
            
            m_SingleSlotSymbolWidth.Value = 
                (ListValue)ListValueUtil.CopyAndGetSAListValue(m_MacMeas.SymbolWidthVr, m_SymbolWidthVr_Copy); 

            m_SingleSlotSymbolRate.Value = 
                (ListValue)ListValueUtil.CopyAndGetSAListValue(m_MacMeas.SymbolRateVr, m_SymbolRateVr_Copy);

            m_SingleSlotActiveStates.Value = 
                (ListValue)ListValueUtil.CopyAndGetSAListValue(m_MacMeas.ActiveStateVr, m_ActiveStateVr_Copy); 

            float[] activeChannelList;

            if (isBase)
            {
                activeChannelList = m_MacMeas.ActiveChannelListAdjusted;
            }
            else
            {
                activeChannelList = m_MacMeas.ActiveChannelListV;
            }

            // The list holds triples, so fewer than three entries means no channel. The OVSF
            // vector then keeps its previous value.
            if (activeChannelList.Length >= 3)
            {
                CalcActiveChannelInfo(activeChannelList, isBase);
            }
        }

        /// <summary>
        /// Compares the meas-offset, average and peak results with their limits. A true flag means
        /// the limit is exceeded, so each flag is a failure indicator. The per-test parameters use
        /// the peak results, except Rho and Frequency Error, which fail when either the average or
        /// the peak fails.
        /// </summary>
        private void CheckLimit()
        {
            bool isBase = RhoCommon.IsBase(m_data);

            // Rho fails when it is below its limit, while the other results fail when they are
            // above it. For example, limit 0.9 with an average of 0.95 and a peak of 0.85 passes
            // on the average, fails on the peak, and sets Rho Pass Fail to 1.
            bool measOffsetRhoFlag = m_RhoLimit.Value > m_RhoMeasOffset.Value;
            bool measOffsetRmsEvmFlag = m_RmsEvmLimit.Value < m_RmsEvmMeasOffset.Value;
            bool measOffsetPeakEvmFlag = m_PeakEvmLimit.Value < m_PeakEvmMeasOffset.Value;
            bool measOffsetPeakCdeFlag = m_PeakCdeLimit.Value < m_PeakCdeMeasOffset.Value;
            // Frequency error is compared by magnitude, so -600 against a limit of 500 fails just
            // as +600 would.
            bool measOffsetFreqErrFlag = m_FrequencyErrorLimit.Value < Math.Abs(m_FreqErrorMeasOffset.Value);
            // The CPICH check measures the deviation from the reference: reference -10, tolerance
            // 1 and a value of -11.5 give |-1.5| > 1, a failure.
            bool measOffsetCpichPowerErrFlag = (m_CpichTolerance.Value < Math.Abs(m_CpichPowerMeasOffset.Value - m_CpichReference.Value));
            bool measOffsetActiveCdeFlag = m_PeakCdeLimit.Value < m_PeakActiveCdeMeasOffset.Value;

            bool resultRhoFlag = m_RhoLimit.Value > m_RhoResultAvg.Value;
            bool resultRmsEvmFlag = m_RmsEvmLimit.Value < m_RmsEvmAvg.Value;
            bool resultPeakEvmFlag = m_PeakEvmLimit.Value < m_PeakEvmAvg.Value;
            bool resultPeakCdeFlag = m_PeakCdeLimit.Value < m_PeakCdeAvg.Value;
            bool resultFreqErrFlag = m_FrequencyErrorLimit.Value < Math.Abs(m_FreqErrorAvg.Value);
            bool resultCpichPowerErrFlag = (m_CpichTolerance.Value < Math.Abs(m_CpichPowerSlotAvg.Value - m_CpichReference.Value));

            bool peakResultRhoFlag = m_RhoLimit.Value > m_RhoResultMax.Value;
            bool peakResultRmsEvmFlag = m_RmsEvmLimit.Value < m_RmsEvmMax.Value;
            bool peakResultPeakEvmFlag = m_PeakEvmLimit.Value < m_PeakEvmMax.Value;
            bool peakResultPeakCdeFlag = m_PeakCdeLimit.Value < m_PeakCdeMax.Value;
            bool peakResultFreqErrFlag = m_FrequencyErrorLimit.Value < Math.Abs(m_FreqErrorMax.Value);
            bool peakResultCpichPowerErrFlag = (m_CpichTolerance.Value < Math.Abs(m_CpichPowerSlotMax.Value - m_CpichReference.Value));

            // Convert.ToInt32 turns each flag into 1 for a failure and 0 for a pass.
            m_RmsEvmPassFail.Value = Convert.ToInt32(peakResultRmsEvmFlag);
            m_PeakEvmPassFail.Value = Convert.ToInt32(peakResultPeakEvmFlag);
            bool tmp = resultRhoFlag || peakResultRhoFlag;
            m_RhoPassFail.Value = Convert.ToInt32(tmp);
            m_PeakCdePassFail.Value = Convert.ToInt32(peakResultPeakCdeFlag);
            bool tmp2 = resultFreqErrFlag || peakResultFreqErrFlag;
            m_FreqErrorPassFail.Value = Convert.ToInt32(tmp2);
            bool cpichPass;
            // On mobile runs the CPICH test is forced to pass and its result to 0, whatever the
            // CPICH flags computed above hold.
            if (isBase)
            {
                cpichPass = resultCpichPowerErrFlag || peakResultCpichPowerErrFlag;
                m_CpichPowerPassFail.Value = Convert.ToInt32(cpichPass);
            }
            else
            {
                cpichPass = false;
                m_CpichPowerPassFail.Value = 0;
            }

            // This is the published per-test result list, in the same order as the three flag
            // lists below.
            m_PassFailList.Value = new ListValue(new double[] {
                m_RmsEvmPassFail.Value,
                m_PeakEvmPassFail.Value,
                m_RhoPassFail.Value,
                m_PeakCdePassFail.Value,
                m_FreqErrorPassFail.Value,
                m_CpichPowerPassFail.Value
                });
            // The meas-offset list has a seventh entry, the peak active CDE against the Peak CDE
            // limit. The average and peak lists stop at CPICH.
            m_PassFailListMeasOffset.Value = new ListValue(new double[] {
                Convert.ToDouble(measOffsetRmsEvmFlag),
                Convert.ToDouble(measOffsetPeakEvmFlag),
                Convert.ToDouble(measOffsetRhoFlag),
                Convert.ToDouble(measOffsetPeakCdeFlag),
                Convert.ToDouble(measOffsetFreqErrFlag),
                Convert.ToDouble(measOffsetCpichPowerErrFlag),
                Convert.ToDouble(measOffsetActiveCdeFlag)
                });
            m_PassFailListAverage.Value = new ListValue(new double[] {
                Convert.ToDouble(resultRmsEvmFlag),
                Convert.ToDouble(resultPeakEvmFlag),
                Convert.ToDouble(resultRhoFlag),
                Convert.ToDouble(resultPeakCdeFlag),
                Convert.ToDouble(resultFreqErrFlag),
                Convert.ToDouble(resultCpichPowerErrFlag)
                });
            m_PassFailListPeak.Value = new ListValue(new double[] {
                Convert.ToDouble(peakResultRmsEvmFlag),
                Convert.ToDouble(peakResultPeakEvmFlag),
                Convert.ToDouble(peakResultRhoFlag),
                Convert.ToDouble(peakResultPeakCdeFlag),
                Convert.ToDouble(peakResultFreqErrFlag),
                Convert.ToDouble(peakResultCpichPowerErrFlag)
                });

            // The overall result fails when any per-test result fails.
            m_PassFail.Value = (peakResultRmsEvmFlag ||
                                peakResultPeakEvmFlag ||
                                peakResultRhoFlag ||
                                tmp ||
                                peakResultPeakCdeFlag ||
                                tmp2 ||
                                cpichPass);

            // Looked up with the indexer and an as-cast, so a missing entry or one of another type
            // is skipped instead of throwing.
            IBooleanParameter calCLimitsFail = m_data["Calculate Climits Fail"] as IBooleanParameter;
            if (calCLimitsFail != null)
            {
                calCLimitsFail.Value = m_PassFail.Value;
            }

        }

        /// <summary>
        /// Update RF burst when the trigger mode is REL after getting the samples of measurmenet.
        /// </summary>
        private void UpdateRelRfBurstTrig()
        {
            // Runs only when the RF burst trigger is in relative mode. It adjusts the trigger from
            // the raw IQ data and skips a leading block of samples.
            if (TriggerUtils.IsRfBurstRel(m_data))
            {
                // The skip count is SampleRateSr times 0.001, truncated to int. A rate of
                // 10,000,000 skips 10,000 samples.
                int numIgnoreSamples = (int)(m_MacMeas.SampleRateSr * 0.001);
                TriggerUtils.AdjustRfBurstRel<float>(m_MacMeas, m_data, m_MacMeas.IqRawDataVr, numIgnoreSamples, true);
            }
        }

        /// <summary>
        /// Publishes the acquisition settings and a per-sample power trace of the full raw IQ
        /// capture. m_rfEnvelopeTrace must already have enough capacity from PrepareResources for
        /// ActualAcquisitionPoints samples.
        /// </summary>
        private void CalcRfEnvelopeTrace()
        {
            m_data.SafeGet<IFrequencyParameter>("InfoBw").Value = m_MacMeas.IFBW;
            m_data.SafeGet<IEnumParameter>("IfFilterType").Value = m_MacMeas.FilterShape;
            m_data.SafeGet<IIntParameter>("NumOfSamples").Value = m_MacMeas.ActualAcquisitionPoints;
            m_data.SafeGet<ITimeParameter>("SampleInterval").Value = m_MacMeas.SampleInterval;
            // The capture time spans from the first to the last sample: 1001 points at an interval
            // of 1e-6 give 1e-3.
            m_data.SafeGet<ITimeParameter>("CaptureTime").Value = (m_MacMeas.ActualAcquisitionPoints - 1) * m_MacMeas.SampleInterval;

            m_rfEnvelopeTrace.Resize(m_MacMeas.ActualAcquisitionPoints);
            float x, y;
            float dbmConversionFactor = IoUtils.GetVoltsSqToDbmForInputAsFloat();
            for (int sampleIdx = 0; sampleIdx < m_MacMeas.ActualAcquisitionPoints; sampleIdx++)
            {
                x = m_MacMeas.IqRawDataAllVr[2 * sampleIdx];
                y = m_MacMeas.IqRawDataAllVr[2 * sampleIdx + 1];
                // The raw data is interleaved I, Q, and each sample becomes 10·log10(I² + Q²) plus
                // the conversion factor. A sample with I = Q = 0 gives negative infinity, because
                // Math.Log10(0) is negative infinity.
                m_rfEnvelopeTrace[sampleIdx] = (float)(+10.0 * Math.Log10(x * x + y * y) + dbmConversionFactor);
            }

            m_data.SafeGet<SAListParameter<float>>("RfEnvelopeTrace").Value =
                ListValueUtil.GetSAListValue(m_rfEnvelopeTrace);
        }

        /// <summary>
        /// With ACP on, copies the spectrum trace when one exists and writes the first three
        /// channel powers of the FrequencyIndex record to the offset power array. With ACP off,
        /// writes a one-element zero trace and -999 powers.
        /// </summary>
        private void GetAcpResults(bool isAcpEnabled)
        {
            IListParameterArray resultTrace = m_data.SafeGet<IListParameterArray>("ResultTraceArray");
            IAmplitudeParameterArray offsetPower = m_data.SafeGet<IAmplitudeParameterArray>("Offset Power Array");
            if (isAcpEnabled)
            {
                if (m_MacMeas.SpectrumTrace != null)
                {
                    resultTrace[0].Value = (ListValue)ListValueUtil.CopyAndGetSAListValue(m_MacMeas.SpectrumTrace, m_spectrumTrace);
                }
                // FrequencyIndex must be a valid record index. A null record leaves the offset
                // powers unchanged.
                MAC.CombinedWcdma.CwcdResults external_tmp = m_MacMeas.ResultsTable[m_FrequencyIndex.Value];
                if (external_tmp != null)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        offsetPower[i].Value = external_tmp.ChannelPowerTable[i];
                    }
                }
            }
            else
            {
                resultTrace[0].Value = new ListValue(new double[1]); // empty list
                for (int i = 0; i < 3; i++)
                {
                    offsetPower[i].Value = InvalidValueDouble;
                }
            }
        }

        /// <summary>
        /// Fills the IQ trace and meas-offset parameters from the record's QPSK EVM results.
        /// Code-domain and rho results do not exist on this path, so they are written as -999 or
        /// empty, and the meas-offset pass/fail list becomes seven zeros.
        /// </summary>
        private void CalcQpskEvmResults()
        {
            // QPSK EVM Vector
            int traceLength = Math.Min(m_MacMeas.QpskEvmDecisionPoints.Length, m_iqTrace.MaxLength);
            // The copy is capped at the buffer's capacity, so decision points beyond MaxLength are
            // dropped.
            m_MacMeas.QpskEvmDecisionPoints.CopyTo(m_iqTrace, 0, 0, traceLength, true);
            m_IqTraceVector.Value = (ListValue)ListValueUtil.CopyAndGetSAListValue(m_iqTrace, m_iqTrace_Copy);
            UpdateTraceForIQPolar(m_iqTrace);

            // Result: Res n=15
            MAC.CombinedWcdma.CwcdResults curResult = m_MacMeas.ResultsTable[m_FrequencyIndex.Value];
            m_RhoMeasOffset.Value = InvalidValueDouble;
            m_RmsEvmMeasOffset.Value = curResult.RmsEvm;
            m_PeakEvmMeasOffset.Value = curResult.PeakEvm;
            m_PeakCdeMeasOffset.Value = InvalidValueDouble;
            m_PeakCdeCodeLevelMeasOffset.Value = InvalidValueInt;
            m_PeakCdeCodeIndexMeasOffset.Value = InvalidValueInt;
            // This path clears the Peak CDE and Peak Active CDE I/Q type parameters rather than
            // the meas-offset I/Q parameters that CalcMeasOffsetMetricsInvalid clears.
            m_PeakCdeCodeIq.Value = string.Empty;

            m_PeakActiveCdeMeasOffset.Value = InvalidValueDouble;
            m_PeakActiveCdeCodeLevelMeasOffset.Value = InvalidValueInt;
            m_PeakActiveCdeCodeIndexMeasOffset.Value = InvalidValueInt;
            m_PeakActiveCdeIqPart.Value = string.Empty;

            m_MagErrorMeasOffset.Value = curResult.RmsMagError;
            m_PhaseErrorMeasOffset.Value = curResult.RmsPhaseError;
            m_FreqErrorMeasOffset.Value = curResult.RmsFreqError;
            m_IqOffsetMeasOffset.Value = curResult.IqOffset;
            m_TimeOffsetMeasOffset.Value = curResult.TimeOffset;

            m_PreambleSignatureResult.Value = InvalidValueInt;

            m_PassFailListMeasOffset.Value = new ListValue(new double[7]);
        }

        #region Summmary Tab
        /// <summary>
        /// Maps the I/Q part to display text: "I", "Q", empty for the combined type, and null for
        /// any other value.
        /// </summary>
        private string ConvertIqPartMACEnumToString(MAC.DemodIQPartType iqPart)
        {
            switch (iqPart)
            {
                case MAC.DemodIQPartType.I_PHASE:
                    return "I";
                case MAC.DemodIQPartType.Q_PHASE:
                    return "Q";
                case MAC.DemodIQPartType.IQ_COMBINE:
                    return string.Empty;
                default:
                    return null;
            }
        }

        /// <summary>
        /// The combined type and any unrecognised value both map to IQ_COMBINED, so this never
        /// falls through without a result.
        /// </summary>
        private WcdmaEnums.DemodIqBranchType ConvertIqPartMACEnumToMeasEnum(MAC.DemodIQPartType iqPart)
        {
            switch (iqPart)
            {
                case MAC.DemodIQPartType.I_PHASE:
                    return WcdmaEnums.DemodIqBranchType.I_PHASE;
                case MAC.DemodIQPartType.Q_PHASE:
                    return WcdmaEnums.DemodIqBranchType.Q_PHASE;
                case MAC.DemodIQPartType.IQ_COMBINE:
                default:
                    return WcdmaEnums.DemodIqBranchType.IQ_COMBINED;
            }
        }

        /// <summary>
        /// Converts a time offset into chips. Base-station STTD runs use the record's own
        /// TimeOffset and ignore resultTimeOffset. All other runs adjust resultTimeOffset, scale it
        /// by 1e-6 and subtract the trigger interpolator time before multiplying by the chip rate.
        /// </summary>
        private double CalcTimeOffsetInChip(double resultTimeOffset,int freqIndex)
        {
            double adjusteTimeOffset;
            double timeOffsetInChip;

            double chipRate = (double)m_ChipRate.Value;
            bool isBase = RhoCommon.IsBase(m_data);
            WcdmaEnums.DemodSyncTypeBs syncType = (WcdmaEnums.DemodSyncTypeBs)DDUtil.ExtractEnumVal(m_data, "Sync Type for BTS");

            if (isBase && syncType == WcdmaEnums.DemodSyncTypeBs.STTD)
            {
                // When the STTD difference result is not valid, a fixed value is returned in place
                // of a measurement, kept apart from the 999 placeholder of inactive slots.
                if (m_MacMeas.ResultsTable[freqIndex].SttdDiffResultValid == true)
                {
                    adjusteTimeOffset = m_MacMeas.ResultsTable[freqIndex].TimeOffset;
                    // For example, an offset of 0.5 with a chip rate of 4e6 gives 0.5 × 1e-6 × 4e6
                    // = 2 chips.
                    timeOffsetInChip = adjusteTimeOffset * 1.0e-6 * chipRate;
                }
                else
                {
                    // Do not measurable. Not displayed as 999 which is already used for
                    // 'Inactive Slot'
                    timeOffsetInChip = 3.84e06;
                }
            }
            else
            {
                adjusteTimeOffset = MAC.WcdmaDemodCommon.AdjustTimeOffset(resultTimeOffset, chipRate);
                // For example, with an adjusted offset of 10, a trigger interpolator time of 2e-6
                // and a chip rate of 4e6, the result is (10e-6 - 2e-6) × 4e6 = 32 chips.
                timeOffsetInChip = ((adjusteTimeOffset * 1.0e-6) -
                               (m_MacMeas.TriggerInterpolatorTimeSr)) * chipRate;
            }
            return timeOffsetInChip;
        }

        /// <summary>
        /// Reads one code's normalized power from a slot's CDP vector in the FrequencyIndex record
        /// and returns it in dB, floored at -120. It returns -999 when the vector holds one entry
        /// or none.
        /// </summary>
        private double GetSlotCdp(bool isBase,int slotIndex, int level, int index, int iqPart)
        {
            ArraySegmentEx<float> cdpv =
                m_MacMeas.ResultsTable[m_FrequencyIndex.Value].BebopTraces[slotIndex].NormalizedCDPV;
            int levelOffset = GetLevelOffset(isBase,level);
            double cdp = InvalidValueDouble;
            if (cdpv.Length > 1)
            {
                cdp = GetValueFromCdVector(isBase, cdpv, levelOffset, index, iqPart);
            }
            return cdp;
        }

        /// <summary>
        /// Same lookup as GetSlotCdp but on the normalized CDE vector, with the same -999 and -120
        /// outcomes.
        /// </summary>
        private double GetSlotCde(bool isBase,int slotIndex, int level, int index, int iqPart)
        {
            ArraySegmentEx<float> cdev =
                m_MacMeas.ResultsTable[m_FrequencyIndex.Value].BebopTraces[slotIndex].NormalizedCDEV;
            int levelOffset = GetLevelOffset(isBase,level);
            double cde = InvalidValueDouble;
            if (cdev.Length > 1)
            {
                cde = GetValueFromCdVector(isBase, cdev, levelOffset, index, iqPart);
            }
            return cde;
        }

        /// <summary>
        /// Calculate offset of one-dimension vector of code domain power/error vector in Bebop
        /// based on code level (spread factor level).
        /// </summary>
        /// <param name="isBase">is BaseStation or not.</param>
        /// <param name="level">level the code domain power/error vector.</param>
        /// <returns>offset of one-dimension vector in Bebop that is corresponding to the specified
        ///          code level between SF4 and SF 256.</returns>
        private int GetLevelOffset(bool isBase, int level)
        {
            // The offset is the total length of all levels below the requested one, counted from
            // the lowest level in use, which depends on base-station mode and HSDPA.
            int minCodeLevel = RhoCommon.MinSpreadingCodeLevel(isBase, RhoCommon.IsHsdpaEnabled(m_data));
            int levelOffset = 0;
            int orgCdpOffset = 0;
            if (level != minCodeLevel)
            {
                // For example, with a minimum level of 2 and level 4, the offset is 2² + 2³ = 12.
                // A level at or below the minimum gives 0.
                for (int i = minCodeLevel; i < level; i++)
                {
                    orgCdpOffset = (int)Math.Pow(2.0, (double)i);
                    levelOffset = levelOffset + orgCdpOffset;
                }
            }
            return levelOffset;
        }

        /// <summary>
        /// Get certain value from code domain power/error vector in Bebop.
        /// </summary>
        /// <param name="isBase"></param>
        /// <param name="CdVector">code domain power/error vector obtained by FW /// </param>
        /// <param name="levelOffset">Offset of one-dimensional vector of code domain power/error
        ///            vector in Bebop corresponding to specified code level</param>
        /// <param name="index">spreading code index located by code level</param>
        /// <param name="iqPart">
        /// Q Phase for HSPDSCH in Preamble slot (BBToolワーク)
        /// < BBToolワーク >
        /// data_i(1)  data_q(2)  data_q(3)  data_i(4)  
        /// data_i(5)  data_q(6)  data_q(7)  data_i(8)  
        /// Q Phase for all case excpet HSPDSCH in Preamble slot
        /// < 標準値 >                                   
        /// Assumed that power of Q phase and I phase are the same in HSDPA activated,
        /// </param>
        /// <returns>Value of Specified CDE in uint of Linear</returns>
        private double GetValueFromCdVector(bool isBase, ArraySegmentEx<float> CdVector, int levelOffset,
            int index, int iqPart)
        {
            double retval;

            // On base-station runs the vector has one value per code.
            if (isBase)
            {
                retval = CdVector[levelOffset + index];
            }
            else
            {
                retval = CdVector[levelOffset * 2 + index * 2 + iqPart];
            }

            // Values below 1E-120, including zero and negatives, are reported as -120 dB rather
            // than passed to Log10.
            if (retval >= 1E-120)
            {
                retval = 10 * Math.Log10(retval);
            }
            else
            {
                retval = -120;
            }
            return retval;
        }

        /// <summary>
        /// calculate the mean in the active slots
        /// </summary>
        /// <param name="flag">the flag which indicates if the slot is active</param>
        /// <param name="src">source array ,it contain both valid and invalid slot</param>
        /// <param name="numOfActiveSlots">the number of active slots</param>
        /// <returns></returns>
        private double CalcMeanInActiveSlots(bool[] flag, double[] src, int numOfActiveSlots)
        {
            // numOfActiveSlots only gates the calculation; the divisor is the number of true
            // flags. flag must be at least as long as src, or indexing throws.
            if (numOfActiveSlots > 0)
            {
                // Calculate the value used to divide the sum.
                int numOfEffectiveSlots = 0;

                double dest = 0;

                for (int i = 0; i < src.Length; i++)
                {
                    if (flag[i])   //* if it is a active slot
                    {
                        dest = dest + src[i];
                        numOfEffectiveSlots++;
                    }
                }

                // Display "0" in case Invalid AllInactive.
                if (numOfEffectiveSlots != 0)
                {
                    dest = dest / numOfEffectiveSlots;  // Calculate mean value.
                }
                else
                {
                    dest = 0.0;	// All inactive slot
                }
                return dest;
            }
            else // all inactive slot means invalid AllInactive Slots
            {
                return 0;
            }
        }

        /// <summary>
        /// Builds one entry per slot, counting up from the first value of indexSlot and wrapping at
        /// 15. A start of 13 with 4 slots gives 13, 14, 0, 1. indexSlot must not be empty, and its
        /// first value is truncated to int.
        /// </summary>
        private double[] CreateSlotIndexArray(double[] indexSlot, int numSlots)
        {
            double[] slotIndexArray = new double[numSlots];
            int startSlot = (int)indexSlot[0];
            for (int i = 0; i < numSlots; i++)
            {
                int mod = ( startSlot + i ) % 15;

                slotIndexArray[i] = mod;
            }
            return slotIndexArray;
        }

        /// <summary>
        /// Sizes the inactive-slot chip trace to 2560 entries and fills every entry with 0.
        /// </summary>
        private void InitializeInactiveChipTrace()
        {
            float dummyValue = 0.0f;
            m_inactiveChipTrace.Resize(2560);
            for (int i = 0; i < 2560; i++)
            {
                m_inactiveChipTrace[i] = dummyValue;
            }
        }
        #endregion


        #region MeasOffset Tab
        /// <summary>
        /// Publishes the results of the slot selected by Meas Offset in the FrequencyIndex record.
        /// Meas Offset must be a valid slot index there.
        /// </summary>
        private void CalcMeasOffsetMetricsValid(bool isBase)
        {
            int measOffset = m_MeasOffset.Value;
            double chipRate = (double)m_ChipRate.Value;
            int fIdx = m_FrequencyIndex.Value;

            // The IQ buffer is resized to the slot's decision-point count, which must fit within
            // the 5120-float capacity reserved in PrepareResources.
            m_iqTrace.Resize(m_MacMeas.ResultsTable[fIdx].BebopTraces[measOffset].GlobalDecisionPointV.Length);
            m_MacMeas.ResultsTable[fIdx].BebopTraces[measOffset].GlobalDecisionPointV.CopyTo(m_iqTrace);
            m_IqTraceVector.Value = (ListValue)ListValueUtil.CopyAndGetSAListValue(m_iqTrace, m_iqTrace_Copy);
            UpdateTraceForIQPolar(m_iqTrace);

            m_RhoMeasOffset.Value = m_MacMeas.ResultsTable[fIdx].BebopTraces[measOffset].GlobalRho;
            m_RmsEvmMeasOffset.Value = m_MacMeas.ResultsTable[fIdx].BebopTraces[measOffset].GlobalRmsEVM;
            m_PeakEvmMeasOffset.Value = m_MacMeas.ResultsTable[fIdx].BebopTraces[measOffset].GlobalPeakEVM;
            m_FreqErrorMeasOffset.Value = m_MacMeas.ResultsTable[fIdx].BebopTraces[measOffset].GlobalRmsFrequencyError;
            // CPICH power here is the CDP of code level 8, code index 0 and I/Q part 0, so it is
            // in dB with the same -999 and -120 outcomes as GetSlotCdp.
            m_CpichPowerMeasOffset.Value = GetSlotCdp(isBase, measOffset, 8, 0, 0);
            m_TotalPowerMeasOffset.Value = m_MacMeas.ResultsTable[fIdx].BebopTraces[measOffset].TotalPowerInThisSlotInDBm;
            m_MagErrorMeasOffset.Value = m_MacMeas.ResultsTable[fIdx].BebopTraces[measOffset].GlobalRmsMagnitudeError;
            m_PhaseErrorMeasOffset.Value = m_MacMeas.ResultsTable[fIdx].BebopTraces[measOffset].GlobalRmsPhaseError;
            m_IqOffsetMeasOffset.Value = m_MacMeas.ResultsTable[fIdx].BebopTraces[measOffset].GlobalIQOffset;

            // The time offset comes from the measurement-level TimeOffset, not from the selected
            // slot.
            m_TimeOffsetMeasOffset.Value = CalcTimeOffsetInChip(m_MacMeas.TimeOffset, fIdx);
            m_PeakCdeMeasOffset.Value = MathUtilities.LinearPowerToDb(m_MacMeas.ResultsTable[fIdx].BebopTraces[measOffset].PeakCdeValue);
            m_PeakCdeCodeLevelMeasOffset.Value = m_MacMeas.ResultsTable[fIdx].BebopTraces[measOffset].PeakCdeCodeLevel;
            m_PeakCdeCodeIndexMeasOffset.Value = m_MacMeas.ResultsTable[fIdx].BebopTraces[measOffset].PeakCdeCodeIndex;
            m_PeakCdeIqPartMeasOffset.Value = ConvertIqPartMACEnumToString(m_MacMeas.ResultsTable[fIdx].BebopTraces[measOffset].PeakCdeIQPart);

            m_PeakActiveCdeMeasOffset.Value = MathUtilities.LinearPowerToDb(m_MacMeas.ResultsTable[fIdx].BebopTraces[measOffset].PeakActiveCdeValue);
            m_PeakActiveCdeCodeLevelMeasOffset.Value = m_MacMeas.ResultsTable[fIdx].BebopTraces[measOffset].PeakActiveCdeCodeLevel;
            m_PeakActiveCdeCodeIndexMeasOffset.Value = m_MacMeas.ResultsTable[fIdx].BebopTraces[measOffset].PeakActiveCdeCodeIndex;
            m_PeakActiveCdeIqPartMeasOffset.Value = ConvertIqPartMACEnumToString(m_MacMeas.ResultsTable[fIdx].BebopTraces[measOffset].PeakActiveCdeIQPart);

            m_NumOfActiveChannelsMeasOffset.Value = m_MacMeas.ResultsTable[fIdx].BebopTraces[measOffset].NumActiveChannels;

            m_FirstSlotNumber.Value = m_MacMeas.ResultsTable[fIdx].BebopTraces[measOffset].FirstPcgIndex;
            // PSCH and SSCH powers are published only on base-station runs; other runs get -999.
            if(isBase)
            {
                m_PschAvgPower.Value = m_MacMeas.ResultsTable[fIdx].BebopTraces[measOffset].UnnormalizedPSCHPowerInDBm;
                m_SschAvgPower.Value = m_MacMeas.ResultsTable[fIdx].BebopTraces[measOffset].UnnormalizedSSCHPowerInDBm;
            }
            else
            {
                m_PschAvgPower.Value = InvalidValueDouble;
                m_SschAvgPower.Value = InvalidValueDouble;
            }
            m_PreambleSignatureResult.Value = m_MacMeas.PreambleSignatureSr;
        }

        /// <summary>
        /// Writes the invalid value to every meas-offset result: -999 for numbers, empty for I/Q
        /// text, and 0 for the active channel count. Traces are not touched.
        /// </summary>
        private void CalcMeasOffsetMetricsInvalid()
        {
            m_RhoMeasOffset.Value = InvalidValueDouble;
            m_RmsEvmMeasOffset.Value = InvalidValueDouble;
            m_PeakEvmMeasOffset.Value = InvalidValueDouble;
            m_FreqErrorMeasOffset.Value = InvalidValueDouble;
            m_CpichPowerMeasOffset.Value = InvalidValueDouble;
            m_TotalPowerMeasOffset.Value = InvalidValueDouble;
            m_MagErrorMeasOffset.Value = InvalidValueDouble;
            m_PhaseErrorMeasOffset.Value = InvalidValueDouble;
            m_IqOffsetMeasOffset.Value = InvalidValueDouble;
            m_TimeOffsetMeasOffset.Value = InvalidValueDouble;
            m_PeakCdeMeasOffset.Value = InvalidValueDouble;
            m_PeakCdeCodeLevelMeasOffset.Value = InvalidValueInt;
            m_PeakCdeCodeIndexMeasOffset.Value = InvalidValueInt;
            m_PeakCdeIqPartMeasOffset.Value = string.Empty;

            m_PeakActiveCdeMeasOffset.Value = InvalidValueDouble;
            m_PeakActiveCdeCodeLevelMeasOffset.Value = InvalidValueInt;
            m_PeakActiveCdeCodeIndexMeasOffset.Value = InvalidValueInt;
            m_PeakActiveCdeIqPartMeasOffset.Value = string.Empty;

            m_NumOfActiveChannelsMeasOffset.Value = 0;
            m_FirstSlotNumber.Value = InvalidValueInt;
            m_PschAvgPower.Value = InvalidValueDouble;
            m_SschAvgPower.Value = InvalidValueDouble;
            m_PreambleSignatureResult.Value = InvalidValueInt;
        }

        #endregion

        #region IQ Polar Part (Migration target)

        private void UpdateTraceForIQPolar(ArraySegmentEx<float> iqTrace)
        {
            CalculatePartialTrace(iqTrace, m_iqTraceInterpolatedPartial);

            // Normalize array
            QpskEvmMeasurement.NormalizeIqTrace(m_iqTraceInterpolatedPartial, m_iPartialTrace, m_qPartialTrace);

            // Output IQ Trace Vector
            m_IPolarVector.Value = (ListValue)ListValueUtil.CopyAndGetSAListValue(m_iPartialTrace, m_iPartialTrace_Copy);
            m_QPolarVector.Value = (ListValue)ListValueUtil.CopyAndGetSAListValue(m_qPartialTrace, m_qPartialTrace_Copy);

            // The full trace is computed only on request because it can reach 8 times the input
            // length.
            if (m_FullVector.Value)
            {
                // Calculate Full data
                CalculateFullTrace(iqTrace, m_iqTraceInterpolatedFull);

                // Normalize array
                QpskEvmMeasurement.NormalizeIqTrace(m_iqTraceInterpolatedFull, m_iFullTrace, m_qFullTrace); 

                // Output IQ Trace Vector
                m_IFullPolarVector.Value = (ListValue)ListValueUtil.CopyAndGetSAListValue(m_iFullTrace, m_iFullTrace_Copy);
                m_QFullPolarVector.Value = (ListValue)ListValueUtil.CopyAndGetSAListValue(m_qFullTrace, m_qFullTrace_Copy);
            }
            else
            {
                m_IFullPolarVector.Value = new ListValue(new double[1]); // A NaN output corrupts SCPI redout
                m_QFullPolarVector.Value = new ListValue(new double[1]);
            }
        }

        /// <summary>
        /// Selects the ChipOffset/IqChips window from the interleaved trace. With Interpolation on,
        /// it interpolates 8x and takes the window in interpolated points; otherwise it copies the
        /// raw points. The result is then rotated in place.
        /// </summary>
        private void CalculatePartialTrace(ArraySegmentEx<float> iqTrace, ArraySegmentEx<float> iqTraceInterpolated)
        {
            // Number of I/Q points in the trace (ignore Q data after decimation)
            int traceLength = iqTrace.Length / 2;

            // Trace
            int outputOffsetPoints, outputLengthPoints;
            if (m_Interpolation.Value)
            {
                // For example, with 100 input points, ChipOffset 10 and IqChips 20, the window
                // starts at interpolated point 80 and is 160 points long, which fits inside 100 ×
                // 8.
                outputOffsetPoints = m_ChipOffset.Value * 8;
                outputLengthPoints = m_IqChips.Value * 8;
                // The offset is clamped to the last valid point and the length to what remains, so
                // an out-of-range setting still shows at least one point. An empty trace holds the
                // offset at 0 and gives an empty window.
                outputOffsetPoints = Math.Max(0, Math.Min(outputOffsetPoints, traceLength * 8 - 1));
                outputLengthPoints = Math.Min(outputLengthPoints, traceLength * 8 - outputOffsetPoints);
            }
            else
            {
                outputOffsetPoints = m_ChipOffset.Value;
                outputLengthPoints = m_IqChips.Value;
                outputOffsetPoints = Math.Max(0, Math.Min(outputOffsetPoints, traceLength - 1));
                outputLengthPoints = Math.Min(outputLengthPoints, traceLength - outputOffsetPoints);
            }
            // This sizes the buffer for the window. When interpolating, InterpolatedTrace resizes
            // it again, first to the full interpolated length and then to the points actually
            // copied.
            iqTraceInterpolated.Resize(2 * outputLengthPoints);
            if (m_Interpolation.Value)
            {
                // Interpolate
                InterpolatedTrace(iqTrace, outputOffsetPoints, outputLengthPoints, iqTraceInterpolated);  
            }
            else
            {
                // No Interpolation
                for (int k = outputOffsetPoints; k < outputOffsetPoints + outputLengthPoints; k++)
                {
                    iqTraceInterpolated[2 * (k - outputOffsetPoints)] = iqTrace[2 * k];
                    iqTraceInterpolated[2 * (k - outputOffsetPoints) + 1] = iqTrace[2 * k + 1];
                }
            }

            // The rotation acts on the final window only, after interpolation or copying.
            QpskEvmMeasurement.RotateConstellation(m_FortyfiveDegRot.Value, iqTraceInterpolated);
        }

        /// <summary>
        /// Full-vector variant: starts at offset 0 and keeps the whole trace. With interpolation,
        /// InterpolatedTrace stops at the end of the interpolated data, so the output is
        /// (N-1)*8+1 points.
        /// </summary>
        private void CalculateFullTrace(ArraySegmentEx<float> iqTrace, ArraySegmentEx<float> iqTraceInterpolated)
        {
            // Number of I/Q points in the trace (ignore Q data after decimation)
            int traceLength = iqTrace.Length / 2;

            // Trace
            int outputOffsetPoints = 0, outputLengthPoints;
            // Requests the whole trace: 8 points per input point when interpolating, otherwise
            // exactly the input length.
            if (m_Interpolation.Value)
            {
                outputLengthPoints = traceLength * 8;
            }
            else
            {
                outputLengthPoints = traceLength;
            }
            // When not interpolating, this length equals the input length, so the CopyTo below
            // fills the buffer exactly.
            iqTraceInterpolated.Resize(2 * outputLengthPoints);
            if (m_Interpolation.Value)
            {
                // Interpolate
                InterpolatedTrace(iqTrace, outputOffsetPoints, outputLengthPoints, iqTraceInterpolated);
            }
            else
            {
                // No Interpolation
                iqTrace.CopyTo(iqTraceInterpolated);
            }

            QpskEvmMeasurement.RotateConstellation(m_FortyfiveDegRot.Value, iqTraceInterpolated);
        }

        /// <summary>
        /// Upsamples the interleaved I/Q trace by 8, using 12 neighbouring input points (5 before,
        /// 6 after) weighted by m_ImpulseResponse. It then shifts the requested window to the front
        /// and trims the buffer to it. The buffer must have room for the full interpolated length
        /// before trimming.
        /// </summary>
        private void InterpolatedTrace(ArraySegmentEx<float> iqTrace, int outputOffsetPoints, int outputLengthPoints,
            ArraySegmentEx<float> iqTraceInterpolated)
        {
            // Number of I/Q points in the trace (ignore Q data after decimation)
            int traceLength = iqTrace.Length / 2;

            // The filter has 48 taps on each side of the centre, matching the 97-tap
            // m_ImpulseResponse.
            int impulseResponseHalfLength = 8 * 6;
            int impulseResponseLength = impulseResponseHalfLength * 2 + 1;

            if (traceLength >= 1)
            {
                // Interpolate
                int interpolatedTraceLength = (traceLength - 1) * 8 + 1;
                // The buffer first holds every interpolated point, even when only a window is
                // wanted.
                iqTraceInterpolated.Resize(2 * interpolatedTraceLength);
                int k, m;
                for (k = 0; k < interpolatedTraceLength; k++)
                {
                    double interpolatedIOutput = 0.0;
                    double interpolatedQOutput = 0.0;

                    // For example, k = 19 gives traceIndex 2 and impResIndex 3, so the sum runs
                    // over input points 0 to 8.
                    int traceIndex = k / 8;
                    int impResIndex = k - traceIndex * 8;

                    int min, max;
                    // Near the start the window begins at input point 0. Near the end it stops at
                    // the last input point, so no read goes outside the trace.
                    if (traceIndex < 5)
                    {
                        min = -traceIndex;
                        max = 6;
                    }
                    else if (traceIndex > traceLength - 6 - 1)
                    {
                        min = -5;
                        max = traceLength - traceIndex - 1;
                    }
                    else
                    {
                        min = -5;
                        max = 6;
                    }
                    for (m = min; m <= max; m++)
                    {
                        // With m from -5 to 6, the tap index impResIndex - 8m + 48 stays between
                        // impResIndex and impResIndex + 88, inside the 97 taps. When m = 0 the tap
                        // lies impResIndex steps after the centre.
                        double coefficient = m_ImpulseResponse[impResIndex - m * 8 + impulseResponseHalfLength];
                        float tmpI = iqTrace[2 * (traceIndex + m)];
                        float tmpQ = iqTrace[2 * (traceIndex + m) + 1];
                        interpolatedIOutput = interpolatedIOutput + tmpI * coefficient;
                        interpolatedQOutput = interpolatedQOutput + tmpQ * coefficient;
                    }
                    iqTraceInterpolated[2 * k] = (float)(interpolatedIOutput);
                    iqTraceInterpolated[2 * k + 1] = (float)(interpolatedQOutput);
                }

                // Load requested portion of interpolated data
                int numPoints = interpolatedTraceLength;
                // The requested window is shifted to the front in place. This only
                // works because each copy reads an index at or after the one it writes.
                if (outputOffsetPoints >= 0)
                {
                    // Points past the end of the interpolated data are never copied. A window that
                    // runs past (N-1)·8+1 points is shortened to what exists.
                    numPoints = 0;
                    for (k = outputOffsetPoints; k < outputOffsetPoints + outputLengthPoints && k < interpolatedTraceLength; k++)
                    {
                        iqTraceInterpolated[2 * (k - outputOffsetPoints)] = iqTraceInterpolated[2 * k];
                        iqTraceInterpolated[2 * (k - outputOffsetPoints) + 1] = iqTraceInterpolated[2 * k + 1];
                        numPoints++;
                    }
                }

                // Resize output data
                iqTraceInterpolated.Resize(2 * numPoints);
            }
            else
            {
                // An empty input trace produces an empty output.
                iqTraceInterpolated.Resize(0);
            }
        }

        /// <summary>
        /// Samples MathUtilities.sinc with the Alpha parameter at 97 positions from -6 to +6 in
        /// steps of 1/8. Position 0 therefore falls on index 48, the centre used by
        /// InterpolatedTrace.
        /// </summary>
        private double[] GetImpulseResponse()
        {
            int impulseResponseLength = 8 * 12 + 1;
            int impulseResponseHalfLength = (impulseResponseLength - 1) / 2;
            double[] impulseResponse = new double[impulseResponseLength];

            double impulseResponseSampleInterval = 1.0 / 8;
            double symbolPosition = -6.0;
            for (int m = 0; m < impulseResponseLength; m++)
            {
                impulseResponse[m] = MathUtilities.sinc(symbolPosition, m_Alpha.Value);
                symbolPosition += impulseResponseSampleInterval;
            }

            return impulseResponse;
        }

        #endregion

        #region OVSF new results
        /// <summary>
        /// Walks the active channel list as triples (level, code index, I/Q part) and appends five
        /// values per channel for the meas-offset slot: symbol rate, code index, I/Q code, CDP dB
        /// and CDE dB. Any trailing entries after the last full triple make the indexing throw.
        /// </summary>
        private void CalcActiveChannelInfo(float[] activeChannelList, bool isBase)
        {
            // Get Meas Offset Slot index of bebop device
            int measOffset = m_MeasOffset.Value;

            // Temp Value
            ArrayList activeCodeTemp = new ArrayList();

            // Process for list including three data: Spread factor, Code index, IQ part
            for (int i = 0; i < activeChannelList.Length; i = i + 3)
            {
                // Spread factor
                int level = (int)activeChannelList[i];

                // Code index
                int code_index = (int)activeChannelList[i + 1];

                // IQ part
                int iq_part = (int)activeChannelList[i + 2];

                // Set Symbol Rate
                activeCodeTemp.Add((double)(WcdmaCommonUtil.GetSymbolRate(level)));

                // Set Code index
                activeCodeTemp.Add((double)code_index);

                // Set I/Q Part
                double iqPartTemp;
                // Base-station channels have no I/Q branch and are marked 999. Other runs encode
                // part 0 as 1 and any other value as -1.
                if (isBase)
                {
                    iqPartTemp = 999; // n/a
                }
                else
                {
                    iqPartTemp = (iq_part == 0) ? 1 : -1; // 0:I phase, 1:Q phase
                }
                activeCodeTemp.Add(iqPartTemp);

                // Get Slot CDP and CDE
                activeCodeTemp.Add(GetSlotCdp(isBase, measOffset, level, code_index, iq_part));
                activeCodeTemp.Add(GetSlotCde(isBase, measOffset, level, code_index, iq_part));
            }

            // ArrayList.ToArray(typeof(double)) needs every element to be a double, which is why
            // each value above is added with an explicit double cast.
            m_OvsfResultsVector.Value = new ListValue((double[])activeCodeTemp.ToArray(typeof(double)));
        }
        #endregion
    }
}
