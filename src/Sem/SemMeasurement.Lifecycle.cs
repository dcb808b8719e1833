/*
 * Builds and tears down a spectrum emission mask measurement. The constructor creates the mode
 * parameter, state factories, data objects and parameter groups in a fixed order, then runs
 * Initialize and registers the result serializer. Initialize derives defaults from those
 * parameters: filter types for each offset, spans, sweep-point counts, the visible X-axis range
 * and marker step providers. PrepareResources and ReleaseResources bracket a run: they clear the
 * data-ready flag, empty the zero-span segments and switch the MAC measurement's Enabled flag.
 * Start recalculates the compensated gate length before the base start. Dispose detaches four
 * event handlers from the MAC measurement, then disposes it and both acquisition objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.BackusDsp;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Utils;
using Xsa.Measurement.Core;
using Agilent.TM.DeviceLib.SpectrumAcquisition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Keysight.SA.Data;
using Trigger = Agilent.TM.DeviceLib.SpectrumAcquisition.Trigger;


namespace BriroDor.Measurements.Sem
{
    /// <summary>
    /// SemMeasurement - inherits from MeasurementBase
    /// </summary>
    public partial class SemMeasurement : MeasurementBase
    {
        /// <summary>
        /// _keyNameChangedList - key is new key name, value is old key name
        /// </summary>
        Dictionary<string, string> _keyNameChangedList = new Dictionary<string, string>()
                                                                {
                                                                    // Marker
                                                                    {"SEM_MarkerAbsXArray","MarkerAbsX"},
                                                                    {"SEM_MarkerState","MarkerState"},
                                                                    {"SEM_MarkerType","MarkerTypeEnum"},
                                                                    {"SEM_SelectedMarker","SelectedMarker"},
                                                                    {"SEM_CoupleMarkers","CoupleMarkers"},
                                                                };

        /// <summary>
        /// Holds delta result traces for the measurement.
        /// </summary>
        protected DeltaTraceHolder m_resultTraceHolders = new DeltaTraceHolder();
        protected ArraySegmentEx<float>[] m_traceSegmentArray = new ArraySegmentEx<float>[4];

        /// <summary>
        /// Zero-span trace data. Its two float segments are emptied with Resize(0) in both
        /// PrepareResources and ReleaseResources, so each run starts with no zero-span points.
        /// </summary>
        private readonly ZeroSpanTraceHolder m_zeroSpanTraceHolder = new ZeroSpanTraceHolder();
        protected ArraySegmentEx<float> m_zeroSpanSyncTraceSegment = new ArraySegmentEx<float>();
        protected ArraySegmentEx<float> m_zeroSpanTraceSegment = new ArraySegmentEx<float>();

        private ArraySegmentEx<float>[] _allRegionArray = new ArraySegmentEx<float>[26];

        /// <summary>
        /// Parameter groups keyed by name. Initialize passes each value to DataCollector.Collect.
        /// Hashtable enumeration order is unspecified, so the groups must not depend on the order
        /// in which they are collected.
        /// </summary>
        protected Hashtable m_paramGroups = new Hashtable();
        /// <summary>
        /// Creates the SEM measurement
        /// </summary>
        /// <param name="app">current application instance</param>
        /// <param name="measConfig">AMeasConfig the measurement uses for irqreq and resreq</param>
        /// <param name="measMode">measurement mode</param>
        /// <param name="numberOfOffsets">Number of offsets</param>
        public SemMeasurement(IApplication app, IMeasConfig measConfig, MeasMode measMode, int numberOfOffsets = 6)
            : base("SEM", app, measConfig)
        {
            // The licensed substitution happens only when the count is exactly 6, whether the
            // caller passed 6 or left the default. For example, 6 with the license becomes
            // TOTAL_MARKER_NUM, while 5 stays 5 either way.
            if (numberOfOffsets == 6 && LicenseUtil.IsFeatureLicensed("LicenseZeroSpanDelayComp"))
            {
                numberOfOffsets = TOTAL_MARKER_NUM;
            }
            // NUM_OF_OFFSETS must be set before Initialize runs. Initialize loops over offsets
            // 0..NUM_OF_OFFSETS-1 for filter types, and over NUM_OF_OFFSETS+1 entries for sweep
            // points.
            NUM_OF_OFFSETS = numberOfOffsets;

            // SyncRoot is created here because ConstructMeasResult, called later in the
            // constructor, passes it to the serializer. Moving this line after that call would
            // give the serializer a null lock object.
            SyncRoot = new object();

            ScpiName = "SEMask";
            DisplayName = "Spectrum|Emission Mask";
            HelpContext = 9053;

            // Attach conversion table
            DataDictionary.KeyConversionTable = _keyNameChangedList;

            // The mode is saved with instrument state and defaults to SAMS, but it takes the
            // constructor's mode as its current value. Initialize reads this parameter's Value to
            // choose which filter-type helper to call.
            m_measMode = new EnumParameter<MeasMode>();
            m_measMode.Key = "MeasMode";
            m_measMode.SaveRecallType = SaveRecallType.InstrumentState;
            m_measMode.DefaultValue = MeasMode.SAMS;
            m_measMode.Value = measMode;

            // Keeps a plain copy of the constructor's mode alongside the parameter object.
            _measMode = measMode;

            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();

            // GUI Initialization
            // (automatically generated code)
            InitializeComponent();

            // Reads the platform database from the data dictionary and derives from it whether the
            // LO can sweep.
            _platformDatabase = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            _loCanSweep = PlatformUtils.LOCanSweep(_platformDatabase);

            // The state factory manager exists only for this block. It is disposed once the state
            // factories and global data objects have been created.
            using (StateFactoryManager stateFactoryManager = new StateFactoryManager(DataDictionary, ScpiExtender))
            {
                this.CreateStateFactories(stateFactoryManager);
                this.CreateMeasGlobalDataObjects(stateFactoryManager);
            }

            // Create Nested Groups
            CreateParameterGroups();
            // The order matters. Local and other data objects must exist before Initialize, which
            // looks up dictionary entries and the per-offset arrays. ConstructMeasResult comes
            // last.
            this.CreateMeasLocalDataObjects();
            this.CreateOtherDataObjects();
            // Initialize runs inside the constructor, so overrides in derived classes execute
            // before the derived constructor body runs.
            this.Initialize();
            this.ConstructMeasResult();

            // A virtual call from the constructor. An override in a derived class runs before that
            // class's own constructor body, so it must not rely on fields that body sets.
            this.SetAmpCorrEnabledMode();

            ((Dictionary<Type, object>)base.InterfaceDictionary).Add(typeof(ICommonMarkerDataHandler), m_markerDataHandler);


        }

        /// <summary>
        /// Allows the WFM/SHE thread Measurement to synchronize trace data ready 
        /// and tracedata consumed with the FP update thread.
        /// </summary>
        public object SyncRoot { get; private set; }

        /// <summary>
        /// Need to update the nonClipping parameters to get comprehensive list. 
        /// Parameters in this list will not be clipped.  
        /// </summary>
        public void AddNonClippingParameters(bool supportsExternalMixing)
        {
            // When external mixing is not supported, nothing is added. Otherwise "Span" is put on
            // the non-clipping list, so span values are not clipped to their limits.
            if (!supportsExternalMixing)
            {
                return;
            }

            ((ISaveRecallable)base.DataDictionary).NonClippingList.Add("Span");
        }

        /// <summary>
        /// serializer of measurement results
        /// </summary>
        protected virtual void ConstructMeasResult()
        {
            // The serializer shares SyncRoot with the measurement, so trace producers and the
            // result reader lock on the same object. It is virtual, so derived measurements can
            // register a different serializer.
            m_xsb = new SemMeasResultSerializer(SyncRoot, MeasResultKeys, (DataDictionary)DataDictionary, ParentApplication.ApplicationInfo.ScpiName,
                "SEM", this);

            DataSerializers.Add(DataContainerType.MeasurementResults, m_xsb);
        }

        /// <summary>
        /// Follows the dispose pattern. The _disposed guard makes repeat calls a no-op. Managed
        /// objects are disposed only when disposing is true. The references are nulled on both
        /// paths.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            //Don't cleanup again if you've already cleaned up
            if (_disposed)
            {
                // Already disposed, so just return to prevent calling below functions twice.
                return;
            }
            if (disposing) // Got here from Dispose
            {
                if (m_MacMeas != null)
                {
                    // The four handlers are detached before the MAC measurement is disposed, so
                    // later events from it no longer call into this object.
                    m_MacMeas.Completed -= m_macCompletedEventHandler;
                    m_MacMeas.PartialUpdate -= m_partialSpectrumUpdateEventHandler;

                    m_MacMeas.SyncTraceReady -= m_preExecuteCompletedEventHandler;
                    m_MacMeas.ZeroSpanTraceReady -= m_zeroSpanCompletedEventHandler;

                    m_MacMeas.Dispose();
                }

                // Each acquisition object is disposed only if it was created.
                if (m_commonIQAcq != null)
                {
                    m_commonIQAcq.Dispose();
                }

                if (m_commonSweepAcq != null)
                {
                    m_commonSweepAcq.Dispose();
                }
            }
            // After this point m_MacMeas is null. PrepareResources, ReleaseResources and anything
            // else that dereferences it would then throw.
            m_MacMeas = null;
            m_commonIQAcq = null;
            m_commonSweepAcq = null;

            base.Dispose(disposing);
            // The flag is set only after base.Dispose returns. If the base throws, a later call
            // will try the cleanup again.
            _disposed = true;
        }

        /// <summary>
        /// Prepares the resources of the measurement.
        /// </summary>
        public override void PrepareResources()
        {
            // Results are marked not ready before the base class prepares resources.
            m_isDataReady.Value = false;

            base.PrepareResources();

            // Enables the MAC measurement only after the base preparation. This requires m_MacMeas
            // to be non-null, which holds until Dispose.
            m_MacMeas.Enabled = true;

            m_zeroSpanTraceSegment.Resize(0);

            // Add for syncsweep changes
            m_zeroSpanSyncTraceSegment.Resize(0);

            // The dictionary result is cast to bool. If the unit parameter exists, its format
            // string becomes "{0:A4}" followed by the unit's ToString text. For example, if that
            // text is "dBm", the format is "{0:A4}dBm".
            if ((bool)DataDictionary.Contains("UnitConversionForYAxisUnit"))
            {
                var temp = DataDictionary.SafeGet<IAmplitudeParameter>("UnitConversionForYAxisUnit");
                temp.FormatString = "{0:A4}" + temp.AmplitudeUnit.ToString();
            }

            // Trigger parameter events are prepared last, after the MAC measurement is enabled and
            // the segments are emptied.
            _triggerParamEvents.PrepareResources();
        }

        public override void ReleaseResources()
        {
            // Release mirrors preparation: data is marked not ready, the base releases, then the
            // MAC measurement is disabled.
            m_isDataReady.Value = false;

            base.ReleaseResources();
            m_MacMeas.Enabled = false;

            m_zeroSpanTraceSegment.Resize(0);

            // Add for syncsweep changes
            m_zeroSpanSyncTraceSegment.Resize(0);

            // Reset internal setting alert status
            var depInfo = DependencyResolver.GetDependencyInfo(typeof(CompensatedGateLengthDepInfo));
            ((SemCompensatedGateLengthDepInfo)depInfo).ClearSettingAlert();
        }

        public override void Start()
        {
            // Looks up the same dependency info by its string name. The compensated gate length is
            // recalculated before base.Start, so the run starts from the current gate settings.
            SemCompensatedGateLengthDepInfo compemsatedLength = (SemCompensatedGateLengthDepInfo)DependencyResolver.GetDependencyInfo("CompensatedGateLengthDepInfo");
            compemsatedLength.CalculateCompensatedGateLength();
            base.Start();
        }

        // Set meas mode which is using for getAmplitudeCorrectionForScalarMarker
        protected virtual void SetAmpCorrEnabledMode()
        {
            // Fixes the mode used for scalar marker amplitude correction to SAMS. Derived
            // measurements can override this.
            m_ampcorEnabledMeasMode = MeasMode.SAMS;
        }

        /// <summary>
        /// Initialize all trace segments
        /// </summary>
        protected override void Initialize()
        {
            // The base initialization runs first, so the dictionary entries it sets up are
            // available to the lookups below.
            base.Initialize();

            _viewAdapter.InitializeDisplayTitle("Spectrum Emission Mask", MeasurementViewAdapter.DisplayTitleScpi.NONE);
            
            // Adds four view settings saved with instrument state. The first three allow 1 to 2
            // and default to 1; "Gate" allows 1 to 3 and defaults to 2.
            ViewAdapter.Add("Abs Pwr Freq", new IntParameter { Key = "Abs Pwr Freq", MinValue = 1, MaxValue = 2, DefaultValue = 1, Value = 1, SaveRecallType = SaveRecallType.InstrumentState });
            ViewAdapter.Add("Integrated Power", new IntParameter { Key = "Integrated Power", MinValue = 1, MaxValue = 2, DefaultValue = 1, Value = 1, SaveRecallType = SaveRecallType.InstrumentState });
            ViewAdapter.Add("Rel Pwr Freq", new IntParameter { Key = "Rel Pwr Freq", MinValue = 1, MaxValue = 2, DefaultValue = 1, Value = 1, SaveRecallType = SaveRecallType.InstrumentState });
            ViewAdapter.Add("Gate", new IntParameter { Key = "Gate", MinValue = 1, MaxValue = 3, DefaultValue = 2, Value = 2, SaveRecallType = SaveRecallType.InstrumentState });

            m_markerDataHandler.Initialize();

            ((Dictionary<Type, object>)InterfaceDictionary).Add(typeof(IZeroSpanTraceHolder), ZeroSpanTrace);

            // Collects each parameter group into this measurement with the scpi extender. The
            // false argument is passed the same way for every group.
            foreach (string name in m_paramGroups.Keys)
            {
                DataCollector.Collect(m_paramGroups[name], this, false, ScpiExtender);
            }

            // These lookups use "as", so each field is null if its key is missing or holds a
            // different type.
            m_peakToMeanRatio = DataDictionary["Peak To Mean Ratio For Standard"] as IRelativeAmplitudeParameter;
            m_optAttenMinClip = DataDictionary["Optimize Mechanical Atten Range"] as IEnumParameter;
            m_refOscSrc = DataDictionary["Reference Oscillator"] as IEnumParameter;
            m_refFreq = DataDictionary["Ext. FreqRef"] as IFrequencyParameter;
            m_rfSignalInput = DataDictionary["RF Signal Input"] as IEnumParameter;
            m_inputCoupling = DataDictionary["Input Coupling"] as IEnumParameter;

            this.GetReferenceOfExtGains();

            // Auto attenuation is turned off if any one of these four parameters is unavailable.
            if (m_peakToMeanRatio == null ||
                m_optAttenMinClip == null ||
                m_PreAdjustAtten == null ||
                m_RFInputAutoRange == null)
            {
                m_isAutoAttenEnabled.Value = false;
            }

            // Mode-specific setup objects are bound first, then their default values are
            // overridden per mode.
            BindModeSetupDataObjectsForEachMode();

            OverrideDefaultValuesForEachMode();

            // The auto-sense-to-Gaussian flag is read once and passed to every filter-type
            // calculation in the loop.
            var defaultOffsetRbwAutoSenseToGaussian = DataDictionary.SafeGetValue<bool>("OffsetResolutionBWFilterTypeAutoSenseToGaussian");
            // For each offset, index 0 of the per-direction arrays (span, integration BW,
            // frequency-definition type) serves the BTS side and index 1 serves the MS side.
            for (int i = 0; i < NUM_OF_OFFSETS; i++)
            {
                // Change the default value of the filter type for each offset automatically.

                // Block1C/Block1D/Block2A/B/A/D=Gaussian, Block4=Flat
                FilterType offsetRbwDefault = FilterType.Gaussian;
                // TDD and FDD LTE-Advanced modes use the multi-carrier helper. All other modes use
                // the general helper, which also receives whether the mode is MSR.
                if (((MeasMode)m_measMode.Value == MeasMode.TDDLTEADV) || ((MeasMode)m_measMode.Value == MeasMode.FDDLTEADV))
                {
                    // Block1C/Block1D/Block2A/B/A/D=Gaussian for MC
                    offsetRbwDefault = SemUtilities.GetOffsetFilterTypeMc((SemFilterType)m_filterType.Value, (OffsetFreqDefineType)m_OffsetFreqDefineArray[0].Value,
                        m_OffsetStartFrequencyArrayBTS[i].Value, m_ChanSpan[0].Value,
                        m_ChanIntegBW[0].Value, m_OffsetMeasBWArrayBTS[i].Value,
                        m_OffsetResolutionBWArrayBTS[i].Value, defaultOffsetRbwAutoSenseToGaussian);
                }
                else
                {
                    offsetRbwDefault
                        = SemUtilities.GetOffsetFilterType((SemFilterType)m_filterType.Value, (OffsetFreqDefineType)m_OffsetFreqDefineArray[0].Value,
                                                            m_OffsetStartFrequencyArrayBTS[i].Value, m_ChanSpan[0].Value,
                                                            m_ChanIntegBW[0].Value, m_OffsetMeasBWArrayBTS[i].Value,
                                                            m_OffsetResolutionBWArrayBTS[i].Value, defaultOffsetRbwAutoSenseToGaussian,
                                                            (MeasMode)m_measMode.Value == MeasMode.MSR);
                }
                // Default and current value are both set, so a preset and the present state agree
                // on the derived filter type.
                m_OffsetRbwFilterTypeBTS[i].DefaultValue = offsetRbwDefault;
                m_OffsetRbwFilterTypeBTS[i].Value = offsetRbwDefault;

                // Same derivation for the MS side, using index 1 of the span, integration BW and
                // definition arrays.
                FilterType offsetRbwDefaultMS = FilterType.Gaussian;
                if (((MeasMode)m_measMode.Value == MeasMode.TDDLTEADV) || ((MeasMode)m_measMode.Value == MeasMode.FDDLTEADV))
                {
                    // Block1C/Block1D/Block2A/B/A/D=Gaussian for MC
                    offsetRbwDefaultMS = SemUtilities.GetOffsetFilterTypeMc((SemFilterType)m_filterType.Value, (OffsetFreqDefineType)m_OffsetFreqDefineArray[1].Value,
                        m_OffsetStartFrequencyArrayMS[i].Value, m_ChanSpan[1].Value,
                        m_ChanIntegBW[1].Value, m_OffsetMeasBWArrayMS[i].Value,
                        m_OffsetResolutionBWArrayMS[i].Value, defaultOffsetRbwAutoSenseToGaussian);
                }
                else
                {
                    offsetRbwDefaultMS
                        = SemUtilities.GetOffsetFilterType((SemFilterType)m_filterType.Value, (OffsetFreqDefineType)m_OffsetFreqDefineArray[1].Value,
                            m_OffsetStartFrequencyArrayMS[i].Value, m_ChanSpan[1].Value,
                            m_ChanIntegBW[1].Value, m_OffsetMeasBWArrayMS[i].Value,
                            m_OffsetResolutionBWArrayMS[i].Value, defaultOffsetRbwAutoSenseToGaussian,
                            (MeasMode)m_measMode.Value == MeasMode.MSR);
                }
                m_OffsetRbwFilterTypeMS[i].DefaultValue = offsetRbwDefaultMS;
                m_OffsetRbwFilterTypeMS[i].Value = offsetRbwDefaultMS;

                // Inner offsets are handled only when non-contiguous carriers are supported.
                // LTE-Advanced modes use the multi-carrier inner helper; every other mode uses the
                // MSR inner helper.
                if (SupportNonContiguous)
                {
                    FilterType offsetInnerRbwDefault = FilterType.Gaussian;
                    if (((MeasMode)m_measMode.Value == MeasMode.TDDLTEADV) || ((MeasMode)m_measMode.Value == MeasMode.FDDLTEADV))
                    {
                        // Block1C/Block1D/Block2A/B/A/D=Gaussian for MC
                        offsetInnerRbwDefault = SemUtilities.GetOffsetFilterTypeMcInner((SemFilterType)m_filterType.Value, (InnerOffsetFreqDefineType)m_InnerOffsetFreqDefineArray[0].Value,
                            m_InnerOffsetStartFrequencyArrayBTS[i].Value, m_InnerOffsetMeasBWArrayBTS[i].Value,
                            m_InnerOffsetResolutionBWArrayBTS[i].Value, defaultOffsetRbwAutoSenseToGaussian);
                    }
                    else
                    {
                        offsetInnerRbwDefault
                            = SemUtilities.GetOffsetFilterTypeMsrInner((SemFilterType)m_filterType.Value, (InnerOffsetFreqDefineType)m_InnerOffsetFreqDefineArray[0].Value,
                                                                        m_InnerOffsetStartFrequencyArrayBTS[i].Value, m_InnerOffsetMeasBWArrayBTS[i].Value,
                                                                        m_InnerOffsetResolutionBWArrayBTS[i].Value, defaultOffsetRbwAutoSenseToGaussian);
                    }
                    // Looks up the inner BTS filter-type array by key on each pass, then sets
                    // entry i's default and value together.
                    IEnumParameterArray innerOffsetRbw = DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetResolutionBWFilterTypeBTS");
                    innerOffsetRbw[i].DefaultValue = offsetInnerRbwDefault;
                    innerOffsetRbw[i].Value = offsetInnerRbwDefault;

                    // Inner MS offsets use index 1 of the inner definition array, in parallel with
                    // the BTS branch.
                    FilterType offsetInnerRbwDefaultMS = FilterType.Gaussian;
                    if (((MeasMode)m_measMode.Value == MeasMode.TDDLTEADV) || ((MeasMode)m_measMode.Value == MeasMode.FDDLTEADV))
                    {
                        // Block1C/Block1D/Block2A/B/A/D=Gaussian for MC
                        offsetInnerRbwDefaultMS = SemUtilities.GetOffsetFilterTypeMcInner((SemFilterType)m_filterType.Value, (InnerOffsetFreqDefineType)m_InnerOffsetFreqDefineArray[1].Value,
                            m_InnerOffsetStartFrequencyArrayMS[i].Value, m_InnerOffsetMeasBWArrayMS[i].Value,
                            m_InnerOffsetResolutionBWArrayMS[i].Value, defaultOffsetRbwAutoSenseToGaussian);
                    }
                    else
                    {
                        offsetInnerRbwDefaultMS
                            = SemUtilities.GetOffsetFilterTypeMsrInner((SemFilterType)m_filterType.Value, (InnerOffsetFreqDefineType)m_InnerOffsetFreqDefineArray[1].Value,
                                                                        m_InnerOffsetStartFrequencyArrayMS[i].Value, m_InnerOffsetMeasBWArrayMS[i].Value,
                                                                        m_InnerOffsetResolutionBWArrayMS[i].Value, defaultOffsetRbwAutoSenseToGaussian);
                    }
                    IEnumParameterArray innerOffsetRbwMS = DataDictionary.SafeGet<IEnumParameterArray>("InnerOffsetResolutionBWFilterTypeMS");
                    innerOffsetRbwMS[i].DefaultValue = offsetInnerRbwDefaultMS;
                    innerOffsetRbwMS[i].Value = offsetInnerRbwDefaultMS;
                }

            }
            //---- End to set the default value of the filter type for each offset automatically.

            SemUtilities.CalcVariousSpans(m_Span,
                m_maxActiveStopFreqInLowerSide,
                m_OffsetMaxSpan,
                m_OffsetStopFrequencyArrayBTS,
                m_OffsetStateArrayBTS,
                m_OffsetSideArrayBTS,
                m_OffsetMeasBWArrayBTS, m_OffsetResolutionBWArrayBTS,
                m_OffsetFreqDefineArray[0], m_ChanSpan[0], true);

            // maximum value of Span
            if (m_Span.Value <= m_Span.MaxValue)
            {
                // The span computed by CalcVariousSpans becomes the default only if it does not
                // exceed the maximum. Otherwise the existing default is left unchanged.
                m_Span.DefaultValue = m_Span.Value;
            }

            // maximum value of MaxActiveStopFreqInLowerSide
            if (m_maxActiveStopFreqInLowerSide.Value <= m_maxActiveStopFreqInLowerSide.MaxValue)
            {
                // Same rule: the computed lower-side stop frequency becomes the default only
                // within its maximum.
                m_maxActiveStopFreqInLowerSide.DefaultValue = m_maxActiveStopFreqInLowerSide.Value;
            }

            // maximum value of MaxSpan
            if (m_OffsetMaxSpan.Value <= m_OffsetMaxSpan.MaxValue)
            {
                // Same rule for the maximum offset span.
                m_OffsetMaxSpan.DefaultValue = m_OffsetMaxSpan.Value;
            }

            //Need to calculate trace point data, since trace data are calculated based on the offset number.
            for (int i = 0; i < NUM_OF_OFFSETS + 1; i++)
            {
                // Runs NUM_OF_OFFSETS+1 times; with 6 offsets, indices 0 to 6 fill seven entries.
                // m_sweepPointsBts and m_sweepPointsMs must therefore hold at least that many.
                // Each computed count becomes its own default.
                SemSweepPointsDepInfo.CalcSweepPoints(m_sweepPointsBts[i],
                    m_OffsetStartFrequencyArrayBTS, m_OffsetStopFrequencyArrayBTS,
                    m_OffsetStateArrayBTS,
                    m_OffsetResolutionBWArrayBTS, m_OffsetMeasBWArrayBTS,
                    m_ChanSpan[0],
                    2001, i);
                m_sweepPointsBts[i].DefaultValue = m_sweepPointsBts[i].Value;
                // MS
                SemSweepPointsDepInfo.CalcSweepPoints(m_sweepPointsMs[i],
                    m_OffsetStartFrequencyArrayMS, m_OffsetStopFrequencyArrayMS,
                    m_OffsetStateArrayMS,
                    m_OffsetResolutionBWArrayMS, m_OffsetMeasBWArrayMS,
                    m_ChanSpan[1],
                    2001, i);
                m_sweepPointsMs[i].DefaultValue = m_sweepPointsMs[i].Value;
            }

            if (SupportNonContiguous)
            {
                for (int i = 0; i < NUM_OF_OFFSETS; i++)
                {
                    // Inner offset
                    SemSweepPointsDepInfo.CalcSweepPoints(m_sweepPointsInnerBts[i],
                        m_InnerOffsetStartFrequencyArrayBTS, m_InnerOffsetStopFrequencyArrayBTS,
                        m_InnerOffsetStateArrayBTS,
                        m_InnerOffsetResolutionBWArrayBTS, m_InnerOffsetMeasBWArrayBTS,
                        m_ChanSpan[0],
                        2001, i + 1);
                    m_sweepPointsInnerBts[i].DefaultValue = m_sweepPointsInnerBts[i].Value;
                    // MS
                    SemSweepPointsDepInfo.CalcSweepPoints(m_sweepPointsInnerMs[i],
                        m_InnerOffsetStartFrequencyArrayMS, m_InnerOffsetStopFrequencyArrayMS,
                        m_InnerOffsetStateArrayMS,
                        m_InnerOffsetResolutionBWArrayMS, m_InnerOffsetMeasBWArrayMS,
                        m_ChanSpan[1],
                        2001, i + 1);
                    m_sweepPointsInnerMs[i].DefaultValue = m_sweepPointsInnerMs[i].Value;
                }
            }

            //---- Start to set the visible area of X scale.
            IFrequencyParameter xScaleRefFreq = DataDictionary.SafeGet<IFrequencyParameter>("XScaleRefFreq");
            // The X scale reference defaults to the current center frequency.
            xScaleRefFreq.DefaultValue = CenterFrequencyDataObject.Value;
            xScaleRefFreq.Value = xScaleRefFreq.DefaultValue;

            IFrequencyParameter xScalePerDiv = DataDictionary.SafeGet<IFrequencyParameter>("XScalePerDiv");
            // The per-division width is a tenth of the span, giving ten divisions. For example, a
            // 20 MHz span gives 2 MHz per division.
            xScalePerDiv.DefaultValue = m_Span.Value * 0.1;
            xScalePerDiv.Value = xScalePerDiv.DefaultValue;

            IFrequencyParameter viewCenterFreq = DataDictionary.SafeGet<IFrequencyParameter>("ViewCenterFreq");
            // The view center follows the reference frequency, and the view span equals the
            // computed span.
            viewCenterFreq.DefaultValue = xScaleRefFreq.DefaultValue;
            viewCenterFreq.Value = viewCenterFreq.DefaultValue;

            IFrequencyParameter viewSpan = DataDictionary.SafeGet<IFrequencyParameter>("ViewSpan");
            viewSpan.DefaultValue = m_Span.Value;
            viewSpan.Value = viewSpan.DefaultValue;
            //---- End to set the visible area of X scale.

            IFrequencyParameterArray MarkerXValue = DataDictionary.SafeGet<IFrequencyParameterArray>("MarkerXValue");
            // A local trace-point parameter fixed at 2001. It is handed only to the marker RPG
            // providers below.
            IIntParameter traceAverage = new IntParameter();
            traceAverage.Key = "SEMTracePoints";
            traceAverage.DefaultValue = 2001;
            traceAverage.Value = 2001;
            traceAverage.SaveRecallType = SaveRecallType.InstrumentState;

            // MarkerXValue must hold TOTAL_MARKER_NUM entries. Each marker gets six-digit Hz
            // formatting, plus step and RPG providers tied to m_Span.
            for (int i = 0; i < TOTAL_MARKER_NUM; i++)
            {
                MarkerXValue[i].FormatString = "{0:A6}Hz";
                MarkerXValue[i].StepProvider = new BriroDor.Measurements.MarkerDepInfos.MarkerXStepProvider(m_Span);
                MarkerXValue[i].RpgProvider = new BriroDor.Measurements.MarkerDepInfos.MarkerXRpgProvider(m_Span, traceAverage);
            }
            // Results are initialized and Y-axis units are mapped after the parameters above are
            // final. Event wiring for sync sweep and InitializeDR come last.
            InitializeResults();

            MappingYAxisUnitParam();

            //Sync sweep
            InitializeEvents();
            InitializeDR();
        }

        private void MappingYAxisUnitParam()
        {
            // Either lookup may be null. The binding below is skipped entirely unless both the
            // Y-axis unit and the impedance exist.
            var amplitudeUnit = DataDictionary.SafeGetIfExists<IAmplitudeUnitParameter>("Y Axis Unit");
            var impedanceObj = DataDictionary.SafeGetIfExists<IImpedanceParameter>("Impedance");
            if (amplitudeUnit != null && impedanceObj != null)
            {
                // The same unit and impedance objects are assigned to four reference amplitudes
                // and to every element of the four absolute-limit arrays. Reference values and
                // limits therefore share one unit and impedance.
                var param = DataDictionary.SafeGet<IAmplitudeParameter>("YRefValue");
                param.AmplitudeUnit = amplitudeUnit;
                param.Impedance = impedanceObj;

                param = DataDictionary.SafeGet<IAmplitudeParameter>("PowerReference");
                param.AmplitudeUnit = amplitudeUnit;
                param.Impedance = impedanceObj;

                param = DataDictionary.SafeGet<IAmplitudeParameter>("PeakReference");
                param.AmplitudeUnit = amplitudeUnit;
                param.Impedance = impedanceObj;

                param = DataDictionary.SafeGet<IAmplitudeParameter>("PSDReference");
                param.AmplitudeUnit = amplitudeUnit;
                param.Impedance = impedanceObj;

                foreach (IAmplitudeParameter p in DataDictionary.SafeGet<IAmplitudeParameterArray>("OffsetLimitAbsStartMS"))
                {
                    p.AmplitudeUnit = amplitudeUnit;
                    p.Impedance = impedanceObj;
                }
                foreach (IAmplitudeParameter p in DataDictionary.SafeGet<IAmplitudeParameterArray>("OffsetLimitAbsStartBTS"))
                {
                    p.AmplitudeUnit = amplitudeUnit;
                    p.Impedance = impedanceObj;
                }
                foreach (IAmplitudeParameter p in DataDictionary.SafeGet<IAmplitudeParameterArray>("OffsetLimitAbsStopMS"))
                {
                    p.AmplitudeUnit = amplitudeUnit;
                    p.Impedance = impedanceObj;
                }
                foreach (IAmplitudeParameter p in DataDictionary.SafeGet<IAmplitudeParameterArray>("OffsetLimitAbsStopBTS"))
                {
                    p.AmplitudeUnit = amplitudeUnit;
                    p.Impedance = impedanceObj;
                }
            }
        }
    }
}
