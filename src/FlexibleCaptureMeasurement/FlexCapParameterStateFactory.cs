/*
 * Declares the parameter handles that the partial FlexCapParameterStateFactory class works with,
 * as instance fields grouped under the file's own headings. Each field is private by the C#
 * default, is not readonly and has no initializer, so it stays null until other code in the class
 * assigns it. Because the class is partial, every declaration of it shares these fields on the
 * same instance. Most fields are typed by parameter interfaces such as IEnumParameter or
 * ITimeParameterArray. A few use the concrete FrequencyParameter or ListParameter class, or the
 * generic SimpleEnumParameterArray, which fixes the element enum type at compile time.
 */
using System.Diagnostics;
using Keysight.SA.Data;

using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Dsp;
using BriroDor.Hooks;
using BriroDor.InstInterfaces;
using BriroDor.InternalSource;
using BriroDor.Vsa;
using BriroDor.Vsa.HardwareExtensions;
using Agilent.SAPhysics;
using Agilent.SAPhysics.Interfaces1;
using Agilent.SAPhysics.Interfaces13;
using Agilent.SAPhysics.Interfaces17;

using BriroDor.Types;
using Keysight.SA.Hooks;
using Keysight.Ccl.Api.UI;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    // Parameter factory for Flexiable Capture
    [System.ComponentModel.DesignerCategory("")]
    internal partial class FlexCapParameterStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Attenuation is typed as a relative amplitude, while m_MaxMixerLevel below uses the
        /// absolute IAmplitudeParameter, so code that reads them gets different value kinds.
        /// </summary>
        IRelativeAmplitudeParameter m_MechanicalAttenuation;
        IBooleanParameter m_AutoSetRfLevels;
        IEnumParameter m_AutoSetRfLevelRules;

        /// <summary>
        /// Margin values are relative amplitudes. m_PeakPowerMarginOffsetState is a separate
        /// boolean, so toggling it leaves the stored margin value untouched.
        /// </summary>
        IRelativeAmplitudeParameter m_MinSnrMargin;
        IRelativeAmplitudeParameter m_PeakPowerMargin;
        IBooleanParameter m_PeakPowerMarginOffsetState;
        IAmplitudeParameter m_MaxMixerLevel;

        /// <summary>
        /// The timeout value and its on/off state are distinct parameters, so code that reads the
        /// time alone cannot tell whether the state flag is set.
        /// </summary>
        ITimeParameter m_TriggerTimeout;
        IBooleanParameter m_TriggerTimeoutState;
        IEnumParameter m_IncludeSource; 
        IBooleanParameter m_AbortOnLimitFail;
        IBooleanParameter m_AbortOnError;
        IEnumParameter m_IFGain;

        /// <summary>
        /// Each trigger source has its own slope enum. Only the external inputs also carry an
        /// absolute amplitude level.
        /// </summary>
        IEnumParameter m_RFBustTrigSlope;
        IEnumParameter m_VideoTrigSlope;
        IEnumParameter m_Ext1TrigSlope;
        IEnumParameter m_Ext2TrigSlope;
        IAmplitudeParameter m_Ext1TrigLevel;
        IAmplitudeParameter m_Ext2TrigLevel;

        /// <summary>
        /// External inputs 3 and 4 mirror inputs 1 and 2 with the same slope and level types, so
        /// code handling all four can treat them alike.
        /// </summary>
        IEnumParameter m_Ext3TrigSlope;
        IEnumParameter m_Ext4TrigSlope;
        IAmplitudeParameter m_Ext3TrigLevel;
        IAmplitudeParameter m_Ext4TrigLevel;

        /// <summary>
        /// Holdoff is split into a boolean state, a time and an enum type, each held as its own
        /// parameter.
        /// </summary>
        IBooleanParameter m_TrigHoldoffState;
        ITimeParameter m_TrigHoldoffTime;
        IEnumParameter m_TrigHoldoffType;
        IEnumParameter m_ResultType;
        IBooleanParameter m_InitPreparingState;

        IEnumParameter m_MPAdapterInputMode;
        IBooleanParameter m_AutoRfRangeMode;

        //
        // basic parameters
        //
        // common parameters
        IEnumParameter m_SequencerInputMode;
        /// <summary>
        /// The digital IF bandwidth for the phase and frequency error measurement is held
        /// separately from the IF bandwidths of the other basic measurements below.
        /// </summary>
        IFrequencyParameter m_BasicPhaseFreqErrorDigitalIFBW;
        // DPAvT parameters
        IEnumParameter m_BasicDiscretePAvTMeasType;
        /// <summary>
        /// Besides the common filter type, alpha is a plain double and bandwidth a frequency, so
        /// the filter settings are stored as three independent parameters.
        /// </summary>
        IEnumParameter m_BasicDiscretePAvTFilterType;
        IEnumParameter m_BasicDiscretePAvTCommonFilterType;
        IFrequencyParameter m_BasicDiscretePAvTCommonFilterBW;
        IDoubleParameter m_BasicDiscretePAvTCommonFilterAlpha;
        IIntParameter m_BasicDiscretePAvTStepCount;
        /// <summary>
        /// The interval centre and width arrays sit next to the scalar
        /// m_BasicDiscretePAvTStepCount. Nothing in these declarations ties the array lengths to
        /// that count, so any such link is kept by the code that fills them.
        /// </summary>
        ITimeParameterArray m_BasicDiscretePAvTIntervalCenterTimeArray;
        ITimeParameterArray m_BasicDiscretePAvTIntervalWidthArray;
        // Freq_Error parameters
        IDoubleParameter m_BasicFreqErrorLimit;
        /// <summary>
        /// The frequency error limit is a plain double rather than a frequency parameter, and its
        /// enable state is a separate boolean.
        /// </summary>
        IBooleanParameter m_BasicFreqErrorLimitState;
        // IqData Parameters
        IEnumParameter m_BasicIQDataMeasType;
        IFrequencyParameter m_BasicIQDataDigitalIFBW;

        // Tx_Power 
        IRelativeAmplitudeParameter m_BasicTxPowerUpperLimit;
        IRelativeAmplitudeParameter m_BasicTxPowerLowerLimit;
        IBooleanParameter m_BasicTxPowerUpperLimitState;
        IBooleanParameter m_BasicTxPowerLowerLimitState;

        // Digital IF BW
        IFrequencyParameter m_BasicTxPowerNoneDigitalIFBW;
        IFrequencyParameter m_BasicTxPowerGsmEdgeDigitalIFBW;
        IFrequencyParameter m_BasicTxPowerWcdmaHspaDigitalIFBW;
        IFrequencyParameter m_BasicTxPowerCdma2000DigitalIFBW;
        IFrequencyParameter m_BasicTxPowerOnexEvdoDigitalIFBW;
        IFrequencyParameter m_BasicTxPowerTdscdmaDigitalIFBW;

        // FilterType
        IEnumParameter m_BasicTxPowerNoneFilterType;
        IEnumParameter m_BasicTxPowerGsmEdgeFilterType;
        IBooleanParameter m_BasicTxPowerWcdmaHspaRRCFilterState;
        IEnumParameter m_BasicTxPowerCdma2000FilterType;
        IEnumParameter m_BasicTxPowerOnexEvdoFilterType;
        IBooleanParameter m_BasicTxPowerTdscdmaRRCFilterState;

        // Filter BW
        IFrequencyParameter m_BasicTxPowerNoneFilterBW;
        IFrequencyParameter m_BasicTxPowerGsmEdgeFilterBW;
        IFrequencyParameter m_BasicTxPowerWcdmaHspaFilterBW;
        IFrequencyParameter m_BasicTxPowerCdma2000FilterBW;
        IFrequencyParameter m_BasicTxPowerOnexEvdoFilterBW;
        IFrequencyParameter m_BasicTxPowerTdscdmaFilterBW;

        // Filter Alpha
        IDoubleParameter m_BasicTxPowerNoneFilterAlpha;
        IDoubleParameter m_BasicTxPowerGsmEdgeFilterAlpha;
        IDoubleParameter m_BasicTxPowerWcdmaHspaFilterAlpha;
        IDoubleParameter m_BasicTxPowerCdma2000FilterAlpha;
        IDoubleParameter m_BasicTxPowerOnexEvdoFilterAlpha;
        IDoubleParameter m_BasicTxPowerTdscdmaFilterAlpha;

        // EVM parameters
        IFrequencyParameter m_BasicEvmDigitalIFBW;
        IEnumParameter m_BasicEvmModulationFormat;
        IFrequencyParameter m_BasicEvmSymbolRate;
        IIntParameter m_BasicEvmMeasInterval;
        IDoubleParameter m_BasicEvmLimitFreqError;
        IDoubleParameter m_BasicEvmLimitSymbolRateError;
        IDoubleParameter m_BasicEvmLimitRmsEvm;
        IBooleanParameter m_BasicEvmBurstSearchMode;
        IEnumParameter m_BasicEvmRefFilter;
        IDoubleParameter m_BasicEvmFilterAlpha;

        // PSD parameters
        FrequencyParameter m_BasicPSDIntegBW;
        IFrequencyParameter m_BasicPSDSpan;

        /// <summary>
        /// These scalar offset fields each have an IListParameter counterpart further down with the
        /// same name plus List. The absolute limits use IAmplitudeParameter and the relative limits
        /// IRelativeAmplitudeParameter, each with its own auto flag for the stop value.
        /// </summary>
        IEnumParameter m_BasicPSDOffsetSelection;
        IBooleanParameter m_BasicPSDOffsetState;
        IFrequencyParameter m_BasicPSDOffsetStartFrequency;
        IFrequencyParameter m_BasicPSDOffsetStopFrequency;
        IFrequencyParameter m_BasicPSDOffsetResBW;
        IIntParameter m_BasicPSDOffsetMeasBW;
        IAmplitudeParameter m_BasicPSDOffsetLimitAbsStart;
        IAmplitudeParameter m_BasicPSDOffsetLimitAbsStop;
        IBooleanParameter m_BasicPSDOffsetLimitAbsStopAuto;
        IRelativeAmplitudeParameter m_BasicPSDOffsetLimitRelStart;
        IRelativeAmplitudeParameter m_BasicPSDOffsetLimitRelStop;
        IBooleanParameter m_BasicPSDOffsetLimitRelStopAuto;
        IEnumParameter m_BasicPSDOffsetLimitFailMask;

        /// <summary>
        /// One list per scalar offset setting, in the same order as the scalar block above.
        /// </summary>
        IListParameter m_BasicPSDOffsetStateList;
        IListParameter m_BasicPSDOffsetStartFrequencyList;
        IListParameter m_BasicPSDOffsetStopFrequencyList;
        IListParameter m_BasicPSDOffsetResBWList;
        /// <summary>
        /// Unlike the other lists, m_BasicPSDOffsetMeasBWList is typed as the concrete
        /// ListParameter.
        /// </summary>
        ListParameter m_BasicPSDOffsetMeasBWList;
        IListParameter m_BasicPSDOffsetLimitAbsStartList;
        IListParameter m_BasicPSDOffsetLimitAbsStopList;
        IListParameter m_BasicPSDOffsetLimitAbsStopAutoList;
        IListParameter m_BasicPSDOffsetLimitRelStartList;
        IListParameter m_BasicPSDOffsetLimitRelStopList;
        IListParameter m_BasicPSDOffsetLimitRelStopAutoList;
        IListParameter m_BasicPSDOffsetLimitFailMaskList;

        /// <summary>
        /// m_NumberOfAcquisitions is a scalar integer, while m_AnalysisStepsReference is an integer
        /// array.
        /// </summary>
        IIntParameter m_NumberOfAcquisitions;
        IIntParameterArray m_AnalysisStepsReference;

        /// <summary>
        /// Per-acquisition settings are held as arrays. The enum-valued ones use
        /// SimpleEnumParameterArray with a specific enum type, so each element is read as that enum
        /// rather than as a general enum parameter.
        /// </summary>
        IIntParameterArray m_AcqAvgNumber;
        SimpleEnumParameterArray<ListSequencerRadioStandard> m_AcqRadioStandard;
        SimpleEnumParameterArray<ListSequencerRadioBand> m_AcqBand;
        SimpleEnumParameterArray<RadioDevice> m_AcqDevice;
        IIntParameterArray m_AcqChannel;
        IFrequencyParameterArray m_AcqFrequency;
        IAmplitudeParameterArray m_AcqPeakPower;
        IRelativeAmplitudeParameterArray m_AcqElectronicAtten;
        SimpleEnumParameterArray<ListSequencerInstrumentGain> m_AcqInstrumentGainEnum;
        ITimeParameterArray m_AcqTransitionTime;
        ITimeParameterArray m_AcqDuration;
        SimpleEnumParameterArray<ListSequencerTriggerInput> m_AcqInputTrigger;
        IAmplitudeParameterArray m_AcqTriggerLevel;
        ITimeParameterArray m_AcqTriggerDelay;
        SimpleEnumParameterArray<ListSequencerTriggerOutput> m_AcqOutputTrigger;

        /// <summary>
        /// The multiport adapter port, preamp, cooperation type and signal input port arrays follow
        /// the same pattern, with typed enums and a boolean array.
        /// </summary>
        SimpleEnumParameterArray<MultiportAdapterInputPort> m_AcqMPAdapterInputPort;
        IBooleanParameterArray m_AcqMPAdapterPreamp;
        SimpleEnumParameterArray<ListSequencerCooperationType> m_AcqCooperationType;
        SimpleEnumParameterArray<RfInputPort> m_AcqSignalInputPort;

        /// <summary>
        /// Scalar counterparts to the acquisition arrays. Enum arrays map to plain IEnumParameter
        /// scalars here, and m_AcqActiveChannelKeyText is a string with no array counterpart among
        /// these fields.
        /// </summary>
        IIntParameter m_AcquisitionActive;
        IIntParameter m_AcqActiveAvgNumber;
        IEnumParameter m_AcqActiveRadioStandard;
        IEnumParameter m_AcqActiveBand;
        IEnumParameter m_AcqActiveDevice;
        IIntParameter m_AcqActiveChannel;   
        IStringParameter m_AcqActiveChannelKeyText;
        IFrequencyParameter m_AcqActiveFrequency;
        IAmplitudeParameter m_AcqActivePeakPower;
        IRelativeAmplitudeParameter m_AcqActiveElecAtten;
        IEnumParameter m_AcqActiveInstGainEnum;
        ITimeParameter m_AcqActiveTransitionTime;
        ITimeParameter m_AcqActiveDuration; 
        IEnumParameter m_AcqActiveInputTrigger;
        IAmplitudeParameter m_AcqActiveTriggerLevel;
        ITimeParameter m_AcqActiveTriggerDelay;
        IEnumParameter m_AcqActiveOutputTrigger;

        IEnumParameter m_AcqActiveMPAdapterInputPort;
        IBooleanParameter m_AcqActiveMPAdapterPreamp;
        IEnumParameter m_AcqActiveCooperationType;
        IEnumParameter m_AcqActiveSignalInputPort;

        /// <summary>
        /// Analysis steps are held as integer, time and amplitude arrays, with m_TotalAnalysisSteps
        /// as a single integer beside them.
        /// </summary>
        IIntParameter m_TotalAnalysisSteps;
        IIntParameterArray m_NumberOfAnalysisSteps;    
        IIntParameterArray m_AnalysisSteps;
        ITimeParameterArray m_AnalysisStepOffset;
        ITimeParameterArray m_AnalysisStepInterval;
        IIntParameterArray m_AnalysisStepMeasBitMap;     
        IAmplitudeParameterArray m_AnalysisStepExpectedPower;

        /// <summary>
        /// Scalar counterparts to the analysis-step arrays, using the matching scalar type for
        /// each, such as ITimeParameter for the time arrays.
        /// </summary>
        IIntParameter m_NumberOfAnalysisStepsActive;
        IIntParameter m_AnalysisStepActive;
        ITimeParameter m_AnalysisStepActiveOffset;
        ITimeParameter m_AnalysisStepActiveInterval;
        IIntParameter m_AnalysisStepActiveMeasBitMap;      
        IAmplitudeParameter m_AnalysisStepActiveExpectedPower;

        /// <summary>
        /// Every per-measurement state here is an IEnumParameter, so each one holds a value from an
        /// enum rather than a plain on/off boolean.
        /// </summary>
        IEnumParameter m_BasicTransmitPowerState;
        IEnumParameter m_BasicPhaseErrorState;
        IEnumParameter m_BasicDiscretePAvTState;
        IEnumParameter m_BasicIqDataState;
        
        IEnumParameter m_PvtState;
        IEnumParameter m_OrfsState;
        IEnumParameter m_GmskPferState;
        IEnumParameter m_EdgeEvmState;
        IEnumParameter m_AcpState;
        IEnumParameter m_SemState;
        IEnumParameter m_ObwState;
        IEnumParameter m_ModAccState;
        IEnumParameter m_QpskEvmState;
        IEnumParameter m_CdpState;
        IEnumParameter m_PhaseDisconState;
        IEnumParameter m_LoopbackBerState;
        IEnumParameter m_BtIbemState;
        IEnumParameter m_BtIbspState;
        IEnumParameter m_MimoEvmState;
        IEnumParameter m_BasicEvmState;
        IEnumParameter m_BasicPSDState;

        /// <summary>
        /// m_ActualMechAtten and m_ActualIFGain use the same types as m_MechanicalAttenuation and
        /// m_IFGain, so values can move between each pair without conversion.
        /// </summary>
        IRelativeAmplitudeParameter m_ActualMechAtten;
        IEnumParameter m_ActualIFGain;
        /// <summary>
        /// A separate FFT method enum is kept for each of three spectrum measurements, so each can
        /// hold a different setting.
        /// </summary>
        IEnumParameter m_SpectrumMeasFftMethodAcp;
        IEnumParameter m_SpectrumMeasFftMethodSem;
        IEnumParameter m_SpectrumMeasFftMethodObw;
        IBooleanParameter m_SpectrumTimeStampState;
        // GSM
        IBooleanParameter m_GsmIgnoreErrorInAverage;
        /// <summary>
        /// The PvT time offsets form a time array, while the neighbouring GSM options are single
        /// booleans or an enum.
        /// </summary>
        ITimeParameterArray m_GsmPvtTimeOffsets;
        IBooleanParameter m_GsmPvtDecimateState;
        IBooleanParameter m_GsmPvtTOffsetsRefilter;
        IBooleanParameter m_GsmPvtHighSampleRate;
        IBooleanParameter m_GsmOrfsSwRMSAvg;
        IEnumParameter m_GsmOrfsModAvgAmgBursts;
        IBooleanParameter m_GsmOrfsFastAlgorithm;

        IBooleanParameter m_GsmPferDecimateState;


        IBooleanParameter m_LberShowMatchedPatternID;
        // GSM LBER
        IBooleanParameter m_GsmLberShowDiscardBits;
        /// <summary>
        /// The discard threshold is a double, alongside boolean display and update flags. The EDGE
        /// block below repeats the same three types.
        /// </summary>
        IDoubleParameter m_GsmLberDiscardThreshold;
        IBooleanParameter m_GsmLberUpdatePatternBitsFlag;
        // EDGE LBER
        IBooleanParameter m_EdgeLberShowDiscardBits;
        IDoubleParameter m_EdgeLberDiscardThreshold;
        IBooleanParameter m_EdgeLberUpdatePatternBitsFlag;
        // WCDMA LBER
        IBooleanParameter m_WcdmaLberShowTFCIAndCRCFlag;
        IBooleanParameter m_WcdmaLberUpdatePatternBitsFlag;
        IBooleanParameter m_WcdmaLberAutoDetectTFCIFlag;
        /// <summary>
        /// The TFCI word is held as an integer, next to the boolean auto-detect flag.
        /// </summary>
        IIntParameter m_WcdmaLberTFCIWordInput;

        // TDSCDMA LBER
        IBooleanParameterArray m_TdscdmaLberPatternBits;
        IBooleanParameter m_TDSCDMALberUpdatePatternStringFlag;
        IBooleanParameter m_TdscdmaLberUpdatePatternBitsFlag;
        IBooleanParameter m_TdscdmaSingleCodeRMCFlag;
        IIntParameter m_TdscdmaBerAnalysisCodeLevel;
        IIntParameter m_TdscdmaBerAnalysisCodeIndex0;
        IIntParameter m_TdscdmaBerAnalysisCodeIndex1;
      

        // TDSCDMA LBER
        IBooleanParameter m_TdscdmaAutoDetectionTFCIFlag;
        IIntParameter m_TdscdmaTFCIWord;
        IBooleanParameter m_TdscdmaLberShowTFCIAndCRCFlag;
        IBooleanParameter m_TdscdmaBerFastAlgorithm;

        //GSM
        IListParameterArray m_GsmLberPatternBits;
        IBooleanParameter m_GsmLberUpdatePatternFlagI;
        IBooleanParameter m_GsmLberUpdatePatternFlagII;
        IBooleanParameter m_GsmLberUpdatePatternFlagIII;
        IBooleanParameter m_GsmLberUpdatePatternFlagIV;
        //EDGE
        IListParameterArray m_EdgeLberPatternBits;
        IBooleanParameter m_EdgeLberUpdatePatternFlagI;
        IBooleanParameter m_EdgeLberUpdatePatternFlagII;
        IBooleanParameter m_EdgeLberUpdatePatternFlagIII;
        IBooleanParameter m_EdgeLberUpdatePatternFlagIV;
        //WCDMA
        IBooleanParameterArray m_WcdmaLberPatternBits;
        IBooleanParameter m_WCDMALberUpdatePatternStringFlag;
        IBooleanParameter m_WcdmaQpskEvmPreFrequencyEstimationFlag;
        //Lte
        IEnumParameter m_LteChannelCondition;
        IBooleanParameter m_LteComputeMagPhaseError;
        IBooleanParameter m_LteEnableExtSpecialDMRS;

        //Lte Tdd
        IEnumParameter m_LteTddChannelCondition;
        IBooleanParameter m_LteTddComputeMagPhaseError;
        IBooleanParameter m_LteTddEnableExtSpecialDMRS;

        // TdsCdma
        IBooleanParameter m_TdscdmaEvmFastAlgorithm;
        IBooleanParameter m_TdscdmaPvtBebopDemod;
        IBooleanParameter m_TdscdmaPvtDecimation;
        IBooleanParameter m_TdscdmaPvt8960Criterion;
        IBooleanParameter m_TdscdmaCdpFastAlgorithm;
        IBooleanParameter m_TdscdmaEvmPreFrequencyEstimationFlag;
        IBooleanParameter m_TdscdmaCdpPreFrequencyEstimationFlag;
        IBooleanParameter mTdscdmaQpskEvmPreFrequencyEstimationFlag;
        IBooleanParameter m_TdscdmaEvmContinuousBurstMode;

        /// <summary>
        /// The two sequence versions are strings, and the analyzer operating mode is an enum.
        /// </summary>
        IStringParameter m_AnalyzerSequenceVer;
        IStringParameter m_SourceSequenceVer;
        IEnumParameter m_SeqAnalyzerOpMode;

        /// <summary>
        /// The slow IQ settings pair scalar status, count and path fields with per-acquisition
        /// arrays of IF bandwidth, sample interval and decimation factor.
        /// </summary>
        IEnumParameter m_SlowIQStatus;
        IIntParameter m_SlowIQAcqNumber;
        IStringParameter m_SlowIQStoringPath;
        IFrequencyParameterArray m_SlowIQAcqIFBW;
        ITimeParameterArray m_SlowIQAcqSampleInterval;
        IIntParameterArray m_SlowIQAcqDecimationFactor;

        /// <summary>
        /// The simulation file path is a string, with the file type and state held as enums.
        /// </summary>
        IEnumParameter m_SimulationState;
        IEnumParameter m_SimulationFileType;
        IStringParameter m_SimulationFilePath;

        // Diagnostics
        IBooleanParameter m_DiagLogBebopParam;
        /// <summary>
        /// The diagnostic sleep time is an integer parameter.
        /// </summary>
        IIntParameter m_DiagSleepTime;

        IBooleanParameter m_ReAdjustIFBWState;
        IBooleanParameter m_OverlapAcqState;
        /// <summary>
        /// m_AccelerateLevel is an integer, unlike the boolean states around it.
        /// </summary>
        IIntParameter m_AccelerateLevel;
        IBooleanParameter m_OverlappedSpectrumState;

        //RF Switch Control Parameter
        IIntParameter m_SerialComPortNum;
        IIntParameter m_SerialComPortBaudRate;
        IBooleanParameter m_SerialComPortState;

        // Add BT.
        IIntParameter m_HciBtChan;
        IEnumParameter m_HciBtPayLoad;
        IBooleanParameter m_HciBtDutTxState;
        IBooleanParameter m_HciBtDutRxState;

        /// <summary>
        /// These two booleans close the field list.
        /// </summary>
        IBooleanParameter m_RestartPendingState;
        IBooleanParameter m_CooperationParamEnable;
    }
}
