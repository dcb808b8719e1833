/*
 * Turns the per-slot demodulation results held by a RhoWcdmaMac into WCDMA modulation-accuracy
 * results written back into a data dictionary. Initialize caches the dictionary entries,
 * PrepareResources sizes the reusable trace buffers, and Go then reruns the MAC while the
 * measurement offset has changed, builds per-slot arrays and capture summaries, folds them into
 * averaged and maximum results, fills the meas-offset, code-domain and scalar lists, and checks
 * limits. The per-slot arrays and the *Slot fields are the shared state:
 * CalcCaptureTimeSummaryTrace writes them and Average reads them, so that order must hold. Sync
 * errors and PRACH preamble EVM replace many results with -999, 999 or NaN placeholders.
 */
using System;
using System.Collections;

using Agilent.Common.MemoryManager;
using BriroDor.Dsp;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Measurements.DemodMeasUtil;
using BriroDor.Measurements.Misc;
using BriroDor.Measurements.QpskEvm;
using BriroDor.Measurements.WcdmaEnums;
using BriroDor.MAC;
using BriroDor.LogicalLicenseInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using DemodSyncTypeBs = BriroDor.Measurements.WcdmaEnums.DemodSyncTypeBs;

namespace BriroDor.Measurements.WcdmaRho
{
    /// <summary>
    /// Call order implied by the public members: the constructor already runs Initialize;
    /// PrepareResources must run before the first Go, because Go resizes and writes into the
    /// segments it allocates; ReleaseResources drops the per-slot arrays, which the next Go then
    /// reallocates. IsAborted and IsSyncError are plain flags set from outside, and Go reads them
    /// at fixed points.
    /// </summary>
    public class ResultsGenerator
    {
        /// <summary>
        /// Marker for results that do not apply, such as CPICH power in UE mode, peak CDE for a
        /// PRACH preamble, or a missing code-domain vector in the GetSlot* helpers. Average also
        /// compares Avg 64QAM RCDE Avg against it to tell that no earlier value exists.
        /// </summary>
        private const double IGNORE_DOUBLE_VALUE = -999;
        /// <summary>
        /// Written into the per-slot EVM, peak CDE value, frequency error, CPICH power and total
        /// power entries of slots not judged active. Unlike the -999 marker it sits at the top of
        /// the range.
        /// </summary>
        private const double INVALID_PARAMETER = 999;
        /// <summary>
        /// Integer counterpart of the -999 marker, used for code levels, code indexes, the first
        /// slot number and the preamble signature.
        /// </summary>
        private const int IGNORE_INT_VALUE = -999;
        /// <summary>
        /// Empty I/Q text used for meas-offset results under sync error and as the starting peak
        /// R-CDE I/Q part. The MAC's IQ value also converts to an empty string, so an empty string
        /// does not by itself mean invalid.
        /// </summary>
        private const string INVALID_PARAMETER_CHAR = "";

        /// <summary>
        /// Pools that back every ArraySegmentEx buffer below. PrepareResources allocates each
        /// segment from one of these once, and later code only resizes within that allocation.
        /// </summary>
        private ArrayManager<double> m_ArrayManagerDouble;
        private ArrayManager<float> m_ArrayManagerFloat;

        /// <summary>
        /// MAC engine whose BebopTraces, IsActiveSlotVr and code-domain vectors supply every number
        /// this class publishes. RunBebop reruns it when the measurement offset changes.
        /// </summary>
        private RhoWcdmaMac m_MacMeas;
        private IDataDictionary m_data;
        private IMessageService m_messageService;

        /// <summary>
        /// One-element -999 list published wherever a whole trace has no valid data. Each use wraps
        /// it in a new SAListValue.
        /// </summary>
        private double[] m_invalidTrace = new double[] { -999 };
        /// <summary>
        /// Block of NumOfChipsInSlot zeros, copied into the chip-level EVM, magnitude-error and
        /// phase-error traces for each inactive slot so that those traces keep one fixed stride per
        /// slot.
        /// </summary>
        private ArraySegmentEx<float> m_inactiveChipTrace = new ArraySegmentEx<float>();

        /// <summary>
        /// Raised with a null EventArgs near the end of every Go that gets past RunBebop and the
        /// abort check. Handlers run synchronously, before the RF burst trigger update.
        /// </summary>
        public event EventHandler YAutoScalingRequested;

        #region Input Data

        /// <summary>
        /// Sixteen-entry summary list. CalcScalarResults builds it from live values and
        /// GenInvalidTraces replaces it with placeholders, so the two must keep the same entry
        /// order.
        /// </summary>
        private SAListParameter<double> m_ScalarResults1;
        private IIntParameter m_dpcchSlotFormatDetected;
        private IIntParameter m_prachPreambleSignatureDetected;
        /// <summary>
        /// Chip-level traces across the whole capture, published from the float working segments
        /// through their double copies in CalcCaptureTimeSummaryTrace.
        /// </summary>
        private SAListParameter<double> m_EvmVector;
        private SAListParameter<double> m_MagErrorVector;
        private SAListParameter<double> m_PhaseErrorVector;
        private SAListParameter<double> m_IqTraceVector;
        /// <summary>
        /// Six integer pass/fail flags, where 1 means the limit was exceeded. CheckLimit fills it
        /// from live results and GenInvalidTraces sets all six to 1.
        /// </summary>
        private SAListParameter<double> m_PassFailList;
        private IIntParameter m_RmsEvmPassFail;
        private IIntParameter m_PeakEvmPassFail;
        private IIntParameter m_RhoPassFail;
        private IIntParameter m_PeakCdePassFail;
        private IIntParameter m_FreqErrorPassFail;
        private IIntParameter m_CpichPowerPassFail;
        /// <summary>
        /// Five doubles per active channel of the measurement-offset slot: symbol rate, code index,
        /// I/Q sign, CDP in dB and CDE in dB. The placeholder in GenInvalidTraces keeps the same
        /// five-value shape.
        /// </summary>
        private SAListParameter<double> m_OvsfResultsVector;
        private SAListParameter<double> m_SingleSlotCdpVector;
        private SAListParameter<double> m_SingleSlotSymbolWidth;
        private SAListParameter<double> m_SingleSlotActiveStates;
        /// <summary>
        /// Per-slot result lists: each holds one entry per slot of the capture, in slot order,
        /// taken directly from the arrays filled in CalcCaptureTimeSummaryTrace.
        /// </summary>
        private SAListParameter<double> m_RmsEvmVectorPerSlot;
        private SAListParameter<double> m_PeakCdeVectorPerSlot;
        private SAListParameter<double> m_FreqErrorVectorPerSlot;
        private SAListParameter<double> m_SlotCpichPowerVector;
        private SAListParameter<double> m_SlotAverageTotalPowerVector;
        /// <summary>
        /// Thirteen averaged results in a fixed order. The n=15 list below holds the thirteen
        /// matching maximum results in the same positions, so a change to one order must be made in
        /// both.
        /// </summary>
        private SAListParameter<double> m_ScalarResults14;
        private IDoubleParameter m_RmsEvmAvg;
        private IDoubleParameter m_PeakEvmAvg;
        private IDoubleParameter m_MagErrorAvg;
        private IDoubleParameter m_PhaseErrorAvg;
        private IRelativeAmplitudeParameter m_IqOffsetAvg;
        private IFrequencyParameter m_FreqErrorAvg;
        private IDoubleParameter m_RhoResultAvg;
        private IRelativeAmplitudeParameter m_PeakCdeAvg;
        private IIntParameter m_PeakCdeChNum;
        private IIntParameter m_NumOfActiveChannelsAvg;
        private IDoubleParameter m_TimeOffsetAvg;
        private IRelativeAmplitudeParameter m_CpichPowerSlotAvg;
        private IAmplitudeParameter m_TotalPowerSlotAvg;
        private IIntParameter m_FirstSlotNumber;
        private SAListParameter<double> m_ScalarResults15;
        private IDoubleParameter m_RmsEvmMax;
        private IDoubleParameter m_PeakEvmMax;
        private IDoubleParameter m_MagErrorMax;
        private IDoubleParameter m_PhaseErrorMax;
        private IRelativeAmplitudeParameter m_IqOffsetMax;
        private IFrequencyParameter m_FreqErrorMax;
        private IDoubleParameter m_RhoResultMax;
        private IRelativeAmplitudeParameter m_PeakCdeMax;
        private IDoubleParameter m_TimeOffsetMax;
        private IRelativeAmplitudeParameter m_CpichPowerSlotMax;
        private IAmplitudeParameter m_TotalPowerSlotMax;
        /// <summary>
        /// Five doubles per active channel: symbol rate, code index, I/Q sign, R-CDE in dB and a
        /// constant -999 in the fifth place.
        /// </summary>
        private SAListParameter<double> m_ActiveRCdeChannelListVector;
        private SAListParameter<double> m_ScalarResults17;
        private IRelativeAmplitudeParameter m_Avg64QamRCdeAvg;
        private IRelativeAmplitudeParameter m_PeakRCdeAvg;
        private SAListParameter<double> m_ScalarResults18;
        private IRelativeAmplitudeParameter m_Avg64QamRCdeMax;
        private IRelativeAmplitudeParameter m_PeakRCdeMax;
        private IDoubleParameter m_PeakRCdeMaxSymbolRate;
        private IDoubleParameter m_PeakRCdeMaxCodeIndex;
        private IDoubleParameter m_PeakRCdeMaxIqPart;
        private SAListParameter<double> m_ScalarResults19;
        private IDoubleParameter m_DetectedPScrmableCode;
        private IRelativeAmplitudeParameter m_IQGainImbalanceAvg;
        private IRelativeAmplitudeParameter m_IQGainImbalanceMax;
        private IDoubleParameter m_IQQuadratureErrorAvg;
        private IDoubleParameter m_IQQuadratureErrorMax;
        private SAListParameter<double> m_ScalarResults20;
        private IDoubleParameter m_IOffsetAvg;
        private IDoubleParameter m_IOffsetMax;
        private IDoubleParameter m_QOffsetAvg;
        private IDoubleParameter m_QOffsetMax;


        /// <summary>
        /// Averaging control read by Average. Averaging applies only when the state is on and the
        /// counter has passed 1; otherwise each capture's values are published directly.
        /// </summary>
        private IBooleanParameter m_averageState;
        private IIntParameter m_averageCounter;

        // for extended result
        private IIntParameter m_MeasOffset;
        /// <summary>
        /// Compared with Meas Offset at each RunBebop pass. While the two differ, the MAC is rerun
        /// with the new offset, then a snapshot is taken.
        /// </summary>
        private IIntParameter m_MeasOffsetLastLook;
        private IFrequencyParameter m_ChipRate;
        private IDoubleParameter m_RmsEvmLimit;
        private IDoubleParameter m_PeakEvmLimit;
        private IDoubleParameter m_RhoLimit;
        private IRelativeAmplitudeParameter m_PeakCdeLimit;
        private IFrequencyParameter m_FrequencyErrorLimit;
        private IRelativeAmplitudeParameter m_CpichReference;
        private IRelativeAmplitudeParameter m_CpichTolerance;
        private IBooleanParameter m_EvmResultIqOffset;
        private IRelativeAmplitudeParameter m_ActiveSetThreshold;
        private IBooleanParameter m_ActiveSetThresholdAuto;
        private IBooleanParameter m_DtxBurstDetect;
        private IBooleanParameter m_hspaPlusEnable;

        // IQ polar settings
        private IIntParameter m_ChipOffset;
        /// <summary>
        /// Polar-trace settings read at each use. ChipOffset and IqChips pick the window of
        /// decision points, Interpolation resamples by ChipOverSampling, FortyfiveDegRot rotates
        /// the constellation, and FullVector adds the whole-trace output. Alpha only shapes the
        /// impulse response built in the constructor.
        /// </summary>
        private IIntParameter m_IqChips;
        private IBooleanParameter m_Interpolation;
        private IBooleanParameter m_FortyfiveDegRot;
        private IBooleanParameter m_FullVector;
        private IDoubleParameter m_Alpha;
        #endregion

        #region Per Slot Data

        /// <summary>
        /// Per-slot results with one entry per slot of the capture, or a single entry for PRACH
        /// preamble EVM. All of them are allocated together in CalcCaptureTimeSummaryTrace, and
        /// index i always refers to slot i of m_MacMeas.BebopTraces and IsActiveSlotVr.
        /// </summary>
        private double[] firstPcgIndexSlot;
        private double[] slotRmsEvm;
        private double[] slotPeakEvm;
        private int[] slotPeakCdeCodeLevel;
        private int[] slotPeakCdeCodeIndex;
        /// <summary>
        /// I/Q part of each slot's peak CDE as text ("I", "Q" or empty). The *IqPartDouble arrays
        /// hold the same information as IqPhaseResultType numbers for list output.
        /// </summary>
        private string[] slotPeakCdeIqPart;
        private double[] slotPeakCdeIqPartDouble;
        private double[] slotPeakCdeValue;
        /// <summary>
        /// Flattened peak-CDE record per slot with a stride of ScalarResultNPeakCde. Offsets 0 to 3
        /// hold symbol rate, code index, I/Q enum and dB value; for example, with a stride of 4,
        /// slot 2 fills entries 8 to 11.
        /// </summary>
        private double[] slotPeakCde;
        private double[] freqError;
        private double[] numActiveChannels;
        private double[] rho;
        private double[] slotRmsMagError;
        private double[] slotRmsPhaseError;
        private double[] iqOffset;
        private double[] iOffset;
        private double[] qOffset;
        private double[] timeOffset;
        private double[] slotPeakActiveCde;
        private int[] slotPeakActiveCdeLevel;
        private int[] slotPeakActiveCdeIndex;
        private string[] slotPeakActiveCdeIqPart;
        private double[] slotPeakActiveCdeIqPartDouble;
        private double[] slotCpichPower;
        private double[] slotTotalPower;
        /// <summary>
        /// Peak R-CDE per slot. CalcCaptureTimeSummaryTrace writes these only in UE mode; in base
        /// mode they keep whatever the last UE run or the allocation left, and CalcScalarResults
        /// replaces the derived base results with -999.
        /// </summary>
        private double[] _slotPeakRCdeAvg;
        private double[] _slotPeakRCdeMax;
        private int[] _slotPeakRCdeMaxLevel;
        private int[] _slotPeakRCdeMaxIndex;
        private string[] _slotPeakRCdeMaxIqPart;
        private double[] _slotPeakRCdeMaxIqPartDouble;
        private double[] _slotIQGainImbalance;
        private double[] _slotIQQuadratureError;

        /// <summary>
        /// Capture-level reductions of the per-slot arrays, one average and one maximum per metric.
        /// CalcCaptureTimeSummaryTrace writes them and Average folds them into the averaged
        /// dictionary results.
        /// </summary>
        private double m_RmsEvmAvgSlot;
        private double m_RmsEvmMaxSlot;
        private double m_PeakEvmAvgSlot;
        private double m_PeakEvmMaxSlot;
        private double m_PeakCdeAvgSlot;
        private double m_PeakCdeMaxSlot;
        /// <summary>
        /// Code location (level, index, I/Q text) of the slot holding the capture's largest peak
        /// CDE. Average copies it to the dictionary only when that capture's peak becomes the
        /// reported maximum.
        /// </summary>
        private int m_PeakCdeCodeLevelValue;
        private int m_PeakCdeCodeIndexValue;
        private string m_PeakCdeCodeIqValue = string.Empty;
        private double m_PeakActiveCdeAvgSlot;
        private double m_PeakActiveCdeMaxSlot;
        private int m_PeakActiveCdeCodeLevelSlot;
        private int m_PeakActiveCdeCodeIndexSlot;
        private string m_PeakActiveCdeCodeIqValue = string.Empty;
        private double m_RCde64QamAvgSlot;
        private double m_RCde64QamMaxSlot;
        /// <summary>
        /// Running count of 64QAM channels over the averaging cycle. Average adds each capture's
        /// count while averaging and resets it otherwise; CalcScalarResults treats zero in base
        /// mode as no 64QAM seen.
        /// </summary>
        private int m_numOf64QamChInAvgCycle;
        /// <summary>
        /// Count of 64QAM channels found over all slots of this capture, and below, the number of
        /// slots holding at least one. Both are reset at the start of each
        /// CalcCaptureTimeSummaryTrace.
        /// </summary>
        private int m_numOf64QamChInCapture;
        private int m_numOf64QamSlots;
        private double m_PeakRCdeAvgSlot;
        private double m_PeakRCdeMaxSlot;
        private int m_PeakRCdeMaxSlotCodeLevel;
        private int m_PeakRCdeMaxSlotCodeIndex;
        private string m_PeakRCdeMaxSlotCodeIqValue = string.Empty;
        private double m_FreqErrorAvgSlot;
        private double m_FreqErrorMaxSlot;
        private double m_RhoAvgSlot;
        private double m_RhoMaxSlot;
        private double m_MagErrorAvgSlot;
        private double m_MagErrorMaxSlot;
        private double m_PhaseErrorAvgSlot;
        private double m_PhaseErrorMaxSlot;
        private double m_CpichAvgSlot;
        private double m_CpichMaxSlot;
        private double m_TotalPowerAvgSlot;
        private double m_TotalPowerMaxSlot;
        private int m_NumOfActiveChannelsAvgSlot;
        private int m_NumOfActiveChannelsMaxSlot;
        private double m_IqOffsetAvgSlot;
        private double m_IqOffsetMaxSlot;
        private double m_IOffsetAvgSlot;
        private double m_IOffsetMaxSlot;
        private double m_QOffsetAvgSlot;
        private double m_QOffsetMaxSlot;
        private double m_IQGainImbalanceAvgSlot;
        private double m_IQGainImbalanceMaxSlot;
        private double m_IQQuadratureErrorAvgSlot;
        private double m_IQQuadratureErrorMaxSlot;
        private double m_TimeOffsetAvgSlot;
        private double m_TimeOffsetMaxSlot;

        /// <summary>
        /// Flags set through the properties below. m_isPassOnPostProcess is reset to true at the
        /// start of every RunBebop and then copied from each MAC run.
        /// </summary>
        private bool m_isSyncError;
        private bool m_isAborted;
        private bool m_isPassOnPostProcess;

        #endregion

        #region Output Data

        // base
        private SAListParameter<double> m_SlotPeakCdeCodeLevel;
        private SAListParameter<double> m_SlotPeakCdeCodeIndex;
        private SAListParameter<double> m_SlotPeakCdeIqPart;
        private SAListParameter<double> m_SlotPeakCdeValue;
        /// <summary>
        /// Boolean per-slot active flags. CalcCaptureTimeSummaryTrace publishes the MAC's flags
        /// here and then reads them back as bool[] for every mean over active slots.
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
        /// <summary>
        /// Slot number within the frame for each slot, produced by CreateSlotIndexArray rather than
        /// taken from the raw per-slot values.
        /// </summary>
        private SAListParameter<double> m_FirstPcgIndexVectorSlot;
        private SAListParameter<double> m_MagErrorVectorPerSlot;
        private SAListParameter<double> m_PhaseErrorVectorPerSlot;

        // extended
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
        private IAmplitudeParameter m_PschAvgPower;
        private IAmplitudeParameter m_SschAvgPower;
        /// <summary>
        /// Normalized polar traces: the partial pair covers the ChipOffset/IqChips window, and the
        /// full pair covers the whole slot only when FullVector is on.
        /// </summary>
        private SAListParameter<double> m_IPolarVector;
        private SAListParameter<double> m_QPolarVector;
        private SAListParameter<double> m_IFullPolarVector;
        private SAListParameter<double> m_QFullPolarVector;

        private SAListParameter<double> m_SingleSlotSymbolRate;
        private IBooleanParameter m_PassFail;

        /// <summary>
        /// Per-limit flags for the meas-offset slot, the averaged results and the maximum results.
        /// The meas-offset list has a seventh entry for peak active CDE.
        /// </summary>
        private SAListParameter<double> m_PassFailListMeasOffset;
        private SAListParameter<double> m_PassFailListAverage;
        private SAListParameter<double> m_PassFailListPeak;

        #endregion

        //ArraySegment
        private ArraySegmentEx<float> m_iqTrace = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_chipEvm = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_chipMagError = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_chipPhaseError = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_iqTraceInterpolatedPartial = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_iPartialTrace = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_qPartialTrace = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_iqTraceInterpolatedFull = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_iFullTrace = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_qFullTrace = new ArraySegmentEx<float>();

        //ArraySegmentDouble
        private ArraySegmentEx<double> m_chipEvm_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_chipMagError_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_chipPhaseError_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_iqTrace_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_iPartialTrace_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_qPartialTrace_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_iFullTrace_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_qFullTrace_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_CodeDomainPowerVr_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_SymbolRateVr_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_ActiveStateVr_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_CodeDomainErrorVr_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_SymbolWidthVr_Copy = new ArraySegmentEx<double>();

        #region constructor
        /// <summary>
        /// Initialize must run before GetImpulseResponse, because the impulse response reads
        /// m_Alpha, which only Initialize resolves.
        /// </summary>
        public ResultsGenerator(RhoWcdmaMac macMeas,
                                IDataDictionary data,
                                IMessageService messageService,
                                ArrayManager<double> arrayManagerDouble,
                                ArrayManager<float> arrayManagerFloat)
        {
            m_MacMeas = macMeas;
            m_data = data;
            m_messageService = messageService;
            m_ArrayManagerDouble = arrayManagerDouble;
            m_ArrayManagerFloat = arrayManagerFloat;
            Initialize();
            m_ImpulseResponse = GetImpulseResponse();
        }

        /// <summary>
        /// Resolves each data-dictionary entry by name once and caches the handle. Later methods
        /// read and write only through these fields, except for a few entries looked up by name at
        /// use, such as Calculate Climits Fail and the scramble code settings.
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
            m_FrequencyErrorLimit = (IFrequencyParameter)DDUtil.NullCheck(m_data, "Frequency Error Limit");
            m_CpichReference = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_data, "CPICH Reference Power");
            m_CpichTolerance = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_data, "CPICH Tolerance");
            m_EvmResultIqOffset = (IBooleanParameter)DDUtil.NullCheck(m_data, "EVM Result I/Q Offset Limit");
            m_ActiveSetThreshold = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_data, "Active Set Threshold");
            m_ActiveSetThresholdAuto = (IBooleanParameter)DDUtil.NullCheck(m_data, "Active Set Threshold Auto");

            m_DtxBurstDetect = (IBooleanParameter)DDUtil.NullCheck(m_data, "DTX/Burst Detect");

            // Read as m_hspaPlusEnable.Value in CalcCaptureTimeSummaryTrace and CalcScalarResults.
            // With HSPA+ off, every 64QAM R-CDE result ends up as -999.
            m_hspaPlusEnable = m_data.SafeGet<IBooleanParameter>("Hspa Plus Enable");

            m_ScalarResults1 = m_data.SafeGet<SAListParameter<double>>("Scalar Results n=1");

            m_dpcchSlotFormatDetected = (IIntParameter)DDUtil.NullCheck(m_data, "Dpcch Slot Format Detected");
            m_prachPreambleSignatureDetected = (IIntParameter)DDUtil.NullCheck(m_data, "Prach Preamble Signature Detected");

            m_EvmVector = m_data.SafeGet<SAListParameter<double>>("EVM Vector");

            m_MagErrorVector = m_data.SafeGet<SAListParameter<double>>("Mag Error Vector");

            m_PhaseErrorVector = m_data.SafeGet<SAListParameter<double>>("Phase Error Vector");

            m_IqTraceVector = m_data.SafeGet<SAListParameter<double>>("IQ Trace Vector");

            m_PassFailList = m_data.SafeGet<SAListParameter<double>>("Pass/Fail List");

            m_RmsEvmPassFail = (IIntParameter)DDUtil.NullCheck(m_data, "RMS EVM Pass/Fail Result");

            m_PeakEvmPassFail = (IIntParameter)DDUtil.NullCheck(m_data, "Peak EVM Pass/Fail Result");

            m_RhoPassFail = (IIntParameter)DDUtil.NullCheck(m_data, "Rho Pass Fail");

            m_PeakCdePassFail = (IIntParameter)DDUtil.NullCheck(m_data, "Peak CDE Pass/Fail");

            m_FreqErrorPassFail = (IIntParameter)DDUtil.NullCheck(m_data, "Frequency Error Pass/Fail");

            m_CpichPowerPassFail = (IIntParameter)DDUtil.NullCheck(m_data, "CPICH Power over a Frame Pass/Fail");

            m_OvsfResultsVector = m_data.SafeGet<SAListParameter<double>>("OVSF Results Vector");

            m_SingleSlotCdpVector = m_data.SafeGet<SAListParameter<double>>("CDP Vector of Single Slot");

            m_SingleSlotSymbolWidth = m_data.SafeGet<SAListParameter<double>>("Symbol Width of Single Slot");

            m_SingleSlotActiveStates = m_data.SafeGet<SAListParameter<double>>("Active State of Single Slot");

            m_RmsEvmVectorPerSlot = m_data.SafeGet<SAListParameter<double>>("RMS EVM Vector per Slot");

            m_PeakCdeVectorPerSlot = m_data.SafeGet<SAListParameter<double>>("Peak CDE All Info Trace Vector");

            m_FreqErrorVectorPerSlot = m_data.SafeGet<SAListParameter<double>>("Frequency Error per Slot");

            m_SlotCpichPowerVector = m_data.SafeGet<SAListParameter<double>>("Slot CPICH Power Vector");

            m_SlotAverageTotalPowerVector = m_data.SafeGet<SAListParameter<double>>("Slot Average Total Power Vector");

            m_ScalarResults14 = m_data.SafeGet<SAListParameter<double>>("Scalar Results n=14");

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

            m_ScalarResults15 = m_data.SafeGet<SAListParameter<double>>("Scalar Results n=15");

            m_RmsEvmMax = (IDoubleParameter)DDUtil.NullCheck(m_data, "RMS EVM Max");

            m_PeakEvmMax = (IDoubleParameter)DDUtil.NullCheck(m_data, "Peak EVM PeakHold Max");

            // ModAcc Calculation

            m_MagErrorMax = (IDoubleParameter)DDUtil.NullCheck(m_data, "Mag Error Max");

            m_PhaseErrorMax = (IDoubleParameter)DDUtil.NullCheck(m_data, "Phase Error Max");

            m_IqOffsetMax = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_data, "I/Q Offset Max");

            m_FreqErrorMax = (IFrequencyParameter)DDUtil.NullCheck(m_data, "Frequency Error Max");

            m_RhoResultMax = (IDoubleParameter)DDUtil.NullCheck(m_data, "Rho Result Max");

            m_PeakCdeMax = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_data, "Peak Cde Result Max");

            m_TimeOffsetMax = (IDoubleParameter)DDUtil.NullCheck(m_data, "Time Offset Result Max");

            m_CpichPowerSlotMax = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_data, "CPICH Power over a Slot Max");

            m_TotalPowerSlotMax = (IAmplitudeParameter)DDUtil.NullCheck(m_data, "Total Power over a Slot Max");

            // R-Cde Calculation

            m_ActiveRCdeChannelListVector = m_data.SafeGet<SAListParameter<double>>("Active RCDE Channel List Trace Vector");

            m_ScalarResults17 = m_data.SafeGet<SAListParameter<double>>("Scalar Results n=17");

            m_Avg64QamRCdeAvg = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_data, "Avg 64QAM RCDE Avg");

            m_PeakRCdeAvg = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_data, "Peak RCDE Avg");

            m_ScalarResults18 = m_data.SafeGet<SAListParameter<double>>("Scalar Results n=18");

            m_Avg64QamRCdeMax = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_data, "Avg 64QAM RCDE Max");

            m_PeakRCdeMax = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_data, "Peak RCDE Max");

            m_PeakRCdeMaxSymbolRate = (IDoubleParameter)DDUtil.NullCheck(m_data, "Peak RCDE Max Symbol Rate");

            m_PeakRCdeMaxCodeIndex = (IDoubleParameter)DDUtil.NullCheck(m_data, "Peak RCDE Max Code Index");

            m_PeakRCdeMaxIqPart = (IDoubleParameter)DDUtil.NullCheck(m_data, "Peak RCDE Max IQ Part");

            // Special for ACTS Conformance
            m_ScalarResults19 = m_data.SafeGet<SAListParameter<double>>("Scalar Results n=19");

            // Written only by CalcMeasOffsetMetricsValid and read into the n=19 list.
            // CalcMeasOffsetMetricsInvalid leaves it unchanged.
            m_DetectedPScrmableCode = m_data.SafeGet<IDoubleParameter>("Detected Primary Scrmable Code");

            m_IQGainImbalanceAvg = m_data.SafeGet<IRelativeAmplitudeParameter>("IQ Gain Imbalance Avg");

            m_IQGainImbalanceMax = m_data.SafeGet<IRelativeAmplitudeParameter>("IQ Gain Imbalance Max");

            m_IQQuadratureErrorAvg = m_data.SafeGet<IDoubleParameter>("IQ Quad Error Avg");

            m_IQQuadratureErrorMax = m_data.SafeGet<IDoubleParameter>("IQ Quad Error Max");

            m_ScalarResults20 = m_data.SafeGet<SAListParameter<double>>("Scalar Results n=20");

            m_IOffsetAvg = (IDoubleParameter)DDUtil.NullCheck(m_data, "I Offset Avg");

            m_IOffsetMax = (IDoubleParameter)DDUtil.NullCheck(m_data, "I Offset Max");

            m_QOffsetAvg = (IDoubleParameter)DDUtil.NullCheck(m_data, "Q Offset Avg");

            m_QOffsetMax = (IDoubleParameter)DDUtil.NullCheck(m_data, "Q Offset Max");

            // Basestation data

            m_SlotPeakCdeCodeLevel = m_data.SafeGet<SAListParameter<double>>("Slot Peak CDE Code Level");

            m_SlotPeakCdeCodeIndex = m_data.SafeGet<SAListParameter<double>>("Slot Peak CDE Code Index");

            m_SlotPeakCdeIqPart = m_data.SafeGet<SAListParameter<double>>("Slot Peak CDE I/Q Part");

            m_SlotPeakCdeValue = m_data.SafeGet<SAListParameter<double>>("Slot Peak CDE Value");

            m_ActiveSlotFlagVector = (IListParameter)DDUtil.NullCheck(m_data, "Active Slot Flag Vector");

            m_PeakCdeCodeLevel = (IIntParameter)DDUtil.NullCheck(m_data, "Peak CDE Code Level");

            m_PeakCdeCodeIq = (IStringParameter)DDUtil.NullCheck(m_data, "Peak CDE Code I/Q Type");

            m_PeakActiveCdeAvg = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_data, "Peak Active CDE Averaged");

            m_PeakActiveCdeMax = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_data, "Peak Active CDE Max");

            m_PeakActiveCdeCodeLevel = (IIntParameter)DDUtil.NullCheck(m_data, "Peak Active CDE Code Level");

            m_PeakActiveCdeCodeIndex = (IIntParameter)DDUtil.NullCheck(m_data, "Peak Active CDE Code Index");

            m_PeakActiveCdeIqPart = (IStringParameter)DDUtil.NullCheck(m_data, "Peak Active CDE I/Q Type");

            m_NumOfActiveChannelsMax = (IIntParameter)DDUtil.NullCheck(m_data, "Number of Active Channels Peak");

            m_FirstPcgIndexVectorSlot = m_data.SafeGet<SAListParameter<double>>("First PCG Index Vector per Slot");

            m_MagErrorVectorPerSlot = m_data.SafeGet<SAListParameter<double>>("RMS Magnitude Error per Slot");

            m_PhaseErrorVectorPerSlot = m_data.SafeGet<SAListParameter<double>>("RMS Phase Error per slot");

            // Meas offset result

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

            // Vector results

            m_IPolarVector = m_data.SafeGet<SAListParameter<double>>("I Polar Vector");

            m_QPolarVector = m_data.SafeGet<SAListParameter<double>>("Q Polar Vector");

            m_IFullPolarVector = m_data.SafeGet<SAListParameter<double>>("I Full Polar Vector");

            m_QFullPolarVector = m_data.SafeGet<SAListParameter<double>>("Q Full Polar Vector");

            m_SingleSlotSymbolRate = m_data.SafeGet<SAListParameter<double>>("Symbol Rate of Single Slot");

            m_PassFail = (IBooleanParameter)DDUtil.NullCheck(m_data, "Pass/Fail");

            m_PassFailListMeasOffset = m_data.SafeGet<SAListParameter<double>>("Pass/Fail List MeasOffset");

            m_PassFailListAverage = m_data.SafeGet<SAListParameter<double>>("Pass/Fail List Average");

            m_PassFailListPeak = m_data.SafeGet<SAListParameter<double>>("Pass/Fail List Peak");

            // Alpha is read into the impulse response only at construction, so a later Alpha
            // change does not alter this instance's interpolation.
            m_Alpha = (IDoubleParameter)DDUtil.NullCheck(m_data, "Alpha");
            m_IqChips = (IIntParameter)DDUtil.NullCheck(m_data, "IqChips");
            m_ChipOffset = (IIntParameter)DDUtil.NullCheck(m_data, "ChipOffset");
            m_Interpolation = (IBooleanParameter)DDUtil.NullCheck(m_data, "Interpolation");
            m_FortyfiveDegRot = (IBooleanParameter)DDUtil.NullCheck(m_data, "45DegRot");
            m_FullVector = (IBooleanParameter)DDUtil.NullCheck(m_data, "FullVector");

        }

        #endregion

        #region Properties

        /// <summary>
        /// Checked before each MAC rerun in RunBebop and again in Go after RunBebop. Setting it
        /// makes that Go return before any result is written.
        /// </summary>
        public bool IsAborted
        {
            get
            {
                return m_isAborted;
            }
            set
            {
                m_isAborted = value;
            }
        }

        /// <summary>
        /// Only written through this setter, not derived here. When true, Go writes placeholder
        /// meas-offset results and ends with GenInvalidTraces, so the limit flags computed just
        /// before are replaced by all-fail values.
        /// </summary>
        public bool IsSyncError
        {
            get
            {
                return m_isSyncError;
            }
            set
            {
                m_isSyncError = value;
            }
        }

        /// <summary>
        /// Reflects the last MAC run inside RunBebop; it is true when no rerun took place.
        /// </summary>
        public bool IsPassOnPostProcess
        {
            get
            {
                return m_isPassOnPostProcess;
            }
        }

        #endregion

        #region implementation

        /// <summary>
        /// Returns without writing any result when the MAC rerun fails or IsAborted is set, so the
        /// earlier results stay published. Order matters: the capture summary fills the *Slot
        /// fields that Average reads; Average runs only after a new acquisition, so a recalculation
        /// alone republishes the previous averaged values; CalcScalarResults writes CPICH and
        /// preamble placeholders that CheckLimit then reads; and the sync-error GenInvalidTraces
        /// comes after CheckLimit, so its all-fail lists are what remain.
        /// </summary>
        public void Go(bool isAcquisitionExecuted)
        {
            // do the calcluation by wcdmaMac
            bool isCompleted = RunBebop();
            if (!isCompleted)
            {
                return;
            }

            // check when only Bebop is executed (i.e. post proc. calulations are skipped, )
            if (m_isAborted)
            {
                return;
            }

            if (RhoCommon.IsPrachPreambleEVM(m_data))
            {
                // For a preamble, every trace is first reset to placeholders. The later steps
                // overwrite the results they compute, and any result they do not rewrite keeps its
                // placeholder.
                GenInvalidTraces();
            }

            // Calcualte SAParameters for capture time summary result
            CalcCaptureTimeSummaryTrace();

            // do the averge
            if (isAcquisitionExecuted)
            {
                Average();
            }

            // calculate meas offset metrics
            CalcMeasOffsetMetrics();

            // calculate code domain
            CalcCodeDomain();

            // calculate scalar results
            CalcScalarResults();

            // check limits
            CheckLimit();

            if (m_isSyncError)
            {
                // GenInvalidTraces runs after CheckLimit, so its all-ones pass/fail list and true
                // Calculate Climits Fail replace the flags CheckLimit just wrote.
                GenInvalidTraces();
            }

            // Raised even after a sync error, once the placeholder traces are in place.
            FireAutoScalingEvent();

            // update rel rf burst trig...
            UpdateRelRfBurstTrig();
        }

        /// <summary>
        /// Each segment is allocated once at its largest size and then set to length zero; later
        /// code only resizes and copies within these sizes. The chip traces hold NumOfChipsInSlot *
        /// MaxNumOfSlotsPerCapture points, which CalcCaptureTimeSummaryTrace fills up to
        /// totalNumSlots * NumOfChipsInSlot.
        /// </summary>
        public void PrepareResources()
        {
            // GenereateArray5276
            m_ArrayManagerFloat.AllocSegment(m_inactiveChipTrace, 4096); 
            // Runs after the allocation above because it resizes the segment to NumOfChipsInSlot
            // and writes zeros into it.
            InitializeInactiveChipTrace(); 

            // GenerateArray
            m_ArrayManagerFloat.AllocSegment(m_iqTrace, 8192);
            // Decision points are stored as interleaved I/Q floats, so 8192 floats hold 4096
            // points.
            m_iqTrace.Resize(0);
            m_ArrayManagerFloat.AllocSegment(m_chipEvm, WcdmaDemodCommon.NumOfChipsInSlot * WcdmaDemodCommon.MaxNumOfSlotsPerCapture);
            m_chipEvm.Resize(0);
            m_ArrayManagerFloat.AllocSegment(m_chipMagError, WcdmaDemodCommon.NumOfChipsInSlot * WcdmaDemodCommon.MaxNumOfSlotsPerCapture);
            m_chipMagError.Resize(0);
            m_ArrayManagerFloat.AllocSegment(m_chipPhaseError, WcdmaDemodCommon.NumOfChipsInSlot * WcdmaDemodCommon.MaxNumOfSlotsPerCapture);
            m_chipPhaseError.Resize(0);

            //GenereateArrayDouble
            m_ArrayManagerDouble.AllocSegment(m_iqTrace_Copy, 8192);
            m_iqTrace_Copy.Resize(0);
            m_ArrayManagerDouble.AllocSegment(m_chipEvm_Copy, WcdmaDemodCommon.NumOfChipsInSlot * WcdmaDemodCommon.MaxNumOfSlotsPerCapture);
            m_chipEvm_Copy.Resize(0);
            m_ArrayManagerDouble.AllocSegment(m_chipMagError_Copy, WcdmaDemodCommon.NumOfChipsInSlot * WcdmaDemodCommon.MaxNumOfSlotsPerCapture);
            m_chipMagError_Copy.Resize(0);
            m_ArrayManagerDouble.AllocSegment(m_chipPhaseError_Copy, WcdmaDemodCommon.NumOfChipsInSlot * WcdmaDemodCommon.MaxNumOfSlotsPerCapture);
            m_chipPhaseError_Copy.Resize(0);

            //GenerateArray InterpolatedArray
            m_ArrayManagerFloat.AllocSegment(m_iqTraceInterpolatedPartial, WcdmaDemodCommon.NumOfChipsInSlot * 2 * WcdmaDemodCommon.MaxNumOfSlotsPerCapture * WcdmaDemodCommon.ChipOverSampling);
            m_iqTraceInterpolatedPartial.Resize(0);
            m_ArrayManagerFloat.AllocSegment(m_iPartialTrace, WcdmaDemodCommon.NumOfChipsInSlot * WcdmaDemodCommon.MaxNumOfSlotsPerCapture * WcdmaDemodCommon.MaxNumOfIQChips);
            m_iPartialTrace.Resize(0);
            m_ArrayManagerFloat.AllocSegment(m_qPartialTrace, WcdmaDemodCommon.NumOfChipsInSlot * WcdmaDemodCommon.MaxNumOfSlotsPerCapture * WcdmaDemodCommon.MaxNumOfIQChips);
            m_qPartialTrace.Resize(0);
            m_ArrayManagerFloat.AllocSegment(m_iqTraceInterpolatedFull, WcdmaDemodCommon.NumOfChipsInSlot * 2 * WcdmaDemodCommon.MaxNumOfSlotsPerCapture * WcdmaDemodCommon.ChipOverSampling);
            m_iqTraceInterpolatedFull.Resize(0);
            m_ArrayManagerFloat.AllocSegment(m_iFullTrace, WcdmaDemodCommon.NumOfChipsInSlot * WcdmaDemodCommon.MaxNumOfSlotsPerCapture * WcdmaDemodCommon.MaxNumOfIQChips);
            m_iFullTrace.Resize(0);
            m_ArrayManagerFloat.AllocSegment(m_qFullTrace, WcdmaDemodCommon.NumOfChipsInSlot * WcdmaDemodCommon.MaxNumOfSlotsPerCapture * WcdmaDemodCommon.MaxNumOfIQChips);
            m_qFullTrace.Resize(0);

            //GenereateArrayDouble for IqPart
            m_ArrayManagerDouble.AllocSegment(m_iPartialTrace_Copy, WcdmaDemodCommon.NumOfChipsInSlot * WcdmaDemodCommon.MaxNumOfSlotsPerCapture * WcdmaDemodCommon.MaxNumOfIQChips);
            m_iPartialTrace_Copy.Resize(0);
            m_ArrayManagerDouble.AllocSegment(m_qPartialTrace_Copy, WcdmaDemodCommon.NumOfChipsInSlot * WcdmaDemodCommon.MaxNumOfSlotsPerCapture * WcdmaDemodCommon.MaxNumOfIQChips);
            m_qPartialTrace_Copy.Resize(0);
            m_ArrayManagerDouble.AllocSegment(m_iFullTrace_Copy, WcdmaDemodCommon.NumOfChipsInSlot * WcdmaDemodCommon.MaxNumOfSlotsPerCapture * WcdmaDemodCommon.MaxNumOfIQChips);
            m_iFullTrace_Copy.Resize(0);
            m_ArrayManagerDouble.AllocSegment(m_qFullTrace_Copy, WcdmaDemodCommon.NumOfChipsInSlot * WcdmaDemodCommon.MaxNumOfSlotsPerCapture * WcdmaDemodCommon.MaxNumOfIQChips);
            m_qFullTrace_Copy.Resize(0);

            // GenSingleSlotTrace
            m_ArrayManagerDouble.AllocSegment(m_CodeDomainPowerVr_Copy, WcdmaDemodCommon.MaxNumOfCodesForCodeDomain);
            m_CodeDomainPowerVr_Copy.Resize(0);
            m_ArrayManagerDouble.AllocSegment(m_SymbolRateVr_Copy, WcdmaDemodCommon.MaxNumOfCodesForCodeDomain);
            m_SymbolRateVr_Copy.Resize(0);
            m_ArrayManagerDouble.AllocSegment(m_ActiveStateVr_Copy, WcdmaDemodCommon.MaxNumOfCodesForCodeDomain);
            m_ActiveStateVr_Copy.Resize(0);
            m_ArrayManagerDouble.AllocSegment(m_CodeDomainErrorVr_Copy, WcdmaDemodCommon.MaxNumOfCodesForCodeDomain);
            m_CodeDomainErrorVr_Copy.Resize(0);
            m_ArrayManagerDouble.AllocSegment(m_SymbolWidthVr_Copy, WcdmaDemodCommon.MaxNumOfCodesForCodeDomain);
            m_SymbolWidthVr_Copy.Resize(0);
            // Publishes placeholders before the first Go. It also reads the MAC's single-slot
            // vectors, so the MAC object must already expose them.
            GenInvalidTraces();
        }

        /// <summary>
        /// Only the per-slot arrays are dropped here; the ArrayManager segments stay allocated.
        /// Because firstPcgIndexSlot becomes null, the next CalcCaptureTimeSummaryTrace reallocates
        /// every per-slot array at the current slot count.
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

            _slotPeakRCdeAvg = null;
            _slotPeakRCdeMax = null;
            _slotPeakRCdeMaxLevel = null;
            _slotPeakRCdeMaxIndex = null;
            _slotPeakRCdeMaxIqPart = null;
            _slotPeakRCdeMaxIqPartDouble = null;

            slotCpichPower = null;
            slotTotalPower = null;

            _slotIQGainImbalance = null;
            _slotIQQuadratureError = null;
            iOffset = null;
            qOffset = null;

        }
        #region new for GpsaRev2

        /// <summary>
        /// Returns true when the MAC found at least one active slot, that is, when slot sync
        /// succeeded. RunBebop reruns the MAC only when this holds.
        /// </summary>
        public bool CheckAndGetSyncErrorStatus()
        {
            if (m_MacMeas.NumOfActiveSlotsSr > 0)
            {
                // detect slot sync is successful
                return true;
            }
            else
            {
                // detect slot sync is unsuccesful
                return false;
            }
        }
      
        #endregion
        #endregion
        #region private methods

        /// <summary>
        /// Reruns the MAC for each change of Meas Offset, returning false on abort or on a failed
        /// MAC post-process so that Go publishes nothing. When no slot is active or the offset is
        /// unchanged, the loop body never runs and it returns true with IsPassOnPostProcess true.
        /// Nothing in this class writes Meas Offset Last Look, so the loop ends only through the
        /// snapshot call or outside code changing one of the two values.
        /// </summary>
        private bool RunBebop()
        {
            m_isPassOnPostProcess = true;

            // SyncError result is determined when running GPSA engine, so we have to decide to stop the calculation
            if (CheckAndGetSyncErrorStatus()) 
            {
                // run MAC
                while (IsReCalcRequiredByMac())
                {
                    if (m_isAborted)
                    {
                        return false;
                    }

                    SetupRecalcParametersForMac();

                    // The execution mode is set before every Execute, so each rerun uses the
                    // RunBebop mode.
                    m_MacMeas.DemodExecutionMode = RhoWcdmaMac.DemodExecutionModeType.RunBebop;
                    m_MacMeas.Execute();
                    m_isPassOnPostProcess = m_MacMeas.IsPassOnPostProcess;
                    if (!m_isPassOnPostProcess)
                    {
                        return false;
                    }

                    // The snapshot is taken only after a successful run; a failed run returns
                    // before it.
                    RhoCommon.TakeSnapshotValueForReCalc(m_data);
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the per-slot arrays from m_MacMeas.BebopTraces, copies chip-level EVM,
        /// magnitude-error and phase-error traces into one capture-long trace, then reduces each
        /// array to an average over active slots and a maximum over all entries. The capture-level
        /// 64QAM R-CDE figures are accumulated in the same loop. Every result ends in a *Slot field
        /// or a per-slot dictionary list, which Average and the later steps read. It throws
        /// ApplicationException when a peak's slot cannot be located.
        /// </summary>
        private void CalcCaptureTimeSummaryTrace()
        {
            bool isBase = RhoCommon.IsBase(m_data);
            int totalNumSlots;
            int numChip;
            // A PRACH preamble is handled as one slot of 4096 chips, whatever its real length in
            // slots.
            if (RhoCommon.IsPrachPreambleEVM(m_data))
            {
                totalNumSlots = 1;
                numChip = 4096;
            }
            else
            {
                totalNumSlots = RhoCommon.GetTotalNumSlots(m_data);
                // For example, 15 slots of NumOfChipsInSlot chips give a capture-long chip trace
                // of 15 * NumOfChipsInSlot points, with slot i starting at i * NumOfChipsInSlot.
                numChip = totalNumSlots * (int)WcdmaDemodCommon.NumOfChipsInSlot;
            }

            double chipRate = m_ChipRate.Value;
            m_numOf64QamChInCapture = 0;
            m_numOf64QamSlots = 0;
            // 64QAM accumulators: the linear R-CDE sum over all 64QAM channels of all slots, the
            // sum of per-slot dB means, the largest per-slot dB mean, and the largest per-slot
            // linear mean.
            double _avgValueOfPeakRCdeLinear = 0;
            double _avgValueOfPeakRCde = 0;
            double _maxValueOfPeakRCde = 0;
            double _avgValueOfAvgRcde = 0;

            // Reallocation keys only on firstPcgIndexSlot, so every array in this block must be
            // sized together. The chip traces are resized after this block on every call, since
            // the preamble and slot paths can share the same totalNumSlots.
            if (firstPcgIndexSlot == null || firstPcgIndexSlot.Length != totalNumSlots)
            {
                firstPcgIndexSlot = new double[totalNumSlots];
                slotRmsEvm = new double[totalNumSlots];
                slotPeakEvm = new double[totalNumSlots];
                slotPeakCdeCodeLevel = new int[totalNumSlots];
                slotPeakCdeCodeIndex = new int[totalNumSlots];
                slotPeakCdeIqPart = new string[totalNumSlots];
                slotPeakCdeIqPartDouble = new double[totalNumSlots];
                slotPeakCdeValue = new double[totalNumSlots];
                slotPeakCde = new double[totalNumSlots * WcdmaDemodCommon.ScalarResultNPeakCde];
                freqError = new double[totalNumSlots];
                numActiveChannels = new double[totalNumSlots];
                rho = new double[totalNumSlots];
                slotRmsMagError = new double[totalNumSlots];
                slotRmsPhaseError = new double[totalNumSlots];
                iqOffset = new double[totalNumSlots];
                timeOffset = new double[totalNumSlots];
                slotPeakActiveCde = new double[totalNumSlots];
                slotPeakActiveCdeLevel = new int[totalNumSlots];
                slotPeakActiveCdeIndex = new int[totalNumSlots];
                slotPeakActiveCdeIqPart = new string[totalNumSlots];
                slotPeakActiveCdeIqPartDouble = new double[totalNumSlots];

                _slotPeakRCdeAvg = new double[totalNumSlots];
                _slotPeakRCdeMax = new double[totalNumSlots];
                _slotPeakRCdeMaxLevel = new int[totalNumSlots];
                _slotPeakRCdeMaxIndex = new int[totalNumSlots];
                _slotPeakRCdeMaxIqPart = new string[totalNumSlots];
                _slotPeakRCdeMaxIqPartDouble = new double[totalNumSlots];

                slotCpichPower = new double[totalNumSlots];
                slotTotalPower = new double[totalNumSlots];

                _slotIQGainImbalance = new double[totalNumSlots];
                _slotIQQuadratureError = new double[totalNumSlots];

                iOffset = new double[totalNumSlots];
                qOffset = new double[totalNumSlots];
            }

            //sparam arrays
            m_chipEvm.Resize(numChip);
            m_chipMagError.Resize(numChip);
            m_chipPhaseError.Resize(numChip);

            // Only gates CalcMeanInActiveSlots between returning 0 and averaging; which slots
            // count is decided by the flag vector.
            int numOfActiveSlots = m_MacMeas.NumOfActiveSlotsSr;

            for (int i = 0; i < totalNumSlots; i++)
            {
                // A preamble never takes this branch, even when its slot is flagged active. Its
                // values are filled in the else branch below, after the inactive-slot
                // placeholders.
                if (m_MacMeas.IsActiveSlotVr[i] && !RhoCommon.IsPrachPreambleEVM(m_data))
                {
                    // EVM
                    firstPcgIndexSlot[i] = m_MacMeas.BebopTraces[i].FirstPcgIndex;
                    slotRmsEvm[i] = m_MacMeas.BebopTraces[i].GlobalRmsEVM;
                    slotPeakEvm[i] = m_MacMeas.BebopTraces[i].GlobalPeakEVM;
                    //PeakCDE
                    int codeLevel = m_MacMeas.BebopTraces[i].PeakCdeCodeLevel;
                    slotPeakCdeCodeLevel[i] = codeLevel;
                    // The four peak-CDE fields go into the flattened record at stride
                    // ScalarResultNPeakCde: symbol rate from the code level, code index, I/Q enum
                    // and dB value.
                    slotPeakCde[i * WcdmaDemodCommon.ScalarResultNPeakCde + 0] = WcdmaCommonUtil.GetSymbolRate(codeLevel);
                    int codeIndex = m_MacMeas.BebopTraces[i].PeakCdeCodeIndex;
                    slotPeakCdeCodeIndex[i] = codeIndex;
                    slotPeakCde[i * WcdmaDemodCommon.ScalarResultNPeakCde + 1] = codeIndex;
                    MAC.DemodIQPartType iqPart = m_MacMeas.BebopTraces[i].PeakCdeIQPart;
                    slotPeakCdeIqPart[i] = ConvertIqPartMACEnumToString(iqPart);
                    slotPeakCdeIqPartDouble[i] = (int)ConvertIqPartMACEnumToMeasEnum(iqPart);
                    slotPeakCde[i * WcdmaDemodCommon.ScalarResultNPeakCde + 2] = slotPeakCdeIqPartDouble[i];
                    // The MAC reports peak CDE as linear power; the per-slot arrays and the
                    // flattened record both hold it in dB.
                    double _slotPeakCdeValue = MathUtilities.LinearPowerToDb(m_MacMeas.BebopTraces[i].PeakCdeValue);
                    slotPeakCdeValue[i] = _slotPeakCdeValue;
                    slotPeakCde[i * WcdmaDemodCommon.ScalarResultNPeakCde + 3] = _slotPeakCdeValue;
                    //freq err
                    freqError[i] = m_MacMeas.BebopTraces[i].GlobalRmsFrequencyError;
                    //Rho
                    rho[i] = m_MacMeas.BebopTraces[i].GlobalRho;
                    //MagErr
                    slotRmsMagError[i] = m_MacMeas.BebopTraces[i].GlobalRmsMagnitudeError;
                    //PhaseErr
                    slotRmsPhaseError[i] = m_MacMeas.BebopTraces[i].GlobalRmsPhaseError;
                    //IQ Offset
                    iqOffset[i] = m_MacMeas.BebopTraces[i].GlobalIQOffset;
                    iOffset[i] = m_MacMeas.BebopTraces[i].IOffset;
                    qOffset[i] = m_MacMeas.BebopTraces[i].QOffset;

                    // IQ Imbalance
                    _slotIQGainImbalance[i] = m_MacMeas.BebopTraces[i].GlobalGainImbalance;
                    _slotIQQuadratureError[i] = m_MacMeas.BebopTraces[i].GlobalQuadratureError;

                    //Time Offset
                    timeOffset[i] = CalcTimeOffsetInChip(m_MacMeas.BebopTraces[i].TimeOffset);
                    //Peak active Cde
                    slotPeakActiveCde[i] = MathUtilities.LinearPowerToDb(m_MacMeas.BebopTraces[i].PeakActiveCdeValue);
                    slotPeakActiveCdeLevel[i] = m_MacMeas.BebopTraces[i].PeakActiveCdeCodeLevel;
                    slotPeakActiveCdeIndex[i] = m_MacMeas.BebopTraces[i].PeakActiveCdeCodeIndex;
                    slotPeakActiveCdeIqPart[i] = ConvertIqPartMACEnumToString(m_MacMeas.BebopTraces[i].PeakActiveCdeIQPart);
                    slotPeakActiveCdeIqPartDouble[i] = (int)ConvertIqPartMACEnumToMeasEnum(m_MacMeas.BebopTraces[i].PeakActiveCdeIQPart);
                    //CPICH & Total Power & Active Channels
                    if (isBase)
                    {
                        // CPICH power is the normalized CDP at code level CPICH_SF, index 0, I/Q
                        // part 0, in dB, or -999 when the slot's CDP vector has one entry or
                        // fewer.
                        slotCpichPower[i] = GetSlotCdp(isBase, i, WcdmaDemodCommon.CPICH_SF, 0, 0);
                    }
                    else
                    {
                        slotCpichPower[i] = IGNORE_DOUBLE_VALUE;
                    }

                    slotTotalPower[i] = m_MacMeas.BebopTraces[i].TotalPowerInThisSlotInDBm;
                    numActiveChannels[i] = m_MacMeas.BebopTraces[i].NumActiveChannels;

                    //Copy EVM data and resize trace length
                    m_MacMeas.BebopTraces[i].GlobalEVMV.CopyTo<float>(m_chipEvm, 0, i * WcdmaDemodCommon.NumOfChipsInSlot, WcdmaDemodCommon.NumOfChipsInSlot);
                    m_MacMeas.BebopTraces[i].GlobalMagnitudeErrorV.CopyTo<float>(m_chipMagError, 0, i * WcdmaDemodCommon.NumOfChipsInSlot, WcdmaDemodCommon.NumOfChipsInSlot);
                    m_MacMeas.BebopTraces[i].GlobalPhaseErrorV.CopyTo<float>(m_chipPhaseError, 0, i * WcdmaDemodCommon.NumOfChipsInSlot, WcdmaDemodCommon.NumOfChipsInSlot);

                    //Average 64qam rce
                    
                    if (isBase)
                    {
                        double _linearValueOfAnc64QamRCde;
                        double _linearValueOfPeakRCde;
                        int _numOfChannelof64QamRCde;

                        //Calc linear power sum of active channel which has 64qam
                        CalcActive64QamAvgRcde(m_MacMeas.BebopTraces[i].ActiveChannelListV, i, isBase, true, true, out _numOfChannelof64QamRCde, out _linearValueOfAnc64QamRCde);
                        //Calc linear power sum of PeakRCde
                        CalcActive64QamAvgRcde(m_MacMeas.BebopTraces[i].ActiveChannelListV, i, isBase, false, false, out _numOfChannelof64QamRCde, out _linearValueOfPeakRCde);
                        //10logPs: Calc avg Anc64QamRCde
                        _avgValueOfPeakRCdeLinear += _linearValueOfAnc64QamRCde;
                        m_numOf64QamChInCapture += _numOfChannelof64QamRCde;
                        if (_numOfChannelof64QamRCde > 0)
                        {
                            //10logPs: Calc avg PeakRCde for the Speficfied Slot 
                            m_numOf64QamSlots++;
                            _avgValueOfPeakRCde += _linearValueOfPeakRCde;
                            // On the first slot with 64QAM the running maxima are seeded directly, not compared.
                            if (m_numOf64QamSlots == 1)
                            {
                                _avgValueOfAvgRcde = _linearValueOfAnc64QamRCde / _numOfChannelof64QamRCde;
                                _maxValueOfPeakRCde = _linearValueOfPeakRCde;
                            }
                            else
                            {
                                // Compares per-slot linear means. For example, a slot with two
                                // channels summing 0.04 gives 0.02, and a later slot with one
                                // channel at 0.03 raises the maximum to 0.03.
                                if (_avgValueOfAvgRcde < _linearValueOfAnc64QamRCde / _numOfChannelof64QamRCde)
                                {
                                    _avgValueOfAvgRcde = _linearValueOfAnc64QamRCde / _numOfChannelof64QamRCde;
                                }
                                if (_maxValueOfPeakRCde < _linearValueOfPeakRCde)
                                {
                                    _maxValueOfPeakRCde = _linearValueOfPeakRCde;
                                }
                            }
                        }
                    }
                    else
                    {
                        //Peak RCde

                        //Calc log sum of all channels at each slot
                        //Used directly to give Active Rcde result and for Peak calc below
                        int _numOfChannelOf64Qam;
                        // UE mode uses every active channel, not just 64QAM: the dB mean goes to
                        // _slotPeakRCdeAvg, and the largest channel with its level, index and I/Q
                        // text goes to the _slotPeakRCdeMax* arrays.
                        CalcActiveAvgRcde(m_MacMeas.BebopTraces[i].ActiveChannelListV, i, isBase, false, false, out _numOfChannelOf64Qam, out _slotPeakRCdeAvg[i]);
                        CalcActiveMaxRcde(m_MacMeas.BebopTraces[i].ActiveChannelListV, i, isBase, false, out _slotPeakRCdeMaxLevel[i], out _slotPeakRCdeMaxIndex[i], out _slotPeakRCdeMaxIqPart[i], out _slotPeakRCdeMax[i]);
                        //Convert to Measintergace iqpart types
                        _slotPeakRCdeMaxIqPartDouble[i] = (int)ConvertIqPartStringToMeasEnum(_slotPeakRCdeMaxIqPart[i]);
                    }
                }
                else
                {
                    // Data for Slot which is not judged as active
                    firstPcgIndexSlot[i] = IGNORE_DOUBLE_VALUE;
                    slotRmsEvm[i] = INVALID_PARAMETER;
                    slotPeakEvm[i] = INVALID_PARAMETER;
                    slotPeakCdeCodeLevel[i] = 0;
                    slotPeakCde[i * WcdmaDemodCommon.ScalarResultNPeakCde + 0] = 0;
                    slotPeakCdeCodeIndex[i] = 0;
                    slotPeakCde[i * WcdmaDemodCommon.ScalarResultNPeakCde + 1] = 0;
                    slotPeakCdeIqPart[i] = string.Empty;
                    slotPeakCde[i * WcdmaDemodCommon.ScalarResultNPeakCde + 2] = 0;
                    slotPeakCdeValue[i] = INVALID_PARAMETER;
                    slotPeakCde[i * WcdmaDemodCommon.ScalarResultNPeakCde + 3] = INVALID_PARAMETER;
                    freqError[i] = INVALID_PARAMETER;
                    rho[i] = 0;
                    slotRmsMagError[i] = 0;
                    slotRmsPhaseError[i] = 0;
                    iqOffset[i] = 0;
                    iOffset[i] = 0;
                    qOffset[i] = 0;
                    _slotIQGainImbalance[i] = 0;
                    _slotIQQuadratureError[i] = 0;
                    timeOffset[i] = 0;
                    slotPeakActiveCde[i] = 0;
                    slotPeakActiveCdeLevel[i] = 0;
                    slotPeakActiveCdeIndex[i] = 0;
                    slotPeakActiveCdeIqPart[i] = "";
                    slotCpichPower[i] = INVALID_PARAMETER;
                    slotTotalPower[i] = INVALID_PARAMETER;
                    numActiveChannels[i] = 0;

                    // The preamble case reaches here with totalNumSlots 1, so i is 0 and slot 0's
                    // placeholders are overwritten with the preamble's measured values. Peak CDE,
                    // CPICH and active-channel entries keep their placeholders.
                    if (RhoCommon.IsPrachPreambleEVM(m_data))
                    {
                        //EVM
                        firstPcgIndexSlot[0] = m_MacMeas.BebopTraces[0].FirstPcgIndex;
                        slotRmsEvm[0] = m_MacMeas.BebopTraces[0].GlobalRmsEVM;
                        slotPeakEvm[0] = m_MacMeas.BebopTraces[0].GlobalPeakEVM;
                        //freq err
                        freqError[0] = m_MacMeas.BebopTraces[0].GlobalRmsFrequencyError;
                        //Rho
                        rho[0] = m_MacMeas.BebopTraces[0].GlobalRho;
                        //MagErr
                        slotRmsMagError[0] = m_MacMeas.BebopTraces[0].GlobalRmsMagnitudeError;
                        //PhaseErr
                        slotRmsPhaseError[0] = m_MacMeas.BebopTraces[0].GlobalRmsPhaseError;
                        //IQ Offset
                        iqOffset[0] = m_MacMeas.BebopTraces[0].GlobalIQOffset;
                        iOffset[0] = m_MacMeas.BebopTraces[0].IOffset;
                        qOffset[0] = m_MacMeas.BebopTraces[0].QOffset;
                        //Time Offset
                        timeOffset[0] = CalcTimeOffsetInChip(m_MacMeas.BebopTraces[0].TimeOffset);
                        // Total Power
                        slotTotalPower[0] = m_MacMeas.BebopTraces[0].TotalPowerFullLengthInDBm;
                        // IQ Imbalance
                        _slotIQGainImbalance[0] = m_MacMeas.BebopTraces[0].GlobalGainImbalance;
                        _slotIQQuadratureError[0] = m_MacMeas.BebopTraces[0].GlobalQuadratureError;

                        // EVM/Mag Error/Phase error Trace of the preamble
                        m_MacMeas.BebopTraces[0].GlobalEVMV.CopyTo<float>(m_chipEvm, 0, 0, 4096);
                        m_MacMeas.BebopTraces[0].GlobalMagnitudeErrorV.CopyTo<float>(m_chipMagError, 0, 0, 4096);
                        m_MacMeas.BebopTraces[0].GlobalPhaseErrorV.CopyTo<float>(m_chipPhaseError, 0, 0, 4096);
                    }
                    else
                    {
                        // Code Dimain disabled slot
                        // copy from inactive array
                        // copy zero value from pre-allocated array (m_inactiveChipTrace)
                        // chip level
                        m_inactiveChipTrace.CopyTo<float>(m_chipEvm,
                            0,
                            i * WcdmaDemodCommon.NumOfChipsInSlot,
                            WcdmaDemodCommon.NumOfChipsInSlot);
                        m_inactiveChipTrace.CopyTo<float>(m_chipMagError,
                            0,
                            i * WcdmaDemodCommon.NumOfChipsInSlot,
                            WcdmaDemodCommon.NumOfChipsInSlot);
                        m_inactiveChipTrace.CopyTo<float>(m_chipPhaseError,
                            0,
                            i * WcdmaDemodCommon.NumOfChipsInSlot,
                            WcdmaDemodCommon.NumOfChipsInSlot);
                    }
                }
            }
            
            // The MAC's flags are published first, because every CalcMeanInActiveSlots call below
            // reads them back from this parameter.
            m_ActiveSlotFlagVector.Value = new ListValue(m_MacMeas.IsActiveSlotVr);
            m_EvmVector.Value = ListValueUtil.CopyAndGetSAListValue(m_chipEvm, m_chipEvm_Copy);
            m_MagErrorVector.Value = ListValueUtil.CopyAndGetSAListValue(m_chipMagError, m_chipMagError_Copy);
            m_PhaseErrorVector.Value = ListValueUtil.CopyAndGetSAListValue(m_chipPhaseError, m_chipPhaseError_Copy);

            // Each average covers active slots only, while each Max, Min or MinOrMax runs over
            // every entry of the array, inactive placeholders included.
            m_RmsEvmAvgSlot = CalcMeanInActiveSlots((bool[])m_ActiveSlotFlagVector.Value.ToArray(), slotRmsEvm, numOfActiveSlots);
            m_RmsEvmMaxSlot = MathUtilities.Max(slotRmsEvm);

            m_PeakEvmAvgSlot = CalcMeanInActiveSlots((bool[])m_ActiveSlotFlagVector.Value.ToArray(), slotPeakEvm, numOfActiveSlots);
            m_PeakEvmMaxSlot = MathUtilities.Max(slotPeakEvm);

            m_PeakCdeAvgSlot = CalcMeanInActiveSlots((bool[])m_ActiveSlotFlagVector.Value.ToArray(), slotPeakCdeValue, numOfActiveSlots);
            m_PeakCdeMaxSlot = MathUtilities.Max(slotPeakCdeValue);

            // Array.IndexOf uses exact equality and returns the first match, so with equal peaks
            // the earliest slot supplies the code location. If no entry equals the returned
            // maximum, the method throws and nothing after this point is published.
            int peakCdeMaxSlotIndex = Array.IndexOf(slotPeakCdeValue, m_PeakCdeMaxSlot);
            m_PeakCdeCodeLevelValue = 0;
            m_PeakCdeCodeIndexValue = 0;
            m_PeakCdeCodeIqValue = String.Empty;

            if (peakCdeMaxSlotIndex > -1)
            {
                m_PeakCdeCodeLevelValue = slotPeakCdeCodeLevel[peakCdeMaxSlotIndex];
                m_PeakCdeCodeIndexValue = slotPeakCdeCodeIndex[peakCdeMaxSlotIndex];
                m_PeakCdeCodeIqValue = slotPeakCdeIqPart[peakCdeMaxSlotIndex];
            }
            else
            {
                // Exception handling
                throw new ApplicationException("WCDMA ModAcc: Failed to detect slot index of Peak CDE.");
            }

            m_PeakActiveCdeAvgSlot = CalcMeanInActiveSlots((bool[])m_ActiveSlotFlagVector.Value.ToArray(), slotPeakActiveCde, numOfActiveSlots);
            m_PeakActiveCdeMaxSlot = MathUtilities.Max(slotPeakActiveCde);

            int peakActiveCdeMaxSlotIndex = Array.IndexOf(slotPeakActiveCde, m_PeakActiveCdeMaxSlot);
            m_PeakActiveCdeCodeLevelSlot = 0;
            m_PeakActiveCdeCodeIndexSlot = 0;
            m_PeakActiveCdeCodeIqValue = String.Empty;

            if (peakActiveCdeMaxSlotIndex > -1)
            {
                m_PeakActiveCdeCodeLevelSlot = slotPeakActiveCdeLevel[peakActiveCdeMaxSlotIndex];
                m_PeakActiveCdeCodeIndexSlot = slotPeakActiveCdeIndex[peakActiveCdeMaxSlotIndex];
                m_PeakActiveCdeCodeIqValue = slotPeakActiveCdeIqPart[peakActiveCdeMaxSlotIndex];
            }
            else
            {
                // Exception handling
                throw new ApplicationException("WCDMA ModAcc: Failed to detect slot index of Peak ActiveCde.");
            }

            m_FreqErrorAvgSlot = CalcMeanInActiveSlots((bool[])m_ActiveSlotFlagVector.Value.ToArray(), freqError, numOfActiveSlots);
            m_FreqErrorMaxSlot = MathUtilities.MinOrMax(freqError);

            m_RhoAvgSlot = CalcMeanInActiveSlots((bool[])m_ActiveSlotFlagVector.Value.ToArray(), rho, numOfActiveSlots);
            // Rho's worst case is its minimum, which matches CheckLimit failing rho when it falls
            // below its limit.
            m_RhoMaxSlot = MathUtilities.Min(rho);

            m_MagErrorAvgSlot = CalcMeanInActiveSlots((bool[])m_ActiveSlotFlagVector.Value.ToArray(), slotRmsMagError, numOfActiveSlots);
            m_MagErrorMaxSlot = MathUtilities.MinOrMax(slotRmsMagError);

            m_PhaseErrorAvgSlot = CalcMeanInActiveSlots((bool[])m_ActiveSlotFlagVector.Value.ToArray(), slotRmsPhaseError, numOfActiveSlots);
            m_PhaseErrorMaxSlot = MathUtilities.MinOrMax(slotRmsPhaseError);

            // In UE mode the CPICH *Slot fields are not updated; CalcScalarResults later
            // overwrites the dictionary CPICH results with -999.
            if (isBase)
            {
                m_CpichAvgSlot = CalcMeanInActiveSlots((bool[])m_ActiveSlotFlagVector.Value.ToArray(), slotCpichPower, numOfActiveSlots);
                m_CpichMaxSlot = MathUtilities.Max(slotCpichPower);
            }

            m_TotalPowerAvgSlot = CalcMeanInActiveSlots((bool[])m_ActiveSlotFlagVector.Value.ToArray(), slotTotalPower, numOfActiveSlots);
            m_TotalPowerMaxSlot = MathUtilities.Max(slotTotalPower);

            // The mean active-channel count is truncated by the int cast; for example, a mean of
            // 3.67 becomes 3.
            m_NumOfActiveChannelsAvgSlot = (int)CalcMeanInActiveSlots((bool[])m_ActiveSlotFlagVector.Value.ToArray(), numActiveChannels, numOfActiveSlots);
            m_NumOfActiveChannelsMaxSlot = (int)MathUtilities.Max(numActiveChannels);

            m_IqOffsetAvgSlot = CalcMeanInActiveSlots((bool[])m_ActiveSlotFlagVector.Value.ToArray(), iqOffset, numOfActiveSlots);
            m_IqOffsetMaxSlot = MathUtilities.Max(iqOffset);

            m_IOffsetAvgSlot = CalcMeanInActiveSlots((bool[])m_ActiveSlotFlagVector.Value.ToArray(), iOffset, numOfActiveSlots);
            m_IOffsetMaxSlot = MathUtilities.Max(iOffset);

            m_QOffsetAvgSlot = CalcMeanInActiveSlots((bool[])m_ActiveSlotFlagVector.Value.ToArray(), qOffset, numOfActiveSlots);
            m_QOffsetMaxSlot = MathUtilities.Max(qOffset);

            m_IQGainImbalanceAvgSlot = CalcMeanInActiveSlots((bool[])m_ActiveSlotFlagVector.Value.ToArray(), _slotIQGainImbalance, numOfActiveSlots);
            m_IQGainImbalanceMaxSlot = MathUtilities.MinOrMax(_slotIQGainImbalance);

            m_IQQuadratureErrorAvgSlot = CalcMeanInActiveSlots((bool[])m_ActiveSlotFlagVector.Value.ToArray(), _slotIQQuadratureError, numOfActiveSlots);
            m_IQQuadratureErrorMaxSlot = MathUtilities.MinOrMax(_slotIQQuadratureError);

            m_TimeOffsetAvgSlot = CalcMeanInActiveSlots((bool[])m_ActiveSlotFlagVector.Value.ToArray(), timeOffset, numOfActiveSlots);
            m_TimeOffsetMaxSlot = MathUtilities.MinOrMax(timeOffset);

            // 64QAM channels count only in base mode with HSPA+ enabled.
            if (!m_hspaPlusEnable.Value || !isBase)
            {
                m_numOf64QamChInCapture = 0;
            }
            if(m_numOf64QamChInCapture > 0)
            {
                m_RCde64QamAvgSlot = 10 * Math.Log10(_avgValueOfPeakRCdeLinear / m_numOf64QamChInCapture);
                m_RCde64QamMaxSlot = 10 * Math.Log10(_avgValueOfAvgRcde);
            }
            else
            {
                m_RCde64QamAvgSlot = 0;
                m_RCde64QamMaxSlot = 0;
            }

            // These are the 64QAM values the method leaves behind: the average is the sum of
            // per-slot dB means over the number of 64QAM slots, and the maximum is the largest
            // per-slot dB mean. For example, slots at -30 dB and -20 dB give -25 dB and -20 dB;
            // with no 64QAM slot both are 0.
            if (m_numOf64QamSlots > 0)
            {
                m_RCde64QamAvgSlot = _avgValueOfPeakRCde / (double)m_numOf64QamSlots;
                m_RCde64QamMaxSlot = _maxValueOfPeakRCde;
            }
            else
            {
                m_RCde64QamAvgSlot = 0;
                m_RCde64QamMaxSlot = 0;
            }

            // Peak R-CDE average and maximum come from the UE-mode per-slot maxima. In base mode
            // they come from arrays this method did not write.
            m_PeakRCdeAvgSlot = CalcMeanInActiveSlots((bool[])m_ActiveSlotFlagVector.Value.ToArray(), _slotPeakRCdeMax, numOfActiveSlots);
            m_PeakRCdeMaxSlot = MathUtilities.Max(_slotPeakRCdeMax);

            // As with peak CDE, the first slot holding the maximum supplies the code level, index
            // and I/Q text.
            int peakRCdeMaxSlotIndex = Array.IndexOf(_slotPeakRCdeMax, m_PeakRCdeMaxSlot);
            m_PeakRCdeMaxSlotCodeLevel = 0;
            m_PeakRCdeMaxSlotCodeIndex = 0;
            m_PeakRCdeMaxSlotCodeIqValue = String.Empty;

            if (peakActiveCdeMaxSlotIndex > -1)
            {
                m_PeakRCdeMaxSlotCodeLevel = _slotPeakRCdeMaxLevel[peakRCdeMaxSlotIndex];
                m_PeakRCdeMaxSlotCodeIndex = _slotPeakRCdeMaxIndex[peakRCdeMaxSlotIndex];
                m_PeakRCdeMaxSlotCodeIqValue = _slotPeakRCdeMaxIqPart[peakRCdeMaxSlotIndex];
            }
            else
            {
                // Exception handling
                throw new ApplicationException("WCDMA ModAcc: Failed to detect slot index of Peak RCde.");
            }

            // Per-slot lists are published with one entry per slot, inactive placeholders
            // included.
            m_RmsEvmVectorPerSlot.Value = new SAListValue<double>(slotRmsEvm);
            m_MagErrorVectorPerSlot.Value = new SAListValue<double>(slotRmsMagError);
            m_PhaseErrorVectorPerSlot.Value = new SAListValue<double>(slotRmsPhaseError);

            // The per-slot peak-CDE lists have no meaning for a preamble, so each gets the single
            // -999 trace.
            if (!RhoCommon.IsPrachPreambleEVM(m_data))
            {
                m_PeakCdeVectorPerSlot.Value = new SAListValue<double>(slotPeakCde);
                m_SlotPeakCdeValue.Value = new SAListValue<double>(slotPeakCdeValue);
                m_SlotPeakCdeCodeLevel.Value = new SAListValue<double>(MathUtilities.CopyArrayToDoubleArray(slotPeakCdeCodeLevel));
                m_SlotPeakCdeCodeIndex.Value = new SAListValue<double>(MathUtilities.CopyArrayToDoubleArray(slotPeakCdeCodeIndex));
                m_SlotPeakCdeIqPart.Value = new SAListValue<double>(slotPeakCdeIqPartDouble);
                
            }
            else 
            {
                m_PeakCdeVectorPerSlot.Value = new SAListValue<double>(m_invalidTrace);
                m_SlotPeakCdeValue.Value = new SAListValue<double>(m_invalidTrace);
                m_SlotPeakCdeCodeLevel.Value = new SAListValue<double>(m_invalidTrace);
                m_SlotPeakCdeCodeIndex.Value = new SAListValue<double>(m_invalidTrace);
                m_SlotPeakCdeIqPart.Value = new SAListValue<double>(m_invalidTrace);
            }

            m_FreqErrorVectorPerSlot.Value = new SAListValue<double>(freqError);
            if (!RhoCommon.IsPrachPreambleEVM(m_data))
            {
                m_SlotCpichPowerVector.Value = new SAListValue<double>(slotCpichPower);

            }
            else
            {
                m_SlotCpichPowerVector.Value = new SAListValue<double>(m_invalidTrace);               
            }
            m_SlotAverageTotalPowerVector.Value = new SAListValue<double>(slotTotalPower);

            // Slot numbers within the frame are counted from the first active slot's PCG index, not from
            // the raw per-slot values.
            m_FirstPcgIndexVectorSlot.Value = new SAListValue<double>(CreateSlotIndexArray(firstPcgIndexSlot, totalNumSlots));
        }

        /// <summary>
        /// When averaging is on and the counter is past 1, each dictionary result is combined with
        /// this capture's value through Averaging.DoAverage: Scalar for the running averages,
        /// Minimum for rho, and Maximum or AbsMax for the peak results. On the first capture, or
        /// with averaging off, the dictionary results take this capture's values directly.
        /// </summary>
        private void Average()
        {
            if (m_averageState.Value == true && m_averageCounter.Value > 1)
            {
                int averageCount = m_averageCounter.Value;
                m_RhoResultAvg.Value = Averaging.DoAverage(m_RhoAvgSlot, m_RhoResultAvg.Value, averageCount, Averaging.AverageType.Scalar);
                m_RmsEvmAvg.Value = Averaging.DoAverage(m_RmsEvmAvgSlot, m_RmsEvmAvg.Value, averageCount, Averaging.AverageType.Scalar);
                m_PeakEvmAvg.Value = Averaging.DoAverage(m_PeakEvmAvgSlot, m_PeakEvmAvg.Value, averageCount, Averaging.AverageType.Scalar);
                m_PeakCdeAvg.Value = Averaging.DoAverage(m_PeakCdeAvgSlot, m_PeakCdeAvg.Value, averageCount, Averaging.AverageType.Scalar);
                m_PeakActiveCdeAvg.Value = Averaging.DoAverage(m_PeakActiveCdeAvgSlot, m_PeakActiveCdeAvg.Value, averageCount, Averaging.AverageType.Scalar);
                m_MagErrorAvg.Value = Averaging.DoAverage(m_MagErrorAvgSlot, m_MagErrorAvg.Value, averageCount, Averaging.AverageType.Scalar);
                m_PhaseErrorAvg.Value = Averaging.DoAverage(m_PhaseErrorAvgSlot, m_PhaseErrorAvg.Value, averageCount, Averaging.AverageType.Scalar);
                m_FreqErrorAvg.Value = Averaging.DoAverage(m_FreqErrorAvgSlot, m_FreqErrorAvg.Value, averageCount, Averaging.AverageType.Scalar);
                m_IqOffsetAvg.Value = Averaging.DoAverage(m_IqOffsetAvgSlot, m_IqOffsetAvg.Value, averageCount, Averaging.AverageType.Scalar);
                m_IOffsetAvg.Value = Averaging.DoAverage(m_IOffsetAvgSlot, m_IOffsetAvg.Value, averageCount, Averaging.AverageType.Scalar);
                m_QOffsetAvg.Value = Averaging.DoAverage(m_QOffsetAvgSlot, m_QOffsetAvg.Value, averageCount, Averaging.AverageType.Scalar);
                m_IQGainImbalanceAvg.Value = Averaging.DoAverage(m_IQGainImbalanceAvgSlot, m_IQGainImbalanceAvg.Value, averageCount, Averaging.AverageType.Scalar);
                m_IQQuadratureErrorAvg.Value = Averaging.DoAverage(m_IQQuadratureErrorAvgSlot, m_IQQuadratureErrorAvg.Value, averageCount, Averaging.AverageType.Scalar);
                m_TimeOffsetAvg.Value = Averaging.DoAverage(m_TimeOffsetAvgSlot, m_TimeOffsetAvg.Value, averageCount, Averaging.AverageType.Scalar);
                m_CpichPowerSlotAvg.Value = Averaging.DoAverage(m_CpichAvgSlot, m_CpichPowerSlotAvg.Value, averageCount, Averaging.AverageType.Scalar);
                m_TotalPowerSlotAvg.Value = Averaging.DoAverage(m_TotalPowerAvgSlot, m_TotalPowerSlotAvg.Value, averageCount, Averaging.AverageType.Scalar);
                m_NumOfActiveChannelsAvg.Value = (int)Averaging.DoAverage(m_NumOfActiveChannelsAvgSlot, m_NumOfActiveChannelsAvg.Value, averageCount, Averaging.AverageType.Scalar);
                m_RhoResultMax.Value = Averaging.DoAverage(m_RhoMaxSlot, m_RhoResultMax.Value, averageCount, Averaging.AverageType.Minimum);
                m_RmsEvmMax.Value = Averaging.DoAverage(m_RmsEvmMaxSlot, m_RmsEvmMax.Value, averageCount, Averaging.AverageType.Maximum);
                m_PeakEvmMax.Value = Averaging.DoAverage(m_PeakEvmMaxSlot, m_PeakEvmMax.Value, averageCount, Averaging.AverageType.Maximum);
                m_PeakCdeMax.Value = Averaging.DoAverage(m_PeakCdeMaxSlot, m_PeakCdeMax.Value, averageCount, Averaging.AverageType.Maximum);
                // The code location follows the maximum only when the combined maximum equals this
                // capture's value, that is, when this capture set or tied it. Otherwise the
                // location of the earlier peak stays.
                if (m_PeakCdeMax.Value == m_PeakCdeMaxSlot)
                {
                    m_PeakCdeCodeLevel.Value = m_PeakCdeCodeLevelValue;
                    m_PeakCdeChNum.Value = m_PeakCdeCodeIndexValue;
                    m_PeakCdeCodeIq.Value = m_PeakCdeCodeIqValue;
                }
                m_PeakActiveCdeMax.Value = Averaging.DoAverage(m_PeakActiveCdeMaxSlot, m_PeakActiveCdeMax.Value, averageCount, Averaging.AverageType.Maximum);
                if (m_PeakActiveCdeMax.Value == m_PeakActiveCdeMaxSlot)
                {
                    m_PeakActiveCdeCodeLevel.Value = m_PeakActiveCdeCodeLevelSlot;
                    m_PeakActiveCdeCodeIndex.Value = m_PeakActiveCdeCodeIndexSlot;
                    m_PeakActiveCdeIqPart.Value = m_PeakActiveCdeCodeIqValue;
                }

                // DoAbsAverage with AbsMax is used for the signed quantities whose slot values
                // came from MinOrMax: magnitude and phase error, frequency error, gain imbalance,
                // quadrature error and time offset.
                m_MagErrorMax.Value = Averaging.DoAbsAverage(m_MagErrorMaxSlot, m_MagErrorMax.Value, averageCount, Averaging.AverageType.AbsMax);
                m_PhaseErrorMax.Value = Averaging.DoAbsAverage(m_PhaseErrorMaxSlot, m_PhaseErrorMax.Value, averageCount, Averaging.AverageType.AbsMax);
                m_FreqErrorMax.Value = Averaging.DoAbsAverage(m_FreqErrorMaxSlot, m_FreqErrorMax.Value, averageCount, Averaging.AverageType.AbsMax);
                m_IqOffsetMax.Value = Averaging.DoAverage(m_IqOffsetMaxSlot, m_IqOffsetMax.Value, averageCount, Averaging.AverageType.Maximum);
                m_IOffsetMax.Value = Averaging.DoAverage(m_IOffsetMaxSlot, m_IOffsetMax.Value, averageCount, Averaging.AverageType.Maximum);
                m_QOffsetMax.Value = Averaging.DoAverage(m_QOffsetMaxSlot, m_QOffsetMax.Value, averageCount, Averaging.AverageType.Maximum);
                m_IQGainImbalanceMax.Value = Averaging.DoAbsAverage(m_IQGainImbalanceMaxSlot, m_IQGainImbalanceMax.Value, averageCount, Averaging.AverageType.AbsMax);
                m_IQQuadratureErrorMax.Value = Averaging.DoAbsAverage(m_IQQuadratureErrorMaxSlot, m_IQQuadratureErrorMax.Value, averageCount, Averaging.AverageType.AbsMax);
                m_TimeOffsetMax.Value = Averaging.DoAbsAverage(m_TimeOffsetMaxSlot, m_TimeOffsetMax.Value, averageCount, Averaging.AverageType.AbsMax);
                m_CpichPowerSlotMax.Value = Averaging.DoAverage(m_CpichMaxSlot, m_CpichPowerSlotMax.Value, averageCount, Averaging.AverageType.Maximum);
                m_TotalPowerSlotMax.Value = Averaging.DoAverage(m_TotalPowerMaxSlot, m_TotalPowerSlotMax.Value, averageCount, Averaging.AverageType.Maximum);
                m_NumOfActiveChannelsMax.Value = (int)Averaging.DoAverage(m_NumOfActiveChannelsMaxSlot, m_NumOfActiveChannelsMax.Value, averageCount, Averaging.AverageType.Maximum);


                // A 64QAM:
                if (m_numOf64QamChInCapture > 0)    // number of 64QAM overall
                {
                    m_numOf64QamChInAvgCycle += m_numOf64QamChInCapture;
                }
                if (m_numOf64QamSlots > 0)          // number of 64 QAM stats
                {
                    // A -999 average means no earlier 64QAM value in this cycle, so the first
                    // capture with 64QAM seeds it directly rather than averaging against the
                    // marker.
                    if (m_Avg64QamRCdeAvg.Value == IGNORE_DOUBLE_VALUE)
                    {
                        m_Avg64QamRCdeAvg.Value = m_RCde64QamAvgSlot;
                    }
                    else
                    {
                        m_Avg64QamRCdeAvg.Value = Averaging.DoAverage(m_RCde64QamAvgSlot, m_Avg64QamRCdeAvg.Value, averageCount, Averaging.AverageType.Scalar);
                    }
                    m_Avg64QamRCdeMax.Value = Averaging.DoAverage(m_RCde64QamMaxSlot, m_Avg64QamRCdeMax.Value, averageCount, Averaging.AverageType.Maximum);
                }

                m_PeakRCdeAvg.Value = Averaging.DoAverage(m_PeakRCdeAvgSlot, m_PeakRCdeAvg.Value, averageCount, Averaging.AverageType.Scalar);
                m_PeakRCdeMax.Value = Averaging.DoAverage(m_PeakRCdeMaxSlot, m_PeakRCdeMax.Value, averageCount, Averaging.AverageType.Maximum);
                // As with peak CDE, the symbol rate, code index and I/Q part follow the peak only
                // when this capture's value became the combined maximum.
                if (m_PeakRCdeMax.Value == m_PeakRCdeMaxSlot)
                {
                    m_PeakRCdeMaxSymbolRate.Value = WcdmaCommonUtil.GetSymbolRate(m_PeakRCdeMaxSlotCodeLevel);
                    m_PeakRCdeMaxCodeIndex.Value = m_PeakRCdeMaxSlotCodeIndex;
                    m_PeakRCdeMaxIqPart.Value = (int)ConvertIqPartStringToMeasEnum(m_PeakRCdeMaxSlotCodeIqValue);
                }

            }
            else
            {
                // Non-averaged path: every result is this capture's value, and the code locations
                // are copied unconditionally.
                m_RhoResultAvg.Value = m_RhoAvgSlot;
                m_RmsEvmAvg.Value = m_RmsEvmAvgSlot;
                m_PeakEvmAvg.Value = m_PeakEvmAvgSlot;
                m_PeakCdeAvg.Value = m_PeakCdeAvgSlot;
                m_PeakActiveCdeAvg.Value = m_PeakActiveCdeAvgSlot;
                m_MagErrorAvg.Value = m_MagErrorAvgSlot;
                m_PhaseErrorAvg.Value = m_PhaseErrorAvgSlot;
                m_FreqErrorAvg.Value = m_FreqErrorAvgSlot;
                m_IqOffsetAvg.Value = m_IqOffsetAvgSlot;
                m_IOffsetAvg.Value = m_IOffsetAvgSlot;
                m_QOffsetAvg.Value = m_QOffsetAvgSlot;
                m_IQGainImbalanceAvg.Value = m_IQGainImbalanceAvgSlot;
                m_IQQuadratureErrorAvg.Value = m_IQQuadratureErrorAvgSlot;
                m_TimeOffsetAvg.Value = m_TimeOffsetAvgSlot;
                m_CpichPowerSlotAvg.Value = m_CpichAvgSlot;
                m_TotalPowerSlotAvg.Value = m_TotalPowerAvgSlot;
                m_NumOfActiveChannelsAvg.Value = m_NumOfActiveChannelsAvgSlot;

                //A 64qam:
                if (m_numOf64QamSlots > 0)
                {
                    // Zero here means no 64QAM slot. In base mode with no 64QAM channels,
                    // CalcScalarResults turns that 0 into -999.
                    m_Avg64QamRCdeAvg.Value = m_RCde64QamAvgSlot;
                }
                else
                {
                    m_Avg64QamRCdeAvg.Value = 0;
                }

                m_PeakRCdeAvg.Value = m_PeakRCdeAvgSlot;
                m_PeakRCdeMax.Value = m_PeakRCdeMaxSlot;
                m_PeakRCdeMaxSymbolRate.Value = WcdmaCommonUtil.GetSymbolRate(m_PeakRCdeMaxSlotCodeLevel);
                m_PeakRCdeMaxCodeIndex.Value = m_PeakRCdeMaxSlotCodeIndex;
                m_PeakRCdeMaxIqPart.Value = (int)ConvertIqPartStringToMeasEnum(m_PeakRCdeMaxSlotCodeIqValue);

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
                m_IOffsetMax.Value = m_IOffsetMaxSlot;
                m_QOffsetMax.Value = m_QOffsetMaxSlot;
                m_IQGainImbalanceMax.Value = m_IQGainImbalanceMaxSlot;
                m_IQQuadratureErrorMax.Value = m_IQQuadratureErrorMaxSlot;
                m_TimeOffsetMax.Value = m_TimeOffsetMaxSlot;
                m_CpichPowerSlotMax.Value = m_CpichMaxSlot;
                m_TotalPowerSlotMax.Value = m_TotalPowerMaxSlot;
                m_NumOfActiveChannelsMax.Value = m_NumOfActiveChannelsMaxSlot;

                //A 64qam:
                if (m_numOf64QamChInCapture > 0)
                {
                    // The cycle count restarts from this capture's count.
                    m_numOf64QamChInAvgCycle = m_numOf64QamChInCapture;
                }
                else
                {
                    m_numOf64QamChInAvgCycle = 0;
                }
                if (m_numOf64QamSlots > 0)
                {
                    m_Avg64QamRCdeMax.Value = m_RCde64QamMaxSlot;
                }
                else
                {
                    // With no 64QAM slot the maximum starts at the -999 marker, which a later
                    // Maximum combination can rise above.
                    m_Avg64QamRCdeMax.Value = IGNORE_DOUBLE_VALUE;
                }
            }
        }

        private void CalcMeasOffsetMetrics()
        {
            bool isBase = RhoCommon.IsBase(m_data);

            // Under sync error the MAC results cannot be indexed by Meas Offset, so every
            // meas-offset result gets a placeholder instead.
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
        /// Copies the MAC's single-slot CDP, symbol width, symbol rate and active-state vectors
        /// into their lists, then rebuilds the per-channel OVSF and R-CDE lists from the active
        /// channel list of three floats per channel (level, index, I/Q part).
        /// </summary>
        private void CalcCodeDomain()
        {
            bool isBase = RhoCommon.IsBase(m_data);

            m_SingleSlotCdpVector.Value = ListValueUtil.CopyAndGetSAListValue(m_MacMeas.CodeDomainPowerVr, m_CodeDomainPowerVr_Copy);
            m_SingleSlotSymbolWidth.Value = ListValueUtil.CopyAndGetSAListValue(m_MacMeas.SymbolWidthVr, m_SymbolWidthVr_Copy);
            m_SingleSlotSymbolRate.Value = ListValueUtil.CopyAndGetSAListValue(m_MacMeas.SymbolRateVr, m_SymbolRateVr_Copy);
            m_SingleSlotActiveStates.Value = ListValueUtil.CopyAndGetSAListValue(m_MacMeas.ActiveStateVr, m_ActiveStateVr_Copy);

            float[] activeChannelList;
            if (isBase)
            {
                // Base mode takes the adjusted channel list, while UE mode takes the raw list,
                // whose I/Q part selects one of two interleaved entries per code.
                activeChannelList = m_MacMeas.ActiveChannelListAdjusted;
            }
            else
            {
                // use raw active channel list for ue mode
                activeChannelList = m_MacMeas.ActiveChannelListV;
            }
            // At least one channel triple is needed. With fewer than three floats, the OVSF and
            // R-CDE channel lists keep whatever they held before.
            if (activeChannelList.Length >= 3)
            {
                CalcActiveChannelInfo(activeChannelList, isBase);
                CalcActiveRCdeChannelInfo(activeChannelList, isBase);
            }
        }


        /// <summary>
        /// Builds the scalar result lists from the dictionary values left by Average and the
        /// meas-offset step. Placeholder writes come first in each section, so the lists built
        /// after them carry -999 or NaN wherever a result does not apply to the mode.
        /// </summary>
        private void CalcScalarResults()
        {
            bool isBase = RhoCommon.IsBase(m_data);

            if (!isBase)
            {
                // UE mode has no CPICH, so both CPICH results become -999 before they enter n=14,
                // n=15 and n=1 and before CheckLimit reads them.
                m_CpichPowerSlotAvg.Value = IGNORE_DOUBLE_VALUE;
                m_CpichPowerSlotMax.Value = IGNORE_DOUBLE_VALUE;
            }
            //PrachPreambleEVM ignore values
            if (RhoCommon.IsPrachPreambleEVM(m_data))
            {
                // Peak CDE, active-channel and slot-number results do not apply to a preamble and
                // are set to -999 before the lists are built.
                m_PeakCdeAvg.Value = IGNORE_DOUBLE_VALUE;
                m_PeakCdeMax.Value = IGNORE_DOUBLE_VALUE;
                m_PeakCdeChNum.Value = IGNORE_INT_VALUE;
                m_NumOfActiveChannelsAvg.Value = IGNORE_INT_VALUE;
                m_FirstSlotNumber.Value = IGNORE_INT_VALUE;
                m_dpcchSlotFormatDetected.Value = IGNORE_INT_VALUE;
            }

            // Thirteen averaged entries in the order the n=15 list mirrors. The integer results,
            // such as channel number and active channels, are widened to double.
            m_ScalarResults14.Value = new SAListValue<double>(new double[] 
            { 
                m_RmsEvmAvg.Value,
                m_PeakEvmAvg.Value,
                m_MagErrorAvg.Value,
                m_PhaseErrorAvg.Value,
                m_IqOffsetAvg.Value,
                m_FreqErrorAvg.Value,
                m_RhoResultAvg.Value,
                m_PeakCdeAvg.Value,
                m_PeakCdeChNum.Value,
                m_NumOfActiveChannelsAvg.Value,
                m_TimeOffsetAvg.Value,
                m_CpichPowerSlotAvg.Value,
                m_TotalPowerSlotAvg.Value
            });

            // Same positions as n=14, holding maximum results. The peak CDE channel number appears
            // in both lists.
            m_ScalarResults15.Value = new SAListValue<double>(new double[] 
            { 
                m_RmsEvmMax.Value,
                m_PeakEvmMax.Value,
                m_MagErrorMax.Value,
                m_PhaseErrorMax.Value,
                m_IqOffsetMax.Value,
                m_FreqErrorMax.Value,
                m_RhoResultMax.Value,
                m_PeakCdeMax.Value,
                m_PeakCdeChNum.Value,
                m_NumOfActiveChannelsMax.Value,
                m_TimeOffsetMax.Value,
                m_CpichPowerSlotMax.Value,
                m_TotalPowerSlotMax.Value
            });


            // Taken from the MAC on every call, after the preamble placeholders above.
            m_dpcchSlotFormatDetected.Value = m_MacMeas.DpcchSlotFormatSr;
            m_prachPreambleSignatureDetected.Value = m_MacMeas.PreambleSignatureSr;

            //Mode, Avg, Mode result list in wcdma.waveforms.EvmMagErrPErrOffset.xml
            m_ScalarResults1.Value = new SAListValue<double>(new double[] 
            {
                m_RmsEvmAvg.Value,
                m_PeakEvmMax.Value,
                m_MagErrorAvg.Value,
                m_PhaseErrorAvg.Value,
                m_IqOffsetAvg.Value,
                m_FreqErrorAvg.Value,
                m_RhoResultAvg.Value,
                m_PeakCdeMax.Value,
                m_PeakCdeChNum.Value,
                m_NumOfActiveChannelsAvg.Value,
                m_TimeOffsetAvg.Value,
                m_CpichPowerSlotAvg.Value,
                m_TotalPowerSlotAvg.Value,
                m_FirstSlotNumber.Value,
                m_dpcchSlotFormatDetected.Value,
                m_prachPreambleSignatureDetected.Value
            });

            // In base mode with no 64QAM channel over the averaging cycle, the 64QAM maximum
            // becomes -999, and a 0 average, meaning no 64QAM slot, becomes -999 too.
            if (isBase && m_numOf64QamChInAvgCycle == 0)
            {
                m_Avg64QamRCdeMax.Value = IGNORE_DOUBLE_VALUE;
                if (m_Avg64QamRCdeAvg.Value == 0)
                {
                    m_Avg64QamRCdeAvg.Value = IGNORE_DOUBLE_VALUE;
                }
            }

            // Without HSPA+ neither 64QAM R-CDE result applies.
            if (!m_hspaPlusEnable.Value)
            {
                m_Avg64QamRCdeAvg.Value = IGNORE_DOUBLE_VALUE;
                m_Avg64QamRCdeMax.Value = IGNORE_DOUBLE_VALUE;
            }

            // Base mode reports 64QAM R-CDE and hides peak R-CDE; UE mode does the reverse.
            if (isBase)
            {
                m_PeakRCdeAvg.Value = IGNORE_DOUBLE_VALUE;
            }
            else
            {
                m_Avg64QamRCdeAvg.Value = IGNORE_DOUBLE_VALUE;
            }

            //Breakup of prach preamble EVM into slots is not currently supported, so invalid
            if (RhoCommon.IsPrachPreambleEVM(m_data))
            {
                // A preamble is handled as a single slot, so every R-CDE result becomes -999.
                m_Avg64QamRCdeAvg.Value = IGNORE_DOUBLE_VALUE;
                m_PeakRCdeAvg.Value = IGNORE_DOUBLE_VALUE;

                m_Avg64QamRCdeMax.Value = IGNORE_DOUBLE_VALUE;
                m_PeakRCdeMax.Value = IGNORE_DOUBLE_VALUE;
                m_PeakRCdeMaxSymbolRate.Value = IGNORE_DOUBLE_VALUE;
                m_PeakRCdeMaxCodeIndex.Value = IGNORE_DOUBLE_VALUE;
                m_PeakRCdeMaxIqPart.Value = IGNORE_DOUBLE_VALUE;
            }

            //Power Dynamics list in wcdma.waveforms.RCdeResults.xml
            m_ScalarResults17.Value = new SAListValue<double>(new double[] 
            {
                m_Avg64QamRCdeAvg.Value,  //RMS Avg 64QAM r-cde
                m_PeakRCdeAvg.Value,      //Peak r-cde
                IGNORE_DOUBLE_VALUE,
                IGNORE_DOUBLE_VALUE,
                IGNORE_DOUBLE_VALUE,
                IGNORE_DOUBLE_VALUE,
                IGNORE_DOUBLE_VALUE,
                IGNORE_DOUBLE_VALUE,
                IGNORE_DOUBLE_VALUE,
                IGNORE_DOUBLE_VALUE
            });

            // Same mode split as above, applied to the maximum results before the n=18 list is
            // built.
            if (isBase)
            {
                m_PeakRCdeMax.Value = IGNORE_DOUBLE_VALUE;
                m_PeakRCdeMaxSymbolRate.Value = IGNORE_DOUBLE_VALUE;
                m_PeakRCdeMaxCodeIndex.Value = IGNORE_DOUBLE_VALUE;
                m_PeakRCdeMaxIqPart.Value = IGNORE_DOUBLE_VALUE;
            }
            else
            {
                m_Avg64QamRCdeMax.Value = IGNORE_DOUBLE_VALUE;
            }
            // Ten entries: the five R-CDE maximum results, then five -999 placeholders.
            m_ScalarResults18.Value = new SAListValue<double>(new double[] 
            {
                m_Avg64QamRCdeMax.Value,      //Max Avg 64QAM r-cde
                m_PeakRCdeMax.Value,          //Max Peak r-cde
                m_PeakRCdeMaxSymbolRate.Value, //Symbol Rate Max Peak r-cde
                m_PeakRCdeMaxCodeIndex.Value, //Code Index Max Peak r-cde
                m_PeakRCdeMaxIqPart.Value,    //IQ Part Max Peak r-cde
                IGNORE_DOUBLE_VALUE,
                IGNORE_DOUBLE_VALUE,
                IGNORE_DOUBLE_VALUE,
                IGNORE_DOUBLE_VALUE,
                IGNORE_DOUBLE_VALUE
            });

            // special for ACTS conformance testing
            m_ScalarResults19.Value = new SAListValue<double>(new double[] 
            {
                m_DetectedPScrmableCode.Value,      // Detected Primary Scrmable Code
                m_IQGainImbalanceAvg.Value,
                m_IQGainImbalanceMax.Value,
                m_IQQuadratureErrorAvg.Value,
                m_IQQuadratureErrorMax.Value,
                double.NaN,
                double.NaN,
                double.NaN,
                double.NaN,
                double.NaN
            });

            bool isSystemHy = WcdmaCommonUtil.CheckWcdmaEnhancedLicense(WCDMAType.HSPA);
            if (!isSystemHy)
            {
                // nan for I/Q offset results without the license
                m_IOffsetAvg.Value = Double.NaN;
                m_IOffsetMax.Value = Double.NaN;
                m_QOffsetAvg.Value = Double.NaN;
                m_QOffsetMax.Value = Double.NaN;
            }

            m_ScalarResults20.Value = new SAListValue<double>(new double[] 
            {
                m_IOffsetAvg.Value,
                m_IOffsetMax.Value,
                m_QOffsetAvg.Value,
                m_QOffsetMax.Value,
                m_IqOffsetAvg.Value,    // RF I/Q Offset Avg
                m_IqOffsetMax.Value     // RF I/Q Offset Max
            });
        }

        /// <summary>
        /// Compares the meas-offset, averaged and maximum results with their limits. The flags are
        /// true when a limit is exceeded, so true means fail, and they feed the per-result
        /// integers, three flag lists, the overall Pass/Fail parameter and the optional Calculate
        /// Climits Fail parameter.
        /// </summary>
        private void CheckLimit()
        {
            bool isBase = RhoCommon.IsBase(m_data);

            //measOffs
            bool isRhoLimited = m_RhoLimit.Value > m_RhoMeasOffset.Value;
            bool isRmsEvmLimited = m_RmsEvmLimit.Value < m_RmsEvmMeasOffset.Value;
            bool isPeakEvmLimited = m_PeakEvmLimit.Value < m_PeakEvmMeasOffset.Value;
            bool isPeakCdeLimited = m_PeakCdeLimit.Value < m_PeakCdeMeasOffset.Value;
            // Frequency error and CPICH power are compared by size. For example, a CPICH reference
            // of -10 dB and a tolerance of 0.8 dB fail at -10.9 dB, since the 0.9 dB difference
            // exceeds 0.8.
            bool isFreqErrLimited = m_FrequencyErrorLimit.Value < Math.Abs(m_FreqErrorMeasOffset.Value);
            bool isCpichPowerLimited = m_CpichTolerance.Value < Math.Abs(m_CpichPowerMeasOffset.Value - m_CpichReference.Value);
            bool isPeakActiveCdeLimited = m_PeakCdeLimit.Value < m_PeakActiveCdeMeasOffset.Value;
            //dispAverage
            bool isRhoAvgLimited = m_RhoLimit.Value > m_RhoResultAvg.Value;
            bool isRmsEvmAvgLimited = m_RmsEvmLimit.Value < m_RmsEvmAvg.Value;
            bool isPeakEvmAvgLimited = m_PeakEvmLimit.Value < m_PeakEvmAvg.Value;
            bool isPeakCdeAvgLimited = m_PeakCdeLimit.Value < m_PeakCdeAvg.Value;
            bool isFreqErrAvgLimited = m_FrequencyErrorLimit.Value < Math.Abs(m_FreqErrorAvg.Value);
            bool isCpichPowerAvgLimited = m_CpichTolerance.Value < Math.Abs(m_CpichPowerSlotAvg.Value - m_CpichReference.Value);
            //dispMax
            bool isRhoMaxLimited = m_RhoLimit.Value > m_RhoResultMax.Value;
            bool isRmsEvmMaxLimited = m_RmsEvmLimit.Value < m_RmsEvmMax.Value;
            bool isPeakEvmMaxLimited = m_PeakEvmLimit.Value < m_PeakEvmMax.Value;
            bool isPeakCdeMaxLimited = m_PeakCdeLimit.Value < m_PeakCdeMax.Value;
            bool isFreqErrMaxLimited = m_FrequencyErrorLimit.Value < Math.Abs(m_FreqErrorMax.Value);
            bool isCpichPowerMaxLimited = m_CpichTolerance.Value < Math.Abs(m_CpichPowerSlotMax.Value - m_CpichReference.Value);

            // For a preamble, peak CDE holds the -999 placeholder, so its averaged and maximum
            // flags are cleared.
            if (RhoCommon.IsPrachPreambleEVM(m_data))
            {
                //PrachPreamble is Invalid
                isPeakCdeAvgLimited = false;
                isPeakCdeMaxLimited = false;
            }
            
            //PassFailNumbers for IE bus
            m_RmsEvmPassFail.Value = Convert.ToInt32(isRmsEvmMaxLimited);
            m_PeakEvmPassFail.Value = Convert.ToInt32(isPeakEvmMaxLimited);
            bool isRhoAvgOrMaxLimited = isRhoAvgLimited || isRhoMaxLimited;
            m_RhoPassFail.Value = Convert.ToInt32(isRhoAvgOrMaxLimited);
            m_PeakCdePassFail.Value = Convert.ToInt32(isPeakCdeMaxLimited);
            bool isFreqErrAvgOrMaxLimited = isFreqErrAvgLimited || isFreqErrMaxLimited;
            m_FreqErrorPassFail.Value = Convert.ToInt32(isFreqErrAvgOrMaxLimited);
            bool isCpichPowerAvgOrMaxLimited;
            // CPICH counts only in base mode. In UE mode every CPICH flag is cleared, including
            // the meas-offset one, so it cannot fail the overall result.
            if (isBase)
            {
                isCpichPowerAvgOrMaxLimited = isCpichPowerAvgLimited || isCpichPowerMaxLimited;
                m_CpichPowerPassFail.Value = Convert.ToInt32(isCpichPowerAvgOrMaxLimited);
            }
            else
            {
                // we don't have cpich power for UE.
                isCpichPowerLimited = false;
                isCpichPowerAvgLimited = false;
                isCpichPowerMaxLimited = false;
                isCpichPowerAvgOrMaxLimited = false;
                m_CpichPowerPassFail.Value = 0;
            }
            //PassFail key list should be same as in ScalarResults1
            m_PassFailList.Value = new SAListValue<double>(new double[] 
            {
                m_RmsEvmPassFail.Value, 
                m_PeakEvmPassFail.Value, 
                m_RhoPassFail.Value, 
                m_PeakCdePassFail.Value, 
                m_FreqErrorPassFail.Value, 
                m_CpichPowerPassFail.Value
            });
            //Limit measList in order from WcdmaModAccMeasObjInternal.cs
            m_PassFailListMeasOffset.Value = new SAListValue<double>(new double[] 
            {
                Convert.ToDouble(isRmsEvmLimited), 
                Convert.ToDouble(isPeakEvmLimited),
                Convert.ToDouble(isRhoLimited), 
                Convert.ToDouble(isPeakCdeLimited), 
                Convert.ToDouble(isFreqErrLimited), 
                Convert.ToDouble(isCpichPowerLimited), 
                Convert.ToDouble(isPeakActiveCdeLimited)
            });
            m_PassFailListAverage.Value = new SAListValue<double>(new double[] 
            {
                Convert.ToDouble(isRmsEvmAvgLimited), 
                Convert.ToDouble(isPeakEvmAvgLimited), 
                Convert.ToDouble(isRhoAvgLimited), 
                Convert.ToDouble(isPeakCdeAvgLimited), 
                Convert.ToDouble(isFreqErrAvgLimited), 
                Convert.ToDouble(isCpichPowerAvgLimited) 
            });
            m_PassFailListPeak.Value = new SAListValue<double>(new double[] 
            {
                Convert.ToDouble(isRmsEvmMaxLimited), 
                Convert.ToDouble(isPeakEvmMaxLimited), 
                Convert.ToDouble(isRhoMaxLimited), 
                Convert.ToDouble(isPeakCdeMaxLimited), 
                Convert.ToDouble(isFreqErrMaxLimited), 
                Convert.ToDouble(isCpichPowerMaxLimited) 
            });
            //CommonPassFail
            m_PassFail.Value = isRmsEvmMaxLimited || isPeakEvmMaxLimited || isRhoMaxLimited || isRhoAvgOrMaxLimited || isPeakCdeMaxLimited || isFreqErrAvgOrMaxLimited || isCpichPowerAvgOrMaxLimited;

            // If we fail a climit test then set the parameter 
            IBooleanParameter pPassFail = m_data["Calculate Climits Fail"] as IBooleanParameter;
            if (pPassFail != null)
            {
                pPassFail.Value = m_PassFail.Value;
            }
        }

        /// <summary>
        /// Publishes placeholder values for every trace and scalar list: 999 for EVM-type results,
        /// 0 or -999 elsewhere, all-ones pass/fail and Calculate Climits Fail set to true.
        /// PrepareResources calls it before any measurement, and Go calls it for preamble EVM and
        /// after a sync error.
        /// </summary>
        public void GenInvalidTraces()
        {
            //Mode, Avg, Mode result list in wcdma.waveforms.EvmMagErrPErrOffset.xml
            m_ScalarResults1.Value = new SAListValue<double>(new double[] 
            {
                999,  //RMS EVM Avg
                999,  //Peak EVM Max
                999,  //Mag Error Avg
                999,  //Phase Error Avg
                999,  //Iq Offset Avg
                999,  //Frequency Error Avg
                0,    //Rho Avg
                0,    //Peak CDE Max
                0,    //Peak CDE Channel
                0,    //Number of Active Channels
                0,    //Time Offset Avg
                -999, //Avg CPICH Power
                0,    //Avg Total Power
                -999, //First Slot Number
                -999, //DPCCH Slot Format Detect
                -999  //Preamble Signature
            });

            m_EvmVector.Value = new SAListValue<double>(m_invalidTrace);
            m_MagErrorVector.Value = new SAListValue<double>(m_invalidTrace);
            m_PhaseErrorVector.Value = new SAListValue<double>(m_invalidTrace);
            m_IqTraceVector.Value = new SAListValue<double>(new double[] { -999, -999 });

            //PassFail key list should be same as in ScalarResults1
            m_PassFailList.Value = new SAListValue<double>(new double[] { 1, 1, 1, 1, 1, 1 });
            // climit fail parameter 
            IBooleanParameter pPassFail = m_data.SafeGet<IBooleanParameter>("Calculate Climits Fail");
            pPassFail.Value = true;

            //Power Dynamics list in wcdma.waveforms.RCdeResults.xml
            m_OvsfResultsVector.Value = new SAListValue<double>(new double[] 
            {
                -999, //Symbol Rate
                -999, //Code Designation Index
                -999, //Active State Indicator
                -999, //Modulation Scheme
                -999 //Relative Code Domain Power
            });

            // The single-slot vectors are taken straight from the MAC rather than through the
            // double copies used in CalcCodeDomain.
            m_SingleSlotCdpVector.Value = new SAListValue<double>(m_MacMeas.CodeDomainPowerVr);
            m_SingleSlotSymbolWidth.Value = new SAListValue<double>(m_MacMeas.SymbolWidthVr);
            m_SingleSlotSymbolRate.Value = new SAListValue<double>(m_MacMeas.SymbolRateVr);
            m_SingleSlotActiveStates.Value = new SAListValue<double>(m_MacMeas.ActiveStateVr);
            m_RmsEvmVectorPerSlot.Value = new SAListValue<double>(m_invalidTrace);
            m_PeakCdeVectorPerSlot.Value = new SAListValue<double>(m_invalidTrace);
            m_FreqErrorVectorPerSlot.Value = new SAListValue<double>(m_invalidTrace);
            m_SlotCpichPowerVector.Value = new SAListValue<double>(m_invalidTrace);
            m_SlotAverageTotalPowerVector.Value = new SAListValue<double>(m_invalidTrace);

            // Thirteen zeros each, matching the length of the live n=14 and n=15 lists.
            m_ScalarResults14.Value = new SAListValue<double>(new double[13]);
            m_ScalarResults15.Value = new SAListValue<double>(new double[13]);
            m_ActiveRCdeChannelListVector.Value = new SAListValue<double>(new double[] { -999, -999, -999, -999, -999 });

            m_SlotPeakCdeCodeLevel.Value = new SAListValue<double>(m_invalidTrace);
            m_SlotPeakCdeCodeIndex.Value = new SAListValue<double>(m_invalidTrace);
            m_SlotPeakCdeIqPart.Value = new SAListValue<double>(m_invalidTrace);
            m_SlotPeakCdeValue.Value = new SAListValue<double>(m_invalidTrace);

            // A single false flag, so no slot reads as active.
            m_ActiveSlotFlagVector.Value = new ListValue(new bool[1]);
            m_FirstPcgIndexVectorSlot.Value = new SAListValue<double>(m_invalidTrace);
            m_MagErrorVectorPerSlot.Value = new SAListValue<double>(m_invalidTrace);
            m_PhaseErrorVectorPerSlot.Value = new SAListValue<double>(m_invalidTrace);

            m_IPolarVector.Value = new SAListValue<double>(m_invalidTrace);
            m_QPolarVector.Value = new SAListValue<double>(m_invalidTrace);
            m_IFullPolarVector.Value = new SAListValue<double>(m_invalidTrace);
            m_QFullPolarVector.Value = new SAListValue<double>(m_invalidTrace);

            //PassFailListMeasOffset
            m_PassFailListMeasOffset.Value = new SAListValue<double>(m_invalidTrace);
            m_PassFailListAverage.Value = new SAListValue<double>(m_invalidTrace);

        }

        private void FireAutoScalingEvent()
        {
            // Raised only when a handler is attached, with this instance as the sender.
            if (YAutoScalingRequested != null)
            {
                YAutoScalingRequested(this, null);
            }
        }

        private void UpdateRelRfBurstTrig()
        {
            // The adjustment is the number of samples in 1 ms, truncated to an int; for example, a
            // sample rate of 30e6 gives 30000.
            if (TriggerUtils.IsRfBurstRel(m_data))
            {
                int TRIG_DELAY_ADJUST = (int)(m_MacMeas.SampleRateSr * 1.0e-03);

                TriggerUtils.AdjustRfBurstRel(m_MacMeas, m_data, m_MacMeas.IqRawDataVr, TRIG_DELAY_ADJUST, true);
            }
        }

        #region Supplement of GPSA engine re-calc function

        /// <summary>
        /// True while the offset used by the last MAC run differs from the current Meas Offset;
        /// RunBebop loops on this.
        /// </summary>
        private bool IsReCalcRequiredByMac()
        {
            // check if measOffset change is detected 
            if (m_MeasOffsetLastLook.Value != m_MeasOffset.Value)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Passes the current Meas Offset to the MAC as its analysis PCG offset before each rerun.
        /// </summary>
        private void SetupRecalcParametersForMac()
        {
            m_MacMeas.DemodAnalysisPCGOffset = m_MeasOffset.Value;
        }

        /// <summary>
        /// Maps the MAC I/Q part to display text: "I", "Q", an empty string for IQ, and null for
        /// any other value.
        /// </summary>
        private string ConvertIqPartMACEnumToString(MAC.DemodIQPartType iqPart)
        {
            switch (iqPart)
            {
                case MAC.DemodIQPartType.I:
                    return "I";
                case MAC.DemodIQPartType.Q:
                    return "Q";
                case MAC.DemodIQPartType.IQ:
                    return "";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Maps the MAC I/Q part to the result enum; IQ and any unlisted value both give IQPhase.
        /// </summary>
        private IqPhaseResultType ConvertIqPartMACEnumToMeasEnum(MAC.DemodIQPartType iqPart)
        {
            switch (iqPart)
            {
                case MAC.DemodIQPartType.I:
                    return IqPhaseResultType.IPhase;
                case MAC.DemodIQPartType.Q:
                    return IqPhaseResultType.QPhase;
                case MAC.DemodIQPartType.IQ:
                default:
                    return IqPhaseResultType.IQPhase;
            }
        }

        /// <summary>
        /// Inverse of the text mapping above: only "I" and "Q" map to their phases, and anything
        /// else, including the empty IQ text and null, gives IQPhase.
        /// </summary>
        private IqPhaseResultType ConvertIqPartStringToMeasEnum(string iqPart)
        {
            if (iqPart == "I")
            {
                return IqPhaseResultType.IPhase;
            }

            if (iqPart == "Q")
            {
                return IqPhaseResultType.QPhase;
            }

            return IqPhaseResultType.IQPhase;

        }

        /// <summary>
        /// Converts a time offset to chips at m_ChipRate. Outside base STTD mode the argument is
        /// adjusted by WcdmaDemodCommon.AdjustTimeOffset, scaled from microseconds to seconds,
        /// reduced by the trigger interpolator time and 50 microseconds, then multiplied by the
        /// chip rate. For example, an adjusted 60 µs, 2 µs of interpolator time and 3.84e6 chips/s
        /// give (60 - 2 - 50) µs * 3.84e6 = 30.72 chips.
        /// </summary>
        private double CalcTimeOffsetInChip(double resultTimeOffset)
        {
            // [m_ChipRate / Ref] is unit is chip, (samples * m_ChipRate) / SamplingRate. to  convert from "micro" sec order...
            // and [trigger delay correction , 5.0e-05 sec is due to different def AIQC and MacEngine]
            double timeOffsetInChip;
            double accurateConvFactor = m_ChipRate.Value;
            bool isBase = RhoCommon.IsBase(m_data);
            DemodSyncTypeBs syncType = (DemodSyncTypeBs) DDUtil.ExtractEnumVal(m_data, "Sync Type for BTS");
            // Base STTD mode ignores the argument and reads the sync type from the dictionary on
            // every call.
            if (isBase && syncType == DemodSyncTypeBs.STTD)
            {
                // STTD requires special time offset value 
                if (m_MacMeas.SttdDiffResultValid == true)
                {
                    // Uses the MAC-level offset in microseconds; for example, 1 µs at 3.84e6
                    // chips/s gives 3.84 chips.
                    timeOffsetInChip = m_MacMeas.TimeOffset;
                    timeOffsetInChip = timeOffsetInChip * 1.0e-06 * accurateConvFactor;
                }
                else
                {
                    // When the STTD difference result is not valid, WcdmaDemodCommon.SRATE is
                    // returned as the offset.
                    timeOffsetInChip = WcdmaDemodCommon.SRATE;
                }
            }
            else
            {
                double timeOffsetInSec = WcdmaDemodCommon.AdjustTimeOffset(resultTimeOffset, accurateConvFactor);
                timeOffsetInChip = ((timeOffsetInSec * 1.0e-06) - m_MacMeas.TriggerInterpolatorTimeSr - 50.0e-06) * accurateConvFactor;
            }
            return timeOffsetInChip;
        }

        #endregion

        /// <summary>
        /// Reads one channel's normalized CDP from a slot in dB. A vector of one entry or fewer
        /// yields -999, so callers must treat -999 as no data. slotIndex must be a valid
        /// BebopTraces index.
        /// </summary>
        private double GetSlotCdp(bool isBase, int slotIndex, int level, int index, int iqPart)
        {
            ArraySegmentEx<float> activeChannelV = m_MacMeas.BebopTraces[slotIndex].NormalizedCDPV;
            int levelOffset = GetLevelOffset(isBase, level);
            double val = IGNORE_DOUBLE_VALUE;
            if (activeChannelV.Length > 1)
            {
                val = GetValueFromOvsfVector(isBase, activeChannelV, levelOffset, index, iqPart);
            }
            return val;
        }

        /// <summary>
        /// Same lookup as GetSlotCdp, taken from the normalized CDE vector.
        /// </summary>
        private double GetSlotCde(bool isBase, int slotIndex, int level, int index, int iqPart)
        {
            ArraySegmentEx<float> activeChannelV = m_MacMeas.BebopTraces[slotIndex].NormalizedCDEV;
            int levelOffset = GetLevelOffset(isBase, level);
            double val = IGNORE_DOUBLE_VALUE;
            if (activeChannelV.Length > 1)
            {
                val = GetValueFromOvsfVector(isBase, activeChannelV, levelOffset, index, iqPart);
            }
            return val;
        }

        /// <summary>
        /// Same lookup as GetSlotCdp, taken from the relative CDE vector, either linear or in dB.
        /// </summary>
        private double GetSlotRCde(bool isBase, int slotIndex, int level, int index, int iqPart, bool isLinear)
        {
            ArraySegmentEx<float> activeChannelV = m_MacMeas.BebopTraces[slotIndex].RelativeCDEV;
            int levelOffset = GetLevelOffset(isBase, level);
            double val = IGNORE_DOUBLE_VALUE;
            if (activeChannelV.Length > 1)
            {
                val = GetValueFromOvsfVector(isBase, activeChannelV, levelOffset, index, iqPart, isLinear);
            }
            return val;
        }

        /// <summary>
        /// Returns the raw modulation-format code for one channel from the same layout, with -999
        /// when the vector has one entry or fewer.
        /// </summary>
        private double GetSlotModScheme(bool isBase, int slotIndex, int level, int index, int iqPart)
        {
            float[] activeModSchemeV = m_MacMeas.BebopTraces[slotIndex].ModFormatListV;
            int levelOffset = GetLevelOffset(isBase, level);
            double val = IGNORE_DOUBLE_VALUE;
            if (activeModSchemeV.Length > 1)
            {
                val = GetValueFromModSchemeVector(isBase, activeModSchemeV, levelOffset, index, iqPart);
            }
            return val;
        }

        /// <summary>
        /// Start of a code level's block in the OVSF vectors: the sum of 2^i over the levels from
        /// the minimum up to, but not including, the requested one. For example, minimum level 2
        /// and level 4 give 4 + 8 = 12. The requested level or any lower level yields 0.
        /// </summary>
        private int GetLevelOffset(bool isBase, int level)
        {
            int minLevel = RhoCommon.MinSpreadingCodeLevel(isBase, RhoCommon.IsHsdpaEnabled(m_data));
            int levelOffset = 0;
            const int U_BASE = 2;
            int levelContribution = 0;
            if (level == minLevel)
            {

            }
            else
            {
                for (int i = minLevel; i < level; i++)
                {
                    levelContribution = (int)Math.Pow(U_BASE, i);
                    levelOffset += levelContribution;
                }
            }

            return levelOffset;
        }

        /// <summary>
        /// dB form of the lookup below.
        /// </summary>
        private double GetValueFromOvsfVector(bool isBase, ArraySegmentEx<float> ovsfVector,
            int levelOffset, int index, int iqPart)
        {
            return GetValueFromOvsfVector(isBase, ovsfVector, levelOffset, index, iqPart, false);
        }

        private double GetValueFromOvsfVector(bool isBase, ArraySegmentEx<float> ovsfVector,
            int levelOffset, int index, int iqPart, bool isLinear)
        {
            double linear;
            if (isBase)
            {
                linear = ovsfVector[levelOffset + index];
            }
            else
            {
                linear = ovsfVector[levelOffset * 2 + index * 2 + iqPart];
            }
            double val;
            if (isLinear)
            {
                //linear
                val = linear;
            }
            else 
            {
                //logarithm
                if (linear >= 1e-120)
                {
                    val = 10 * Math.Log10(linear);
                }
                else
                {
                    val = -120.0;
                }
            }
            return val;
        }

        /// <summary>
        /// Uses the same index layout as GetValueFromOvsfVector, returning the raw code without any
        /// dB conversion.
        /// </summary>
        private double GetValueFromModSchemeVector(bool isBase, float[] ovsfVector,
            int levelOffset, int index, int iqPart)
        {
            double val;
            if (isBase)
            {
                val = ovsfVector[levelOffset + index];
            }
            else
            {
                val = ovsfVector[levelOffset * 2 + index * 2 + iqPart];
            }
            return val;
        }

        /// <summary>
        /// Mean of the entries whose flag is set; flag must be at least as long as src. For
        /// example, flags T, F, T over 2, 999, 4 give 3. numOfActiveSlots only gates the result:
        /// when it is 0 the answer is 0 whatever the flags say.
        /// </summary>
        private double CalcMeanInActiveSlots(bool[] flag, double[] src, int numOfActiveSlots)
        {
            if (numOfActiveSlots > 0)
            {
                int countSlot = 0;
                double sum = 0.0;
                for (int i = 0; i < src.Length; i++)
                {
                    if (flag[i])
                    {
                        sum += src[i];
                        countSlot++;
                    }
                }
                if (countSlot != 0)
                {
                    return sum / countSlot;
                }
                else
                {
                    return 0.0;
                }
            }
            else
            {
                return 0.0;
            }
        }

        /// <summary>
        /// Numbers slots from the first active slot's index, wrapping each frame. For example, with 15
        /// slots per frame, offset 13 and 4 slots give 13, 14, 0, 1.
        /// </summary>
        private double[] CreateSlotIndexArray(double[] indexSlot, int numSlots)
        {
            double[] result = new double[numSlots];

            // Skips the leading -999 entries of inactive slots. When every entry is -999, the scan
            // stops at the last one and its -999 value sets the offset.
            int first = 0;
            while (first < numSlots - 1 && indexSlot[first] == IGNORE_DOUBLE_VALUE)
            {
                first++;
            }
            // The first active slot's PCG index minus its position gives the frame slot of
            // position 0. The double modulo keeps the result in range for negative offsets: with
            // 15 slots per frame, slot 1 at index 0 gives -1, which maps to 14, and the numbering
            // runs 14, 0, 1, and so on.
            int offset = (int)(indexSlot[first]) - first;
            offset = ((offset % WcdmaDemodCommon.SLOTS_PER_FRAME) + WcdmaDemodCommon.SLOTS_PER_FRAME) % WcdmaDemodCommon.SLOTS_PER_FRAME;

            for (int i = 0; i < numSlots; i++)
            {
                int slotIndex = (offset + i) % WcdmaDemodCommon.SLOTS_PER_FRAME;
                result[i] = slotIndex;

            }
            return result;
        }

        // InitializeInactiveChipTrace: 
        // Initializes the pre-allocated inactive trace array; inactive traces are forced to {0.0, ..., 0.0}
        private void InitializeInactiveChipTrace()
        {
            float inactiveValue = 0.0f;

            // Resizes within the 4096 floats allocated in PrepareResources, so NumOfChipsInSlot
            // must fit in that allocation.
            m_inactiveChipTrace.Resize(WcdmaDemodCommon.NumOfChipsInSlot);
            for (int i = 0; i < WcdmaDemodCommon.NumOfChipsInSlot; i++)
            {
                // not same as NaN
                m_inactiveChipTrace[i] = inactiveValue;
            }
        }

        /// <summary>
        /// Publishes the results of the single slot selected by Meas Offset, which is used directly
        /// as an index into BebopTraces and must name an existing slot. It also builds the I/Q
        /// decision-point trace and its polar forms, and decodes the detected scrambling code in
        /// base mode.
        /// </summary>
        private void CalcMeasOffsetMetricsValid(bool isBase)
        {
            int measOffset = m_MeasOffset.Value;
            double chipRate = m_ChipRate.Value;

            int numMeasrPoints = m_MacMeas.BebopTraces[measOffset].GlobalDecisionPointV.Length;
            m_iqTrace.Resize(numMeasrPoints);
            m_MacMeas.BebopTraces[measOffset].GlobalDecisionPointV.CopyTo<float>(m_iqTrace);
            m_IqTraceVector.Value = ListValueUtil.CopyAndGetSAListValue(m_iqTrace, m_iqTrace_Copy);
            //NORMALIZE TRACE
            double power = UpdateTraceForIQPolar(m_iqTrace);
            if (m_iqTrace_Copy != null)
            {
                for (int i = 0; i < m_iqTrace_Copy.Length; i++)
                {
                    m_iqTrace_Copy[i] = m_iqTrace_Copy[i] * power;
                }
            }

            //RhoOffs
            m_RhoMeasOffset.Value = m_MacMeas.BebopTraces[measOffset].GlobalRho;
            //RmsEvmOffs
            m_RmsEvmMeasOffset.Value = m_MacMeas.BebopTraces[measOffset].GlobalRmsEVM;
            //PeakEvmOffs
            m_PeakEvmMeasOffset.Value = m_MacMeas.BebopTraces[measOffset].GlobalPeakEVM;
            //FreqErrOffs
            m_FreqErrorMeasOffset.Value = m_MacMeas.BebopTraces[measOffset].GlobalRmsFrequencyError;
            //CpichPowerOffs
            if (!RhoCommon.IsPrachPreambleEVM(m_data))
            {
                m_CpichPowerMeasOffset.Value = GetSlotCdp(isBase, measOffset, WcdmaDemodCommon.CPICH_SF, 0, 0);
            }
            else
            {
                m_CpichPowerMeasOffset.Value = IGNORE_DOUBLE_VALUE;
            }

            //MagErrorOffs
            m_MagErrorMeasOffset.Value = m_MacMeas.BebopTraces[measOffset].GlobalRmsMagnitudeError;
            //PhaseErrorOffs
            m_PhaseErrorMeasOffset.Value = m_MacMeas.BebopTraces[measOffset].GlobalRmsPhaseError;
            //IqOffsetOffs
            m_IqOffsetMeasOffset.Value = m_MacMeas.BebopTraces[measOffset].GlobalIQOffset;
            //TimeOffsetOffs
            m_TimeOffsetMeasOffset.Value = CalcTimeOffsetInChip(m_MacMeas.TimeOffset);
            //TotalPowerOffs
            if (!RhoCommon.IsPrachPreambleEVM(m_data))
            {
                m_TotalPowerMeasOffset.Value = m_MacMeas.BebopTraces[measOffset].TotalPowerInThisSlotInDBm;
                m_PeakCdeMeasOffset.Value = MathUtilities.LinearPowerToDb(m_MacMeas.BebopTraces[measOffset].PeakCdeValue);
                m_PeakCdeCodeLevelMeasOffset.Value = m_MacMeas.BebopTraces[measOffset].PeakCdeCodeLevel;
                m_PeakCdeCodeIndexMeasOffset.Value = m_MacMeas.BebopTraces[measOffset].PeakCdeCodeIndex;
                m_PeakCdeIqPartMeasOffset.Value = ConvertIqPartMACEnumToString(m_MacMeas.BebopTraces[measOffset].PeakCdeIQPart);
                m_PeakActiveCdeMeasOffset.Value = MathUtilities.LinearPowerToDb(m_MacMeas.BebopTraces[measOffset].PeakActiveCdeValue);
                m_PeakActiveCdeCodeLevelMeasOffset.Value = m_MacMeas.BebopTraces[measOffset].PeakActiveCdeCodeLevel;
                m_PeakActiveCdeCodeIndexMeasOffset.Value = m_MacMeas.BebopTraces[measOffset].PeakActiveCdeCodeIndex;
                m_PeakActiveCdeIqPartMeasOffset.Value = ConvertIqPartMACEnumToString(m_MacMeas.BebopTraces[measOffset].PeakActiveCdeIQPart);
                m_NumOfActiveChannelsMeasOffset.Value = m_MacMeas.BebopTraces[measOffset].NumActiveChannels;
            }
            else
            {
                //PrachPreamble EVM is calculated only for the first slot
                m_TotalPowerMeasOffset.Value = m_MacMeas.BebopTraces[0].TotalPowerFullLengthInDBm;
                m_PeakCdeMeasOffset.Value = IGNORE_DOUBLE_VALUE;
                m_PeakCdeCodeLevelMeasOffset.Value = IGNORE_INT_VALUE;
                m_PeakCdeCodeIndexMeasOffset.Value = IGNORE_INT_VALUE;
                m_PeakCdeIqPartMeasOffset.Value = "";
                m_PeakActiveCdeMeasOffset.Value = IGNORE_DOUBLE_VALUE;
                m_PeakActiveCdeCodeLevelMeasOffset.Value = IGNORE_INT_VALUE;
                m_PeakActiveCdeCodeIndexMeasOffset.Value = IGNORE_INT_VALUE;
                m_PeakActiveCdeIqPartMeasOffset.Value = "";
                m_NumOfActiveChannelsMeasOffset.Value = 0;
            }
            //FirstSlotNumberOffs
            m_FirstSlotNumber.Value = m_MacMeas.BebopTraces[measOffset].FirstPcgIndex;

            //Advanced
            if (isBase)
            {
                m_PschAvgPower.Value = m_MacMeas.BebopTraces[measOffset].UnnormalizedPSCHPowerInDBm;
                m_SschAvgPower.Value = m_MacMeas.BebopTraces[measOffset].UnnormalizedSSCHPowerInDBm;
            }
            else
            {
                m_PschAvgPower.Value = IGNORE_DOUBLE_VALUE;
                m_SschAvgPower.Value = IGNORE_DOUBLE_VALUE;
            }

            //PreambleSignatureResult
            m_PreambleSignatureResult.Value = m_MacMeas.PreambleSignatureSr;

            //Calc Scramble Code
            if (isBase)
            {
                int scrambleCodeType = (int)DDUtil.ExtractEnumVal(m_data, "Scramble Code Type");
                int scrambleCode = m_data.SafeGet<IIntParameter>("Primary Scramble Code").Value;
                int scrambleCodeMax = m_data.SafeGet<IIntParameter>("Primary Scramble Code").MaxValue;
                int scrambleCodeOffset = m_data.SafeGet<IIntParameter>("Scramble Code Offset").Value;
                bool scrambleCodeAuto = m_data.SafeGet<IBooleanParameter>("Primary Scramble Code Auto").Value;
                // from iq trace
                int detectedScrambleCodeDec = m_MacMeas.BebopTraces[measOffset].DetectedScrambleCode;
                // Subtraction binds tighter than the shift, so this is (packed - type * 8192) >>
                // 4. For example, a packed 160 with type 0 gives 10, and 8352 with type 1 also
                // gives 10.
                int detectedScrambleCode = detectedScrambleCodeDec - (scrambleCodeType * 8192) >> 4; // detected code is packed as... (* Offset 8192 + Code) for iqPart

                // A detected code is reported only when automatic scrambling-code detection is on
                // and the decoded value lies in 0 through the parameter's maximum; every other
                // case reports NaN.
                if (scrambleCodeAuto)
                {
                    if (detectedScrambleCode <= scrambleCodeMax && detectedScrambleCode >= 0)
                    {
                        m_DetectedPScrmableCode.Value = detectedScrambleCode;
                    }
                    else
                    {
                        m_DetectedPScrmableCode.Value = double.NaN;
                    }
                }
                else
                {
                    m_DetectedPScrmableCode.Value = double.NaN;
                }
            }
            else
            {
                m_DetectedPScrmableCode.Value = double.NaN;
            }
        }

        /// <summary>
        /// Sets every meas-offset result to -999, an empty I/Q text or 0 active channels. The IQ
        /// and polar traces are not touched here; Go's later GenInvalidTraces call on sync error
        /// resets them.
        /// </summary>
        private void CalcMeasOffsetMetricsInvalid()
        {
            double invalidValue = IGNORE_DOUBLE_VALUE;
            int invalidLevel = IGNORE_INT_VALUE;
            string invalidIqChar = INVALID_PARAMETER_CHAR;

            //RhoOffs
            m_RhoMeasOffset.Value = invalidValue;
            //RmsEvmOffs
            m_RmsEvmMeasOffset.Value = invalidValue;
            //PeakEvmOffs
            m_PeakEvmMeasOffset.Value = invalidValue;
            //FreqErrOffs
            m_FreqErrorMeasOffset.Value = invalidValue;
            //CpichPowerOffs
            m_CpichPowerMeasOffset.Value = invalidValue;
            //TotalPowerOffs
            m_TotalPowerMeasOffset.Value = invalidValue;
            //MagErrorOffs
            m_MagErrorMeasOffset.Value = invalidValue;
            //PhaseErrorOffs
            m_PhaseErrorMeasOffset.Value = invalidValue;
            //IqOffsetOffs
            m_IqOffsetMeasOffset.Value = invalidValue;
            //TimeOffsetOffs
            m_TimeOffsetMeasOffset.Value = invalidValue;
            //PeakCdeOffs
            m_PeakCdeMeasOffset.Value = invalidValue;
            //PeakCdeCodeLevelOffs
            m_PeakCdeCodeLevelMeasOffset.Value = invalidLevel;
            //PeakCdeCodeIndexOffs
            m_PeakCdeCodeIndexMeasOffset.Value = invalidLevel;
            //PeakCdeIqPartOffs
            m_PeakCdeIqPartMeasOffset.Value = invalidIqChar;
            //PeakActiveCdeOffs
            m_PeakActiveCdeMeasOffset.Value = invalidValue;
            //PeakActiveCdeCodeLevelOffs
            m_PeakActiveCdeCodeLevelMeasOffset.Value = invalidLevel;
            //PeakActiveCdeCodeIndexOffs
            m_PeakActiveCdeCodeIndexMeasOffset.Value = invalidLevel;
            //PeakActiveCdeIqPartOffs
            m_PeakActiveCdeIqPartMeasOffset.Value = invalidIqChar;
            //NumberOfActiveChannelsOffs
            m_NumOfActiveChannelsMeasOffset.Value = 0;
            //FirstSlotNumberOffs
            m_FirstSlotNumber.Value = invalidLevel;
            //PschAvPow
            m_PschAvgPower.Value = invalidValue;
            //SschAvPowe
            m_SschAvgPower.Value = invalidValue;
            //PreambleSignatureResult
            m_PreambleSignatureResult.Value = invalidLevel;
        }

        /// <summary>
        /// Builds the partial polar trace on every call, and the full one only when FullVector is
        /// on; otherwise both full lists get a single zero. The returned power is the partial
        /// trace's normalization factor; the full trace's factor is discarded.
        /// </summary>
        private double UpdateTraceForIQPolar(ArraySegmentEx<float> iqTrace)
        {
            CalculatePartialTrace(iqTrace, m_iqTraceInterpolatedPartial);
            double power = QpskEvmMeasurement.NormalizeIqTrace(m_iqTraceInterpolatedPartial, m_iPartialTrace, m_qPartialTrace);
            m_IPolarVector.Value = ListValueUtil.CopyAndGetSAListValue(m_iPartialTrace, m_iPartialTrace_Copy);
            m_QPolarVector.Value = ListValueUtil.CopyAndGetSAListValue(m_qPartialTrace, m_qPartialTrace_Copy);

            if (m_FullVector.Value)
            {
                CalculateFullTrace(iqTrace, m_iqTraceInterpolatedFull);
                QpskEvmMeasurement.NormalizeIqTrace(m_iqTraceInterpolatedFull, m_iFullTrace, m_qFullTrace);

                m_IFullPolarVector.Value = ListValueUtil.CopyAndGetSAListValue(m_iFullTrace, m_iFullTrace_Copy);
                m_QFullPolarVector.Value = ListValueUtil.CopyAndGetSAListValue(m_qFullTrace, m_qFullTrace_Copy);
            }
            else
            {
                //Empty SAListParameter would probably be better
                m_IFullPolarVector.Value = new SAListValue<double>(new double[1]);
                m_QFullPolarVector.Value = new SAListValue<double>(new double[1]);
            }
            return power; 
        }

        private void CalculatePartialTrace(ArraySegmentEx<float> iqTrace, ArraySegmentEx<float> iqTraceInterpolated)
        {
            // The trace is interleaved I/Q, so the number of decision points is half its length.
            int totalNumData = iqTrace.Length / 2;
            int partialDataOffs;
            int partialDataLength;

            if (m_Interpolation.Value)
            {
                partialDataOffs = m_ChipOffset.Value * WcdmaDemodCommon.ChipOverSampling;
                partialDataLength = m_IqChips.Value * WcdmaDemodCommon.ChipOverSampling;

                // Truncate the partial data region within the Length of Interpolation IQ Data oversampled
                partialDataOffs = Math.Max(0, Math.Min(partialDataOffs, totalNumData * WcdmaDemodCommon.ChipOverSampling - 1));
                partialDataLength = Math.Min(partialDataLength, totalNumData * WcdmaDemodCommon.ChipOverSampling - partialDataOffs);
            }
            else
            {
                partialDataOffs = m_ChipOffset.Value;
                partialDataLength = m_IqChips.Value;

                partialDataOffs = Math.Max(0, Math.Min(partialDataOffs, totalNumData - 1));
                partialDataLength = Math.Min(partialDataLength, totalNumData - partialDataOffs);
            }

            // With interpolation this size is provisional: InterpolatedTrace resizes the buffer
            // again to the points it actually kept.
            iqTraceInterpolated.Resize(2 * partialDataLength);

            if (m_Interpolation.Value)
            {
                InterpolatedTrace(iqTrace, partialDataOffs, partialDataLength, iqTraceInterpolated);
            }
            else
            {
                // Copies the window point by point, keeping the I-then-Q interleave and moving it
                // to the start of the buffer.
                for (int i = partialDataOffs; i < partialDataOffs + partialDataLength; i++)
                {
                    iqTraceInterpolated[2 * (i - partialDataOffs)] = iqTrace[2 * i];
                    iqTraceInterpolated[2 * (i - partialDataOffs) + 1] = iqTrace[2 * i + 1];
                }
            }

            // The rotation is applied to the selected window only, after interpolation.
            QpskEvmMeasurement.RotateConstellation(m_FortyfiveDegRot.Value, iqTraceInterpolated);
        }

        /// <summary>
        /// Full-length version of the partial trace: it starts at point 0 and covers every decision
        /// point, interpolated or copied as is, then rotated.
        /// </summary>
        private void CalculateFullTrace(ArraySegmentEx<float> iqTrace, ArraySegmentEx<float> iqTraceInterpolated)
        {
            int totalNumData = iqTrace.Length / 2;
            int fullDataOffs = 0;	// Full Trace is always output from start
            int fullDataLength;

            if (m_Interpolation.Value)
            {
                fullDataLength = totalNumData * WcdmaDemodCommon.ChipOverSampling;
            }
            else
            {
                fullDataLength = totalNumData;
            }

            iqTraceInterpolated.Resize(2 * fullDataLength);

            if (m_Interpolation.Value)
            {
                InterpolatedTrace(iqTrace, fullDataOffs, fullDataLength, iqTraceInterpolated);
            }
            else
            {
                iqTrace.CopyTo<float>(iqTraceInterpolated);
            }

            QpskEvmMeasurement.RotateConstellation(m_FortyfiveDegRot.Value, iqTraceInterpolated);
        }

        /// <summary>
        /// Resamples the chip-rate I/Q by ChipOverSampling through the stored impulse response.
        /// Near the ends the tap window is cut so p + j stays inside the source. n chips give
        /// OS*(n-1)+1 points, for example 397 for n = 100 and OS = 4. The requested window is then
        /// shifted to the front.
        /// </summary>
        private void InterpolatedTrace(ArraySegmentEx<float> iqTrace, int outputOffsetPoints, int outputLengthPoints, ArraySegmentEx<float> iqTraceInterpolated)
        {
            // With S single-side units, output point i reads chips p - (S - 1) through p + S,
            // where p is i / ChipOverSampling, so each point uses 2S taps.
            int srcsz = iqTrace.Length / 2;

            int numSingleSideSu = WcdmaCommonUtil.SingleSideSymbolUnits;
            int numSingleSideImp = numOfSingleSideImpulseData;

            if (srcsz >= 1)
            {
                int outsz = WcdmaDemodCommon.ChipOverSampling * (srcsz - 1) + 1;

                iqTraceInterpolated.Resize(2 * outsz);

                for (int i = 0; i < outsz; i++)
                {
                    double iResult = 0.0;
                    double qResult = 0.0;
                    // Chip position and sub-chip phase of output point i. For example, with an
                    // oversampling of 4, i = 10 gives p = 2 and pam = 2.
                    int p = i / WcdmaDemodCommon.ChipOverSampling;	// supression of decimal
                    int pam = i - p * WcdmaDemodCommon.ChipOverSampling;

                    int minusSingTermPoint;
                    int plusSingTermPoint;
                    // Near the start the window begins at chip 0, and near the end it stops at the
                    // last chip, so fewer taps contribute there.
                    if (p < numSingleSideSu - 1)
                    {
                        minusSingTermPoint = (-1) * p;
                        plusSingTermPoint = numSingleSideSu;
                    }
                    else if (p > srcsz - numSingleSideSu - 1)
                    {
                        minusSingTermPoint = (-1) * (numSingleSideSu - 1);
                        plusSingTermPoint = srcsz - p - 1;
                    }
                    else
                    {
                        minusSingTermPoint = (-1) * (numSingleSideSu - 1);
                        plusSingTermPoint = numSingleSideSu;
                    }

                    for (int j = minusSingTermPoint; j <= plusSingTermPoint; j++)
                    {
                        // The tap index stays within the impulse response: j = S gives pam, and j
                        // = -(S - 1) gives at most 2 * S * ChipOverSampling - 1.
                        double impulseTap = m_ImpulseResponse[pam - j * WcdmaDemodCommon.ChipOverSampling + numSingleSideImp];
                        iResult += (double)iqTrace[2 * (p + j)] * impulseTap;
                        qResult += (double)iqTrace[2 * (p + j) + 1] * impulseTap;
                    }
                    iqTraceInterpolated[2 * i] = (float)iResult;
                    iqTraceInterpolated[2 * i + 1] = (float)qResult;
                }

                // Partial Data Selection
                int partialSize = outsz;
                // Moves the requested points to the front in place. This works because each target
                // index is never above its source; for example, offset 8 and length 5 move points
                // 8 to 12 into 0 to 4.
                if (outputOffsetPoints >= 0)
                {
                    partialSize = 0;
                    for (int i = outputOffsetPoints; i < (outputOffsetPoints + outputLengthPoints) && i < outsz; i++)
                    {
                        iqTraceInterpolated[2 * (i - outputOffsetPoints)] = iqTraceInterpolated[2 * i];
                        iqTraceInterpolated[2 * (i - outputOffsetPoints) + 1] = iqTraceInterpolated[2 * i + 1];
                        partialSize++;
                    }
                }

                // Make trace length appropriate
                iqTraceInterpolated.Resize(2 * partialSize);
            }
            else
            {
                // An empty input produces an empty output.
                iqTraceInterpolated.Resize(0);
            }
        }

        /// <summary>
        /// Taps of the sinc impulse response: numOfOfSingleSideImpulseData on each side of a centre
        /// tap, that is 2 * S * ChipOverSampling + 1 values. The array is static, so it is one
        /// array for the whole class.
        /// </summary>
        private static readonly double[] ret = new double[numOfImpulseData];
        private const int numOfSingleSideImpulseData = (WcdmaCommonUtil.SingleSideSymbolUnits * WcdmaDemodCommon.ChipOverSampling);
        private const int numOfImpulseData = (numOfSingleSideImpulseData * 2 + 1);
        private readonly double[] m_ImpulseResponse;

        /// <summary>
        /// Samples MathUtilities.sinc with the current Alpha at numOfImpulseData points, starting
        /// at x = -SingleSideSymbolUnits and stepping by one ninth. Alpha is read only here, at
        /// construction.
        /// </summary>
        private double[] GetImpulseResponse()
        {
            double deltaX = (double)1 / 9;
            double x_val = (double)-1 * WcdmaCommonUtil.SingleSideSymbolUnits;

            for (int i = 0; i < numOfImpulseData; i++, x_val += deltaX)
            {
                ret[i] = MathUtilities.sinc(x_val, m_Alpha.Value);
            }

            return ret;
        }

        #region "CalActiveRcde"
        private void CalcActiveChannelInfo(float[] activeChannelList, bool isBase)
        {
            int measOffset = m_MeasOffset.Value;

            ArrayList resultArrayList = new ArrayList();
            const int NUM_OF_ARGS_FOR_CHANNEL = 3;
            for (int i = 0; i < (activeChannelList.Length); i += NUM_OF_ARGS_FOR_CHANNEL)
            {
                int level = (int)activeChannelList[i];  // spreadingCode
                int index = (int)activeChannelList[i + 1];  // spreadingCodeOrder
                int iqPart = (int)activeChannelList[i + 2]; // iqPart
                double cdpVal = 0.0;
                double cdeVal = 0.0;

                cdpVal = GetSlotCdp(isBase, measOffset, level, index, iqPart);
                cdeVal = GetSlotCde(isBase, measOffset, level, index, iqPart);

                resultArrayList.Add((double)WcdmaCommonUtil.GetSymbolRate(level));
                resultArrayList.Add((double)index);
                double iqPartSign;
                if (isBase)
                {
                    // bypass display IQ part
                    iqPartSign = 999;
                }
                else
                {
                    iqPartSign = (iqPart == (int)MAC.DemodIQPartType.I) ? 1 : -1;
                }
                resultArrayList.Add(iqPartSign);
                resultArrayList.Add(cdpVal);
                resultArrayList.Add(cdeVal);
            }
            // ToArray(typeof(double)) throws InvalidCastException unless every element is a boxed
            // double, which is why each Add passes a double or casts to one.
            m_OvsfResultsVector.Value = new SAListValue<double>((double[])resultArrayList.ToArray(typeof(double)));
        }
        #endregion

        /// <summary>
        /// Same walk and five-value layout as CalcActiveChannelInfo, with R-CDE in dB in the fourth
        /// place and a fixed -999 in the fifth.
        /// </summary>
        private void CalcActiveRCdeChannelInfo(float[] activeChannelList, bool isBase)
        {
            int measOffset = m_MeasOffset.Value;

            ArrayList resultArrayList = new ArrayList();
            const int NUM_OF_ARGS_FOR_CHANNEL = 3;
            double invalidValue = -999;

            for (int i = 0; i < (activeChannelList.Length); i += NUM_OF_ARGS_FOR_CHANNEL)
            {
                int level = (int)activeChannelList[i];  // spreadingCode
                int index = (int)activeChannelList[i + 1];  // spreadingCodeOrder
                int iqPart = (int)activeChannelList[i + 2]; // iqPart
                double rCdeVal = 0.0;

                rCdeVal = GetSlotRCde(isBase, measOffset, level, index, iqPart, false);

                resultArrayList.Add((double)WcdmaCommonUtil.GetSymbolRate(level));
                resultArrayList.Add((double)index);
                double iqPartSign;
                if (isBase)
                {
                    // bypass display IQ part
                    iqPartSign = 999;
                }
                else
                {
                    iqPartSign = (iqPart == (int)MAC.DemodIQPartType.I) ? 1 : -1;
                }
                resultArrayList.Add(iqPartSign);
                resultArrayList.Add(rCdeVal);
                resultArrayList.Add(invalidValue);
            }
            m_ActiveRCdeChannelListVector.Value = new SAListValue<double>((double[])resultArrayList.ToArray(typeof(double)));
        }

        /// <summary>
        /// Filters a slot's active channels to those whose modulation-format code equals 34 and
        /// accumulates their linear R-CDE. With isSum set it returns that sum; otherwise it returns
        /// the mean, either linear or in dB. For example, two channels at 0.01 and 0.03 give a sum
        /// of 0.04 and a mean of 0.02, or about -16.99 dB.
        /// </summary>
        private void CalcActive64QamAvgRcde(float[] activeChannelList, int slotIndex, bool isBase,
                                    bool isLinear, bool isSum, out int numOf64QamChannels, out double avg64QamRcde)
        {
            int totalArrayListLength = activeChannelList.Length;
            const int NUM_OF_ARGS_FOR_CHANNEL = 3;

            numOf64QamChannels = 0;
            double sum64QamRcde = 0;

            for (int i = 0; i < (totalArrayListLength); i += NUM_OF_ARGS_FOR_CHANNEL)
            {
                int level = (int)activeChannelList[i];  // spreadingCode
                int index = (int)activeChannelList[i + 1];  // spreadingCodeOrder
                int iqPart = (int)activeChannelList[i + 2]; // iqPart

                double modSchemeVal = GetSlotModScheme(isBase, slotIndex, level, index, iqPart);
                if (modSchemeVal == 34/*2^0101 code for 64QAM and SF256*/)
                {
                    numOf64QamChannels += 1;
                    sum64QamRcde += GetSlotRCde(isBase, slotIndex, level, index, iqPart, true);
                }
            }

            if (isSum)
            {
                avg64QamRcde = sum64QamRcde;
            }
            else
            {
                if (numOf64QamChannels > 0)
                {
                    double _linearValueOfAnc64QamRCde = sum64QamRcde / numOf64QamChannels;
                    if (isLinear)
                    {
                        avg64QamRcde = _linearValueOfAnc64QamRCde;
                    }
                    else
                    {
                        // Means under 1e-60 give a fixed -120 dB rather than a very large negative
                        // Log10 result.
                        if (_linearValueOfAnc64QamRCde >= 1e-60)
                        {
                            avg64QamRcde = 10 * Math.Log10(_linearValueOfAnc64QamRCde);
                        }
                        else
                        {
                            avg64QamRcde = -120.0;
                        }
                    }

                }
                else
                {
                    // With no matching channel the non-sum result is 0, which callers read as no
                    // 64QAM.
                    avg64QamRcde = 0;
                }
            }
        }

        private void CalcActive64QamMaxRcde(float[] activeChannelList, int slotIndex, bool isBase,
                                         bool isLinear, ref int peakCodeLevel, ref int peakCodeIndex, ref string peakIqPart, ref double peakRCdeValue)
        {
            int totalArrayListLength = activeChannelList.Length;
            const int NUM_OF_ARGS_FOR_CHANNEL = 3;

            for (int i = 0; i < (totalArrayListLength); i += NUM_OF_ARGS_FOR_CHANNEL)
            {
                int level = (int)activeChannelList[i];  // spreadingCode
                int index = (int)activeChannelList[i + 1];  // spreadingCodeOrder
                int iqPart = (int)activeChannelList[i + 2]; // iqPart

                double modSchemeVal = GetSlotModScheme(isBase, slotIndex, level, index, iqPart);
                if (modSchemeVal == 34)//2^0101 code for 64QAM and SF256
                {
                    double rCdeVal = GetSlotRCde(isBase, slotIndex, level, index, iqPart, false);  //Convert to dBm
                    if (peakRCdeValue < rCdeVal)
                    {
                        peakRCdeValue = rCdeVal;
                        peakCodeLevel = level;
                        peakCodeIndex = index;
                        if (isBase)
                        {
                            peakIqPart = ""; // bypass display iqPart
                        }
                        else
                        {
                            peakIqPart = (iqPart == (int)MAC.DemodIQPartType.I) ? "I" : "Q";
                        }
                    }
                }
            }
        }

        // Calc avg and sum for all channels on a slot basis
        private void CalcActiveAvgRcde(float[] activeChannelList, int slotIndex, bool isBase,
                                       bool isLinear, bool isSum, out int numOfChannels, out double avgRcde)
        {
            // Same three result modes as CalcActive64QamAvgRcde, except that every active channel
            // counts. The caller in CalcCaptureTimeSummaryTrace asks for the dB mean.
            int totalArrayListLength = activeChannelList.Length;
            const int NUM_OF_ARGS_FOR_CHANNEL = 3;
            numOfChannels = 0;
            double sumRcde = 0;

            for (int i = 0; i < (totalArrayListLength); i += NUM_OF_ARGS_FOR_CHANNEL)
            {
                int level = (int)activeChannelList[i];  // spreadingCode
                int index = (int)activeChannelList[i + 1];  // spreadingCodeOrder
                int iqPart = (int)activeChannelList[i + 2]; // iqPart

                {
                    // No filter applies here, so the channel count equals the number of triples in
                    // the list.
                    numOfChannels += 1;
                    sumRcde += GetSlotRCde(isBase, slotIndex, level, index, iqPart, true);
                }
            }

            if (isSum)
            {
                avgRcde = sumRcde;
            }
            else
            {
                if (numOfChannels > 0)
                {
                    double _linearValueOfAnc64QamRCde = sumRcde / numOfChannels;
                    if (isLinear)
                    {
                        avgRcde = _linearValueOfAnc64QamRCde;
                    }
                    else
                    {
                        if (_linearValueOfAnc64QamRCde >= 1e-60)
                        {
                            avgRcde = 10 * Math.Log10(_linearValueOfAnc64QamRCde);
                        }
                        else
                        {
                            avgRcde = -120.0;
                        }
                    }

                }
                else
                {
                    avgRcde = 0;
                }
            }
        }

        // Calc peak RCde for all channels on a slot basis
        // The peak detection uses the linear value converted to dB
        private void CalcActiveMaxRcde(float[] activeChannelList, int slotIndex, bool isBase,
                                       bool isLinear, out int peakCodeLevelOut, out int peakCodeIndexOut, out string peakIqPartOut, out double peakRCdeValueOut)
        {
            // Keeps the channel with the largest R-CDE in dB, comparing with a strict
            // greater-than, so the first of equal channels wins. It starts at -999, so if no
            // channel exceeds that value (a zero linear value gives negative infinity), the
            // outputs stay at -999, level 0, index 0 and empty text.
            int totalArrayListLength = activeChannelList.Length;
            const int NUM_OF_ARGS_FOR_CHANNEL = 3;
            double peakRCdeValue = IGNORE_DOUBLE_VALUE;
            int peakCodeLevel = 0;
            int peakCodeIndex = 0;
            string peakIqPart = INVALID_PARAMETER_CHAR;

            for (int i = 0; i < (totalArrayListLength); i += NUM_OF_ARGS_FOR_CHANNEL)
            {
                int level = (int)activeChannelList[i];  // spreadingCode
                int index = (int)activeChannelList[i + 1];  // spreadingCodeOrder
                int iqPart = (int)activeChannelList[i + 2]; // iqPart

                // Takes Log10 of the linear value directly, with no -120 floor as in the helpers
                // above.
                double rCdeVal = 10 * Math.Log10(GetSlotRCde(isBase, slotIndex, level, index, iqPart, true));  //Convert to dB
                if (peakRCdeValue < rCdeVal)
                {
                    peakRCdeValue = rCdeVal;
                    peakCodeLevel = level;
                    peakCodeIndex = index;
                    if (isBase)
                    {
                        peakIqPart = ""; // bypass display iqPart
                    }
                    else
                    {
                        peakIqPart = (iqPart == (int)MAC.DemodIQPartType.I) ? "I" : "Q";
                    }
                }
            }
            peakRCdeValueOut = peakRCdeValue;
            peakCodeLevelOut = peakCodeLevel;
            peakCodeIndexOut = peakCodeIndex;
            peakIqPartOut = peakIqPart;
        }

        #endregion
    }
}
