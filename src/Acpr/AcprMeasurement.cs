/*
 * Sets up an adjacent channel power measurement and tears it down. The constructor runs a fixed
 * sequence. It picks channel-table and power-reference styles from the measurement mode and
 * installs a key rename table. It builds the maps that place each offset letter and side in the
 * inner and outer result arrays. It then sizes the carrier limits from a license check, registers
 * the mode parameter and creates members, trace holders and the engine. Dispose detaches the five
 * engine event handlers before disposing the engine and both acquisition objects, and nulls those
 * references whether or not it was called from a finalizer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Agilent.Common.MemoryManager;
using BriroDor.MAC;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Dsp;
using BriroDor.Graph.DrawEngine;
using BriroDor.Utils;
using Keysight.SA.Data;
using BriroDor.Measurements;
using BriroDor.Measurements.MeasurementOperation;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.Acpr
{
    public partial class AcprMeasurement : MeasurementBase, IAcprSpanCalculation, IAcpOuterOffsetSetupValueProvider, IAcpTraceAndNumericResults
    {
        internal const int c_NumberOfMarkers = 12;
        /// <summary>
        /// Takes the constructor's numberOfCarriers argument unchanged, so it can be lower than
        /// MAX_NUM_OF_CARRIERS when the license raises the maximum.
        /// </summary>
        public readonly int NUM_OF_CARRIERS;
        /// <summary>
        /// Set only in the constructor. It equals the argument unless the argument is 12, in which
        /// case the "ACP18Carriers" license check chooses 18 or 12.
        /// </summary>
        public readonly int MAX_NUM_OF_CARRIERS;
        protected const int c_MaxNumberOfCarriers12 = 12;
        private const int c_MaxNumberOfCarriers18 = 18;

        /// <summary>
        /// Lets Dispose return at once on a second call, so handlers are not removed twice and
        /// base.Dispose is not repeated.
        /// </summary>
        private bool _disposed = false;
        private bool _usePowerReferenceTypeEnum = false;
        /// <summary>
        /// Starts true and is cleared only for the measurement modes listed in the constructor's
        /// switch.
        /// </summary>
        private bool _channelParametersTableInLegacyMode = true;

        #region Members

        public AcprOffsetDepInfoAddHelper AcprOffsetDepInfoAddHelper => _acprOffsetDepInfoAddHelper;

        protected bool ChannelParametersTableInLegacyMode
        {
            get { return _channelParametersTableInLegacyMode; }
            set { _channelParametersTableInLegacyMode = value; }
        }

        public bool UsePowerReferenceTypeEnum
        {
            get { return _usePowerReferenceTypeEnum; }
            set { _usePowerReferenceTypeEnum = value; }
        }

        protected bool m_flagRestarted = false;
        protected MAC.Aclr m_acprEngine = null;
        protected SetupAssistant m_setupAssistant = null;
        /// <summary>
        /// Always set to MeasMode.SAMS in the constructor, whatever mode was passed in.
        /// </summary>
        protected MeasMode m_ampcorEnabledMeasMode;

        private double[] m_carrierSpacingArrayCopy;
        private double[] m_carrierMeasurementNoiseBandWidthArrayCopy;
        private bool[] m_carrierPowerPresentArrayCopy;
        private bool[] m_offsetFrequencyStateArrayCopy;
        protected double[] m_offsetFrequencyArrayCopy;
        protected double[] m_offsetIntegrationBandwidthArrayCopy;
        protected bool[] m_offsetMethodArrayCopy;
        private OffsetSideSelection[] m_offsetSideArrayCopy;
        /// <summary>
        /// Fields ending in ForInner form a second, parallel group alongside the outer-offset
        /// arrays above, with matching element types.
        /// </summary>
        private bool[] m_offsetFrequencyStateArrayCopyForInner;
        private double[] m_offsetFrequencyArrayCopyForInner;
        private double[] m_offsetIntegrationBandwidthArrayCopyForInner;
        private bool[] m_offsetMethodArrayCopyForInner;
        private OffsetSideSelection[] m_offsetSideArrayCopyForInner;
        protected double m_upperSideBaseFrequency;
        protected double m_lowerSideBaseFrequency;
        private PreselectorParamEvents _preselectorEvents;

        protected GateParamEvents m_gateParamEvents;
        protected IMessageService m_messageService;

        protected Hashtable m_platformDatabase;
        protected Hashtable m_GaussianNoiseBandwidthTable;
        protected Hashtable m_FlattopNoiseBandwidthTable;

        protected ParamGroupDiagAcq m_DiagDataAcqParamGroup;
        protected AcprRadioStandardDefaultSettings m_RadioStandardSettings;

        protected IBooleanParameter m_isAutoRangingEnabled;
        protected IMacSyncEngine m_commonIQAcq;
        protected IMacSyncEngine m_commonSweepAcq;
        #endregion Members

        #region Parameters

        protected IDoubleParameter m_peakPowerHolder;
        protected AutoAttenuator m_autoAttenMop;
        protected AutoPowerRanging m_autoPowerRangingMop;
        protected AcprMarkerDataHandler m_markerDataHandler;
        protected IEnumParameter m_radioStandard;
        
        IEnumParameter m_presetProfileWimaxOfdmaIeee802_16e2005;
        IEnumParameter m_presetProfileWimaxOfdmaWibro;

        protected ImmediateAction m_fullSpan;
        protected ImmediateAction m_lastSpan;
        protected IRelativeAmplitudeParameter m_mechAtten;
        protected IDoubleParameter m_autoCalcMechAtten;
        protected IBooleanParameter m_mechAttenAuto;
        protected IDoubleParameter m_autoCalcElecAtten;
        protected IRelativeAmplitudeParameter m_mechAttenStep;
        protected IEnumParameter m_mechAttenStepEnum;
        protected IBooleanParameter m_enforceAutoAtten;
        protected IRelativeAmplitudeParameter m_peakToMeanRatio;
        protected IEnumParameter m_optAttenMinClip;
        protected IBooleanParameter m_rfInputRange;
        protected IRelativeAmplitudeParameter m_FeGain;
        protected IEnumParameter m_FeGainMode;
        protected AutoFeGain m_AutoFeGainMop;
        protected AutoFeGain.AutoRangeResults m_AutoRangeResults;
        protected IBooleanParameter m_MPAdapterPreamp;
        protected IBooleanParameter m_barGraph;
        protected IBooleanParameter m_storedBarGraphState;
        protected IBooleanParameter m_detectorAuto;
        protected IEnumParameter m_detectorMode;
        protected IEnumParameterArray m_traceTypeArray;
        protected IEnumParameter m_filterType;
        protected IDoubleParameter m_VbwRbwRatio;
        protected IBooleanParameter m_VbwRbwRatioAuto;

        protected IEnumParameter<RadioDevice> m_deviceSelection;
        protected IIntParameter _radioDeviceIndex;

        protected IEnumParameter m_is97BandClass;
        protected IIntParameter m_presetNumOfCarriers;
        protected IEnumParameter m_measurementType;
        protected IBooleanParameter m_limitTest;

        protected IEnumParameter m_psdUnit;

        protected IIntParameterArray m_numberOfCarriers;
        protected IFrequencyParameterArray m_carrierFreqOffsetArray;
        protected IEnumParameterArray m_carrierFormatArray;
        protected IEnumParameterArray<PowerRefTypeStateFactory.PowerRefType> m_powerRefTypeArray;
        protected IIntParameterArray m_referenceCarrierArray;
        protected IBooleanParameterArray m_referenceCarrierModeArray;
        protected IFrequencyParameterArray m_referenceCarrierFrequencyArray;
        protected IBooleanParameterArray m_referenceCarrierFrequencyStateArray;

        protected ImmediateAction m_markerAllOff;
        protected ImmediateAction m_markerMax;
        protected ImmediateAction m_markerNextLower;
        protected ImmediateAction m_markerNextLeft;
        protected ImmediateAction m_markerNextRight;
        protected ImmediateAction m_markerPkToPk;
        protected ImmediateAction m_markerMin;
        protected IEnumParameter m_refOscSrc;
        protected IFrequencyParameter m_refFreq;
        protected IEnumParameter m_rfSignalInput;
        protected IEnumParameter m_inputCoupling;
        protected IRelativeAmplitudeParameter m_extGainPreamp;
        protected IRelativeAmplitudeParameter m_extGainMS;
        protected IRelativeAmplitudeParameter m_extGainBTS;
        protected IEnumParameter m_extGainValueSelection;

        protected IBooleanParameter m_limitTestResult;
        protected IBooleanParameter m_noisePowAcqNeeded;
        
        protected SAListParameterArray<float> m_resultTraceArray;
        protected SAListParameter<float> m_zeroSpanTrace;
        protected SAListParameter<float> m_zeroSpanSyncTrace;

        protected IEnumParameter m_offsetType;

        protected IBooleanParameter m_numOfCarriersChangedFlag;
        protected IBooleanParameter m_referenceCarrierModeChangedFlag;
        #endregion Parameters

        #region Results

        protected double[] m_absPowerResults;  // These 4 for power
        protected double[] m_averagedAbsResults;
        protected double[] m_relPowerResults;
        protected double[] m_averagedRelResults;
        protected double[] m_absPsdResults;    // These 2 for PSD
        protected double[] m_relPsdResults;
        protected double[] m_referencePowersInDbm;
        protected double[] m_referencePsdsInDbmPerHz;
        protected double[] m_referencePsdsInDbmPerMHz;

        protected double[] m_absPowerResultsForInner; // These 4 for inner offset power
        protected double[] m_averagedAbsResultsForInner;
        protected double[] m_relPowerResultsForInner;
        protected double[] m_averagedRelResultsForInner;
        protected double[] m_absPsdResultsForInner;    // These 2 for inner offset PSD
        protected double[] m_relPsdResultsForInner;

        protected double[] m_referencePowersInDbmForInner;
        protected double[] m_referencePsdsInDbmPerHzForInner;
        protected double[] m_referencePsdsInDbmPerMHzForInner;

        /// <summary>
        /// Created with the object, so it is non-null before the constructor body runs.
        /// </summary>
        protected AcpResultsHolder m_acpResultsHolder = new AcpResultsHolder();
        protected List<int> carrierOrderList = new List<int>();

        /// <summary>
        /// Each entry is itself a list of carrier indices, so one result slot can refer to several
        /// reference carriers.
        /// </summary>
        protected IList<IList<int>> ReferenceCarrierIndicesResults { get; set; }
        protected IList<IList<int>> ReferenceCarrierIndicesResultsForInner
        {
            get; set;
        }

        protected double m_referencePower;
        protected double m_totalCarrierPower;
        protected double m_totalCarrierPsd;
        protected double m_referenceCarrierPsd;

        public double ReferencePower
        {
            get { return m_referencePower; }
        }

        /// <summary>
        /// Starts false on every new instance.
        /// </summary>
        bool m_isScpiResultReady = false;
        #endregion Results

        #region NewParams

        protected IFrequencyParameterArray OffsetResBwArrayBS_Hw { get; set; }
        protected IFrequencyParameterArray OffsetResBwArrayMS_Hw { get; set; }
        protected IFrequencyParameter ResBwHw { get; set; }
        protected IEnumParameterArray OffsetFilterTypeArrayBS { get; set; }
        protected IEnumParameterArray OffsetFilterTypeArrayMS { get; set; }
        protected IEnumParameterArray OffsetFilterBwArrayBS { get; set; }
        protected IEnumParameterArray OffsetFilterBwArrayMS { get; set; }
        protected IListParameterArray OffsetSideListArray { get; set; }
        protected IEnumParameterArray OffsetSideArrayBS { get; set; }
        protected IEnumParameterArray OffsetSideArrayMS { get; set; }
        protected IListParameterArray OffsetMethodListArray { get; set; }
        protected IListParameterArray OffsetFilterAlphaListArray { get; set; }
        protected IDoubleParameterArray OffsetFilterAlphaArrayBS { get; set; }
        protected IDoubleParameterArray OffsetFilterAlphaArrayMS { get; set; }

        /// <summary>
        /// Calls GetDeviceSelectedObject on every read and stores nothing, so it always returns one
        /// of the BS or MS arrays as they are at that moment.
        /// </summary>
        protected IRelativeAmplitudeParameterArray OffsetPsdRelLimArray => GetDeviceSelectedObject(OffsetPsdRelLimArrayBS, OffsetPsdRelLimArrayMS);

        protected IRelativeAmplitudeParameterArray OffsetPsdRelLimArrayBS { get; set; }
        protected IRelativeAmplitudeParameterArray OffsetPsdRelLimArrayMS { get; set; }
        protected IEnumParameterArray<OffsetFreqDefineType> OffsetFreqDefineArray { get; set; }

        #endregion NewParams

        #region ResultTraces

        /// <summary>
        /// Holds TRACE_NUM entries. The constructor hands entry idx to TraceResults[idx], so both
        /// arrays must keep the same length.
        /// </summary>
        protected Agilent.Common.MemoryManager.ArraySegmentEx<float>[] m_traceArraySegment = new ArraySegmentEx<float>[TRACE_NUM];
        protected Agilent.Common.MemoryManager.ArraySegmentEx<float> m_zeroSpanTraceSegment = new ArraySegmentEx<float>();
        protected Agilent.Common.MemoryManager.ArraySegmentEx<float> m_zeroSpanSyncTraceSegment = new ArraySegmentEx<float>();
        #endregion ResultTraces

        /// <summary>
        /// Gives each offset letter its lower and upper inner result index. Combined with
        /// InnerResultIndexMap from CreateResultIndexMaps this leads from a letter to array slots,
        /// e.g. Offset.B gives OffsetBLower and OffsetBUpper, which map to slots 2 and 3.
        /// </summary>
        protected IDictionary<Offset, IndexPair<InnerResultIndex>> OffsetInnerResultIndexPairMap = new Dictionary<Offset, IndexPair<InnerResultIndex>>
        {
            { Offset.A, new IndexPair<InnerResultIndex> { Lower = InnerResultIndex.OffsetALower, Upper = InnerResultIndex.OffsetAUpper } },
            { Offset.B, new IndexPair<InnerResultIndex> { Lower = InnerResultIndex.OffsetBLower, Upper = InnerResultIndex.OffsetBUpper } },
            { Offset.C, new IndexPair<InnerResultIndex> { Lower = InnerResultIndex.OffsetCLower, Upper = InnerResultIndex.OffsetCUpper } },
            { Offset.D, new IndexPair<InnerResultIndex> { Lower = InnerResultIndex.OffsetDLower, Upper = InnerResultIndex.OffsetDUpper } },
            { Offset.E, new IndexPair<InnerResultIndex> { Lower = InnerResultIndex.OffsetELower, Upper = InnerResultIndex.OffsetEUpper } },
            { Offset.F, new IndexPair<InnerResultIndex> { Lower = InnerResultIndex.OffsetFLower, Upper = InnerResultIndex.OffsetFUpper } }
        };

        /// <summary>
        /// Outer counterpart of the inner pair map. With OuterResultIndexMap, Offset.B gives
        /// OffsetBLower and OffsetBUpper, which map to slots 4 and 8.
        /// </summary>
        protected IDictionary<Offset, IndexPair<OuterResultIndex>> OffsetOuterResultIndexPairMap = new Dictionary<Offset, IndexPair<OuterResultIndex>>
        {
            { Offset.A, new IndexPair<OuterResultIndex> { Lower = OuterResultIndex.OffsetALower, Upper = OuterResultIndex.OffsetAUpper } },
            { Offset.B, new IndexPair<OuterResultIndex> { Lower = OuterResultIndex.OffsetBLower, Upper = OuterResultIndex.OffsetBUpper } },
            { Offset.C, new IndexPair<OuterResultIndex> { Lower = OuterResultIndex.OffsetCLower, Upper = OuterResultIndex.OffsetCUpper } },
            { Offset.D, new IndexPair<OuterResultIndex> { Lower = OuterResultIndex.OffsetDLower, Upper = OuterResultIndex.OffsetDUpper } },
            { Offset.E, new IndexPair<OuterResultIndex> { Lower = OuterResultIndex.OffsetELower, Upper = OuterResultIndex.OffsetEUpper } },
            { Offset.F, new IndexPair<OuterResultIndex> { Lower = OuterResultIndex.OffsetFLower, Upper = OuterResultIndex.OffsetFUpper } }
        };

        #region Events/ProceduresConfiguration

        protected TriggerParamEvents _triggerParamEvents;

        protected EventHandler m_onIQCompletedEventHandler;
        private EventHandler m_newNoiseDataEventHandler;
        private EventHandler m_engineNewDataEventHandler;
        private EventHandler m_engineCompletedEventHandler;
        private EventHandler m_preExecuteCompletedEventHandler;
        private EventHandler m_zeroSpanCompletedEventHandler;

        protected EscMeasLocalParamEvents _escMeasLocalParamEvents;
        #endregion Events/ProceduresConfiguration

        /// <summary>
        /// Readonly, so it can only be assigned in the constructor. It is assigned after Initialize
        /// runs, so any read of AcprOffsetDepInfoAddHelper during construction before that point
        /// returns null.
        /// </summary>
        private readonly AcprOffsetDepInfoAddHelper _acprOffsetDepInfoAddHelper;
        private IDictionary<string, InnerResultIndex> _innerOffsetNameDictionary;
        /// <summary>
        /// Public mutable field that defaults to false; nothing in this class sets it.
        /// </summary>
        public bool UseFastPower = false;

        private ILicenseUtilWrapper _licenseUtil;
        private AcprOffsetCenterFrequencyCalculator _offsetFrequencyCalculator;
        private AcpOffsetChannelParameterSetter _acpOffsetChannelParameterSetter;


        /// <summary>
        /// Builds the measurement in a set order: mode flags, key table, index maps, result
        /// holders, carrier limits, mode parameter, InitializeComponent, CreateMembers, trace
        /// holders, Initialize, offset helper and finally marker handler registration.
        /// numberOfCarriers defaults to 12, which is the only value that triggers the license-based
        /// maximum.
        /// </summary>
        public AcprMeasurement(IApplication parent, IMeasConfig measConfig, MeasMode measMode, int numberOfCarriers = c_MaxNumberOfCarriers12)
            : base("ACP", parent, measConfig)
        {
            // SAMS, WCDMA, MSR, ZigBee and Vma switch to the non-legacy channel table and enum
            // power references. Every other mode keeps the field defaults of legacy true and enum
            // false.
            switch (measMode)
            {
                case MeasMode.SAMS:
                case MeasMode.WCDMA:
                case MeasMode.MSR:
                case (MeasMode.ZigBee):
                case MeasMode.Vma:
                    ChannelParametersTableInLegacyMode = false;
                    UsePowerReferenceTypeEnum = true;
                    break;
                default:
                    break;
            }

            // _keyNameChangedList is filled by its field initializer before this body runs, so the
            // table already holds the "AcpMarkerCoupling" to "CoupleMarkers" entry when assigned
            // here, ahead of the first DataDictionary.Add below.
            DataDictionary.KeyConversionTable = _keyNameChangedList;

            CreateResultIndexMaps();

            BarDataResult = new AcpResultBarDataCollectionHolder();
            ZeroSpanTrace = new ZeroSpanTraceHolder();

            MAX_NUM_OF_CARRIERS = numberOfCarriers;
            // Only the default of 12 is checked against the license. For example, with 12 and the
            // license present MAX becomes 18 while NUM stays 12. With an argument of 6, both stay
            // 6.
            if (numberOfCarriers == c_MaxNumberOfCarriers12)
            {

                if (LicenseUtil.IsFeatureLicensed("ACP18Carriers"))
                    MAX_NUM_OF_CARRIERS = c_MaxNumberOfCarriers18;
                else
                    MAX_NUM_OF_CARRIERS = c_MaxNumberOfCarriers12;
            }
            NUM_OF_CARRIERS = numberOfCarriers;
            // Default and current value are both the constructor's mode. The parameter is stored
            // under "MeasurementMode" so it sits in DataDictionary before InitializeComponent and
            // CreateMembers run.
            IEnumParameter<MeasMode> measModeParameter = new EnumParameter<MeasMode>(true, null);
            measModeParameter.Key = "MeasurementMode";
            measModeParameter.DefaultValue = measMode;
            measModeParameter.Value = measMode;
            measModeParameter.SaveRecallType = SaveRecallType.Default;
            DataDictionary.Add(measModeParameter.Key, measModeParameter);

            InitializeComponent();

            ScpiName = "ACPower";
            DisplayName = "ACP";
            HelpContext = 7075;
            
            // Create the user IO members and pass them to the engine
            CreateMembers();

            // Allocated after CreateMembers and filled one holder per m_traceArraySegment entry.
            // Each holder is given the segment at the same index.
            TraceResults = new XYPairResultTraceHolder[TRACE_NUM];

            // Create empty trace placeholders
            for (int idx = 0; idx < TRACE_NUM; ++idx)
            {
                TraceResults[idx] = new XYPairResultTraceHolder(m_traceArraySegment[idx]);
            }

            // Create the engine and pass in the local data accessors
            Initialize();

            m_ampcorEnabledMeasMode = MeasMode.SAMS;

            // Created only after Initialize, see the note on the backing field.
            _acprOffsetDepInfoAddHelper = new AcprOffsetDepInfoAddHelper();
            // Registers whatever m_markerDataHandler holds after all the setup calls above, under
            // the ICommonMarkerDataHandler key.
            InterfaceDictionary.Add(typeof(ICommonMarkerDataHandler), m_markerDataHandler);
        }

        /// <summary>
        /// Fills five lookup tables from result index enums to array slots, sides and offset
        /// letters. They are built before CreateMembers and Initialize, so code running in those
        /// calls can already use them.
        /// </summary>
        private void CreateResultIndexMaps()
        {
            // Lower offsets run outward-in from slot 0 (F) to slot 5 (A), and upper offsets run
            // inward-out from slot 7 (A) to slot 12 (F). No offset uses slot 6, so a 13-slot outer
            // array has one entry this map never names. Example: OffsetCUpper is at 9.
            OuterResultIndexMap = new Dictionary<OuterResultIndex, int>
            {
                { OuterResultIndex.OffsetFLower, 0 },
                { OuterResultIndex.OffsetELower, 1 },
                { OuterResultIndex.OffsetDLower, 2 },
                { OuterResultIndex.OffsetCLower, 3 },
                { OuterResultIndex.OffsetBLower, 4 },
                { OuterResultIndex.OffsetALower, 5 },
                { OuterResultIndex.OffsetAUpper, 7 },
                { OuterResultIndex.OffsetBUpper, 8 },
                { OuterResultIndex.OffsetCUpper, 9 },
                { OuterResultIndex.OffsetDUpper, 10 },
                { OuterResultIndex.OffsetEUpper, 11 },
                { OuterResultIndex.OffsetFUpper, 12 }
            };

            // In the outer table every Lower index is the Neg side and every Upper index is the
            // Pos side.
            OuterResultIndexOffsetSideMap = new Dictionary<OuterResultIndex, OffsetSideSelection>
            {
                { OuterResultIndex.OffsetALower, OffsetSideSelection.Neg },
                { OuterResultIndex.OffsetAUpper, OffsetSideSelection.Pos },
                { OuterResultIndex.OffsetBLower, OffsetSideSelection.Neg },
                { OuterResultIndex.OffsetBUpper, OffsetSideSelection.Pos },
                { OuterResultIndex.OffsetCLower, OffsetSideSelection.Neg },
                { OuterResultIndex.OffsetCUpper, OffsetSideSelection.Pos },
                { OuterResultIndex.OffsetDLower, OffsetSideSelection.Neg },
                { OuterResultIndex.OffsetDUpper, OffsetSideSelection.Pos },
                { OuterResultIndex.OffsetELower, OffsetSideSelection.Neg },
                { OuterResultIndex.OffsetEUpper, OffsetSideSelection.Pos },
                { OuterResultIndex.OffsetFLower, OffsetSideSelection.Neg },
                { OuterResultIndex.OffsetFUpper, OffsetSideSelection.Pos }
            };

            // Collapses both sides of an outer index to its letter, e.g. OffsetDLower and
            // OffsetDUpper both give Offset.D.
            OuterResultIndexOffsetMap = new Dictionary<OuterResultIndex, Offset>
            {
                { OuterResultIndex.OffsetALower, Offset.A },
                { OuterResultIndex.OffsetAUpper, Offset.A },
                { OuterResultIndex.OffsetBLower, Offset.B },
                { OuterResultIndex.OffsetBUpper, Offset.B },
                { OuterResultIndex.OffsetCLower, Offset.C },
                { OuterResultIndex.OffsetCUpper, Offset.C },
                { OuterResultIndex.OffsetDLower, Offset.D },
                { OuterResultIndex.OffsetDUpper, Offset.D },
                { OuterResultIndex.OffsetELower, Offset.E },
                { OuterResultIndex.OffsetEUpper, Offset.E },
                { OuterResultIndex.OffsetFLower, Offset.F },
                { OuterResultIndex.OffsetFUpper, Offset.F }
            };

            // Inner slots interleave sides, giving slot = 2 × letter position (A = 0) + 1 for
            // Upper. Example: C is position 2, so OffsetCUpper is 2 × 2 + 1 = 5, and F lower is
            // 10.
            InnerResultIndexMap = new Dictionary<InnerResultIndex, int>
            {
                { InnerResultIndex.OffsetALower, 0 },
                { InnerResultIndex.OffsetAUpper, 1 },
                { InnerResultIndex.OffsetBLower, 2 },
                { InnerResultIndex.OffsetBUpper, 3 },
                { InnerResultIndex.OffsetCLower, 4 },
                { InnerResultIndex.OffsetCUpper, 5 },
                { InnerResultIndex.OffsetDLower, 6 },
                { InnerResultIndex.OffsetDUpper, 7 },
                { InnerResultIndex.OffsetELower, 8 },
                { InnerResultIndex.OffsetEUpper, 9 },
                { InnerResultIndex.OffsetFLower, 10 },
                { InnerResultIndex.OffsetFUpper, 11 }
            };

            InnerResultIndexOffsetMap = new Dictionary<InnerResultIndex, Offset>
            {
                { InnerResultIndex.OffsetALower, Offset.A },
                { InnerResultIndex.OffsetAUpper, Offset.A },
                { InnerResultIndex.OffsetBLower, Offset.B },
                { InnerResultIndex.OffsetBUpper, Offset.B },
                { InnerResultIndex.OffsetCLower, Offset.C },
                { InnerResultIndex.OffsetCUpper, Offset.C },
                { InnerResultIndex.OffsetDLower, Offset.D },
                { InnerResultIndex.OffsetDUpper, Offset.D },
                { InnerResultIndex.OffsetELower, Offset.E },
                { InnerResultIndex.OffsetEUpper, Offset.E },
                { InnerResultIndex.OffsetFLower, Offset.F },
                { InnerResultIndex.OffsetFUpper, Offset.F }
            };

            // The inner table pairs sides the opposite way to the outer table: each Lower index is
            // Pos and each Upper index is Neg. Code that converts between inner and outer results
            // must use the matching table, not assume one convention.
            InnerResultIndexOffsetSideMap = new Dictionary<InnerResultIndex, OffsetSideSelection>
            {
                { InnerResultIndex.OffsetALower, OffsetSideSelection.Pos },
                { InnerResultIndex.OffsetAUpper, OffsetSideSelection.Neg },
                { InnerResultIndex.OffsetBLower, OffsetSideSelection.Pos },
                { InnerResultIndex.OffsetBUpper, OffsetSideSelection.Neg },
                { InnerResultIndex.OffsetCLower, OffsetSideSelection.Pos },
                { InnerResultIndex.OffsetCUpper, OffsetSideSelection.Neg },
                { InnerResultIndex.OffsetDLower, OffsetSideSelection.Pos },
                { InnerResultIndex.OffsetDUpper, OffsetSideSelection.Neg },
                { InnerResultIndex.OffsetELower, OffsetSideSelection.Pos },
                { InnerResultIndex.OffsetEUpper, OffsetSideSelection.Neg },
                { InnerResultIndex.OffsetFLower, OffsetSideSelection.Pos },
                { InnerResultIndex.OffsetFUpper, OffsetSideSelection.Neg }
            };
        }

        /// <summary>
        /// Maps an older data-dictionary key to its current name. It is assigned as
        /// DataDictionary.KeyConversionTable at the start of the constructor.
        /// </summary>
        private Dictionary<string, string> _keyNameChangedList = new Dictionary<string, string>
        {
            { "AcpMarkerCoupling", "CoupleMarkers" }
        };

        /// <summary>
        /// Managed cleanup runs only when disposing is true. The engine's five handlers are removed
        /// before the engine itself is disposed, so no engine event reaches this object during or
        /// after teardown. _disposed is set only after base.Dispose returns, so if base.Dispose
        /// throws, a later call runs the whole sequence again.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }
            if (disposing)
            {
                // Handlers are removed with the delegate fields saved earlier. Removing a delegate
                // that was never added, or a null one, does nothing in .NET events, so a partly
                // set up engine still detaches cleanly.
                if (m_acprEngine != null)
                {
                    m_acprEngine.NewNoiseData -= m_newNoiseDataEventHandler;
                    m_acprEngine.NewData -= m_engineNewDataEventHandler;
                    m_acprEngine.Completed -= m_engineCompletedEventHandler;
                    m_acprEngine.SyncTraceReady -= m_preExecuteCompletedEventHandler;
                    m_acprEngine.ZeroSpanTraceReady -= m_zeroSpanCompletedEventHandler;
                    m_acprEngine.Dispose();
                }
                if (m_commonIQAcq != null)
                {
                    m_commonIQAcq.Dispose();
                }

                if (m_commonSweepAcq != null)
                {
                    m_commonSweepAcq.Dispose();
                }
            }
            // Runs on both the disposing and the finalizer path, so these references are null
            // after any Dispose call even when the objects were not disposed here.
            m_acprEngine = null;
            m_commonIQAcq = null;
            m_commonSweepAcq = null;
            base.Dispose(disposing);
            _disposed = true;
        }
    }
}
