using BriroDor.Application;
using BriroDor.Dsp;
using BriroDor.GpsaEngine;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.MAC;
using BriroDor.Measurements;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Physics;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Agilent.TMFrameworkInternal.DataAnalysis;
using BriroDor.Measurements.Orfs;

namespace BriroDor.Measurements.Orfs
{
    /// <summary>
    /// Contains data and algorithms specific to the Output RF Spectrum measurement.
    /// </summary>
    public partial class OrfsMeasurement : MeasurementBase
    {
        public const int NUM_OF_SCPI_TRACES = 15;
        /// <summary>
        /// Offsets below 1.8 MHz from the carrier count as close offsets. Offsets from here up to
        /// CLOSE_FAR2_BOUNDARY count as far. Moving this changes which RBW and limit set an offset
        /// gets.
        /// </summary>
        public const double CLOSE_FAR_BOUNDARY = 1800000.0;            // Hz
        /// <summary>
        /// Offsets at or beyond 6 MHz fall in the far2 region, which has its own RBW,
        /// m_modFar2OffsetRbw. For example, a 4 MHz offset is far and a 7 MHz offset is far2.
        /// </summary>
        public const double CLOSE_FAR2_BOUNDARY = 6000000.0;           // Hz
        public const int NUM_OF_MARKERS = 12;                       // 8 regular + 4 special
        /// <summary>
        /// The three reference RBWs step by a factor of about three: 30 kHz, 100 kHz and 300 kHz.
        /// The carrier reference power is measured in each so that offsets using a different RBW
        /// can be referenced.
        /// </summary>
        public const double REFERENCE_RBW_1 = 30e3;  // Hz
        public const double REFERENCE_RBW_2 = 100e3;  // Hz
        public const double REFERENCE_RBW_3 = 300e3;  // Hz
        /// <summary>
        /// Swept modulation references the carrier in 30 kHz and measures far offsets in 100 kHz,
        /// so far results need a reference from a matching RBW.
        /// </summary>
        public const double SWEPT_MOD_REF_RBW = 30e3;  // Hz
        /// <summary>
        /// Swept transient uses a 300 kHz carrier reference, wider than the modulation reference.
        /// </summary>
        public const double SWEPT_TRANS_REF_RBW = 300e3;  // Hz
        public const double SWEPT_MOD_FAR_RBW = 100e3;  // Hz
        /// <summary>
        /// extension of tx band that allows spectrum display of adjacent 
        /// range/mixer harmonics without having them identified as violations. 
        /// Units Hz.
        /// </summary>
        internal const double TX_BAND_EXTENSION = 2.2e6;
        /// <summary>
        /// Indicates that there is no limit value, [dB]
        /// </summary>
        internal const double NO_LIMIT = 999.0;
        /// <summary>
        /// Only one non-exception range is expected. Code sizing arrays by this constant holds a
        /// single entry.
        /// </summary>
        internal const int MAX_NUM_OF_NON_EXCEPTIONS = 1;
        private const double BEST_MIXER_INPUT_LEVEL = -12.3;
        private const double ValidMinValue = -900.0;           // Lowest value of fetch data which can be valid
        private const double MarginRfBurstRelTriggerInDB = 0.5; // Adding this value to - required TrgLev to get RelativeTrgLev

        /// <summary>
        /// Each row is one offset and the columns hold that offset's parameters.
        /// </summary>
        private double[,] m_modOffsetFrequencyTable;
        private double[,] m_transOffsetFrequencyTable;

        /// <summary>
        /// Separate offset tables exist for multi-carrier with several carriers, multi-carrier with
        /// one carrier and non-contiguous multi-carrier BTS. The table in use depends on the
        /// carrier configuration.
        /// </summary>
        private double[,] m_modOffsetFrequencyTableForMcWithMultipleCarriers;
        private double[,] m_modOffsetFrequencyTableForMcWithOneCarrier;
        private double[,] m_modOffsetFrequencyTableForMCBTS_NonContiguous;

        /// <summary>
        /// Swept frequency lists are 1-D, unlike the 2-D offset tables: one frequency per swept
        /// point.
        /// </summary>
        private double[] m_modSweptFrequencyTable;
        private double[] m_modSweptFrequencyTableForMCBTS;
        private double[] m_transSweptFrequencyTable;
        /// <summary>
        /// Five indices pick a limit table, and each cell is itself a 2-D table. A lookup needs all
        /// five indices plus a row and a column.
        /// </summary>
        private readonly double[, , , , ][,] m_SpecTable;
        /// <summary>
        /// Offset element tables for modulation and transient are readonly. The reference is fixed
        /// after construction, though the contents can still change.
        /// </summary>
        private readonly double[,] m_ModOffsetElements;
        private readonly double[,] m_TransOffsetElements;
        private double[] m_interMod3rdOrderFreqList;
        private double[] m_interModFreqList;
        private double[] m_interModOffsetFreqList;
        /// <summary>
        /// A colon-separated path into the measurement overview tree.
        /// </summary>
        private String _measAliasNode = "Measurement Overview:Modulation:ORFS";
        /// <summary>
        /// These hold data reported through SCPI result index 6, 8, 9, 10 and 11. Their layout is
        /// what SCPI clients read, so the element order must not change.
        /// </summary>
        private double[] m_scpiIndex6;
        private double[] m_scpiIndex8;
        private double[] m_scpiIndex9;
        private double[] m_scpiIndex10;
        private double[] m_scpiIndex11;

        /// <summary>
        /// Set once abort is triggered, so that work in progress can stop early.
        /// </summary>
        private bool m_aborted = false; // indicates abort has been triggered       

        // Restart for MC BTS parameters being Changed
        private bool m_subThreadRunning = false;

        // MAC Spectrum
        private MAC.Orfs m_macMeas;

        // indicates that post-MAC processing has completed
        // or needs not to be performed.
        bool m_demodNotRequiredOrCompleted;

        // Common sweptAcquisitionEngine for zero span and swept. This variable is to used to abort mid-process.
        IMacSyncEngine m_commonSweptAcq = null;

        // Common iqAcquisitionEngine for zero span and swept. This variable is to used to abort mid-process.
        IMacSyncEngine m_commonIqAcq;
        /// <summary>
        /// The zero-span engine also measures carrier power, averaged over
        /// m_zeroSpanCarrierPowerMeasAverageNumber passes.
        /// </summary>
        private MAC.ZeroSpan m_zeroSpanEngine = null;
        private bool m_zeroSpanCarrierPowerMeasCompleted = false;
        /// <summary>
        /// This is the target count; the counter below runs up to it, and
        /// m_zeroSpanAverageCarrierPower accumulates the result.
        /// </summary>
        private int m_zeroSpanCarrierPowerMeasAverageNumber = 0;
        private int m_zeroSpanCarrierPowerMeasAverageCounter = 0;
        private double m_zeroSpanAverageCarrierPower = 0.0;
        /// <summary>
        /// Selects which carrier the zero-span carrier power pass is working on in multi-carrier
        /// setups.
        /// </summary>
        private int m_zeroSpanMultiCarrierIndex;
        private int m_progressCounterForZeroSpanCarrierPowerMeas;
        /// <summary>
        /// Marks a zero-span carrier power pass that produces no displayed result.
        /// </summary>
        private bool m_zeroSpanCarrierPowerBlankMeas = false;

        /// <summary>
        /// Count of carriers flagged active. It can be lower than m_numOfCarriers.
        /// </summary>
        private int m_numOfActiveCarriers = 0;

        private OrfsMeasResultSerializer m_xsb;

        // Shortcut references to non-parameter trace data:
        // Shortcut for trace data - just to avoid typing out "m_data.Trace" all the time
        private IDataDictionary m_data;
        // Shortcut for platform database - Data that is specific to the platform and customer defined configuration
        private Hashtable m_platformDatabase;
        /// <summary>
        /// Allows measurements to display warning messages to the user.  This reference is populated in the OPC() method.  
        /// </summary>    
        private IMessageService m_messageService;

        // Declaration for Setup Assistant class
        private SetupAssistant m_setupAssistantMac, m_setupAssistantZeroSpan;

        // Diag data acquisition
        private DiagAcqParamEventHandlers m_diagDataAcqEventHandlers;

        // Measurement mode - Spectrum (MAC), or zero span
        internal MeasMode m_measMode;

        // Even Handlers
        private EventHandler m_macCompletedEventHandler;
        /// <summary>
        /// These delegates are kept in fields so the same instances can be detached later. A fresh
        /// delegate would not match the one attached.
        /// </summary>
        private EventHandler m_demodCompletedEventHandler;
        private EventHandler m_partialUpdateEventHandler;
        private EventHandler m_avgCounterUpdatedEventHandler;
        private EventHandler m_onZeroSpanCompletedEventHandler;

        // Multi carrier - Delegate functions to get freq dependent limit. Based on global structure m_freqLimitList.
        private GetRelLimitDelegate m_GetRelLimitDel;
        /// <summary>
        /// The absolute limit counterpart of m_GetRelLimitDel.
        /// </summary>
        private GetAbsLimitDelegate m_GetAbsLimitDel;
        /// <summary>
        /// Separate relative limit lookups exist for multi-carrier, and for inner and outer
        /// carriers under adaptive limits. See m_isInnerArray.
        /// </summary>
        private GetRelLimitDelegate m_GetRelLimitDelForMC;
        private GetRelLimitDelegate m_GetRelLimitDelForMCForInnerAdaptive;
        private GetRelLimitDelegate m_GetRelLimitDelForMCForOuterAdaptive;


        // Array to hold MAC trace data without exceptions
        private double[] m_xArray;
        /// <summary>
        /// Pairs with m_xArray point for point, so both must hold the same number of elements.
        /// </summary>
        private double[] m_yArray;

        // Manages the measurement markers
        private OrfsMarkerDataHandler m_markerDataHandler;

        /// <summary>
        /// Creates the measurement of a GMSK or EDGE mode: its settings, their bindings, events and
        /// dependencies, and its MEASure/READ/FETCh results.
        /// </summary>
        public OrfsMeasurement(string name, IApplication parent, Xsa.Measurement.Core.IMeasConfig measConfig, MeasMode measMode)
            : base(name, parent, measConfig)
        {
            m_measMode = measMode;
            ScpiName = measMode == MeasMode.EDGE ? OrfsNameStrings.OrfsScpiNodeForEdge : OrfsNameStrings.OrfsScpiNodeForGmsk;
            DisplayName = "Output RF Spectrum";
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
            m_data = DataDictionary;
            m_platformDatabase = DataDictionary.SafeGet("PlatformDatabase") as Hashtable;
            m_markerDataHandler = new OrfsMarkerDataHandler(NUM_OF_MARKERS, DataDictionary);
            // The offset results grow with the offsets measured; the carrier results hold 16 + 10 values a carrier, for
            // up to 8 carriers.
            m_scpiIndex6 = new double[0];
            m_scpiIndex8 = new double[0];
            m_scpiIndex10 = new double[0];
            m_scpiIndex9 = new double[16 + 10 * 8];
            m_scpiIndex11 = new double[16 + 10 * 8];
            // The offset tables (41 offsets, a column for the extended and one for the standard list): the GSM
            // modulation offsets and the switching offsets, the carrier first; the multi-carrier tables take the same.
            m_modOffsetFrequencyTable = OffsetTable(0, 100e3, 200e3, 250e3, 400e3, 600e3, 800e3, 1000e3, 1200e3, 1400e3, 1600e3, 1800e3, 3000e3, 6000e3);
            m_transOffsetFrequencyTable = OffsetTable(0, 400e3, 600e3, 1200e3, 1800e3);
            m_modOffsetFrequencyTableForMcWithMultipleCarriers = m_modOffsetFrequencyTable;
            m_modOffsetFrequencyTableForMcWithOneCarrier = m_modOffsetFrequencyTable;
            m_modOffsetFrequencyTableForMCBTS_NonContiguous = m_modOffsetFrequencyTable;
            ConstructLimitTable(out m_SpecTable);
            ConstructOffsetElements(out m_ModOffsetElements, out m_TransOffsetElements);
            CreateDataObjects();
            InitializeDataObject();
            _measReadFetch = new MeasReadFetch(ScpiName, NUM_OF_SCPI_TRACES, true, new MeasReadFetch.ListValueQueryDelagate(UpdateMeasReadFetchData));
            Initialize();
        }

        static double[,] OffsetTable(params double[] offsets)
        {
            double[,] table = new double[41, 2];
            for (int i = 0; i < offsets.Length; i++)
            {
                table[i, 0] = offsets[i];
                table[i, 1] = offsets[i];
            }
            return table;
        }

        protected override void Initialize()
        {
            base.Initialize();
            InitializeEvents();
            InitializeDependencyResolver();
        }

        /// <summary>
        /// These references are kept so the same handler objects stay reachable for the
        /// measurement's lifetime.
        /// </summary>
        PreselectorParamEvents _preselectorEvents;
        TriggerParamEvents _triggerParamEvents;

        #region Parameters

        // Radio Band setting, used by the adapter.
        private IEnumParameter m_radioBand;

        // Radio Device setting, used by the adapter.
        private IEnumParameter<RadioDevice> m_radioDevice;

        // BTS Type setting, used by the adapter for BSS and MAC
        IEnumParameter m_btsType;

        // Freq hopping setting, used by the adapter for validation.
        IBooleanParameter m_freqHoppingOn;

        // Carrier parameter, used by the adapter for validation
        IEnumParameter m_carrier;

        // Declare Power Control Level
        private IIntParameter m_pwrCtrlLvl;
        // Declare Power Control Level state
        private IBooleanParameter m_pwrCtrlLvlStateAutorange;
        // Declare Burst Align setting
        private IEnumParameter m_burstAlign;
        // Declare Carrier Bandpass Filter setting
        private IEnumParameter m_carrierBandpassFilter;
        // Declare RF Sync Delay setting
        private ITimeParameter m_rfSyncDelay;

        /// <summary>
        /// A relative threshold, in dB, used to find bursts.
        /// </summary>
        private IRelativeAmplitudeParameter m_burstSearchThreshold;

        // HSR Filter parameters
        private IEnumParameter m_hsrPulseShapeFilter;
        /// <summary>
        /// The normal-rate pulse shape filter. With a user-defined filter, its coefficients come
        /// from m_udefCoeffsNsrList.
        /// </summary>
        private IEnumParameter m_nsrPulseShapeFilter;
        private IListParameter m_udefCoeffsNsrList;


        // Modulation Scheme parameter
        private IEnumParameter m_modScheme;
        /// <summary>
        /// When this is true, the scheme is chosen automatically and m_modScheme is not applied as
        /// set.
        /// </summary>
        private IBooleanParameter m_modSchemeAuto;

        // HSR Modulation Scheme parameter
        private IEnumParameter m_modSchemeHsr;
        /// <summary>
        /// The auto flag for the HSR scheme, kept separate from the normal-rate auto flag.
        /// </summary>
        private IBooleanParameter m_modSchemeHsrAuto;

        /// <summary>
        /// Works together with m_aqpskAutoDet to choose how AQPSK is detected.
        /// </summary>
        private IEnumParameter m_manualMethod;
        private IEnumParameter m_aqpskAutoDet;

        // Noise Floor Extension
        IOnOffParameter m_noiseFloorExtension;

        // Defines RF channel for BSS measurements
        private IIntParameter m_arfcn;

        // Declare Center Frequency for Spectrum
        private IFrequencyParameter m_centerFreq;
        // Declare Span for Spectrum
        private IFrequencyParameter m_span;

        // Declare Slot Number
        private IIntParameter m_timeSlot;
        /// <summary>
        /// When this is off, the time slot number is not applied.
        /// </summary>
        private IBooleanParameter m_timeSlotStateOn;

        // Declare standard burst type
        private IEnumParameter m_burstType;

        // Declare TSC
        IIntParameter m_tsc;
        /// <summary>
        /// Holds the TSC found in the signal. m_tsc is the configured one, and m_tscStateAutoDet
        /// decides which of the two applies.
        /// </summary>
        IIntParameter m_detectedTsc;
        IBooleanParameter m_tscStateAutoDet;

        // MS BMT Frequency Array
        IDoubleParameterArray m_bmtFrequencyArray;

        // Declare central carrier to carrier interval
        IFrequencyParameterArray m_carrierIntervalArray;

        // Swept frequency start
        IFrequencyParameter m_sweptStartFrequency;

        // Electronic attenuator value
        private IRelativeAmplitudeParameter m_elecAtten;


        // Electronic attenuator value (used to report to measApi)
        private IDoubleParameter m_autoCalcElecAtten;

        // Electronic attenutor state
        private IBooleanParameter m_elecAttenOn;

        // Mechanical attenuator value
        private IRelativeAmplitudeParameter m_mechAtten;

        // Mechanical attenuator value (used to report to measApi)
        private IDoubleParameter m_autoCalcMechAtten;

        // Mechanical attenuator value
        private IBooleanParameter m_mechAttenAuto;

        // Mechanical attenuator step size
        private IRelativeAmplitudeParameter m_mechAttenStep;

        // Mechanical attenuator step size (enumerated indexes)
        private IEnumParameter m_mechAttenStepEnum;

        // RF input range
        private IBooleanParameter m_rfInputRange;

        // Total attenuator setting
        private IRelativeAmplitudeParameter m_totalAtten;

        // Optimal Gain
        private IDoubleParameter m_FeGain;
        // FE Gain Mode
        private IEnumParameter m_FeGainMode;
        // Amount of autoranging mop
        private AutoFeGain m_AutoFeGainMop;
        // Autorange results
        AutoFeGain.AutoRangeResults m_AutoRangeResults;

        // MPA Adapter Preamp Indicatior
        private IBooleanParameter m_MPAdapterPreamp;
        // Optimum Atten Min Clip
        private IEnumParameter m_optAttenMinClip;
        // Adjust Atten before Preselector Adjust
        private IEnumParameter m_preAdjustAtten;
        // Electric Atten Availability Status
        private IBooleanParameter m_elecAttenAvailable;
        // Auto Atten Forced (Overrided)
        private IBooleanParameter m_enforceAutoAtten;
        // Electric Atten Bypass if Total Atten < 8 dB (no E-Atten to avoid DANL hit, etc.)
        private IBooleanParameter m_elecAttBypass;
        // PMR (either entered under AMPD->MsFrmt->MsCustom or downlinked from BSS)
        private IRelativeAmplitudeParameter m_peakToMeanRatio;
        // Enable/disable autoranging
        private IBooleanParameter m_isAutoRangingEnabled;
        // Amount of autoattenuation mop
        private AutoAttenuator m_autoAttenMop;
        // Set of results from auto attenuator mop
        AutoAttenuator.AttenAndMaxPowerValueResult m_attenAndMaxPower;

        // Amount of autoranging mop
        private AutoPowerRanging m_AutoPowerRangingMop;
        // Declare temp holder for peak power from amplitude if needed
        private IDoubleParameter m_peakPowerHolder;
        // Declare Internal preamp parameter for spectrum
        protected IBooleanParameter m_internalPreamp;
        // Declare Internal preamp parameter for spectrum
        protected IEnumParameter m_internalPreampBand;

        // PreselectorAdjutst parameter
        private IFrequencyParameter m_preselAdjust;

        // RefOscSrc parameter
        private IEnumParameter m_refOscSrc;

        // RefFreq parameter
        private IFrequencyParameter m_refFreq;

        // RF Signal Input
        private IEnumParameter m_rfSignalInput;

        // Input Coupling
        private IEnumParameter m_inputCoupling;

        // Declare Gain setting for Spectrum
        private IBooleanParameter m_ifGainAuto;

        // Internal Gain setting
        private IBooleanParameter m_ifGainState;

        // Declare settings view parameter
        private IEnumParameter m_viewSelection;
        /// <summary>
        /// The view as a number, alongside the enum view selection.
        /// </summary>
        private IIntParameter m_viewNumSelection;

        // Declare view parameters for RF Envelope and Spectrum Measurement views
        // Declare RF signal power reference level for RF Envelope
        IDoubleParameter m_xRefValueRfEnv;
        // Declare RF signal power reference level for Spectrum
        IDoubleParameter m_xRefValueSpectrum;

        // Declare the reference level offset for horizontal axis for RF Envelope
        IDoubleParameter m_xScalePerDivRfEnv;
        // Declare the reference level offset for horizontal axis for Spectrum
        IDoubleParameter m_xScalePerDivSpectrum;

        // Declare the Horizontal reference by position_center, right or left for RF Envelope
        IEnumParameter m_xRefPosRfEnv;
        // Declare the Horizontal reference by position_center, right or left for Spectrum
        IEnumParameter m_xRefPosSpectrum;
        // Declare the auto scale switch for horiozontal axis
        IBooleanParameter m_xAutoScaleRfEnv;
        // Declare the auto scale switch for Spectrum horiozontal axis
        IBooleanParameter m_xAutoScaleSpectrum;

        // Declare vertical reference parameters for RF Envelope and Spectrum Measurement views
        // Declare amplitude reference level for RF Envelope
        IDoubleParameter m_yRefValueRfEnv;
        // Declare amplitude reference level for Spectrum
        IDoubleParameter m_yRefValueSpectrum;

        // Declare scale per division for amplitude for RF Envelope
        IDoubleParameter m_yScalePerDivRfEnv;
        // Declare scale per division for amplitude for Spectrum
        IDoubleParameter m_yScalePerDivSpectrum;

        // Declare the Vertical reference by position top, bottom or center for RF Envelope
        IEnumParameter m_yRefPosRfEnv;
        // Declare the Vertical reference by position for spectrum
        IEnumParameter m_yRefPosSpectrum;
        // Declare the auot scale switch for vertical axis
        IBooleanParameter m_yAutoScaleRfEnv;
        // Declare the auot scale switch for vertical axis
        IBooleanParameter m_yAutoScaleSpectrum;

        // Declare the number of points of 0-SPAN swept mode measurement
        IIntParameter m_dtdSweptPoints;

        // Declare the averaging method setting parameter
        IEnumParameter m_vbwAvgType;

        // is VBW Averaging Type Auto parameter
        IBooleanParameter m_vbwAvgTypeAuto;

        // VBW averaging method selections
        IEnumParameter m_modAvgMethodTypeLogBts;
        /// <summary>
        /// Separate averaging method choices for BTS and MS in log averaging.
        /// </summary>
        IEnumParameter m_modAvgMethodTypeLogMs;

        // Gate delay
        ITimeParameter m_gateDelay;

        // Gate length
        ITimeParameter m_gateLength;


        /// <summary>
        /// Determines the way the 89600 analyzer controls the gate length, either specanConstrain or gatingConstrain.
        /// </summary>
        IEnumParameter m_gateControl;


        //  GATE source selection trigger or periodic timer                                   
        IEnumParameter m_gateSource;

        // Gate polarity selection gate high/low
        IEnumParameter m_gatePolarity;

        // Readonly gate delay value from reference UI
        ITimeParameter m_gateDelayReferenceUI;

        // Readonly gate minimum value for fast gating
        ITimeParameter m_gateMinFastUI;

        // Declare res-bw setting
        private IFrequencyParameter m_resBw;
        // Declare res-bw setting
        private IBooleanParameter m_resBwAuto;

        // Declare Video band width
        private IFrequencyParameter m_videoBw;
        /// <summary>
        /// When this is true, the video bandwidth follows the VBW/RBW ratio and is not set
        /// directly.
        /// </summary>
        private IBooleanParameter m_videoBwAuto;

        // vbw/rbw ratio
        private IDoubleParameter m_vbwRbwRatio;
        // VBW / RBW Auto Ratio
        private IBooleanParameter m_vbwRbwRatioAuto;

        //declare parameter for averaging  
        private IIntParameter m_orfsAverageBursts;
        /// <summary>
        /// Averaging runs only while this is on. m_orfsAverageBursts sets the count and
        /// m_orfsAveragePercentage tracks progress.
        /// </summary>
        private IBooleanParameter m_orfsAverageState;
        private IDoubleParameter m_orfsAveragePercentage;

        /// <summary>
        /// Selects ORFS vs Tx Band Spurs.
        /// </summary>
        private IEnumParameter m_measType;

        /// <summary>
        /// Optimized MAC bypasses post-processing, uses a lower trigger
        /// threshold, and lowers the guard factor for Rref calculation.
        /// Standard (ORFS) is the complete IS-136 measurement.
        /// </summary>
        private IEnumParameter m_measMethod;

        /// <summary>
        /// Quasi-Optimized uses standard measurement operation with some
        /// modifications. Total measurement time is lower than Standard
        /// because there is no waiting for MAC to go to 60% bars.
        /// Standard is as defined in the IS-136 Spec.
        /// Custom allows user defined ORFS measurement offsets and limits.
        /// </summary>
        private IEnumParameter m_modMethod;

        /// <summary>
        /// Selects which list of offsets a multi-offset run uses.
        /// </summary>
        private IEnumParameter m_multiOffsetFreqList;


        /// <summary>
        /// The one offset used when only a single offset is measured.
        /// </summary>
        private IFrequencyParameter m_singleOffsetFreq;


        // Optimization :  Use Wideband Noise for Tx-band Spur search offset defined 
        // as stop offset in the spec for measuring spur
        // (BW = 50MHz for SpecAn, BW = 100Mhz for VSA)
        //
        private IBooleanParameter m_widebandNoise;

        #region Unsupported Optimization Parameters
            private IBooleanParameter m_fastAverage;
            private IBooleanParameter m_fastPeakDet;
        #endregion


        /// <summary>
        /// The trigger source. The periodic timer sync source below applies when the periodic timer
        /// is used.
        /// </summary>
        private IEnumParameter<TriggerSource> m_triggerSource;
        private IEnumParameter m_periodicTimerSyncSource;


        // Carrier For Swept Modulation - RBW
        private IFrequencyParameter m_modCarrierRbw;
        /// <summary>
        /// When this is true, the carrier RBW for swept modulation is chosen automatically.
        /// </summary>
        private IBooleanParameter m_modCarrierRbwAuto;

        // Close Offset For Swept Modulation - RBW
        private IFrequencyParameter m_modCloseOffsetRbw;

        // Far Offset For Swept Modulation - RBW
        private IFrequencyParameter m_modFarOffsetRbw;

        // Far2 Offset For Swept Modulation - RBW
        private IFrequencyParameter m_modFar2OffsetRbw;

        // Carrier For Transient - RBW
        private IFrequencyParameter m_transCarrierRbw;

        // Close Offset For Transient - RBW
        private IFrequencyParameter m_transCloseOffsetRbw;

        // Far Offset For Transient - RBW
        private IFrequencyParameter m_transFarOffsetRbw;

        // Tx Band Extension of Multi-Carrier Measurement
        private IFrequencyParameter m_txBandExtensionForMC;

        // Center Frequency Offset For Mod Custom
        private IFrequencyParameter m_centerFrequencyOffset;

        /// <summary>
        /// The phase noise option as an integer.
        /// </summary>
        private IIntParameter m_phaseNoiseOption;
        /// <summary>
        /// Virtual span  =  +/- width around center frequency in trace.  Equal to 20 (m_CustomMeasurementOffsetFreq.Value + 2 * m_ModRbw.Value).
        /// </summary>
        private IFrequencyParameter m_virtualSpan;

        #region m_customModOffsetFreq
        /// <summary>
        /// Hold the array of Customized Offset Frequency
        /// </summary>
        private IFrequencyParameter m_customModOffsetFreq;
        /// <summary>
        /// Together with m_customModOffsetFreq, this gives the resolution bandwidth and limits of a
        /// single custom modulation offset.
        /// </summary>
        private IFrequencyParameter m_customModResBw;
        private IRelativeAmplitudeParameter m_customModRelLimit;
        private IRelativeAmplitudeParameter m_customModAbsLimit;
        #endregion


        #region m_customTransOffsetFreq
        /// <summary>
        /// Hold the array of Customized Offset Frequency
        /// </summary>
        private IFrequencyParameter m_customTransOffsetFreq;
        /// <summary>
        /// The transient counterpart of the custom modulation offset fields.
        /// </summary>
        private IFrequencyParameter m_customTransResBw;
        private IRelativeAmplitudeParameter m_customTransRelLimit;
        private IRelativeAmplitudeParameter m_customTransAbsLimit;
        #endregion


        /// <summary>
        /// The custom lists run in parallel: entry i of each list describes the same offset.
        /// Inserting into one list without the others misaligns every later offset.
        /// </summary>
        private IListParameter m_customModFreqList;
        private IListParameter m_customModStateList;
        private IListParameter m_customModResBwList;
        private IListParameter m_customModRelLimList;
        private IListParameter m_customModAbsLimList;
        private IListParameter m_customModApplyLimList;
        private IListParameter m_customTransFreqList;
        private IListParameter m_customTransStateList;
        private IListParameter m_customTransResBwList;
        private IListParameter m_customTransRelLimList;
        private IListParameter m_customTransAbsLimList;
        private IListParameter m_customTransApplyLimList;

        /// <summary>
        /// Carrier reference power averaging has its own count and on/off state, separate from the
        /// offset averaging.
        /// </summary>
        private IIntParameter m_refPowerAverage;
        private IBooleanParameter m_refPowerAverageState;
        private IEnumParameter m_modAverageMethod;
        private IEnumParameter m_transAverageMethod;
        /// <summary>
        /// Offset frequencies at or above this value use the zero-span time-domain path.
        /// </summary>
        private IFrequencyParameter m_minFreqUsingDtd;
        /// <summary>
        /// The transient capture length, as an integer.
        /// </summary>
        private IIntParameter m_transCaptureTime;

        // Burst sync type
        private IEnumParameter m_burstSyncType;
        // t0 detect
        private IEnumParameter m_t0Detect;

        // Number of offsets for Mod and Trans measurements
        private IIntParameter m_numModOffsets;


        // Number of offsets for Mod and Trans measurements
        private IIntParameter m_numTransOffsets;
        // Offset Frequency From Ref Carrier
        // Offset's carrier to ref carrier distance
        // used by IS-136 BTS ORFS routines.
        private IFrequencyParameter m_offsetFreqFromRef;


        // Modulation Offset Frequency
        private IFrequencyParameterArray m_modOffsetFrequency;

        // Modulation Offset Frequency RBW
        private IFrequencyParameterArray m_modOffsetRbw;

        // Modulation Offset Carrier RBW
        private IFrequencyParameterArray m_modCarrRbw;

        // Modulation Offset Upper Carrier RBW
        private IFrequencyParameterArray m_modUpperCarrRbw;

        /// <summary>
        /// One flag per offset, true when that offset's lower and upper carrier RBWs differ.
        /// </summary>
        private IBooleanParameterArray m_isCarrRbwDifferent;
    
        // Modulation Offset Target RBW
        IEnumParameterArray m_modOffsetRbwTarget;

        // Whether Modulation Offset is Exception
        private IBooleanParameterArray m_isModOffsetException;

        // Whether Modulation Upper Offset is Exception
        private IBooleanParameterArray m_isModOffsetUpperException;

        // Modulation Offset Exception Mode
        private IIntParameterArray m_modOffsetExceptionMode;

        // Modulation Upper Offset Exception Mode
        private IIntParameterArray m_modOffsetUpperExceptionMode;

        // Transient Offset Frequency
        private IFrequencyParameterArray m_transOffsetFrequency;

        // Transient Offset Frequency RBW
        private IFrequencyParameterArray m_transOffsetRbw;


        // Reference Carrier Frequency Array
        private IFrequencyParameterArray m_refCarrierFreqArray;


        // Intermodulation Frequency
        private IFrequencyParameterArray m_interModFreqArray;


        // Intermodulation Frequency Second Order
        private IFrequencyParameterArray m_interMod3rdOrderFreqArray;


        // Intermodulation Frequency Third Order
        private IFrequencyParameterArray m_interMod5thOrderFreqArray;


        // m_customExceptionBandList / m_exceptionLowerFreqArray / m_exceptionUpperFreqArray / m_exceptionLowerFreqBandModeArray / m_exceptionUpperFreqBandModeArray / 
        // are not used in the engine.
        // These are stored as SCPI Param#9 and used for the results() SCPI command.  Newly inserted items at the end in the list and accommodated with the exception list in MTA.
        // Values are copied onto m_exceptionLowerFreqArrayForAdaptive / m_exceptionUpperFreqArrayForAdaptive / m_exceptionLowerFreqBandModeArrayForAdaptive / m_exceptionUpperFreqBandModeArrayForAdaptive.
        // Don't delete these even not being used by engine.

        // Exception Band Range Low Frequency
        private IFrequencyParameterArray m_exceptionLowerFreqArray;
        // Exception Band Range High Frequency
        private IFrequencyParameterArray m_exceptionUpperFreqArray;
        // Exception Band Frequency Range Low Carrier Mode.
        // "exceptCenter", "exceptSqDn", "notUsed"
        private IIntParameterArray m_exceptionLowerFreqBandModeArray;
        // Exception Band Frequency Range Up Carrier Mode.
        // "exceptCenter", "exceptSqUp", "notUsed"
        private IIntParameterArray m_exceptionUpperFreqBandModeArray;
        /// <summary>
        /// The adaptive arrays receive copies of the exception band arrays above, so the engine
        /// works from these and not from the SCPI-facing originals.
        /// </summary>
        private IFrequencyParameterArray m_exceptionLowerFreqArrayForAdaptive;
        private IFrequencyParameterArray m_exceptionUpperFreqArrayForAdaptive;
        private IIntParameterArray m_exceptionLowerFreqBandModeArrayForAdaptive;
        private IIntParameterArray m_exceptionUpperFreqBandModeArrayForAdaptive;


        // m_customExceptionBandList
        // Exception Band Frequency List used in maintask and SCPI setup/msetAdjust
        // Format : <Low Freq>,<High Freq>,<Low Mode>,<High mode>,<Low Freq>,...
        //    Low Freq/High Freq : Exception band freq range. double in Hz.
        //    Low Mode/High Mode : 
        //             "exceptCenter"(0): Don't consider this boundary frequnecy as exception edge. Just consider as the exception band center.
        //             "exceptSqDn(1)"  : consider lower bountary of this fequency region Squelch band.
        //             "exceptSqUp(2)"  : consider upper bountary of this fequency region Squelch band.
        //             "notUsed(3)"     : Do not consider here. This is set when user just defines single boundary freq. But not them both.
        //    example : <9.765E008>,<9.865E008>,<0> then just stretch the limit table but do not make exceptions.
        //              <9.765E008>,<9.865E008>,<1>,<2> then make limit exception around this band. It is depends on <Low Mode> / <high Mode> setting.
        //              <9.765E008>,<9.865E008>,<3>,<2> then only Far2 band around <9.865E008> will be exception.
        //              <9.765E008>,<9.865E008>,<1>,<3> then only Far2 band around <9.865E008> will be exception.
        //              
        // Caution; This list and Ne-sted List classes has one-to-one correspondence. But not.
        //          You need to be carefull while changing this array definition. Look V_ORFS_EXCEPTION_BAND_START 
        private IListParameter m_customExceptionBandList;

        // Number of Carriers
        private IIntParameter m_numOfCarriers;

        // Reference carrier
        private IIntParameter m_refCarrier;

        // Carrier power present array
        private IEnumParameterArray m_carrierPwrPresentArray;


        // BTS class
        private IEnumParameter m_btsClass;


        // Carrier Frequency Allocation
        private IEnumParameter m_carrFreqAllocation;


        // Carrier Frequency Allocation BreakPoint
        private IIntParameter m_carrFreqAllocBreakPoint;


        // Carrier Frequency Allocation Separation
        private IFrequencyParameter m_carrFreqAllocSeparation;


        // Indicator for fetch data on demand scheme
        private IBooleanParameter m_isDataReady;

        // Partial update measurement results
        private IBooleanParameter m_partialUpdate;

        /// <summary>
        /// Flags that the horizontal reference needs refreshing.
        /// </summary>
        private IBooleanParameter m_xRefUpdate;

        /// <summary>
        /// Flags that the vertical reference needs refreshing.
        /// </summary>
        private IBooleanParameter m_yRefUpdate;


        /// <summary>
        /// Marker X in absolute units, as opposed to m_markerXArray.
        /// </summary>
        private IDoubleParameterArray m_markerAbsXArray;

        // Marker Y Position Array
        private IDoubleParameterArray m_markerYArray;

        // Marker X Position Array
        private IDoubleParameterArray m_markerXArray;

        // Marker X Position Index Array
        // (index of the result point)
        IDoubleParameterArray m_markerXIndexArray;

        // Marker State Array
        private IBooleanParameterArray m_markerStateArray;


        /// <summary>
        /// Per-marker type. This array, the trace, reference and state arrays all share one index,
        /// up to NUM_OF_MARKERS entries.
        /// </summary>
        private IEnumParameterArray m_markerTypeArray;


        /// <summary>
        /// The trace each marker is placed on.
        /// </summary>
        private IEnumParameterArray m_markerTraceArray;


        /// <summary>
        /// The marker each marker references, for relative readouts.
        /// </summary>
        private IIntParameterArray m_markerRefArray;


        /// <summary>
        /// When this is on, markers move together.
        /// </summary>
        private IBooleanParameter m_markerCoupling;


        /// <summary>
        /// Index of the marker that marker commands act on.
        /// </summary>
        private IIntParameter m_selectedMarker;


        /// <summary>
        /// Marker X held as time or frequency, depending on the view.
        /// </summary>
        private ITimeFreqParameterArray m_markerXArrayTimeFreq;

        // Trace Data. Two elements - 0: Trace1 and 1: Trace2
        SAListParameterArray<double> m_traceArray;

        /// <summary>
        /// The measured transmit power result.
        /// </summary>
        internal IAmplitudeParameter m_transmitPowerResult;
        /// <summary>
        /// A separate transmit power used for the power control level offset.
        /// </summary>
        internal IAmplitudeParameter m_txPowerForPcl; // PF_OFST and PL_OFST

        // Pass/Fail status for Modulation
        private IBooleanParameterArray m_passFailStatusMod;
        // Pass/Fail status for TransAPVT
        private IBooleanParameterArray m_passFailStatusTrans;
        // Pass/Fail status
        private IBooleanParameter m_passFailTotal;

        // Power reference carrier type (absolute, or carrier power)
        private IEnumParameter m_pwrRefCarrierType;

        // Modulation reference power value
        private IAmplitudeParameter m_modRefPower;

        // Auto update Modulation reference        
        private IBooleanParameter m_modRefPowerAuto;

        // Transient reference power value
        private IAmplitudeParameter m_transRefPower;

        // Auto update Modulation reference
        private IBooleanParameter m_transRefPowerAuto;

        // Transient reference power type (+tp or -tp)
        private IEnumParameter m_transRefPowerType;

        /// <summary>
        /// Enables limit exceptions in multi-carrier runs. The type and cut-off below refine how
        /// they apply.
        /// </summary>
        private IBooleanParameter m_multiCarrierLimitException;
        private IEnumParameter m_testLimitExceptionType;
        private IBooleanParameter m_multiCarrierLimitExceptionCutOff;


        /// <summary>
        /// A custom offset list that is limited in size.
        /// </summary>
        private IListParameter m_limitedCustomOffsetList;

        // Number of offset products per intermod frequency 1 - all up to third order, 3 - third order only, 5 - fifth order only
        private IIntParameter m_orderOfIntermodProducts;

        // How to calculate modulated reference power for non-contiguous spacing.
        // "modMethodNone" - (no change from default) contiguous carrier spacing, "modMethodLower"  - lower carrier bandwidth and power, "modMethodUpper"  - upper carrier bandwidth and power, or "modMethodAccumulate"    -  summed carrier bandwidths and powers.
        private IEnumParameter m_nonContiguousRegion;


        /// <summary>
        /// Measured power per carrier, indexed by carrier number.
        /// </summary>
        private IAmplitudeParameterArray m_carrPowerArray;


        /// <summary>
        /// Per-carrier modulation reference power. The maximum over active carriers is kept in
        /// m_modCarrRefPowerMax.
        /// </summary>
        private IAmplitudeParameterArray m_modCarrRefPowerArray;
        // Only use in 136/136N to support 300k measurement
        private IAmplitudeParameterArray m_modCarrRefPowerFor100kRbwArray;
        // Only use in 136/136N to support 300k measurement
        private IAmplitudeParameterArray m_modCarrRefPowerFor300kRbwArray;

        /// <summary>
        /// Per-carrier transient reference power. The maximum over active carriers is kept in
        /// m_transCarrRefPowerMax.
        /// </summary>
        private IAmplitudeParameterArray m_transCarrRefPowerArray;


        // Returns the max reference power value of m_modCarrRefPowerArray[activeCarrier].
        // Unit : dBm. Value range (-300, 100.0)
        private IAmplitudeParameter m_modCarrRefPowerMax;
        // Returns the max reference power value of m_transCarrRefPowerArray[activeCarrier].
        // Unit : dBm. Value range (-300, 100.0)
        private IAmplitudeParameter m_transCarrRefPowerMax;

        // Adjusted Reference Carrier
        private IIntParameter m_actualRefCarrier;

        // Adjusted Reference Carrier for transient
        private IIntParameter m_actualTransRefCarrier;

        // True if the reference carrier is same as the adjusted referece carrier
        private IBooleanParameter m_isActualRefCarrierValid;

        // True if the reference carrier for transient is same as the adjusted referece carrier
        private IBooleanParameter m_isActualTransRefCarrierValid;

        // Reference carrier frequency
        private IFrequencyParameter m_actualRefCarrFrequency;

        // Reference carrier frequency for transient
        private IFrequencyParameter m_actualTransRefCarrFrequency;


        // Carrier RBW For Swept Modulation
        private IFrequencyParameter m_modCarrRbwForSingleOffset;

        // Carrier RBW for Transient
        private IFrequencyParameter m_transCarrRbwForSingleOffset;


        // In Multi Offset Custom Measurement, lower relative results 
        private IRelativeAmplitudeParameterArray m_multiOffsetModLowerRelResults;
        // In Multi Offset Custom Measurement, lower absolute results 
        private IAmplitudeParameterArray m_multiOffsetModLowerAbsResults;
        // In Multi Offset Custom Measurement, lower delta results 
        private IRelativeAmplitudeParameterArray m_multiOffsetModLowerDeltaResults;
        // In Multi Offset Custom Measurement, lower delta results 
        private IBooleanParameterArray m_multiOffsetModLowerIsAbsAppliedResults;
        // In Multi Offset Custom Measurement, lower delta results 
        private IBooleanParameterArray m_multiOffsetModLowerIsRelAppliedResults;

        // In Multi Offset Custom Measurement, upper relative results 
        private IRelativeAmplitudeParameterArray m_multiOffsetModUpperRelResults;
        // In Multi Offset Custom Measurement, upper absolute results 
        private IAmplitudeParameterArray m_multiOffsetModUpperAbsResults;
        // In Multi Offset Custom Measurement, upper delta results 
        private IRelativeAmplitudeParameterArray m_multiOffsetModUpperDeltaResults;
        // In Multi Offset Custom Measurement, upper delta results 
        private IBooleanParameterArray m_multiOffsetModUpperIsAbsAppliedResults;
        // In Multi Offset Custom Measurement, upper delta results 
        private IBooleanParameterArray m_multiOffsetModUpperIsRelAppliedResults;


        // In Multi Offset Custom Measurement, lower relative results 
        private IRelativeAmplitudeParameterArray m_multiOffsetTransLowerRelResults;
        // In Multi Offset Custom Measurement, lower absolute results 
        private IAmplitudeParameterArray m_multiOffsetTransLowerAbsResults;
        // In Multi Offset Custom Measurement, lower delta results 
        private IRelativeAmplitudeParameterArray m_multiOffsetTransLowerDeltaResults;
        // In Multi Offset Custom Measurement, lower delta results 
        private IBooleanParameterArray m_multiOffsetTransLowerIsAbsAppliedResults;
        // In Multi Offset Custom Measurement, lower delta results 
        private IBooleanParameterArray m_multiOffsetTransLowerIsRelAppliedResults;

        // In Multi Offset Custom Measurement, upper relative results 
        private IRelativeAmplitudeParameterArray m_multiOffsetTransUpperRelResults;
        // In Multi Offset Custom Measurement, upper absolute results 
        private IAmplitudeParameterArray m_multiOffsetTransUpperAbsResults;
        // In Multi Offset Custom Measurement, upper delta results 
        private IRelativeAmplitudeParameterArray m_multiOffsetTransUpperDeltaResults;
        // In Multi Offset Custom Measurement, upper delta results 
        private IBooleanParameterArray m_multiOffsetTransUpperIsAbsAppliedResults;
        // In Multi Offset Custom Measurement, upper delta results 
        private IBooleanParameterArray m_multiOffsetTransUpperIsRelAppliedResults;


        // In Single Offset Custom Measurement in
        // MeasClass BTS
        private IDoubleParameterArray m_singleOffsetResults;

        // Actual sweep time
        private ITimeParameter m_actualSweepTime;

        // Modulation section
        private ITimeParameterArray m_modulationSection;

        /// <summary>
        /// The reference power for the single-offset result.
        /// </summary>
        IAmplitudeParameter m_singleOffsetReferencePower;


        /// <summary>
        /// Marks the single offset as an exception; m_singleOffsetExceptionMode gives the kind.
        /// </summary>
        private IBooleanParameter m_singleOffsetIsException;

        /// <summary>
        /// Uses the same mode codes as the exception point mode lists.
        /// </summary>
        private IIntParameter m_singleOffsetExceptionMode;

        // IRB. Single % and modulated reference power value
        IAmplitudeParameter m_sweptReferencePower;


        // IRB. Composite % and modulated reference power value
        IAmplitudeParameterArray m_sweptReferencePowerArray;


        // m_sweptReferencePower / m_sweptReferencePowerFor100kRbwArray / m_sweptReferencePowerFor300kRbwArray have the same meaning.
        // m_sweptReferencePowerFor100kRbwArray / m_sweptReferencePowerFor300kRbwArray may not be used according to the BTS standard.
        // To support IRB measurement, this parametre was added. It has to be fixed sooner or later, but...

        // IRB. Power value that total power which m_sweptReferencePowerArray has + power from 100kHz RBW.
        IAmplitudeParameterArray m_sweptReferencePowerFor100kRbwArray;


        // IRB. Power value that total power which m_sweptReferencePowerArray has + power from 300kHz RBW.
        IAmplitudeParameterArray m_sweptReferencePowerFor300kRbwArray;


        /// <summary>
        /// The peak power found in the swept measurement.
        /// </summary>
        IAmplitudeParameter m_sweptPeakPower;

        #region WorstSummary        
        // In Multi Offset Custom Measurement
        // Frequency that is measured with the worst marging
        private IFrequencyParameter m_worstFrequency;
        // Offset frequency that is measured with the worst marging
        private IFrequencyParameter m_worstOffsetFrequency;
        // Power that is measured with the worst marging
        private IAmplitudeParameter m_worstPower;
        // Power relative to limit that is measured with the worst marging
        private IRelativeAmplitudeParameter m_worstPowerRelativeToLimit;
        // Power relative to the reference power that is measured with the worst marging
        private IRelativeAmplitudeParameter m_worstPowerRelativeToReference;
        // carrier rbw for reference to create message to show results by 
        // scpi read() / command.
        // ex : "ModulatedPwr 30k; Far1Pwr 30k"  in the list of test summary measurement type
        private IFrequencyParameter m_carrRbwForWorst;
        // carrire power reference for message to show calculated deltas by 
        // scpi read() / command.
        // ex : "ModulatedPwr 45.302785; Far1Pwr 34.294850"  in the list of test summary measurement type
        private IAmplitudeParameter m_carrPwrForWorst;
        #endregion


        /// <summary>
        /// The count of valid entries in the lower exception start, stop and mode arrays. Entries
        /// past this count are not used.
        /// </summary>
        private IIntParameter m_numOfLowerExceptionPoints;

        // Lower Exception's StatePoint
        private IIntParameterArray m_exceptionLowerStartPoint;

        // Lower Exception's StopPoint
        private IIntParameterArray m_exceptionLowerStopPoint;

        // Lower Exception Point Mode List
        private IIntParameterArray m_exceptionLowerPointModeList;


        /// <summary>
        /// The count of valid entries in the upper exception start, stop and mode arrays.
        /// </summary>
        private IIntParameter m_numOfUpperExceptionPoints;

        // Upper Exception's StatePoint
        private IIntParameterArray m_exceptionUpperStartPoint;

        // Upper Exception's StopPoint
        private IIntParameterArray m_exceptionUpperStopPoint;

        // Upper Exception Point Mode List
        private IIntParameterArray m_exceptionUpperPointModeList;


        // In Multi Offset Custom Measurement, number of points that capture limit violation or amplitude tolerance error 
        // regardless of BTS class.
        // This range is considered as "limit exception" not the band-specific exceptions specified in 2.4.3.2 - The upper exceptions and lower 
        // exceptions are defined in Table 2-26 (except Not Applicable bands ).
        private IIntParameter m_numOfExceptionPointsForAdaptive;

        /// <summary>
        /// Counts points outside adaptive exceptions; compare MAX_NUM_OF_NON_EXCEPTIONS.
        /// </summary>
        private IIntParameter m_numOfNonExceptionPointsForAdaptive;

        // The number of dB by which the points within a given carrier before the edge satisfy the limit value
        private IRelativeAmplitudeParameterArray m_deltaBeforeArray;


        // The number of dB by which the points after the edge of the carrier satisfy the limit value
        private IRelativeAmplitudeParameterArray m_deltaAfterArray;


        // Boolean for multistate, BTS setup
        private IBooleanParameterArray m_limitTestResultsForAdaptive;


        /// <summary>
        /// Per band: absolute centre frequency, offset centre frequency and exception type. All
        /// three share one index.
        /// </summary>
        private IFrequencyParameterArray m_bandAbsCenterFreqArray;


        /// <summary>
        /// The band centre expressed as an offset from the reference carrier.
        /// </summary>
        private IFrequencyParameterArray m_bandOfstCenterFreqArray;


        /// <summary>
        /// The exception type per band.
        /// </summary>
        private IIntParameterArray m_bandExceptionTypeArray;


        // Boolean for inner/outer. 
        // 0:outer, 1:inner
        // m_isInnerArray.Value[carrierNumber] = true; inner. Otherwise Outer.
        private IBooleanParameterArray m_isInnerArray;


        /// <summary>
        /// The centre frequency of the reference carrier for each carrier entry.
        /// </summary>
        private IFrequencyParameterArray m_refCarrCenterFreqArray;

        /// <summary>
        /// Band information in the form the analysis engine uses.
        /// </summary>
        private BriroDor.MAC.Orfs.BandInfo[] m_bandInfoList;


        //  Array of frequency ranges where exceptions 
        //  and special limits occur.

        //  During initialization, the MeasClass application uses this structure
        //  to store an array of frequencies. Later, during processing, each carrier is
        //  examined to see if it's active, and if it is, the frequency associated with
        //  that carrier is written to this array. After all the active carriers have
        //  been examined, the analyzer can display the array of frequencies in the
        //  appropriate place in the Orfs Custom Modulation or Orfs Custom Transient
        //  dialog window.
        private BandExcepModeStruct[] m_freqExcepModeList;
        // Separate BandExcepModeStruct List for scpiIndex13
        private BandExcepModeStruct[] m_freqExcepModeListForScpiIndex13;


        // Limit table for multiple offset modulation method, BTS (14 individual offset frequencies for each specific 
        // base station carrier spacing (Mod Method = Standard))
        // m_multiOffsetModRelLimits, m_multiOffsetModAbsLimits, m_multiOffsetModLowerRelLimits, m_multiOffsetModLowerAbsLimits,
        // m_multiOffsetTransRelLimits, m_multiOffsetTransAbsLimits
        // They are updated in mainTask(). They are used in SCPI setup only.
        // We have to keep them always up-to-date as like limit decision criteria tables in the mainTask()
        IRelativeAmplitudeParameterArray m_multiOffsetModRelLimits;
        /// <summary>
        /// The absolute and lower-side counterparts of the multi-offset limit tables. Each is
        /// indexed by offset.
        /// </summary>
        IAmplitudeParameterArray m_multiOffsetModAbsLimits;
        IRelativeAmplitudeParameterArray m_multiOffsetModLowerRelLimits;
        IAmplitudeParameterArray m_multiOffsetModLowerAbsLimits;
        /// <summary>
        /// Transient limit tables, relative and absolute, per offset.
        /// </summary>
        IRelativeAmplitudeParameterArray m_multiOffsetTransRelLimits;
        IAmplitudeParameterArray m_multiOffsetTransAbsLimits;

        // Declare parameters for quadratic interpolation process (to converage the 
        // m_modOffsetFrequencyTable value to 10 kHz resolution)
        double m_alpha0;
        /// <summary>
        /// Coefficients of a quadratic, alpha0 plus alpha1 times x plus alpha2 times x squared. It
        /// is fitted to bring offset table values onto a 10 kHz grid.
        /// </summary>
        double m_alpha1;
        double m_alpha2;
        #endregion
    }
}
