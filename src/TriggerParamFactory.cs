/*
 * Builds the shared set of trigger parameters a measurement uses, through a ladder of constructor
 * overloads that each fill in default arguments and pass them to a fuller overload. Every chain
 * ends in the fifteen-parameter constructor. That constructor reads the platform database
 * Hashtable from the data dictionary and caches the trigger delay limits from it. It then calls
 * CreateDataObjects with every option, and ConnectScpi after that. The overloads that take
 * gateSupport run that same chain first, then replace the periodic timer sync holdoff and its
 * state with gate-frame versions bound to their own SCPI commands.
 */
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Instrument;
using BriroDor.Types;
using Agilent.SAPhysics.FrequencyMaskTrigger;
using Keysight.Ccl.Api.UI;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;
using System;
using System.Collections;
using System.ComponentModel;
using Agilent.Physics;

namespace BriroDor.Measurements
{
    /// <summary>
    /// A factory allowing measurements to easily integrate a standard set of
    /// triggers.
    /// </summary>
    public partial class TriggerParamFactory : StateFactoryBase
    {
        #region Member Data
        /// <summary>
        /// Platform database taken from the data dictionary's "PlatformDatabase" entry by the main
        /// constructor. The cast throws InvalidCastException if that entry has another type. The
        /// trigger delay limits below are looked up in it.
        /// </summary>
        private Hashtable m_platform;
        /// <summary>
        /// Trigger delay limits read from the platform database's "TriggerDelayMinMax" entry as a
        /// pair of doubles. A missing key leaves this null, because Hashtable returns null for an
        /// absent key and null casts to the tuple type without error. An entry of another type
        /// throws InvalidCastException instead.
        /// </summary>
        private Tuple<double, double> m_triggerDelayMinMax;
        private bool m_supportsBbiq;

        #region Common Data Objects
        /// <summary>
        /// Declared with a concrete set-parameter type, unlike the interface-typed common trigger
        /// settings that follow it.
        /// </summary>
        private TriggerSourceSetParameter m_triggerSource;
        private IDoubleParameter m_triggerLevel;
        private IEnumParameter<Slope> m_triggerSlope;
        private ITimeParameter m_triggerDelay;
        private IBooleanParameter m_triggerDelayState;
        private ITimeParameter m_tqtTime1;
        private ITimeParameter m_tqtTime2;
        private IEnumParameter<TimeQualifiedCriteria> m_tqtCriteria;
        #endregion

        #region Video Specific Data Objects
        /// <summary>
        /// Video trigger level is held twice as amplitude parameters, m_videoLevel and
        /// m_videoLevelHw, beside its own slope, delay and delay state.
        /// </summary>
        private IAmplitudeParameter m_videoLevel;
        private IEnumParameter<Slope> m_videoSlope;
        private ITimeParameter m_videoDelay;
        private IBooleanParameter m_videoDelayState;
        private IAmplitudeParameter m_videoLevelHw;
        private IEnumParameter<NumericUpDown> m_videoTrigDelayUpdate;

        #endregion

        #region Line Specific Data Objects
        /// <summary>
        /// Line trigger settings. Unlike the video and external groups, they have a slope but no
        /// level parameter.
        /// </summary>
        private IEnumParameter<Slope> m_lineSlope;
        private ITimeParameter m_lineDelay;
        private IBooleanParameter m_lineDelayState;
        private IBooleanParameter m_triggerOffsetState;
        private ITimeParameter m_triggerOffset;
        private IBooleanParameter m_triggerOffsetForced;

        #endregion

        #region External Specific Data Objects
        /// <summary>
        /// Public, unlike the other parameter fields, so code outside this class can reach these
        /// external trigger settings as arrays. The numbered per-input fields below hold the same
        /// five kinds of setting, one input at a time.
        /// </summary>
        public IAmplitudeParameterArray m_externalLevels;
        public IEnumParameterArray<Slope> m_externalSlopes;
        public ITimeParameterArray m_externalDelays;
        public IBooleanParameterArray m_externalDelayStates;
        public IBooleanParameterArray m_externalZeroSpanDelayComps;
        #region External1 

        /// <summary>
        /// Ext 1 Trigger Level
        /// </summary>
        [PropertyApi(":TRIGger:SEQuence:EXTernal1:LEVel")]
        private IAmplitudeParameter m_external1Level;

        /// <summary>
        ///  Ext 1 Trigger Slope
        /// </summary>
        [PropertyApi(":TRIGger:SEQuence:EXTernal1:SLOPe")]
        private IEnumParameter<Slope> m_external1Slope;

        /// <summary>
        /// Ext 1 Trigger Delay
        /// </summary>
        [PropertyApi(":TRIGger:SEQuence:EXTernal1:DELay")]
        private ITimeParameter m_external1Delay;

        /// <summary>
        /// Ext 1 Trigger Delay state (on or off)
        /// </summary>
        [PropertyApi(":TRIGger:SEQuence:EXTernal1:DELay:STATe")]
        private IBooleanParameter m_external1DelayState;

        /// <summary>
        /// Ext 1 Trigger Delay Compensation state (on or off)
        /// </summary>
        private IBooleanParameter m_external1ZeroSpanDelayComp;

        /// <summary>
        /// Ext 1 Trigger Acq Per Trigger state (for VSE only)
        /// </summary>
        private IIntParameter _external1TriggerAcqPerTrigger;

        #endregion

        #region External2

        /// <summary>
        /// Ext 2 Trigger Level
        /// </summary>
        [PropertyApi(":TRIGger:SEQuence:EXTernal2:LEVel")]
        private IAmplitudeParameter m_external2Level;

        /// <summary>
        ///  Ext 2 Trigger Slope
        /// </summary>
        [PropertyApi(":TRIGger:SEQuence:EXTernal2:SLOPe")]
        private IEnumParameter<Slope> m_external2Slope;

        /// <summary>
        /// Ext 2 Trigger Delay
        /// </summary>
        [PropertyApi(":TRIGger:SEQuence:EXTernal2:DELay")]
        private ITimeParameter m_external2Delay;

        /// <summary>
        /// Ext 2 Trigger Delay state (on or off)
        /// </summary>
        [PropertyApi(":TRIGger:SEQuence:EXTernal2:DELay:STATe")]
        private IBooleanParameter m_external2DelayState;

        /// <summary>
        /// Ext 2 Trigger Delay Compensation state (on or off)
        /// </summary>
        private IBooleanParameter m_external2ZeroSpanDelayComp;

        /// <summary>
        /// Ext 2 Trigger Acq Per Trigger state (for VSE only)
        /// </summary>
        private IIntParameter _external2TriggerAcqPerTrigger;

        #endregion

        #region External3

        /// <summary>
        /// Ext 3 Trigger Level
        /// </summary>
        [PropertyApi(":TRIGger:SEQuence:EXTernal3:LEVel")]
        private IAmplitudeParameter m_external3Level;

        /// <summary>
        ///  Ext 3 Trigger Slope
        /// </summary>
        [PropertyApi(":TRIGger:SEQuence:EXTernal3:SLOPe")]
        private IEnumParameter<Slope> m_external3Slope;

        /// <summary>
        /// Ext 3 Trigger Delay
        /// </summary>
        [PropertyApi(":TRIGger:SEQuence:EXTernal3:DELay")]
        private ITimeParameter m_external3Delay;

        /// <summary>
        /// Ext 3 Trigger Delay state (on or off)
        /// </summary>
        [PropertyApi(":TRIGger:SEQuence:EXTernal3:DELay:STATe")]
        private IBooleanParameter m_external3DelayState;

        /// <summary>
        /// Ext 3 Trigger Delay Compensation state (on or off)
        /// </summary>
        private IBooleanParameter m_external3ZeroSpanDelayComp;

        #endregion

        #region External4

        /// <summary>
        /// Ext 4 Trigger Level
        /// </summary>
        [PropertyApi(":TRIGger:SEQuence:EXTernal4:LEVel")]
        private IAmplitudeParameter m_external4Level;

        /// <summary>
        ///  Ext 4 Trigger Slope
        /// </summary>
        [PropertyApi(":TRIGger:SEQuence:EXTernal4:SLOPe")]
        private IEnumParameter<Slope> m_external4Slope;

        /// <summary>
        /// Ext 4 Trigger Delay
        /// </summary>
        [PropertyApi(":TRIGger:SEQuence:EXTernal4:DELay")]
        private ITimeParameter m_external4Delay;

        /// <summary>
        /// Ext 4 Trigger Delay state (on or off)
        /// </summary>
        [PropertyApi(":TRIGger:SEQuence:EXTernal4:DELay:STATe")]
        private IBooleanParameter m_external4DelayState;

        /// <summary>
        /// Ext 4 Trigger Delay Compensation state (on or off)
        /// </summary>
        private IBooleanParameter m_external4ZeroSpanDelayComp;

        #endregion
        #endregion

        #region RF Burst Specific Data Objects
        /// <summary>
        /// RF burst level is kept both as an absolute amplitude (two fields) and as a relative
        /// amplitude, with an RfBurstTriggerLevelType enum beside them. The useRfBurstLevelRelative
        /// flag the constructors carry is passed on to CreateDataObjects.
        /// </summary>
        private IAmplitudeParameter m_rfBurstLevelAbs;
        private IAmplitudeParameter m_rfBurstLevelAbsHw;
        private IRelativeAmplitudeParameter m_rfBurstLevelRel;
        private IEnumParameter<RfBurstTriggerLevelType> m_rfBurstLevelType;
        private IEnumParameter<Slope> m_rfBurstSlope;
        private ITimeParameter m_rfBurstDelay;
        private IBooleanParameter m_rfBurstDelayState;
        private IBooleanParameter m_rfBurstSelectivityState;
        /// <summary>
        /// Bandwidth choice uses the same RfBurstTriggerBandwidth enum as the periodic timer sync
        /// bandwidth below, and each has its own auto flag.
        /// </summary>
        private IEnumParameter<RfBurstTriggerBandwidth> m_rfBurstBandwidth;
        private IBooleanParameter m_rfBurstBandwidthAuto;
        /// <summary>
        /// Explicitly starts as null. That is also what every other reference field here starts as
        /// before it is assigned.
        /// </summary>
        private IBooleanParameter m_rFBurstTriggerBandwidthAutoWide = null;
        private IBooleanParameter m_rfBurstZeroSpanDelayComp;
        #endregion

        #region Auto trigger (crash recovery) settings
        private ITimeParameter m_autoTrig;
        private IBooleanParameter m_autoTrigState;
        #endregion

        #region Holdoff (rearm settings)
        private ITimeParameter m_trigHoldOff;
        private IBooleanParameter m_trigHoldOffState;
        // replaces liteUI trigger panel 
        private IEnumParameter<TriggerHoldoffType> m_trigHoldoffType;
        #endregion

        #region Periodic Timer data objects
        /// <summary>
        /// Periodic timer period and trigger settings. The gate-support constructors later
        /// overwrite the sync holdoff pair in this group.
        /// </summary>
        private ITimeParameter m_periodicTimerPeriod;
        private ITimeParameter m_periodicTimerOffsetMUI;
        private ITimeParameter m_periodicTimerOffsetRUI;
        private ITimeParameter m_periodicTimerTriggerDelay;
        private IBooleanParameter m_periodicTimerTriggerDelayState;
        /// <summary>
        /// Default comes from the constructors' defaultTimerSyncSource argument, which is
        /// TimerPeriod in every overload that fills it in.
        /// </summary>
        private IEnumParameter<PeriodTrigSyncSource> m_periodicTimerSyncSource;
        private IEnumParameter<RfBurstTriggerBandwidth> m_periodicTimerSyncBandwidth;
        private IBooleanParameter m_periodicTimerSyncBandwidthAuto;
        private ITimeParameter m_periodicTimerSyncHoldoff;
        private IBooleanParameter m_periodicTimerSyncHoldoffState;
        #endregion

        #region Protocol Dependent Trigger data objects
        /// <summary>
        /// Three protocol-dependent trigger kinds, each with a delay time and a boolean delay state
        /// and nothing else.
        /// </summary>
        private ITimeParameter m_ProtocolEventDelay;
        private IBooleanParameter m_ProtocolEventDelayState;

        private ITimeParameter m_ProtocolChDetectionDelay;
        private IBooleanParameter m_ProtocolChDetectionDelayState;

        private ITimeParameter m_ProtocolFrameAlignedDelay;
        private IBooleanParameter m_ProtocolFrameAlignedDelayState;
        #endregion

        #region Protocol Dependent Trigger2 data objects
        /// <summary>
        /// Two level/slope/delay groups whose levels are plain doubles, in contrast with the five
        /// BBIQ groups after them, whose levels are amplitudes.
        /// </summary>
        private IDoubleParameter m_s1TriggerLevel;
        private IEnumParameter<Slope> m_s1TriggerSlope;
        private ITimeParameter m_s1TriggerDelay;
        private IBooleanParameter m_s1TriggerDelayState;

        private IDoubleParameter m_s2TriggerLevel;
        private IEnumParameter<Slope> m_s2TriggerSlope;
        private ITimeParameter m_s2TriggerDelay;
        private IBooleanParameter m_s2TriggerDelayState;

        private IAmplitudeParameter m_bbiqMagLevel;
        private IEnumParameter<Slope> m_bbiqMagSlope;
        private ITimeParameter m_bbiqMagDelay;
        private IBooleanParameter m_bbiqMagDelayState;

        private IAmplitudeParameter m_bbiqILevel;
        private IEnumParameter<Slope> m_bbiqISlope;
        private ITimeParameter m_bbiqIDelay;
        private IBooleanParameter m_bbiqIDelayState;

        private IAmplitudeParameter m_bbiqQLevel;
        private IEnumParameter<Slope> m_bbiqQSlope;
        private ITimeParameter m_bbiqQDelay;
        private IBooleanParameter m_bbiqQDelayState;

        private IAmplitudeParameter m_bbiqIInputLevel;
        private IEnumParameter<Slope> m_bbiqIInputSlope;
        private ITimeParameter m_bbiqIInputDelay;
        private IBooleanParameter m_bbiqIInputDelayState;

        private IAmplitudeParameter m_bbiqQInputLevel;
        private IEnumParameter<Slope> m_bbiqQInputSlope;
        private ITimeParameter m_bbiqQInputDelay;
        private IBooleanParameter m_bbiqQInputDelayState;

        #endregion

        #region Protocol Dependent Trigger3 data objects
        /// <summary>
        /// Auxiliary BBIQ magnitude trigger. It adds a center frequency and a bandwidth to the
        /// usual level, slope, delay and delay state.
        /// </summary>
        private IAmplitudeParameter m_bbiqAuxMagLevel;
        private IEnumParameter<Slope> m_bbiqAuxMagSlope;
        private ITimeParameter m_bbiqAuxMagDelay;
        private IBooleanParameter m_bbiqAuxMagDelayState;

        private IFrequencyParameter m_bbiqAuxMagCenterFreq;
        private IFrequencyParameter m_bbiqAuxMagBandwidth;
        #endregion

        #region TV Trigger
        /// <summary>
        /// TV trigger settings. supportTvTrigger defaults to false in the overloads that fill it
        /// in.
        /// </summary>
        private IBooleanParameter m_TvTriggerAvail;
        private IIntParameter m_TVLine;
        private IEnumParameter<TVTriggerField> m_TVField;
        private IEnumParameter<TVTriggerStandard> m_TVStandard;
        #endregion

        #region FMT DataObjects
        /// <summary>
        /// Being const, this count is implicitly static and shared by every instance.
        /// MAX_FMT_MASK_LENGTH below is instead a readonly field stored per instance.
        /// </summary>
        private const int NumMasks = 2;
        private IBooleanParameter m_fmtAvail;
        private IEnumParameter<FmtMaskType> m_fmtMaskType;
        private IEnumParameter<FmtMaskTrigCriteria> m_fmtTrigCriteria;
        private IEnumParameter<FmtTriggerMask> m_fmtTrigMask;
        private ITimeParameter m_fmtTrigDelay;
        private IEnumParameter<NumericUpDown> m_fmtTrigDelayUpdate;
        private IBooleanParameter m_fmtTrigDelayState;

        /// <summary>
        /// Frequency and amplitude lists kept separately in absolute and relative forms, with a
        /// parallel Pop set of four arrays below.
        /// </summary>
        private IListParameterArray m_fmtAbsFreqValues;
        private IListParameterArray m_fmtRelFreqValues;
        private IListParameterArray m_fmtAbsAmplValues;
        private IListParameterArray m_fmtRelAmplValues;

        private IListParameterArray m_fmtAbsFreqValuesPop;
        private IListParameterArray m_fmtRelFreqValuesPop;
        private IListParameterArray m_fmtAbsAmplValuesPop;
        private IListParameterArray m_fmtRelAmplValuesPop;

        /// <summary>
        /// Mask names are kept as a string array beside the list arrays.
        /// </summary>
        private IStringParameterArray m_fmtMaskName;

        // setup control parameters
        private IBooleanParameter m_relativeToCF;
        private IBooleanParameter m_relativeToRL;

        /// <summary>
        /// X offsets are time-or-frequency values and Y offsets are relative amplitudes, both held
        /// as arrays.
        /// </summary>
        private ITimeFreqParameterArray m_fmtXOffset;
        private IRelativeAmplitudeParameterArray m_fmtYOffset;

        private IBooleanParameter m_fmtViewOn;

        private IBooleanParameter m_fmtsetupChanged;
        // the mask setup
        private FrequencyMaskTriggerSetup m_fmtSetup;
        // a flag to know if the user switched to another panel.  When we go
        //  back to the trigger panel, we don't want the app to update the 
        //  mask with the copy (the last known copy of the mask mask value data).  
        //  Okay to set this to true only if we can update the hardware with the 
        //  current mask.
        private IBooleanParameter m_fmtLeavingSetup;

        /// <summary>
        /// Five boolean parameters, one for each mask operation named: new, delete, delete all,
        /// import, and build from trace.
        /// </summary>
        private IBooleanParameter m_fmtNewMaskCheckBoxChecked;
        private IBooleanParameter m_fmtDeleteMaskCheckBoxChecked;
        private IBooleanParameter m_fmtDeleteAllMasksCheckBoxChecked;
        private IBooleanParameter m_fmtImportMaskCheckBoxChecked;
        private IBooleanParameter m_fmtBuildFromTraceCheckBoxChecked;
        /// <summary>
        /// Fixed at 871 for every instance because it is initialised inline and never assigned in
        /// the constructors.
        /// </summary>
        private readonly int MAX_FMT_MASK_LENGTH = 871;

        /// <summary>
        /// Spectral mask appearance: integer colour channels and two transparencies, plus double
        /// hue and two opacities. The density group below has the same eight members.
        /// </summary>
        private IIntParameter m_fmtSpectralRed;
        private IIntParameter m_fmtSpectralGreen;
        private IIntParameter m_fmtSpectralBlue;
        private IIntParameter m_fmtSpectralTransparency;
        private IIntParameter m_fmtSpectralEditorTransparency;
        private IDoubleParameter m_fmtSpectralMaskHue;
        private IDoubleParameter m_fmtSpectralMaskEditorOpacity;
        private IDoubleParameter m_fmtSpectralMaskOpacity;

        private IIntParameter m_fmtDensityRed;
        private IIntParameter m_fmtDensityGreen;
        private IIntParameter m_fmtDensityBlue;
        private IIntParameter m_fmtDensityTransparency;
        private IIntParameter m_fmtDensityEditorTransparency;
        private IDoubleParameter m_fmtDensityMaskHue;
        private IDoubleParameter m_fmtDensityMaskEditorOpacity;
        private IDoubleParameter m_fmtDensityMaskOpacity;

        /// <summary>
        /// Single preview flag shared by the spectral and density appearance groups.
        /// </summary>
        private IBooleanParameter m_fmtMaskOpacityPreview;

        private IBooleanParameter m_fmtGetPeaks;

        /// <summary>
        /// FMT acquisitions per trigger and total time. The video, line, RF burst, periodic timer
        /// and external triggers have their own pairs further down.
        /// </summary>
        private IIntParameter m_fmtNumAcqPerTrigger;
        private ITimeParameter m_fmtTotalTime;

        #endregion

        #region Time Qualified Trigger Stuff

        /// <summary>
        /// FMT time-qualified trigger settings. Beyond the two times and criteria that the level
        /// version also has, they add a step size and a minimum time.
        /// </summary>
        private ITimeParameter m_FmtTqtTime1;
        private ITimeParameter m_FmtTqtTime2;
        private IEnumParameter<TimeQualifiedCriteria> m_FmtTqtCriteria;
        private ITimeParameter m_FmtTqtTimeStepSize;
        private ITimeParameter m_FmtTqtMinimumTime;

        private ITimeParameter m_LevTqtTime1;
        private ITimeParameter m_LevTqtTime2;
        private IEnumParameter<TimeQualifiedCriteria> m_LevTqtCriteria;
        private ITimeParameter _sampleInterval;
        /// <summary>
        /// Plain bools rather than parameters. supportsLevelTqt and supportsFmtTqt are false in
        /// every chain except a direct call to the full constructor.
        /// </summary>
        private bool m_levelTqtAvailable;
        private bool m_fmtTqtAvailable;
        #endregion

        #region PXI Trigger
        /// <summary>
        /// PXI trigger selects a line by integer, where other sources set a level.
        /// </summary>
        private IIntParameter m_pxiLine;
        private IEnumParameter<Slope> m_pxiSlope;
        private ITimeParameter m_pxiDelay;
        private IBooleanParameter m_pxiDelayState;
        #endregion

        #region Internal Trigger

        /// <summary>
        /// Internal trigger settings follow the common level, slope, delay and delay state pattern
        /// with an amplitude level.
        /// </summary>
        private IAmplitudeParameter m_internalLevel;
        private IEnumParameter<Slope> m_internalSlope;
        private ITimeParameter m_internalDelay;
        private IBooleanParameter m_internalDelayState;
        #endregion

        private IBooleanParameter m_TriggerRestartParam;
        private IDoubleParameter m_DetectedPeakPowerLevel;

        /// <summary>
        /// Acq Per Trigger state (for VSE)
        /// </summary>
        private IIntParameter m_acqPerTrigger;

        /// <summary>
        /// Declared with the concrete IntParameter, IntParameterArray and TimeParameter classes
        /// rather than the interfaces used above, so code here can use those classes' own members
        /// directly.
        /// </summary>
        private IntParameter _videoTriggerAcqPerTrigger;
        private IntParameter _lineTriggerAcqPerTrigger;
        private IntParameter _rfBurstTriggerAcqPerTrigger;
        private IntParameter _periodicTimerTriggerAcqPerTrigger;
        /// <summary>
        /// External acquisitions per trigger are kept as an array here as well as in the per-input
        /// fields of inputs 1 and 2.
        /// </summary>
        private IntParameterArray _externalAcqPerTriggerArray;

        private TimeParameter _lineTriggerTotalTime;
        private TimeParameter _videoTriggerTotalTime;
        /// <summary>
        /// Total-time parameters exist for external inputs 1 and 2 only, matching the two inputs
        /// that have acquisitions-per-trigger fields.
        /// </summary>
        private TimeParameter _external1TriggerTotalTime;
        private TimeParameter _external2TriggerTotalTime;
        private TimeParameter _rfBurstTriggerTotalTime;
        private TimeParameter _periodicTimerTriggerTotalTime;




        #endregion

        #region Constructor
        /// <summary>
        /// Shortest form. It turns on video trigger and relative RF burst level and passes a
        /// one-element default source array holding default(TriggerSource), the enum's zero value.
        /// It then chains through the six-argument overload.
        /// </summary>
        public TriggerParamFactory(IDataDictionary dict, string measNode, bool supportsBBIQ) :
            this(dict, measNode, true, true, supportsBBIQ, new TriggerSource[1])
        {
        }

        /// <summary>
        /// A call with only dict, measNode and a bool binds to the overload above, because C#
        /// prefers a candidate that applies in normal form over one that needs params expansion.
        /// When sources are listed they arrive here as the array, and an explicit null array passes
        /// through as null.
        /// </summary>
        public TriggerParamFactory(IDataDictionary dict, string measNode,
            bool supportsBBIQ, params TriggerSource[] defaultTrigSource) :
            this(dict, measNode, true, true, supportsBBIQ, defaultTrigSource)
        {
        }

        /// <summary>
        /// Lets the caller switch off video trigger or relative RF burst level while keeping the
        /// one-element default source array.
        /// </summary>
        public TriggerParamFactory(IDataDictionary dict, string measNode,
            bool useVideoTrigger, bool useRfBurstLevelRelative, bool supportsBBIQ) : this(
            dict, measNode, useVideoTrigger, useRfBurstLevelRelative, supportsBBIQ,
            new TriggerSource[1])
        {
        }

        /// <summary>
        /// Fills in TimerPeriod as the periodic timer sync source and false for the default auto
        /// trigger state.
        /// </summary>
        public TriggerParamFactory(IDataDictionary dict, string measNode,
            bool useVideoTrigger, bool useRfBurstLevelRelative, bool supportsBBIQ,
            TriggerSource[] defaultTrigSource)
            : this(dict, measNode, useVideoTrigger, useRfBurstLevelRelative,
                supportsBBIQ, defaultTrigSource, PeriodTrigSyncSource.TimerPeriod, false)
        {
        }

        /// <summary>
        /// The three trailing false values bind to the eleven-parameter overload, so holdoff type,
        /// TV trigger and zero span support are all off. No other overload accepts exactly eleven
        /// arguments.
        /// </summary>
        public TriggerParamFactory(IDataDictionary dict, string measNode,
            bool useVideoTrigger, bool useRfBurstLevelRelative, bool supportsBBIQ,
            TriggerSource[] defaultTrigSource, PeriodTrigSyncSource defaultTimerSyncSource,
            bool defaultAutoTrigState)
            : this(dict, measNode, useVideoTrigger, useRfBurstLevelRelative,
                supportsBBIQ, defaultTrigSource, defaultTimerSyncSource,
                defaultAutoTrigState, false, false, false)
        {
        }

        /// <summary>
        /// Adds holdoff type and TV trigger support. TV is off when omitted, and zero span support
        /// is always forwarded as false.
        /// </summary>
        public TriggerParamFactory(IDataDictionary dict, string measNode,
            bool useVideoTrigger, bool useRfBurstLevelRelative, bool supportsBBIQ,
            TriggerSource[] defaultTrigSource, PeriodTrigSyncSource defaultTimerSyncSource,
            bool defaultAutoTrigState,
            bool supportTriggerHoldoffType, bool supportTvTrigger = false)
            : this(dict, measNode, useVideoTrigger, useRfBurstLevelRelative,
                supportsBBIQ, defaultTrigSource, defaultTimerSyncSource,
                defaultAutoTrigState, supportTriggerHoldoffType, supportTvTrigger, false)
        {
        }

        /// <summary>
        /// Sets FMT, level and FMT time-qualified trigger, and acquisitions per trigger to false.
        /// Every other overload's chain passes through here, so those four features can be turned
        /// on only by calling the full constructor directly.
        /// </summary>
        public TriggerParamFactory(IDataDictionary dict, string measNode,
            bool useVideoTrigger, bool useRfBurstLevelRelative, bool supportsBBIQ,
            TriggerSource[] defaultTrigSource, PeriodTrigSyncSource defaultTimerSyncSource,
            bool defaultAutoTrigState,
            bool supportTriggerHoldoffType, bool supportTvTrigger, bool supportsZeroSpan)
            : this(dict, measNode, useVideoTrigger, useRfBurstLevelRelative,
                supportsBBIQ, defaultTrigSource, defaultTimerSyncSource,
                defaultAutoTrigState, supportTriggerHoldoffType,
                supportTvTrigger, supportsZeroSpan, false, false, false, false)
        {
        }

        /// <summary>
        /// base(FACTORY_NAME) runs before this body, so the base factory is set up before any field
        /// below is assigned. The last three flags are optional and default to false.
        /// </summary>
        public TriggerParamFactory(IDataDictionary dict, string measNode,
            bool useVideoTrigger, bool useRfBurstLevelRelative, bool supportsBBIQ,
            TriggerSource[] defaultTrigSource, PeriodTrigSyncSource defaultTimerSyncSource,
            bool defaultAutoTrigState, bool supportTriggerHoldoffType, bool supportTvTrigger,
            bool supportsZeroSpan, bool supportsFmt, bool supportsLevelTqt = false, bool supportsFmtTqt = false, bool supportsAcqPerTrigger = false) : base(FACTORY_NAME)
        {
            // Must come first because the delay limits on the next line are read from this table.
            // If the dictionary yields null, the next line throws NullReferenceException.
            m_platform = (Hashtable)dict["PlatformDatabase"];
            m_triggerDelayMinMax =
                (Tuple<double, double>)m_platform["TriggerDelayMinMax"];
            // Receives every option unchanged, in the same order as this constructor's parameters.
            CreateDataObjects(dict, measNode, useVideoTrigger,
                useRfBurstLevelRelative, supportsBBIQ,
                defaultTrigSource, defaultTimerSyncSource,
                defaultAutoTrigState, supportTriggerHoldoffType, supportTvTrigger, supportsZeroSpan, supportsFmt, supportsLevelTqt, supportsFmtTqt, supportsAcqPerTrigger);
            // Runs after CreateDataObjects and gets only the video trigger and level
            // time-qualified trigger flags. In the gate-support chain it runs before the sync
            // holdoff fields are replaced, and the replacements get their SCPI commands from that
            // constructor's own SetScpiCommand calls.
            ConnectScpi(dict, measNode, useVideoTrigger, supportsLevelTqt);
        }

        /// <summary>
        /// Gate-support shortcut with video trigger and relative RF burst level on, a one-element
        /// default source array, TimerPeriod sync and auto trigger off.
        /// </summary>
        public TriggerParamFactory(bool gateSupport, IDataDictionary dict, string measNode, bool supportsBBIQ) :
            this(gateSupport, dict, measNode, true, true, supportsBBIQ, new TriggerSource[1], PeriodTrigSyncSource.TimerPeriod, false)
        {
        }

        /// <summary>
        /// Forwards to the gate-support overload with holdoff type and TV trigger support off. Sync
        /// source and auto trigger state are optional here, with the same defaults as the non-gate
        /// chain.
        /// </summary>
        public TriggerParamFactory(bool gateSupport, IDataDictionary dict, string measNode,
            bool useVideoTrigger, bool useRfBurstLevelRelative, bool supportsBBIQ,
            TriggerSource[] defaultTrigSource, PeriodTrigSyncSource defaultTimerSyncSource = PeriodTrigSyncSource.TimerPeriod,
            bool defaultAutoTrigState = false)
            : this(gateSupport, dict, measNode, useVideoTrigger, useRfBurstLevelRelative,
                supportsBBIQ, defaultTrigSource, defaultTimerSyncSource,
                defaultAutoTrigState, false, false)
        {
        }

        /// <summary>
        /// The chain continues through the eleven-parameter overload with zero span off. C# runs
        /// this body only after that whole chain, including CreateDataObjects and ConnectScpi, has
        /// finished.
        /// </summary>
        public TriggerParamFactory(bool gateSupport, IDataDictionary dict, string measNode,
            bool useVideoTrigger, bool useRfBurstLevelRelative, bool supportsBBIQ,
            TriggerSource[] defaultTrigSource, PeriodTrigSyncSource defaultTimerSyncSource,
            bool defaultAutoTrigState,
            bool supportTriggerHoldoffType, bool supportsTvTrigger)
            : this(dict, measNode, useVideoTrigger, useRfBurstLevelRelative,
                supportsBBIQ, defaultTrigSource, defaultTimerSyncSource,
                defaultAutoTrigState, supportTriggerHoldoffType, supportsTvTrigger, false)
        {

            // Replaces whatever the chained constructors left in this field with a gate-frame sync
            // holdoff from 0 to 0.5 s, default 0. It steps by 0.001 through StepProvider and by
            // 0.0001 through RpgProvider, so two steps up from 0 give 0.002.
            m_periodicTimerSyncHoldoff = new TimeParameter()
            {
                DisplayName = "Sync Holdoff",
                Key = "GateFrameSyncHoldoff",
                DefaultValue = 0,
                MaxValue = .5,
                MinValue = 0,
                FormatString = "{0:A4}s",
                StepProvider = new LinearSequenceProvider(.001),
                RpgProvider = new LinearSequenceProvider(.0001)
            };
            // Bound to its SCPI command right after creation, using the form with the optional
            // [:SEQuence] node.
            SetScpiCommand(m_periodicTimerSyncHoldoff, "TRIGger[:SEQuence]:FRAMe:SYNC:HOLDoff");

            // DefaultValue and Value are both set to false, so the holdoff state starts off and
            // matches its default from the outset.
            m_periodicTimerSyncHoldoffState = new BooleanParameter()
            {
                Key = "GateFrameSyncHoldoffState",
                DefaultValue = false,
                Value = false
            };

            // The state gets its own :STATe command under the same FRAMe:SYNC:HOLDoff node as the
            // holdoff time above.
            SetScpiCommand(m_periodicTimerSyncHoldoffState, "TRIGger[:SEQuence]:FRAMe:SYNC:HOLDoff:STATe");
        }
        #endregion
    } // class TriggerParamFactory
} // namespace BriroDor.Measurements
