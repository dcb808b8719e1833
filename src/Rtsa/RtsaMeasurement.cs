/*
 * Real-time spectrum analyzer measurement built on the general GPSA measurement. It tunes the
 * limits and defaults of the shared data dictionary for real-time acquisition, registers its state
 * factories, dependency rules, SCPI nodes and serializers, and turns the selected view into engine
 * sweep settings. Setup runs through the base class's override hooks. AddSpecificStateFactories
 * stores the bandwidth and sweep-control factories that CreateParameterGroups later connects to
 * SCPI, and CustomInit creates the FMT feature that AddScpi uses. Before each acquisition,
 * CustomSweepSetup picks which results the engine computes and maps user traces onto engine paths.
 * Engine events drive OnNewData, which updates averaging and signals sweep completion, and the
 * pause handlers, which keep _isPausing and a pause-completion event in step with the engine.
 */
using BriroDor.Measurements.VSA;
namespace BriroDor.Measurements.Rtsa
{
    using Agilent.Common.MemoryManager;
    using BriroDor;
    using BriroDor.Application;
    using BriroDor.GPSA;
    using BriroDor.GPSA.Deps;
    using BriroDor.GPSA.Rules;
    using BriroDor.GpsaEngine;
    using BriroDor.InstInterfaces;
    using BriroDor.MAC;
    using BriroDor.PlatformDatabase;
    using BriroDor.Serialize;
    using BriroDor.StateMachine;
    using BriroDor.Types;
    using BriroDor.Utils;
    using Keysight.Ccl.Api;
    using Keysight.Ccl.Api.UI;
    using Keysight.Ccl.Api.UI.Scpi;
    using Keysight.Ccl.Api.UI.UIAdapters;
    using Agilent.Physics;
    using Agilent.SAPhysics;
    using Agilent.SAPhysics.RealTimeSA;
    using Agilent.TMFramework.GUI.ViewCaptions;
    using global::Common.DR;
    using Keysight.SA.Data;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using Trace = System.Diagnostics.Trace;
    using System.IO;
    using System.Text;
    using System.Threading;
    using BriroDor.InternalSource;
    using BriroDor.Measurements.Rtsa.Test;
    using StringParameter = Keysight.Ccl.Api.UI.Scpi.StringParameter;
    using TraceType = BriroDor.GPSA.TraceType;

    /// <summary>
    /// Holds the engine results, pause bookkeeping and a few cached parameters shared between the
    /// setup hooks and the engine event handlers. Most settings live in the base class's data
    /// dictionary, fetched by the string keys used throughout.
    /// </summary>
    public class RtsaMeasurement : GPSAMeasurement
    {
        /// <summary>
        /// Cached Sweep Type parameter. CustomSweepSetup forces the engine to Swept acquisition
        /// whenever this holds any other value.
        /// </summary>
        private IEnumParameter _sweepTypeHW;
        /// <summary>
        /// Latest results object taken from the engine sweep. It is refreshed in PrepareResources
        /// and OnAcquisition, and in OnNewData when null, and each time it is also stored under the
        /// "RtsaResults" key so dictionary readers see the same instance.
        /// </summary>
        private RtsaResults _results;
        /// <summary>
        /// Presetting flag, cached in CreateParameterGroups; OnNewData drops result updates while
        /// it is true.
        /// </summary>
        private IBooleanParameter _presetting;
        /// <summary>
        /// Digital bus wideband scale parameter, written from the engine's streaming scale factor
        /// whenever new data arrives and the factor differs and is not NaN.
        /// </summary>
        private IDoubleParameter _streamingScale;
        private TriggerParamFactory _triggerParamFactory;
        /// <summary>
        /// Reentrancy guard for OnNewData. It is read and written only while both the
        /// DataObject.SyncRoot and engine locks are held, and a nested call that finds it set
        /// returns at once.
        /// </summary>
        private bool _handlingData;
        private BandwidthStateFactory _bandStateFactory;
        private SweepControlStateFactory _sweepControlFactory;
        private FmtFeature _fmtFeature;
        private ViewDisplayParamGroup _viewDisplayGroup;
        /// <summary>
        /// Set by Stop and cleared by Start; while it is set, OnPausingChanged forwards no pause or
        /// resume to the engine.
        /// </summary>
        private bool _stopped;
        /// <summary>
        /// Switched by the SETUPXMIT diagnostic command; OnNewData calls XmitNewDensity only while
        /// it is true.
        /// </summary>
        private bool _xmitDensity;
        private DensityQuery _densityQuery;
        /// <summary>
        /// Result counter recorded at the start of the last acquisition or at the last reported
        /// completion. OnNewData signals a completed sweep only when the engine's counter differs
        /// from it.
        /// </summary>
        private long _lastResultCounter;
        // Open while no pause is pending; closed when a pause is requested, opened again once the
        // engine reports paused, resumed or aborted.
        private readonly System.Threading.ManualResetEvent _pauseCompleted = new System.Threading.ManualResetEvent(true);
        /// <summary>
        /// Trace counts and limits. CreateParameterGroups writes the same numbers as literals: the
        /// six PvT slots from index 6, the Sweep Points maximum and default, and the 0.03 s default
        /// and 40 s ceiling for acquisition time. Changing a constant here alone therefore does not
        /// move those limits.
        /// </summary>
        public const int RTS_NUM_OF_TRACES = 6;
        public const int PVT_NUM_OF_TRACES = 6;
        public const int PVT_TRACE_START_NUM = 7;
        public const int MAX_POINTS = 0x6cc;
        public const int MAX_PVT_POINTS = 0x800;
        public const double DEFAULT_SWEEP_TIME = 0.03;
        public const double MAX_SWEEP_TIME = 40.0;
        public const double RTSPEC_MIN_ACQ_TIME = 0.0001;
        public const double PVT_MIN_ACQ_TIME = 0.0002;
        public const double HIST_MIN_ACQ_TIME = 0.03;
        public const double HIST_SGRAM_MIN_ACQ_TIME = 0.09;
        public const double HIST_SGRAM_MIN_UPDATE_TIME = 0.25;
        public const double RTSPEC_MIN_ACQ_TIME_255 = 0.0002;
        public const double HIST_MIN_ACQ_TIME_255 = 0.2;
        public const double HIST_SGRAM_MIN_ACQ_TIME_255 = 0.24;
        public const int DEFAULT_POINTS = 0x335;
        public const int DEFAULT_PVT_POINTS = 0x400;
        public const int MIN_Z_POSITION = 1;
        public const double MAX_TRIG_DELAY = 70.0;
        public const double DENS_SGRAM_DUALVIEW_MIN_UPDATE_TIME = 0.2;
        public const double MAX_B2X_SPAN = 255000000.0;
        private const string DiagFileName = @"C:\temp\RtsaDiag.dmp";
        private IBooleanParameter _powergramOn;
        private IBooleanParameter _rtSpectrogramOn;
        private IBooleanParameter _rtPowergramOn;
        private IBooleanParameter _coupleTrigToTraceNumParam;
        /// <summary>
        /// Created on the first STARTDENSITYTEST (or SDT) command and kept afterward. OnNewData
        /// ticks it on every update, and the density diagnostic queries return -1 or N/A until it
        /// exists.
        /// </summary>
        private RtsaPersistenceTest _persistenceTest;
        /// <summary>
        /// Result counter seen by the previous OnNewData pass, used to work out how many results
        /// are new. OnSetup resets it to zero.
        /// </summary>
        private long _lastSpecCount = -234L;
        /// <summary>
        /// Whether the powergram feature is enabled, set once in the constructor. It decides
        /// whether the Multi Grams view is registered both in the view adapter
        /// (CreateParameterGroups) and in the view switch table (CreateDependencies).
        /// </summary>
        private bool _usePowergramFeature = true;

        /// <summary>
        /// Exposes the FMT feature created in CustomInit; it is null before CustomInit runs.
        /// </summary>
        internal FmtFeature FMTAdapter
        {
            get
            {
                return this._fmtFeature;
            }
        }

        /// <summary>
        /// Registers under the SCPI name RTSA and turns off the state machine's automatic average
        /// increment. OnNewData instead advances the average counter from the engine's result
        /// counter.
        /// </summary>
        public RtsaMeasurement(PhysicsRequestFactory phys, IApplication parent, Hashtable platformConfig, IMessageService msgService, Xsa.Measurement.Core.IMeasConfig measConfig) 
            : base(phys, parent, platformConfig, msgService, measConfig, "ACQuisition", false, false)
        {
            base.ScpiName = "RTSA";
            base.DisplayName = " RT Spectrum";
            base._measSM.AverageAutoIncrement = false;
            _usePowergramFeature = UnsupportedFeature.Enabled("POWERGRAM");
            // TraceLevel.Off is the only level below Error, so an Off switch is raised to Error
            // and any more verbose level is left unchanged.
            if (base._physicsErrorSwitch.Level < TraceLevel.Error)
            {
                base._physicsErrorSwitch.Level = TraceLevel.Error;
            }
            // Drops Sweep Time from the dictionary's NonClippingList for this measurement; the
            // Contains check means a list without that entry is left alone.
            if (base.DataDictionary.NonClippingList.Contains("Sweep Time"))
            {
                base.DataDictionary.NonClippingList.Remove("Sweep Time");
            }
        }

        /// <summary>
        /// Supplies the RTSA engine that the base class keeps as _engine. The rest of this class
        /// uses its sweep results, pause events and user trace handler.
        /// </summary>
        protected override GpsaEngine CreateUIEngine(PhysicsRequestFactory acqSource, Hashtable platformConfig, ArrayManagerObserver parentArrManObserver, int numUserTraces)
        {
            return new RtsaEngine(acqSource, platformConfig, parentArrManObserver, numUserTraces);
        }

        /// <summary>
        /// Builds the RTSA trigger factory and then reconfigures the delay parameters. Most sources
        /// get 0 to 70 s (MAX_TRIG_DELAY) with a 1 µs default. The FMT and video delays default to
        /// 0.03 s and use RTSA step and knob providers.
        /// </summary>
        protected override void CreateTriggerParmFactory(StateFactoryManager manager)
        {
            bool rFBurstTrigRelAvailable = (bool)base._platform["RFBurst Trigger Rel Available"];
            bool presfmtAvailable = (bool)base._platform["FmtAvailable"];
            this._triggerParamFactory = new TriggerParamFactory(base._dataDictionary, "RTSA", true, rFBurstTrigRelAvailable, base.MeasConfig.SupportBBIQ, new TriggerSource[1], PeriodTrigSyncSource.HardwareTrigger, false, false, false, false, presfmtAvailable, true, true, true);
            // The factory is added to the manager before any delay parameter is fetched from the
            // dictionary below.
            manager.Add(this._triggerParamFactory, true);
            ITimeParameter parameter = base.DataDictionary.SafeGet<ITimeParameter>("Trigger Delay");
            // Each delay is set in the same order: minimum, default, value reset to that default,
            // and maximum last.
            parameter.MinValue = 0.0;
            parameter.DefaultValue = 1E-06;
            parameter.Value = parameter.DefaultValue;
            parameter.MaxValue = 70.0;
            parameter = base.DataDictionary.SafeGet<ITimeParameter>("FmtTriggerDelay");
            parameter.MinValue = 0.0;
            parameter.DefaultValue = 0.03;
            parameter.Value = parameter.DefaultValue;
            // Step and knob (RPG) increments both come from RtsaTrigDelayStepRpgProvider keyed on
            // "FmtTrigDelayUpdate", with factor 10.0 for steps and 1.0 for the knob.
            parameter.StepProvider = new TriggerParamFactory.RtsaTrigDelayStepRpgProvider(base.DataDictionary, "FmtTrigDelayUpdate", 10.0);
            parameter.RpgProvider = new TriggerParamFactory.RtsaTrigDelayStepRpgProvider(base.DataDictionary, "FmtTrigDelayUpdate", 1.0);
            parameter.MaxValue = 70.0;
            parameter = base.DataDictionary.SafeGet<ITimeParameter>("External1 Trigger Delay");
            parameter.MinValue = 0.0;
            parameter.DefaultValue = 1E-06;
            parameter.Value = parameter.DefaultValue;
            parameter.MaxValue = 70.0;
            parameter = base.DataDictionary.SafeGet<ITimeParameter>("External2 Trigger Delay");
            parameter.MinValue = 0.0;
            parameter.DefaultValue = 1E-06;
            parameter.Value = parameter.DefaultValue;
            parameter.MaxValue = 70.0;
            parameter = base.DataDictionary.SafeGet<ITimeParameter>("Line Trigger Delay");
            parameter.MinValue = 0.0;
            parameter.DefaultValue = 1E-06;
            parameter.Value = parameter.DefaultValue;
            parameter.MaxValue = 70.0;
            parameter = base.DataDictionary.SafeGet<ITimeParameter>("Periodic Timer Trigger Delay");
            parameter.MinValue = 0.0;
            parameter.DefaultValue = 1E-06;
            parameter.Value = parameter.DefaultValue;
            parameter.MaxValue = 70.0;
            parameter = base.DataDictionary.SafeGet<ITimeParameter>("RFBurst Trigger Delay");
            parameter.MinValue = 0.0;
            parameter.DefaultValue = 1E-06;
            parameter.Value = parameter.DefaultValue;
            parameter.MaxValue = 70.0;
            parameter = base.DataDictionary.SafeGet<ITimeParameter>("Video Trigger Delay");
            parameter.MinValue = 0.0;
            parameter.DefaultValue = 0.03;
            parameter.Value = parameter.DefaultValue;
            // The video delay uses the same provider pair, keyed on "VideoTrigDelayUpdate".
            parameter.StepProvider = new TriggerParamFactory.RtsaTrigDelayStepRpgProvider(base.DataDictionary, "VideoTrigDelayUpdate", 10.0);
            parameter.RpgProvider = new TriggerParamFactory.RtsaTrigDelayStepRpgProvider(base.DataDictionary, "VideoTrigDelayUpdate", 1.0);
            // The video delay is capped at 13 s, below the 70 s allowed for every other source.
            parameter.MaxValue = 13.0;
            // Only the display name changes; the dictionary key stays "Video Trigger Level", so
            // lookups by that key are unaffected.
            base.DataDictionary.SafeGet<IDoubleParameter>("Video Trigger Level").DisplayName = "Level Trig Level";
            IEnumParameter slopeParameter = this._dataDictionary.SafeGet<IEnumParameter>("Video Trigger Slope");
            // The slope is disabled both now and as its default enable state, and any use of it
            // reports the common Not Available message.
            slopeParameter.DefaultEnableState = false;
            slopeParameter.Enabled = false;
            slopeParameter.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.NotAvailable);
        }

        /// <summary>
        /// Stores the RTSA injector under "GpsaDataInjector" so that code fetching the injector by
        /// that key receives this one.
        /// </summary>
        protected override void CreateDataInjector()
        {
            RtsaDataInjector dataInjector = new RtsaDataInjector();
            this._dataDictionary["GpsaDataInjector"] = dataInjector;
        }

        /// <summary>
        /// Runs after the base groups exist and reshapes shared parameters for real-time use. It
        /// sets span and zoom limits from the platform database, derives RBW from span, fixes the
        /// sweep points, makes density the default result, restricts the PvT traces and registers
        /// the per-layout view adapter entries. It relies on _sweepControlFactory and
        /// _bandStateFactory from AddSpecificStateFactories, and caches _sweepTypeHW, _presetting
        /// and the gram-state parameters.
        /// </summary>
        protected override void CreateParameterGroups()
        {
            base.CreateParameterGroups();
            // Every marker's Z position starts at 1, matching MIN_Z_POSITION.
            for (int i = 0; i < this._markerGroup.MarkerZPosUI.Size; i++)
            {
                this._markerGroup.MarkerZPosUI[i].MinValue = 1;
            }
            IFrequencyParameter frequencyParameter = base.DataDictionary.SafeGet<IFrequencyParameter>("Span");
            // Span cannot go below the nonzero-span minimum, so zero span is not reachable; its
            // default comes from the platform's RtsaSpanDef.
            frequencyParameter.MinValue = DepInfoUtility.GetNonZeroSpanMin(base.DataDictionary);
            frequencyParameter.DefaultValue = this._platform.SafeGet<double>("RtsaSpanDef");
            frequencyParameter.Value = frequencyParameter.DefaultValue;
            Hashtable ht = base.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            double spanMax = (double)ht["RtsaSpanMax"];
            // ZoneSpan's enable state is saved and the parameter enabled while its limits and
            // default change, then put back, so this step leaves the enable state as it found it.
            IFrequencyParameter zm = base.DataDictionary.SafeGet<IFrequencyParameter>("ZoneSpan");
            bool isEnabled = zm.Enabled;
            zm.Enabled = true;
            zm.MaxValue = spanMax;
            zm.MinValue = frequencyParameter.MinValue;
            // Zone span and trace zoom span both default to a tenth of the maximum real-time span;
            // for example, an RtsaSpanMax of 160 MHz gives 16 MHz.
            zm.DefaultValue = spanMax / 10.0;
            zm.Enabled = isEnabled;
            IFrequencyParameter par = base.DataDictionary.SafeGet<IFrequencyParameter>("TraceZoomSpan");
            par.DefaultValue = spanMax / 10.0;
            par.MaxValue = spanMax;
            par.MinValue = frequencyParameter.MinValue;
            IFrequencyParameter parameter = base.DataDictionary.SafeGet<IFrequencyParameter>("TraceZoomCF");
            IFrequencyParameter param = base.DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency UI");
            // Trace zoom starts centred on the current center frequency, and its time window is a
            // tenth of the current sweep time, for example 3 ms for a 30 ms value.
            parameter.Value = param.Value;
            ITimeParameter parameter2 = base.DataDictionary.SafeGet<ITimeParameter>("TraceZoomTime");
            ITimeParameter timeParameter = base.DataDictionary.SafeGet<ITimeParameter>("Sweep Time");
            parameter2.Value = timeParameter.Value / 10.0;
            // Adds the RTSA view-menu and virtual-measurement rule names to the list of
            // instigators for zone-span view changes.
            List<string> zoomZoneInstigators = base.DataDictionary.SafeGet<List<string>>("ZoneSpanViewInstigators");
            zoomZoneInstigators.Add(typeof(RtsaViewMenuDepInfo).Name);
            zoomZoneInstigators.Add(typeof(RtsaVirtualMeasDepInfo).Name);
            // Searches the platform's RTSAWindows table for the flat-top entry of length 0x200 and
            // takes its RBWRatio. The loop ends at the first match, because nbw is then nonzero.
            // When the table is absent, the ratio is 106.
            double nbw = 0.0;
            int idx = 0;
            object[] arr = (object[])ht["RTSAWindows"];
            if (arr != null)
            {
                while ((nbw == 0.0) && (arr.Length > idx))
                {
                    Hashtable t = (Hashtable)arr[idx];
                    if ((((FFTWindowType)t["Enum"]) == FFTWindowType.FlatTop) && (((int)t["Length"]) == 0x200))
                    {
                        nbw = (double)t["RBWRatio"];
                    }
                    idx++;
                }
            }
            else
            {
                nbw = 106.0;
            }
            // The chosen ratio becomes both value and default of the span-to-RBW ratio used for
            // the RBW default below.
            IDoubleParameter parameter3 = base.DataDictionary.SafeGet<IDoubleParameter>("Span Rbw Ratio");
            parameter3.Value = parameter3.DefaultValue = nbw;
            IFrequencyParameter rbwParameter = base.DataDictionary.SafeGet<IFrequencyParameter>("Resolution Band Width");
            rbwParameter.AllowReentrantCalls = false;
            rbwParameter.EntryQuantizer = null;
            // RBW is the default span divided by the ratio; for example, a 100 MHz span and a
            // ratio of 106 give about 943 kHz. Reentrant calls are disallowed and no entry
            // quantizer is applied to entered values.
            rbwParameter.Value = rbwParameter.DefaultValue = frequencyParameter.DefaultValue / parameter3.Value;
            rbwParameter.MaxValue = 1000000000.0;
            rbwParameter.MinValue = 0.001;
            rbwParameter.FormatString = "{0:A3}Hz";
            // The Gaussian 3 dB RBW shares the RBW's range of 0.001 Hz to 1 GHz.
            IFrequencyParameter gaussRbw = base.DataDictionary.SafeGet<IFrequencyParameter>("Gaussian3dBRbw");
            gaussRbw.MaxValue = rbwParameter.MaxValue;
            gaussRbw.MinValue = rbwParameter.MinValue;
            IBooleanParameter vbwMode = base.DataDictionary.SafeGet<IBooleanParameter>("VbwMode");
            // VBW coupling mode is off by default, and the video bandwidth sits at its own
            // maximum.
            vbwMode.Value = vbwMode.DefaultValue = false;
            IFrequencyParameter parameter5 = base.DataDictionary.SafeGet<IFrequencyParameter>("Video Bandwidth");
            parameter5.DefaultValue = parameter5.Value = parameter5.MaxValue;
            // Sweep points are fixed: 1 up to 0x6cc, default 0x335, disabled now and by default.
            // The sweep-control factory still connects the parameter to SCPI.
            IIntParameter sweepPoints = base.DataDictionary.SafeGet<IIntParameter>("Sweep Points");
            sweepPoints.MinValue = 1;
            sweepPoints.MaxValue = 0x6cc;
            sweepPoints.Value = sweepPoints.DefaultValue = 0x335;
            sweepPoints.Enabled = false;
            sweepPoints.DefaultEnableState = false;
            this._sweepControlFactory.ConnectScpi(sweepPoints, base.ScpiExtender);
            // Both the sweep-type mode flag and the Sweep Type are pinned; CustomSweepSetup
            // repeats the Swept choice on the engine side.
            IBooleanParameter sweepTypeMode = base.DataDictionary.SafeGet<IBooleanParameter>("SweepTypeMode");
            sweepTypeMode.Value = sweepTypeMode.DefaultValue = false;
            this._sweepTypeHW = base.DataDictionary.SafeGet<IEnumParameter>("Sweep Type");
            this._sweepTypeHW.Value = this._sweepTypeHW.DefaultValue = AcquisitionTech.Swept;
            // Sweep Time is shown as Acquisition Time, defaults to 30 ms and tops out at 40 s. Its
            // minimum comes from RtsaUtil for the default span with spectrum results, and no entry
            // quantizer is applied.
            ITimeParameter parameter4 = this._dataDictionary.SafeGet<ITimeParameter>("Sweep Time");
            parameter4.DefaultValue = 0.03;
            parameter4.MinValue = RtsaUtil.GetMinAcqTime(this._platform, frequencyParameter.DefaultValue, ActiveResults.Spectrum);
            parameter4.EntryQuantizer = null;
            parameter4.MaxValue = 40.0;
            parameter4.FormatString = "{0:A8}s";
            parameter4.DisplayName = "Acquisition Time";
            IEnumParameter viewType = base.DataDictionary.SafeGet<IEnumParameter>("ViewType");
            viewType.Value = viewType.DefaultValue = GpsaViewType.Rtsa;
            IEnumParameter viewMenu = base.DataDictionary.SafeGet<IEnumParameter>("ViewMenu");
            viewMenu.Value = viewMenu.DefaultValue = GpsaViewMenu.Rtsa;
            // Histogram results are on by default, and the view type and view menu default to the
            // RTSA views.
            IBooleanParameter histogramOn = base.DataDictionary.SafeGet<IBooleanParameter>("HistogramOn");
            histogramOn.Value = histogramOn.DefaultValue = true;
            // The three gram-state parameters are fetched with SafeGetIfExists and may be null;
            // IsTraceStorageOn checks each one before reading it.
            this._powergramOn = base.DataDictionary.SafeGetIfExists<IBooleanParameter>("PvtPowergram");
            this._rtSpectrogramOn = base.DataDictionary.SafeGetIfExists<IBooleanParameter>("RtSpectrogramResultState");
            this._rtPowergramOn = base.DataDictionary.SafeGetIfExists<IBooleanParameter>("RtPowergramResultState");
            IEnumParameter measResultTypeParameter = this._dataDictionary.SafeGet<IEnumParameter>("GpsaMeasResultType");
            // Density is the default measurement result type; the same parameter is set again
            // further down to the same value.
            measResultTypeParameter.DefaultValue = GpsaMeasResultType.Density;
            measResultTypeParameter.Value = measResultTypeParameter.DefaultValue;
            IBooleanParameter par6 = base.DataDictionary.SafeGet<IBooleanParameter>("ForceTimeDomain");
            par6.Enabled = true;
            // Records EMC support as unavailable for this measurement.
            base.DataDictionary.Add("EMCSupportAvail", false);
            IEnumParameterArray detectorResults = base.DataDictionary.SafeGet<IEnumParameterArray>("Detector");
            // All detectors default to normal positive; SetDetectorSCPI separately refuses plain
            // Normal.
            detectorResults.DefaultValue = Detector.NormalPositive;
            for (int n = 0; n < detectorResults.Size; n++)
            {
                detectorResults[n].DefaultValue = Detector.NormalPositive;
            }
            // For the six PvT trace slots, indexes 6 through 11, the Average, MaxHold and MinHold
            // trace types are disabled now and by default, with the common Not Available message.
            IEnumParameterArray arrayPar = base.DataDictionary.SafeGet<IEnumParameterArray>("Trace Type");
            string notAvailError = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.NotAvailable);
            for (int i = 6; i < 12; i++)
            {
                EnumMemberInfoHashtable temp = arrayPar[i].Members;
                EnumMemberInfo eh = temp[TraceType.Average];
                eh.DefaultEnableState = eh.Enabled = false;
                eh.DisabledErrorMessage = notAvailError;
                eh = temp[TraceType.MaxHold];
                eh.DefaultEnableState = eh.Enabled = false;
                eh.DisabledErrorMessage = notAvailError;
                eh = temp[TraceType.MinHold];
                eh.DefaultEnableState = eh.Enabled = false;
                eh.DisabledErrorMessage = notAvailError;
            }
            // PvT traces carry no span. Each of the six slots has default, value, minimum and
            // maximum pinned to 0. Any later change to those four properties runs
            // TraceSpanForceZeroForPvt, which asserts that they are still zero.
            IDoubleParameterArray traceSpan = base.DataDictionary.SafeGet<IDoubleParameterArray>("TraceSpan");
            int pvtStartIndex = 6;
            int count = 12;
            EventHandler traceSpanHandler = new EventHandler(this.TraceSpanForceZeroForPvt);
            for (int i = pvtStartIndex; i < count; i++)
            {
                traceSpan[i].DefaultValue = 0.0;
                traceSpan[i].Value = 0.0;
                traceSpan[i].MaxValue = 0.0;
                traceSpan[i].MinValue = 0.0;
                traceSpan[i].MaxValueChanged += traceSpanHandler;
                traceSpan[i].MinValueChanged += traceSpanHandler;
                traceSpan[i].ValueChanged += traceSpanHandler;
                traceSpan[i].DefaultValueChanged += traceSpanHandler;
            }
            IEnumParameter par8 = base.DataDictionary.SafeGet<IEnumParameter>("Average Type");
            par8.Value = par8.DefaultValue = AverageType.LinearFeedback;
            IBooleanParameter par9 = base.DataDictionary.SafeGet<IBooleanParameter>("Average Type Auto");
            par9.Value = par9.DefaultValue = false;
            // Every TraceMarkers entry gets minimum and default 1. The single TraceMarker
            // parameter then copies the limits of the entry selected by the first displayed
            // trace's number.
            IIntParameterArray parameter9 = base.DataDictionary.SafeGet<IIntParameterArray>("TraceMarkers");
            for (int i = 0; i < parameter9.Size; i++)
            {
                parameter9[i].MinValue = 1;
                parameter9[i].DefaultValue = 1;
            }
            IIntParameter markerTracePar = base.DataDictionary.SafeGet<IIntParameter>("TraceMarker");
            IIntParameterArray activeTracePar = base.DataDictionary.SafeGet<IIntParameterArray>("TraceNumberDisplayTraces");
            markerTracePar.MinValue = parameter9[activeTracePar[0].Value].MinValue;
            markerTracePar.DefaultValue = parameter9[activeTracePar[0].Value].DefaultValue;
            RtsaCommon.AddIFPathDataObject(this._dataDictionary);
            IEnumParameter sweepTypePar = this._dataDictionary.SafeGet<IEnumParameter>("GpsaMeasResultType");
            sweepTypePar.DefaultValue = GpsaMeasResultType.Density;
            sweepTypePar.Value = GpsaMeasResultType.Density;
            // The stored results may still be null here; PrepareResources later overwrites the key
            // with the engine's results object.
            base.DataDictionary.Add("RtsaResults", this._results);
            this._presetting = base.DataDictionary.SafeGet<IBooleanParameter>("Presetting");
            IBooleanParameter rbwModeParameter = base.DataDictionary.SafeGet<IBooleanParameter>("RbwMode");
            IRelativeAmplitudeParameter parameter10 = this._dataDictionary.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            parameter10.MinValue = 0.5;
            // HistogramYPoints is set to 225 while temporarily enabled, and is left disabled
            // afterward.
            IIntParameter par10 = this._dataDictionary.SafeGet<IIntParameter>("HistogramYPoints");
            par10.Enabled = true;
            par10.Value = 225;
            par10.Enabled = false;
            // FFT width runs from 0 up to the default real-time span and starts at that span. It
            // and its auto flag are excluded from save and recall, and the auto flag is off and
            // disabled.
            IDoubleParameter parameter11 = this._dataDictionary.SafeGet<IDoubleParameter>("FftWidth");
            parameter11.EntryQuantizer = null;
            double fftWidthDef = (double)this._platform["RtsaSpanDef"];
            parameter11.MinValue = 0.0;
            parameter11.MaxValue = fftWidthDef;
            parameter11.Value = parameter11.DefaultValue = fftWidthDef;
            parameter11.SaveRecallType = SaveRecallType.None;
            IBooleanParameter booleanParameter = this._dataDictionary.SafeGet<IBooleanParameter>("FftWidthAuto");
            booleanParameter.DefaultValue = booleanParameter.Value = false;
            booleanParameter.Enabled = false;
            booleanParameter.DefaultEnableState = false;
            booleanParameter.SaveRecallType = SaveRecallType.None;
            // The RBW mode parameter is tied to SCPI through the bandwidth factory kept in
            // AddSpecificStateFactories.
            this._bandStateFactory.ConnectScpi(rbwModeParameter, base.ScpiExtender);
            // Each view adapter entry is an integer from 1 up to a per-layout maximum: 1 for
            // Density and PvT, 2 for the dual layouts, 3 for PvT Spectrogram, 4 for PvT Grams and
            // Powergram, and 5 for Multi Grams. All start at 1 and are excluded from save and
            // recall.
            base.ViewAdapter.Add("Density", new IntParameter { Key = "Density", MinValue = 1, MaxValue = 1, DefaultValue = 1, Value = 1, SaveRecallType = SaveRecallType.None });
            base.ViewAdapter.Add("Density Spectrogram", new IntParameter { Key = "Density Spectrogram", MinValue = 1, MaxValue = 2, DefaultValue = 1, Value = 1, SaveRecallType = SaveRecallType.None });
            base.ViewAdapter.Add("PvT", new IntParameter { Key = "PvT", MinValue = 1, MaxValue = 1, DefaultValue = 1, Value = 1, SaveRecallType = SaveRecallType.None });
            base.ViewAdapter.Add("PvT Spectrum", new IntParameter { Key = "PvT Spectrum", MinValue = 1, MaxValue = 2, DefaultValue = 1, Value = 1, SaveRecallType = SaveRecallType.None });
            base.ViewAdapter.Add("PvT Spectrogram", new IntParameter { Key = "PvT Spectrogram", MinValue = 1, MaxValue = 3, DefaultValue = 1, Value = 1, SaveRecallType = SaveRecallType.None });
            base.ViewAdapter.Add("PvT Grams", new IntParameter { Key = "PvT Grams", MinValue = 1, MaxValue = 4, DefaultValue = 1, Value = 1, SaveRecallType = SaveRecallType.None });
            // Multi Grams is registered only with the powergram feature enabled, matching its
            // entry in the view switch table built in CreateDependencies.
            if (_usePowergramFeature)
            {
                base.ViewAdapter.Add("Multi Grams", new IntParameter { Key = "Multi Grams", MinValue = 1, MaxValue = 5, DefaultValue = 1, Value = 1, SaveRecallType = SaveRecallType.None });
            }
            // The marker table and peak table are disabled now and by default.
            IBooleanParameter par11 = this._dataDictionary.SafeGet<IBooleanParameter>("MarkerTableState");
            par11.DefaultEnableState = false;
            par11.Enabled = false;
            IBooleanParameter par12 = this._dataDictionary.SafeGet<IBooleanParameter>("PeakTableOn");
            par12.DefaultEnableState = false;
            par12.Enabled = false;

            base.ViewAdapter.Add("Powergram", new IntParameter { Key = "Powergram", MinValue = 1, MaxValue = 4, DefaultValue = 1, Value = 1, SaveRecallType = SaveRecallType.None });

            // The average counter may run up to the platform database's ArrayMaxStorage.
            IIntParameter par13 = this._dataDictionary.SafeGet<IIntParameter>("Average Counter");
            par13.MaxValue = (int)this._platformDatabase["ArrayMaxStorage"];
            // Cached coupling flag. When it is true, each trigger counts as one result in the
            // acquisition count and the average counter; otherwise both are scaled by
            // UpdatesPerTrigger.
            this._coupleTrigToTraceNumParam = this._dataDictionary.SafeGet<IBooleanParameter>("CoupleTrigToNumTraces");
        }

        protected override void CreateImportExporters()
        {
            // The exporter and importer share one metadata object built on the data dictionary.
            RtsaTraceMetaData rtsaMetaData = new RtsaTraceMetaData(base.DataDictionary);
            base.TraceExporter = new RtsaTraceExporter(rtsaMetaData);
            base.TraceImporter = new RtsaTraceImporter(rtsaMetaData);
        }

        /// <summary>
        /// Registers the RTSA state factories in a StateFactoryManager that is disposed when the
        /// using block ends. The bandwidth and sweep-control factories are also kept in fields
        /// because CreateParameterGroups calls ConnectScpi on them. The measurement-setup and
        /// view-display parameter groups are built here with this measurement as owner.
        /// </summary>
        protected override void AddSpecificStateFactories()
        {
            using (StateFactoryManager manager = new StateFactoryManager(base.DataDictionary, base.ScpiExtender))
            {
                manager.Add(new MeasSetupParamFactory(this._dataDictionary, base.ScpiName, true), true);
                this._measSetupGroup = new MeasSetupParamGroup(this);
                manager.Add(new ViewDisplayStateFactory(), true);
                this._bandStateFactory = new BandwidthStateFactory();
                manager.Add(this._bandStateFactory, true);
                manager.Add(new RtsaStateFactory(this), true);
                this._sweepControlFactory = new SweepControlStateFactory(this._dataDictionary);
                manager.Add(this._sweepControlFactory, true);
                manager.Add(new TraceDetectorStateFactory(this._dataDictionary), true);
                manager.Add(new PvtXScaleStateFactory(this._dataDictionary), true);
                manager.Add(new AmplitudeStateFactory(this._dataDictionary, this._parentApp), true);
                manager.Add(new MeasSetupStateFactory(this._dataDictionary), true);
                manager.Add(new SpanStateFactory(this._dataDictionary), true);
                this._viewDisplayGroup = new ViewDisplayParamGroup(this);
            }
            // Adds signal ID support as a disabled flag fixed at false and excluded from save and
            // recall. PrepareResources and ReleaseResources separately toggle the base class's
            // _sigIdSupported.
            IBooleanParameter gap = new BooleanParameter
            {
                Key = "SidIDSupported",
                Enabled = false,
                DefaultEnableState = false,
                DefaultValue = false,
                Value = false,
                SaveRecallType = SaveRecallType.None
            };
            this._dataDictionary.Add("SidIDSupported", gap);
            ImmediateAction autoLevels = this._dataDictionary.SafeGet<ImmediateAction>("AutoDensityLevels");
            // The AutoDensityLevels action is bound by method name through
            // Delegate.CreateDelegate. Renaming AutoAdjustDensityLevels or changing its signature
            // makes this call throw ArgumentException.
            autoLevels.CallbackDelegate = Delegate.CreateDelegate(typeof(Action), this, "AutoAdjustDensityLevels");
        }

        protected override void CreateDependencies()
        {
            // Loads the dependency rules found in the RTSA and GPSA dependency namespaces; the
            // lines after it replace, add or extend specific rules.
            base.CreateDependencies("BriroDor.Measurements.Rtsa", "BriroDor.GPSA.Deps");
            // The default mechanical attenuator rule is swapped for one built with false as its
            // extra argument.
            base._dependencyResolver.Remove("MechAttenDepInfo");
            base._dependencyResolver.Add(new MechAttenDepInfo(this._dataDictionary, false));
            base._dependencyResolver.Add(new PureSuperiorDepInfo(this._dataDictionary, "Persistence", false));
            base._dependencyResolver.Add(new PureSuperiorDepInfo(this._dataDictionary, "MaxPersistence", false));
            base._dependencyResolver.Add(new PureSuperiorDepInfo(this._dataDictionary, "RtsaRBWShape", false));
            base._dependencyResolver.Add(new PureSuperiorDepInfo(this._dataDictionary, "YScalePerDiv", false));
            base._dependencyResolver.Add(new PureSuperiorDepInfo(this._dataDictionary, "Continuous Mode", false));
            // Runs after the base rules are loaded because it fetches CurrentCFMinMaxDepInfo from
            // the resolver.
            this.InitializeCfMinMaxDep();
            base._dependencyResolver.Add(new RtsaTraceStorageDepthDepInfo(this._dataDictionary, null));
            // The marker Z position rule and the trace marker rule both take the storage-depth
            // rule's type as argument; that rule is added just before them.
            Type[] arg = new Type[] { typeof(RtsaTraceStorageDepthDepInfo) };
            base._dependencyResolver.Add(new MarkerZPosUIInfo(this._dataDictionary, arg));
            Type[] arguments = new Type[] { typeof(RtsaTraceStorageDepthDepInfo) };
            base._dependencyResolver.Add(new TraceMarkerDepInfo(this._dataDictionary, arguments));
            base._dependencyResolver.Add(new PhaseNoiseOptAutoDepInfo(this._dataDictionary));
            // Maps each RTSA view-menu value to the view name used by the view switch rule, which
            // reads the selection from the RtsaViewMenu key. Names such as Density, PvT and
            // Powergram match the view adapter entries from CreateParameterGroups.
            Dictionary<Enum, string> viewSwitchTable = new Dictionary<Enum, string>();
            viewSwitchTable.Add(RtsaViewMenu.Density, "Density");
            viewSwitchTable.Add(RtsaViewMenu.Normal, "Normal");
            viewSwitchTable.Add(RtsaViewMenu.Pvt, "PvT");
            viewSwitchTable.Add(RtsaViewMenu.Spectrogram, "Spectrogram");
            viewSwitchTable.Add(RtsaViewMenu.TraceZoom, "Trace Zoom");
            viewSwitchTable.Add(RtsaViewMenu.ZoneSpan, "Zone Span");
            viewSwitchTable.Add(RtsaViewMenu.PvtSpectrum, "PvT Spectrum");
            viewSwitchTable.Add(RtsaViewMenu.PvtSpectrogram, "PvT Spectrogram");
            viewSwitchTable.Add(RtsaViewMenu.Powergram, "Powergram");
            viewSwitchTable.Add(RtsaViewMenu.PvtGrams, "PvT Grams");
            if (_usePowergramFeature)
            {
                viewSwitchTable.Add(RtsaViewMenu.MultiGrams, "Multi Grams");
            }
            viewSwitchTable.Add(RtsaViewMenu.DensitySpectrogram, "Density Spectrogram");
            viewSwitchTable.Add(RtsaViewMenu.MarkerTable, "Marker Table");
            viewSwitchTable.Add(RtsaViewMenu.PeakTable, "Peak Table");
            // The view switch rule names RtsaViewMenuDepInfo as its superior and carries the
            // measurement info.
            base._dependencyResolver.Add(new WpfSimpleViewSwitchDepInfo(this._dataDictionary, new string[] { typeof(RtsaViewMenuDepInfo).Name })
            {
                Measinfo = base.MeasurementInfo,
                ViewSwitchDataKey = "RtsaViewMenu",
                ViewNameTable = viewSwitchTable
            });
            base._dependencyResolver.Add(new RtsaMarkerTableViewDepInfo(this._dataDictionary, base.MeasurementInfo));
            base._dependencyResolver.Add(new RtsaPeakTableViewDepInfo(this._dataDictionary, base.MeasurementInfo));
            base._dependencyResolver.Add(new PureSuperiorDepInfo(this._dataDictionary, "DensityResultState", false));
            base._dependencyResolver.Add(new PureSuperiorDepInfo(this._dataDictionary, "PvtResultState", false));
            base._dependencyResolver.Add(new PureSuperiorDepInfo(this._dataDictionary, "TraceZoomState", false));
            base._dependencyResolver.Add(new PureSuperiorDepInfo(this._dataDictionary, "SweptMeasResult", false));
            base._dependencyResolver.Add(new PonRecallEventDepInfo(this));
            // Extends existing rules: PvT sweep time is added as a superior of trace sweep time,
            // and the FMT and level trigger delay rules are added as superiors of the general
            // trigger delay rule.
            TraceSweepTimeDepInfo traceSweepTimeDepInfo = (TraceSweepTimeDepInfo)base._dependencyResolver.GetDependencyInfo(typeof(TraceSweepTimeDepInfo), true);
            traceSweepTimeDepInfo.SuperiorList.Add(typeof(PvtSweepTimeDepInfo).Name);
            TriggerDelayDepInfo delayDepInfo = (TriggerDelayDepInfo)base._dependencyResolver.GetDependencyInfo(typeof(TriggerDelayDepInfo), true);
            delayDepInfo.SuperiorList.Add(typeof(RtsaFmtTriggerDelayDepInfo).Name);
            delayDepInfo.SuperiorList.Add(typeof(RtsaLevelTriggerDelayDepInfo).Name);
            // Digital bus wideband streaming rules, including the two marker channels and the LVDS
            // output, are added for the settings CustomSweepSetup copies to the engine.
            base.DependencyResolver.Add(new PureSuperiorDepInfo(this._dataDictionary, "Digital Bus Wideband", "DigitalBusWidebandDepInfo"));
            base.DependencyResolver.Add(new PureSuperiorDepInfo(this._dataDictionary, "Digital Bus Wideband Data", "DigitalBusWidebandDataDepInfo"));
            base.DependencyResolver.Add(new DigitalBusMark1DepInfo(this._dataDictionary));
            base.DependencyResolver.Add(new DigitalBusMark2DepInfo(this._dataDictionary));
            base.DependencyResolver.Add(new DigitalBusMark1StateDepInfo(this._dataDictionary));
            base.DependencyResolver.Add(new DigitalBusMark2StateDepInfo(this._dataDictionary));
            base.DependencyResolver.Add(new PureSuperiorDepInfo(this._dataDictionary, "Digital Bus LVDS Out", "DigitalBusLvdsOutDepInfo"));
            base.DependencyResolver.Add(new RtsaTraceMathTypeDepInfo(this._dataDictionary, null));
        }

        protected override void AddSystemIOPropertyDepInfos()
        {
            // After the base adds its system I/O rules, the combined IF output rule is replaced by
            // the RTSA one.
            base.AddSystemIOPropertyDepInfos();
            base.DependencyResolver.Remove(typeof(CombinedIfOutDepInfo).Name);
            base.DependencyResolver.Add(new RtsaIfOutDepInfo(this));
        }

        protected override void InitializeCfMinMaxDep()
        {
            // Points the center-frequency limit rule at the RtsaSpanDef and SpanMax keys.
            CurrentCFMinMaxDepInfo depInfo = (CurrentCFMinMaxDepInfo)base._dependencyResolver.GetDependencyInfo("CurrentCFMinMaxDepInfo");
            depInfo.LoadSpanStuff("RtsaSpanDef", "SpanMax");
        }

        protected override void CreateMeasReadFetch()
        {
            // Creates the RTSA read/fetch handler, with UpdateMeasReadFetchData supplying its list
            // values.
            base._measReadFetch = new RtsaMeasReadFetch("RTSA", 9, true, new MeasReadFetch.ListValueQueryDelagate(this.UpdateMeasReadFetchData));
        }

        /// <summary>
        /// Sets up the simultaneous-trace configuration, the view-switch hooks and the FMT feature
        /// with its serializer and first mask.
        /// </summary>
        protected override void CustomInit()
        {
            int numTraces = (int)this._dataDictionary["NUM_TRACES"];
            // The trace configuration is built from 3 and the NUM_TRACES count, and the
            // user-to-engine map is filled before the engine's FFT switch and status bits are
            // configured.
            SimultaneousTraceConfig smdConfig = new SimultaneousTraceConfig(3, numTraces);
            this._smdConfig = smdConfig;
            this.SetupUserTraceToEngineMap();
            // The engine's sweep FFT is disabled, and the status bits accept several triggers
            // within one sweep.
            this._engine.Sweep.AllowFft = false;
            this._statusBits.AllowMultipleTriggersPerSweep = true;
            // Changing either the virtual measurement or the active view name runs
            // MeasOrViewSwitch, which resyncs trace properties and the marker trace.
            base.DataDictionary.SafeGet<IEnumParameter>("RtsaVirtualMeas").ValueChanged += new EventHandler(this.MeasOrViewSwitch);
            base.DataDictionary.SafeGet<IStringParameter>("ActiveViewName").ValueChanged += new EventHandler(this.MeasOrViewSwitch);
            // The FMT feature must exist before AddScpi, which calls its ConnectScpi. Its
            // serializer is registered for mask data.
            this._fmtFeature = new FmtFeature(base.DataDictionary, this._engine);
            base.DataSerializers.Add(DataContainerType.GpsaMask, new FMTSerializer(this._fmtFeature, base.ScpiName));
            Hashtable ht = base.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            double spanMax = (double)ht["RtsaSpanMax"];
            // The first mask is created using the platform's maximum real-time span.
            this._fmtFeature.CreateNewMask(0, spanMax);
        }

        /// <summary>
        /// Assigns each user trace an engine path. Traces 1 up to the PvT start index use path 2
        /// when the engine is doing a spectrogram and path 0 otherwise; the PvT start trace uses
        /// path 1 and every later trace path 3. For example, with the PvT start at 7 and 12 traces,
        /// traces 1 to 6 go to 0 or 2, trace 7 to 1, and traces 8 to 11 to 3. Paths 1 and 3 are the
        /// ones ConfigPvtResults marks as time domain, and path 2 is the spectrum slot
        /// ConfigSpectrogramResults turns on. Index 0 is not touched.
        /// </summary>
        private void SetupUserTraceToEngineMap()
        {
            int numTraces = (int)this._dataDictionary["NUM_TRACES"];
            int bonusPath = this._engine.SweepParms.DoSpectrogram ? 2 : 0;
            for (int i = 1; i < RtsaCommon.GetPvtStartIndex(); i++)
            {
                this._smdConfig.UserToEngineMap[i] = bonusPath;
            }
            this._smdConfig.UserToEngineMap[RtsaCommon.GetPvtStartIndex()] = 1;
            for (int i = RtsaCommon.GetPvtStartIndex() + 1; i < numTraces; i++)
            {
                this._smdConfig.UserToEngineMap[i] = 3;
            }
        }

        protected override void InitializeDisplayTitle()
        {
            // The display title is shown with no SCPI title command attached.
            base._viewAdapter.InitializeDisplayTitle("Real Time SA", MeasurementViewAdapter.DisplayTitleScpi.None);
        }

        protected override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// Subscribes to continuous-mode and average-count changes and to the engine's result and
        /// pause events, turns signal ID off and runs OnSetup, then takes the engine's results
        /// object. ReleaseResources undoes each of these, so the two must stay paired.
        /// </summary>
        public override void PrepareResources()
        {
            base.PrepareResources();
            base.ContinuousMode.ValueChanged += new EventHandler(this.OnContinuousChanged);
            base._averageNumber.ValueChanged += new EventHandler(this.SetupChanged);
            this._streamingScale = this._dataDictionary.SafeGet<IDoubleParameter>("Digital Bus Wideband Scale");
            base._sigIdSupported.Value = false;
            this._engine.ResultsChanged += new EventHandler(this.OnNewData);
            this._engine.Paused += new EventHandler(this.OnPaused);
            this._engine.Resumed += new EventHandler(this.OnResumed);
            this._engine.PauseAborted += new EventHandler(this.OnPauseAborted);
            this.OnSetup();
            this._results = this._engine.Sweep.RtsaResults;
            base.DataDictionary["RtsaResults"] = this._results;
        }

        protected override void ReleaseEngineResources()
        {
            // Engine resources are released with false as the argument.
            this._engine.ReleaseResources(false);
        }

        public override void ReleaseResources()
        {
            // Unsubscribing with a new delegate works because delegate equality compares target
            // and method. The order mirrors PrepareResources, and signal ID support is turned back
            // on.
            this._engine.ResultsChanged -= new EventHandler(this.OnNewData);
            this._engine.Paused -= new EventHandler(this.OnPaused);
            this._engine.Resumed -= new EventHandler(this.OnResumed);
            this._engine.PauseAborted -= new EventHandler(this.OnPauseAborted);
            base._sigIdSupported.Value = true;
            base._averageNumber.ValueChanged -= new EventHandler(this.SetupChanged);
            base.ContinuousMode.ValueChanged -= new EventHandler(this.OnContinuousChanged);
            base.ReleaseResources();
        }

        protected override void SetResultSerializer()
        {
            // Registers the measurement-result serializer under AnalysisPowerMeas, the container
            // type that the density and powergram MMEMory store commands export. It also sets the
            // default trace folder.
            IDataSerializer serializer = new RtsaMeasResultSerializer(DataObject.SyncRoot, (DataDictionary)base.DataDictionary, this._engine, this._engineAdapters.Traces, base.ParentApplication.ApplicationInfo.ScpiName, null);
            base.DataSerializers.Add(DataContainerType.AnalysisPowerMeas, serializer);
            this._engineAdapters.Traces.InitialDirectory = "RTSA\\data\\traces";
        }

        /// <summary>
        /// Waits for any state recall to finish by yielding the thread in a loop. Unless a pause is
        /// in effect, it then refreshes the results reference, runs OnSetup if the sweep needs
        /// configuring, and records the result counter before the base starts acquiring.
        /// </summary>
        protected override void OnAcquisition()
        {
            while (base.ParentApplication.IsStateRecalling)
            {
                Thread.Sleep(0);
            }
            // While pausing, the acquisition is skipped with only a trace warning, and the base
            // acquisition does not run.
            if (this._isPausing.Value)
            {
                Trace.WriteLineIf(MeasurementBase._debug.TraceWarning, "OnAcquisition hit while paused.", this._name);
            }
            else
            {
                this._results = this._engine.Sweep.RtsaResults;
                base.DataDictionary["RtsaResults"] = this._results;
                if (this._configureSweep)
                {
                    this.OnSetup();
                }
                // Recording the counter here means OnNewData reports a completed sweep only for
                // results that arrive after this acquisition began.
                this._lastResultCounter = this._results.ResultCounter;
                base.OnAcquisition();
            }
        }

        /// <summary>
        /// Opens the pause event first, so a new setup never begins with the event closed. When
        /// histogram results are on and the first trace is updating, all traces from 1 are cleared.
        /// The spectrum count restarts at zero, so the next OnNewData treats the whole result
        /// counter as new.
        /// </summary>
        protected override void OnSetup()
        {
            this._pauseCompleted.Set();
            base.OnSetup();
            if (this._engine.Sweep.Inputs.DoHistogram && ((IBooleanParameter)this._userTraceUI.TraceUpdates[0]).Value)
            {
                this._userTraceUI.DoClearAllTraces(1);
            }
            this._lastSpecCount = 0L;
        }

        /// <summary>
        /// Translates the selected view into SweepParms result flags. It then copies update timing,
        /// time-qualified trigger settings, acquisition count, persistence, FFT window and wideband
        /// streaming from the dictionary. In a user-defined view the flags follow which results are
        /// on; otherwise the RtsaViewMenu value chooses a fixed set.
        /// </summary>
        protected override void CustomSweepSetup()
        {
            base.CustomSweepSetup();
            SweepEngine sweep = this._engine.Sweep;
            SweepParms parms = sweep.Inputs;
            // The engine always acquires in Swept mode, whatever the Sweep Type parameter holds.
            if (!((AcquisitionTech)this._sweepTypeHW.Value).Equals(AcquisitionTech.Swept))
            {
                parms.AcquisitionTech = AcquisitionTech.Swept;
            }
            RtsaViewMenu rtsaViewMenu = (RtsaViewMenu)this._dataDictionary.SafeGet<IEnumParameter>("RtsaViewMenu").Value;
            bool sweptDensityActive = this._dataDictionary.SafeGet<IBooleanParameter>("SweptDensityActive").Value;
            // DualDomain is cleared here and set again only by ConfigPvtResults. The sweep time is
            // taken through RtsaCommon, with the current engine value passed in.
            parms.DualDomain = false;
            parms.SweepTime = RtsaCommon.GetSweepTimeFromCorrectSource(this._dataDictionary, parms.SweepTime);
            // In a user view, density forces spectrum slot 0 on with slots 1 and 2 off. When
            // choosing the extra configuration, PvT or powergram results take priority over
            // spectrogram, which takes priority over plain spectrum.
            if (BriroDor.Utils.ViewUtil.IsUserView())
            {
                parms.DoHistogram = RtsaCommon.IsDensityResultOn(this._dataDictionary);
                if (parms.DoHistogram)
                {
                    parms.DoSpectrum[0] = true;
                    parms.DoSpectrum[1] = parms.DoSpectrum[2] = false;
                }
                bool powergram = RtsaCommon.IsPvtResultOn(this._dataDictionary);
                parms.DoPowergram = powergram;
                bool haveTimeDomainUserTraces = RtsaCommon.IsPvtTraceResultOn(this._dataDictionary);
                parms.DoRtPvt = haveTimeDomainUserTraces;
                if (powergram | haveTimeDomainUserTraces)
                {
                    this.ConfigPvtResults(rtsaViewMenu, ref parms);
                }
                else if (RtsaCommon.IsSpectrogramResultOn(this._dataDictionary))
                {
                    this.ConfigSpectrogramResults(ref parms);
                }
                else if (RtsaCommon.IsSpectrumResultOn(this._dataDictionary))
                {
                    parms.DoSpectrum[0] = true;
                }
            }
            else
            {
                switch (rtsaViewMenu)
                {
                    // In these cases the gram and PvT flags are set explicitly, so a view switch
                    // does not inherit them from the previous view.
                    case RtsaViewMenu.Density:
                        parms.DoHistogram = true;
                        parms.DoSpectrogram = false;
                        parms.DoRtPvt = false;
                        parms.DoPowergram = false;
                        parms.DoRtPowergram = false;
                        parms.DoRtSpectrogram = false;
                        parms.DoSpectrum[0] = true;
                        parms.DoSpectrum[1] = parms.DoSpectrum[2] = parms.DoSpectrum[3] = false;
                        break;

                    case RtsaViewMenu.Spectrogram:
                        parms.DoHistogram = false;
                        parms.DoRtPvt = false;
                        parms.DoPowergram = false;
                        parms.DoRtPowergram = false;
                        parms.DoRtSpectrogram = false;
                        this.ConfigSpectrogramResults(ref parms);
                        break;

                    // Density Spectrogram combines the histogram with the spectrogram
                    // configuration, which selects spectrum slot 2.
                    case RtsaViewMenu.DensitySpectrogram:
                        parms.DoHistogram = true;
                        parms.DoRtPvt = false;
                        parms.DoPowergram = false;
                        parms.DoRtPowergram = false;
                        parms.DoRtSpectrogram = false;
                        this.ConfigSpectrogramResults(ref parms);
                        break;

                    // Normal, trace zoom and zone span views all acquire only spectrum slot 0.
                    case RtsaViewMenu.Normal:
                    case RtsaViewMenu.TraceZoom:
                    case RtsaViewMenu.ZoneSpan:
                        parms.DoHistogram = false;
                        parms.DoSpectrogram = false;
                        parms.DoRtPvt = false;
                        parms.DoPowergram = false;
                        parms.DoRtPowergram = false;
                        parms.DoRtSpectrogram = false;
                        parms.DoSpectrum[0] = true;
                        parms.DoSpectrum[1] = parms.DoSpectrum[2] = parms.DoSpectrum[3] = false;
                        break;

                    // The PvT views set their flags first and then call ConfigPvtResults, which
                    // adds dual domain and the PvT detector, points and span.
                    case RtsaViewMenu.Pvt:
                        parms.DoHistogram = false;
                        parms.DoSpectrogram = false;
                        parms.DoRtPvt = true;
                        parms.DoPowergram = false;
                        parms.DoRtPowergram = false;
                        parms.DoRtSpectrogram = false;
                        parms.DoSpectrum[0] = parms.DoSpectrum[1] = parms.DoSpectrum[2] = parms.DoSpectrum[3] = false;
                        this.ConfigPvtResults(rtsaViewMenu, ref parms);
                        break;

                    case RtsaViewMenu.PvtSpectrum:
                        parms.DoHistogram = false;
                        parms.DoSpectrogram = false;
                        parms.DoRtPvt = true;
                        parms.DoPowergram = false;
                        parms.DoRtPowergram = false;
                        parms.DoRtSpectrogram = false;
                        parms.DoSpectrum[0] = true;
                        parms.DoSpectrum[2] = parms.DoSpectrum[1] = parms.DoSpectrum[3] = false;
                        this.ConfigPvtResults(rtsaViewMenu, ref parms);
                        break;

                    case RtsaViewMenu.PvtSpectrogram:
                        parms.DoHistogram = false;
                        parms.DoSpectrogram = true;
                        parms.DoRtPvt = true;
                        parms.DoPowergram = false;
                        parms.DoRtPowergram = false;
                        parms.DoRtSpectrogram = false;
                        parms.DoSpectrum[2] = true;
                        parms.DoSpectrum[0] = parms.DoSpectrum[1] = parms.DoSpectrum[3] = false;
                        this.ConfigPvtResults(rtsaViewMenu, ref parms);
                        break;

                    case RtsaViewMenu.Powergram:
                        parms.DoHistogram = false;
                        parms.DoSpectrogram = false;
                        parms.DoRtPvt = true;
                        parms.DoPowergram = true;
                        parms.DoRtPowergram = false;
                        parms.DoRtSpectrogram = false;
                        parms.DoSpectrum[2] = true;
                        parms.DoSpectrum[0] = parms.DoSpectrum[1] = parms.DoSpectrum[2] = parms.DoSpectrum[3] = false;
                        this.ConfigPvtResults(rtsaViewMenu, ref parms);
                        break;

                    case RtsaViewMenu.PvtGrams:
                        parms.DoHistogram = false;
                        parms.DoSpectrogram = true;
                        parms.DoRtPvt = true;
                        parms.DoPowergram = true;
                        parms.DoRtPowergram = false;
                        parms.DoRtSpectrogram = false;
                        parms.DoSpectrum[2] = true;
                        parms.DoSpectrum[0] = parms.DoSpectrum[1] = parms.DoSpectrum[3] = false;
                        this.ConfigPvtResults(rtsaViewMenu, ref parms);
                        break;

                    // Multi Grams is the only view that turns on the real-time powergram and
                    // real-time spectrogram.
                    case RtsaViewMenu.MultiGrams:
                        parms.DoHistogram = false;
                        parms.DoSpectrogram = true;
                        parms.DoRtPvt = true;
                        parms.DoPowergram = true;
                        parms.DoRtPowergram = true;
                        parms.DoRtSpectrogram = true;
                        parms.DoSpectrum[2] = true;
                        parms.DoSpectrum[0] = parms.DoSpectrum[1] = parms.DoSpectrum[3] = false;
                        this.ConfigPvtResults(rtsaViewMenu, ref parms);
                        break;

                    default:
                        parms.DoHistogram = true;
                        break;
                }
            }
            // Only the Density Spectrogram view tells the engine to skip its initial data load
            // after a pause.
            if (rtsaViewMenu == RtsaViewMenu.DensitySpectrogram)
            {
                this._engine.DoInitialLoadOfDataAfterPause = false;
            }
            else
            {
                this._engine.DoInitialLoadOfDataAfterPause = true;
            }
            // The user trace map is rebuilt after the flags are chosen and is handed to the
            // engine's user trace handler.
            this.SetupUserTraceToEngineMap();
            this._engine.UserTraceHandler.UiToEngineMapping = this._smdConfig.UserToEngineMap;
            parms.UpdateInterval = this._dataDictionary.SafeGet<ITimeParameter>("UpdateInterval").Value;
            parms.UpdateFrequency = this._dataDictionary.SafeGet<IIntParameter>("UpdateFrequency").Value;
            parms.UpdateFrequencyAuto = this._dataDictionary.SafeGet<IBooleanParameter>("UpdateFrequencyAuto").Value;
            parms.LimitSpectrogramUpdate = this._dataDictionary.SafeGet<IBooleanParameter>("LimitSpectrogramUpdate").Value;
            // Updates per trigger come from RtsaCommon and scale the acquisition count below.
            parms.UpdatesPerTrigger = RtsaCommon.GetUpdatesPerTrigger(this._dataDictionary);
            parms.TQTTime1 = this._dataDictionary.SafeGet<ITimeParameter>("TqtTimeDuration1").Value;
            parms.TQTTime2 = this._dataDictionary.SafeGet<ITimeParameter>("TqtTimeDuration2").Value;
            parms.TQTCriteria = (TimeQualifiedCriteria)this._dataDictionary.SafeGet<IEnumParameter>("TqtCriteria").Value;
            // The acquisition count is 0 in continuous mode. In single mode it is the averaging
            // number when averaging is on and swept density is off, otherwise 1. When updates per
            // trigger is above zero and trigger coupling is off, the count is multiplied by it:
            // averaging 10 with 4 updates gives 40, while continuous mode stays 0. A count above 1
            // marks hardware averaging.
            int acquistionCount = base.ContinuousMode.Value ? 0 : (((base._averageState.Value && !sweptDensityActive) ? this._averageNumber.Value : 1));
            if (parms.UpdatesPerTrigger > 0)
            {
                acquistionCount *= this._coupleTrigToTraceNumParam.Value ? 1 : parms.UpdatesPerTrigger;
            }
            parms.AcquisitionCount = acquistionCount;
            this._hwAveraging = acquistionCount > 1;
            // Maximum persistence is sent as infinite persistence; otherwise the Persistence time
            // is passed as a float.
            if (this._dataDictionary.SafeGet<IBooleanParameter>("MaxPersistence").Value)
            {
                parms.Persistence = float.PositiveInfinity;
            }
            else
            {
                parms.Persistence = (float)this._dataDictionary.SafeGet<ITimeParameter>("Persistence").Value;
            }
            // The RBW shape chooses the FFT window type and the RBW choice chooses its window
            // length, both through PhysicsTypeRules.
            RtsaFilterType fltType = (RtsaFilterType)this._dataDictionary.SafeGet<IEnumParameter>("RtsaRBWShape").Value;
            parms.FFTWindow = PhysicsTypeRules.MapUItoCommonFftWindow(fltType);
            RtsaBWType bwType = (RtsaBWType)this._dataDictionary.SafeGet<IEnumParameter>("RtsaRBWs").Value;
            int bwLength = PhysicsTypeRules.MapUIBwToWindowLength(bwType);
            parms.FFTWindowLength = bwLength;
            // Platforms whose LO mapping has spur avoidance use the spur-avoidance table; all
            // others use maximum mixer harmonic order.
            ILoMapping mapping = (ILoMapping)this._platform["LOMapping"];
            parms.PNOMappingTable = mapping.HasSpurAvoidance ? PNOMappingTable.SpurAvoidance : PNOMappingTable.MaximumMixerHarmonicOrder;
            // Wideband streaming, its data type and both marker channels (source, level, slope,
            // delay and delay state) are copied from the digital bus parameters.
            parms.WidebandStreaming = this._dataDictionary.SafeGet<IBooleanParameter>("Digital Bus Wideband").Value;
            parms.WidebandStreamingData = (DigitalBusData)this._dataDictionary.SafeGet<IEnumParameter>("Digital Bus Wideband Data").Value;
            parms.WidebandStreamingMark1 = this._dataDictionary.SafeGet<IBooleanParameter>("Digital Bus Mark 1 State").Value;
            parms.WidebandStreamingMark2 = this._dataDictionary.SafeGet<IBooleanParameter>("Digital Bus Mark 2 State").Value;
            parms.WidebandStreamingMark1Source = (TriggerSource)this._dataDictionary.SafeGet<IEnumParameter>("Digital Bus Mark 1").Value;
            parms.WidebandStreamingMark1Level = this._dataDictionary.SafeGet<IDoubleParameter>("Stream1TriggerLevel").Value;
            parms.WidebandStreamingMark1Slope = (Slope)this._dataDictionary.SafeGet<IEnumParameter>("Stream1TriggerSlope").Value;
            parms.WidebandStreamingMark1Delay = this._dataDictionary.SafeGet<IDoubleParameter>("Stream1TriggerDelay").Value;
            parms.WidebandStreamingMark1DelayState = this._dataDictionary.SafeGet<IBooleanParameter>("Stream1TriggerDelayState").Value;
            parms.WidebandStreamingMark2Source = (TriggerSource)this._dataDictionary.SafeGet<IEnumParameter>("Digital Bus Mark 2").Value;
            parms.WidebandStreamingMark2Level = this._dataDictionary.SafeGet<IDoubleParameter>("Stream2TriggerLevel").Value;
            parms.WidebandStreamingMark2Slope = (Slope)this._dataDictionary.SafeGet<IEnumParameter>("Stream2TriggerSlope").Value;
            parms.WidebandStreamingMark2Delay = this._dataDictionary.SafeGet<IDoubleParameter>("Stream2TriggerDelay").Value;
            parms.WidebandStreamingMark2DelayState = this._dataDictionary.SafeGet<IBooleanParameter>("Stream2TriggerDelayState").Value;
            parms.UseWBDIFDuplex = this._dataDictionary.SafeGet<IBooleanParameter>("UseWBDIFDuplex").Value;
            parms.InputImpedance =  this._dataDictionary.SafeGet<IImpedanceParameter>("Impedance").Value;
        }

        /// <summary>
        /// Turns on the spectrogram and spectrum slot 2 only. It asks for three simultaneous traces
        /// beyond the detector count, for example 6 when NumDetectors is 3.
        /// </summary>
        private void ConfigSpectrogramResults(ref SweepParms config)
        {
            config.DoSpectrogram = true;
            config.DoSpectrum[0] = config.DoSpectrum[1] = config.DoSpectrum[3] = false;
            config.DoSpectrum[2] = true;
            config.SimultaneousTraces = this._smdConfig.NumDetectors + 3;
        }

        /// <summary>
        /// Marks the sweep dual-domain with engine paths 1 and 3 as time domain, matching the paths
        /// SetupUserTraceToEngineMap gives PvT traces. It uses the same simultaneous-trace count as
        /// the spectrogram setup and copies the PvT detector, point count and span.
        /// </summary>
        private void ConfigPvtResults(RtsaViewMenu rtsaViewMenu, ref SweepParms config)
        {
            config.DualDomain = true;
            config.TimeDomainTraceIndex = new int[] { 1, 3 };
            config.SimultaneousTraces = this._smdConfig.NumDetectors + 3;
            IEnumParameter pvtDetector = base.DataDictionary.SafeGet<IEnumParameter>("PvtDetector");
            config.PvtDetector = (Detector)pvtDetector.Value;
            IIntParameter pvtPoints = this._dataDictionary.SafeGet<IIntParameter>("PvtPoints");
            config.DataAmountTimeDomain = pvtPoints.Value;
            IFrequencyParameter pvtSpan = this._dataDictionary.SafeGet<IFrequencyParameter>("PvtSpan");
            config.PvtSpan = pvtSpan.Value;
        }

        /// <summary>
        /// Overridden with an empty body, so no uncal check runs for this measurement.
        /// </summary>
        public override void CheckMeasUncal()
        {
        }

        /// <summary>
        /// Handles the engine's ResultsChanged event and ignores it during state recall. It takes
        /// DataObject.SyncRoot and then the engine lock; taking the two in the same order
        /// everywhere avoids deadlock. Inside the locks it updates density transmission, the
        /// streaming scale and the average counter, and then runs base result processing.
        /// Completion signalling runs after both locks are released.
        /// </summary>
        protected void OnNewData(object sender, EventArgs e)
        {
            if (base.ParentApplication.IsStateRecalling)
            {
                return;
            }
            AssertUtil.DebugAssert("OnNewData", this._engine.Sweep.Enabled, "_engine.Sweep is not enabled.", "", null);
            // The first event after the results were null picks them up from the engine and
            // republishes them.
            if (this._results == null)
            {
                this._results = this._engine.Sweep.RtsaResults;
                base.DataDictionary["RtsaResults"] = this._results;
            }
            if (this._persistenceTest != null)
            {
                this._persistenceTest.NewDataTick();
            }
            lock (DataObject.SyncRoot)
            {
                lock (this._engine)
                {
                    if (this._handlingData)
                    {
                        return;
                    }
                    // No processing happens while presetting or when the engine has no results;
                    // the guard is cleared so the next event is handled.
                    if ((this._engine.Sweep.RtsaResults == null) || this._presetting.Value)
                    {
                        this._handlingData = false;
                        return;
                    }
                    this._handlingData = true;
                    // specDelta is the number of results since the previous pass; OnSetup resets
                    // _lastSpecCount to 0.
                    long resultCtr = this._results.ResultCounter;
                    long specDelta = resultCtr - this._lastSpecCount;
                    try
                    {
                        if (this._xmitDensity)
                        {
                            this.XmitNewDensity(this._results);
                        }
                        double scale = this._engine.Sweep.StreamingScaleFactor;
                        if ((this._streamingScale.Value != scale) && !double.IsNaN(scale))
                        {
                            this._streamingScale.Value = scale;
                        }
                        // Without averaging, the counter is held at 1.
                        if (!base._averageState.Value)
                        {
                            if (base.AverageCounter.Value != 1)
                            {
                                base.AverageCounter.Value = 1;
                            }
                        }
                        else
                        {
                            // With averaging, the counter rises only when new results arrived and
                            // it is behind. With no updates per trigger it always rises; otherwise
                            // it must be below the result counter divided by updates per trigger,
                            // or by 1 when coupled.
                            int dpt = this._engine.Sweep.Inputs.UpdatesPerTrigger;
                            if ((specDelta > 0L) && ((dpt == 0) || (this._averageCounter.Value < (resultCtr / (this._coupleTrigToTraceNumParam.Value ? 1 : dpt)))))
                            {
                                if (MeasurementBase._debug.TraceVerbose)
                                {
                                    Trace.WriteLine("Adjusting average counter up by " + specDelta);
                                }
                                // The increase is specDelta, or, with uncoupled updates per
                                // trigger, specDelta divided by that value and at least 1, and the
                                // result is capped at the averaging number. For example, counter 3
                                // with specDelta 5 and 2 updates per trigger gives 3 + 2 = 5, and
                                // specDelta 1 still adds 1.
                                long newVal = this._averageCounter.Value + specDelta;
                                if (dpt > 0 && !this._coupleTrigToTraceNumParam.Value)
                                {
                                    long temp = specDelta / this._engine.Sweep.Inputs.UpdatesPerTrigger;
                                    if (temp == 0)
                                        temp++;
                                    newVal = this._averageCounter.Value + temp;
                                }
                                this._averageCounter.Value = (int)Math.Min(this._averageNumber.Value, newVal);
                            }
                        }
                    }
                    finally
                    {
                        // The finally block records the counter and clears the guard even if an
                        // update throws, so later events are not blocked.
                        this._lastSpecCount = resultCtr;
                        this._handlingData = false;
                    }
                    // Base result processing still runs inside both locks, after the guard is
                    // cleared.
                    base.OnProcessResults();
                }
            }
            // A changed result counter means a new result since the last acquisition or
            // completion. The status bits then report the sweep completed and start a new one, the
            // engine's overload state is cleared, and the counter is recorded.
            long ctr = this._results.ResultCounter;
            if (ctr != this._lastResultCounter)
            {
                this._statusBits.SweepCompleted(this, EventArgs.Empty);
                this._statusBits.BeginNewSweep();
                this._engine.Sweep.ClearOverload();
                this._lastResultCounter = ctr;
            }
        }

        /// <summary>
        /// Forwards pause and IO-resume requests to the engine. A true ResumeIO flag is consumed by
        /// resetting it to false; with ForceSimulation on, nothing reaches the engine, and after
        /// Stop nothing is forwarded. When a pause is requested and the engine is not yet paused,
        /// the pause event is closed before the engine is told, so it reopens only through a
        /// paused, resumed, aborted, stop, start, abort or setup path.
        /// </summary>
        protected override void OnPausingChanged(object sender, EventArgs e)
        {
            base.OnPausingChanged(sender, e);
            IBooleanParameter resumeIOParam = this._dataDictionary.Contains("ResumeIO") ? this._dataDictionary.SafeGet<IBooleanParameter>("ResumeIO") : null;
            bool resumingIO = (resumeIOParam != null) && resumeIOParam.Value;
            IBooleanParameter forceSimParam = this._dataDictionary.Contains("ForceSimulation") ? this._dataDictionary.SafeGet<IBooleanParameter>("ForceSimulation") : null;
            if ((resumeIOParam != null) && resumeIOParam.Value)
            {
                resumeIOParam.Value = false;
            }
            if ((forceSimParam != null) && forceSimParam.Value)
            {
                return;
            }
            bool pausing = this._isPausing.Value;
            if (!this._stopped && (pausing | resumingIO))
            {
                if (pausing && (!this._engine.EnginePaused))
                {
                    this._pauseCompleted.Reset();
                }
                // Pause receives the current pausing state, so a ResumeIO request with no pause
                // pending passes false.
                this._engine.Pause(pausing);
            }
        }

        /// <summary>
        /// Runs when the engine reports a pause. If _isPausing was not already true, it is set with
        /// OnPausingChanged detached, so the change does not send another Pause call to the engine.
        /// The pause event then opens and the paused SCPI status bit is set.
        /// </summary>
        protected void OnPaused(object sender, EventArgs e)
        {
            if (!this._isPausing.Value)
            {
                this._isPausing.ValueChanged -= new EventHandler(this.OnPausingChanged);
                this._isPausing.Value = true;
                this._isPausing.ValueChanged += new EventHandler(this.OnPausingChanged);
            }
            this._pauseCompleted.Set();
            base.SetPausedSCPIBit(true);
        }

        /// <summary>
        /// Mirror of OnPaused for resume: _isPausing is cleared with the handler detached, the
        /// event opens and the paused status bit is cleared.
        /// </summary>
        protected void OnResumed(object sender, EventArgs e)
        {
            if (this._isPausing.Value)
            {
                this._isPausing.ValueChanged -= new EventHandler(this.OnPausingChanged);
                this._isPausing.Value = false;
                this._isPausing.ValueChanged += new EventHandler(this.OnPausingChanged);
            }
            this._pauseCompleted.Set();
            base.SetPausedSCPIBit(false);
        }

        /// <summary>
        /// A cancelled pause only reopens the event; _isPausing and the status bit are left as they
        /// are.
        /// </summary>
        protected void OnPauseAborted(object sender, EventArgs e)
        {
            this._pauseCompleted.Set();
        }

        /// <summary>
        /// The after-pause and after-resume hooks are empty; the engine event handlers above do the
        /// pause bookkeeping.
        /// </summary>
        protected override void DoWorkAfterPaused()
        {
        }

        protected override void DoWorkAfterResumed()
        {
        }

        /// <summary>
        /// Opens the pause event and marks the measurement stopped before the base stops, so pause
        /// changes from then on are not forwarded to the engine.
        /// </summary>
        public override void Stop()
        {
            this._pauseCompleted.Set();
            this._stopped = true;
            base.Stop();
        }

        /// <summary>
        /// Opens the pause event and clears the stopped flag before the base starts, so pause
        /// requests reach the engine again.
        /// </summary>
        public override void Start()
        {
            this._pauseCompleted.Set();
            this._stopped = false;
            base.Start();
        }

        /// <summary>
        /// Skipped while the dependency resolver is resolving. Otherwise it resyncs all trace
        /// properties (passing false) and updates the marker trace for the engine.
        /// </summary>
        protected void MeasOrViewSwitch(object sender, EventArgs e)
        {
            if (this._dependencyResolver.IsResolving)
            {
                return;
            }
            base.EngineAdapter.Traces.SyncAllTraceProperties(false);
            RtsaCommon.UpdateMarkerTrace(base.DataDictionary, this._engine, null);
        }

        /// <summary>
        /// StoreResults and LoadResults save and restore the engine's diagnostic bucket data
        /// through its DIAG provider, cast to RtsaBucketProvider. LoadResults then runs
        /// ProcessSweptData on the loaded data.
        /// </summary>
        protected void StoreResults()
        {
            RtsaBucketProvider bucketProvider = (RtsaBucketProvider)this._engine.Sweep.DIAGProvider;
            bucketProvider.DIAGStore(@"C:\temp\RtsaDiag.dmp");
        }

        protected void LoadResults()
        {
            RtsaBucketProvider bucketProvider = (RtsaBucketProvider)this._engine.Sweep.DIAGProvider;
            bucketProvider.DIAGLoad(@"C:\temp\RtsaDiag.dmp");
            this._engine.ProcessSweptData();
        }

        /// <summary>
        /// Writes the current density map as CSV, reading it row-major at row * Width + column,
        /// with one line per histogram row of Width comma-separated values. For example, a map 3
        /// wide and 2 high writes two lines of three values.
        /// </summary>
        protected void WriteDensityCsv()
        {
            RtsaHistogram hist;
            hist = this._engine.Sweep.RtsaResults.Histogram;
            ArraySegmentEx<float> map = hist.DensityMap;
            int w = hist.Width;
            int h = hist.Height;
            using (TextWriter tw = new StreamWriter(@"c:\temp\Density.csv"))
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < h; i++)
                {
                    int idx = i * w;
                    for (int j = 0; j < (w - 1); j++)
                    {
                        sb.Append(map[idx]);
                        sb.Append(",");
                        idx++;
                    }
                    sb.Append(map[idx]);
                    string s = sb.ToString();
                    sb.Clear();
                    tw.WriteLine(s);
                }
            }
        }

        /// <summary>
        /// Names are upper-cased before comparison, so they are case-insensitive. FFTCOUNT returns
        /// 0 without results. DISPLAYUPDATES reads an UpdateInfo stored under RtsaDisplayUpdates
        /// and returns -1 when none is there. The density test queries (DTR, DTS and DTP, plus the
        /// long forms) return -1 or N/A before a test exists, and unknown names go to the base.
        /// </summary>
        public override object DiagnosticQuery(string valName)
        {
            if (valName.ToUpper() == "FFTCOUNT")
            {
                return ((this._results == null) ? ((long)0L) : this._results.FftCount);
            }
            if (valName.ToUpper() == "DISPLAYUPDATES")
            {
                UpdateInfo ui = this._dataDictionary["RtsaDisplayUpdates"] as RtsaMeasurement.UpdateInfo;
                long updates = (ui == null) ? -1L : ui.updates;
                return updates;
            }
            if (valName.ToUpper() == "RESULTUPDATES")
            {
                return this._results.Edition;
            }
            if (valName.ToUpper() == "DENSITYTESTRESULT" || valName.ToUpper() == "DTR")
            {
                return ((this._persistenceTest == null) ? -1f : this._persistenceTest.MeasuredPersistence);
            }
            if (valName.ToUpper() == "DENSITYTESTSTATE" || valName.ToUpper() == "DTS")
            {
                return ((this._persistenceTest == null) ? "N/A" : this._persistenceTest.CurrentState.ToString());
            }
            if (valName.ToUpper() == "DTP")
            {
                return ((this._persistenceTest == null) ? -1.0 : this._persistenceTest.MeasuredAcqTime);
            }
            return base.DiagnosticQuery(valName);
        }

        /// <summary>
        /// OFFS, OFFP, OFFSRT and OFFPRT set a data offset for the spectrogram, the PvT gram and
        /// their real-time counterparts. The other names fill a density test pattern, start the
        /// density test, or switch density transmission, which any nonzero integer argument turns
        /// on. Anything else goes to the base.
        /// </summary>
        public override void DiagnosticCommand(string str1, string str2)
        {
            if (str1.ToUpper() == "OFFS")
            {
                this.DiagOffs(str2, StoredGramType.SpecGram);
            }
            else if (str1.ToUpper() == "OFFP")
            {
                this.DiagOffs(str2, StoredGramType.PvtGram);
            }
            else if (str1.ToUpper() == "OFFSRT")
            {
                this.DiagOffs(str2, StoredGramType.RtSpecGram);
            }
            else if (str1.ToUpper() == "OFFPRT")
            {
                this.DiagOffs(str2, StoredGramType.RtPvtGram);
            }
            else if (str1.ToUpper() == "DENSITYTESTPATTERN")
            {
                this.DensityTestPattern();
            }
            else if (str1.ToUpper() == "STARTDENSITYTEST" || str1.ToUpper() == "SDT")
            {
                this.DensityTest();
            }
            else if (str1.ToUpper() == "SETUPXMIT")
            {
                int app = int.Parse(str2);
                this.SetupDensityXmit(app != 0);
            }
            else
            {
                base.DiagnosticCommand(str1, str2);
            }
        }

        /// <summary>
        /// Parses "index,value", or just "value" with index 0, splitting at the first comma only.
        /// For example, "2,15" sets offset 15 at index 2 and "7" sets 7 at index 0. "2,x", "x" and
        /// any negative value set nothing, because the value ends up below 0.
        /// </summary>
        private void DiagOffs(string str2, StoredGramType storageType)
        {
            char[] delimiter = new char[] { ',' };
            string[] lt = str2.Split(delimiter, 2);
            int offsetIndex = 0;
            int offsetVal = -1;
            if (lt.Length <= 0)
            {
                return;
            }
            int intval = 0;
            if (int.TryParse(lt[0], out intval))
            {
                if (lt.Length > 1)
                {
                    offsetIndex = intval;
                    if (!int.TryParse(lt[1], out intval))
                    {
                        intval = -1;
                    }
                }
                offsetVal = intval;
            }
            if (offsetVal > -1)
            {
                this._engine.Sweep.SetDataOffset(offsetIndex, offsetVal, storageType);
            }
        }

        /// <summary>
        /// Creates the persistence test once, then arms it on every call; OnNewData ticks it from
        /// then on.
        /// </summary>
        private void DensityTest()
        {
            if (this._persistenceTest == null)
            {
                this._persistenceTest = new RtsaPersistenceTest(this._dataDictionary);
            }
            this._persistenceTest.Arm();
        }

        /// <summary>
        /// Overwrites the current density map in place with a ramp that rises by 1/h per row and,
        /// within a row, by up to one more row step across the columns, so values run from 0 to
        /// just under 1. With 4 rows and 2 columns, row 1, column 1 gets 0.25 * 0.5 + 0.25 = 0.375.
        /// </summary>
        private void DensityTestPattern()
        {
            RtsaHistogram hist;
            hist = this._results.Histogram;
            ArraySegmentEx<float> map = hist.DensityMap;
            int w = this._results.Width;
            int h = this._results.Height;
            float incr = 1.0F / (float)h;
            for (int i = 0; i < h; i++)
            {
                for (int j = 0; j < w; j++)
                {
                    map[j + i * w] = (incr * (j / (float)w)) + (float)i / (float)h;
                }
            }
        }

        /// <summary>
        /// Sets the histogram hue position to the largest density present, scaled by 100; a maximum
        /// density of 0.42 gives 42. It runs through the AutoDensityLevels action bound by name in
        /// AddSpecificStateFactories.
        /// </summary>
        protected void AutoAdjustDensityLevels()
        {
            float maxDens = RtsaUtil.MaxDensityPresent(this._results);
            IDoubleParameter huePosParam = this._dataDictionary.SafeGet<IDoubleParameter>("HistogramHuePosition");
            huePosParam.Value = maxDens * 100.0;
        }

        /// <summary>
        /// Plain Normal is rejected with a range error message and is not applied; every other
        /// detector goes to the base.
        /// </summary>
        protected override void SetDetectorSCPI(Detector det)
        {
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            if (det == Detector.Normal)
            {
                msgService.PostErrorMsg(ApplicationStatusNumber.NumericParameterRange, "Normal is not a valid choice");
            }
            else
            {
                base.SetDetectorSCPI(det);
            }
        }

        /// <summary>
        /// Adds the base commands and the FMT commands. Only where disk access is allowed, it adds
        /// two MMEMory:STORe:RESults children, DENSity and POWergram, each taking a required file
        /// name string. The density query is created last and adds its own commands.
        /// </summary>
        public override void AddScpi(ScpiTree theTree)
        {
            base.AddScpi(theTree);
            this._fmtFeature.ConnectScpi(theTree);
            if (LicenseUtil.IsDiskAccessAllowed)
            {
                // Each store command gets its own StringDataElement, wrapped by its required
                // StringParameter and passed to its action as the setting.
                StringDataElement dummy = new StringDataElement("");
                StringParameter pFN = new StringParameter(dummy);
                pFN.IsOptional = false;
                ScpiNode nodeMMMSR = theTree.FindNode("MMEMory:STORe:RESults");
                CommandUIAction commandDensity = new CommandUIAction(new MmemStorDelegate(this.DoMmemStorResultDensity), null, new IScpiSetting[] { dummy });
                ScpiCommand cmdDensity = new ScpiCommand(new ScpiParameter[] { pFN }, commandDensity);
                nodeMMMSR.AddChild(new ScpiNode("DENSity", cmdDensity, null));
                dummy = new StringDataElement("");
                StringParameter pFN2 = new StringParameter(dummy);
                pFN2.IsOptional = false;
                ScpiNode nodeMMMSR2 = theTree.FindNode("MMEMory:STORe:RESults");
                CommandUIAction commandPvtr = new CommandUIAction(new MmemStorDelegate(this.DoMmemStorResultPowergram), null, new IScpiSetting[] { dummy });
                ScpiCommand cmdPvtr = new ScpiCommand(new ScpiParameter[] { pFN2 }, commandPvtr);
                nodeMMMSR2.AddChild(new ScpiNode("POWergram", cmdPvtr, null));
            }
            this._densityQuery = new DensityQuery(this);
            this._densityQuery.AddScpi(theTree);
        }

        /// <summary>
        /// Sets the result type to Density first, even when the check below then refuses the
        /// export. If density results are off in the RTSA dictionary, it posts a view-not-on error
        /// and exports nothing. Otherwise it joins the name to the default data directory
        /// (Path.Combine keeps an already rooted name as given) and exports AnalysisPowerMeas data.
        /// </summary>
        private void DoMmemStorResultDensity(string filename)
        {
            IEnumParameter measResultTypeParameter = this._dataDictionary.SafeGet<IEnumParameter>("GpsaMeasResultType");
            measResultTypeParameter.Value = GpsaMeasResultType.Density;

            IDataDictionary datadictionary = (IDataDictionary)DataDictionary["RTSA"];
            if (!RtsaCommon.IsDensityResultOn(datadictionary))
            {
                IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                string resx = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.ViewNotOn);
                msgService.PostErrorMsg(ApplicationStatusNumber.SettingsConflictDataInvalid,
                                        string.Format(resx, Application.ResourceCatalog.SoftpanelResources.Density));
                return;
            }

            ISaveRecallService saveService = InstrumentServiceProvider.GetService<ISaveRecallService>();

            string newFilename = Path.Combine(saveService.GetDataDefaultDirectory(DataContainerType.AnalysisPowerMeas, null),
                                              filename);
            saveService.DoExportDataToFile(ref newFilename, DataContainerType.AnalysisPowerMeas, 1);
        }

        /// <summary>
        /// Same flow as the density store, with Powergram as the result type and the powergram
        /// result state as the check.
        /// </summary>
        private void DoMmemStorResultPowergram(string filename)
        {
            IEnumParameter measResultTypeParameter = this._dataDictionary.SafeGet<IEnumParameter>("GpsaMeasResultType");
            measResultTypeParameter.Value = GpsaMeasResultType.Powergram;

            IDataDictionary datadictionary = (IDataDictionary)DataDictionary["RTSA"];
            if (!RtsaCommon.IsPowergramResultOn(datadictionary))
            {
                IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                string resx = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.ViewNotOn);
                msgService.PostErrorMsg(ApplicationStatusNumber.SettingsConflictDataInvalid,
                                        string.Format(resx, Application.ResourceCatalog.SoftpanelResources.PvtPowergram));
                return;
            }

            ISaveRecallService saveService = InstrumentServiceProvider.GetService<ISaveRecallService>();

            string newFilename = Path.Combine(saveService.GetDataDefaultDirectory(DataContainerType.AnalysisPowerMeas, null),
                                              filename);
            saveService.DoExportDataToFile(ref newFilename, DataContainerType.AnalysisPowerMeas, 1);
        }

        /// <summary>
        /// Attached to every change event of the six PvT trace spans; in debug builds it asserts
        /// that all four properties of every slot are still zero.
        /// </summary>
        private void TraceSpanForceZeroForPvt(object sender, EventArgs e)
        {
            IDoubleParameterArray traceSpan = base.DataDictionary.SafeGet<IDoubleParameterArray>("TraceSpan");
            int pvtStartIndex = 6;
            int count = 12;
            for (int i = pvtStartIndex; i < count; i++)
            {
                AssertUtil.DebugAssert("TraceSpan DefaultValue", (traceSpan[i].DefaultValue == 0.0), string.Empty, string.Empty, null);
                AssertUtil.DebugAssert("TraceSpan DefaultValue", (traceSpan[i].Value == 0.0), string.Empty, string.Empty, null);
                AssertUtil.DebugAssert("TraceSpan DefaultValue", (traceSpan[i].MaxValue == 0.0), string.Empty, string.Empty, null);
                AssertUtil.DebugAssert("TraceSpan DefaultValue", (traceSpan[i].MinValue == 0.0), string.Empty, string.Empty, null);
            }
        }

        /// <summary>
        /// Only a switch out of continuous mode matters. The engine is aborted if the state machine
        /// is idle, and SetupChanged then runs as it does for an average-count change.
        /// </summary>
        private void OnContinuousChanged(object sender, EventArgs e)
        {
            if (base.ContinuousMode.Value)
            {
                return;
            }
            if (this._measSM.IsIdle)
            {
                this._engine.Abort();
            }
            this.SetupChanged(sender, e);
        }

        /// <summary>
        /// Answers true to the base's DefaultToMpb query.
        /// </summary>
        protected override bool DefaultToMpb()
        {
            return true;
        }

        /// <summary>
        /// After the base reset, acquisition time is clipped to 40 s before its maximum is set back
        /// to 40 s, and the span maximum is restored to RtsaSpanMax. The time-qualified trigger
        /// minimums change only when both FMT step and minimum parameters exist. FMT duration 1
        /// gets the minimum and duration 2 the minimum plus one step; level duration 1 gets the
        /// sample interval and level duration 2 twice the sample interval.
        /// </summary>
        public override void ResetDynamicLimits()
        {
            base.ResetDynamicLimits();
            ITimeParameter par = this._dataDictionary.SafeGet<ITimeParameter>("Sweep Time");
            par.Value = Math.Min(par.Value, 40.0);
            par.MaxValue = 40.0;
            ITimeParameter sampInt = this._dataDictionary.SafeGet<ITimeParameter>("SampleIntervalfromPhysics");
            ITimeParameter step = (_dataDictionary.ContainsKey("FmtTqtTimeStepSize") ? _dataDictionary["FmtTqtTimeStepSize"] as ITimeParameter : null);
            ITimeParameter min = (_dataDictionary.ContainsKey("FmtTqtMinimumTime") ? _dataDictionary["FmtTqtMinimumTime"] as ITimeParameter : null);
            ITimeParameter currpar;
            if ((currpar = this._dataDictionary.SafeGet<ITimeParameter>("FmtTqtTimeDuration1")) != null &&
                min != null && step != null)
            {
                currpar.MinValue = min.DefaultValue;
                ITimeParameter currpar2 = this._dataDictionary.SafeGet<ITimeParameter>("FmtTqtTimeDuration2");
                currpar2.MinValue = min.DefaultValue + step.DefaultValue;

                ITimeParameter currpar3 = this._dataDictionary.SafeGet<ITimeParameter>("LevTqtTimeDuration1");
                currpar3.MinValue = sampInt.DefaultValue;
                ITimeParameter currpar4 = this._dataDictionary.SafeGet<ITimeParameter>("LevTqtTimeDuration2");
                currpar4.MinValue = sampInt.DefaultValue + currpar3.MinValue;
            }
            IFrequencyParameter span = this._dataDictionary.SafeGet<IFrequencyParameter>("Span");
            span.MaxValue = (double)this._platform["RtsaSpanMax"];
        }

        /// <summary>
        /// Called by the SETUPXMIT diagnostic command to switch the flag OnNewData checks.
        /// </summary>
        protected void SetupDensityXmit(bool on)
        {
            this._xmitDensity = on;
        }

        protected void XmitNewDensity(RtsaResults results)
        {
            if (!this._xmitDensity)
            {
                return;
            }
            RtsaHistogram hist = results.Histogram;
            float[] densities = hist.DensityMap.InnerArray();

            int d1 = hist.DensityMap.InnerLowerBound;
            int mapSize = hist.Width * hist.Height;
            int maxCount = (int)Math.Ceiling(hist.DensityMap[0] * results.FftCount);
        }

        /// <summary>
        /// Opens the pause event before the base abort so an abort never leaves it closed.
        /// </summary>
        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            this._pauseCompleted.Set();
            base.OnAbort(lastState);
        }

        /// <summary>
        /// Trace storage is on if the base says so or if any of the powergram, real-time powergram
        /// or real-time spectrogram states is true; a missing parameter counts as off.
        /// </summary>
        protected override bool IsTraceStorageOn()
        {
            return base.IsTraceStorageOn() || ((this._powergramOn != null) && this._powergramOn.Value) || (((this._rtPowergramOn != null) && this._rtPowergramOn.Value) || ((this._rtSpectrogramOn != null) && this._rtSpectrogramOn.Value));
        }

        /// <summary>
        /// While paused, setup changes are held back; they reach the base only when no pause is in
        /// effect.
        /// </summary>
        protected override void ConfigureSetupAfterChange()
        {
            if ((this._isPausing != null) && this._isPausing.Value)
            {
                return;
            }
            base.ConfigureSetupAfterChange();
        }

        /// <summary>
        /// Signature of the handlers behind the DENSity and POWergram store commands, which receive
        /// the file name.
        /// </summary>
        private delegate void MmemStorDelegate(string path);

        /// <summary>
        /// Holder for the display update count that DISPLAYUPDATES reads from the
        /// RtsaDisplayUpdates key.
        /// </summary>
        public class UpdateInfo
        {
            public long updates;
        }
    }
}
