/*
 * Implements a channel-power measurement that builds its setup parameters and SCPI bindings,
 * registers dependency rules, drives a MAC ChannelPower engine and publishes channel power, power
 * spectral density (PSD) and the spectrum trace. The constructor runs Initialize, applies the
 * mode-dependent defaults, builds the dependency resolver and then creates the MEAS/READ/FETCH
 * nodes and the result serializer. ConstructRelationWithMac creates the engine, the two
 * acquisition handlers and an ordered SetupAssistant. Each cycle runs OnSetup (front-end ranging,
 * assistant run, engine Setup), then OnAcquisition (Execute), then the engine events that copy
 * traces and signal DataComplete, then OnProcessResults, which fills results, pass/fail,
 * auto-scaling and the SCPI result array. The m_subNode field is shared state: every
 * MEAS/READ/FETCH handler sets it before calling the base command, and UpdateMeasReadFetchData
 * reads it to choose what to return.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Common;
using BriroDor.Data;
using BriroDor.Graph.DrawEngine;
using BriroDor.GPSA;
using BriroDor.GPSA.Rules;
using BriroDor.Hooks;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using BriroDor.Measurements.Misc;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Physics;
using BriroDor.Serialize;
using BriroDor.StateMachine;
using BriroDor.Types;
using BriroDor.Utils;
using Agilent.SAPhysics.ResourceLock;
using Agilent.TMFrameworkInternal.DataAnalysis;
using Agilent.TMFrameworkInternal.DataVisualization;
using Agilent.TMFrameworkInternal.InstrumentIO;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Dca.Hooks;
using Keysight.SA.Data;
using Keysight.SAPhysics.Interfaces30;
using Xsa.Measurement.Core;
using BriroDor.Measurements.VSA;
using CoupleType = BriroDor.Types.CoupleType;
using ListValue = Keysight.Ccl.Api.UI.ListValue;
using MacFactory = BriroDor.MAC.MacFactory;
using MacMetaFactory = BriroDor.MAC.MacMetaFactory;

namespace BriroDor.Measurements.ChannelPower
{
    using TraceType = BriroDor.Types.TraceType;
    /// <summary>
    /// Channel-power measurement that exposes its result trace through IChpResultTrace and its
    /// zero-span trace through IZeroSpanTraceHolder. Both are registered in InterfaceDictionary
    /// during Initialize.
    /// </summary>
    public class ChpMeasurement : ChpMeasurementBase, IChpResultTrace
    {
        #region Fields

        //--- CHP constants ---
        public const string CHPower = "CHPower";
        /// <summary>
        /// Sub-node name for the density-only query. CHPower is both the measurement's ScpiName and
        /// the name of the power-only sub-node.
        /// </summary>
        public const string DENSity = "DENSity";

        /// <summary>
        /// Set at the end of Dispose so that a second call returns at once instead of detaching
        /// handlers and disposing the engine again.
        /// </summary>
        private bool m_disposed;
        /// <summary>
        /// IQ acquisition handler created in ConstructRelationWithMac. It feeds AutoPowerRanging,
        /// and its data-source variables are refreshed on every setup. It is disposed and nulled in
        /// Dispose.
        /// </summary>
        protected IMacSyncEngine m_commonIQAcq;
        /// <summary>
        /// Swept acquisition handler created in ConstructRelationWithMac. AutoFeGain or
        /// AutoAttenuator is built on it. It is disposed and nulled in Dispose.
        /// </summary>
        protected IMacSyncEngine m_commonSweepAcq;
        /// <summary>
        /// Built in ConstructRelationWithMac with operations in a fixed order. It is run under
        /// DataObject.SyncRoot in each OnSetup and is also passed to AssignSwPreselection during
        /// setup.
        /// </summary>
        private SetupAssistant m_setupAssistant;
        //--- Physics Server Engines and Events ---
        protected MAC.ChannelPower m_MacMeas;
        /// <summary>
        /// Computes the spectrum mask into m_maskArraySegment. It is used only when
        /// m_activatePassFail is on.
        /// </summary>
        private ChpLimitLineUtility m_chpLimitLineUtility;
        /// <summary>
        /// Two-slot buffer holding channel power in slot 0 and PSD in slot 1. UpdateResults fills
        /// it in dBm. UpdateMeasReadFetchData overwrites it with converted units when a Y Axis Unit
        /// parameter exists. Both methods recreate it if it is null or its length is not 2.
        /// </summary>
        protected float[] m_scpiIndex1 = new float[2];
        /// <summary>
        /// Created only for the WiMAX OFDMA, LTE-Advanced FDD/TDD, NR5G and WLAN modes in
        /// SetModeDependentDefaultValue. GetRadioStdPresetTable dereferences it for the WiMAX and
        /// LTE/NR5G branches.
        /// </summary>
        protected RadioStandardOnChp m_radioStdDefaultSettings;
        /// <summary>
        /// Selects which value UpdateMeasReadFetchData returns: the power only, the density only,
        /// or (None) the indexed result set.
        /// </summary>
        protected MeasReadFetchSubNode m_subNode;
        /// <summary>
        /// Start frequency, span and point counts of the spectrum trace, refreshed on every
        /// OnProcessResults and zeroed in PrepareResources.
        /// </summary>
        private DeltaTraceHolder m_resultTraceHolder = new DeltaTraceHolder();
        /// <summary>
        /// Zero-span (gate view) trace metadata. OnPreExecuteCompleted sets its EnableUnseenTrace
        /// flag and OnZeroSpanCompleted sets its data amount and sweep time.
        /// </summary>
        private ZeroSpanTraceHolder m_zeroSpanTraceHolder = new ZeroSpanTraceHolder();
        /// <summary>
        /// Backing buffer for the spectrum trace. OnProcessResults copies the engine trace into it,
        /// the mask and RF-burst adjustment read it, and invalid results fill it with -999. It is
        /// allocated for 20001 points and then resized to zero length.
        /// </summary>
        protected ArraySegmentEx<Single> m_traceArraySegment = new ArraySegmentEx<Single>();
        /// <summary>
        /// Mask buffer handed to ChpLimitLineUtility at Initialize. Like the trace buffer, it is
        /// allocated for 20001 points and reset to zero length in PrepareResources.
        /// </summary>
        private ArraySegmentEx<Single> m_maskArraySegment = new ArraySegmentEx<Single>();
        private ArraySegmentEx<Single> m_gateSyncTraceArraySegment = new ArraySegmentEx<Single>();
        private ArraySegmentEx<Single> m_gateViewTraceArraySegment = new ArraySegmentEx<Single>();
        /// <summary>
        /// Reset to 0 in OnReady when the averaging counter is zero and in
        /// OnMeasInvalidProcessResults.
        /// </summary>
        protected double m_chpResultSum;
        /// <summary>
        /// Starting value only. ResetMacParametersOnSetup replaces it with GetNoiseBwRatio for the
        /// current filter, RBW and sweep type on every setup and passes it to the engine.
        /// </summary>
        protected double m_noiseBwRatio = 1.06;
        /// <summary>
        /// Obtained from the data dictionary in CreateStateFactories and sized to 2 in Initialize.
        /// Slot 0 holds the spectrum trace and slot 1 holds the pass/fail mask.
        /// </summary>
        protected SAListParameterArray<Single> m_spectrumTraceDataObjects;
        /// <summary>
        /// Receives a copy of the engine's sync trace each time the pre-execute event supplies one.
        /// </summary>
        private SAListParameter<Single> m_gateSyncTrace;
        /// <summary>
        /// Receives a copy of the engine's zero-span trace. It is also added to the auto-scaling
        /// inputs when GateView is on.
        /// </summary>
        private SAListParameter<Single> m_gateViewTrace;

        /// <summary>
        /// Sub-node for power-only MEAS/READ/FETCH queries. Its handlers set m_subNode to Chpower;
        /// they are attached in AddScpi.
        /// </summary>
        private MeasReadFetchAddSubnode m_MeasReadFetchChpower;
        private MeasReadFetchAddSubnode m_MeasReadFetchDensity;
        /// <summary>
        /// Fetched once in the constructor. DoAutoCouple checks it for null before posting, and
        /// OnProcessResults passes it to the overload preview.
        /// </summary>
        protected IMessageService m_messageService;
        
        /// <summary>
        /// Assigned by SetAmpCorrEnabledMode from the constructor. ConstructRelationWithMac
        /// compares the current mode with it to decide whether the amplitude-correction and
        /// MP-adapter correction operations join the setup assistant.
        /// </summary>
        protected MeasMode m_ampcorEnabledMeasMode; //This is the mode that allows ampcor measurement based on the variable is hardware extensions or amp corr enabled. It is to be false as default and it is for Channel Power specific logic, hence in CHP class.
        
        /// <summary>
        /// Created in CreateStateFactories right after the gate parameter factory is added, so the
        /// gate parameters it uses exist by then.
        /// </summary>
        protected GateParamEvents m_gateParamEvents; //the subordinate gate param object, where all the gate param event happens
        /// <summary>
        /// The channel-power engine. It is null until ConstructRelationWithMac runs and after
        /// Dispose.
        /// </summary>
        public MAC.ChannelPower MacMeas
        {
            get { return m_MacMeas; }
        }

        public ZeroSpanTraceHolder ZeroSpanTraceHolder
        {
            get { return m_zeroSpanTraceHolder; }

        }

        public IDeltaTraceHolder ResultTraceHolder
        {
            get { return m_resultTraceHolder; }
        }

        #endregion

        /// <summary>
        /// Target of the current MEAS/READ/FETCH request. None means the full indexed result set.
        /// </summary>
        protected enum MeasReadFetchSubNode
        {
            None,
            Chpower,
            Density,
        }
        /// <summary>
        /// The order matters. Initialize subscribes to parameters, the mode defaults then overwrite
        /// values, and the dependency resolver is built before the read/fetch nodes that call
        /// UpdateMeasReadFetchData. ScpiName is set first because the parameter SCPI paths and the
        /// nodes are built from it.
        /// </summary>
        public ChpMeasurement(IApplication parent, IMeasConfig measConfig, MeasMode measMode) : base("CHP", parent, measConfig, measMode)
        {
            ScpiName = CHPower;
            DisplayName = "Channel Power";
            HelpContext = 6043;

            // May be null. DoAutoCouple tests for null before use.
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();

            Initialize();
            SetModeDependentDefaultValue();
            InitDependencyResolver();

            // The main MEAS/READ/FETCH node receives NumScpiResults - 1, which is 2 with the
            // default of 3. The CHPower and DENSity sub-nodes each pass 1.
            _measReadFetch = new MeasReadFetch(ScpiName, NumScpiResults - 1, false, UpdateMeasReadFetchData);
            m_MeasReadFetchChpower = new MeasReadFetchAddSubnode(ScpiName, CHPower, 1, false, UpdateMeasReadFetchData);
            m_MeasReadFetchDensity = new MeasReadFetchAddSubnode(ScpiName, DENSity, 1, false, UpdateMeasReadFetchData);
            // Registers the result serializer only after the dictionary has been populated by
            // Initialize and the mode defaults.
            ConstructMeasResults();
            // Runs last, so m_ampcorEnabledMeasMode is set only when construction finishes.
            SetAmpCorrEnabledMode();
        }
        /// <summary>
        /// Lists the data-dictionary keys saved with a result and registers a serializer for them
        /// under DataContainerType.Result. Derived classes may override it to save a different key
        /// set.
        /// </summary>
        protected virtual void ConstructMeasResults()
        {
            string[] measResultKeyNames;

            measResultKeyNames = new string[]  {"Center Frequency","Span","Mechanical Atten",
												"MechanicalAttenStepEnum","Electrical Atten","Electrical Atten State",
                                                "Internal Preamp","Internal Preamp Band","Detector",
                                                "Resolution Band Width","Resolution Bandwidth Shape","Video Bandwidth",
                                                "Average Number","Average State","Average Mode",
                                                "Integ BW","IFGainAuto","IFGain",
                                                "RRC Filter State","RRC Filter BW","RRC Filter Alpha",
                                                "PSD Unit","TriggerSource",
                                                "Sweep Time","Sweep Time Auto","Auto Sweep Time Rules",
                                                "Sweep Points",
												"Y Axis Unit", "Impedance", "Input Port"};

            // The serializer uses the measurement's SyncRoot, the application's SCPI name and the
            // fixed tag "CHP".
            ChpMeasResultSerializer m_serializer = new ChpMeasResultSerializer(SyncRoot, measResultKeyNames, (DataDictionary)this.DataDictionary, ParentApplication.ApplicationInfo.ScpiName, "CHP");
            DataSerializers.Add(DataContainerType.Result, m_serializer);
        }

        /// <summary>
        /// Detaches the three engine events before disposing the engine, so a late callback cannot
        /// reach this object. It then disposes both acquisition handlers. The fields are nulled
        /// even when disposing is false, and base.Dispose runs before the flag is set.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_disposed)
            {
                return;
            }
            if (disposing)
            {
                if (m_MacMeas != null)
                {
                    m_MacMeas.Completed -= OnMacCompleted;
                    m_MacMeas.SyncTraceReady -= OnPreExecuteCompleted;
                    m_MacMeas.ZeroSpanTraceReady -= OnZeroSpanCompleted;
                    m_MacMeas.Dispose();
                }

                if (m_commonIQAcq != null)
                    m_commonIQAcq.Dispose();

                if (m_commonSweepAcq != null)
                    m_commonSweepAcq.Dispose();

            }

            m_MacMeas = null;
            m_commonIQAcq = null;
            m_commonSweepAcq = null;
            base.Dispose(disposing);
            m_disposed = true;
        }

        /// <summary>
        /// Sets the mode that forces the amplitude-correction setup operations to be added. SAMS is
        /// used here, and derived measurements can override it.
        /// </summary>
        protected virtual void SetAmpCorrEnabledMode()
        {
            m_ampcorEnabledMeasMode = MeasMode.SAMS;
        }

        /// <summary>
        /// Relies on the parameters created in ConnectWithScpiAndSaveRecallMeasSetup and on
        /// m_spectrumTraceDataObjects from CreateStateFactories already existing, because it
        /// subscribes to them and sizes them.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            this._viewAdapter.InitializeDisplayTitle("Channel Power", MeasurementViewAdapter.DisplayTitleScpi.None);
            // Two view definitions, "Normal" and "Gate". WpfGateViewOnlySwitchDepInfo in
            // AddDependencyInfo switches between them by these names.
            base.ViewAdapter.Add("Normal", new IntParameter { Key = "Normal", MinValue = 1, MaxValue = 2, DefaultValue = 1, Value = 1, SaveRecallType = 0 });
            base.ViewAdapter.Add("Gate", new IntParameter { Key = "Gate", MinValue = 1, MaxValue = 3, DefaultValue = 2, Value = 2, SaveRecallType = 0 });
            // Any change to the RRC filter state, bandwidth or alpha, or to the PSD unit, aborts
            // and restarts the measurement so the next result uses the new setting.
            m_RRCFilterOnOff.ValueChanged += DoAbortAndRestart;
            m_RRCFilterBW.ValueChanged += DoAbortAndRestart;
            m_RRCFilterAlpha.ValueChanged += DoAbortAndRestart;
            m_PsdUnit.ValueChanged += DoAbortAndRestart;
            // Turning auto-scaling on rescales at once from the existing trace instead of waiting
            // for the next sweep.
            m_AutoScalingOnOff.ValueChanged += AutoScaling_ValueChanged;
            m_chpLimitLineUtility = new ChpLimitLineUtility(m_maskArraySegment);
            // Slot 1 receives the pass/fail mask in OnProcessResults.
            m_spectrumTraceDataObjects.Size = 2;  //Set up at least two index positions.  
            // A single handler serves all four limit parameters. A change requests an
            // invalid-measurement event rather than a restart, unless the dirty marker is set.
            EventHandler limitEvent = OnLimit_ValueChanged;
            m_PowerLimit.ValueChanged+=limitEvent;
            m_PowerLimitState.ValueChanged+=limitEvent;
            m_PSDLimit.ValueChanged += limitEvent;
            m_PSDLimitState.ValueChanged += limitEvent;

            // Lets other components find this measurement's result trace and its zero-span trace
            // holder by interface type.
            InterfaceDictionary.Add(typeof(IChpResultTrace), this);
            InterfaceDictionary.Add(typeof(IZeroSpanTraceHolder), ZeroSpanTraceHolder);
        }

        /// <summary>
        /// Writes mode-specific defaults into the data dictionary. BASIC, EDGE, GMSK and any mode
        /// not listed keep the base defaults. The WiMAX, LTE/NR5G and WLAN branches also create the
        /// radio-standard preset holder that GetRadioStdPresetTable reads.
        /// </summary>
        protected virtual void SetModeDependentDefaultValue()
        {
            //---- Set default value according to selected mode ------
            var selectedMode = (MeasMode)m_measMode.Value;

            switch (selectedMode)
            {
                case MeasMode.BASIC:
                case MeasMode.EDGE:
                case MeasMode.GMSK:
                    break;

                case MeasMode.SAMS:
                    ModePresetValuesOnChp.SetSAMSDefaultValues(base.DataDictionary);
                    break;
                case MeasMode.WCDMA:
                    ModePresetValuesOnChp.SetWCDMADefaultValues((DataDictionary)DataDictionary);
                    break;

                case MeasMode.CDMA1XEVDO:
                    ModePresetValuesOnChp.SetCDMA1xEVDODefaultValues((DataDictionary)DataDictionary);
                    break;

                case MeasMode.CDMA2K:
                    ModePresetValuesOnChp.SetCDMA2kDefaultValues((DataDictionary)DataDictionary);
                    break;

                case MeasMode.WiMAXOFDMA:
                    m_radioStdDefaultSettings = new RadioStandardOnChp();
                    ModePresetValuesOnChp.SetWiMAXOFDMADefaultValues((DataDictionary)DataDictionary);
                    break;
                // FDD and TDD LTE-Advanced and NR5G share the LTE defaults and the same preset
                // holder.
                case MeasMode.FDDLTEADV:
                case MeasMode.TDDLTEADV:
                case MeasMode.NR5G:
                    m_radioStdDefaultSettings = new RadioStandardOnChp();
                    ModePresetValuesOnChp.SetLTEDefaultValues((DataDictionary)DataDictionary);
                    break;                  
                case MeasMode.WLAN:
                    m_radioStdDefaultSettings = new RadioStandardOnChp();
                    ModePresetValuesOnChp.SetWlanDefaultValues(base.DataDictionary);

                    break;

            }
            //----------------------------------------------------------
        }


        /// <summary>
        /// Adds the bar-graph on/off parameter, saved with the measurement setup and reachable
        /// under both the VIEW1 and plain window SCPI paths. It defaults to Off.
        /// </summary>
        protected override void ConnectWithScpiAndSaveRecall()
        {
            base.ConnectWithScpiAndSaveRecall();
            m_BarGraphOnOff = new BooleanParameter
            {
                Key = "BarGraphOnOff",
                FormattedValue = "Off",
                SaveRecallType = SaveRecallType.MeasSetup
            };
            SetScpiCommandAndQuery(m_BarGraphOnOff, ":DISPlay:CHPower:VIEW1:WINDow:BGRaph");
            SetScpiCommandAndQuery(m_BarGraphOnOff, ":DISPlay:CHPower:WINDow:BGRaph");
            m_BarGraphOnOff.DefaultValue = false;
            m_BarGraphOnOff.Value = false;
        }

        /// <summary>
        /// Creates the measurement-setup parameters. Each gets its SCPI command and query, its
        /// range, its step and knob (RPG) providers and its default value. Initialize later
        /// subscribes to several of them, so this must run first.
        /// </summary>
        protected override void ConnectWithScpiAndSaveRecallMeasSetup()
        {
            base.ConnectWithScpiAndSaveRecallMeasSetup();
            // Not bound to SCPI and not saved (SaveRecallType 0). RadioStandard_ValueChanged turns
            // it on only for three LTE HARQ standards in SAMS mode, which switches
            // OnProcessResults to the spectrum-mask test.
            m_activatePassFail = new BooleanParameter()
            {
                Key = "Limit State",
                SaveRecallType = 0,
                DefaultValue = false,
            };
            // Also unsaved. ProcessPassFail sets it true only when both the power and the PSD
            // limit tests are off.
            m_blackPassFail = new BooleanParameter()
            {
                Key = "Black PassFail",
                SaveRecallType = 0,
                DefaultValue = false,
            };

            // Range runs from 100 Hz up to the platform's SpanMax. The default is 5 MHz with a
            // resolution of 0 decimal places. OnPresetted raises the span to at least this value.
            m_IntegBW = new FrequencyParameter()
            {
                Key = "Integ BW",
                DisplayName = "Integration BW",
                FormatString = "{0:A5}Hz",
                FormattedValue = "0.0000 Hz",
                MaxValue = (double)m_platformDB["SpanMax"],
                MinValue = 100,
                DefaultValue = 5.0E+6,
                Value = 5.0E+6,
                StepProvider = new SixPPDStepProvider(),
                RpgProvider = new DigitStepProvider(3),
                Accuracy = AccuracyFactory.Fixed(0),
                SaveRecallType = SaveRecallType.MeasSetup
            };
            // Kept as a separate virtual call so a derived measurement can bind the integration
            // bandwidth to different SCPI paths.
            SetIntegBwScpi();

            m_RRCFilterOnOff = new BooleanParameter()
            {
                Key = "RRC Filter State",
                FormattedValue = "Off", 
                SaveRecallType = SaveRecallType.MeasSetup
            };
            // ScpiName is "CHPower" here, so the path expands under [:SENSe]:CHPower:FILTer.
            ScpiExtender.SetScpiCommand(m_RRCFilterOnOff, "[:SENSe]:" + ScpiName + ":FILTer[:RRC][:STATe]");
            ScpiExtender.SetScpiQuery(m_RRCFilterOnOff, "[:SENSe]:" + ScpiName + ":FILTer[:RRC][:STATe]");
            m_RRCFilterOnOff.DefaultValue = false;
            m_RRCFilterOnOff.Value = false;

            // Range runs from 100 Hz to 100 MHz, with a default of 3.84 MHz. The knob moves it in
            // 100 Hz steps.
            m_RRCFilterBW = new FrequencyParameter()
            {
                Key = "RRC Filter BW",
                DisplayName = "Filter BW",
                FormatString = "{0:A5}Hz",
                FormattedValue = "3.8400 MHz",
                SaveRecallType = SaveRecallType.MeasSetup
            };
            ScpiExtender.SetScpiCommand(m_RRCFilterBW, "[:SENSe]:" + ScpiName + ":FILTer[:RRC]:BANDwidth");
            ScpiExtender.SetScpiQuery(m_RRCFilterBW, "[:SENSe]:" + ScpiName + ":FILTer[:RRC]:BANDwidth");
            ScpiExtender.SetScpiAlias(m_RRCFilterBW, "[:SENSe]:" + ScpiName + ":FILTer[:RRC]:BWIDth", true, true); // SCPI alias kept for backward compatibility.
            m_RRCFilterBW.MaxValue = 100000000;
            m_RRCFilterBW.MinValue = 100;
            m_RRCFilterBW.DefaultValue = 3.84e6;
            m_RRCFilterBW.Value = 3.84e6;
            m_RRCFilterBW.StepProvider = new SixPPDStepProvider();
            m_RRCFilterBW.RpgProvider = new ConstantStepProvider(100);
            m_RRCFilterBW.Accuracy = AccuracyFactory.Fixed(0);

            // Roll-off factor, limited to 0.01 to 1.0 with two decimals. It defaults to 0.22.
            m_RRCFilterAlpha = new DoubleParameter
            {
                Key = "RRC Filter Alpha",
                DisplayNameGetMethod = delegate() { return SoftpanelResources.FilterAlpha; },
                FormatString = "{0:F2}",
                FormattedValue = "0.22",
                SaveRecallType = SaveRecallType.MeasSetup
            };
            ScpiExtender.SetScpiCommand(m_RRCFilterAlpha, "[:SENSe]:" + ScpiName + ":FILTer[:RRC]:ALPHa");
            ScpiExtender.SetScpiQuery(m_RRCFilterAlpha, "[:SENSe]:" + ScpiName + ":FILTer[:RRC]:ALPHa");
            m_RRCFilterAlpha.MaxValue = 1.0;
            m_RRCFilterAlpha.MinValue = 0.01;
            m_RRCFilterAlpha.DefaultValue = 0.22;
            m_RRCFilterAlpha.Value = 0.22;
            m_RRCFilterAlpha.StepProvider = new ConstantStepProvider(0.1);
            m_RRCFilterAlpha.RpgProvider = new ConstantStepProvider(0.01);
            m_RRCFilterAlpha.Accuracy = AccuracyFactory.Fixed(2);

            // Defaults to dBm/Hz. RadioStandard_ValueChanged switches the default to dBm for WLAN
            // standards. GetAbsPsdValue and the SAMS WLAN-b handling depend on this value.
            m_PsdUnit = new EnumParameter<PowerSpectralDensityUnit>(true, null)
            {
                Key = "PSD Unit",
                DefaultValue = PowerSpectralDensityUnit.dBmPerHz,
                Value = PowerSpectralDensityUnit.dBmPerHz,
                SaveRecallType = SaveRecallType.MeasSetup
            };
            ScpiExtender.SetScpiCommand(m_PsdUnit, ":UNIT:" + ScpiName + ":POWer:PSD");
            ScpiExtender.SetScpiQuery(m_PsdUnit, ":UNIT:" + ScpiName + ":POWer:PSD");

            //Pass-Fail Limit Lines-----------------------------------
            m_PowerLimitState = new BooleanParameter()
            {
                Key = "Power Limit State",
                FormattedValue = "Off",
                SaveRecallType = SaveRecallType.MeasSetup
            };
            ScpiExtender.SetScpiCommand(m_PowerLimitState, ":CALCulate:" + ScpiName + ":LIMit:POWer:STATe");
            ScpiExtender.SetScpiQuery(m_PowerLimitState, ":CALCulate:" + ScpiName + ":LIMit:POWer:STATe");
            m_PowerLimitState.DefaultValue = false;
            m_PowerLimitState.Value = false;

            // Channel-power limit in dBm, from -200 to 200 with a default of 16. A result equal to
            // or above it fails.
            m_PowerLimit = new AmplitudeParameter()
            {
                Key = "Power Limit",
                DisplayName = "Power Limit",
                FormatString = "{0:A5}dBm",
                FormattedValue = "16.00 dBm",
                SaveRecallType = SaveRecallType.MeasSetup
            };
            ScpiExtender.SetScpiCommand(m_PowerLimit, ":CALCulate:" + ScpiName + ":LIMit:POWer");
            ScpiExtender.SetScpiQuery(m_PowerLimit, ":CALCulate:" + ScpiName + ":LIMit:POWer");
            m_PowerLimit.MaxValue = 200;
            m_PowerLimit.MinValue = -200;
            m_PowerLimit.DefaultValue = 16;
            m_PowerLimit.Value = 16.0;
            m_PowerLimit.StepProvider = new ConstantStepProvider(1.0);
            m_PowerLimit.RpgProvider = new ConstantStepProvider(0.1);
            m_PowerLimit.Accuracy = AccuracyFactory.Fixed(2);

            // Enables the PSD limit test in ProcessPassFail. Like the power test, it is forced on
            // for WLAN standards.
            m_PSDLimitState = new BooleanParameter()
            {
                Key = "PSD Limit State",
                FormattedValue = "Off",
                SaveRecallType = SaveRecallType.MeasSetup
            };
            ScpiExtender.SetScpiCommand(m_PSDLimitState, ":CALCulate:" + ScpiName + ":LIMit:PSDensity:STATe");
            ScpiExtender.SetScpiQuery(m_PSDLimitState, ":CALCulate:" + ScpiName + ":LIMit:PSDensity:STATe");
            m_PSDLimitState.DefaultValue = false;
            m_PSDLimitState.Value = false;

            // PSD limit as a plain number from -200 to 200 with a default of 4. A PSD result equal
            // to or above it fails.
            m_PSDLimit = new DoubleParameter()
            {
                Key = "PSD Limit",
                DisplayName = "PSD Limit",
                FormatString = "{0:F2}",
                FormattedValue = "4.00",
                SaveRecallType = SaveRecallType.MeasSetup
            };
            ScpiExtender.SetScpiCommand(m_PSDLimit, ":CALCulate:" + ScpiName + ":LIMit:PSDensity");
            ScpiExtender.SetScpiQuery(m_PSDLimit, ":CALCulate:" + ScpiName + ":LIMit:PSDensity");
            m_PSDLimit.MaxValue = 200;
            m_PSDLimit.MinValue = -200;
            m_PSDLimit.DefaultValue = 4;
            m_PSDLimit.Value = 4.0;
            m_PSDLimit.StepProvider = new ConstantStepProvider(1.0);
            m_PSDLimit.RpgProvider = new ConstantStepProvider(0.1);
            m_PSDLimit.Accuracy = AccuracyFactory.Fixed(2);
            // The unit suffix is chosen once, from the PSD unit at creation time. dBmPerHz shows
            // "dBm/Hz"; any other unit shows "dBm/MHz".
            m_PSDLimit.FormattedValueSuffix = (m_PsdUnit.Value == PowerSpectralDensityUnit.dBmPerHz) ? "dBm/Hz" : "dBm/MHz";

            // Query-only result written by ProcessPassFail. It is true when the power limit test
            // is on and the channel power reached the limit.
            m_PowerLimitFail = new BooleanParameter()
            {
                Key = "Power Limit Fail",
                SaveRecallType = SaveRecallType.MeasSetup
            };
            ScpiExtender.SetScpiQuery(m_PowerLimitFail, ":CALCulate:" + ScpiName + ":LIMit:POWer:FAIL");
            m_PowerLimitFail.DefaultValue = false;
            m_PowerLimitFail.Value = false;

            // Query-only result written by ProcessPassFail for the PSD test.
            m_PSDLimitFail = new BooleanParameter()
            {
                Key = "PSD Limit Fail",
                SaveRecallType = SaveRecallType.MeasSetup
            };
            ScpiExtender.SetScpiQuery(m_PSDLimitFail, ":CALCulate:" + ScpiName + ":LIMit:PSDensity:FAIL");
            m_PSDLimitFail.DefaultValue = false;
            m_PSDLimitFail.Value = false;
        }

        /// <summary>
        /// Binds the integration bandwidth to the fixed CHPower path rather than to ScpiName. It
        /// keeps the BWIDth spelling as an alias for both command and query.
        /// </summary>
        protected virtual void SetIntegBwScpi()
        {
            ScpiExtender.SetScpiCommand(m_IntegBW, "[:SENSe]:" + "CHPower:BANDwidth:INTegration");
            ScpiExtender.SetScpiQuery(m_IntegBW, "[:SENSe]:" + "CHPower:BANDwidth:INTegration");
            ScpiExtender.SetScpiAlias(m_IntegBW, "[:SENSe]:" + "CHPower:BWIDth:INTegration", true, true); // SCPI alias kept for backward compatibility.
        }

        /// <summary>
        /// Adds the result, phase-noise and gate factories, then caches the trace parameters and
        /// gate events that Initialize and result processing use. The two platform keys must be
        /// present as booleans, because unboxing a missing entry throws.
        /// </summary>
        protected override void CreateStateFactories(StateFactoryManager factoryManager)
        {
            base.CreateStateFactories(factoryManager);

            //--- Header dictionary info that lets the app know what the platform supports ---
            System.Collections.Hashtable hdrDictionary = _dataDictionary.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            bool RFBurstTrigger_supported = (bool)hdrDictionary["RFBurst Trigger Available"];
            bool PeriodicTimer_supported = (bool)hdrDictionary["Periodic Timer Available"];

            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.RFBurst, RFBurstTrigger_supported);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.PeriodicTimer, PeriodicTimer_supported);


            // In WCDMA mode the measure-interval trigger is hidden entirely, while the variant
            // with minimum off-time stays visible but disabled.
            if ((MeasMode)m_measMode.Value == MeasMode.WCDMA)
            {
                TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.MeasureInterval, TriggerUtils.MeasurementSupportLevel.DisabledAndInvisible);
                TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.MeasureIntervalMinOffTime, TriggerUtils.MeasurementSupportLevel.DisabledButVisible);
                
            }

            // The result factory is sized by NumScpiResults: 3 here, for slots 0 to 2 of the
            // MEAS/READ/FETC array.
            factoryManager.Add(new ResultStateFactory(NumScpiResults), true);

            // These references are cached for the life of the measurement. The trace array must
            // exist here, because Initialize sets its Size.
            m_spectrumTraceDataObjects = base.DataDictionary.SafeGet<SAListParameterArray<Single>>("ResultTraceArray");
            m_gateSyncTrace = base.DataDictionary.SafeGet<SAListParameter<Single>>("GateSyncTrace");
            m_gateViewTrace = base.DataDictionary.SafeGet<SAListParameter<Single>>("GateViewTrace");

            // Phase Noise Optimization
            factoryManager.Add(new PhaseNoiseOptionStateFactory(base.DataDictionary, ScpiName, false), true);
            // Phase-noise optimization defaults to manual here rather than auto.
            IBooleanParameter phaseNoiseOptAutoManual = base.DataDictionary.SafeGet<IBooleanParameter>("Phase Noise Opt Auto");
            phaseNoiseOptAutoManual.DefaultValue = false;
            phaseNoiseOptAutoManual.Value = false;

            // Gate Mode
            factoryManager.Add(new GateParamFactory(DataDictionary, ScpiName, false, DataDictionary.SafeGet<IIntParameter>("Sweep Points"), true, true, false, true), true);

            // Built after GateParamFactory is registered, so the gate parameters it listens to are
            // already in the dictionary.
            m_gateParamEvents = new GateParamEvents(DataDictionary, EventsManager);

            // WiMAX OFDMA
            if ((MeasMode)m_measMode.Value == MeasMode.WiMAXOFDMA)
            {
                var gateSource = DataDictionary.SafeGet<IEnumParameter>("GateSource");
                gateSource.DefaultValue = TriggerSource.PeriodicTimer;

                var gateDelay = DataDictionary.SafeGet<ITimeParameter>("GateDelay");
                gateDelay.DefaultValue = 71.0e-6;

                var gateLength = DataDictionary.SafeGet<ITimeParameter>("GateLength");
                gateLength.DefaultValue = 50.0e-6;

                var gateViewSweepTime = DataDictionary.SafeGet<ITimeParameter>("GateViewSweepTime");
                gateViewSweepTime.DefaultValue = 5.0e-3;

                var gateDelayComp = DataDictionary.SafeGet<IEnumParameter>("GateDelayCompensation");
                gateDelayComp.DefaultValue = GateDelayCompensation.Off;
                gateDelayComp.Value = GateDelayCompensation.Off;
            }
        }

        /// <summary>
        /// Number of SCPI result slots. In UpdateResults, slot 1 carries the power/PSD pair and
        /// slot 2 carries the spectrum trace.
        /// </summary>
        protected virtual int NumScpiResults
        {
            get { return 3; }
        }
        
        /// <summary>
        /// Calls AddDependencyInfo, which itself calls the base InitDependencyResolver, and then
        /// Init. Every dependency must therefore be added before Init runs.
        /// </summary>
        protected override void InitDependencyResolver()
        {
            AddDependencyInfo();
            _dependencyResolver.Init();
        }
        /// <summary>
        /// Registers the phase-noise, span, integration-bandwidth, PSD limit and PSD unit
        /// dependencies. It then builds the list of dependency names whose changes abort and
        /// restart the measurement, extending the list according to which optional parameters and
        /// configuration features exist.
        /// </summary>
        protected virtual void AddDependencyInfo()
        {
            base.InitDependencyResolver();
            DependencyResolver.Add(new PhaseNoiseOptDepInfo(DataDictionary));
            DependencyResolver.Add(new PhaseNoiseOptAutoDepInfo(DataDictionary));
            // Dependencies related to Span
            DependencyResolver.Add(new ChpSpanDepInfo(DataDictionary));

            DependencyResolver.Add(new IntegBWDepInfo(DataDictionary));
            DependencyResolver.Add(new PsdLimitDepInfo(DataDictionary));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "PSD Unit", false));

            AddMicrowaePathControlDepInfos();
            

            // Names of the dependency infos whose resolution aborts and restarts the measurement.
            // Later steps append to this list, and it is frozen into an array when
            // GeneralAbortAndRestartDepInfo is created.
            var chpAbortAndRestartInstigators = new List<string>(new String[] 
				{
                    typeof(ChpIfFilterTypeDepInfo).Name,
                    typeof(DetectorDepInfo).Name,
					// All swept measurements need a filter type and sweep time                    
                    typeof(SweepTimeDepInfo).Name,
                    typeof(SweepTimeAutoDepInfo).Name,
                    typeof(SweepPointsDepInfo).Name,
                    typeof(SweepTimeAutoRuleDepInfo).Name,
                    typeof(CenterFreqDepInfo).Name,
                    typeof(SpanDepInfo).Name,
                    typeof(RbwDepInfo).Name,
                    typeof(VbwDepInfo).Name,
                    typeof(IfGainAutoManDepInfo).Name,
                    typeof(IfGainStateDepInfo).Name,
                    typeof(InternalPreampOnOffDepInfo).Name,
                    typeof(InternalPreampBandDepInfo).Name,
                    typeof(TriggerRestartDepInfo).Name,
                    typeof(GateStateDepInfo).Name,
                    typeof(GateViewDepInfo).Name,
                    typeof(GateViewSweepTimeDepInfo).Name,
                    typeof(GateViewStartTimeDepInfo).Name,
                    typeof(GateDelayDepInfo).Name,
                    typeof(GateLengthDepInfo).Name,
                    typeof(GateSourceDepInfo).Name,
                    typeof(GateControlDepInfo).Name,
                    typeof(GatePolarityDepInfo).Name,
                    typeof(GateLevelDepInfo).Name,
                    typeof(GateHoldoffDepInfo).Name,
                    typeof(GateHoldoffAutoDepInfo).Name,
					typeof(GateDelayCompensationDepInfo).Name,
                    typeof(PeriodicTimerSyncHoldoffDepInfo).Name,
                    typeof(PeriodicTimerSyncHoldoffStateDepInfo).Name,

                    typeof(IntegBWDepInfo).Name,

					typeof(PhaseNoiseOptDepInfo).Name, 
					typeof(PhaseNoiseOptAutoDepInfo).Name,
                    typeof(MicrowavePathControlDepInfo).Name,
                    typeof(BandLimitExtensionDepInfo).Name,
                    typeof(IfDitheringStateDepInfo).Name,
                    typeof(ImageProtectionStateDepInfo).Name,
				});

            // The reference level offset joins the restart list only when that parameter exists in
            // the dictionary.
            if (base.DataDictionary["ReferenceLevelOffset"] != null)
            {
                chpAbortAndRestartInstigators.Add(typeof(RefLevelOffsetDepInfo).Name);
                chpAbortAndRestartInstigators.Add(typeof(RefLevelOffsetStateDepInfo).Name);
            }
            // With the adaptive noise-correction control present, the noise floor extension
            // dependencies come from NfeDepInfoFactory and the GUI dependency triggers restarts.
            // Otherwise a plain NoiseCorrectionDepInfo is added and used.
            IOnOffParameter noiseCorrEnable = base.DataDictionary["NoiseCorrections"] as IOnOffParameter;
            if (noiseCorrEnable != null)
            {
                var adaptiveControl = base.DataDictionary["NoiseCorrectionsAdaptive"] as IOnOffParameter;
                if (adaptiveControl != null)
                {
                    NfeDepInfoFactory.AddDeps(_dependencyResolver, _dataDictionary, null);
                    chpAbortAndRestartInstigators.Add(typeof(NoiseCorrectionsGuiDepInfo).Name);
                }
                else
                {
                    DependencyResolver.Add(new NoiseCorrectionDepInfo(DataDictionary));
                    chpAbortAndRestartInstigators.Add(typeof(NoiseCorrectionDepInfo).Name);
                }
            }

            // Amplitude-correction dependencies are added when the configuration enables them, and
            // always in the DigitalVideo, DTMB and CDMA 1xEV-DO modes.
            if (AmplitudeCorrectionUtilities.IsAmplitudeCorrectionEnabled(MeasConfig) ||
                (MeasMode)m_measMode.Value == MeasMode.DigitalVideo ||
                (MeasMode)m_measMode.Value == MeasMode.DTMB ||
                (MeasMode)m_measMode.Value == MeasMode.CDMA1XEVDO)
            {
                AmplitudeCorrectionUtilities.AddDepInfos(this, _dependencyResolver);
            }
            // MP-adapter correction dependencies are added when the configuration enables them,
            // and always in the SAMS, DigitalVideo and DTMB modes.
            if (AmplitudeCorrectionUtilities.IsMPAdapterAmplitudeCorrectionEnabled(MeasConfig) ||
                (MeasMode)m_measMode.Value == MeasMode.SAMS ||
                (MeasMode)m_measMode.Value == MeasMode.DigitalVideo ||
                (MeasMode)m_measMode.Value == MeasMode.DTMB)
            {
                AmplitudeCorrectionUtilities.AddMPAdapterDepInfos(this, DependencyResolver);
            }
            // With software preselection, the image-protect state and mode get dependencies, and
            // changes to them restart the measurement.
            if (MeasConfig.Support_SW_Preselection)
            {
                DependencyResolver.Add(new ImageProtectStateDepInfo(DataDictionary));
                DependencyResolver.Add(new ImageProtectDepInfo(DataDictionary, this));
                chpAbortAndRestartInstigators.Add(typeof(ImageProtectStateDepInfo).Name);
                chpAbortAndRestartInstigators.Add(typeof(ImageProtectDepInfo).Name);
            }
            // Lets a derived class add or remove restart instigators before the list is copied
            // into the resolver.
            ModifyAbortAndRestartInstigators(chpAbortAndRestartInstigators);

            DependencyResolver.Add(new GeneralAbortAndRestartDepInfo(this, chpAbortAndRestartInstigators.ToArray()));
            
            // Switches between the "Normal" and "Gate" views defined in Initialize when the
            // gate-view dependency resolves.
            DependencyResolver.Add(new WpfGateViewOnlySwitchDepInfo(DataDictionary, new String[] { typeof(GateViewDepInfo).Name }) { Measinfo = MeasurementInfo, GateViewName = "Gate", NormalViewName = "Normal" });


            // The stepped-bucket dependencies use the channel-power IF filter type and RBW
            // dependency infos.
            SteppedBucketDepFactory.AddDeps(DependencyResolver, DataDictionary, new Type[] { typeof(ChpIfFilterTypeDepInfo), typeof(ChpRbwDepInfo) });

        }

        /// <summary>
        /// Registers MAC-specific microwave path dependencies. Its low-band switch bypass rule
        /// depends on the preamp state, preamp band, center frequency and span.
        /// </summary>
        protected virtual void AddMicrowaePathControlDepInfos()
        {
            var rfCfSpanDeps = new[]
                {
                    typeof(InternalPreampOnOffDepInfo),
                    typeof(InternalPreampBandDepInfo),
                    typeof(CenterFreqDepInfo),
                    typeof(SpanDepInfo)
                };
            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true, true,
                new LowBandSwitchBypassCFSpanDepInfo(DataDictionary, rfCfSpanDeps)
                );
        }
        /// <summary>
        /// Creates the engine and the two acquisition handlers and picks one front-end ranging
        /// helper. It then hooks the engine events, initializes the engine and builds the setup
        /// assistant. Every later phase (OnSetup, OnAcquisition, the event handlers) dereferences
        /// m_MacMeas, so this must run first.
        /// </summary>
        public override void ConstructRelationWithMac(string appName)
        {
            // get a handle to our virtual instrument
            IPhysicsRequestFactories iphyFac = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            // Set-up the MAC
            MacFactory macFactory = MacMetaFactory.Create();
            // The explicit cast throws if the factory returns another engine type.
            m_MacMeas = (MAC.ChannelPower)macFactory.CreateMeasurement("BriroDor.MAC.ChannelPower", appName, "MeasScience");
            m_MacMeas.AddParentArrayManagerObserver(this.ArrayManagerObserver);
            m_MacMeas.SupportSteppedBucket = MeasConfig.SupportSteppedBuckets;
            // Both handlers are created against the physics server host reported by
            // IPhysicsRequestFactories.
            m_commonIQAcq = (IMacSyncEngine)macFactory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience", iphyFac.HostName);
            m_commonSweepAcq = (IMacSyncEngine)macFactory.CreateSyncMeasurement("BriroDor.MAC.SASweepAcqHandler", appName, "MeasScience", iphyFac.HostName);
            // Check if sweep acq and iq acq creation is successful
            if (m_commonIQAcq != null && m_commonSweepAcq != null)
            {
                m_commonIQAcq.AddParentArrayManagerObserver(ArrayManagerObserver);
                m_commonSweepAcq.AddParentArrayManagerObserver(ArrayManagerObserver);
                if (IoUtils.AutoFeGainAvailable())
                {
                    m_AutoFeGainMop = new AutoFeGain(m_commonSweepAcq, DataDictionary);
                }
                else if (IoUtils.RFInputPowerRangingAvailable)
                {
                    m_AutoPowerRangingMop = new AutoPowerRanging(m_commonIQAcq, DataDictionary);
                    AssertUtil.DebugAssert("Unable to create m_AutoPowerRangingMop in ChpMeas.", m_AutoPowerRangingMop != null);
                    m_IsAutoAtten = true;
                }
                else if (IoUtils.AttenIsAvailable)
                {
                    m_AutoAttenMop = new AutoAttenuator(m_commonSweepAcq, DataDictionary);
                    AssertUtil.DebugAssert("Unable to create m_AutoAttenMop in ChpMeas.", m_AutoAttenMop != null);
                    m_IsAutoAtten = true;
                }
                else
                {
                    // With none of the three capabilities available, automatic attenuation is
                    // marked off for the later AttenParamFactory checks.
                    m_IsAutoAtten = false;
                }
            }
            //Assign platformDB
            m_MacMeas.PlatformDatabase = m_platformDB;
            //Add Event Handlers
            m_MacMeas.Completed += OnMacCompleted;
            // The sync trace copy and the zero-span copy are raised separately from Completed.
            // Only Completed signals DataComplete.
            m_MacMeas.SyncTraceReady += OnPreExecuteCompleted;
            m_MacMeas.ZeroSpanTraceReady += OnZeroSpanCompleted;
            m_MacMeas.PhysicsServerLocation = iphyFac.HostName;

            m_MacMeas.Initialize(null);

            // Operations are added in this order, and OnSetup runs them under the data lock. The
            // conditional ones depend on the configuration, on whether the mode equals
            // m_ampcorEnabledMeasMode, and on the hardware capabilities.
            m_setupAssistant = new SetupAssistant(this, m_MacMeas);
            m_setupAssistant.AddOperation(new SystemParameterAssignOperation());
            m_setupAssistant.AddOperation(new DiagAcqParameterAssignOperation(m_DiagAcqParamGroup));
            m_setupAssistant.AddOperation(new GateParameterAssignOperation());
            m_setupAssistant.AddOperation(new SweepParameterAssignOperation());
            m_setupAssistant.AddOperation(new ChpAssignOperation());
            // In SAMS mode (the value set by SetAmpCorrEnabledMode) both amplitude-correction
            // operations are added even when the configuration does not enable them.
            if (AmplitudeCorrectionUtilities.IsAmplitudeCorrectionEnabled(MeasConfig) || (MeasMode)m_measMode.Value == m_ampcorEnabledMeasMode)
            {
                m_setupAssistant.AddOperation(new AmpcorAssignOperation(m_setupAssistant, m_MacMeas.AmpcorHandler));
            }
            if (AmplitudeCorrectionUtilities.IsMPAdapterAmplitudeCorrectionEnabled(MeasConfig) || (MeasMode)m_measMode.Value == m_ampcorEnabledMeasMode)
            {
                m_setupAssistant.AddOperation(new MPAdapterAmpcorAssignOperation(m_setupAssistant, m_MacMeas.MPAdapterAmpcorHandler));
            }
            m_setupAssistant.AddOperation(new PathControlParameterAssignOperation());
            m_setupAssistant.AddOperation(new NfeParameterAssignOperation());
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
            }

            m_setupAssistant.AddOperation(new BandLimitExtensionAssignOperation());

            if (IoUtils.IsSteppedBucketsAvailable)
            {
                m_setupAssistant.AddOperation(new SteppedBucketParameterAssignOperation());
            }
        }
        /// <summary>
        /// Clears the data-ready flag, resets both results to their defaults and marks a restart,
        /// so the next result processing auto-scales. It then ranges the front end or copies
        /// trigger settings, runs the setup assistant and engine parameters under the data lock,
        /// and finally calls Setup outside the lock.
        /// </summary>
        protected override void OnSetup()
        {
            if (m_isDataReady.Value)
            {
                m_isDataReady.Value = false;
            }

            m_chpResult.Value = m_chpResult.DefaultValue;
            m_psdResult.Value = m_psdResult.DefaultValue;

            // m_isRestarted is what lets OnProcessResults run one auto-scale pass after each
            // setup.
            if (!m_isRestarted)
            {
                m_isRestarted = true;
            }
            // Output settings are copied to the engine before any ranging runs.
            InputOutputUtility.SetOutputValues(_dataDictionary, m_MacMeas);

            // When the receiver frequency and power range can be set: Auto runs AutoAtten, Manual
            // only copies the trigger/MAC parameters, and any other value runs power ranging and
            // then FE gain, each only if the hardware offers it. If neither is available, this
            // path sets no MAC parameters here.
            if (IoUtils.HwRxCFreqAndPwrRangeSettable())
            {
                if (m_FeGainMode.Value.Equals(ManualAutoOff.Auto))
                {
                    AutoAtten();
                }
                else if (m_FeGainMode.Value.Equals(ManualAutoOff.Manual))
                {
                    TriggerUtils.SetMacParameters(m_MacMeas, _dataDictionary);
                }
                else
                {
                    if (IoUtils.RFInputPowerRangingAvailable)
                    {
                        AutoPowerRanging();
                    }
                    if (IoUtils.AutoFeGainAvailable())
                    {
                        AutoFeGain();
                    }
                }
            }
            else
            {
                TriggerUtils.SetMacParameters(m_MacMeas, _dataDictionary);

            }


            lock (DataObject.SyncRoot)
            {
                // The unseen trace stays disabled until OnPreExecuteCompleted sees a non-empty
                // sync trace.
                m_zeroSpanTraceHolder.EnableUnseenTrace = false;  //Disable traces non this one measurement can't provide

                // Runs before the direct engine assignments below. For any property both of them
                // set, the engine ends up with the value assigned afterwards.
                m_setupAssistant.Run();

                ResetMacParametersOnSetup();
                m_MacMeas.AverageState = _averageState.Value;
                m_MacMeas.AvgHoldNumber = _averageNumber.Value;

                // Maps the trace mode to the engine's averaging type. Blank and any unknown trace
                // type turn averaging off, overriding the state set two lines above.
                switch ((TraceType)m_TraceType.Value)
                {

                    case TraceType.View:
                        {
                            m_MacMeas.AverageType = AverageType.View;
                            break;
                        }

                    case TraceType.MaxHold:
                        {
                            m_MacMeas.AverageType = AverageType.MaxHold;
                            break;
                        }

                    case TraceType.MinHold:
                        {
                            m_MacMeas.AverageType = AverageType.MinHold;
                            break;
                        }

                    case TraceType.Blank:
                    default:
                        {
                            m_MacMeas.AverageState = false;
                            break;
                        }
                }
            }

            // Setup is called outside the data lock, after all engine parameters are assigned.
            m_MacMeas.Setup();
        }

        /// <summary>
        /// Runs the auto attenuator only when AttenParamFactory says it is required. The engine is
        /// then set from the measured peak power, and the enforce flag is cleared so a forced
        /// auto-attenuation happens once. Otherwise the MAC parameters are set without a peak
        /// power.
        /// </summary>
        protected void AutoAtten()
        {
            bool doAuto = AttenParamFactory.AutoAttenRequired(m_platformDB, m_ElecAttenAvailable.Value, m_ElecAttenOnOff.Value, m_EnforceAutoAtten.Value, (PreAdjustAttenMethod)m_PreAdjustAtten.Value, m_InternalPreampOnOff.Value, m_IsAutoAtten);
            if (doAuto)
            {
                AttenCombinationType attCombType = AttenParamFactory.GetAttenCombinationType(m_ElecAttenAvailable.Value, m_ElecAttenOnOff.Value, m_EnforceAutoAtten.Value, (PreAdjustAttenMethod)m_PreAdjustAtten.Value);
                DoAutoAttenuation(attCombType, m_IntegBW);
                m_EnforceAutoAtten.Value = false;
                TriggerUtils.SetMacParameters(m_MacMeas, _dataDictionary, m_AttenAndMaxPower.PeakPower);
            }
            else
            {
                TriggerUtils.SetMacParameters(m_MacMeas, this._dataDictionary);
            }

        }

        /// <summary>
        /// Runs power ranging when required and passes the resulting peak power to the engine.
        /// Otherwise it uses the user's RangeInDbm value as the level. The enforce flag is cleared
        /// only after a ranging pass.
        /// </summary>
        protected void AutoPowerRanging()     
        {
            bool doPwrRanging = AttenParamFactory.AutoPowerRangingRequired(m_platformDB, m_EnforceAutoAtten.Value, (PreAdjustAttenMethod)m_PreAdjustAtten.Value, m_IsAutoAtten);
            if (doPwrRanging)
            {
                DoPowerRanging(m_IntegBW);
                m_EnforceAutoAtten.Value = false;
                TriggerUtils.SetMacParameters(m_MacMeas, _dataDictionary, m_AutoPowerRangingResults.PeakPower);
            }
            else
            {
                double levelInDbm = ((IAmplitudeParameter)base.DataDictionary.SafeGet("RangeInDbm")).Value;
                TriggerUtils.SetMacParameters(m_MacMeas, this._dataDictionary, levelInDbm);
            }
        }

        /// <summary>
        /// Without an FE gain helper it stops after a debug assertion and sets no MAC parameters.
        /// Otherwise it configures the helper from the mode, center frequency, IF gain, external
        /// gain and integration bandwidth. It then writes the resulting FE gain and MP-adapter
        /// preamp state back and passes the peak power to the engine.
        /// </summary>
        protected void AutoFeGain()
        {
            if (m_AutoFeGainMop == null)
            {
                AssertUtil.DebugAssert("Unable to create m_AutoFeGainMop.", m_AutoFeGainMop != null);
                return;
            }

            // Only the reading of parameters into the helper is locked. Operate runs outside the
            // lock.
            lock (DataObject.SyncRoot)
            {
                m_AutoFeGainMop.GeneralSetup(
                    (MeasMode)m_measMode.Value,
                    CenterFrequency.Value,
                    m_IfGainOnOff.Value,
                    InputOutputUtility.GetExtGainValue(DataDictionary),
                    m_IntegBW.Value);
            }
            m_AutoRangeResults = m_AutoFeGainMop.Operate();
            bool prerangeSuccess = m_AutoRangeResults.RangeSuccess;
            this.m_FeGain.Value = m_AutoRangeResults.FeGain;
            this.m_MPAdapterPreamp.Value = m_AutoRangeResults.MpaPreAmpState;
            // Level is now the same as the actual input level, so use_settings can be true.
            TriggerUtils.SetMacParameters(m_MacMeas, this._dataDictionary, m_AutoRangeResults.PeakPower);
        }
        /// <summary>
        /// A zero averaging counter marks the start of an averaging run, so the running sum is
        /// cleared before the base ready handling.
        /// </summary>
        protected override void OnReady()
        {
            if (_averageCounter.Value == 0)
            {
                m_chpResultSum = 0.0;
            }
            base.OnReady();
        }

        /// <summary>
        /// Pipelined acquisition follows the base suitability only while signal ID is off. With
        /// signal ID on, the engine keeps its previous pipelining setting.
        /// </summary>
        protected override void OnAcquisition()
        {
            if (!((IBooleanParameter)DataDictionary.SafeGet("SigID")).Value)
            {
                m_MacMeas.PipelinedAcqEnabled = base.PipelinedAcqSuitable;
            }
            
            // The engine receives the current averaging count just before each Execute.
            m_MacMeas.AverageCounter = _averageCounter.Value;
            m_MacMeas.Execute();
        }

        #region Pre-Processing
        [Conditional("DEBUG")]
        void AssertArraysAreAllocated() { }
        #endregion Pre-Processing


        /// <summary>
        /// Copies the engine's sync trace into the gate sync parameter. It enables the unseen
        /// zero-span trace only when that trace exists and has at least one point.
        /// </summary>
        void OnPreExecuteCompleted(object sender, EventArgs e)
        {
            // The copy is made only when the engine supplies a sync trace.
            if (m_MacMeas.SyncTrace != null)
            {
                m_gateSyncTrace.Value = m_MacMeas.SyncTrace.CopyAndGetSAListValue(m_gateSyncTraceArraySegment);
            }

            if (m_MacMeas.SyncTrace == null || m_MacMeas.SyncTrace.Length == 0)
            {
                m_zeroSpanTraceHolder.EnableUnseenTrace = false;
            }
            else
            {
                m_zeroSpanTraceHolder.EnableUnseenTrace = true;
            }
        }

        /// <summary>
        /// Takes the data amount from the engine at the moment the zero-span trace arrives, sets
        /// the valid point count equal to it, records the sweep time and copies the trace into the
        /// gate view parameter.
        /// </summary>
        void OnZeroSpanCompleted(object sender, EventArgs e)
        {
            //Data Amount can be changed between sync trace and zero span, thus to avoid asking for too many data. 
            m_zeroSpanTraceHolder.DataAmount = m_MacMeas.DataAmount;
            m_zeroSpanTraceHolder.NumberOfValidPoints = m_MacMeas.DataAmount;   // zero span sweep only support continuous.
            m_zeroSpanTraceHolder.SweepTime = m_MacMeas.ZeroSpanSweepTime;

            m_gateViewTrace.Value = m_MacMeas.ZeroSpanTrace.CopyAndGetSAListValue(m_gateViewTraceArraySegment);
        }

        /// <summary>
        /// Signals DataComplete to the measurement state machine; result processing follows from
        /// that event.
        /// </summary>
        protected virtual void OnMacCompleted(object source, EventArgs e)
        {
            SignalMeasControlEv(MeasControlEv.DataComplete);
        }

        /// <summary>
        /// Under m_lockValue it takes the engine results (or the defaults when data is invalid),
        /// applies the PSD unit adjustments and copies the trace. It then updates the trace
        /// metadata, auto-scales once per restart and evaluates pass/fail unless a video mode is
        /// active. Outside the lock it publishes the SCPI results and sets data ready.
        /// </summary>
        protected override void OnProcessResults()
        {
            // The input-overload preview runs on the engine status bits before they are stored in
            // the status manager.
            InputOverloadMessageUtil.PreviewInputOverload(m_MacMeas.StatusBits, _statusBitsManager, m_messageService);
            this._statusBitsManager.SetStatusBits(m_MacMeas.StatusBits);

            lock (m_lockValue)
            {                                               
                // set chp value.
                double currentChMeasResult = 0;
                double currentPsdResult = 0;
                int points = m_MacMeas.SpectrumTrace.Length;
                // Invalid engine data yields the parameters' default values instead of engine
                // results.
                if (m_MacMeas.DataValid)
                {
                    currentChMeasResult = m_MacMeas.ChannelPowerResult;
                    currentPsdResult = m_MacMeas.PowerSpecralDensityResult;
                }
                else
                {
                    currentChMeasResult = this.m_chpResult.DefaultValue;
                    currentPsdResult = this.m_psdResult.DefaultValue;
                }

                m_chpResult.Value = currentChMeasResult;

                // The PSD result is passed through the unit adjustment. The SAMS WLAN-b branch
                // below may replace it with another value.
                m_psdResult.Value = GetAbsPsdValue(currentPsdResult);

                // For the three 802.11b/bg standards in SAMS mode, the stored PSD is replaced.
                // With unit dBm, the raw value is kept, which undoes the +60 from GetAbsPsdValue.
                // With any other unit, values below -998 are kept and the rest lose 60: raw -80 is
                // stored as -140.
                if ((MeasMode)m_measMode.Value == MeasMode.SAMS)
                {
                    //Make sure WLAN-STA and WLAN-AP-W are used for 11b/g 
                    if ((m_radioStandard.Value == RadioStandard.WLAN80211b) || (m_radioStandard.Value == RadioStandard.WLAN80211bg) || (m_radioStandard.Value == RadioStandard.WLAN2P4GHzchanneltest80211b))
                    {
                        // Workaround for Density.  
                        if (m_PsdUnit.Value == PowerSpectralDensityUnit.dBm)
                        {
                            m_psdResult.Value = currentPsdResult;
                        }
                        else if (currentPsdResult < -998) // Density set to the minimum sentinel.
                        {
                            m_psdResult.Value = currentPsdResult;
                        }
                        else
                        {
                            m_psdResult.Value = currentPsdResult - 60;
                        }
                    }
                }


                // The hook receives the raw PSD, before the unit adjustments above.
                ProcessChannelResults(currentPsdResult);
                // The trace copy must come before the mask, auto-scaling and RF-burst steps, which
                // all read slot 0 or m_traceArraySegment.
                m_spectrumTraceDataObjects[0].Value = m_MacMeas.SpectrumTrace.CopyAndGetSAListValue(m_traceArraySegment);

                // Result trace information
                m_resultTraceHolder.StartFrequency = ((IMacSweptMeas) m_MacMeas).CenterFrequency - ((IMacSweptMeas) m_MacMeas).Span/2;
                m_resultTraceHolder.Span = ((IMacSweptMeas) m_MacMeas).Span;
                m_resultTraceHolder.NumberOfPoints = ((IMacSweptMeas) m_MacMeas).DataAmount;
                // The valid point count comes from the acquisition handler's valid buckets and can
                // be lower than NumberOfPoints.
                m_resultTraceHolder.ValidNumberOfPoints = ((IMacSweptMeas) m_MacMeas).AcqHandler.NumValidBuckets;

                // Auto-Scaling
                if (m_AutoScalingOnOff.Value && m_isRestarted)
                {
                    int YRefLocation = (int)m_YRefPosition.Value;
                    List<SAListValue<float>> listTraces = new List<SAListValue<float>>();
                    listTraces.Add(m_spectrumTraceDataObjects[0].Value);
                    // consider gate ON/OFF cases
                    if (((IBooleanParameter)DataDictionary.SafeGet("GateView")).Value)
                    {
                        listTraces.Add(m_gateViewTrace.Value);
                    }
                    IRelativeAmplitudeParameter reflvOffsetYDisplayParam = base.DataDictionary.SafeGetIfExists<IRelativeAmplitudeParameter>("ReferenceLevelOffsetUI");                    
                    m_needScaleChage.Value = YAutoScalingUtilities.CalculateRefValAndScaleDiv(m_YRefValue, m_tempYRefVal, m_YScalePerDiv, m_tempYScaleDiv, reflvOffsetYDisplayParam, listTraces, YRefLocation, _isFirstAutoScaling);
                    _isFirstAutoScaling = false;
                    m_isRestarted = false;
                }

                // Video modes skip both limit tests here and delegate to the video hook.
                if ((MeasMode)m_measMode.Value == MeasMode.DigitalVideo ||
                    (MeasMode)m_measMode.Value == MeasMode.DTMB ||
                    (MeasMode)m_measMode.Value == MeasMode.CMMB ||
                    (MeasMode)m_measMode.Value == MeasMode.ISDBT)
                {
                    DoProcessResultsForVideoApps();
                }
                else
                {
                    var clFail = base.DataDictionary["Calculate Climits Fail"] as IBooleanParameter;

                    // With pass/fail activated, the spectrum mask test uses the trace, center
                    // frequency, span, channel power and the noise bandwidth, which is the noise
                    // bandwidth ratio times the RBW. The computed mask is published in slot 1.
                    if (m_activatePassFail.Value)
                    {
                        m_passFailStatus.Value = m_chpLimitLineUtility.PerformSpectrumMask(m_traceArraySegment,
                                                                                           m_MacMeas.CenterFrequency, m_MacMeas.Span,
                                                                                           m_chpResult.Value, m_traceArraySegment.Length,
                                                                                           m_MacMeas.NoiseBwRatio * m_MacMeas.ResolutionBW,
                                                                                           (RadioStandard)m_radioStandard.Value);
                        if (clFail != null)
                        {
                            // The climits fail flag is the inverse of the mask pass status.
                            clFail.Value = !m_passFailStatus.Value;
                        }
                        m_spectrumTraceDataObjects[1].Value = ListValueUtil.GetSAListValue(m_chpLimitLineUtility.SpectrumMaskArray);
                    }
                    else
                    {
                        // Otherwise the separate power and PSD limit tests decide the status.
                        ProcessPassFail();
                    }
                }

                // For an RF burst trigger in relative mode, the trigger level is adjusted from the
                // trace just processed.
                if (TriggerUtils.IsRfBurstRel(base.DataDictionary))
                {
                    TriggerUtils.AdjustRfBurstRel(m_MacMeas, base.DataDictionary, m_traceArraySegment, false);
                }
            }   //lock

            // Publishing happens outside the lock, after every result value is final.
            UpdateResults();
            // Clearing the dirty marker lets later limit changes reach OnLimit_ValueChanged's
            // invalid request.
            _dirtyMarker.Value = false;
            if (!m_isDataReady.Value)
            {
                m_isDataReady.Value = true;
            }
        }

        /// <summary>
        /// With the PSD unit set to dBm, the PSD is raised by 60: -80 becomes -20. Any other unit
        /// returns the value unchanged.
        /// </summary>
        private double GetAbsPsdValue(double currentPsd)
        {
            if (m_PsdUnit.Value == PowerSpectralDensityUnit.dBm)
            {
                return currentPsd + 60.0;
            } else {
                return currentPsd;
            }
        }

        /// <summary>
        /// Hook for derived measurements that handle per-channel results; it does nothing here.
        /// </summary>
        protected virtual void ProcessChannelResults(double currentPsd)
        {
        }

        /// <summary>
        /// Evaluates whichever of the two limit tests are on. A result equal to or above its limit
        /// fails. With both tests on, either failure fails the whole test: power 10 against 16
        /// passes, but PSD 5 against 4 fails, so isFailed is true, PowerLimitFail is false and
        /// PSDLimitFail is true. With both tests off, nothing fails and the black flag is set.
        /// </summary>
        protected virtual void ProcessPassFail()
        {
            bool isFailed = false;
            var clFail = base.DataDictionary["Calculate Climits Fail"] as IBooleanParameter;
            // Cleared first so the black flag stays set only in the both-off case.
            m_blackPassFail.Value = false;

            if (m_PowerLimitState.Value && !m_PSDLimitState.Value)
            {
                isFailed = (m_chpResult.Value >= m_PowerLimit.Value ? true : false);
                m_PowerLimitFail.Value = isFailed;
                m_PSDLimitFail.Value = false;
            }
            else if (m_PowerLimitState.Value && m_PSDLimitState.Value)
            {
                isFailed = !(m_chpResult.Value < m_PowerLimit.Value && m_psdResult.Value < m_PSDLimit.Value);
                if (m_chpResult.Value >= m_PowerLimit.Value)
                {
                    m_PowerLimitFail.Value = true;
                }
                else
                {
                    m_PowerLimitFail.Value = false;
                }
                if (m_psdResult.Value >= m_PSDLimit.Value)
                {
                    m_PSDLimitFail.Value = true;
                }
                else
                {
                    m_PSDLimitFail.Value = false;
                }
            }
            else if (!m_PowerLimitState.Value && m_PSDLimitState.Value)
            {
                isFailed = (m_psdResult.Value >= m_PSDLimit.Value ? true : false);
                m_PowerLimitFail.Value = false;
                m_PSDLimitFail.Value = isFailed;
            }
            else // both off
            {
                isFailed = false;
                m_PowerLimitFail.Value = false;
                m_PSDLimitFail.Value = false;
                m_blackPassFail.Value = true;
            }

            // The climits fail parameter is optional and is written only if it exists.
            if (clFail != null)
            {
                clFail.Value = isFailed;
            }

            // The overall pass status is always the inverse of the failure result.
            m_passFailStatus.Value = !isFailed;
        }

        /// <summary>
        /// Fills SCPI slot 1 with the dBm channel power and PSD, and slot 2 with the spectrum
        /// trace. When no trace exists yet, slot 2 holds a single zero point, so a READ query still
        /// returns a value.
        /// </summary>
        protected virtual void UpdateResults()
        {
            if (m_scpiIndex1 == null || m_scpiIndex1.Length != 2)
            {
                m_scpiIndex1 = new float[2];  // We default to index1 - two number of bands.
            }

            m_scpiIndex1[0] = (Single)m_chpResult.Value;
            m_scpiIndex1[1] = (Single)m_psdResult.Value;

            // This is for READ/FETCH/MEASURE
            _dataDictionary.SafeGet<SAListParameterArray<Single>>("MEAS/READ/FETC Results")[1].Value = new SAListValue<float>(m_scpiIndex1);

            // This is for READ?
            if (m_spectrumTraceDataObjects[0].Value != null)
            {
                _dataDictionary.SafeGet<SAListParameterArray<Single>>("MEAS/READ/FETC Results")[2].Value = m_spectrumTraceDataObjects[0].Value;
            }
            else
            {
                _dataDictionary.SafeGet<SAListParameterArray<Single>>("MEAS/READ/FETC Results")[2].Value = new SAListValue<float>(new float[1]);
            }
        }

        /// <summary>
        /// Marks results invalid by setting the power and PSD to -999 and filling the existing
        /// trace buffer with -999 at its current length. It republishes that trace and clears the
        /// climits fail flag. It then sets data ready so queries return the sentinel values, before
        /// the base handling.
        /// </summary>
        protected override void OnMeasInvalidProcessResults()
        {
            lock (m_lockValue)
            {
                m_chpResult.Value = -999;
                m_chpResultSum = 0.0;
                m_psdResult.Value = -999;
                ListValueUtil.Fill(m_traceArraySegment, -999f);

                m_spectrumTraceDataObjects[0].Value = ListValueUtil.GetSAListValue(m_traceArraySegment);

                //Pass-Fail
                var clFail = base.DataDictionary["Calculate Climits Fail"] as IBooleanParameter;              
                if (clFail != null)
                {
                    clFail.Value = false;
                }
            }   //lock
            _dirtyMarker.Value = false;
            if (!m_isDataReady.Value)
            {
                m_isDataReady.Value = true;
            }
            base.OnMeasInvalidProcessResults();
        }
        /// <summary>
        /// Data ready is cleared before the engine abort.
        /// </summary>
        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            m_isDataReady.Value = false;

            m_MacMeas.Abort();
        }

        /// <summary>
        /// After the base preset, it restores the span minimum of 100, enables the electrical
        /// attenuator state parameter, limits the Y reference to ±250 and recomputes the center
        /// frequency limits.
        /// </summary>
        protected override void OnPresetting(object sender, EventArgs e)
        {
            base.OnPresetting(sender, e);
            FreqAdjUtilities.SafeSetMinValue(Span, 100);

            var electricalAttenAvailableParam = base.DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            electricalAttenAvailableParam.Enabled = true;

            m_YRefValue.MaxValue = 250;
            m_YRefValue.MinValue = -250;
            ResetDynamicLimits();
        }

        /// <summary>
        /// A preset can leave the span below the integration bandwidth. For example, a 1 MHz span
        /// with a 5 MHz integration bandwidth becomes a 5 MHz span.
        /// </summary>
        protected override void OnPresetted(object sender, EventArgs e)
        {
            base.OnPresetted(sender, e);
            // If Span < IntegBW due to factory reset, raise Span to IntegBW.
            if (Span.Value < m_IntegBW.Value)
            {
                Span.Value = m_IntegBW.Value;
            }
        }
        /// <summary>
        /// Widens the Y reference range to ±2000 when a reference level offset exists, and resets
        /// the center frequency limits. It then renames the older Chp-prefixed marker keys to the
        /// shared marker names before the base recall reads them.
        /// </summary>
        public override void RecallingState(Hashtable data) // Most of the code support going back to CHP from other measurement types.
        {
            if (DataDictionary.Contains("ReferenceLevelOffset"))
            {
                IAmplitudeParameter YRefValue = this.DataDictionary.SafeGet<IAmplitudeParameter>("YRefValue");
                YRefValue.MaxValue = 2000;           //restore tolerance in state file to include old legacy instruments.
                YRefValue.MinValue = -2000;
            }

            ResetDynamicLimits();
            SwapKey(data, "ChpMarkerAbsXValue", "MarkerAbsX");
            SwapKey(data, "ChpMarkerType", "MarkerTypeEnum");
            SwapKey(data, "ChpReferenceTo", "ReferenceTo");
            SwapKey(data, "ChpMarkerState", "MarkerState");
            SwapKey(data, "ChpSelectedMarker", "SelectedMarker");
            SwapKey(data, "ChpMarkerCoupling", "CoupleMarkers");
            SwapKey(data, "ChpIsAnyMarkerOn", "IsAnyMarkerOn");
            base.RecallingState(data);
        }

        /// <summary>
        /// Keeps the center frequency 5 inside the hardware clip range in the active database. Clip
        /// values of 10 and 100 give limits of 15 to 95. Nothing changes when the Center Frequency
        /// UI parameter is absent.
        /// </summary>
        private void ResetDynamicLimits()
        {
            if (base.DataDictionary.Contains("Center Frequency UI"))
            {
                IFrequencyParameter CF = base.DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency UI");
                ActiveDatabase activeDatabase = DataDictionary.SafeGet<ActiveDatabase>("ActiveDB");
                double margin = (double)activeDatabase["CurrentCfHwClipMin"] + 5;
                double maxMargin = (double)activeDatabase["CurrentCfHwClipMax"] - 5;
                FreqAdjUtilities.SafeSetMinMaxValue(CF, margin, maxMargin);
            }
        }

        /// <summary>
        /// Moves a value from the old key to the new one, overwriting any existing new-key entry. A
        /// missing old key leaves the table untouched.
        /// </summary>
        private void SwapKey(Hashtable data, string oldKey, string newKey)
        {
            if (data.Contains(oldKey))
            {
                data[newKey] = data[oldKey];
                data.Remove(oldKey);
            }
        }

        // AutoCouple Function for each measurement
        public override void DoAutoCouple(CoupleType option)
        {
            // Resolution is deferred while all auto flags are set, so the dependencies resolve
            // once with the final combination rather than after each flag. The phase-noise auto
            // parameter must exist, because it is dereferenced without a null check.
            bool isAuto = (option == CoupleType.Auto) ? true : false;
            DependencyResolver.DeferResolve();
            m_CenterFreqStepAutoMan.Value = isAuto;
            m_DetectorTypeAutoMan.Value = isAuto;
            m_IfGainAutoMan.Value = isAuto;

            m_ResBWAutoMan.Value = isAuto;
            m_videoBwAutoMan.Value = isAuto;
            m_SweepTimeAutoMan.Value = isAuto;
            IBooleanParameter phaseNoiseOptAutoManual = base.DataDictionary["Phase Noise Opt Auto"] as IBooleanParameter;
            phaseNoiseOptAutoManual.Value = isAuto;

            DependencyResolver.Resolve();
            // An advisory message is posted when switching to auto, and the message line is
            // cleared when switching to manual.
            if (m_messageService != null)
            {
                if (isAuto)
                {
                    m_messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.Autocoupling));
                }
                else
                {
                    m_messageService.ClearMsgLine();
                }
            }
        }

        /// <summary>
        /// Rescales at once when auto-scaling is switched on and a spectrum trace already exists.
        /// It includes the gate view trace when GateView is on, and never uses the first-time
        /// scaling path.
        /// </summary>
        private void AutoScaling_ValueChanged(object sender, EventArgs e)
        {
            if (m_AutoScalingOnOff.Value == false || m_spectrumTraceDataObjects[0].Value == null)
                return;

            int YRefLocation = (int)m_YRefPosition.Value;
            List<SAListValue<float>> listTraces = new List<SAListValue<float>>();
            listTraces.Add(m_spectrumTraceDataObjects[0].Value);

            // consider gate ON/OFF cases
            if (((IBooleanParameter)DataDictionary.SafeGet("GateView")).Value)
            {
                listTraces.Add(m_gateViewTrace.Value);
            }
            IRelativeAmplitudeParameter reflvOffsetYDisplayParam = base.DataDictionary.SafeGetIfExists<IRelativeAmplitudeParameter>("ReferenceLevelOffsetUI");
            m_needScaleChage.Value = YAutoScalingUtilities.CalculateRefValAndScaleDiv(m_YRefValue, m_tempYRefVal, m_YScalePerDiv, m_tempYScaleDiv, reflvOffsetYDisplayParam, listTraces, YRefLocation, false);
        }

        /// <summary>
        /// Limit edits request an invalid-measurement event, which re-evaluates pass/fail, except
        /// while the dirty marker is set.
        /// </summary>
        private void OnLimit_ValueChanged(object sender, EventArgs e)
        {
            if (_dirtyMarker.Value)
            {
                return; //Don't signal for marker changes.
            }
            SignalMeasControlEv(MeasControlEv.MeasInvalidRequest);
        }
        /// <summary>
        /// Ignored during state recall. Otherwise it applies the standard's preset table inside a
        /// deferred resolve, reusing a deferral that is already active so it does not resolve
        /// early. It then sets the pass/fail activation and the WLAN-specific PSD unit and limit
        /// defaults.
        /// </summary>
        public override void RadioStandard_ValueChanged(object sender, EventArgs e)
        {
            if (base.ParentApplication.IsStateRecalling)
            {
                return;
            }
            Hashtable useroldsettings = GetRadioStdPresetTable();
            if (useroldsettings != null)
            {
                if (_dependencyResolver.IsDeferResolve)
                {
                    SetRadioStdDependentPresetValues(useroldsettings);       //Preset
                }
                else
                {
                    _dependencyResolver.DeferResolve();
                    SetRadioStdDependentPresetValues(useroldsettings);       //Preset
                    _dependencyResolver.Resolve();
                }
            }

            if ((MeasMode)m_measMode.Value == MeasMode.SAMS)
            {
                // Spectrum-mask pass/fail is activated only for these three LTE test model
                // standards in SAMS mode, and is off in every other case.
                if ((m_radioStandard.Value == RadioStandard.LTETestModel12HARQACKNACK) || (m_radioStandard.Value == RadioStandard.LTETestModel12HARQDTX) || (m_radioStandard.Value == RadioStandard.LTETestModel3UnderstandingOfHARQandDTX))
                {
                    m_activatePassFail.Value = true;
                }
                else
                {
                    m_activatePassFail.Value = false;
                }
            }
            else
            {
                m_activatePassFail.Value = false;
            }

            // WLAN mode, and the three 802.11b/bg standards in SAMS mode, use dBm as the PSD unit
            // with both limit tests on. Every other standard gets dBm/Hz with both tests off, as
            // defaults and as current values.
            if ((MeasMode)m_measMode.Value == MeasMode.WLAN || ((MeasMode)m_measMode.Value == MeasMode.SAMS && ((m_radioStandard.Value == RadioStandard.WLAN80211b) || (m_radioStandard.Value == RadioStandard.WLAN80211bg) || (m_radioStandard.Value == RadioStandard.WLAN2P4GHzchanneltest80211b))))
            {
                m_PsdUnit.DefaultValue = PowerSpectralDensityUnit.dBm;
                m_PsdUnit.Value = m_PsdUnit.DefaultValue;
                m_PowerLimitState.DefaultValue = true;
                m_PowerLimitState.Value = true;
                m_PSDLimitState.DefaultValue = true;
                m_PSDLimitState.Value = true;
            }
            else
            {
                m_PsdUnit.DefaultValue = PowerSpectralDensityUnit.dBmPerHz;
                m_PsdUnit.Value = m_PsdUnit.DefaultValue;
                m_PowerLimitState.DefaultValue = false;
                m_PowerLimitState.Value = false;
                m_PSDLimitState.DefaultValue = false;
                m_PSDLimitState.Value = false;
            }
        }
        /// <summary>
        /// Returns the preset table for the current mode and standard, or null when there is no
        /// standard, no matching standard or bandwidth profile, or an unhandled mode. SAMS loads
        /// its table from StandardPreset. WiMAX needs both profile parameters and picks by the
        /// profile bandwidth. LTE/NR5G picks by the channel bandwidth.
        /// </summary>
        protected override Hashtable GetRadioStdPresetTable()
        {
            if (m_radioStandard == null)
            {
                return null;
            }
            
            switch ((MeasMode)m_measMode.Value)
            {
                case MeasMode.SAMS:
                    {
                        return StandardPreset.LoadStandardData(this);
                    }
                case MeasMode.WiMAXOFDMA:
                    {
                        // Both WiMAX profile parameters must exist before either is read.
                        if (m_presetProfileWimaxOfdmaIeee802_16e2005 == null ||
                            m_presetProfileWimaxOfdmaWibro == null)
                        {
                            return null;
                        }
                        switch ((WimaxOfdmaRadioStandard)m_radioStandard.Value)
                        {
                            case WimaxOfdmaRadioStandard.Ieee802_16e2005:
                                {
                                    switch ((WimaxOfdmaPredefBW05)m_presetProfileWimaxOfdmaIeee802_16e2005.Value)
                                    {
                                        case WimaxOfdmaPredefBW05.bw1_25MHz:
                                            {
                                                return m_radioStdDefaultSettings.RadioStdHashtableWimaxOfdmaBw1_25MHz;
                                            }
                                        case WimaxOfdmaPredefBW05.bw3_5MHz:
                                            {
                                                return m_radioStdDefaultSettings.RadioStdHashtableWimaxOfdmaBw3_5MHz;
                                            }
                                        case WimaxOfdmaPredefBW05.bw5MHz:
                                            {
                                                return m_radioStdDefaultSettings.RadioStdHashtableWimaxOfdmaBw5MHz;
                                            }
                                        case WimaxOfdmaPredefBW05.bw7MHz:
                                            {
                                                return m_radioStdDefaultSettings.RadioStdHashtableWimaxOfdmaBw7MHz;
                                            }
                                        case WimaxOfdmaPredefBW05.bw8_75MHz:
                                            {
                                                return m_radioStdDefaultSettings.RadioStdHashtableWimaxOfdmaBw8_75MHz;
                                            }
                                        case WimaxOfdmaPredefBW05.bw10MHz:
                                            {
                                                return m_radioStdDefaultSettings.RadioStdHashtableWimaxOfdmaBw10MHz;
                                            }
                                        case WimaxOfdmaPredefBW05.bw14MHz:
                                            {
                                                return m_radioStdDefaultSettings.RadioStdHashtableWimaxOfdmaBw14MHz;
                                            }
                                        case WimaxOfdmaPredefBW05.bw15MHz:
                                            {
                                                return m_radioStdDefaultSettings.RadioStdHashtableWimaxOfdmaBw15MHz;
                                            }
                                        case WimaxOfdmaPredefBW05.bw17_5MHz:
                                            {
                                                return m_radioStdDefaultSettings.RadioStdHashtableWimaxOfdmaBw17_5MHz;
                                            }
                                        case WimaxOfdmaPredefBW05.bw20MHz:
                                            {
                                                return m_radioStdDefaultSettings.RadioStdHashtableWimaxOfdmaBw20MHz;
                                            }
                                        case WimaxOfdmaPredefBW05.bw28MHz:
                                            {
                                                return m_radioStdDefaultSettings.RadioStdHashtableWimaxOfdmaBw28MHz;
                                            }
                                        default:
                                            {
                                                return null;
                                            }
                                    }
                                }
                            case WimaxOfdmaRadioStandard.Wibro:
                                {
                                    switch ((WimaxOfdmaPredefWibro)m_presetProfileWimaxOfdmaWibro.Value)
                                    {
                                        case WimaxOfdmaPredefWibro.bw4_375MHz:
                                            {
                                                return m_radioStdDefaultSettings.RadioStdHashtableWimaxOfdmaBw4_375MHz;
                                            }
                                        case WimaxOfdmaPredefWibro.bw8_75MHz:
                                            {
                                                return m_radioStdDefaultSettings.RadioStdHashtableWimaxOfdmaBw8_75MHz;
                                            }
                                        case WimaxOfdmaPredefWibro.bw17_5MHz:
                                            {
                                                return m_radioStdDefaultSettings.RadioStdHashtableWimaxOfdmaBw17_5MHz;
                                            }
                                        default:
                                            {
                                                return null;
                                            }
                                    }
                                }
                            default:
                                {
                                    return null;
                                }
                        }
                    }

                // FDD and TDD LTE-Advanced and NR5G share the LTE bandwidth tables.
                case MeasMode.FDDLTEADV:
                case MeasMode.TDDLTEADV:
                case MeasMode.NR5G:
                    {
                        switch ((LteStandards)m_radioStandard.Value)
                        {
                            case LteStandards.BW1_4MHz:
                                {
                                    return m_radioStdDefaultSettings.RadioStdHashtableLteBw1_4MHz;
                                }
                            case LteStandards.BW3MHz:
                                {
                                    return m_radioStdDefaultSettings.RadioStdHashtableLteBw3MHz;
                                }
                            case LteStandards.BW5MHz:
                                {
                                    return m_radioStdDefaultSettings.RadioStdHashtableLteBw5MHz;
                                }
                            case LteStandards.BW10MHz:
                                {
                                    return m_radioStdDefaultSettings.RadioStdHashtableLteBw10MHz;
                                }
                            case LteStandards.BW15MHz:
                                {
                                    return m_radioStdDefaultSettings.RadioStdHashtableLteBw15MHz;
                                }
                            case LteStandards.BW20MHz:
                                {
                                    return m_radioStdDefaultSettings.RadioStdHashtableLteBw20MHz;
                                }
                            case LteStandards.BW200kHz:
                                {
                                    return m_radioStdDefaultSettings.RadioStdHashtableLteBw200kHz;
                                }
                            default:
                                {
                                    return null;
                                }
                        }
                    }

            }
            return null;
        }
        /// <summary>
        /// Applies each key present in the table and skips the missing ones. Each stored value must
        /// be boxed as the exact type cast here (double, int or bool). The span minimum is dropped
        /// to 100 first, so a narrow span from the table is accepted, then raised to the new
        /// integration bandwidth. A table with a 3 MHz span and a 2 MHz integration bandwidth
        /// leaves a span of 3 MHz with a 2 MHz minimum.
        /// </summary>
        protected override void SetRadioStdDependentPresetValues(System.Collections.Hashtable radioStdHash)
        {
            if (radioStdHash == null)
            {
                return;
            }

            Span.MinValue = 100;
            object obj;
            obj = radioStdHash["Span"];
            if (obj != null)
            {
                Span.Value = (double)obj;
            }
            
            obj = radioStdHash["Integ BW"];
            if (obj != null)
            {
                m_IntegBW.Value = (double)obj;
            }
             // Limit the minimum Span based on m_IntegBW
			Span.MinValue = m_IntegBW.Value;

            obj = radioStdHash["Resolution Band Width"];
            if (obj != null)
            {
                m_ResBW.Value = (double)obj;
            }
            obj = radioStdHash["Resolution Bandwidth Auto"];
            if (obj != null)
            {
                m_ResBWAutoMan.Value = (bool)obj;
            }
            obj = radioStdHash["Video Bandwidth"];
            if (obj != null)
            {
                m_videoBw.Value = (double)obj;
            }
            obj = radioStdHash["Video Bandwidth Auto"];
            if (obj != null)
            {
                m_videoBwAutoMan.Value = (bool)obj;
            }
            obj = radioStdHash["Sweep Points"];
            if (obj != null)
            {
                m_SweepPoints.Value = (int)obj;
            }
            obj = radioStdHash["RRC Filter BW"];
            if (obj != null)
            {
                m_RRCFilterBW.Value = (double)obj;
            }
            obj = radioStdHash["RRC Filter Alpha"];
            if (obj != null)
            {
                m_RRCFilterAlpha.Value = (double)obj;
            }
            obj = radioStdHash["RRC Filter State"];
            if (obj != null)
            {
                m_RRCFilterOnOff.Value = (bool)obj;
            }
            obj = radioStdHash["Sweep Time"];
            if (obj != null)
            {
                m_SweepTime.Value = (double)obj;
            }
            obj = radioStdHash["Sweep Time Auto"];
            if (obj != null)
            {
                m_SweepTimeAutoMan.Value = (bool)obj;
            }
        }
        /// <summary>
        /// Reserves room for 20001 points in each trace and mask buffer, then sets their length to
        /// zero until data arrives.
        /// </summary>
        protected override void OnAllocateArraySegments(object sender, System.EventArgs args)
        {
            base.OnAllocateArraySegments(sender, args);
            base.AllocSegment<Single>(m_traceArraySegment, 20001).Resize(0);
            base.AllocSegment<Single>(m_maskArraySegment, 20001).Resize(0);
            base.AllocSegment<Single>(m_gateSyncTraceArraySegment, 20001).Resize(0);
            base.AllocSegment<Single>(m_gateViewTraceArraySegment, 20001).Resize(0);
        }
        /// <summary>
        /// Disables the engine and clears any alert from the compensated gate length dependency
        /// before the base release.
        /// </summary>
        public override void ReleaseResources()
        {
            ((IMacEngine)m_MacMeas).Enabled = false;
            DependencyInfo dependencyInfo = DependencyResolver.GetDependencyInfo((typeof(CompensatedGateLengthDepInfo)));
            ((CompensatedGateLengthDepInfo)dependencyInfo).ClearSettingAlert();
            base.ReleaseResources();
        }
        /// <summary>
        /// Re-enables the engine after the base preparation. It empties the trace metadata and all
        /// four buffers so no stale data shows, and prepares the trigger events.
        /// </summary>
        public override void PrepareResources()
        {
            base.PrepareResources();
            ((IMacEngine)m_MacMeas).Enabled = true;

            m_resultTraceHolder.ValidNumberOfPoints = 0;
            m_resultTraceHolder.NumberOfPoints = 0;

            m_traceArraySegment.Resize(0);
            m_maskArraySegment.Resize(0);
            m_gateSyncTraceArraySegment.Resize(0);
            m_gateViewTraceArraySegment.Resize(0);
            _triggerParamEvents.PrepareResources();
        }

        /// <summary>
        /// The compensated gate length is computed before the measurement starts, so the gate
        /// settings in use are current.
        /// </summary>
        public override void Start()
        {
            var gateLength = DependencyResolver.GetDependencyInfo("CompensatedGateLengthDepInfo") as CompensatedGateLengthDepInfo;
            gateLength.CalculateCompensatedGateLength();
            base.Start();
        }
        /// <summary>
        /// Returns the value for the node chosen by m_subNode. The power and density sub-nodes
        /// return one value, converted from dBm to the Y axis unit when that parameter exists. For
        /// the main node, index 1 is converted the same way into m_scpiIndex1; every other index,
        /// or index 1 without a Y axis unit, returns the stored dBm slot from the result array.
        /// </summary>
        protected override ListValue UpdateMeasReadFetchData(int index)
        {
            switch (m_subNode)
            {
                case MeasReadFetchSubNode.Chpower:
                    if (base.DataDictionary.Contains("Y Axis Unit"))
                    {
                        IAmplitudeUnitParameter YamplUnit = base.DataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
                        IImpedanceParameter impedance = base.DataDictionary.SafeGet<IImpedanceParameter>("Impedance");
                        return new ListValue((float)YAxisConversion.ConvertFromDbm(m_chpResult.Value, YamplUnit, impedance));
                    }
                    return new ListValue((float)m_chpResult.Value);
                case MeasReadFetchSubNode.Density:
                    if (base.DataDictionary.Contains("Y Axis Unit"))
                    {
                        IAmplitudeUnitParameter YamplUnit = base.DataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
                        IImpedanceParameter impedance = base.DataDictionary.SafeGet<IImpedanceParameter>("Impedance");
                        return new ListValue((float)YAxisConversion.ConvertFromDbm(m_psdResult.Value, YamplUnit, impedance));
                    }
                    return new ListValue((float)m_psdResult.Value);
                case MeasReadFetchSubNode.None:
                default:
                    if (index == 1)
                    {
                        if (base.DataDictionary.Contains("Y Axis Unit"))
                        {
                            if (m_scpiIndex1 == null || m_scpiIndex1.Length != 2)
                            {
                                m_scpiIndex1 = new float[2]; //We default to index1 - two number of bands.
                            }
                            IAmplitudeUnitParameter YamplUnit = base.DataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
                            IImpedanceParameter impedance = base.DataDictionary.SafeGet<IImpedanceParameter>("Impedance");
                            m_scpiIndex1[0] = (float)YAxisConversion.ConvertFromDbm(m_chpResult.Value, YamplUnit, impedance);
                            m_scpiIndex1[1] = (float)YAxisConversion.ConvertFromDbm(m_psdResult.Value, YamplUnit, impedance);
                            return new SAListValue<float>(m_scpiIndex1);
                        }
                    }
                    return _dataDictionary.SafeGet<SAListParameterArray<Single>>("MEAS/READ/FETC Results")[index].Value;

            }
        }
        /// <summary>
        /// The plain MEAS, READ and FETCH handlers reset the sub-node to None before the base
        /// command calls UpdateMeasReadFetchData.
        /// </summary>
        protected override ListValue MeasCommand(int index)
        {
            m_subNode = MeasReadFetchSubNode.None;
            return base.MeasCommand(index);
        }
        protected override ListValue ReadCommand(int index)
        {
            m_subNode = MeasReadFetchSubNode.None;
            return base.ReadCommand(index);
        }
        protected override ListValue FetchCommand(int index)
        {
            m_subNode = MeasReadFetchSubNode.None;
            return base.FetchCommand(index);
        }

        /// <summary>
        /// The sub-node handlers set m_subNode before calling the same base commands, so
        /// UpdateMeasReadFetchData returns only their single value.
        /// </summary>
        private ListValue MeasCommandChpower(int index)
        {
            m_subNode = MeasReadFetchSubNode.Chpower;
            return base.MeasCommand(index);
        }
        private ListValue ReadCommandChpower(int index)
        {
            m_subNode = MeasReadFetchSubNode.Chpower;
            return base.ReadCommand(index);
        }
        private ListValue FetchCommandChpower(int index)
        {
            m_subNode = MeasReadFetchSubNode.Chpower;
            return base.FetchCommand(index);
        }
        private ListValue MeasCommandDensity(int index)
        {
            m_subNode = MeasReadFetchSubNode.Density;
            return base.MeasCommand(index);
        }
        private ListValue ReadCommandDensity(int index)
        {
            m_subNode = MeasReadFetchSubNode.Density;
            return base.ReadCommand(index);
        }
        private ListValue FetchCommandDensity(int index)
        {
            m_subNode = MeasReadFetchSubNode.Density;
            return base.FetchCommand(index);
        }
        /// <summary>
        /// After the base tree, it attaches the measure, read and fetch handlers of the CHPower and
        /// DENSity sub-nodes and connects both to the SCPI tree.
        /// </summary>
        public override void AddScpi(ScpiTree theTree)
        {
            base.AddScpi(theTree);
            if (m_MeasReadFetchChpower != null)
            {
                m_MeasReadFetchChpower.OnMeasureQuery += MeasCommandChpower;
                m_MeasReadFetchChpower.OnReadQuery += ReadCommandChpower;
                m_MeasReadFetchChpower.OnFetchQuery += FetchCommandChpower;
                m_MeasReadFetchChpower.ConnectScpi(theTree);
            }
            if (m_MeasReadFetchDensity != null)
            {
                m_MeasReadFetchDensity.OnMeasureQuery += MeasCommandDensity;
                m_MeasReadFetchDensity.OnReadQuery += ReadCommandDensity;
                m_MeasReadFetchDensity.OnFetchQuery += FetchCommandDensity;
                m_MeasReadFetchDensity.ConnectScpi(theTree);
            }
        }

        /// <summary>
        /// Runs only when the auto attenuator and the peak-to-mean parameter both exist. The helper
        /// is set up under the data lock and Operate runs outside it. Its attenuation results are
        /// written back only when a pre-adjust method other than the default is chosen or
        /// auto-attenuation is enforced.
        /// </summary>
        protected virtual void DoAutoAttenuation(AttenCombinationType attCombType, IDoubleParameter channelBW)
        {
            if (m_AutoAttenMop != null && m_PeakToMeanRatio != null)
            {
                lock (DataObject.SyncRoot)
                {
                    m_AutoAttenMop.GeneralSetup(
                        (MeasMode)m_measMode.Value,
                        CenterFrequency.Value,
                        m_MechAtten.Value,
                        m_PeakToMeanRatio.Value,
                        m_IfGainOnOff.Value,
                        InputOutputUtility.GetExtGainValue(DataDictionary),
                        channelBW.Value);
                }
                m_AttenAndMaxPower = m_AutoAttenMop.Operate();
                lock (DataObject.SyncRoot)
                {
                    if (!m_PreAdjustAtten.Value.Equals(default(PreAdjustAttenMethod)) || m_EnforceAutoAtten.Value)
                    {
                        m_AutoCalcElecAtten.Value = m_AttenAndMaxPower.EAttenValue;
                        m_AutoCalcMechAtten.Value = m_AttenAndMaxPower.MAttenValue;
                    }
                }
            }
        }

        /// <summary>
        /// Runs only when the power ranging helper and the peak-to-mean parameter exist. The helper
        /// starts from the user's RangeInDbm as its peak power, and the resulting peak power is
        /// stored in AutoCalcRFInputPowerRange.
        /// </summary>
        protected virtual void DoPowerRanging(IDoubleParameter channelBW)
        {
            if (m_AutoPowerRangingMop != null && m_PeakToMeanRatio != null)
            {
                lock (DataObject.SyncRoot)
                {
                    m_AutoPowerRangingMop.GeneralSetup(
                        (MeasMode)m_measMode.Value,
                        CenterFrequency.Value,
                        m_IfGainOnOff.Value,
                        channelBW.Value);
                }
                m_AutoPowerRangingMop.PeakPower = base.DataDictionary.SafeGet<IAmplitudeParameter>("RangeInDbm").Value;
                m_AutoPowerRangingResults = m_AutoPowerRangingMop.Operate();
                IDoubleParameter autoCalcRange = base.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
                autoCalcRange.Value = m_AutoPowerRangingResults.PeakPower;
            }
        }

        /// <summary>
        /// Passes the integration bandwidth to the engine. Derived measurements may override it to
        /// send other carrier settings.
        /// </summary>
        protected virtual void SetCarrierInfo()
        {
            m_MacMeas.IntegrationBW = m_IntegBW.Value;
        }

        /// <summary>
        /// Hook for the video modes; OnProcessResults calls it in place of the limit tests.
        /// </summary>
        protected virtual void DoProcessResultsForVideoApps()
        {
            // To be implemented by any child classes that treat these values specially.

        }

        /// <summary>
        /// Chooses the sweep type and sets the engine's amplitude adjustment, carrier info, span,
        /// noise bandwidth ratio, phase-noise option, signal ID and preselection. It also refreshes
        /// the IQ handler's data source and the peak density flag. It runs after the setup
        /// assistant on every OnSetup.
        /// </summary>
        protected virtual void ResetMacParametersOnSetup()
        {
            //if Gate is enabled or sig ID is on, the ResBW Vernier are probably going to be set to values in the millions for Swept mode which is not possible.   
            //This will override the calculated sweep type logic and force the sweep type to be FFT AND THE RESULT will be mutually exclusive relationship with sweep time.
            IBooleanParameter gateState = base.DataDictionary.SafeGet<IBooleanParameter>("GateState");
            IEnumParameter inputPort = base.DataDictionary.SafeGet<IEnumParameter>("Input Port");
            IBooleanParameter sigIDOn = base.DataDictionary.SafeGet<IBooleanParameter>("SigID");
            // The && binds tighter than ||. FFT is forced when gating is on without manual FFT
            // sweep time, or when signal ID is on with the optional RF input. Otherwise the
            // optimal sweep type for the span, sweep time, RBW, filter shape and detector is used.
            if (!GPSA.Rules.SweepTimeRule.FftManualSweepTimeEnabled() && gateState.Value ||
                 (inputPort.Value.Equals(SignalInput.OptRf) && sigIDOn.Value))
            {
                m_SweepTypeUI.Value = AcquisitionTech.Fft;
            }
            else
            {
                m_SweepTypeUI.Value = SweepTypeRule.OptimalSweepType(Span.Value, m_SweepTime.Value, m_ResBW.Value, (RbwShape)m_IFFilterType.Value, (Detector)m_DetectorType.Value);
            }
            // The adjustment is the external gain minus any displayed reference level offset. An
            // external gain of 10 with an offset of 3 gives 7.
            double refLevelOffset = InputOutputUtility.GetExtGainValue(base.DataDictionary);
            IRelativeAmplitudeParameter reflvOffsetYDisplayParam = base.DataDictionary.SafeGetIfExists<IRelativeAmplitudeParameter>("ReferenceLevelOffsetUI");
            if (reflvOffsetYDisplayParam != null)
            {
                refLevelOffset = refLevelOffset - reflvOffsetYDisplayParam.Value;
            }
            m_MacMeas.AmplitudeAdjustment = refLevelOffset;

            SetCarrierInfo();

            m_MacMeas.Span = Span.Value;
            // The ratio depends on the filter type, RBW and the sweep type chosen above, so it is
            // computed after the sweep type is set.
            m_noiseBwRatio = this.GetNoiseBwRatio((FilterType)m_IFFilterType.Value, m_ResBW.Value, (AcquisitionTech)m_SweepTypeUI.Value);
            m_MacMeas.NoiseBwRatio = m_noiseBwRatio;
            
            IIntParameter phaseNoiseOpt = base.DataDictionary["Phase Noise Opt"] as IIntParameter;
            if (phaseNoiseOpt != null)
            {
                m_MacMeas.PhaseNoiseOpt = phaseNoiseOpt.Value;
            }
            // External Mixing Signal ID
            if (MeasConfig.SupportExternalMixing)
            {
                m_MacMeas.SignalIdActive = base.DataDictionary.SafeGet<IBooleanParameter>("SigID").Value;
            }
            //Pre-Selection
            if (MeasConfig.Support_SW_Preselection)
            {
                TraceType traceType = (TraceType)m_TraceType.Value;
                AssignOperationUtility.AssignSwPreselection(m_setupAssistant, traceType);
            }
            // The IQ handler's simulation and data-source settings are refreshed from the
            // diagnostic acquisition group on every setup.
            if (m_commonIQAcq != null)
            {
                m_commonIQAcq.Variables["DataSourceSimulationType"].Value = m_DiagAcqParamGroup.SimulationType;
                m_commonIQAcq.Variables["DataSourceLocation"].Value = m_DiagAcqParamGroup.PhysicsSourceLocation;
                m_commonIQAcq.Variables["DataSourceLocationType"].Value = m_DiagAcqParamGroup.PhysicsSourceLocationType;
            }

            // Peak density per MHz is enabled only for the three 802.11b/bg standards in SAMS
            // mode.
            m_MacMeas.EnablePeakDensityPerMHz = false;
            if ((MeasMode)m_measMode.Value == MeasMode.SAMS)
            {
                //Make sure WLAN-STA and WLAN-AP-W are used for 11b/g 
                if ((m_radioStandard.Value == RadioStandard.WLAN80211b) || (m_radioStandard.Value == RadioStandard.WLAN80211bg) || (m_radioStandard.Value == RadioStandard.WLAN2P4GHzchanneltest80211b))
                {
                    m_MacMeas.EnablePeakDensityPerMHz = true;
                }
            }
            m_MacMeas.IsWlanMode = false;
        }

        /// <summary>
        /// After swapping in, it revalidates the microwave path settings against the implemented
        /// paths. In SAMS mode it also refreshes the local parameter tracking state.
        /// </summary>
        protected override void SwappedIn()
        {
            base.SwappedIn();
            var ampcorpathsEnabled = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, ampcorpathsEnabled);

            if ((MeasMode)m_measMode.Value==MeasMode.SAMS)
            {
                _escMeasLocalParamEvents.UpdateTrackingState();
            }
        }

        /// <summary>
        /// Adds the preselector to the base resource list only when standard physics locks are used
        /// and image protection is on in manual mode. If the base returns null, an empty list is
        /// started.
        /// </summary>
        protected override List<ResourcesToAcquireEnum> GetRequiredPhysicsResourceList(List<ResourcesToAcquireEnum> requiredPhysicsResourceList)
        {
            requiredPhysicsResourceList = base.GetRequiredPhysicsResourceList(requiredPhysicsResourceList);
            if (requiredPhysicsResourceList == null)
            {
                requiredPhysicsResourceList = new List<ResourcesToAcquireEnum>();
            }

            if (UseStandardPhysicsLocks)
            {
                if (_dataDictionary.SafeGet<IBooleanParameter>("ImageProtectState").Value &&
                    _dataDictionary.SafeGet<IEnumParameter>("ImageProtect").Value.Equals(SWPreselectionEnum.Manual))
                {
                    requiredPhysicsResourceList.Add(ResourcesToAcquireEnum.Preselector);
                }
            }

            return requiredPhysicsResourceList;
        }
    }
}
