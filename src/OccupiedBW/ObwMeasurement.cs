/*
 * Runs an occupied-bandwidth measurement. It defines the measurement's own settings, dependency
 * rules, serializers and SCPI result nodes, and drives an acquisition engine through a setup,
 * acquire and process cycle. ConstructRelationWithMac must run before the cycle methods, because
 * it creates the engine object, two sync acquisition engines, one front-end ranging operation and
 * the SetupAssistant chain that OnSetup runs. In each cycle, OnSetup resets results and pushes
 * settings, OnAcquisition executes, engine events copy the sync and zero-span traces, and
 * OnProcessResults reads bandwidth, power and frequency error, derives the band edges and
 * pass/fail, and fills the SCPI arrays. The MEASure/READ/FETCh handlers share m_subNode, which
 * tells the single UpdateMeasReadFetchData callback which value to return.
 */
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.GPSA;
using BriroDor.GPSA.Rules;
using BriroDor.Graph.DrawEngine;
using BriroDor.Instrument.Shared;
using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Measurements.ChannelPower;
using SweepTimeRule = BriroDor.GPSA.Rules.SweepTimeRule;
using BriroDor.Measurements.Misc;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Serialize;
using BriroDor.StateMachine;
using BriroDor.Utils;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BriroDor.Vsa;
using BriroDor.InstInterfaces;
using BriroDor.GpsaEngine;
using BriroDor.Types;
using Xsa.Measurement.Core;
using LOMode = Agilent.Physics.LOMode;

namespace BriroDor.Measurements.OccupiedBW
{
    /// <summary>
    /// Builds on ChpMeasurementBase. Members used here but not declared here, such as Span,
    /// m_ResBW, m_obwResult, m_OBWLimit, m_SweepTime and the ranging operation fields, come from
    /// the base chain, which also fixes their lifetimes. The virtual hooks AddDependencyInfos,
    /// AddMicrowaePathControlDepInfos, NumScpiResults, CreateScpiResults and SetMultiCarrierInfo
    /// let a derived measurement change dependencies, result counts and multi-carrier setup without
    /// changing the cycle.
    /// </summary>
    public class ObwMeasurement : ChpMeasurementBase
    {
        /// <summary>
        /// SCPI node names. OBWidth is the measurement's ScpiName and, together with FERRor and
        /// XDB, names a sub-node whose queries return one value. EBWidth is both a ScpiName alias
        /// and the root of its own MeasReadFetch tree. AddScpi routes EBWidth queries to the
        /// OBWidth handlers, so EBWidth returns the occupied bandwidth.
        /// </summary>
        public const string OBWidth = "OBWidth";
        public const string FERRor = "FERRor";
        public const string XDB = "XDB";
        public const string EBWidth = "EBWidth";

        /// <summary>
        /// Set at the end of Dispose. A second call then returns at once and does not unsubscribe
        /// or dispose the engine objects twice.
        /// </summary>
        private bool m_disposed;

        //=================Aviliable FOR    ENGINE===========================================================
        //================================================================================================
        protected IMacSyncEngine m_commonIQAcq;
        /// <summary>
        /// This sweep engine and the IQ engine above are created in ConstructRelationWithMac. The
        /// sweep engine serves the front-end gain and auto attenuator operations. The IQ engine
        /// serves power ranging and the data source variables set in ResetMacParametersOnSetup.
        /// Dispose disposes and clears both.
        /// </summary>
        protected IMacSyncEngine m_commonSweepAcq;
        /// <summary>
        /// Engine object created in ConstructRelationWithMac. Setup, acquisition, processing, abort
        /// and resource methods call it without a null check, so they need that method to have run
        /// first. Its Completed, SyncTraceReady and ZeroSpanTraceReady events drive OnMacCompleted,
        /// OnPreExecuteCompleted and OnZeroSpanCompleted.
        /// </summary>
        protected Obw m_MacMeas;
        /// <summary>
        /// Holds the ordered assign operations built in ConstructRelationWithMac. OnSetup runs them
        /// under SyncRoot to write parameter values into the engine object.
        /// </summary>
        private SetupAssistant m_setupAssistant;
        /// <summary>
        /// Kept after Initialize so that ExportTrace can use its AutoFileDirectory as the folder
        /// for exported files.
        /// </summary>
        private ObwTraceDataSerializer _traceSerializer;
        /// <summary>
        /// Preset tables for each radio standard. SetModeDependentDefaultValue assigns this only in
        /// SAMS, WiMAXOFDMA and BLUETOOTH modes, and GetRadioStdPresetTable reads it.
        /// </summary>
        protected RadioStandardOnObw m_radioStdDefaultSettings;

        //**********Trace and fach support*****************
        //*************************************************

        protected double[] m_scpiIndex1 = new double[7];
        /// <summary>
        /// Selects the single value that UpdateMeasReadFetchData returns. Every MEASure/READ/FETCh
        /// handler in the SCPI region writes it just before calling the base command, so its value
        /// only matters during that call. None means the full result slot is returned.
        /// </summary>
        protected MeasReadFetchSubNode m_subNode;
        /// <summary>
        /// Point count of the last spectrum trace, ranging 0 to 20001 and read-only for
        /// save/recall. OnProcessResults or OnMeasInvalidProcessResults writes it, and
        /// CreateScpiResults reports it as element 3 of result slot 1.
        /// </summary>
        protected IDoubleParameter m_traceLength;
        /// <summary>
        /// A 24-element buffer that CreateScpiResults refills in place for result slot 4. Its
        /// length must stay 24; the guard there rebuilds it at that size.
        /// </summary>
        protected double[] _scpiIndex4 = new double[24];
        /// <summary>
        /// Display traces cached from the data dictionary in CreateStateFactories. Element 0 of the
        /// spectrum array gets the processed trace, the gate-view trace gets the zero-span trace,
        /// and the gate-sync trace gets the engine's sync trace.
        /// </summary>
        protected SAListParameterArray<float> _spectrumTrace;
        protected SAListParameter<float> _gateViewTrace;
        protected SAListParameter<float> _gateSyncTrace;

        /// <summary>
        /// Describes the spectrum trace's X axis: start frequency, span and the two point counts.
        /// OnProcessResults fills it, PrepareResources zeroes the counts, and the constructor
        /// exposes it as IDeltaTraceHolder.
        /// </summary>
        protected DeltaTraceHolder m_resultTraceHolder = new DeltaTraceHolder();

        // Members to support unseen trace, for zero span measurements
        protected ZeroSpanTraceHolder m_zeroSpanTraceHolder = new ZeroSpanTraceHolder();

        /// <summary>
        /// Backing storage for copied traces. OnAllocateArraySegments reserves 20001 points each,
        /// matching the TraceLength maximum, and sets the length to 0. The copy helpers then size
        /// each segment to the engine trace, and PrepareResources empties them again.
        /// </summary>
        protected ArraySegmentEx<float> _spectrumTraceArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<double> _scpiTraceArraySegment = new ArraySegmentEx<double>();
        private ArraySegmentEx<float> _gateViewTraceArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _gateSyncTraceArraySegment = new ArraySegmentEx<float>();

        /// <summary>
        /// The mode in which ConstructRelationWithMac adds both amplitude correction operations
        /// even when MeasConfig does not enable them. The constructor sets it to SAMS.
        /// </summary>
        protected MeasMode m_ampcorEnabledMeasMode;

        /// <summary>
        /// Sub-node trees for OBWidth, FERRor and XDB, plus the separate EBWidth tree. The
        /// constructor builds each one with UpdateMeasReadFetchData as its data callback, and
        /// AddScpi hooks each one to its sub-node handlers.
        /// </summary>
        protected MeasReadFetchAddSubnode m_MeasReadFetchObwidth;
        protected MeasReadFetchAddSubnode m_MeasReadFetchFerror;
        protected MeasReadFetchAddSubnode m_MeasReadFetchXdb;
        protected MeasReadFetch m_MeasReadFetchEbwidth; //SCPI "command tree" (including MEAS?, CONFigure, FETCh, READ, INITiate).

        /// <summary>
        /// Taken from the service provider in the constructor. DoAutoCouple checks it for null
        /// before posting or clearing a message. OnProcessResults passes it on to the overload
        /// preview as it is.
        /// </summary>
        protected IMessageService m_messageService;

        protected GateParamEvents m_gateParamEvents;

        /// <summary>
        /// Reference power selector, either total power or OBW power, created in
        /// ConnectWithScpiAndSaveRecallMeasSetup. CurrenctReferencePowerResult reads the same
        /// setting back from the dictionary by its key, "Power Ref Type".
        /// </summary>
        protected IEnumParameter m_powerRef;
        /// <summary>
        /// Engine results cached from the dictionary in CreateStateFactories: peak power, the
        /// center of the x dB range, and the x dB reference frequency, both absolute and relative
        /// to center. OnSetup resets the first two to their defaults, and OnProcessResults fills
        /// all four or sets them to 0.0.
        /// </summary>
        protected IAmplitudeParameter _maxPower;
        protected IDoubleParameter _centerOfXdBRange;
        protected IFrequencyParameter _xdBReferencePowerOffsetFrequency; // For output SCPI only
        protected IFrequencyParameter _xdBReferencePowerAbsFrequency; // For output SCPI only

        /// <summary>
        /// Lower and upper OBW edge values. OnProcessResults derives them from the center of the
        /// OBW range, the OBW result and the reference power, and CreateScpiResults writes them to
        /// slot 4.
        /// </summary>
        private IFrequencyParameter _lowerObwOffsetFrequency; // For output SCPI only
        private IFrequencyParameter _lowerObwAbsFrequency; // For output SCPI only
        private IAmplitudeParameter _lowerObwAbsPower; // For output SCPI only
        private IDoubleParameter _lowerObwRelPower; // For output SCPI only
        private IFrequencyParameter _upperObwOffsetFrequency; // For output SCPI only
        private IFrequencyParameter _upperObwAbsFrequency; // For output SCPI only
        private IAmplitudeParameter _upperObwAbsPower; // For output SCPI only
        private IDoubleParameter _upperObwRelPower; // For output SCPI only

        /// <summary>
        /// Lower and upper x dB edge values. OnProcessResults derives them from the center of the x
        /// dB range, the x dB bandwidth, and the peak power plus the x dB setting.
        /// </summary>
        private IFrequencyParameter _lowerXdBOffsetFrequency; // For output SCPI only
        private IFrequencyParameter _lowerXdBAbsFrequency; // For output SCPI only
        private IAmplitudeParameter _lowerXdBAbsPower; // For output SCPI only
        private IFrequencyParameter _upperXdBOffsetFrequency; // For output SCPI only
        private IFrequencyParameter _upperXdBAbsFrequency; // For output SCPI only
        private IAmplitudeParameter _upperXdBAbsPower; // For output SCPI only

        //Multi-Carrier Support variables
        //to determine if Multi-Carrier is enabled
        private volatile bool _MultiCarrierEnabled;
        /// <summary>
        /// Backed by a volatile field, so a value written on one thread is seen by reads on other
        /// threads without a lock. Nothing in this class reads it; SetMultiCarrierInfo is the empty
        /// hook for derived measurements.
        /// </summary>
        public bool MultiCarrierEnabled
        {
            get => _MultiCarrierEnabled;
            set => _MultiCarrierEnabled = value;
        }

        /// <summary>
        /// Adds "Span" to the dictionary's non-clipping list only when external mixing is
        /// supported. With false it changes nothing.
        /// </summary>
        public void AddNonClippingParameters(bool supportsExternalMixing)
        {
            if (!supportsExternalMixing)
            {
                return;
            }
            DataDictionary.NonClippingList.Add("Span");
        }

        public ZeroSpanTraceHolder ZeroSpanTraceHolder
        {
            get { return m_zeroSpanTraceHolder; }
        }

        public DeltaTraceHolder ResultTraceHolder
        {
            get { return m_resultTraceHolder; }
        }

        /// <summary> Constructor
        /// <para>Description:</para>
        /// <list type = "Bullet">
        /// <item>Initializes members of the  OBW measurement class</item>
        /// <item>Performs base class construction</item>
        /// <item>Performs Initialization</item>
        /// </list>
        /// </summary>
        public ObwMeasurement(
            IApplication parent,
            IMeasConfig measConfig,
            MeasMode measMode)
            : base("OBW", parent, measConfig, measMode)
        {
            //Legacy variable. The other four are handled by MeasReadFetch.
            ScpiName = OBWidth;
            // EBWidth becomes an alias of the OBWidth ScpiName. The SENSe:EBWidth aliases below
            // point at the same parameter objects, so both trees read and write one shared state.
            _scpiAliasNames.Add(EBWidth);

            // The display name depends on the mode. Initialize uses the same Bluetooth test to
            // choose the view title.
            if ((MeasMode)m_measMode.Value != MeasMode.BLUETOOTH)
            {
                DisplayName = "Occupied BW";
            }
            else
            {
                DisplayName = "Output|Spectrum BW| (OBW)";
            }

            HelpContext = 6544;

            // Fetched before Initialize. A null result is tolerated by DoAutoCouple.
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();

            // Initialize must come before the alias lines. They take _averageNumber,
            // _averageState, Span, m_MaxHoldOnOff and m_xDB, which must exist by then. Initialize
            // in turn hooks parameters that the base initialization it calls first must have
            // created.
            Initialize();

            // Each SENSe:EBWidth path is attached to the same parameter object as its OBWidth
            // counterpart, so setting either path changes one value.
            ScpiExtender.SetScpiAlias(_averageNumber, "[:SENSe]:EBWidth:AVERage:COUNt", true, true);
            ScpiExtender.SetScpiAlias(_averageState, "[:SENSe]:EBWidth:AVERage[:STATe]", true, true);
            ScpiExtender.SetScpiAlias(Span, "[:SENSe]:EBWidth:FREQuency:SPAN", true, true);
            ScpiExtender.SetScpiAlias(m_MaxHoldOnOff, "[:SENSe]:EBWidth:MAXHold", true, true);
            ScpiExtender.SetScpiAlias(m_xDB, "[:SENSe]:EBWidth:XDB", true, true);

            // Mode presets are applied before InitDependencyResolver, so the dependency infos are
            // initialized with the mode's default values already in place.
            SetModeDependentDefaultValue();

            InitDependencyResolver();

            // The main tree gets NumScpiResults - 1, which is 4 by default. A derived class that
            // overrides NumScpiResults changes this count and the ResultStateFactory size
            // together. The sub-node trees and the EBWidth tree each get a count of 1, and all of
            // them share one callback that uses m_subNode to tell them apart.
            _measReadFetch = new MeasReadFetch(ScpiName, NumScpiResults - 1, false, UpdateMeasReadFetchData);
            m_MeasReadFetchObwidth = new MeasReadFetchAddSubnode(ScpiName, OBWidth, 1, false, UpdateMeasReadFetchData);
            m_MeasReadFetchFerror = new MeasReadFetchAddSubnode(ScpiName, FERRor, 1, false, UpdateMeasReadFetchData);
            m_MeasReadFetchXdb = new MeasReadFetchAddSubnode(ScpiName, XDB, 1, false, UpdateMeasReadFetchData);
            m_MeasReadFetchEbwidth = new MeasReadFetch(EBWidth, 1, false, UpdateMeasReadFetchData);

            //m_ampcorEnabledMeasMode is defaulted to MeasMode.SAMS for conventional measurements, and will be overridden by ChpMeasurement and OBWMeasurement.
            //AmplitudeCorrectionUtilities
            m_ampcorEnabledMeasMode = MeasMode.SAMS;


            // Exposes the result trace holder through the interface dictionary. Initialize does
            // the same for the zero-span holder.
            InterfaceDictionary.Add(typeof(IDeltaTraceHolder), m_resultTraceHolder);
        }

        /// <summary>
        /// Runs only once. On the managed path it unsubscribes the three engine handlers before
        /// disposing the engine object, so no engine event reaches this instance while it is being
        /// torn down, and then disposes both sync engines. The fields are set to null on either
        /// path, and base cleanup runs before the flag is set.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_disposed)
            {
                return;
            }
            if (disposing)
            {
                //Unregisters Mac event handlers.
                if (m_MacMeas != null)
                {
                    m_MacMeas.Completed -= OnMacCompleted;
                    m_MacMeas.SyncTraceReady -= OnPreExecuteCompleted;
                    m_MacMeas.ZeroSpanTraceReady -= OnZeroSpanCompleted;
                    m_MacMeas.Dispose();
                }
                m_commonIQAcq?.Dispose();
                m_commonSweepAcq?.Dispose();
            }
            m_MacMeas = null;
            m_commonIQAcq = null;
            m_commonSweepAcq = null;
            base.Dispose(disposing);
            m_disposed = true;
        }

        protected override void Initialize()
        {
            // Created before base.Initialize. Its value stays 0 until OnProcessResults or
            // OnMeasInvalidProcessResults writes a trace length.
            m_traceLength = new DoubleParameter();
            m_traceLength.Key = "TraceLength";
            m_traceLength.MaxValue = (20001);
            m_traceLength.MinValue = (0);
            m_traceLength.DefaultValue = 0.0D;
            m_traceLength.Value = m_traceLength.DefaultValue;
            m_traceLength.SaveRecallType = SaveRecallType.ReadOnly;

            base.Initialize();

            // Dictionary keys saved with each result. Each name must match a parameter key
            // exactly, such as "Max Hold", "OBW Percent Pwr", "x DB", "Limit" and "Limit State"
            // set in ConnectWithScpiAndSaveRecallMeasSetup, so renaming a key there needs the same
            // change here. These 28 names also start the trace file list.
            string[] parameters =
            { "Center Frequency",
                "Span",
                "Mechanical Atten",
                "MechanicalAttenStepEnum",
                "Electrical Atten",
                "Electrical Atten State",
                "Internal Preamp",
                "Internal Preamp Band",
                "Detector",
                "Resolution Band Width",
                "Resolution Bandwidth Shape",
                "Video Bandwidth",
                "Average Number",
                "Average State",
                "Average Mode",
                "Max Hold",
                "OBW Percent Pwr",
                "x DB",
                "IFGainAuto",
                "IFGain",
                "Limit",
                "Limit State",
                "TriggerSource",
                "Sweep Time",
                "Sweep Time Auto",
                "Auto Sweep Time Rules",
                "Sweep Points",
                "Input Port"};

            var resultSerializer = new ObwMeasResultSerializer(SyncRoot, parameters,
                DataDictionary as Keysight.SA.Data.DataDictionary, ParentApplication.ApplicationInfo.ScpiName, "OBW");
            DataSerializers.Add(DataContainerType.Results, resultSerializer);

            // Trace files carry the same 28 result parameters plus two more. After copying into a
            // 30-slot array, "Trace Type" sits at index 28 and "Y Axis Unit" at index 29.
            string[] fileParams = new string[parameters.Length + 2];
            parameters.CopyTo(fileParams, 0);
            fileParams[parameters.Length] = "Trace Type";
            fileParams[parameters.Length + 1] = "Y Axis Unit";

            _traceSerializer = new ObwTraceDataSerializer(SyncRoot, fileParams,
                DataDictionary as Keysight.SA.Data.DataDictionary, ParentApplication.ApplicationInfo.ScpiName, "OBW");
            DataSerializers.Add(DataContainerType.Data, _traceSerializer);

            // For GateView
            String displayTitle = ((MeasMode)m_measMode.Value == MeasMode.BLUETOOTH)
                ? "Output Spectrum BW (OBW)"
                : "Occupied BW";
            // The title uses the same Bluetooth test as the constructor's DisplayName, but with a
            // different Bluetooth wording.
            _viewAdapter.InitializeDisplayTitle(displayTitle, MeasurementViewAdapter.DisplayTitleScpi.Meas_View);

            // View selector ranging from ObwView.ObwResults to ObwView.Boundaries. These two views
            // are also named in the WpfGateViewSwitchDepInfo table in AddDependencyInfos. The
            // selector is saved and recalled with state.
            ViewAdapter.Add("OBW Results", new IntParameter
            {
                Key = "OBW Results",
                MinValue = (int)ObwView.ObwResults,
                MaxValue = (int)ObwView.Boundaries,
                DefaultValue = (int)ObwView.ObwResults,
                Value = (int)ObwView.ObwResults,
                SaveRecallType = SaveRecallType.Always
            });

            // Gate view selector, registered under "Zero Span" but keyed "Gate", which is the
            // GateViewName used in AddDependencyInfos. It ranges from SweptMeasureSignal to Both
            // and defaults to GateViewSignal.
            ViewAdapter.Add("Zero Span", new IntParameter
            {
                Key = "Gate",
                MinValue = (int)GateView.SweptMeasureSignal,
                MaxValue = (int)GateView.Both,
                DefaultValue = (int)GateView.GateViewSignal,
                Value = (int)GateView.GateViewSignal,
                SaveRecallType = SaveRecallType.Always
            });

            // Changes to percent power, x dB and power reference only need the results recomputed
            // from the held data. OnProcessResults writes the first two into the engine object
            // before CalcObw, and reads the reference type when it builds the power result.
            m_OBWPercentPwr.ValueChanged += RestartProcessResults;
            m_xDB.ValueChanged += RestartProcessResults;
            m_powerRef.ValueChanged += RestartProcessResults;

            // The boundaries switch is optional and is hooked only when present. The boundary
            // frequency enum is fetched without that check.
            var xDbBoundariesState = DataDictionary.SafeGet<IBooleanParameter>("x dB Boundaries");
            if (xDbBoundariesState != null)
            {
                xDbBoundariesState.ValueChanged += RestartProcessResults;
            }

            var boundFreqParam = DataDictionary.SafeGet<IEnumParameter>("Boundary Frequency");
            boundFreqParam.ValueChanged += RestartProcessResults;

            // if Max Hold is on, restarting won't work. Need to abort and start again.
            m_MaxHoldOnOff.ValueChanged += DoAbortAndRestart;
            // Turning auto scaling on rescales at once from the traces currently held.
            m_AutoScalingOnOff.ValueChanged += AutoScaling_ValueChanged;

            // Add the trace holders to the interface dictionary here to connect them
            // to the ITraceHolder interface.
            InterfaceDictionary.Add(typeof(IZeroSpanTraceHolder), m_zeroSpanTraceHolder);
        }

        /// <summary>
        /// After base post-initialization, links TotalPowerResult to the Y axis unit and the
        /// impedance, so the power result follows the user's unit. If either parameter is missing,
        /// the result is left as it was.
        /// </summary>
        public override void PostInitialize()
        {
            base.PostInitialize();

            var yAxisUnit = DataDictionary.SafeGetIfExists<IAmplitudeUnitParameter>("Y Axis Unit");
            var impedance = DataDictionary.SafeGetIfExists<IImpedanceParameter>("Impedance");
            if (yAxisUnit == null || impedance == null)
            {
                return;
            }

            var totalPowerResult = DataDictionary.SafeGet<IAmplitudeParameter>("TotalPowerResult");
            totalPowerResult.AmplitudeUnit = yAxisUnit;
            totalPowerResult.Impedance = impedance;
        }

        /// <summary>
        /// Reserves 20001 points per segment and sets each length to 0. No points are visible until
        /// a copy resizes a segment to a real trace.
        /// </summary>
        protected override void OnAllocateArraySegments(object sender, EventArgs args)
        {
            base.OnAllocateArraySegments(sender, args);
            AllocSegment(_spectrumTraceArraySegment, 20001).Resize(0);
            AllocSegment(_scpiTraceArraySegment, 20001).Resize(0);
            AllocSegment(_gateViewTraceArraySegment, 20001).Resize(0);
            AllocSegment(_gateSyncTraceArraySegment, 20001).Resize(0);
        }

        /// <summary>
        /// Applies mode preset values to the dictionary. Only SAMS, WiMAXOFDMA and BLUETOOTH create
        /// the radio standard tables; the other modes leave m_radioStdDefaultSettings unassigned
        /// here. Modes not listed, such as GMSK/EDGE, change nothing.
        /// </summary>
        protected virtual void SetModeDependentDefaultValue()
        {
            switch ((MeasMode)m_measMode.Value)
            {
                case MeasMode.SAMS:
                    m_radioStdDefaultSettings = new RadioStandardOnObw();
                    ModePresetValuesOnObw.SetSAMSDefaultValues((Keysight.SA.Data.DataDictionary)DataDictionary);
                    break;
                case MeasMode.WCDMA:
                    // No savings for WCDMA
                    ModePresetValuesOnObw.SetWCDMADefaultValues((Keysight.SA.Data.DataDictionary)DataDictionary);
                    break;
                case MeasMode.WiMAXOFDMA:
                    m_radioStdDefaultSettings = new RadioStandardOnObw();
                    ModePresetValuesOnObw.SetWiMAXOFDMADefaultValues((Keysight.SA.Data.DataDictionary)DataDictionary);
                    break;
                case MeasMode.CDMA2K:
                    // No savings for CDMA2k
                    ModePresetValuesOnObw.SetCDMA2kDefaultValues(DataDictionary);
                    //CDMA2k_1xRTT does not show the sweep time switch
                    m_SweepTimeAutoMan.Value = true;  
                    break;
                case MeasMode.CDMA1XEVDO:
                    ModePresetValuesOnObw.SetCDMA1xEVDODefaultValues(DataDictionary);
                    // No savings for CDMA1xEVDO
                    break;
                case MeasMode.BLUETOOTH:
                    m_radioStdDefaultSettings = new RadioStandardOnObw();
                    ModePresetValuesOnObw.SetBluetoothDefaultValues(DataDictionary);
                    // DefaultValue and Value are both set, so the preset value and the current
                    // value agree from the start.
                    m_TraceType.DefaultValue = Types.TraceType.Average; //UI test compliance TraceType default value should be Average.
                    m_TraceType.Value = m_TraceType.DefaultValue;
                    break;
                default:  //MeasMode.GMSK/EDGE also apply this/
                    break;
            }
        }

        /// <summary>
        /// Creates this measurement's own settings after the base ones. Each Key is the name that
        /// serializers, dependency infos and dictionary lookups use, and each parameter is saved as
        /// AlwaysNoDependent. OBW % power runs from 10 to 99.99 with a step of 1 and an RpgProvider
        /// step of 0.01. x dB runs from -100 to -0.1 dB, and the limit runs from 1 kHz up to Span's
        /// maximum with a 5 MHz default.
        /// </summary>
        protected override void ConnectWithScpiAndSaveRecallMeasSetup()
        {
            base.ConnectWithScpiAndSaveRecallMeasSetup();

            m_MaxHoldOnOff = new BooleanParameter();
            m_OBWPercentPwr = new DoubleParameter();
            m_powerRef = new EnumParameter<PowerRef>(true);
            m_xDB = new RelativeAmplitudeParameter();
            m_OBWLimit = new FrequencyParameter();
            m_activatePassFail = new BooleanParameter();

            //Data Capability for Save/Recall ---------------------------
            m_MaxHoldOnOff.Key = "Max Hold";
            m_MaxHoldOnOff.FormattedValue = "Off";
            m_MaxHoldOnOff.SaveRecallType = Keysight.SA.Data.SaveRecallType.AlwaysNoDependent;
            ScpiExtender.SetScpiCommand(m_MaxHoldOnOff, "[:SENSe]:OBWidth:MAXHold");
            ScpiExtender.SetScpiQuery(m_MaxHoldOnOff, "[:SENSe]:OBWidth:MAXHold");
            m_MaxHoldOnOff.DefaultValue = false;
            m_MaxHoldOnOff.Value = false;

            m_OBWPercentPwr.Key = "OBW Percent Pwr";
            m_OBWPercentPwr.DisplayName = "Occ BW % Pwr";
            m_OBWPercentPwr.FormatString = "{0:A4}";
            m_OBWPercentPwr.FormattedValueSuffix = "%";
            m_OBWPercentPwr.FormattedValue = "99.00";
            m_OBWPercentPwr.MaxValue = 99.99;
            m_OBWPercentPwr.MinValue = 10.0;
            m_OBWPercentPwr.DefaultValue = 99.0;
            m_OBWPercentPwr.Value = 99.0;
            m_OBWPercentPwr.StepProvider = new ConstantStepProvider(1.0);
            m_OBWPercentPwr.RpgProvider = new ConstantStepProvider(0.01);
            m_OBWPercentPwr.Accuracy = AccuracyFactory.Fixed(2); // .00
            m_OBWPercentPwr.SaveRecallType = SaveRecallType.AlwaysNoDependent;
            ScpiExtender.SetScpiCommand(m_OBWPercentPwr, "[:SENSe]:OBWidth:PERCent");
            ScpiExtender.SetScpiQuery(m_OBWPercentPwr, "[:SENSe]:OBWidth:PERCent");

            m_powerRef.Key = "Power Ref Type";
            m_powerRef.DefaultValue = PowerRef.TotalPower;
            m_powerRef.Value = m_powerRef.DefaultValue;
            m_powerRef.SaveRecallType = SaveRecallType.AlwaysNoDependent;
            ScpiExtender.SetScpiCommand(m_powerRef, "[:SENSe]:OBWidth:PREFerence");
            ScpiExtender.SetScpiQuery(m_powerRef, "[:SENSe]:OBWidth:PREFerence");

            m_xDB.Key = "x DB"; 
            m_xDB.DisplayName = "x dB";
            m_xDB.FormatString = "{0:A5}dB";
            m_xDB.FormattedValue = "-26.00 dB";
            m_xDB.MaxValue = -0.1;
            m_xDB.MinValue = -100.0;
            m_xDB.DefaultValue = -26.0;
            m_xDB.Value = -26.0;
            m_xDB.StepProvider = new ConstantStepProvider(1.0);
            m_xDB.RpgProvider = new ConstantStepProvider(0.1);
            m_xDB.Accuracy = AccuracyFactory.Fixed(2);
            m_xDB.SaveRecallType = SaveRecallType.AlwaysNoDependent;
            ScpiExtender.SetScpiCommand(m_xDB, "[:SENSe]:OBWidth:XDB");
            ScpiExtender.SetScpiQuery(m_xDB, "[:SENSe]:OBWidth:XDB");

            m_OBWLimit.Key = "Limit";
            m_OBWLimit.DisplayName = "Limit";
            m_OBWLimit.FormatString = "{0:A5}Hz";
            m_OBWLimit.FormattedValue = "0.0000 Hz";
            // The limit's upper bound copies Span.MaxValue at this moment, so Span must already
            // exist when this runs.
            m_OBWLimit.MaxValue = Span.MaxValue;
            m_OBWLimit.MinValue = 1000.0;
            m_OBWLimit.DefaultValue = 5000000.0; //5MHz
            m_OBWLimit.Value = 5000000.0; //5MHz
            // OnProcessResults compares the limit with the OBW result, or with the x dB bandwidth
            // in Bluetooth mode. With the 5 MHz default and Limit State on, 4.8 MHz passes and 5.2
            // MHz fails.
            m_OBWLimit.Accuracy = AccuracyFactory.Fixed(-2);
            m_OBWLimit.StepProvider = new ThreePPDStepProvider();
            m_OBWLimit.RpgProvider = new ConstantStepProvider(100.0); //100 Hz
            m_OBWLimit.SaveRecallType = SaveRecallType.AlwaysNoDependent;
            ScpiExtender.SetScpiCommand(m_OBWLimit, ":CALCulate:OBWidth:LIMit:FBLimit");
            ScpiExtender.SetScpiQuery(m_OBWLimit, ":CALCulate:OBWidth:LIMit:FBLimit");

            // Limit State defaults to on. When it is off, OnProcessResults reports pass whatever
            // the bandwidth.
            m_activatePassFail.Key = "Limit State";
            m_activatePassFail.FormattedValue = "On";
            m_activatePassFail.SaveRecallType = SaveRecallType.AlwaysNoDependent;
            ScpiExtender.SetScpiCommand(m_activatePassFail, ":CALCulate:OBWidth:LIMit[:TEST]");
            ScpiExtender.SetScpiQuery(m_activatePassFail, ":CALCulate:OBWidth:LIMit[:TEST]");
            m_activatePassFail.DefaultValue = true;
            m_activatePassFail.Value = m_activatePassFail.DefaultValue;
        }

        /// <summary>
        /// Number of SCPI result slots. It sizes the ResultStateFactory and, minus one, the main
        /// MeasReadFetch tree. CreateScpiResults writes slots 1, 2 and 4.
        /// </summary>
        protected virtual int NumScpiResults => 5;

        /// <summary>
        /// Registers the state factories, then caches the dictionary parameters that OnSetup,
        /// OnProcessResults and CreateScpiResults write. The cached fields stay null until this
        /// runs.
        /// </summary>
        protected override void CreateStateFactories(StateFactoryManager factoryManager)
        {
            base.CreateStateFactories(factoryManager);
            factoryManager.Add(new ResultStateFactory(NumScpiResults), true);

            _spectrumTrace = DataDictionary.SafeGet<SAListParameterArray<float>>("ResultTraceArray");
            _gateViewTrace = DataDictionary.SafeGet<SAListParameter<float>>("GateViewTrace");
            _gateSyncTrace = DataDictionary.SafeGet<SAListParameter<float>>("GateSyncTrace");

            factoryManager.Add(new GateParamFactory(DataDictionary, ScpiName, false,
                DataDictionary.SafeGet<IIntParameter>("Sweep Points"), true, true, false, true), true);
            //controls whether "Delay" or "External Delay" is shown the UI:
            m_gateParamEvents = new GateParamEvents(DataDictionary, EventsManager);

            //********APIs required for WiMAX-OFDM***************************************
            if ((MeasMode)m_measMode.Value == MeasMode.WiMAXOFDMA)
            {
                // WiMAX OFDMA changes the gate defaults: periodic timer source, 71 µs delay, 50 µs
                // length and 5 ms gate view sweep time. Only DefaultValue changes for these four.
                // Delay compensation sets both DefaultValue and Value, so it takes effect at once.
                var gateSourceParam = DataDictionary.SafeGet<IEnumParameter>("GateSource");
                gateSourceParam.DefaultValue = TriggerSource.PeriodicTimer;
                var gateDelayParam = DataDictionary.SafeGet<ITimeParameter>("GateDelay");
                gateDelayParam.DefaultValue = 71e-6;
                var gateLengthParam = DataDictionary.SafeGet<ITimeParameter>("GateLength");
                gateLengthParam.DefaultValue = 50e-6;
                var gateViewSweptTimeParam = DataDictionary.SafeGet<ITimeParameter>("GateViewSweepTime");
                gateViewSweptTimeParam.DefaultValue = 5e-3;
                // We need to use old gate delay for these modes
                var gateDelayCompensationParam =
                    DataDictionary.SafeGet<IEnumParameter>("GateDelayCompensation");
                gateDelayCompensationParam.DefaultValue = GateDelayCompensation.Compensated;
                gateDelayCompensationParam.Value = GateDelayCompensation.Compensated;
            }
            //***************************************************************************

            var platformDB = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // Both platform database keys must be present with boolean values, because unboxing a
            // missing Hashtable entry (null) to bool throws. The flags turn support for the RF
            // burst and periodic timer trigger sources on or off for this measurement.
            var rfGateAndPeriodicTrigAvailable = (bool)platformDB["RFBurst Trigger Available"];
            var periodicTimerAvailable = (bool)platformDB["Periodic Timer Available"];
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.RfBurst, rfGateAndPeriodicTrigAvailable);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.PeriodicTimer, periodicTimerAvailable);

            if ((MeasMode)m_measMode.Value == MeasMode.WCDMA)
            {
                // In WCDMA mode the preset line trigger is hidden and disabled, while TV sync
                // stays visible but disabled.
                TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.PresetLine,
                    TriggerUtils.MeasurementSupportLevel.DisabledAndInvisible);
                // we apparently support TV Sync
                TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.TvSync,
                    TriggerUtils.MeasurementSupportLevel.DisabledButVisible);
            }

            factoryManager.Add(new ObwViewDisplayStateFactory(ScpiName), true);
            factoryManager.Add(new ObwBoundariesResultStateFactory(), true);

            // Cached so that setup, processing and SCPI output can write these values without
            // looking them up in the dictionary each cycle.
            _maxPower = DataDictionary.SafeGet<IAmplitudeParameter>("MaxPower");
            _centerOfXdBRange = DataDictionary.SafeGet<IDoubleParameter>("CenterOfXdBRange");
            _xdBReferencePowerOffsetFrequency = DataDictionary.SafeGet<IFrequencyParameter>("XdBReferencePowerOffsetFrequency");
            _xdBReferencePowerAbsFrequency = DataDictionary.SafeGet<IFrequencyParameter>("XdBReferencePowerAbsFrequency");

            _lowerObwOffsetFrequency = DataDictionary.SafeGet<IFrequencyParameter>("LowerObwOffsetFrequency");
            _lowerObwAbsFrequency = DataDictionary.SafeGet<IFrequencyParameter>("LowerObwAbsFrequency");
            _lowerObwAbsPower = DataDictionary.SafeGet<IAmplitudeParameter>("LowerObwAbsPower");
            _lowerObwRelPower = DataDictionary.SafeGet<IDoubleParameter>("LowerObwRelPower");
            _upperObwOffsetFrequency = DataDictionary.SafeGet<IFrequencyParameter>("UpperObwOffsetFrequency");
            _upperObwAbsFrequency = DataDictionary.SafeGet<IFrequencyParameter>("UpperObwAbsFrequency");
            _upperObwAbsPower = DataDictionary.SafeGet<IAmplitudeParameter>("UpperObwAbsPower");
            _upperObwRelPower = DataDictionary.SafeGet<IDoubleParameter>("UpperObwRelPower");

            _lowerXdBOffsetFrequency = DataDictionary.SafeGet<IFrequencyParameter>("LowerXdBOffsetFrequency");
            _lowerXdBAbsFrequency = DataDictionary.SafeGet<IFrequencyParameter>("LowerXdBAbsFrequency");
            _lowerXdBAbsPower = DataDictionary.SafeGet<IAmplitudeParameter>("LowerXdBAbsPower");
            _upperXdBOffsetFrequency = DataDictionary.SafeGet<IFrequencyParameter>("UpperXdBOffsetFrequency");
            _upperXdBAbsFrequency = DataDictionary.SafeGet<IFrequencyParameter>("UpperXdBAbsFrequency");
            _upperXdBAbsPower = DataDictionary.SafeGet<IAmplitudeParameter>("UpperXdBAbsPower");
        }

        /// <summary>
        /// Adds every dependency info before Init, so Init sees the complete set. A derived class
        /// adds its own by overriding AddDependencyInfos.
        /// </summary>
        protected override void InitDependencyResolver()
        {
            base.InitDependencyResolver();

            AddDependencyInfos();

            _dependencyResolver.Init(); //Initialize all the DependencyInfos.
        }

        /// <summary>
        /// Add all measurement's DependencyInfos.
        /// </summary>
        protected virtual void AddDependencyInfos()
        {
            // OBW-specific dependency infos are added first, then the microwave path infos, and
            // then the shared type list that becomes the abort-and-restart instigators.
            _dependencyResolver.Add(new MaxHoldDepInfo(DataDictionary));
            _dependencyResolver.Add(new ObwTraceTypeDepInfo(DataDictionary));
            _dependencyResolver.Add(new SpanDepInfo(DataDictionary));
            _dependencyResolver.Add(new ObwViewSwitchNselDepInfo(DataDictionary));
            _dependencyResolver.Add(new ObwViewSwitchDepInfo(DataDictionary));
            
            AddMicrowaePathControlDepInfos();

            // Dependency info types whose names become the instigator list of
            // GeneralAbortAndRestartDepInfo. More entries are appended below, depending on which
            // parameters the dictionary holds and what MeasConfig supports.
            var dependenciesList = new List<Type>
            {
                typeof(ChpIfFilterTypeDepInfo),
                typeof(DetectorDepInfo),
                typeof(SweepTimeDepInfo),
                typeof(SweepTimeAutoDepInfo),
                typeof(SweepPointsDepInfo),
                typeof(SweepTimeAutoRuleDepInfo),
                typeof(CenterFreqDepInfo),
                typeof(SpanDepInfo),
                typeof(RbwDepInfo),
                typeof(VbwDepInfo),
                typeof(IfGainAutoManDepInfo),
                typeof(IfGainStateDepInfo),
                typeof(InternalPreampOnOffDepInfo),
                typeof(InternalPreampBandDepInfo),
                typeof(TriggerRestartDepInfo),
                typeof(GateStateDepInfo),
                typeof(GateViewDepInfo),
                typeof(GateViewSweepTimeDepInfo),
                typeof(GateViewStartTimeDepInfo),
                typeof(GateDelayDepInfo),
                typeof(GateLengthDepInfo),
                typeof(GateSourceDepInfo),
                typeof(GateControlDepInfo),
                typeof(GatePolarityDepInfo),
                typeof(GateLevelDepInfo),
                typeof(GateHoldoffDepInfo),
                typeof(GateHoldoffAutoDepInfo),
                typeof(GateDelayCompensationDepInfo),
                typeof(MicrowavePathControlDepInfo),
                typeof(BandLimitExtensionDepInfo),
                typeof(IfDitheringStateDepInfo),
                typeof(ImageProtectionStateDepInfo)
            };

            // The reference level offset infos join the list only when the ReferenceLevelOffsetUI
            // parameter exists.
            IRelativeAmplitudeParameter refLevelOffsetParam =
                DataDictionary.SafeGetIfExists<IRelativeAmplitudeParameter>("ReferenceLevelOffsetUI");
            if (refLevelOffsetParam != null)
            {
                dependenciesList.Add(typeof(RefLevelOffsetDepInfo));
                dependenciesList.Add(typeof(RefLevelOffsetStateDepInfo));
            }

            // Without NoiseCorrections, no noise correction info is added. With it, the adaptive
            // set from the factory plus the GUI info is used if NoiseCorrectionsAdaptive exists.
            // Otherwise the plain NoiseCorrectionDepInfo is added, and in both cases the chosen
            // type joins the instigator list.
            var noiseCorrections = DataDictionary["NoiseCorrections"] as IOnOffParameter;
            if (noiseCorrections != null)
            {
                // If Adaptive NFE is enabled, use the enhanced version of NfeDependencyInfo instead
                var adaptiveNfe = DataDictionary["NoiseCorrectionsAdaptive"] as IOnOffParameter;
                if (adaptiveNfe != null)
                {
                    NfeDepInfoFactory.AddDeps(_dependencyResolver, _dataDictionary, null);
                    dependenciesList.Add(typeof(NoiseCorrectionsGuiDepInfo));
                }
                else
                {
                    // This solution reverts SA to its previous state, when NFE is not present.
                    //This is done, to avoid code duplication.
                    this.DependencyResolver.Add(new NoiseCorrectionDepInfo(DataDictionary));
                    dependenciesList.Add(typeof(NoiseCorrectionDepInfo));
                }
            }

            // The amplitude correction infos are added when MeasConfig enables them. The MP
            // adapter correction infos are added when MeasConfig enables them, or whenever the
            // mode is BASIC or CDMA1XEVDO.
            if (AmplitudeCorrectionUtilities.IsAmplitudeCorrectionEnabled(MeasConfig))
            {
                AmplitudeCorrectionUtilities.AddDepInfos(this, _dependencyResolver);
            }

            if (AmplitudeCorrectionUtilities.IsMPAdapterAmplitudeCorrectionEnabled(MeasConfig)
                || (MeasMode)m_measMode.Value == MeasMode.BASIC
                || (MeasMode)m_measMode.Value == MeasMode.CDMA1XEVDO)
            {
                AmplitudeCorrectionUtilities.AddMPAdapterDepInfos(this, this.DependencyResolver);
            }

            // Add SW Preselection dependencies (must come *after* the FE path deps)
            if (MeasConfig.Support_SW_Preselection)
            {
                DependencyResolver.Add(new ImageProtectStateDepInfo(DataDictionary));
                DependencyResolver.Add(new ImageProtectDepInfo(DataDictionary, this));
                dependenciesList.Add(typeof(ImageProtectStateDepInfo));
                dependenciesList.Add(typeof(ImageProtectDepInfo));
            }

            // The hook runs twice, first on the type list and then on the list of names built from
            // it, so both forms pass through it before the names are fixed into
            // GeneralAbortAndRestartDepInfo.
            ModifyAbortAndRestartInstigators(dependenciesList);

            // Turns each type into its Name string; for example, typeof(SpanDepInfo) becomes
            // "SpanDepInfo".
            IEnumerable<string> dependencies = dependenciesList.Select((instigatorType) => instigatorType.Name);
            List<string> dependeciesList = new List<string>(dependencies);

            ModifyAbortAndRestartInstigators(dependeciesList);

            _dependencyResolver.Add(new GeneralAbortAndRestartDepInfo(this, dependeciesList.ToArray()));
            // Registered under the name "ScpiViewSwitchDepInfo", which is the same string passed
            // to WpfGateViewSwitchDepInfo below together with GateViewDepInfo's name. The two
            // strings must stay equal.
            DependencyResolver.Add(new ScpiViewSwitchDepInfo(DataDictionary.SafeGet<IParameter>("OBW View"), "ScpiViewSwitchDepInfo"));

            // Maps each ObwView value to "OBW Results" or "OBW Boundaries". The map is used with
            // the "OBW View" data key and the "Gate" gate view name.
            var measViews = new Dictionary<Enum, string>();
            measViews.Add(ObwView.ObwResults, "OBW Results");
            measViews.Add(ObwView.Boundaries, "OBW Boundaries");
            DependencyResolver.Add(new WpfGateViewSwitchDepInfo(DataDictionary, new string[] { "ScpiViewSwitchDepInfo", typeof(GateViewDepInfo).Name })
            {
                Measinfo = MeasurementInfo,
                GateViewName = "Gate",
                ViewSwitchDataKey = "OBW View",
                ViewNameTable = measViews
            });

            // Stepped bucket infos are added last. They are given the IF filter type and RBW infos
            // as their related types.
            SteppedBucketDepFactory.AddDeps(DependencyResolver, DataDictionary, new Type[]
            {
                typeof(ChpIfFilterTypeDepInfo),
                typeof(ChpRbwDepInfo),
            });
        }

        /// <summary>
        /// Virtual, so a derived class can replace the microwave path infos. The low-band bypass
        /// info receives the preamp, center frequency and span infos as its dependents.
        /// </summary>
        protected virtual void AddMicrowaePathControlDepInfos()
        {
            var lowbandDependents = new Type[]
            {
                typeof(InternalPreampOnOffDepInfo),
                typeof(InternalPreampBandDepInfo),
                typeof(CenterFreqDepInfo),
                typeof(SpanDepInfo)
            };

            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true, true,
                new LowBandSwitchBypassCFSpanDepInfo(DataDictionary, lowbandDependents));
        }

        /// <summary>
        /// [DigaFramework] Creates relationship between MACPhysics and RemoteServer
        /// </summary>
        public override void ConstructRelationWithMac(String appName)
        {
            // Builds the engine object and two sync engines from one factory, and gives each the
            // host name from IPhysicsRequestFactories. The later setup, acquisition and processing
            // calls rely on the objects created here.
            IPhysicsRequestFactories physicsRequestFactory = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();

            MacFactory macFactory = MacMetaFactory.Create();

            // The cast to Obw throws if the factory returns an object of another type for this
            // name.
            m_MacMeas = (Obw)macFactory.CreateMeasurement(
                       "BriroDor.MAC.Obw",
                       appName, "MeasScience");

            // Attach observeres. These maintain linkage between MAC and ArrayManager to receive notifications of
            // ArrayManager lifetime events.
            m_MacMeas.AddParentArrayManagerObserver(ArrayManagerObserver);

            m_MacMeas.SupportSteppedBucket = MeasConfig.SupportSteppedBuckets;

            m_commonIQAcq = (IMacSyncEngine)macFactory.CreateSyncMeasurement(
                     "BriroDor.MAC.IQAcqHandler", appName, "MeasScience",
                     new object[] { physicsRequestFactory.HostName });

            m_commonSweepAcq = (IMacSyncEngine)macFactory.CreateSyncMeasurement(
                "BriroDor.MAC.SASweepAcqHandler", appName, "MeasScience",
                new object[] { physicsRequestFactory.HostName });

            // The sync engines are null-checked, unlike the engine object, and each one that
            // exists gets the array manager observer.
            if (m_commonIQAcq != null)
                m_commonIQAcq.AddParentArrayManagerObserver(ArrayManagerObserver);
            if (m_commonSweepAcq != null)
            {
                m_commonSweepAcq.AddParentArrayManagerObserver(ArrayManagerObserver);

                //Set MeasOperation depending on H/W availability
                if (IoUtils.AutoFeGainAvailable())
                {
                    // One front-end ranging operation is chosen, in this order of priority:
                    // front-end gain, then RF input power ranging on the IQ engine, then the auto
                    // attenuator on the sweep engine. m_IsAutoAtten records whether one of the
                    // last two exists. Nothing is chosen when the sweep engine is null.
                    m_AutoFeGainMop = new AutoFeGain(m_commonSweepAcq, DataDictionary);
                }
                // SignalAnalyzer ------ initially considering 4451B and M9710A. 
                else if (IoUtils.RFInputPowerRangingAvailable)
                {
                    m_AutoPowerRangingMop = new AutoPowerRanging(m_commonIQAcq, DataDictionary);
                    AssertUtil.DebugAssert("Unable to create m_AutoPowerRangingMop in ChpMeas.", m_AutoPowerRangingMop != null);
                    m_IsAutoAtten = true;
                }
                else if (IoUtils.AttenIsAvailable)
                {
                    m_AutoAttenMop = new AutoAttenuator(m_commonSweepAcq, DataDictionary);
                    AssertUtil.DebugAssert("Unable to create m_AutoAttenMop in ObwMeas.", m_AutoAttenMop != null);
                    m_IsAutoAtten = true;
                }
                else
                {
                    m_IsAutoAtten = false;
                }
            }

            // The handlers are hooked after the ranging choice and before Initialize. Dispose
            // removes the same three.
            m_MacMeas.Completed += OnMacCompleted;
            m_MacMeas.SyncTraceReady += OnPreExecuteCompleted;
            m_MacMeas.ZeroSpanTraceReady += OnZeroSpanCompleted;
            m_MacMeas.PhysicsServerLocation = physicsRequestFactory.HostName;
            m_MacMeas.PlatformDatabase = m_platformDB;
            // The engine object receives its server location and platform database before
            // Initialize(null).
            m_MacMeas.Initialize(null);

            // OnSetup's Run executes these operations in the order added. System, diagnostic
            // acquisition, gate, sweep and OBW parameters come first. Then come the optional
            // amplitude correction operations, path control, NFE, the optional input power range,
            // band limit extension and the optional stepped bucket operation.
            m_setupAssistant = new SetupAssistant(this, m_MacMeas);
            m_setupAssistant.AddOperation(new SystemParameterAssignOperation());
            m_setupAssistant.AddOperation(new DiagAcqParameterAssignOperation(m_DiagAcqParamGroup));
            m_setupAssistant.AddOperation(new GateParameterAssignOperation());
            m_setupAssistant.AddOperation(new SweepParameterAssignOperation());
            m_setupAssistant.AddOperation(new ObwAssignOperation());

            // Because m_ampcorEnabledMeasMode keeps its SAMS default, both amplitude correction
            // operations are added in SAMS mode whatever MeasConfig says.
            if (AmplitudeCorrectionUtilities.IsAmplitudeCorrectionEnabled(MeasConfig)
                || (MeasMode)m_measMode.Value == m_ampcorEnabledMeasMode)
            {
                m_setupAssistant.AddOperation(new AmpcorAssignOperation(m_setupAssistant, m_MacMeas.AmpcorHandler));
            }

            if (AmplitudeCorrectionUtilities.IsMPAdapterAmplitudeCorrectionEnabled(MeasConfig)
                || (MeasMode)m_measMode.Value == m_ampcorEnabledMeasMode)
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
        #region Event handlers and override functions
        /* _____________________________________________________________________________________________________________
        |Measurement                                                              OVERRIDES
        |Event handlers and OnAcquisition and ProcessResults and OnReady
        |_____________________________________________________________________________________________________________
        */

        protected override void OnSetup()
        {
            // Clears the data-ready flag while the new setup runs; OnProcessResults or
            // OnMeasInvalidProcessResults sets it again.
            if (m_isDataReady.Value)
            {
                m_isDataReady.Value = false;
            }
            //Instead of wasting time adjusting the meas result parameter just so its effect disappears before being displayed i.e. being overwritten by the processed results,
            //copying the default value to the raw meas results will have the same effect and save time.
            m_obwResult.Value = m_obwResult.DefaultValue;
            // Together with the line above, this returns the four main results, the peak power and
            // the x dB center to their defaults. The edge values are not reset here;
            // OnProcessResults recomputes them.
            m_totalPowerResult.Value = m_totalPowerResult.DefaultValue;
            m_freqErrorResult.Value = m_freqErrorResult.DefaultValue;
            m_xDBBandwidthResult.Value = m_xDBBandwidthResult.DefaultValue;
            _maxPower.Value = _maxPower.DefaultValue;
            _centerOfXdBRange.Value = _centerOfXdBRange.DefaultValue;

            // new restart check (THERE IS NO RESTART ON ANTENNA MEAS...)
            if (!m_isRestarted)
            {
                // m_isRestarted allows one auto scaling pass in OnProcessResults, which clears the
                // flag again.
                m_isRestarted = true;
            }

            // Output settings reach the engine object before front-end ranging runs.
            InputOutputUtility.SetOutputValues(_dataDictionary, m_MacMeas);   

            //RF input power range is only settable when hardware is present (e.g. PXA,MXA,EXA)
            if (IoUtils.HwRxCFreqAndPwrRangeSettable())
            {
                // The front-end gain mode chooses the level value passed to the engine. Manual
                // runs AutoAtten, and Off passes the fixed -999.0. Any other mode runs power
                // ranging and/or front-end gain where the hardware offers them; if neither is
                // offered, no value is passed in this setup. Without settable hardware, -999.0 is
                // passed as well.
                if ((ManualAutoOff)m_FeGainMode.Value == ManualAutoOff.Manual)
                {
                    AutoAtten();
                }
                else if ((ManualAutoOff)m_FeGainMode.Value == ManualAutoOff.Off)
                {
                    TriggerUtils.SetMacParameters(m_MacMeas, _dataDictionary, -999.0);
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
                TriggerUtils.SetMacParameters(m_MacMeas, _dataDictionary, -999.0);
            }

            // Update measurement engine parameters. Swept variant of SystemParameterAssignOperation can
            // be used here, since OBW doesn't support pipelined acquisitions i.e. RBW cannot be changed
            // on run-time.
            lock (SyncRoot)
            {
                // Under SyncRoot, the old spectrum points are overwritten with float.MinValue and
                // the unseen trace is disabled until a sync trace arrives. The assign operations
                // and the parameter reset then write the engine state.
                BriroDor.Instrument.Shared.Utils.ListValueUtil.Fill(_spectrumTraceArraySegment, float.MinValue);
                m_zeroSpanTraceHolder.EnableUnseenTrace = false;

                m_setupAssistant.Run();

                ResetMacParametersOnSetup();
            }

            // Engine setup runs outside the lock, after all parameters have been written.
            m_MacMeas.Setup();
        }

        protected void AutoAtten()
        {
            // Decides from the platform, electrical attenuation, enforce flag, pre-adjust method,
            // preamp and ranging availability whether auto attenuation runs. When it runs, the
            // enforce flag is cleared afterwards, so the next decision sees it off, and the
            // measured peak power goes to the engine. Otherwise the fixed -999.0 is passed.
            bool userAutoAtten = AttenParamFactory.AutoAttenRequired(m_platformDB, m_ElecAttenAvailable.Value,
                m_ElecAttenOnOff.Value, m_EnforceAutoAtten.Value, (PreAdjustAttenMethod)m_PreAdjustAtten.Value,
                m_InternalPreampOnOff.Value, m_IsAutoAtten);
            if (userAutoAtten)
            {
                AttenCombinationType attCombType = AttenParamFactory.GetAttenCombinationType(m_ElecAttenAvailable.Value,
                    m_ElecAttenOnOff.Value, m_EnforceAutoAtten.Value, (PreAdjustAttenMethod)m_PreAdjustAtten.Value);
                // Span is passed as the channel bandwidth for the attenuation calculation.
                DoAutoAttenation(attCombType, Span);
                this.m_EnforceAutoAtten.Value = false;
                TriggerUtils.SetMacParameters(m_MacMeas, _dataDictionary, m_AttenAndMaxPower.PeakPower);
            }
            else
            {
                TriggerUtils.SetMacParameters(m_MacMeas, _dataDictionary, -999.0);
            }
        }
       
        /// <summary>
        /// Runs power ranging when AutoPowerRangingRequired says so, then clears the enforce flag
        /// and passes the ranged peak power. Otherwise it passes the user's RangeInDbm value, so a
        /// manual range still reaches the engine.
        /// </summary>
        protected void AutoPowerRanging() // AutoRF ------ "auto range rf input power"       
        {
            bool userAutoPwrRanging = AttenParamFactory.AutoPowerRangingRequired
                 (m_platformDB, m_EnforceAutoAtten.Value, (PreAdjustAttenMethod)m_PreAdjustAtten.Value, m_IsAutoAtten);
            if (userAutoPwrRanging)
            {
                DoPowerRanging(Span);
                this.m_EnforceAutoAtten.Value = false;
                TriggerUtils.SetMacParameters(m_MacMeas, _dataDictionary, m_AutoPowerRangingResults.PeakPower);
            }
            else
            {
                double userSetValue = DataDictionary.SafeGet<IAmplitudeParameter>("RangeInDbm").Value;
                TriggerUtils.SetMacParameters(m_MacMeas, _dataDictionary, userSetValue);
            }
        }

        /// <summary>
        /// Perform auto power ranging
        /// </summary>
        protected virtual void DoPowerRanging(IDoubleParameter channelBW)
        {
            // Does nothing unless both the ranging operation and the peak-to-mean parameter exist.
            // Settings are read under SyncRoot, with the user's RangeInDbm given as the
            // operation's PeakPower. Operate runs outside the lock, and its peak power is stored
            // in AutoCalcRFInputPowerRange.
            if ((m_AutoPowerRangingMop != null) && (m_PeakToMeanRatio != null))
            {
                //Lock dd when reading dd
                lock (SyncRoot)
                {
                    m_AutoPowerRangingMop.GeneralSetup((MeasMode)m_measMode.Value, CenterFrequency.Value, m_IfGainOnOff.Value, channelBW.Value);
                    m_AutoPowerRangingMop.PeakPower = DataDictionary.SafeGet<IAmplitudeParameter>("RangeInDbm").Value;
                }
                //All params are ready to write, Pram to Engine
                m_AutoPowerRangingResults = m_AutoPowerRangingMop.Operate();
                var tempParam = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
                tempParam.Value = m_AutoPowerRangingResults.PeakPower;
            }
            
        }


        protected void AutoFeGain()
        {
            // A missing front-end gain operation only raises a debug assertion and skips the step,
            // so no level value is passed to the engine from here in this setup.
            if (m_AutoFeGainMop == null)
            {
                AssertUtil.DebugAssert("Unable to Create the m_AutoFeGainMop. ", false);
                return;
            }
            //Lock dd when reading dd
            lock (SyncRoot)
            {
                m_AutoFeGainMop.GeneralSetup((MeasMode)m_measMode.Value, CenterFrequency.Value, m_IfGainOnOff.Value, InputOutputUtility.GetExtGainValue(DataDictionary), m_IntegBW.Value);
            }

            // Operate runs outside the lock. Its front-end gain and MP adapter preamp state are
            // written back to the dictionary parameters, and its peak power goes to the engine.
            m_AutoRangeResults = m_AutoFeGainMop.Operate();
            bool successfullRange = m_AutoRangeResults.RangeSuccess;
            this.m_FeGain.Value = m_AutoRangeResults.FeGain;
            this.m_MPAdapterPreamp.Value = m_AutoRangeResults.MpaPreAmpState;
            TriggerUtils.SetMacParameters(m_MacMeas, _dataDictionary, m_AutoRangeResults.PeakPower);
        }

        protected override void OnReady()
        {
            base.OnReady();
        }

        /// <summary>
        /// With averaging on, the engine's counter is one more than the completed count; for
        /// example, 3 completed gives 4. Pipelined acquisition is only updated while SigID is off,
        /// so with SigID on the engine keeps its earlier setting.
        /// </summary>
        protected override void OnAcquisition()
        {
            if (_averageState.Value)
            {
                m_MacMeas.AverageCounter = _averageCounter.Value + 1;
            }

            if (!DataDictionary.SafeGet<IBooleanParameter>("SigID").Value)
            {
                m_MacMeas.PipelinedAcqEnabled = PipelinedAcqSuitable;
            }

            m_MacMeas.Execute();
        }

        /// <summary>
        /// Copies the sync trace into its segment. The unseen zero-span trace is enabled only when
        /// the sync trace is non-null and non-empty.
        /// </summary>
        private void OnPreExecuteCompleted(object sender, EventArgs e)
        {
            _gateSyncTrace.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue(m_MacMeas.SyncTrace, _gateSyncTraceArraySegment);
            m_zeroSpanTraceHolder.EnableUnseenTrace = m_MacMeas.SyncTrace != null && m_MacMeas.SyncTrace.Length != 0;
        }

        /// <summary>
        /// Copies the zero-span counts and sweep time before the trace itself. The engine's
        /// DataAmount serves as both the data amount and the valid point count.
        /// </summary>
        private void OnZeroSpanCompleted(object source, EventArgs e)
        {
            m_zeroSpanTraceHolder.DataAmount = m_MacMeas.DataAmount;
            m_zeroSpanTraceHolder.NumberOfValidPoints = m_MacMeas.DataAmount;
            m_zeroSpanTraceHolder.SweepTime = m_MacMeas.ZeroSpanSweepTime;
            _gateViewTrace.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue(m_MacMeas.ZeroSpanTrace, _gateViewTraceArraySegment);
        }

        /// <summary>
        /// Engine completion only signals the Offered event; results are read later in
        /// OnProcessResults.
        /// </summary>
        private void OnMacCompleted(object source, EventArgs e)
        {
            SignalMeasControlEv(MeasControlEv.Offered);
        }

        /// <summary>
        /// Status bits are previewed for input overload messages before they are stored, in the
        /// same order used for channel power.
        /// </summary>
        protected override void OnProcessResults()
        {
            InputOverloadMessageUtil.PreviewInputOverload(m_MacMeas.StatusBits, this._statusBitsManager, m_messageService);   // align OBW with CHP
            this._statusBitsManager.SetStatusBits(m_MacMeas.StatusBits);
            // Under SyncRoot, the percent and x dB settings are written to the engine object
            // before CalcObw, so the recalculation uses current values. This is what lets
            // RestartProcessResults apply a changed setting to the held data.
            lock (SyncRoot)
            {
                m_MacMeas.OBWPercentagePwr = m_OBWPercentPwr.Value;
                m_MacMeas.Xdb = m_xDB.Value;
                m_MacMeas.CalcObw(_spectrumTraceArraySegment.GetType());  //add the data type.

                double occupiedBWResult;
                double currentReferencePowerResult;
                double transmitFreqErrorResult;
                double xDbBandwidthResult;
                // With valid data, the engine results are taken and CurrenctReferencePowerResult
                // builds the reference power. Otherwise the four results use their parameter
                // defaults, and the centers, peak power, reference frequency and edge powers are
                // set to 0.0. The derived edge values below are computed in both cases.
                if (m_MacMeas.DataValid)
                {
                    occupiedBWResult = m_MacMeas.OccupiedBWResult;
                    currentReferencePowerResult = CurrenctReferencePowerResult;
                    transmitFreqErrorResult = m_MacMeas.TransmitFreqErrorResult;
                    xDbBandwidthResult = m_MacMeas.XdbBandwidthResult;

                    m_centerOfOBWRange.Value = m_MacMeas.CenterOfOBWRangeResult;
                    _centerOfXdBRange.Value = m_MacMeas.CenterOfXdBRangeResult;
                    _maxPower.Value = m_MacMeas.MaxPower;
                    _xdBReferencePowerAbsFrequency.Value = m_MacMeas.XdBAtFrequencyResult;
                    _lowerObwAbsPower.Value = m_MacMeas.LowerObwAbsPowerResult;
                    _upperObwAbsPower.Value = m_MacMeas.UpperObwAbsPowerResult;
                }
                else
                {
                    occupiedBWResult = m_obwResult.DefaultValue; //NaN;
                    currentReferencePowerResult = m_totalPowerResult.DefaultValue; //NaN;
                    transmitFreqErrorResult = m_freqErrorResult.DefaultValue; //NaN;
                    xDbBandwidthResult = m_xDBBandwidthResult.DefaultValue; //NaN;

                    m_centerOfOBWRange.Value = 0.0;
                    _centerOfXdBRange.Value = 0.0;
                    _maxPower.Value = 0.0;
                    _xdBReferencePowerAbsFrequency.Value = 0.0;
                    _lowerObwAbsPower.Value = 0.0;
                    _upperObwAbsPower.Value = 0.0;
                }

                // The trace length comes from the engine's spectrum trace whether or not the data
                // is valid.
                m_traceLength.Value = (double)m_MacMeas.SpectrumTrace.Length;

                m_obwResult.Value = occupiedBWResult;
                m_totalPowerResult.Value = currentReferencePowerResult;
                m_freqErrorResult.Value = transmitFreqErrorResult;
                m_xDBBandwidthResult.Value = xDbBandwidthResult;

                // Additional scpi output for OBW measurement.
                _xdBReferencePowerOffsetFrequency.Value = _xdBReferencePowerAbsFrequency.Value -
                    CenterFrequency.Value;
                // Each edge sits half the bandwidth either side of its range center, and offsets
                // are relative to the center frequency. For example, OBW center 1.0001 GHz, OBW 4
                // MHz and center frequency 1 GHz give edges at 0.9981 and 1.0021 GHz, with offsets
                // of -1.9 and +2.1 MHz. Relative edge power is edge power minus reference power:
                // -40 against 10 gives -50 dB.
                _lowerObwAbsFrequency.Value = m_centerOfOBWRange.Value - m_obwResult.Value / 2.0;
                _lowerObwOffsetFrequency.Value = _lowerObwAbsFrequency.Value - CenterFrequency.Value;
                _lowerObwRelPower.Value = _lowerObwAbsPower.Value - m_totalPowerResult.Value;
                _upperObwAbsFrequency.Value = m_centerOfOBWRange.Value + m_obwResult.Value / 2.0;
                _upperObwOffsetFrequency.Value = _upperObwAbsFrequency.Value - CenterFrequency.Value;
                _upperObwRelPower.Value = _upperObwAbsPower.Value - m_totalPowerResult.Value;
                _lowerXdBAbsFrequency.Value = _centerOfXdBRange.Value - m_xDBBandwidthResult.Value / 2.0;
                _lowerXdBOffsetFrequency.Value = _lowerXdBAbsFrequency.Value - CenterFrequency.Value;
                // Both x dB edge powers are the peak power plus the x dB setting; for example, -10
                // dBm with -26 dB gives -36 dBm.
                _lowerXdBAbsPower.Value = _maxPower.Value + m_xDB.Value;
                _upperXdBAbsFrequency.Value = _centerOfXdBRange.Value + m_xDBBandwidthResult.Value / 2.0;
                _upperXdBOffsetFrequency.Value = _upperXdBAbsFrequency.Value - CenterFrequency.Value;
                _upperXdBAbsPower.Value = _maxPower.Value + m_xDB.Value;

                // BT mode uses the pass/fail about the x dB value.
                if ((MeasMode)m_measMode.Value == MeasMode.BLUETOOTH)
                {
                    //BT mode use x dB bandwidth to pass/fail
                    if (m_xDBBandwidthResult.Value <= m_OBWLimit.Value
                        || !m_activatePassFail.Value)
                    {
                        // Passes when the x dB bandwidth is at or below the limit, and always
                        // passes when Limit State is off. A NaN bandwidth makes the comparison
                        // false, so it passes only with the test off.
                        m_passFailStatus.Value = true;
                    }
                    else
                    {
                        m_passFailStatus.Value = false;
                    }
                }
                else
                {
                    //others use the OBW to pass/fail
                    if (m_obwResult.Value <= m_OBWLimit.Value
                        || !m_activatePassFail.Value)
                    {
                        // Modes other than Bluetooth test the OBW result the same way. With the 5
                        // MHz default limit and the test on, 4.8 MHz passes and 5.2 MHz fails.
                        m_passFailStatus.Value = true;
                    }
                    else
                    {
                        m_passFailStatus.Value = false;
                    }
                }

                // The optional Calculate Climits Fail flag holds the inverse of pass/fail, so it
                // is true only after a failed test.
                var calculateClimitsFail = DataDictionary["Calculate Climits Fail"] as IBooleanParameter;
                if (calculateClimitsFail != null)
                {
                    // Fail is opposite of pass
                    calculateClimitsFail.Value = !m_passFailStatus.Value;
                }

                // Attach the result traces to their parameters
                // Adding data to resultTrace will cause Display referesh
                _spectrumTrace[0].Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue<float, float>(m_MacMeas.SpectrumTrace, _spectrumTraceArraySegment);
                // The trace X axis starts half a span below the engine's center; for example,
                // center 1 GHz with a 10 MHz span starts at 995 MHz. NumberOfPoints is the trace
                // length, while ValidNumberOfPoints is the engine's DataAmount.
                m_resultTraceHolder.StartFrequency = m_MacMeas.CenterFrequency - m_MacMeas.Span / 2.0;
                m_resultTraceHolder.Span = m_MacMeas.Span;
                m_resultTraceHolder.NumberOfPoints = m_MacMeas.SpectrumTrace.Length;
                m_resultTraceHolder.ValidNumberOfPoints = m_MacMeas.DataAmount;

                // Auto scaling runs once per setup, when OnSetup has set m_isRestarted, and
                // includes the gate view trace when the gate view is on. _isFirstAutoScaling is
                // passed in once and then cleared.
                if (m_AutoScalingOnOff.Value && m_isRestarted)
                {
                    int refPos = (int)m_YRefPosition.Value;
                    List<SAListValue<float>> tracesList = new List<SAListValue<float>>();
                    tracesList.Add(_spectrumTrace[0].Value);

                    // GateView or SweptMeasureSignal
                    // NOTE: no need to save gateView, since ObwResult is not accessable when gateview is open.
                    IBooleanParameter gateView = DataDictionary.SafeGet<IBooleanParameter>("GateView");
                    if (gateView.Value)
                    {
                        tracesList.Add(_gateViewTrace.Value);
                    }

                    var referenceLevelOffsetParam = DataDictionary.SafeGetIfExists<IRelativeAmplitudeParameter>("ReferenceLevelOffsetUI");

                    m_needScaleChage.Value = YAutoScalingUtilities.CalculateRefValAndScaleDiv(m_YRefValue, m_tempYRefVal, m_YScalePerDiv, m_tempYScaleDiv,
                        referenceLevelOffsetParam, tracesList, refPos, _isFirstAutoScaling);
                    _isFirstAutoScaling = false;
                    m_isRestarted = false;
                }

                // Adjust trace if RF Burst measurement is valid
                if (TriggerUtils.IsRfBurstRel(DataDictionary))
                {
                    // The RF burst relative adjustment works on the spectrum segment after that
                    // segment has been assigned to the display trace above.
                    TriggerUtils.AdjustRfBurstRel(m_MacMeas, DataDictionary, _spectrumTraceArraySegment, false);
                }
            }

            // SCPI results are built after the lock is released, from the values just written.
            // Then the dirty marker is cleared and the data is marked ready.
            CreateScpiResults();

            _dirtyMarker.Value = false;

            if (!m_isDataReady.Value) m_isDataReady.Value = true;
        }

        /// <summary>
        /// Builds the reference power on a log (dB) scale. TotalPower returns the engine's total
        /// power. ObwPower converts that total to linear, scales it by the percentage and converts
        /// back: 10 at 99% gives 10 × 0.99 = 9.9 linear, which is about 9.96. Any other enum value
        /// returns 0.
        /// </summary>
        private double CurrenctReferencePowerResult
        {
            get
            {
                double referencePowerResult = 0;
                PowerRef powerRefSelected = (PowerRef)(DataDictionary.SafeGet<IEnumParameter>("Power Ref Type").Value);
                switch (powerRefSelected)
                {
                    case PowerRef.TotalPower:
                        referencePowerResult = m_MacMeas.TotalPowerResult;
                        break;
                    case PowerRef.ObwPower:
                        double percentOfOBW = Math.Pow(10.0, m_MacMeas.TotalPowerResult / 10.0)
                                              * m_MacMeas.OBWPercentagePwr / 100.0;
                        referencePowerResult = 10.0 * Math.Log10(percentOfOBW);
                        break;
                }
                return referencePowerResult;
            }
        }

        /// <summary>
        /// Description:
        /// Fill SCPI result object
        /// </summary>
        protected virtual void CreateScpiResults()
        {
            // Fills slots 1, 2 and 4 of the MEAS/READ/FETC result array; the other slots are left
            // as they are.
            SAListParameterArray<double> scpiResults = DataDictionary.SafeGet<SAListParameterArray<double>>("MEAS/READ/FETC Results");

            // Slot 1 holds seven values in a fixed order: OBW, reference power, span, trace
            // length, RBW, frequency error and x dB bandwidth. The buffer is rebuilt only if its
            // length is not 7.
            if (m_scpiIndex1 == null || m_scpiIndex1.Length != 7)
            {
                m_scpiIndex1 = new double[7];
            }
            m_scpiIndex1[0] = m_obwResult.Value;
            m_scpiIndex1[1] = m_totalPowerResult.Value;
            m_scpiIndex1[2] = Span.Value;
            m_scpiIndex1[3] = m_traceLength.Value;
            m_scpiIndex1[4] = m_ResBW.Value;
            m_scpiIndex1[5] = m_freqErrorResult.Value;
            // This new element is added to the scpi result column index1. It will not change the compatibility from the front end to the measurement.
            // Front end will use the loop to add new element in the array.
            m_scpiIndex1[6] = m_xDBBandwidthResult.Value;
            scpiResults[1].Value = new SAListValue<double>(m_scpiIndex1);
            // Rearrange ListValue scpi implementation to avoid invalid array on start up
            // The first time scpi needs this data, the simulation thread and drawing thread hasn't been started yet,
            // if the output data is assigned through reference in the simulation thread, the initial value will be null
            if (_spectrumTrace[0].Value == null)
            {
                // Before any trace exists, slot 2 gets a single 0.0 instead of a null list. Later
                // it gets a double-typed copy of the float spectrum segment.
                scpiResults[2].Value = new SAListValue<double>(new double[] { 0.0 });
            }
            else
            {
                scpiResults[2].Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue(_spectrumTraceArraySegment, _scpiTraceArraySegment);
            }

            // Do not change the array size. It may cause crash in its caller.
            if (_scpiIndex4 == null || _scpiIndex4.Length != 24)
            {
                _scpiIndex4 = new double[24];
            }
            // Slot 4 order: OBW, reference power, peak power, then the x dB reference offset and
            // absolute frequency, then three NaN slots. Next come lower and then upper OBW values,
            // each as offset, absolute frequency, absolute power and relative power. Last are
            // lower x dB offset, frequency and power, a NaN, upper x dB offset, frequency and
            // power, and a final NaN.
            _scpiIndex4[0] = m_obwResult.Value;
            _scpiIndex4[1] = m_totalPowerResult.Value;
            _scpiIndex4[2] = _maxPower.Value;
            _scpiIndex4[3] = _xdBReferencePowerOffsetFrequency.Value;
            _scpiIndex4[4] = _xdBReferencePowerAbsFrequency.Value;
            _scpiIndex4[5] = double.NaN;
            _scpiIndex4[6] = double.NaN;
            _scpiIndex4[7] = double.NaN;
            _scpiIndex4[8] = _lowerObwOffsetFrequency.Value;
            _scpiIndex4[9] = _lowerObwAbsFrequency.Value;
            _scpiIndex4[10] = _lowerObwAbsPower.Value;
            _scpiIndex4[11] = _lowerObwRelPower.Value;
            _scpiIndex4[12] = _upperObwOffsetFrequency.Value;
            _scpiIndex4[13] = _upperObwAbsFrequency.Value;
            _scpiIndex4[14] = _upperObwAbsPower.Value;
            _scpiIndex4[15] = _upperObwRelPower.Value;
            _scpiIndex4[16] = _lowerXdBOffsetFrequency.Value;
            _scpiIndex4[17] = _lowerXdBAbsFrequency.Value;
            _scpiIndex4[18] = _lowerXdBAbsPower.Value;
            _scpiIndex4[19] = double.NaN;
            _scpiIndex4[20] = _upperXdBOffsetFrequency.Value;
            _scpiIndex4[21] = _upperXdBAbsFrequency.Value;
            _scpiIndex4[22] = _upperXdBAbsPower.Value;
            _scpiIndex4[23] = double.NaN;
            scpiResults[4].Value = new SAListValue<double>(_scpiIndex4);
        }

        /// <summary>
        /// For invalid data, the spectrum is filled with -999 and its length is reported as the
        /// segment's current length. Results go to their defaults, except reference power, which is
        /// set to -999.0. Pass status is forced true and the optional fail flag false, the data is
        /// marked ready, and base handling runs last.
        /// </summary>
        protected override void OnMeasInvalidProcessResults()
        {
            // Data is invalid, load the trace with minimum value and results with the default values
            lock (SyncRoot)
            {
                BriroDor.Instrument.Shared.Utils.ListValueUtil.Fill(_spectrumTraceArraySegment, -999f);
                m_traceLength.Value = (double)(_spectrumTraceArraySegment.Length);

                m_obwResult.Value = m_obwResult.DefaultValue;
                m_totalPowerResult.Value = -999.0;
                m_freqErrorResult.Value = m_freqErrorResult.DefaultValue;
                m_xDBBandwidthResult.Value = m_xDBBandwidthResult.DefaultValue;
                // default value of OBW Measurement will change to NaN, this is not
                // NaN /NAN, will trigger  NAN/NAN not supported
                m_centerOfOBWRange.Value = 0;
                _maxPower.Value = 0.0;
                _xdBReferencePowerAbsFrequency.Value = 0.0;
                m_passFailStatus.Value = true;

                var calculateClimitsFail = DataDictionary["Calculate Climits Fail"] as IBooleanParameter;
                if (calculateClimitsFail != null)
                    calculateClimitsFail.Value = false;
                _spectrumTrace[0].Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue(_spectrumTraceArraySegment);
            }

            _dirtyMarker.Value = false;

            if (!m_isDataReady.Value) m_isDataReady.Value = true;

            base.OnMeasInvalidProcessResults();
        }
        #endregion

        /// <summary>
        /// Marks the data not ready before aborting the engine.
        /// </summary>
        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            m_isDataReady.Value = false;

            m_MacMeas.Abort();
        }

        /// <summary>
        /// Couples the auto settings of the measurement.
        /// </summary>
        /// <param name="option"></param>
        public override void DoAutoCouple(CoupleType option)
        {
            // Best turns all six auto switches on; any other option turns them off. Resolution is
            // deferred while they change, so the dependencies resolve once, after all six.
            bool coupTransient = (option == CoupleType.Best) ? true : false;

            DependencyResolver.DeferResolve();

            m_CenterFreqStepAutoMan.Value = coupTransient;
            m_DetectorTypeAutoMan.Value = coupTransient;
            m_IfGainAutoMan.Value = coupTransient;
            m_ResBWAutoMan.Value = coupTransient;
            m_videoBwAutoMan.Value = coupTransient;
            m_SweepTimeAutoMan.Value = coupTransient;

            DependencyResolver.Resolve();

            // Best posts an advisory message and other options clear the message line. Both are
            // skipped when no message service was found.
            if (m_messageService != null)
            {
                if (coupTransient)
                {
                    m_messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.COUPLE_TO_BEST));
                }
                else
                {
                    m_messageService.ClearMsgLine();
                }
            }
        }

        /// <summary>
        /// Does the same rescaling as OnProcessResults when auto scaling is switched on, but passes
        /// false as the first-scaling flag and leaves m_isRestarted unchanged.
        /// </summary>
        private void AutoScaling_ValueChanged(object sender, EventArgs e)
        {
            if (m_AutoScalingOnOff.Value)
            {
                int refPos = (int)m_YRefPosition.Value;
                List<SAListValue<float>> tracesList = new List<SAListValue<float>>();
                tracesList.Add(_spectrumTrace[0].Value);

                // GateView or SweptMeasureSignal
                IBooleanParameter gateView = DataDictionary.SafeGet<IBooleanParameter>("GateView");
                if (gateView.Value)
                {
                    tracesList.Add(_gateViewTrace.Value);
                }

                var referenceLevelOffsetParam = DataDictionary.SafeGetIfExists<IRelativeAmplitudeParameter>("ReferenceLevelOffsetUI");

                m_needScaleChage.Value = YAutoScalingUtilities.CalculateRefValAndScaleDiv(m_YRefValue, m_tempYRefVal, m_YScalePerDiv, m_tempYScaleDiv,
                    referenceLevelOffsetParam, tracesList, refPos, false);
            }
        }

        /// <summary>
        /// Ignored during state recall, so presets do not overwrite recalled values. If resolution
        /// is already deferred, the caller's own Resolve covers these writes. Otherwise the writes
        /// are wrapped in a DeferResolve/Resolve pair so they resolve together.
        /// </summary>
        public override void RadioStandard_ValueChanged(object sender, EventArgs e)
        {
            if (ParentApplication.IsStateRecalling)
            {
                //not applicable when doing state recall
                return;
            }
            Hashtable radioStdPresetHash = GetRadioStdPresetTable();
            if (radioStdPresetHash == null)
            {
                return;
            }
            if (_dependencyResolver.IsDeferResolve)
            {
                SetRadioStdDependentPresetValues(radioStdPresetHash);

            }
            else
            {
                _dependencyResolver.DeferResolve();

                //Retrieve the combination of parameter and their preset value for the selected RadioStd from the memory
                //Then set these parameter to new value via p.Value = "new value"
                SetRadioStdDependentPresetValues(radioStdPresetHash);

                _dependencyResolver.Resolve();
            }

        }

        /// <summary>
        /// Returns null when there is no radio standard parameter, in SAMS mode, and for modes or
        /// standards not listed. Otherwise it returns a table from m_radioStdDefaultSettings chosen
        /// by mode, standard and bandwidth profile.
        /// </summary>
        protected override Hashtable GetRadioStdPresetTable()
        {
            if (m_radioStandard == null)      // GMSK and EDGE Modes will enter in this case
            {
                return null;
            }

            switch ((MeasMode)m_measMode.Value)
            {
                case MeasMode.SAMS:
                    return null;
                case MeasMode.WiMAXOFDMA:
                    {
                        // Both WiMAX profile parameters must exist, because the standard decides
                        // which of them is read.
                        if (m_presetProfileWimaxOfdmaIeee802_16e2005 == null || m_presetProfileWimaxOfdmaWibro == null)
                        {
                            return null;
                        }
                        switch ((WimaxOfdmaRadioStandard)m_radioStandard.Value)
                        {
                            case WimaxOfdmaRadioStandard.WimaxOfdma:
                                switch ((WimaxOfdmaPredefBW05)m_presetProfileWimaxOfdmaIeee802_16e2005.Value)
                                {
                                    case WimaxOfdmaPredefBW05.BW_1_25MHz:   // 1_25_MHz
                                        return m_radioStdDefaultSettings.RadioStdHashtableWimaxOfdmaBw1_25MHz;
                                    case WimaxOfdmaPredefBW05.BW_3_50MHz:
                                        return m_radioStdDefaultSettings.RadioStdHashtableWimaxOfdmaBw3_5MHz;
                                    case WimaxOfdmaPredefBW05.BW_5MHz:
                                        return m_radioStdDefaultSettings.RadioStdHashtableWimaxOfdmaBw5MHz;
                                    case WimaxOfdmaPredefBW05.BW_7MHz:
                                        return m_radioStdDefaultSettings.RadioStdHashtableWimaxOfdmaBw7MHz;
                                    case WimaxOfdmaPredefBW05.BW_8_75MHz:
                                        return m_radioStdDefaultSettings.RadioStdHashtableWimaxOfdmaBw8_75MHz;
                                    case WimaxOfdmaPredefBW05.BW_10MHz:
                                        return m_radioStdDefaultSettings.RadioStdHashtableWimaxOfdmaBw10MHz;
                                    case WimaxOfdmaPredefBW05.BW_14MHz:
                                        return m_radioStdDefaultSettings.RadioStdHashtableWimaxOfdmaBw14MHz;
                                    case WimaxOfdmaPredefBW05.BW_15MHz:
                                        return m_radioStdDefaultSettings.RadioStdHashtableWimaxOfdmaBw15MHz;
                                    case WimaxOfdmaPredefBW05.BW_17_5MHz:
                                        return m_radioStdDefaultSettings.RadioStdHashtableWimaxOfdmaBw17_5MHz;
                                    case WimaxOfdmaPredefBW05.BW_20MHz:
                                        return m_radioStdDefaultSettings.RadioStdHashtableWimaxOfdmaBw20MHz;
                                    case WimaxOfdmaPredefBW05.BW_28MHz:
                                        return m_radioStdDefaultSettings.RadioStdHashtableWimaxOfdmaBw28MHz;
                                    default:
                                        return null;
                                }
                            case WimaxOfdmaRadioStandard.Wibro:
                                switch ((WimaxOfdmaPredefWibro)m_presetProfileWimaxOfdmaWibro.Value)
                                {
                                    case WimaxOfdmaPredefWibro.BW5MHz: // 1_25_MHz now hashes to BW5MHz
                                        return m_radioStdDefaultSettings.RadioStdHashtableWimaxOfdmaBw4_375MHz;
                                    case WimaxOfdmaPredefWibro.BW10MHz:
                                        return m_radioStdDefaultSettings.RadioStdHashtableWimaxOfdmaBw8_75MHz;
                                    case WimaxOfdmaPredefWibro.BW20MHz:
                                        return m_radioStdDefaultSettings.RadioStdHashtableWimaxOfdmaBw17_5MHz;
                                    default:
                                        return null;
                                }
                            default:
                                return null;
                        }
                    }
                // The two LTE-Advanced modes and NR5G choose their table from the same
                // LteStandards switch.
                case MeasMode.FDDLTEADV:
                case MeasMode.TDDLTEADV:
                case MeasMode.NR5G:
                    switch ((LteStandards)m_radioStandard.Value)
                    {
                        case LteStandards.Lte1_4MHz:
                            return m_radioStdDefaultSettings.RadioStdHashtableLteBw1_4MHz;
                        case LteStandards.Lte3MHz:
                            return m_radioStdDefaultSettings.RadioStdHashtableLteBw3MHz;
                        case LteStandards.Lte5MHz:
                            return m_radioStdDefaultSettings.RadioStdHashtableLteBw5MHz;
                        case LteStandards.Lte10MHz:
                            return m_radioStdDefaultSettings.RadioStdHashtableLteBw10MHz;
                        case LteStandards.Lte15MHz:
                            return m_radioStdDefaultSettings.RadioStdHashtableLteBw15MHz;
                        case LteStandards.Lte20MHz:
                            return m_radioStdDefaultSettings.RadioStdHashtableLteBw20MHz;
                        case LteStandards.Lte200kHz:
                            return m_radioStdDefaultSettings.RadioStdHashtableLteBw200kHz;
                        default:
                            return null;
                    }
                default:
                    return null;
            }
        }

        /// <summary>
        /// Copies each "OBW."-prefixed entry that exists into its parameter; a missing key yields
        /// null from the Hashtable and is skipped. Each stored value must be boxed with exactly the
        /// type unboxed here (double, bool or int). For example, a boxed int under "OBW.Span"
        /// throws on the double cast. Span is set before the bandwidths and the limit.
        /// </summary>
        protected override void SetRadioStdDependentPresetValues(Hashtable radioStdHash)
        {
            //Set Default value  chosen by Radio Standard Control
            if (radioStdHash == null)
            {
                return;
            }

            object radioStdValueObj = radioStdHash["OBW.Span"];
            if (radioStdValueObj != null)
            {
                Span.Value = (double)radioStdValueObj;
            }

            radioStdValueObj = radioStdHash["OBW.Resolution Band Width"];
            if (radioStdValueObj != null)
            {
                m_ResBW.Value = (double)radioStdValueObj;
            }

            radioStdValueObj = radioStdHash["OBW.Resolution Bandwidth Auto"];
            if (radioStdValueObj != null)
            {
                m_ResBWAutoMan.Value = (bool)radioStdValueObj;
            }

            radioStdValueObj = radioStdHash["OBW.Video Bandwidth"];
            if (radioStdValueObj != null)
            {
                m_videoBw.Value = (double)radioStdValueObj;
            }

            radioStdValueObj = radioStdHash["OBW.Video Bandwidth Auto"];
            if (radioStdValueObj != null)
            {
                m_videoBwAutoMan.Value = (bool)radioStdValueObj;
            }

            radioStdValueObj = radioStdHash["OBW.Sweep Points"];
            if (radioStdValueObj != null)
            {
                m_SweepPoints.Value = (int)radioStdValueObj;
            }

            radioStdValueObj = radioStdHash["OBW.Limit"];
            if (radioStdValueObj != null)
            {
                m_OBWLimit.Value = (double)radioStdValueObj;
            }

            radioStdValueObj = radioStdHash["OBW.Limit State"];
            if (radioStdValueObj != null)
            {
                m_activatePassFail.Value = (bool)radioStdValueObj;
            }

            radioStdValueObj = radioStdHash["OBW.Sweep Time"];
            if (radioStdValueObj != null)
            {
                m_SweepTime.Value = (double)radioStdValueObj;
            }

            radioStdValueObj = radioStdHash["OBW.Sweep Time Auto"];
            if (radioStdValueObj != null)
            {
                m_SweepTimeAutoMan.Value = (bool)radioStdValueObj;
            }
        }

        /// <summary>
        /// Release current measurement resource. Free the memory here.
        /// </summary>
        public override void ReleaseResources()
        {
            // After base release, the engine object is disabled and the compensated gate length
            // alert is cleared. The looked-up dependency info is used without a null check, so it
            // must be registered.
            base.ReleaseResources();

            m_MacMeas.Enabled = false;

            var compensatedGateLengthDepInfo = (CompensatedGateLengthDepInfo)DependencyResolver.GetDependencyInfo(typeof(CompensatedGateLengthDepInfo));
            compensatedGateLengthDepInfo.ClearSettingAlert();
        }

        /// <summary>
        /// Prepare resources for current measurement.
        /// </summary>
        public override void PrepareResources()
        {
            // Re-enables the engine object, zeroes the X-axis point counts and empties all four
            // segments, so no trace from an earlier run remains.
            base.PrepareResources();

            m_MacMeas.Enabled = true;

            m_resultTraceHolder.ValidNumberOfPoints = 0;
            m_resultTraceHolder.NumberOfPoints = 0;

            _spectrumTraceArraySegment.Resize(0);
            _scpiTraceArraySegment.Resize(0);
            _gateViewTraceArraySegment.Resize(0);
            _gateSyncTraceArraySegment.Resize(0);

            _triggerParamEvents.PrepareResources();
        }

        /// <summary>
        /// Calculates the compensated gate length and starts the measurement.
        /// </summary>
        public override void Start()
        {
            //Make sure to calculate gate length before starting measurement:
            var compensatedGateLengthDepInfo = (CompensatedGateLengthDepInfo)DependencyResolver.GetDependencyInfo(typeof(CompensatedGateLengthDepInfo).Name);
            // The compensated gate length is computed before base.Start. Here the dependency info
            // is looked up by its type name.
            compensatedGateLengthDepInfo.CalculateCompensatedGateLength();

            base.Start();
        }

        #region recalling functions, override ChpMeasurement
        /// <summary>
        /// After the base preset, this re-enables the electrical attenuation state, sets the Y
        /// reference range to ±250 and re-applies the center frequency limits.
        /// </summary>
        protected override void OnPresetting(object sender, EventArgs e)
        {
            base.OnPresetting(sender, e);

            // electrical  atten  
            var electricalAtten = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            electricalAtten.Enabled = true;

            m_YRefValue.MaxValue = 250;
            m_YRefValue.MinValue = -250;

            ResetDynamicLimits();
        }

        public override void RecallingState(System.Collections.Hashtable data)
        {
            // When a reference level offset parameter exists, the Y reference range is widened to
            // ±2000 before recall, so recalled values beyond ±250 fit.
            if (DataDictionary.Contains("ReferenceLevelOffset"))
            {
                var yRefValParam = DataDictionary.SafeGet<IAmplitudeParameter>("YRefValue");
                yRefValParam.MaxValue = 2000;
                yRefValParam.MinValue = -2000;
            }

            ResetDynamicLimits();

            //[Backward Compatability]
            SwapKey(data, "ChpMarkerAbsXValue", "MarkerAbsX");
            // Legacy marker keys are renamed before the base recall reads the table. For example,
            // a "ChpMarkerState" entry is stored under "MarkerState" and the old key is removed.
            SwapKey(data, "ChpMarkerType", "MarkerTypeEnum");
            SwapKey(data, "ChpReferenceTo", "ReferenceTo");
            SwapKey(data, "ChpMarkerState", "MarkerState");
            SwapKey(data, "ChpSelectedMarker", "SelectedMarker");
            SwapKey(data, "ChpMarkerCoupling", "CoupleMarkers");
            SwapKey(data, "ChpIsAnyMarkerOn", "IsAnyMarkerOn");

            base.RecallingState(data);
        }

        /// <summary>
        /// Setup based on "Center Frequency UI" and "ActiveDB"
        /// </summary>
        void ResetDynamicLimits()
        {
            // Setup limits for CF Parameters
            if (DataDictionary.Contains("Center Frequency UI"))
            {
                // Center frequency limits sit 5.0 inside the current hardware clip bounds; for
                // example, bounds of 10 and 1000 give 15 and 995. Both ActiveDB entries must be
                // boxed doubles.
                var centerFreq = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency UI");
                ActiveDatabase activeDb = DataDictionary.SafeGet<ActiveDatabase>("ActiveDB");
                double minCfHw = ((double)activeDb["CurrentCfHwClipMin"]) + 5.0;
                double maxCfHw = ((double)activeDb["CurrentCfHwClipMax"]) - 5.0;
                FreqAdjUtilities.SafeSetMinMaxValue(centerFreq, minCfHw, maxCfHw);
            }
        }

        /// <summary>
        /// Moves a value from oldKey to newKey only when oldKey exists. Any existing newKey entry
        /// is overwritten; if oldKey is absent, the table is unchanged.
        /// </summary>
        void SwapKey(System.Collections.Hashtable data, string oldKey, string newKey)
        {
            if (data.Contains(oldKey))
            {
                data[newKey] = data[oldKey];
                data.Remove(oldKey);
            }
        }

        #endregion recalling functions
        #region SCPI Handling

        /// <summary>
        /// Sub-node queries return one value whatever the index: OBWidth and EBWidth return the OBW
        /// result, FERRor the frequency error and XDB the x dB bandwidth. With None, the callback
        /// returns the indexed slot of the MEAS/READ/FETC array filled by CreateScpiResults.
        /// </summary>
        protected override ListValue UpdateMeasReadFetchData(int index)
        {
            switch (m_subNode)
            {
                case MeasReadFetchSubNode.Obwidth:
                    return new ListValue(m_obwResult.Value);
                case MeasReadFetchSubNode.Ferror:
                    return new ListValue(m_freqErrorResult.Value);
                case MeasReadFetchSubNode.Xdb:
                    return new ListValue(m_xDBBandwidthResult.Value);
                case MeasReadFetchSubNode.Ebwidth:
                    return new ListValue(m_obwResult.Value);
                default:
                    break;
            }
            return DataDictionary.SafeGet<SAListParameterArray<double>>("MEAS/READ/FETC Results")[index].Value;
        }


        /// <summary>
        /// Plain MEASure/READ/FETCh queries reset the sub-node to None, so a sub-node left over
        /// from an earlier query does not narrow the full command's result.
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
        /// Each sub-node variant sets m_subNode before calling the same base command, so the shared
        /// callback picks the single value.
        /// </summary>
        private ListValue MeasCommandObwidth(int index)
        {
            m_subNode = MeasReadFetchSubNode.Obwidth;
            return base.MeasCommand(index);
        }

        private ListValue ReadCommandObwidth(int index)
        {
            m_subNode = MeasReadFetchSubNode.Obwidth;
            return base.ReadCommand(index);
        }

        private ListValue FetchCommandObwidth(int index)
        {
            m_subNode = MeasReadFetchSubNode.Obwidth;
            return base.FetchCommand(index);
        }

        private ListValue MeasCommandFerror(int index)
        {
            m_subNode = MeasReadFetchSubNode.Ferror;
            return base.MeasCommand(index);
        }

        private ListValue ReadCommandFerror(int index)
        {
            m_subNode = MeasReadFetchSubNode.Ferror;
            return base.ReadCommand(index);
        }

        private ListValue FetchCommandFerror(int index)
        {
            m_subNode = MeasReadFetchSubNode.Ferror;
            return base.FetchCommand(index);
        }

        private ListValue MeasCommandXdb(int index)
        {
            m_subNode = MeasReadFetchSubNode.Xdb;
            return base.MeasCommand(index);
        }

        private ListValue ReadCommandXdb(int index)
        {
            m_subNode = MeasReadFetchSubNode.Xdb;
            return base.ReadCommand(index);
        }

        private ListValue FetchCommandXdb(int index)
        {
            m_subNode = MeasReadFetchSubNode.Xdb;
            return base.FetchCommand(index);
        }

        /// <summary>
        /// After base.AddScpi, each sub-node tree's three queries are hooked to its own handlers
        /// and the tree is connected. EBWidth reuses the OBWidth handlers, and any tree that is
        /// null is skipped.
        /// </summary>
        public override void AddScpi(ScpiTree theTree)
        {
            base.AddScpi(theTree);
            if (m_MeasReadFetchObwidth != null)
            {
                m_MeasReadFetchObwidth.OnMeasureQuery += MeasCommandObwidth;
                m_MeasReadFetchObwidth.OnReadQuery += ReadCommandObwidth;
                m_MeasReadFetchObwidth.OnFetchQuery += FetchCommandObwidth;
                m_MeasReadFetchObwidth.ConnectScpi(theTree);
            }
            if (m_MeasReadFetchFerror != null)
            {
                m_MeasReadFetchFerror.OnMeasureQuery += MeasCommandFerror;
                m_MeasReadFetchFerror.OnReadQuery += ReadCommandFerror;
                m_MeasReadFetchFerror.OnFetchQuery += FetchCommandFerror;
                m_MeasReadFetchFerror.ConnectScpi(theTree);
            }
            if (m_MeasReadFetchXdb != null)
            {
                m_MeasReadFetchXdb.OnMeasureQuery += MeasCommandXdb;
                m_MeasReadFetchXdb.OnReadQuery += ReadCommandXdb;
                m_MeasReadFetchXdb.OnFetchQuery += FetchCommandXdb;
                m_MeasReadFetchXdb.ConnectScpi(theTree);
            }
            if (m_MeasReadFetchEbwidth != null)
            {
                m_MeasReadFetchEbwidth.OnMeasureQuery += MeasCommandObwidth;
                m_MeasReadFetchEbwidth.OnReadQuery += ReadCommandObwidth;
                m_MeasReadFetchEbwidth.OnFetchQuery += FetchCommandObwidth;
                m_MeasReadFetchEbwidth.ConnectScpi(theTree);
            }
        }
        #endregion

        #region Functions to Support MOP
        //AutoAtten MOP
        private void DoAutoAttenation(AttenCombinationType attCombType, IDoubleParameter channelBW)
        {
            // Does nothing unless the attenuator operation and the peak-to-mean parameter exist.
            // Settings are read under SyncRoot and Operate runs outside it. The computed
            // electrical and mechanical attenuation are written back unless the pre-adjust method
            // is Balanced, and are written anyway while the enforce flag is set.
            if ((m_AutoAttenMop != null) && (m_PeakToMeanRatio != null))
            {
                //Lock dd when reading dd
                lock (SyncRoot)
                {
                    //Set Auto att parameter. AutoAtt is doing auto internal preamp
                    m_AutoAttenMop.GeneralSetup((MeasMode)m_measMode.Value, CenterFrequency.Value, m_MechAtten.Value, m_PeakToMeanRatio.Value, m_IfGainOnOff.Value, InputOutputUtility.GetExtGainValue(DataDictionary), channelBW.Value);
                }

                //All params are ready to write, Pram to Engine
                m_AttenAndMaxPower = m_AutoAttenMop.Operate();

                //The mandatory operation is available to do the dependent parameter update. 

                lock (SyncRoot)
                {
                    if (!m_PreAdjustAtten.Value.Equals(PreAdjustAttenMethod.Balanced) || m_EnforceAutoAtten.Value)
                    {
                        m_AutoCalcElecAtten.Value = m_AttenAndMaxPower.EAttenValue;
                        m_AutoCalcMechAtten.Value = m_AttenAndMaxPower.MAttenValue;
                    }
                }
            }
        }

        /// <summary>
        /// Called from OnSetup under SyncRoot, after the assign operations have run. It sets the
        /// sweep type, amplitude adjustment, noise bandwidth ratio, hold and averaging values,
        /// external mixing and SW preselection state, IQ data source variables, LO mode and
        /// multi-carrier info.
        /// </summary>
        private void ResetMacParametersOnSetup()
        {
            var gateState = DataDictionary.SafeGet<IBooleanParameter>("GateState");
            var inputPort = DataDictionary.SafeGet<IEnumParameter>("Input Port");
            var sysIdActive = DataDictionary.SafeGet<IBooleanParameter>("SigID");
            // The sweep type is forced to Swept when gating is on and FFT manual sweep time is not
            // enabled, or when the SingleQamCal input is used with SigID on. Otherwise the optimal
            // type for the span, sweep time, RBW, filter and detector is chosen. The noise
            // bandwidth ratio below depends on this choice.
            if (((!SweepTimeRule.FftManualSweepTimeEnabled()) && gateState.Value)
                || (inputPort.Value.Equals(SignalInput.SingleQamCal) && sysIdActive.Value))
            {
                m_SweepTypeUI.Value = AcquisitionTech.Swept;
            }
            else
            {
                m_SweepTypeUI.Value = SweepTypeRule.OptimalSweepType(Span.Value, m_SweepTime.Value, m_ResBW.Value, (RbwShape)m_IFFilterType.Value, (Detector)m_DetectorType.Value, SwpTypeAutoRule.Fast, false);
            }

            // The engine's amplitude adjustment is external gain minus the reference level offset;
            // for example, 10 dB gain with a 3 dB offset gives 7 dB. Without the offset parameter
            // it is the gain alone.
            double extGain = InputOutputUtility.GetExtGainValue(DataDictionary);
            var referenceLevelOffsetParam = DataDictionary.SafeGetIfExists<IRelativeAmplitudeParameter>("ReferenceLevelOffsetUI");
            if (referenceLevelOffsetParam != null)
            {
                extGain -= referenceLevelOffsetParam.Value;
            }
            m_MacMeas.AmplitudeAdjustment = extGain;

            m_MacMeas.NoiseBwRatio = GetNoiseBwRatio((FilterType)m_IFFilterType.Value, m_ResBW.Value, (AcquisitionTech)m_SweepTypeUI.Value);

            // Max hold reaches the engine only while averaging is on; otherwise it is forced off.
            if (_averageState.Value)
            {
                m_MacMeas.MaxHoldOnOff =  m_MaxHoldOnOff.Value;
            }
            else
            {
                m_MacMeas.MaxHoldOnOff = false;
            }
            m_MacMeas.AverageHoldNumber = _averageNumber.Value;

            if (MeasConfig.SupportExternalMixing)
            {
                m_MacMeas.SignalIdActive = DataDictionary.SafeGet<IBooleanParameter>("SigID").Value;
            }

            if (MeasConfig.Support_SW_Preselection)
            {
                // Set traceType parameter for SW Preselection, if this measurement allows it
                Types.TraceType traceType = (Types.TraceType)m_TraceType.Value;
                AssignOperationUtility.AssignSwPreselection(m_setupAssistant, traceType);
            }

            // Diagnostic acquisition data source settings are written into the IQ engine's
            // variables when that engine exists.
            if (m_commonIQAcq != null)
            {
                m_commonIQAcq.Variables["DataSourceSimulationType"].Value = m_DiagAcqParamGroup.SimulationType;
                m_commonIQAcq.Variables["DataSourceLocation"].Value = m_DiagAcqParamGroup.PhysicsSourceLocation;
                m_commonIQAcq.Variables["DataSourceLocationType"].Value = m_DiagAcqParamGroup.PhysicsSourceLocationType;
            }

            // The LO mode is computed from the global setting, the span and the Swept type, not
            // from the sweep type chosen above.
            m_MacMeas.LOMode = Utilities.GetLoMode(LOMode.UseGlobalSetting, 3,
                    Span.Value, AcquisitionTech.Swept, m_platformDB);

            SetMultiCarrierInfo();
        }

        /// <summary>
        /// Empty hook that ResetMacParametersOnSetup calls last, for derived measurements.
        /// </summary>
        protected virtual void SetMultiCarrierInfo() { }

        // Called each time a measurement enters the Stopped state.
        protected override void SwappedIn()
        {
            base.SwappedIn();
            // Measurement transitioned from Stopped state into the Ready state. Check if FE path has changed (I.e. MMW block swapped)
            // while the measurement was Stopped. If so update the MeasFrontEndController with appropriate values.
            Hashtable implementedPaths = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, implementedPaths);

            if ((MeasMode)m_measMode.Value == MeasMode.SAMS)
            {
                // The above MicrowavePathStateUtility.UpdateValidSettings() will update the local parameter events.
                _escMeasLocalParamEvents.UpdateTrackingState();
            }
        }
        #endregion

        /// <summary>
        /// Returns without exporting if no save/recall service exists. Otherwise the name is
        /// combined with the trace serializer's auto directory and the Data container is exported;
        /// the combined name is passed by reference.
        /// </summary>
        public void ExportTrace(ExportTraces trace, string s)
        {
            ISaveRecallService ss = InstrumentServiceProvider.GetService<ISaveRecallService>();
            if (ss == null)
            {
                return;
            }
            string filename = Path.Combine(_traceSerializer.AutoFileDirectory, s);
            ss.DoExportDataToFile(ref filename, DataContainerType.Data, 0x01);
        }

        /// <summary>
        /// Adds SW_PRESELECTION to the base lock list only under standard physics locks, with image
        /// protection on and set to ImageOpt. A null list from the base is first replaced by an
        /// empty one.
        /// </summary>
        protected override List<Agilent.SAPhysics.ResourceLock.ResourcesToAcquireEnum> GetRequiredPhysicsResourceList(List<Agilent.SAPhysics.ResourceLock.ResourcesToAcquireEnum> requiredPhysicsResourceList)
        {
            requiredPhysicsResourceList = base.GetRequiredPhysicsResourceList(requiredPhysicsResourceList);
            if (requiredPhysicsResourceList == null)
            {
                requiredPhysicsResourceList = new List<Agilent.SAPhysics.ResourceLock.ResourcesToAcquireEnum>();
            }

            if (UseStandardPhysicsLocks)
            {
                // Image suppression filter is only present on PXA Performance...so no locks necessary unless this is active.
                // Also only needed if ImageOptNoiseOpt is chosen in the UI and not if Auto is selected.
                if (_dataDictionary.SafeGet<IBooleanParameter>("ImageProtectState").Value
                    && _dataDictionary.SafeGet<IEnumParameter>("ImageProtect").Value.Equals(SWPreselectionEnum.ImageOpt))
                {
                    requiredPhysicsResourceList.Add(Agilent.SAPhysics.ResourceLock.ResourcesToAcquireEnum.SW_PRESELECTION);
                }
            }

            return requiredPhysicsResourceList;
        }
    }
}
