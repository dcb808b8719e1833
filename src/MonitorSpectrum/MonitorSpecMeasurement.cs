/*
 * Runs a three-trace swept spectrum monitor measurement. It builds its parameters through state
 * factories and dependency infos, pushes them to a MAC MonitorSpectrum object before each sweep,
 * and turns that object's per-sweep result traces into displayed traces. Construction runs
 * InitializeComponent, then InitializeDataObjects (which calls AddStateFactories), then
 * Initialize, which wires events and the dependency resolver; ConstructRelationWithMac must then
 * create m_macMeas before any setup or acquisition. Each sweep goes through OnSetup,
 * OnAcquisition, repeated OnMacNewData partial updates and a final OnProcessResults. Average, max
 * hold and min hold traces are combined in linear power in persistent per-trace buffers, while
 * Write traces are copied straight through. Parameter state is locked on DataObject.SyncRoot and
 * display buffers on SyncRoot (DisplaySyncRoot).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;

using Agilent.Common.MemoryManager;

using BriroDor.Application;
using BriroDor.Utils;
using BriroDor.Dsp;
using BriroDor.GPSA;
using BriroDor.GPSA.Rules;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Licensing;
using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Serialize;
using BriroDor.StateMachine;
using BriroDor.Utility;
using BriroDor.Vsa.HardwareExtensions.Interfaces;
using BriroDor.Types;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Measurements.Misc;

using Common.DR;

using Xsa.Measurement.Core;
using Agilent.Physics;
using BriroDor.Measurements.VSA;
using CoupleType = BriroDor.Types.CoupleType;
using LOMode = BriroDor.MAC.PhysicsEnums.LOMode;

namespace BriroDor.Measurements.MonitorSpectrum
{
	/// <summary>
	/// Defines the base measurement for Monitor Spectrum.  This 
	/// class derived from MeasurementBase.
	/// </summary>
	public class MonitorSpecMeasurement : MeasurementBase, IMonitorSpectrumResultTrace
	{
		/// <summary>
		/// Upper clamp used by ConvertWattToDBm when 10·log10 returns +Infinity, so a displayed dBm
		/// value never becomes infinite.
		/// </summary>
		private const float MaxPowerValue = 1000f;
		/// <summary>
		/// Lower clamp for ConvertWattToDBm. A linear value of 0, such as a max-hold buffer just
		/// zeroed by InitializeTraceValues, gives log10(0) = -Infinity and is shown as -1000
		/// instead.
		/// </summary>
		private const float MinPowerValue = -1000f;
		/// <summary>
		/// Number of traces. It sizes every per-trace buffer, result holder and parameter-array
		/// loop in this class. SetParametersToMac still maps detector indexes 0, 1 and 2 one by
		/// one, and UpdateMeasReadFetchData only serves indexes 1..TRACE_NUM.
		/// </summary>
		public static readonly int TRACE_NUM = 3;

		#region Fields
        /// <summary>
        /// Set once by the constructor and read through MeasurementMode. WLAN selects a different
        /// MicrowavePathStateFactory variant, WCDMA restricts trigger sources, and the value is
        /// passed to the auto attenuation and auto ranging setup calls.
        /// </summary>
        public MeasMode m_measMode;

		/// <summary>
		/// Maps a trace type to the combining rule given to Averaging.DoAverage. Write is not in
		/// the map; GetAverageType falls back to Scalar for it, although ExecuteTraceMath never
		/// combines Write traces.
		/// </summary>
		private static readonly Dictionary<TraceType, Averaging.AverageType> AverageTypeMap = new Dictionary<TraceType, Averaging.AverageType>
		        	{
		        		{TraceType.Average, Averaging.AverageType.Scalar},
		        		{TraceType.MaxHold, Averaging.AverageType.Maximum},
		        		{TraceType.MinHold, Averaging.AverageType.Minimum}
		        	};
		
		/// <summary>
		/// Set true under the parameter lock in OnSetup. It is cleared by the first
		/// OnProcessResults or by OnMeasInvalidProcessResults, so auto scaling runs only on the
		/// first completed sweep after a setup.
		/// </summary>
		bool m_isRestarted = true;
        /// <summary>
        /// Per-trace running result in linear power, carried from sweep to sweep. Only the
        /// end-of-sweep pass in ExecuteTraceMath copies into it; partial updates during a sweep
        /// never change it, so a half-finished sweep is not folded into the hold or average twice.
        /// </summary>
        readonly ArraySegmentEx<float>[] _averagedTraceArray = new ArraySegmentEx<float>[TRACE_NUM].Initialize(() => new ArraySegmentEx<float>());
        /// <summary>
        /// Per-trace dBm buffer behind the displayed trace parameter. OnSetup also reads it to seed
        /// an Average trace's linear buffer from what is currently shown.
        /// </summary>
        readonly ArraySegmentEx<float>[] _displayTraceArray = new ArraySegmentEx<float>[TRACE_NUM].Initialize(() => new ArraySegmentEx<float>());
        /// <summary>
        /// Per-trace linear scratch: ExecuteTraceMath copies the committed buffer into it and
        /// combines the current MAC result in. UpdateDisplayTrace converts it to dBm for non-Write
        /// traces.
        /// </summary>
        readonly ArraySegmentEx<float>[] _tempOutputArray = new ArraySegmentEx<float>[TRACE_NUM].Initialize(() => new ArraySegmentEx<float>());
        /// <summary>
        /// Current MAC trace converted to linear power. One buffer serves all three traces because
        /// ExecuteTraceMath handles them one after another.
        /// </summary>
        readonly ArraySegmentEx<float> _tempInputInWattArray = new ArraySegmentEx<float>();
        /// <summary>
        /// Buffer that ClearTrace fills with a sentinel value and then publishes as the cleared
        /// trace.
        /// </summary>
        readonly ArraySegmentEx<float> _clearedTraceReference = new ArraySegmentEx<float>();
		/// <summary>
		/// Created only in ConstructRelationWithMac; setup, acquisition, abort, resource handling
		/// and every MAC event handler dereference it, so that call has to come before the
		/// measurement runs.
		/// </summary>
		MAC.MonitorSpectrum m_macMeas;
		/// <summary>
		/// Kept as a field because the wrapper built by EventHandlerFactory.Create must be the same
		/// instance that Dispose removes from ZeroSpanTraceReady.
		/// </summary>
		EventHandler m_MacZeroSpanTraceReadyEventHandler;
        /// <summary>
        /// Gate-view zero-span result shared with the display through InterfaceDictionary.
        /// OnPreExecuteCompleted fills its unseen-trace fields and OnZeroSpanCompleted fills the
        /// trace and time axis.
        /// </summary>
        IZeroSpanTraceHolder m_zeroSpanTraceHolder = new ZeroSpanTraceHolder();
		/// <summary>
		/// Platform database read from the parent application's data dictionary in the constructor,
		/// then handed to the MAC object in ConstructRelationWithMac.
		/// </summary>
		private Hashtable m_platformDB;
		/// <summary>
		/// May be null; DoAutoCouple checks for that before posting, while ClearTrace uses it
		/// directly for its range error.
		/// </summary>
		private IMessageService m_messageService;
		/// <summary>
		/// Holds the diagnostic data-source location, location type and simulation type;
		/// SetParametersToZeroSpan copies them into the MAC object on every setup.
		/// </summary>
		private DiagAcqParamEventHandlers m_diagDataAcqEventHandlers;
		// update the Read Data and Display Trace;
		volatile bool m_resultsUpdated;

		/// <summary>
		/// Makes Dispose run its cleanup once; later calls return at once.
		/// </summary>
		bool m_disposed = false;

		/// <summary>
		/// One holder per trace, built in the constructor. UpdateAllDisplayTraces fills in the
		/// point counts and frequency axis, and ReleaseResources drops the result traces.
		/// </summary>
		private DeltaTraceHolder[] m_resultTraceHolders;

		/// <summary>
		/// Time positions for the gate-view zero-span trace. They are rebuilt in
		/// SetParametersToZeroSpan and attached to the holder in OnZeroSpanCompleted.
		/// </summary>
		private double[] m_zeroSpanXPos;      // X postions for display of zero span trace

		/// <summary>
		/// Created in AddStateFactories, which runs inside InitializeDataObjects before that method
		/// binds the marker all-off action to it and before Initialize calls its Initialize.
		/// </summary>
		private MonitorSpectrumMarkerDataHandler m_markerDataHandler;

		/// <summary>
		/// Created with the MAC object in ConstructRelationWithMac and run at the start of every
		/// SetParametersToMac, so the operations added to it act on each setup.
		/// </summary>
		private SetupAssistant m_setupAssistant;
		#endregion
		#region Parameters
		/// <summary>
		/// Common parameter: Center Frequency.
		/// </summary>
		protected IFrequencyParameter m_centerFrequency;

		/// <summary>
		/// Parameter for Center Frequency Step .
		/// </summary>
		protected IFrequencyParameter m_centerFreqStep;

        // Parameter for Center Frequency Step Automatic
	    protected IBooleanParameter m_centerFreqStepAuto;

		/// <summary>
		/// Common parameter: Span
		/// </summary>
		protected IFrequencyParameter m_span;

		/// <summary>
		/// Custom action for user to press.
		/// SCPI : [:SENSe]:MONitor:FREQuency:SPAN:FULL
		/// </summary>
		protected ImmediateAction m_fullSpan;

		/// <summary>
		/// Custom action for user to press.
		/// SCPI :[:SENSe]:MONitor:FREQuency:SPAN:PREVious
		/// </summary>
		protected ImmediateAction m_lastSpan;

		/// <summary>
		/// Frequency Conversion (External Mixing)
		/// Scpi : [:SENSe]:MONitor:FREQuency:CONVersion
		/// </summary>
		protected IEnumParameter m_freqConversion;

		/// <summary>
		/// Select the reduced instrument noise option for measurements
		/// scpi: [:SENSe]:MONitor:PNOPtion
		/// </summary>
		protected IEnumParameter m_phaseNoiseOption;

		/// <summary>
		/// Bound to user interface.
		/// Graph Parameter: Y Reference Value
		/// SCPI: :DISPlay[:MONitor[:VIEW1]]:WINDow1:TRACe:Y[:SCALe]:RLEVel
		/// </summary>
		protected IAmplitudeParameter m_yRefValue;

		/// <summary>
		/// Graph Parameter: Y Scale Grid
		/// SCPI: :DISPlay[:MONitor[:VIEW1]]:WINDow1:TRACe:Y[:SCALe]:PDIVision
		/// </summary>
		protected IRelativeAmplitudeParameter m_yScalePerDiv;

		/// <summary>
		/// Preselector Adjust
		/// SCPI: [:SENSe]:MONitor:FREQuency:ADJust:PRESelector
		/// </summary>
		protected IFrequencyParameter m_preSelectorAdjust;

		/// <summary>
		/// Amplifier setting
		/// SCPI:[:SENSe]:MONitor:AMPLifier[:STATe]
		/// </summary>
		protected IBooleanParameter m_internalPreampOnOff;

		/// <summary>
		/// Amplifier preference setting.
		/// SCPI :[:SENSe]:MONitor:AMPLifier:PREFerence:BAND
		/// </summary>
		protected IEnumParameter m_internalPreampBand;

		/// <summary>
		/// Y Reference Position
		/// SCPI : [:SENSe]:MONitor:AMPLitude:RLEVel:VPOSition
		/// </summary>
		protected IEnumParameter m_yRefPosition;

		/// <summary>
		/// Auto Scaling
		/// SCPI: :DISPlay[:MONitor[:VIEW1]]:WINDow1:TRACe:Y[:SCALe]:AUTO
		/// </summary>
		protected IBooleanParameter m_autoScaling;

		/// <summary>
		/// Selected Trace
		/// SCPI: :DISPlay[:MONitor[:VIEW1]]:WINDow1:TRACe<n>[:STATe]
		/// </summary>
		protected IIntParameter m_selectedTrace;

		/// <summary>
		/// Parameter for Trace Type Array
		/// SCPI: :DISPlay[:MONitor[:VIEW1]]:WINDow1:TRACe<n>:MODE
		/// </summary>
		protected IEnumParameterArray m_traceTypeArray;

		/// <summary>
		/// Array parameter for Trace Update
		/// SCPI: :DISPlay[:MONitor[:VIEW1]]:WINDow1:TRACe:<Trace1|Trace2|Trace3>:UPDate[:STATe]
		/// </summary>
		protected IBooleanParameterArray m_traceUpdateArray;

		/// <summary>
		/// Array parameter for Trace Visible
		/// SCPI: :DISPlay[:MONitor[:VIEW1]]:WINDow1:TRACe:<Trace1|Trace2|Trace3>:DISPlay
		/// </summary>
		protected IBooleanParameterArray m_traceVisibleArray;

		/// <summary>
		/// Parameter for Detector Auto Array
		/// SCPI: [:SENSe]:MONitor:DETector<n>:AUTO
		/// </summary>
		protected IBooleanParameter m_detectorAuto;

		/// <summary>
		/// Parameter for Detector Array
		/// SCPI: [:SENSe]:MONitor:DETector<n>[:FUNCtion]
		/// </summary>
		protected IEnumParameter m_detector;

		/// <summary>
		/// Resolution Bandwidth
		/// SCPI: [:SENSe]:MONitor:BANDwidth|:BWIDth[:RESolution]
		/// </summary>
		protected IFrequencyParameter m_resBW;

		/// <summary>
		/// Parameter for Resolution Bandwidth Auto
		/// SCPI : [SENSe]:MONitor:BANDwidth|:BWIDth[:RESolution]:AUTO
		/// </summary>
		protected IBooleanParameter m_resBwAuto;

		/// <summary>
		/// Video Bandwidth
		/// SCPI : [:SENSe]:MONitor:BANDwidth|:BWIDth:VIDeo
		/// </summary>
		protected IFrequencyParameter m_videoBW;

		/// <summary>
		/// Parameter for Video Bandwidth Auto
		/// SCPI : [:SENSe]:MONitor:BANDwidth|:BWIDth:VIDeo:AUTO
		/// </summary>
		protected IBooleanParameter m_videoBwAuto;
		
		/// <summary>
		/// Vbw/Rbw
		/// SCPI: [:SENSe]:MONitor:BANDwidth|:BWIDth:VIDeo:RATio
		/// </summary>
		protected IDoubleParameter m_vBwRbwRatio;

		/// <summary>
		/// Vbw/Rbw:Auto
		/// SCPI: [:SENSe]:MONitor:BANDwidth|:BWIDth:VIDeo:RATio:AUTO
		/// </summary>
		protected IBooleanParameter m_vBwRbwAuto;
		
		/// <summary>
		/// SPAN RBW RATIO
		/// SCPI: [:SENSe]:MONitor:BANDwidth|:BWIDth:SPAM:RATio
		/// </summary>
		protected IIntParameter m_spanRbw;

		/// <summary>
		/// Span/Rbw:Auto
		/// SCPI: [:SENSe]:MONitor:BANDwidth[:BWIDth]:RESolution[:RATio]:AUTO
		/// </summary>
        protected IBooleanParameter m_spanRbwAuto;

		/// <summary>
		/// Bandwidth shape for resolution filter.
		/// SCPI: [:SENSe]:MONitor:BANDwidth|:BWIDth[:RESolution]:SHAPe
		/// </summary>
		protected IEnumParameter m_resBwType;

		/// <summary>
		/// Update Sweep Time 
		/// SCPI: [SENSe]:MONitor:SWEep:TIME
		/// </summary>
         protected ITimeParameter m_sweepTime;

		/// <summary>
		/// Parameter for Sweep Time
		/// SCPI: [:SENSe]:MONitor:SWEep:TIME:AUTO
		/// </summary>
         protected IBooleanParameter m_sweepTimeAuto;
		
		/// <summary>
		/// Parameter for Sweep Point
		/// SCPI: [:SENSe]:MONitor:SWEep:POINts
		/// </summary>
         protected IIntParameter m_sweepPoints;

		/// <summary>
		/// User interface parameter for Sweep type
		/// </summary>
        protected IEnumParameter m_sweepTypeUI;
		
		/// <summary>
		/// Gate State for Monitor Spectrum.
		/// </summary>
        protected IBooleanParameter m_gateState;
		
		/// <summary>
		/// Gate Method for Monitor Spectrum.
		/// </summary>
		protected IEnumParameter m_gateMethod;
		
		/// <summary>
		/// Gate View for Monitor Spectrum
		/// </summary>
		protected IBooleanParameter m_gateView;

		/// <summary>
		/// Sweep time for Gate View
		/// </summary>
		protected ITimeParameter m_gateSweepTime;

		/// <summary>
		/// Gate Delay.
		/// </summary>
		protected ITimeParameter m_gateDelay;

		/// <summary>
		/// Gate Length
		/// </summary>
		protected ITimeParameter m_gateLength;

		/// <summary>
		/// Gate Source
		/// </summary>
		protected IEnumParameter m_gateSource;

		/// <summary>
		/// Gate Control
		/// </summary>
		protected IEnumParameter m_gateControl;

		/// <summary>
		/// Gate Polarity
		/// </summary>
		protected IEnumParameter m_gatePolarity;

		/// <summary>
		/// Data display buffer.
		/// </summary>
		protected SAListParameterArray<float> m_traceArray;

		///<summary>
		/// Custom action for marker Peak search
		/// SCPI:  :CALCulate:MONitor:MARKer<n>:MAXimum
		///</summary>
		protected ImmediateAction m_markerPeakSearch;

		/// <summary>
		/// MKR_DSply_Type
		/// For marker function
		/// SCPI: :CALCulate:MONitor:MARKer<n>:FUNCtion:TYPE
		/// </summary>
		protected IEnumParameterArray m_markerFuncTypeArray;

		/// <summary>
		/// Bond to UI
		/// SCPI: CALCulate:MONitor:MARKer<n>:FUNCtion:BWIDth:VALues
		///</summary>
        protected IFrequencyParameterArray m_bandSpanArray;

		/// <summary>
		/// Bond to UI
		/// SCPI: CALCulate:MONitor:MARKer<n>:FUNCtion:BWIDth:LEFT
		///</summary>
        protected IFrequencyParameterArray m_bandLeftArray;

		/// <summary>
		/// Bond to UI
		/// SCPI: CALCulate:MONitor:MARKer<n>:FUNCtion:BWIDth:RIGHt
		///</summary>
        protected IFrequencyParameterArray m_bandRightArray;
		
		/// <summary>
        /// the ni number of the max  array results for Marker Function.
		/// SCPI: [:SENSe]:MONitor:DATA:FUNCtion:MARKer <n>:RNUmber
		/// </summary>
        protected IIntParameterArray m_numValidBucketArray;

		///<summary>
		/// Custom action for for State and Button pressed
		/// SCPI::CALCulate:MONitor:MARKer<n>:AOFF
		///</summary>
		protected ImmediateAction m_markerAOff;
		
		/// <summary>
		/// Channel Power Results
        /// SCPI: [:SENSe]:MONitor:DATA:FUNCtion:MARKer1
		/// </summary>
        protected IDoubleParameterArray m_markerFctnDispYArray;




		/// <summary>
		/// Custom action for Clear Max Hold Buffers Trace1
		/// SCPI: :DISPlay[:MONitor[:VIEW1]]:WINDow1:TRACe<n>:CLEar
		/// DEPRECATED
		/// </summary>
		protected ImmediateAction m_clearTrace;

		/// <summary>
		/// SCPI: :TRACe<n>:MONitor:CLEar:ALL
		/// DEPRECATED
		/// </summary>
		protected ImmediateAction m_clearAllTraces;

		/// <summary>
		/// SCPI: :DISPlay[:MONitor[:VIEW1]]:WINDow1:TRACe<n>:CLEar:ALL
		/// Monitor Spec File based should not support ":DISP:MON:VIEW1:WIND1:CLE:ALL" any more.
		/// Has to create a new "ClearAllTrace" method support ":DISP:MON:VIEW1:WIND1:CLE:ALL"
		/// </summary>
		protected ImmediateAction m_clearAllTracesBak;

		/// <summary>
		/// Custom action for trace clear
		/// SCPI: TRACe<n>[:MONitor]:CLEar
		/// </summary>
		protected ImmediateAction m_clearTraceImmediate;
		
		/// <summary>
		/// Reference Oscillator Selected
		/// SCPI: SENSe:MONitor:ROSCillator:SOURce
		/// </summary>
		protected IEnumParameter m_refOscSrc;

		/// <summary>
		/// Ext Ref Freq
		/// SCPI: [:SENSe]:MONitor:ROSCillator:EXTernal:FREQuency
		/// </summary>
        protected IFrequencyParameter m_refFreq;

		// rf signal input
	    protected IEnumParameter m_rfSignalInput;

		/// <summary>
		/// Input coupling.
		/// </summary>
		protected IEnumParameter m_inputCoupling;

        /// <summary>
        /// Fetched with SafeGetIfExists and left null when "NoiseCorrections" is absent. Each use
        /// checks for null, and the matching dependency info is only registered when the parameter
        /// exists.
        /// </summary>
        protected IOnOffParameter m_noiseFloorExtension;

        /// <summary>
        /// Preselector event wiring created alongside the preselector state factory in
        /// AddStateFactories.
        /// </summary>
        PreselectorParamEvents _preselectorEvents;

		/// <summary>
		/// Trigger event wiring created in CreateTriggerParams; PrepareResources forwards to its
		/// PrepareResources.
		/// </summary>
		protected TriggerParamEvents _triggerParamEvents;

		/// <summary>
		/// Gate parameter event wiring created right after the gate factory in AddStateFactories.
		/// </summary>
		protected GateParamEvents m_gateParamEvents;
		/// <summary>
		/// Built in the constructor from the SA physics request factory; SetParametersToMac asks it
		/// for the slowest detector among the traces that are updating.
		/// </summary>
		private GPSA.Rules.SweepTimeRule m_sweepTimeRule;

	    /// <summary>
	    /// Created only when RF input power ranging is available and the IQ acquirer exists,
	    /// otherwise it stays null; DoAutoPowerRanging uses it.
	    /// </summary>
	    protected MeasurementOperation.AutoPowerRanging m_autoPowerRangingMop;
        /// <summary>
        /// Holds the peak power found by auto attenuation or auto power ranging. OnSetup passes it
        /// to the trigger setup as a reference level.
        /// </summary>
        protected IDoubleParameter m_peakPowerHolder;

	    /// <summary>
	    /// Set true when "Optimize Mechanical Atten Range" is touched and reset to false after an
	    /// auto attenuation or auto power ranging pass has run.
	    /// </summary>
	    protected IBooleanParameter m_enforceAutoAtten;
		protected IRelativeAmplitudeParameter m_peakToMeanRatio;
	    protected IEnumParameter m_optAttenMinClip;
	    protected IEnumParameter m_FeGainMode;
        protected IRelativeAmplitudeParameter m_mechAtten;

		/// <summary>
		/// Created only when an attenuator is available and the IQ acquirer exists;
		/// DoAutoAttenuation uses it.
		/// </summary>
		protected AutoAttenuator m_autoAttenMop;

        /// <summary>
        /// Flag raised in ConstructRelationWithMac when any auto-ranging feature is available, and
        /// lowered when none is or the IQ acquirer was not created.
        /// </summary>
        protected IBooleanParameter m_isAutoRangingEnabled;
		/// <summary>
		/// Synchronous IQ acquirer shared by the auto power ranging and auto attenuation
		/// operations; disposed with the measurement.
		/// </summary>
		protected IMacSyncEngine m_commonIQAcq;

        #region Extenal Gain related Operations

        /// <summary>
        /// External gain values read by GetExtGainValue; any of them may be null if its key is
        /// missing or of another type.
        /// </summary>
        protected IRelativeAmplitudeParameter m_extGainPreamp;
        protected IRelativeAmplitudeParameter m_extGainMS;
        protected IRelativeAmplitudeParameter m_extGainBTS;
        /// <summary>
        /// Chooses which external gain GetExtGainValue returns: PreAmp, Bts, or the MS value for
        /// any other selection.
        /// </summary>
        protected IEnumParameter m_extGainValueSelection;

	    /// <summary>
	    /// Copied from MeasConfig in the constructor before Initialize runs, so
	    /// AddExternalGainDependencyInfo and SetParametersToMac see the configured value.
	    /// </summary>
	    protected bool m_useExtGainBtsMs = true;
        #endregion

        /// <summary>
        /// Target for the electrical attenuation computed by DoAutoAttenuation.
        /// </summary>
        protected IDoubleParameter m_autoCalcElecAtten;
        /// <summary>
        /// Target for the mechanical attenuation computed by DoAutoAttenuation.
        /// </summary>
        protected IDoubleParameter m_autoCalcMechAtten;

        #endregion

		#region Constructor
		/// <summary>
		/// Runs the full construction through the chained constructor, then sets both the default
		/// and the current span, so resetting to default gives the same span as a fresh instance.
		/// </summary>
		public MonitorSpecMeasurement(IApplication parent, IMeasConfig measConfig,
			MeasMode measMode, double defaultSpan): this(parent, measConfig, measMode)
		{
			m_span.DefaultValue = m_span.Value = defaultSpan;
		}
		
		/// <summary>
		/// Uses "MON" as the measurement name.
		/// </summary>
		public MonitorSpecMeasurement(IApplication parent, IMeasConfig measConfig,
            MeasMode measMode = MeasMode.SAMS)
            : this("MON", parent, measConfig, measMode)
		{}

        public MonitorSpecMeasurement(string name, IApplication parent, IMeasConfig measConfig,
            MeasMode measMode = MeasMode.SAMS)
			: base(name, parent, measConfig)
		{
            // Stored before InitializeComponent because AddStateFactories (WLAN path) and
            // SetSupportedTriggerSource (WCDMA) read it during InitializeDataObjects.
            this.m_measMode = measMode;

			//---------------------------
			// Initializes the Parameters
			// --------------------------
			InitializeComponent();

			// Need to set before InitializeDataObjects()
			ScpiName = "MONitor";
			// Display name of the measurement; the '|' separates the two words as the code passes
			// them on.
			DisplayName = "Monitor|Spectrum";
			HelpContext = 18000; // Monitor Spectrum
			
			// Sets UseExtGainBtsMs and UseCFStep to true in the dictionary's "MeasConfig" entry.
			// This happens ahead of the MeasConfig.UseExtGainBtsMs read below and the
			// MeasConfig.UseCFStep read in InitializeDataObjects; derived classes can override it.
			SetMeasConfigTable();

            // Has to be set before Initialize, because AddExternalGainDependencyInfo passes it to
            // ExtGainAbortAndRestartDepInfo.
            m_useExtGainBtsMs = MeasConfig.UseExtGainBtsMs;

			//--------------------------------------------
			// 1. Sets common properties to base.DataDictionary via IDataDictionary.Add()
			// 2. Create specific parameters for monitor spectrum.
			//    Attached bound quantity to scpi commands. Also config value.
			// --------------------------------------------
			if(MeasConfig.SupportExternalMixing)
				DataDictionary.NonClippingList.Add("Span");
			// The direct cast throws if the entry is not a Hashtable. It must be read before
			// InitializeDataObjects, which looks up an entry of this table.
			m_platformDB = (Hashtable)ParentApplication.DataDictionary["PlatformDatabase"];
			// May return null; DoAutoCouple tolerates that.
			m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
			// Creates the state factories and binds the parameter fields that Initialize and
			// AddDependencyInfos subscribe to and reference.
			InitializeDataObjects();

			var phyFactory = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
		    // The direct cast to the concrete physics request factory throws if the service
		    // supplies another implementation.
		    var physicsFactory = (Agilent.Physics.PhysicsRequestFactory) phyFactory.SAPhysicsRequestFactory;
            // The rule is built once and reused on every setup to find the slowest detector.
            m_sweepTimeRule = new GPSA.Rules.SweepTimeRule(physicsFactory, Utils.DataSource.LocationType.LocationLocal, false);

			// ScpiName unique name, in valid name format for SCPI, used as base string for SCPI commands
			// numberOfDesiredResultsFetch arrays made available for ReadFetch commands
			// enableValidTraceCheck check for valid trace when ReadFetch is used.
			_measReadFetch = new MeasReadFetch(
				ScpiName, 4, true,
				UpdateMeasReadFetchData);

			// Data-dictionary keys saved and recalled by the result serializer. Each string has to
			// match a registered key exactly, so renaming a parameter means changing its entry
			// here.
			string[] saveRecallParameters =
				{
					"Center Frequency", "Center Frequency Step", "Center Frequency Step State", "Span",
					"YRefValue", "Mechanical Atten", "Electrical Atten State", "Electrical Atten", "MechanicalAttenStepEnum", "YScalePerDiv", 
					"Preselector Adjust", "Internal Preamp", "Internal Preamp Band", "YRefPosition", NameStrings.AutoScale,
					NameStrings.TraceTypeArray, NameStrings.TraceUpdateArray, NameStrings.TraceVisibleArray,
					NameStrings.DetectorAutoArray,
					NameStrings.DetectorArray, "Resolution Band Width", "Resolution Bandwidth Auto",
					"Video Bandwidth", "Video Bandwidth Auto", NameStrings.VbwRbwRatio, NameStrings.VbwRbwRatioAuto,
					NameStrings.SpanRbwRatio, NameStrings.SpanRbwRatioAuto, "Resolution Bandwidth Shape", 
					"Average Number", "Average State", "Average Mode",
					"TriggerSource", "Line Trigger Slope", "Line Trigger Delay", "Line Trigger Delay State",
					"External Array Trigger Level", "External Array Trigger Slope", "External Array Trigger Delay", "External Array Trigger Delay State",
					"RFBurst Trigger Level Abs", "RFBurst Trigger Level Rel", "RFBurst Trigger Level Type", "RFBurst Trigger Slope",
					"RFBurst Trigger Delay", "RFBurst Trigger Delay State",
					"Periodic Timer Period", "Periodic Timer Offset", "Periodic Timer Reset Offset Display", "Periodic Timer Sync Source", "Periodic Timer Trigger Delay", "Periodic Timer Trigger Delay State",
					"Protocol Event Delay", "Protocol Event Delay State",
					"Protocol ChanDetection Event Delay", "Protocol ChanDetection Event Delay State",
					"Protocol FrameAligned Event Delay", "Protocol FrameAligned Event Delay State",
					"Automatic Trigger Time", "Automatic Trigger Time State", "Trigger Holdoff", "Trigger Holdoff State",
					"Sweep Time", "Sweep Time Auto", "Sweep Points", "SourceState", "Input Port"
				};
			
			// Given SyncRoot, which is DisplaySyncRoot, so serializing locks the same object as
			// the display-trace updates.
			MonitorSpecMeasResultSerializer resultSerializer = new MonitorSpecMeasResultSerializer(
				SyncRoot, 
				saveRecallParameters,
			    (Keysight.SA.Data.DataDictionary)(object)DataDictionary,
				ParentApplication.ApplicationInfo.ScpiName, "MON");

			// Registered for disk files, so save and recall of this measurement go through the
			// serializer above.
			DataSerializers.Add(DataContainerType.DiskFiles, resultSerializer);

			// One holder per trace; ResultTraceHolders hands this same array out.
			m_resultTraceHolders = new DeltaTraceHolder[TRACE_NUM];
			for (int index = 0; index < TRACE_NUM; ++index)
			{
				m_resultTraceHolders[index] = new DeltaTraceHolder();
			}

			// Runs last: it subscribes to parameters bound in InitializeDataObjects, initializes
			// the marker handler and registers the dependency infos.
			Initialize();
		}
		#endregion

		/// <summary>
		/// For singal objects
		/// Static Method: Only do the clean-up when the instance is out of the scope
		/// call base.Dispose(bool)
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// Dispose may be called more than once; after the first pass it does nothing.
			if (m_disposed) return;
			
			if (disposing)
			{
				// Event handlers come off before the MAC object is disposed, so its callbacks no
				// longer reach this measurement.
				if (m_macMeas != null)
				{
					// de-register event handler
					m_macMeas.Newdata -= OnMacNewData;
					m_macMeas.Completed -= OnMacCompleted;
					m_macMeas.SyncTraceReady -= OnPreExecuteCompleted;
					// The stored wrapper instance is removed, since it was the instance added in
					// ConstructRelationWithMac.
					m_macMeas.ZeroSpanTraceReady -= m_MacZeroSpanTraceReadyEventHandler;
					m_macMeas.Dispose();
				}

				if (m_commonIQAcq != null)
                    m_commonIQAcq.Dispose();
			}

			// References are cleared even when called from a finalizer (disposing false), where
			// the managed objects are not touched.
			m_macMeas = null;
			m_commonIQAcq = null;

			base.Dispose(disposing);

			// The flag is set only after base cleanup has finished.
			m_disposed = true;
		}

		#region IMonitorSpectrumResultTrace Members

		/// <summary>
		/// Backed by a volatile field, so a read that skips SyncRoot still sees the latest write.
		/// It becomes true when a display trace is refreshed or a non-empty trace is cleared, and
		/// false when a MAC trace is too short or results are invalid.
		/// </summary>
		public bool ResultsUpdated
		{
			get { return m_resultsUpdated; }
			set { m_resultsUpdated = value; }
		}

		/// <summary>
		/// Get display trace, it supposed to be IDeltaTraceHolder[x], x is not determined yet.
		/// </summary>
		public IDeltaTraceHolder[] ResultTraceHolders
		{
			// Returns the internal holder array itself, not a copy, so the caller sees updates
			// made by UpdateAllDisplayTraces and ReleaseResources.
			get
			{
				IDeltaTraceHolder[] holders = m_resultTraceHolders;
				return holders;
			}
		}

	    /// <summary>
	    /// The same instance that Initialize registers under IZeroSpanTraceHolder.
	    /// </summary>
	    public IZeroSpanTraceHolder ZeroSpanTraceHolder
	    {
	        get { return m_zeroSpanTraceHolder; }
	    }

		/// <summary>
		/// Lock guarding the display buffers, trace parameters and holders. It is separate from
		/// DataObject.SyncRoot, which guards the parameters pushed to the MAC object.
		/// </summary>
		public object SyncRoot
		{
			get { return DisplaySyncRoot; }
		}

		/// <summary>
		/// Null until AddStateFactories has run during construction.
		/// </summary>
		public MonitorSpectrumMarkerDataHandler MarkerDataHandler
		{
			get { return m_markerDataHandler; }
		}

	    /// <summary>
	    /// The mode passed to the constructor, also given to the auto attenuation and auto ranging
	    /// setups.
	    /// </summary>
	    public MeasMode MeasurementMode
	    {
	        get{return m_measMode;}
	    }
		#endregion


		/// <summary>
		/// Define all the parameters, including SCPI command in SCPIExtender.
		/// For parameters only exist in derviced class.
		/// </summary>
		protected virtual void InitializeComponent()
		{
            m_traceArray = new SAListParameterArray<float>();
            m_markerPeakSearch = new ImmediateAction();
            m_markerFuncTypeArray = new EnumParameterArray();
			m_bandSpanArray = new FrequencyParameterArray();
            m_bandLeftArray = new FrequencyParameterArray();
            m_bandRightArray = new FrequencyParameterArray();
            m_numValidBucketArray = new IntParameterArray();
            m_markerFctnDispYArray = new DoubleParameterArray();
            m_fullSpan = new ImmediateAction();
            m_lastSpan = new ImmediateAction();
			m_clearTrace = new ImmediateAction();
			m_clearAllTraces = new ImmediateAction();
			m_clearAllTracesBak = new ImmediateAction();
			m_clearTraceImmediate = new ImmediateAction();

			//------------------------
			// Set Save/Recall for Generic Measurement Parameters
			//------------------------
			// for average
			_averageMode.SaveRecallType = SaveRecallType.Setting;
			ScpiExtender.SetScpiCommand(_averageMode, null);
			ScpiExtender.SetScpiQuery(_averageMode, null);

			_averageState.SaveRecallType = SaveRecallType.Setting;
			ScpiExtender.SetScpiCommand(_averageState, null);
			ScpiExtender.SetScpiQuery(_averageState, null);

			_averageNumber.SaveRecallType = SaveRecallType.Setting;
			ScpiExtender.SetScpiCommand(_averageNumber, null);
			ScpiExtender.SetScpiQuery(_averageNumber, null);
			_averageNumber.DisplayName = "Avg/Hold Number";
			
			_averageCounter.SaveRecallType = SaveRecallType.Result;
			ScpiExtender.SetScpiCommand(_averageCounter, null);
			ScpiExtender.SetScpiQuery(_averageCounter, null);

			// for sweep points
			_numSetPoints.SaveRecallType = SaveRecallType.Setting;
			ScpiExtender.SetScpiCommand(_numSetPoints, null);
			ScpiExtender.SetScpiQuery(_numSetPoints, null);

			_setPointCounter.SaveRecallType = SaveRecallType.Result;
			ScpiExtender.SetScpiCommand(_setPointCounter, null);
			ScpiExtender.SetScpiQuery(_setPointCounter, null);

			//------------------------
			// Set Save/Recall for Specific Measurement Parameters.
			//------------------------
            // for marker section
            m_markerPeakSearch.CallbackDelegate = null;
            m_markerPeakSearch.CustomerVisible = true;
            m_markerPeakSearch.DisabledErrorMessage = "";
            m_markerPeakSearch.IsArray = false;
            m_markerPeakSearch.MethodParameters = null;
            m_markerPeakSearch.ScpiParameters = null;

            // for marker function
            ScpiExtender.SetArrayScpiCommand(m_numValidBucketArray, null, false);
            ScpiExtender.SetArrayScpiQuery(m_numValidBucketArray, null, false);
            m_numValidBucketArray.CustomerVisible = true;
            m_numValidBucketArray.DefaultValue = 0;
            m_numValidBucketArray.DisabledErrorMessage = "";
            m_numValidBucketArray.MaximumValue = int.MaxValue;
            m_numValidBucketArray.MinimumValue = int.MinValue;
            m_numValidBucketArray.SaveRecallType = SaveRecallType.Setting;
            m_numValidBucketArray.Size = 0;
            ScpiExtender.SetArrayScpiCommand(m_markerFctnDispYArray, null, false);
            ScpiExtender.SetArrayScpiQuery(m_markerFctnDispYArray, null, false);
            m_markerFctnDispYArray.CustomerVisible = true;
            m_markerFctnDispYArray.DefaultValue = 0.0;
            m_markerFctnDispYArray.DisabledErrorMessage = "";
            m_markerFctnDispYArray.SaveRecallType = SaveRecallType.Setting;
            m_markerFctnDispYArray.Size = 0;

			m_fullSpan.CallbackDelegate = null;
            m_fullSpan.CustomerVisible = true;
            m_fullSpan.DisabledErrorMessage = "";
            m_fullSpan.IsArray = false;
            m_fullSpan.MethodParameters = null;
            m_fullSpan.ScpiParameters = null;

            m_lastSpan.CallbackDelegate = null;
            m_lastSpan.CustomerVisible = true;
            m_lastSpan.DisabledErrorMessage = "";
            m_lastSpan.IsArray = false;
            m_lastSpan.MethodParameters = null;
            m_lastSpan.ScpiParameters = null;

            m_clearTrace.CallbackDelegate = null;
            m_clearTrace.CustomerVisible = true;
            m_clearTrace.DisabledErrorMessage = "";
            m_clearTrace.IsArray = false;
            m_clearTrace.MethodParameters = null;
            m_clearTrace.ScpiParameters = null;

            m_clearAllTraces.CallbackDelegate = null;
            m_clearAllTraces.CustomerVisible = true;
            m_clearAllTraces.DisabledErrorMessage = "";
            m_clearAllTraces.IsArray = false;
            m_clearAllTraces.MethodParameters = null;
            m_clearAllTraces.ScpiParameters = null;

			m_clearAllTracesBak.CallbackDelegate = null;
		    m_clearAllTracesBak.CustomerVisible = true;
		    m_clearAllTracesBak.DisabledErrorMessage = "";
		    m_clearAllTracesBak.IsArray = false;
		    m_clearAllTracesBak.MethodParameters = null;
		    m_clearAllTracesBak.ScpiParameters = null;

			m_clearTraceImmediate.CallbackDelegate = null;
			m_clearTraceImmediate.CustomerVisible = true;
			m_clearTraceImmediate.DisabledErrorMessage = "";
			m_clearTraceImmediate.IsArray = false;
			m_clearTraceImmediate.MethodParameters = null;
			m_clearTraceImmediate.ScpiParameters = null;
		}

        /// <summary>
        /// INitializes the data object
        /// </summary>
			protected virtual void InitializeDataObjects()
			{
		    // The factories added here create the parameters read by key for the rest of this
		    // method, so this block must come first; the manager is disposed when the block ends.
		    using (var factoryManager = new StateFactoryManager(DataDictionary, ScpiExtender))
		    {
		        AddStateFactories(factoryManager);
		    }

            // ---------------------------------------
            // General Parameters
            // ---------------------------------------

            m_centerFrequency = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");

            // The step parameters are only bound when UseCFStep is set; otherwise both fields stay
            // null, and DoAutoCouple checks the auto flag for null.
            if ( MeasConfig.UseCFStep )
            {
                m_centerFreqStep = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency Step");
                m_centerFreqStepAuto = DataDictionary.SafeGet<IBooleanParameter>("Center Frequency Step State");
            }

			// The 'as' lookups below yield null silently when an entry has another type; such a
			// null only shows up later, when Initialize subscribes to the parameter or setup reads
			// it.
			m_span = DataDictionary.SafeGet<IFrequencyParameter>("Span");
            m_yRefValue = DataDictionary[ "YRefValue" ] as IAmplitudeParameter;
            m_yScalePerDiv = DataDictionary[ "YScalePerDiv" ] as IRelativeAmplitudeParameter;
		    m_internalPreampOnOff = DataDictionary[ "Internal Preamp" ] as IBooleanParameter;
            m_internalPreampBand = DataDictionary[ "Internal Preamp Band" ] as IEnumParameter;
            m_yRefPosition = DataDictionary[ "YRefPosition" ] as IEnumParameter;
            m_autoScaling = DataDictionary[ NameStrings.AutoScale ] as IBooleanParameter;
            m_preSelectorAdjust = DataDictionary[ "Preselector Adjust" ] as IFrequencyParameter;
            // Both the default and the current value are forced off, so restoring defaults keeps
            // mechanical atten auto off for this measurement.
            DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").DefaultValue = false;
            DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").Value = false;

			// Front-end gain dependencies, including the abort-and-restart one tied to this
			// measurement, are added only when the hardware reports front-end gain.
			if (IoUtils.FeGainAvailable())
			{
				FeGainStateFactory.AddFeGainDepInfo(_dataDictionary, base.DependencyResolver);
				FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(_dataDictionary, base.DependencyResolver, this);
			}

		    // Trace selection, type, update and visibility arrays come from the trace/detector
		    // state factory; each holds TRACE_NUM entries used by index in this class.
		    m_selectedTrace = DataDictionary[ NameStrings.SelectedTrace ] as IIntParameter;
            m_traceTypeArray = DataDictionary[ NameStrings.TraceTypeArray ] as IEnumParameterArray;
            m_traceUpdateArray = DataDictionary[ NameStrings.TraceUpdateArray ] as IBooleanParameterArray;
            m_traceVisibleArray = DataDictionary[ NameStrings.TraceVisibleArray ] as IBooleanParameterArray;
            m_detectorAuto = DataDictionary[ "Detector Auto" ] as IBooleanParameter;
            m_detector = DataDictionary["Detector"]as IEnumParameter;
            m_resBW = DataDictionary[ "Resolution Band Width" ] as IFrequencyParameter;
            m_resBwAuto = DataDictionary[ "Resolution Bandwidth Auto" ] as IBooleanParameter;
            m_videoBW = DataDictionary[ "Video Bandwidth" ] as IFrequencyParameter;
            m_videoBwAuto = DataDictionary[ "Video Bandwidth Auto" ] as IBooleanParameter;
            m_vBwRbwRatio = DataDictionary[ NameStrings.VbwRbwRatio ] as IDoubleParameter;
            m_vBwRbwAuto = DataDictionary[ NameStrings.VbwRbwRatioAuto ] as IBooleanParameter;
            m_spanRbw = DataDictionary[ NameStrings.SpanRbwRatio ] as IIntParameter;
            m_spanRbwAuto = DataDictionary[ NameStrings.SpanRbwRatioAuto ] as IBooleanParameter;
            m_resBwType = DataDictionary[ "Resolution Bandwidth Shape" ] as IEnumParameter;
            m_sweepTime = DataDictionary[ "Sweep Time" ] as ITimeParameter;
            m_sweepTimeAuto = DataDictionary[ "Sweep Time Auto" ] as IBooleanParameter;
            m_sweepPoints = DataDictionary[ "Sweep Points" ] as IIntParameter;
            // Sweep type parameter; SetParametersToMac writes the chosen sweep type into it on
            // every setup.
            m_sweepTypeUI = DataDictionary["MeasSweepTypeUI"] as IEnumParameter;

            // Optional parameter. When it is absent the field stays null, and both Initialize and
            // SetParametersToMac skip it.
            if (DataDictionary.Contains("Freq Conversion Type"))
            {
                m_freqConversion = DataDictionary.SafeGet<IEnumParameter>("Freq Conversion Type");
            }

            // Optional too; a null field means no LO mode is pushed to the MAC object.
            if (DataDictionary.Contains("Phase Noise Opt"))
                m_phaseNoiseOption = DataDictionary.SafeGet<IEnumParameter>("Phase Noise Opt");

            // for gate
            m_gateState = DicUtil.SafeBind((IDictionary)DataDictionary, "GateState", typeof(IBooleanParameter)) as IBooleanParameter;
            // Gate method is fetched with SafeGet, while the other gate parameters go through
            // DicUtil.SafeBind with an explicit type.
            m_gateMethod = DataDictionary.SafeGet<IEnumParameter>("GateMethod");
            m_gateView = DicUtil.SafeBind((IDictionary)DataDictionary, "GateView", typeof(IBooleanParameter)) as IBooleanParameter;
            m_gateSweepTime = DicUtil.SafeBind((IDictionary)DataDictionary, "GateViewSweepTime", typeof(ITimeParameter)) as ITimeParameter;
            m_gateDelay = DicUtil.SafeBind((IDictionary)DataDictionary, "GateDelay", typeof(ITimeParameter)) as ITimeParameter;
            m_gateLength = DicUtil.SafeBind((IDictionary)DataDictionary, "GateLength", typeof(ITimeParameter)) as ITimeParameter;
            m_gateSource = DicUtil.SafeBind((IDictionary)DataDictionary, "GateSource", typeof(IEnumParameter)) as IEnumParameter;
            m_gateControl = DicUtil.SafeBind((IDictionary)DataDictionary, "GateControl", typeof(IEnumParameter)) as IEnumParameter;
            m_gatePolarity = DicUtil.SafeBind((IDictionary)DataDictionary, "GatePolarity", typeof(IEnumParameter)) as IEnumParameter;

            // Null when "NoiseCorrections" is not registered; AddDependencyInfos then leaves the
            // noise correction dependency out of the restart list.
            m_noiseFloorExtension = DataDictionary.SafeGetIfExists<IOnOffParameter>("NoiseCorrections");

            // The indexer result is used without a null check, so this key has to exist once the
            // gate factory has run.
            ITimeParameter gateFrameSyncHoldoff = _dataDictionary["GateFrameSyncHoldoff"] as ITimeParameter;
            // Both default and value are set, so restoring defaults keeps this holdoff;
            // SetParametersToZeroSpan sends it to the MAC object only while
            // "GateFrameSyncHoldoffState" is on.
            gateFrameSyncHoldoff.DefaultValue = 0.004;
            gateFrameSyncHoldoff.Value = 0.004;

            var rbwGaussianNoiseBwFactors = (Hashtable)m_platformDB["RbwGaussianNoiseBwFactor"];
            // ---------------------------------------
			
			// for average
			_averageState.DefaultValue = false;
			// InitializeComponent removed the SCPI bindings of the averaging parameters; from here
			// they are bound again to the MONitor-specific commands.
			_averageState.SaveRecallType = SaveRecallType.Setting;
			ScpiExtender.SetScpiCommand(_averageState, "[:SENSe]:MONitor:AVERage[:STATe]");
			ScpiExtender.SetScpiQuery(_averageState, "[:SENSe]:MONitor:AVERage[:STATe]");

		    // Display format for the running average counter.
		    _averageCounter.FormatString = "{0:A4}";

			// The averaging count is limited to 1..1000 with a default of 10 and saved as a
			// setting.
			_averageNumber.DisplayName = "Avg/Hold Number";
			_averageNumber.FormatString = "{0:G}";
			_averageNumber.DefaultValue = 10;
			_averageNumber.MinValue = 1;
			_averageNumber.MaxValue = 1000;
			_averageNumber.SaveRecallType = SaveRecallType.Setting;
			ScpiExtender.SetScpiCommand(_averageNumber, "[:SENSe]:MONitor:AVERage:COUNt");
			ScpiExtender.SetScpiQuery(_averageNumber, "[:SENSe]:MONitor:AVERage:COUNt");
            // Averaging starts out in exponential mode.
            _averageMode.DefaultValue = ExpRepeatParameter.ExpRepeat.Exponential;
            _averageMode.SaveRecallType = SaveRecallType.Setting;
			ScpiExtender.SetScpiCommand(_averageMode, "[:SENSe]:MONitor:AVERage:TCONtrol");
			ScpiExtender.SetScpiQuery(_averageMode, "[:SENSe]:MONitor:AVERage:TCONtrol");

		    // for span
            m_fullSpan.CallbackDelegate = new Action(FullSpan);
			// Full-span and previous-span actions go to FullSpan and LastSpan, which set the span
			// parameter and leave the rest to the dependency resolver.
			ScpiExtender.SetImmediateActionCommand(m_fullSpan, "[:SENSe]:MONitor:FREQuency:SPAN:FULL");
            m_lastSpan.CallbackDelegate = new Action(LastSpan);
			ScpiExtender.SetImmediateActionCommand(m_lastSpan, "[:SENSe]:MONitor:FREQuency:SPAN:PREVious");

			// for markers
			IDoubleParameterArray xArray = DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue");
			// Marker X, band span, right and left value arrays; the loop below indexes the first
			// twelve entries of each.
			IDoubleParameterArray bwArray = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.MarkerBandSpan);
			IDoubleParameterArray rArray = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.MarkerBandRight);
			IDoubleParameterArray lArray = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.MarkerBandLeft);

			// One provider instance per role is shared by all markers. The X providers take the
			// span parameter, and the width and X RPG providers also take sweep points, so marker
			// step sizes are tied to those parameters.
			var xStepProvider = new BriroDor.Measurements.MarkerDepInfos.MarkerXStepProvider(m_span);
			var xRpgProvider = new BriroDor.Measurements.MarkerDepInfos.MarkerXRpgProvider(m_span, m_sweepPoints);
			var widthStepProvider = new MarkerWidthStepProvider(m_span, m_sweepPoints);
			var widthRpgProvider = new MarkerWidthRpgProvider(m_span, m_sweepPoints);

			// Same count as the numberOfMarkers used in AddStateFactories to size the marker
			// parameters; the two have to change together.
			const int numOfMarkers = 12;
			for (int index = 0; index < numOfMarkers; ++index)
			{
				var xValue = xArray[index];
				var bwValue = bwArray[index];
				var rValue = rArray[index];
				var lValue = lArray[index];
		
				// Marker X values are shown with this format and a "Hz" suffix.
				xValue.FormatString = "{0:A13}Hz";
				xValue.StepProvider = xStepProvider;
				xValue.RpgProvider = xRpgProvider;
				
				bwValue.StepProvider = widthStepProvider;
				bwValue.RpgProvider = widthRpgProvider;
				
				rValue.StepProvider = widthStepProvider;
				rValue.RpgProvider = widthRpgProvider;

				lValue.StepProvider = widthStepProvider;
				lValue.RpgProvider = widthRpgProvider;
		
			}

			// for peak search action
			m_markerPeakSearch.IsArray = true;
		    // The action is an array action, so the SCPI marker suffix reaches
		    // MarkerPeakSearch(int) as its argument.
		    m_markerPeakSearch.CallbackDelegate = new Action<int>(MarkerPeakSearch);
			// The format call builds ":CALCulate:MONitor:MARKer<12>:MAXimum", so the suffix range
			// comes from numOfMarkers.
			ScpiExtender.SetImmediateActionCommand(m_markerPeakSearch, string.Format(":CALCulate:MONitor:MARKer<{0}>:MAXimum", numOfMarkers.ToString()));
			DataDictionary.Add("PeakSearchAction", m_markerPeakSearch);

            // for state and button pressed
            m_markerAOff = new ImmediateAction();
            // Binding a delegate to the handler's method needs m_markerDataHandler to exist, which
            // AddStateFactories ensured in the using block above.
            m_markerAOff.CallbackDelegate = new Action(m_markerDataHandler.MarkerAllOff);
			ScpiExtender.SetImmediateActionCommand(m_markerAOff, ":CALCulate:MONitor:MARKer<>:AOFF");
			DataDictionary.Add("AllOffAction", m_markerAOff);
			
			// for clear trace
			m_traceArray.SaveRecallType = SaveRecallType.NoSave;
			// Result trace parameter with one entry per trace; entry n-1 holds the dBm values of
			// trace n as displayed and as returned by read/fetch.
			m_traceArray.Key = "ResultTraceArray";
			m_traceArray.Size = TRACE_NUM;
			
			m_traceArray.SaveRecallType = SaveRecallType.NoSave;

			// The deprecated clear command accepts trace suffixes up to 6 in SCPI, but ClearTrace
			// posts "Invalid trace number" for anything above TRACE_NUM.
			const int traceVoidNumber = 6;
			m_clearTrace.IsArray = true;
            m_clearTrace.CallbackDelegate = new Action<int>(ClearTrace);
			ScpiExtender.SetImmediateActionCommand(m_clearTrace, ":DISPlay:MONitor:VIEW1:WINDow1:TRACe<" + traceVoidNumber + ">:CLEar");
			DataDictionary.Add(NameStrings.ClearTraceAction, m_clearTrace);

			// Optional enum argument that defaults to Trace1. ClearTrace(ClearTraceNum) casts it
			// to int and uses that as the 1-based trace number.
			m_clearTraceImmediate.CallbackDelegate = new Action<ClearTraceNum>(ClearTrace);
			EnumDataElement enumDetector = new EnumDataElement(ClearTraceNum.Trace1);
			Keysight.Ccl.Api.UI.Scpi.EnumParameter enumParameter = new Keysight.Ccl.Api.UI.Scpi.EnumParameter(enumDetector);
			enumParameter.IsOptional = true;
			m_clearTraceImmediate.MethodParameters = new DataElement[] { enumDetector };
			m_clearTraceImmediate.ScpiParameters = new ScpiParameter[] { enumParameter };
			ScpiExtender.SetImmediateActionCommand(m_clearTraceImmediate, ":TRACe<>:MONitor:CLEar");

		    // Both clear-all SCPI forms run ClearAllTraces, but only this action is registered in
		    // the data dictionary under ClearAllTracesAction.
		    m_clearAllTraces.CallbackDelegate = new Action(ClearAllTraces);
			ScpiExtender.SetImmediateActionCommand(m_clearAllTraces, ":TRACe<>:MONitor:CLEar:ALL");

			m_clearAllTracesBak.CallbackDelegate = new Action(ClearAllTraces);
			ScpiExtender.SetImmediateActionCommand(m_clearAllTracesBak, ":DISPlay:MONitor:VIEW1:WINDow1:TRACe<>:CLEar:ALL");
			DataDictionary.Add(NameStrings.ClearAllTracesAction, m_clearAllTraces);

			// for marker function
			m_numValidBucketArray.Key = NameStrings.NumValidBucket;
			m_numValidBucketArray.Size = TRACE_NUM;
			m_numValidBucketArray.SaveRecallType = SaveRecallType.NoSave;

            // These four parameters get abort-and-restart handlers in Initialize without null
            // checks, so their keys must resolve.
            m_refOscSrc = DataDictionary["Reference Oscillator"] as IEnumParameter;
            m_refFreq = DataDictionary["Ext. FreqRef"] as IFrequencyParameter;
            m_rfSignalInput = DataDictionary["RF Signal Input"] as IEnumParameter;
            m_inputCoupling = DataDictionary["Input Coupling"] as IEnumParameter;


		    // Auto-attenuation enforcement flag, cleared after each auto pass in OnSetup.
		    m_enforceAutoAtten = DataDictionary["_EnforceAutoAtten"] as IBooleanParameter;
		    // Peak-to-mean ratio passed to the auto attenuator's setup.
		    m_peakToMeanRatio = DataDictionary["Peak To Mean Ratio For Standard"] as IRelativeAmplitudeParameter;

            // Binds the external gain fields that GetExtGainValue reads.
            GetReferenceOfExtGains();

		    m_optAttenMinClip = DataDictionary["Optimize Mechanical Atten Range"] as IEnumParameter;
		    // Set in ConstructRelationWithMac according to the auto-ranging features found.
		    m_isAutoRangingEnabled = DataDictionary.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled");
            m_autoCalcElecAtten = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue");
            m_mechAtten = DataDictionary["Mechanical Atten"] as IRelativeAmplitudeParameter;
            m_autoCalcMechAtten = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue");
            // Read in OnSetup to choose between auto attenuation, auto power ranging or neither.
            m_FeGainMode = DataDictionary["FrontEnd Gain Mode"] as IEnumParameter;
            // Shared peak-power value that both auto operations write and the trigger setup reads.
            m_peakPowerHolder = DataDictionary.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");
        }

        /// <summary>
        /// Adds default state factories
        /// </summary>
        /// <param name="manager"></param>
		protected virtual void AddStateFactories(StateFactoryManager manager)
		{
		    // Product family and stepped-bucket support decide below whether the measurement setup
		    // factory is added.
		    var sysApp = InstrumentServiceProvider.GetService<ISystemApplication>();
            // Virtual so derived measurements can supply their own frequency/span factory.
            AddMonitorSpecFreqSpanParamStateFactory(manager);
            manager.Add(new MonitorSpecAmptdYScaleParamStateFactory(),true);
            // Same condition that AddDependencyInfos uses for MonitorSpecFreqConversionDepInfo;
            // the two checks have to change together.
            if (sysApp.ProductFamily == Keysight.SA.InstConfInterfaces.ProductFamilyEnum.HWAFamily && !IoUtils.IsSteppedBucketsAvailable)
            {
                manager.Add(new MonitorSpecMeasSetupParamStateFactory(DataDictionary), true);
            }
			manager.Add(new PreselectorParamStateFactory(DataDictionary), true);
            // Preselector events are wired right after the preselector factory has created its
            // parameters.
            _preselectorEvents = new PreselectorParamEvents(DataDictionary, EventsManager);
		    manager.Add(new AttenParamFactory(DataDictionary), true);

            manager.Add(new MonitorSpecTraceDetectorParamStateFactory(), true);
            manager.Add(new DetectorParamFactory(ScpiName, null), true);
			// Kept in a local so SetStepRpgProviders can be called on it once the bandwidth
			// factory has also been added.
			var sweptCommonParamFactory = new SweptCommonParamFactory(DataDictionary, ScpiName);
			manager.Add(sweptCommonParamFactory, true);
			
            manager.Add(new MonitorSpecBandwidthParamStateFactory(DataDictionary), true);
            // Called only after the bandwidth factory is in the manager.
            sweptCommonParamFactory.SetStepRpgProviders(DataDictionary);
            manager.Add(new MonitorSpecSweepControlParamStateFactory(DataDictionary), true);
            // The gate factory receives the "Sweep Points" parameter, so the sweep control factory
            // has to be added first; with 'as', a missing entry would be passed as null.
            manager.Add(new GateParamFactory(DataDictionary, ScpiName, false, DataDictionary.SafeGet("Sweep Points") as IIntParameter, true, true, false, true), true);
            m_gateParamEvents = new GateParamEvents(DataDictionary, EventsManager);
            // WLAN mode builds the microwave path factory with different flags; all other modes
            // use the default constructor.
            if (m_measMode == MeasMode.WLAN)
            {
                manager.Add(new MicrowavePathStateFactory(DataDictionary, false, true, true), true);
            }
            else
            {
                manager.Add(new MicrowavePathStateFactory(DataDictionary),true);
            }
            // Virtual hook; the default version adds the trigger factory and its event wiring.
            CreateTriggerParams(manager);

		    // Runs after the trigger parameters exist, because it changes how trigger sources are
		    // offered in the data dictionary.
		    SetSupportedTriggerSource();

            // Create marker parameters
            const int numberOfMarkers = 12;
            
            // The handler and its marker state factory share the marker count; the handler is
            // later registered as ICommonMarkerDataHandler.
            m_markerDataHandler = new MonitorSpectrumMarkerDataHandler(numberOfMarkers, DataDictionary);
            manager.Add(new MonitorSpectrumMarkerStateFactory(numberOfMarkers, m_markerDataHandler), true);
			manager.Add(new DiagAcqParamFactory(DataDictionary, ScpiName, null), true);

			// Front-end gain parameters are always created, while their dependency infos are added
			// only when the hardware has front-end gain.
			manager.Add(new FeGainStateFactory(DataDictionary), true);
        }

        /// <summary>
        /// Default frequency/span factory; derived classes override this to change span behavior.
        /// </summary>
        protected virtual void AddMonitorSpecFreqSpanParamStateFactory(StateFactoryManager manager)
        {
            manager.Add(new MonitorSpecFreqSpanParamStateFactory(DataDictionary, ParentApplication, false,null), true);
        }

        protected virtual void CreateTriggerParams(StateFactoryManager manager)
        {
            // The trigger factory is told whether baseband IQ is supported, which changes the
            // trigger parameters it creates.
            TriggerParamFactory tfactory = new TriggerParamFactory(true,DataDictionary,ScpiName,MeasConfig.SupportBBIQ);
            manager.Add(tfactory, true);
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
        }


		/// <summary>
		/// Overridden in the derived class to initalize measurement
		/// Add custom dependency resolvers, create MAC, and other
		/// custom initializations.
		/// </summary>
		protected override void Initialize()
		{
			// Base initialization runs first, before the display title and views are set up here.
			base.Initialize();

		    // Title text with no SCPI title command.
		    _viewAdapter.InitializeDisplayTitle("Monitor Spectrum", MeasurementViewAdapter.DisplayTitleScpi.NoTitle);

            // note: this should match the names given in MonitorSpecMeasSetupParamStateFactory.Initialize()
            ViewAdapter.Add("Normal", new IntParameter { Key = "Normal", MinValue = 1, MaxValue = 1, DefaultValue = 1, Value = 1, SaveRecallType = SaveRecallType.NoSave});

			//Initialize our data handler
			m_markerDataHandler.Initialize();

			// Diagnostic acquisition changes go to the MAC object's data source and then restart
			// the measurement.
			m_diagDataAcqEventHandlers = new DiagAcqParamEventHandlers(DataDictionary, ScpiName);
			m_diagDataAcqEventHandlers.UpdateDiagAcqData += DiagDataAcqParamGroup_UpdateDiagAcqData;

			//---------------
			// EventHandlers
			//---------------
			EventHandler eventAbortAndRestart = new EventHandler(EventHandle_AbortAndRestart);

            // electrical attenuator
		    IEnumParameter<RadioDevice> radioDevice = DataDictionary[ "Radio Device" ] as IEnumParameter<RadioDevice>;
		    // Optional parameter; the restart handler is attached only when it exists with this
		    // type.
		    if (radioDevice != null)
            {
                radioDevice.ValueChanged += eventAbortAndRestart;
            }
            // Hooked on DataTouched rather than ValueChanged, so touching the parameter also
            // enforces auto attenuation and restarts when the value does not change.
            if (m_optAttenMinClip != null)
            {
                m_optAttenMinClip.DataTouched += OptAttenMinClip_DataTouched;
            }
			// Preamp settings
			m_internalPreampOnOff.ValueChanged += eventAbortAndRestart;
			// Changes to the preamp band, preselector, frequency conversion and phase noise option
			// all abort and restart the sweep through the same shared handler.
			m_internalPreampBand.ValueChanged += eventAbortAndRestart;
			// Preselector changes
			m_preSelectorAdjust.ValueChanged += eventAbortAndRestart;
            if (m_freqConversion != null)
			    m_freqConversion.ValueChanged += eventAbortAndRestart;
            if (m_phaseNoiseOption != null)
                m_phaseNoiseOption.ValueChanged += eventAbortAndRestart;

			// Trace update event
			EventHandler eventTraceUpdateChanged = new EventHandler(OnTraceUpdateChanged);
			// Every trace-update flag gets the handler; it restarts only when a trace is switched
			// on.
			for (int i = 0; i < TRACE_NUM; ++i)
			{
				m_traceUpdateArray[i].ValueChanged += eventTraceUpdateChanged;
			}

			// When auto-attenuation related parameters change, trigger a restart (to trigger autoattenuation)
			AttenParamFactory.RestartAttenParameterValueChanged += eventAbortAndRestart;
            // Lets the attenuation factory attach its own handlers to this measurement.
            AttenParamFactory.InitializeEvents(this);

		    // Input, coupling and reference oscillator changes all restart the sweep.
		    m_rfSignalInput.ValueChanged += eventAbortAndRestart;
            m_inputCoupling.ValueChanged += eventAbortAndRestart;
            m_refOscSrc.ValueChanged += eventAbortAndRestart;
            m_refFreq.ValueChanged += eventAbortAndRestart;

			// -------------------
            // Create Dependencies
            // -------------------
            // frequency span initiator start
            SubscribeToFrequencyChangeEvents(m_centerFrequency, m_span);
            // Dependency tracing is turned off for this resolver.
            DependencyResolver.TracingOff();
            // The resolver locks the same object as OnSetup and SetParametersToMac, so resolving
            // dependencies and pushing parameters never overlap.
            DependencyResolver.StateLock = DataObject.SyncRoot;
            // All dependency infos must be added before Init is called on the resolver.
            AddDependencyInfos();
			DependencyResolver.Init();

            // Store additional interface implementations (as of today, meaning that you can query the interface)
			InterfaceDictionary.Add(typeof(IMonitorSpectrumResultTrace), this);
			// Lets other components query the marker handler and the zero-span holder by interface
			// from this measurement.
			InterfaceDictionary.Add(typeof (ICommonMarkerDataHandler), m_markerDataHandler);
            InterfaceDictionary.Add(typeof (IZeroSpanTraceHolder), m_zeroSpanTraceHolder);
		}

        protected virtual void SetMeasConfigTable()
        {
            // Writes into the dictionary's MeasConfig entry; the constructor calls this before
            // reading UseExtGainBtsMs and before InitializeDataObjects reads UseCFStep.
            Xsa.Measurement.Core.MeasConfig measConfig = DataDictionary.SafeGet<Xsa.Measurement.Core.MeasConfig>("MeasConfig");
            measConfig.UseExtGainBtsMs = true;
            measConfig.UseCFStep = true;
        }

        /// <summary>
        /// Instantiates the dependencies, and adds them to the dependency resolver
        /// </summary>
        protected virtual void AddDependencyInfos()
        {
            
            // Recall handling is registered first in the resolver.
            DependencyResolver.Add(new RecallEventDepInfo(DataDictionary));
            // Virtual hook adding the external gain dependencies and their abort-and-restart link.
            AddExternalGainDependencyInfo();
            DependencyResolver.Add(new CenterFreqDepInfo(DataDictionary));

            // Extra center frequency limits apply only when IFIO is used as RFIO.
            if (IoUtils.IsIfioAsRfio)
            {
                CenterFrequencyRestrictDepFactory.AddCfRelatedDependInfo(_dependencyResolver, DataDictionary);
            }

			DependencyResolver.Add(new SpanDepInfo(DataDictionary));
			
            // For spanRbwRatio
            DependencyResolver.Add(new SpanRbwRatioDepInfo(m_spanRbw, m_spanRbwAuto));
            // Span/RBW ratio dependencies are added before RbwDepInfo, which takes the ratio and
            // its auto flag as inputs.
            DependencyResolver.Add(new SpanRbwRatioAutoDepInfo(m_spanRbw, m_spanRbwAuto));

			// For VBW/RBW ratio			
			DependencyResolver.Add(new VbwRbwRatioDepInfo(m_vBwRbwRatio, m_vBwRbwAuto));
			DependencyResolver.Add(new VbwRbwRatioAutoDepInfo(m_vBwRbwRatio, m_vBwRbwAuto));

			// For rbw and vbw.
			DependencyResolver.Add(new RbwAutoDepInfo(m_resBwAuto));
			DependencyResolver.Add(new VbwAutoDepInfo(m_videoBwAuto));
            // RBW is derived from span, span/RBW ratio, VBW/RBW ratio and the auto flag; VBW then
            // follows RBW and the VBW/RBW ratio.
            DependencyResolver.Add(new RbwDepInfo(m_resBW, m_videoBW, m_span, m_spanRbw, m_vBwRbwRatio, m_resBwAuto, false, 0));
            DependencyResolver.Add(new VbwDepInfo(m_videoBW, m_vBwRbwRatio, m_resBW, m_videoBwAuto));
			
			// For Sweep points.
			DependencyResolver.Add(new SweepPointsDepInfo(m_sweepPoints));

			DependencyResolver.Add(new SweepTimeAutoDepInfo(m_sweepTimeAuto));
		    // The sweep time dependency takes every parameter that affects sweep time plus the
		    // array of dependency-info types it is given. The detector entry in that list is the
		    // Monitor-specific detector array dependency registered further down.
		    DependencyResolver.Add(new MonitorSpecSweepTimeDepInfo(this, m_sweepTime, m_sweepTimeAuto, 
                m_centerFrequency, m_span, m_resBW, m_resBwType, m_videoBW, m_sweepPoints, 
                 DataDictionary.SafeGet<IEnumParameterArray>(NameStrings.DetectorArray), null,
                 DataDictionary.SafeGet<IBooleanParameter>("GateState"),DataDictionary.SafeGet<ITimeParameter>("CompensatedGateDelay"),
                 DataDictionary.SafeGet<IEnumParameter>("GateControl"), null,
                new[] { typeof(RbwDepInfo), typeof(CenterFreqDepInfo), typeof(SpanDepInfo), typeof(VbwDepInfo), typeof(SweepPointsDepInfo)
                        , typeof(SweepTimeAutoDepInfo), typeof(MonitorSpecDetectorArrayDepInfo)
                        , typeof(GateStateDepInfo), typeof(CompensatedGateDelayDepInfo), typeof(GateControlDepInfo) }, null,
                DataDictionary.SafeGet<IEnumParameter>("MeasSweepTypeUI")));


			// Trace update must be executed before trae type...because this method will restart when touching update.
			DependencyResolver.Add(new PureSuperiorArrayDepInfo(DataDictionary, NameStrings.TraceUpdateArray));
			// Trace type comes after trace update in the resolver, as the comment above requires.
			DependencyResolver.Add(new MonitorSpecTraceTypeArrayDepInfo(DataDictionary));

			DependencyResolver.Add(new MonitorSpecAverageStateDepInfo(DataDictionary));
            var sysApp = InstrumentServiceProvider.GetService<ISystemApplication>();
            // Same product-family and stepped-bucket condition as in AddStateFactories.
            if (sysApp.ProductFamily == Keysight.SA.InstConfInterfaces.ProductFamilyEnum.HWAFamily && !IoUtils.IsSteppedBucketsAvailable)
            {
                DependencyResolver.Add(new MonitorSpecFreqConversionDepInfo(this));
            }

			// Monitor-specific detector and detector auto dependencies, both for the arrays and
			// for the single parameters.
			DependencyResolver.Add(new MonitorSpecDetectorArrayDepInfo(DataDictionary));
			DependencyResolver.Add(new MonitorSpecDetectorAutoArrayDepInfo(DataDictionary));
			DependencyResolver.Add(new MonitorSpecDetectorDepInfo(DataDictionary));
			DependencyResolver.Add(new MonitorSpecDetectorAutoDepInfo(DataDictionary));
            // Input port and signal ID parameters, which SetParametersToMac combines into
            // SignalIdActive.
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "RF Signal Input", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "SigID", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "SigIDMode", false));
			// Y reference value and scale per division depend on the auto scaling flag, which
			// OnProcessResults uses to call AutoScaling.
			DependencyResolver.Add(new RefValueDepInfo(m_yRefValue, m_autoScaling));
			DependencyResolver.Add(new ScaleDivDepInfo(m_yScalePerDiv, m_autoScaling));
			DependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));
			DependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));
            // Attenuation dependencies are tied to center frequency, span and internal preamp,
            // with the dependency types each group refers to.
            AttenParamFactory.AddAttenDepInfos(DataDictionary, DependencyResolver, 
                DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency"), m_span, DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp"),
                new[] { typeof(CenterFreqDepInfo), typeof(SpanDepInfo), typeof(InternalPreampOnOffDepInfo) },
                new[] { typeof(CenterFreqDepInfo), typeof(SpanDepInfo), typeof(ElecAttenOnDepInfo) }, null);
            // Attenuation changes that must restart this measurement.
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, DependencyResolver, this, false);
			DependencyResolver.Add(new RefOscDepInfo(DataDictionary));
            DependencyResolver.Add(new ExtFreqRefDepInfo(DataDictionary));
            // Band-zero dependency driven by span, center frequency and span changes.
            DependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary, m_span, new[] { typeof(CenterFreqDepInfo), typeof(SpanDepInfo) }));
            // Tracks _dirtyMarker, which OnSetup reads to decide whether to re-seed the trace
            // buffers.
            DependencyResolver.Add(new DirtyFlagDepInfo(_dirtyMarker));

			// Marker Sections
            DependencyResolver.Add(new PureSuperiorArrayDepInfo(DataDictionary, "MarkerState"));
			// The marker trace enum and integer trace arrays are linked both ways.
			DependencyResolver.Add(new MarkerCommonTraceArrayDepInfo(
				DataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum"),
				DataDictionary.SafeGet<IIntParameterArray>(NameStrings.MarkerIntTraceArray)));
            DependencyResolver.Add(new MonitorSpecTraceArrayDepInfo(
				DataDictionary.SafeGet<IIntParameterArray>(NameStrings.MarkerIntTraceArray),
				DataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum")));

			DependencyResolver.Add(new PureSuperiorArrayDepInfo(DataDictionary, NameStrings.MarkerFunctionType));

			// Microwave Path
			var actionTypes = new[]
			                  	{
			                  		typeof (InternalPreampOnOffDepInfo),
			                  		typeof (InternalPreampBandDepInfo),
			                  		typeof (CenterFreqDepInfo),
			                  		typeof (SpanDepInfo)
			                  	};

            // Adds MAC-specific microwave path dependencies, including low-band switch bypass,
            // which reacts to preamp, center frequency and span changes.
            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true, true,
                    new LowBandSwitchBypassCFSpanDepInfo(DataDictionary, actionTypes));

			// Gate
			// restart conditions list

			var depTypes = new[]
			               	{
			               		typeof (SpanDepInfo).Name,
			               		typeof (CenterFreqDepInfo).Name,
			               		typeof (SweepPointsDepInfo).Name,
			               		typeof (SweepTimeDepInfo).Name,
			               		typeof (DetectorDepInfo).Name,
			               		typeof (VbwDepInfo).Name,
			               		typeof (RbwDepInfo).Name,
			               		typeof (GateMethodDepInfo).Name,
			               		typeof (GateControlDepInfo).Name,
			               		typeof (GateDelayDepInfo).Name,
			               		typeof (GateLengthDepInfo).Name,
			               		typeof (GateHoldoffAutoDepInfo).Name
			               	};

            // The names collected in depTypes above feed MonitorSpecGateHoldoffDepInfo further
            // down.
            DependencyResolver.Add(new GateStateDepInfo(DataDictionary));
            DependencyResolver.Add(new GateViewDepInfo(DataDictionary));
            DependencyResolver.Add(new GateViewSweepTimeDepInfo(DataDictionary));
            DependencyResolver.Add(new GateViewStartTimeDepInfo(DataDictionary));
            DependencyResolver.Add(new GateDelayDepInfo(DataDictionary));
            DependencyResolver.Add(new GateLengthDepInfo(DataDictionary));
            DependencyResolver.Add(new GateSourceDepInfo(DataDictionary));
            DependencyResolver.Add(new SOAppsGateControlDepInfo(DataDictionary));
            DependencyResolver.Add(new GatePolarityDepInfo(DataDictionary));
            DependencyResolver.Add(new GateLevelDepInfo(DataDictionary));
            DependencyResolver.Add(new GateMinFastDepInfo(DataDictionary, GateMinFastDepInfo.CommonSuperiors));
            DependencyResolver.Add(new GateMethodDepInfo(DataDictionary));
            DependencyResolver.Add(new MonitorSpecGateHoldoffDepInfo(DataDictionary, depTypes));
            DependencyResolver.Add(new GateHoldoffAutoDepInfo(DataDictionary));
			DependencyResolver.Add(new GateDelayCompensationDepInfo(DataDictionary));
            // The gate reference, the compensated gate delay and the compensated gate length all
            // react to gate delay, gate length, delay compensation and RBW.
            DependencyResolver.Add(new MonitorSpecGateReferenceDepInfo(DataDictionary, new[] { typeof(GateDelayDepInfo), typeof(GateLengthDepInfo), typeof(GateDelayCompensationDepInfo), typeof(RbwDepInfo) }));
            DependencyResolver.Add(new MonitorSpecCompensatedGateDelayDepInfo(DataDictionary, new[] { typeof(GateDelayDepInfo), typeof(GateLengthDepInfo), typeof(GateDelayCompensationDepInfo), typeof(RbwDepInfo) }));
            // Start and ReleaseResources look up the compensated gate length dependency in the
            // resolver, so it has to be registered here.
            DependencyResolver.Add(new MonitorSpecCompensatedGateLengthDepInfo(this, new[] { typeof(GateStateDepInfo), typeof(GateDelayDepInfo), typeof(GateLengthDepInfo), typeof(GateDelayCompensationDepInfo), typeof(RbwDepInfo) }));

            // A SCPI view switch is added only when the view selection parameter exists.
            if (DataDictionary.Contains("McMonitorSpecViewSelection"))
                DependencyResolver.Add(new ScpiViewSwitchDepInfo(DataDictionary.SafeGet<IParameter>("McMonitorSpecViewSelection"),"ScpiViewSwitchDepInfo"));

            // Virtual hook for the gate-view-only window switch.
            AddWpfGateViewOnlySwitchDepInfo();

			DependencyResolver.Add(new PeriodicTimerSyncHoldoffDepInfo(DataDictionary));
            DependencyResolver.Add(new PeriodicTimerSyncHoldoffStateDepInfo(DataDictionary));

			// Virtual hook for the trigger dependencies.
			AddTriggerDependencyInfo();


			// -------------------------------------------------
			// MonitorSpec has a few more-specific dependencies than Swept:
			// -------------------------------------------------
			var depInfoTypesForGeneralAbortAndRestart = new List<Type>
			                                            	{
			                                            		typeof(CenterFreqDepInfo),
                                                                typeof(SpanDepInfo),
			                                            		typeof(SweepTimeDepInfo),
			                                            		typeof(SweepTimeAutoDepInfo),
			                                            		typeof(SweepPointsDepInfo),
			                                            		typeof(MonitorSpecDetectorArrayDepInfo),
			                                            		typeof(MonitorSpecTraceTypeArrayDepInfo),
			                                            		typeof(RbwDepInfo),
			                                            		typeof(VbwDepInfo),
			                                            		typeof(SpanRbwRatioDepInfo),
			                                            		typeof(VbwRbwRatioDepInfo),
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

			                                            		typeof(PeriodicTimerSyncHoldoffDepInfo),
			                                            		typeof(PeriodicTimerSyncHoldoffStateDepInfo),

			                                            		typeof(MicrowavePathControlDepInfo),
			                                            	};

            // The noise correction type has to join the list before it is copied into
            // GeneralAbortAndRestartDepInfo below.
            if (m_noiseFloorExtension != null)
            {
                DependencyResolver.Add(new NoiseCorrectionDepInfo(DataDictionary));
                depInfoTypesForGeneralAbortAndRestart.Add(typeof(NoiseCorrectionDepInfo));
            }

			 // Amplitude correction dependencies, driven by MeasConfig.
			 BriroDor.Measurements.AmplitudeCorrectionUtilities.AddDepInfos(MeasConfig, this, DependencyResolver);

			// ToArray copies the list, so any type added to the list after this line would not
			// cause a general abort and restart.
			DependencyResolver.Add(new GeneralAbortAndRestartDepInfo(this, depInfoTypesForGeneralAbortAndRestart.ToArray()));
			// Pre-adjust auto-attenuation dependencies are registered last and take the span
			// parameter.
			AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, DependencyResolver, m_span);
		}

        protected virtual void AddWpfGateViewOnlySwitchDepInfo()
        {
            // When in gate view, there should only be Gate view on the WPF Win
            DependencyResolver.Add(new WpfGateViewOnlySwitchDepInfo(DataDictionary, new[] { typeof(GateViewDepInfo).Name })
                    { Measinfo = MeasurementInfo, GateViewName = "Gate", NormalViewName = "Normal"});
        }

        protected virtual void AddTriggerDependencyInfo()
        {
            // Adds the trigger dependencies with this measurement's feature flags.
            TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary, true,false, true, true);
        }

        protected virtual void AddExternalGainDependencyInfo()
        {
		    _dependencyResolver.Add(new ExtGainBtsDepInfo(DataDictionary));
            _dependencyResolver.Add(new ExtGainMsDepInfo(DataDictionary));

            // Restarts when either external gain dependency fires, and takes into account whether
            // BTS/MS gains are used.
            _dependencyResolver.Add(new ExtGainAbortAndRestartDepInfo(this,m_useExtGainBtsMs,
                            new[]{typeof(ExtGainBtsDepInfo),typeof(ExtGainMsDepInfo)}));
        }

        /// <summary>
        /// Ties this measurement with specified MAC app name.
        /// </summary>
        /// <param name="appName"></param>
        public void ConstructRelationWithMac(string appName)
		{
		    // The physics host name is used for the IQ acquirer and as the MAC physics server
		    // location.
		    var phyFactory = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
			
			// You can't get the MAC factory until the context is initialized
			var macFactory = MacMetaFactory.Create();

            // The IQ acquirer decides auto ranging. Each of auto front end gain, RF input power
            // ranging and the auto attenuator is set up when available. If none of these is
            // available, or the acquirer was not created, auto ranging is disabled.
            m_commonIQAcq = (IMacSyncEngine)macFactory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience", phyFactory.HostName);
			// Trace of the checks below: front-end gain auto alone sets the flag true; ranging or
			// attenuator support also creates its operation object; with none of the three, or no
			// acquirer, the flag ends up false.
			if (m_commonIQAcq != null)
			{
				// The IQ acquirer reports array-manager activity to this measurement's observer,
				// like the MAC object does below.
				m_commonIQAcq.AddParentArrayManagerObserver(base.ArrayManagerObserver);
			    if (IoUtils.AutoFeGainAvailable())
			    {
			        m_isAutoRangingEnabled.Value = true;
                }
			   if (IoUtils.RFInputPowerRangingAvailable)
			   {
			        // create the algorithim to determine where to set the range
			        m_autoPowerRangingMop = new MeasurementOperation.AutoPowerRanging(m_commonIQAcq, DataDictionary);
			        m_isAutoRangingEnabled.Value = true;
			    }
			    if (IoUtils.AttenIsAvailable)
			    {
			        m_autoAttenMop = new AutoAttenuator(m_commonIQAcq, DataDictionary);
			        m_isAutoRangingEnabled.Value = true;
			    }
			    else if (!IoUtils.AutoFeGainAvailable() && !IoUtils.RFInputPowerRangingAvailable)
			    {
			        m_isAutoRangingEnabled.Value = false;
			    }
			}
		    else
		    {
		        m_isAutoRangingEnabled.Value = false;
		    }

			// Create MAC.
            m_macMeas = (MAC.MonitorSpectrum)macFactory.CreateMeasurement("BriroDor.MAC.MonitorSpectrum", appName, "MeasScience");

			// Must happen before Initialize on the MAC object, like the event subscriptions that
			// follow.
			m_macMeas.AddParentArrayManagerObserver(base.ArrayManagerObserver);

			// Register on MAC events that I want to know about
			m_macMeas.Newdata += OnMacNewData;
			// These subscriptions are the ones Dispose removes, one by one.
			m_macMeas.Completed += OnMacCompleted;
			m_macMeas.SyncTraceReady += OnPreExecuteCompleted;
            // The wrapper is created once and kept so that Dispose can remove exactly this
            // instance.
            m_MacZeroSpanTraceReadyEventHandler = EventHandlerFactory.Create(OnZeroSpanCompleted, true);
			m_macMeas.ZeroSpanTraceReady += m_MacZeroSpanTraceReadyEventHandler;
		    
            // Operations run in the order added, each time SetParametersToMac calls Run.
            m_setupAssistant = new SetupAssistant(this, m_macMeas);

			// Amplitude correction assignment is added only when MeasConfig supports it.
			if (MeasConfig.SupportAmpcor)
			    m_setupAssistant.AddOperation(new AmpcorAssignOperation(m_setupAssistant, m_macMeas.AmpcorHandler));
			
			// Adapter amplitude correction assignment is added only when MeasConfig supports it.
			if(MeasConfig.SupportMPAdapterAmpcor)
                m_setupAssistant.AddOperation(new MPAdapterAmpcorAssignOperation(m_setupAssistant, m_macMeas.MPAdapterAmpcorHandler));

            // RF input power range assignment is added only when ranging is available.
            if (IoUtils.RFInputPowerRangingAvailable)
                m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());

			// Initialize data source to simulation
			m_diagDataAcqEventHandlers.SimulationType = SimulationType.NoSimulation;
			// Starts the diagnostic data source as live RF input from a local physics source;
			// SetParametersToZeroSpan copies these values into the MAC object on each setup.
			m_diagDataAcqEventHandlers.SignalInput = Types.SignalInput.RFInput;
			m_diagDataAcqEventHandlers.PhysicsSourceLocationType = MAC.PhysicsEnums.LocationType.LocationLocal;
            // The MAC object uses the same physics host as the IQ acquirer.
            m_macMeas.PhysicsServerLocation = phyFactory.HostName;

            // Specifying PlatformDatabase is not really necessary.
            m_macMeas.PlatformDatabase = m_platformDB;

			// Initialize
			m_macMeas.Initialize(null);

		}

		/// <summary>
		/// Called just prior to beginning the measurement.
        /// This is where you want to set parameters to the MAC, and send them via
        /// the MAC Setup() function.
        /// Then call the MAC.Setup() function
		/// </summary>
		 protected override void OnSetup()
        {

            // Auto attenuation and power ranging run only on hardware that can set center
            // frequency and power range and uses IFIO as RFIO. Front-end gain Auto runs AutoAtten;
            // a mode other than Manual with ranging available runs AutoPowerRanging; Manual runs
            // neither.
            if( IoUtils.HwRxCFreqAndPwrRangeSettable() && IoUtils.IsIfioAsRfio )
            {
                if (m_FeGainMode.Value.Equals(ManualAutoOff.Auto))
                {
                    AutoAtten();
                }
                else if(!m_FeGainMode.Value.Equals(ManualAutoOff.Manual) && IoUtils.RFInputPowerRangingAvailable)
                {
                    AutoPowerRanging();
                }
				
				// Sends the trigger parameters with the held peak power. When neither auto
				// operation has run, this is whatever the holder last contained.
				TriggerUtils.SetMacParameters(m_macMeas, DataDictionary, m_peakPowerHolder.Value);
            }

            // Push the parameters onto the mac before we do setup.
			lock (DataObject.SyncRoot)
			{
                // Set under the parameter lock together with the parameter push, so the first
                // OnProcessResults after this setup auto scales.
                m_isRestarted = true;
				// Sweep parameters go first, then the zero-span and data-source parameters;
				// SetParametersToMac takes this lock again, which a Monitor allows on the same
				// thread.
				SetParametersToMac();
				SetParametersToZeroSpan();
			}

			// The MAC object is set up only after every parameter has been written to it.
			m_macMeas.Setup();

			// Per trace: the valid-bucket count goes back to 0. When _dirtyMarker is set, the
			// committed buffer is re-seeded: max hold to 0, min hold to +Infinity, average from
			// the displayed dBm trace in linear terms, and Write is left alone.
			for (int index = 0; index < TRACE_NUM; ++index)
            {
                m_numValidBucketArray[index].Value = 0;
                if(_dirtyMarker.Value)
                {
                    var traceType = GetTraceType(index);
                    var displayTrace = _displayTraceArray[index];
                    var averagedTrace = _averagedTraceArray[index];
                    InitializeTraceValues(traceType, displayTrace, averagedTrace);
                }
            }

			// The unseen trace stays hidden until OnPreExecuteCompleted receives a non-empty sync
			// trace.
			m_zeroSpanTraceHolder.EnableUnseenTrace = false;
		}

	    private void AutoAtten()
	    {
	        // Runs only when the attenuation factory decides auto attenuation is needed; otherwise
	        // the attenuation values are left as they are.
	        bool useAttenAuto = AttenParamFactory.AutoAttenRequired(DataDictionary);
	        if (useAttenAuto)
	        {
                MeasurementOperation.AttenCombinationType attCombType = AttenParamFactory.GetAttenCombinationType(DataDictionary);
                DoAutoAttenuation(attCombType);
	            // The enforcement flag is cleared once the auto pass has run, so a later setup
	            // does not enforce it again unless it is touched.
	            m_enforceAutoAtten.Value = false;
	        }
	    }

        private void DoAutoAttenuation(MeasurementOperation.AttenCombinationType attCombType)
        {
            // Setup arguments are read under the parameter lock; Operate runs outside it, so
            // parameter changes are not blocked while the attenuator measures.
            lock (DataObject.SyncRoot)
            {
                m_autoAttenMop.GeneralSetup(MeasurementMode, DataDictionary.SafeGetValue<double>("Center Frequency"),
                    m_mechAtten.Value, m_peakToMeanRatio.Value, false,
                    GetExtGainValue(), 5e6);
            }
            // Runs the auto attenuation measurement through the IQ acquirer and returns the
            // electrical and mechanical attenuation and the peak power.
            var results = m_autoAttenMop.Operate();
            // Both attenuation results are written under the lock together, so no reader sees one
            // updated without the other.
            lock (DataObject.SyncRoot)
            {
                m_autoCalcElecAtten.Value = results.EAttenValue;
                m_autoCalcMechAtten.Value = results.MAttenValue;

            }
            // The peak power goes to the shared holder that OnSetup passes to the trigger setup.
            m_peakPowerHolder.Value = results.PeakPower;
        }

        /// <summary>
        /// called when auto power ranging is enabled, AND the auto power ranging is required (no user specified)
        /// </summary>
        private void AutoPowerRanging()
        {
            // When ranging is not required, the user's "RangeInDbm" value goes straight to the
            // trigger setup instead of a measured peak.
            bool airRequired = AttenParamFactory.AutoPowerRangingRequired(DataDictionary);
            if (airRequired)
            {
                DoAutoPowerRanging();
                // Cleared after an automatic ranging pass, as in AutoAtten.
                m_enforceAutoAtten.Value = false;
            }
            else
            {
                double rangeinDbm = DataDictionary.SafeGet<IAmplitudeParameter>("RangeInDbm").Value;
				TriggerUtils.SetMacParameters(m_macMeas,_dataDictionary,rangeinDbm);
            }
        }

		private void DoAutoPowerRanging()
		{
			// Ranging setup under the parameter lock; Operate runs outside it.
			lock (DataObject.SyncRoot)
			{
                m_autoPowerRangingMop.GeneralSetup(MeasurementMode, DataDictionary.SafeGetValue<double>("Center Frequency"),
					false, 5e6);
			}
			// The current range in dBm is given as the starting peak power for the ranging
			// operation.
			m_autoPowerRangingMop.PeakPower = DataDictionary.SafeGetValue<double>("RangeInDbm");
			var results = m_autoPowerRangingMop.Operate();
			var newRange = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
			// The measured peak becomes the auto-calculated RF input power range and the shared
			// peak-power value.
			newRange.Value = results.PeakPower;
            m_peakPowerHolder.Value = results.PeakPower;
        }

        private void OptAttenMinClip_DataTouched(object sender, EventArgs e)
        {
            // Forces auto attenuation on the next setup, then restarts the measurement through
            // AbortAndRestart(true).
            m_enforceAutoAtten.Value = true;
            AbortAndRestart(true);
        }

        /// <summary>
		/// Called after the sweep has been set, but before the first result is measured.
		/// Add any code to be executed to do measurements at this point.
		/// If you are turning on noisy hardware components you could add code
		/// to allow signal or hardware to settle before taking the measurement.
		/// </summary>
		protected override void OnAcquisition()
		{
			// on the first of a sweep, this will check for acam/ampcor changes
			m_macMeas.PipelinedAcqEnabled = PipelinedAcqSuitable;
			// Starts the MAC sweep; results arrive through the Newdata, SyncTraceReady,
			// ZeroSpanTraceReady and Completed events.
			m_macMeas.Execute();
		}

		private void OnPreExecuteCompleted(object sender, EventArgs e)
		{
			// The sync trace is stored even when it is null or empty, but it is only shown when it
			// has points.
			m_zeroSpanTraceHolder.UnseenTrace = m_macMeas.SyncTrace;
			// no points to return
            if (m_macMeas.SyncTrace == null || m_macMeas.SyncTrace.Length == 0)
            {
                m_zeroSpanTraceHolder.EnableUnseenTrace = false;
			    return;
            }
			m_zeroSpanTraceHolder.EnableUnseenTrace = true;
		}

		private void OnZeroSpanCompleted(object sender, EventArgs e)
		{
			// The point count of the zero-span trace is the MAC data amount, which
			// SetParametersToMac set from sweep points, and all points are taken as valid.
			m_zeroSpanTraceHolder.DataAmount = m_macMeas.DataAmount;
			m_zeroSpanTraceHolder.NumberOfValidPoints = m_macMeas.DataAmount;
			// Time axis computed in SetParametersToZeroSpan for the same sweep-point count.
			m_zeroSpanTraceHolder.TraceIndex = m_zeroSpanXPos;
			m_zeroSpanTraceHolder.Trace = m_macMeas.ZeroSpanTrace;
			m_zeroSpanTraceHolder.SweepTime = m_macMeas.ZeroSpanSweepTime;
		}
		/// <summary>
		/// Called after a set of measurement results has been collected.
		/// Add any code to be executed to utilize the measurement results
		/// Typically this code will do the calibration calculations and then
		/// pass the results on to the DataDisplayDispatcher to be put into a display trace.
		/// </summary>
		protected override void OnProcessResults()
		{
		    // Status bits from the finished sweep are published first.
		    _statusBitsManager.SetStatusBits(m_macMeas.StatusBits);

            // Final pass with isPartialUpdate false: combines every updating trace and commits the
            // result into the running buffers.
            ExecuteTraceMathAll(false);

		    lock (SyncRoot)
			{
				// After a full sweep every point is valid, so the full sweep-point count is passed
				// as the valid count.
				UpdateAllDisplayTraces(m_sweepPoints.Value);
				if (m_isRestarted && m_autoScaling.Value)
				{
					AutoScaling();
					// The flag is set back to true after AutoScaling has written the Y reference
					// and scale per division.
					m_autoScaling.Value = true;
				}
				m_isRestarted = false;

                // For relative RF burst triggering, the trigger level is adjusted to a trace peak.
                if (TriggerUtils.IsRfBurstRel(DataDictionary))
                {
                        // valArray is reset to each updating trace's first point, so the value
                        // passed on is the peak of the highest-numbered updating trace; with
                        // traces 1 and 3 updating, trace 3's peak is used.
                        var valArray = 0.0;
                        var traceFound = false;
                        for (int i = 0; i < TRACE_NUM; i++)
                        {
                            if (m_traceUpdateArray[i].Value)
                            {
                                valArray = Convert.ToDouble(m_traceArray[i].Value[0]);
                                //Get the highest value in this trace and use htat for the RF burst rem power level
                                for (int j = 1; j < m_traceArray[i].Value.Length; j++)
                                {
                                    if ( valArray < m_traceArray[i].Value[j])
                                    {
                                        valArray = Convert.ToDouble(m_traceArray[i].Value[j]);
                                    }
                                }
                                traceFound = true;
                            }
                        }

                        // When no trace is updating, the trigger level is left unchanged.
                        if (traceFound)
                        {
                            TriggerUtils.AdjustRfBurstRel(m_macMeas, DataDictionary, valArray); 
                        }
                }
			}

		}

		protected override void OnMeasInvalidProcessResults()
		{
			lock (SyncRoot)
			{
				// Reset first; ClearTrace below sets it back to true whenever it clears a
				// non-empty trace.
				m_resultsUpdated = false;

				// to clear the existed trace buffers
				for (int index = 0; index < TRACE_NUM; ++index)
				{
					if (m_traceUpdateArray[index].Value 
							&& m_traceArray[index].Value != null)
					{
						// ClearTrace numbers traces from 1, hence index + 1.
						ClearTrace(index + 1);
					}
				}

				// Invalid results also end the restart phase, so auto scaling waits for the next
				// setup.
				m_isRestarted = false;
			}

			// Base handling runs after the local buffers have been cleared.
			base.OnMeasInvalidProcessResults();
		}

		protected override void OnAbort(MeasStateMachine.MeasState lastState)
		{
			// Tell the MAC to stop what it is doing
			m_macMeas.Abort();
		}

		private void SetParametersToMac()
		{
			// Nested inside OnSetup's lock on the same object; the lock here also covers callers
			// that reach this method another way.
			lock (DataObject.SyncRoot)
			{
				// output port setup.
				InputOutputUtility.SetOutputValues(_dataDictionary, m_macMeas);

				// The setup assistant's operations run before the sweep parameters are written.
				m_setupAssistant.Run();

				// With gating on and no FFT manual sweep time, swept mode is forced; otherwise the
				// sweep type is chosen from span, sweep time, RBW, filter shape and the slowest
				// detector among the updating traces.
				if (!GPSA.Rules.SweepTimeRule.FftManualSweepTimeEnabled() && m_gateState.Value)
				{
					m_sweepTypeUI.Value = AcquisitionTech.Swept;
				}
				else
				{
					var updateTraces = new bool[TRACE_NUM];
					for (int c = 0; c < TRACE_NUM; c++)
					{
						updateTraces[c] = m_traceUpdateArray[c].Value;
					}

					var detectors = new Detector[TRACE_NUM];
					for (int d = 0; d < TRACE_NUM; d++)
					{
						detectors[d] = (Detector)DataDictionary.SafeGet<IEnumParameterArray>(NameStrings.DetectorArray)[d].Value;
					}
					
					var slowestDetector = m_sweepTimeRule.GetSlowestDetector(updateTraces, detectors, SwpTimeAutoRule.StaticEmp);
					m_sweepTypeUI.Value = SweepTypeRule.OptimalSweepType(
						m_span.Value,
						m_sweepTime.Value,
						m_resBW.Value,
						(RbwShape)m_resBwType.Value,
						slowestDetector,
						SwpTypeAutoRule.StaticSteppedFC,
						false);
				}
				
				// Center frequency, span, RBW, VBW, sweep points and sweep time go to the MAC
				// object one to one.
				m_macMeas.CenterFrequency = m_centerFrequency.Value;
				m_macMeas.Span = m_span.Value;
				m_macMeas.ResolutionBW = m_resBW.Value;
				
				// set video bandwidth
				m_macMeas.VideoBW = m_videoBW.Value;

				// no. of sweep points
				m_macMeas.DataAmount = m_sweepPoints.Value;
				m_macMeas.SweepTime = m_sweepTime.Value;
				if (m_freqConversion != null)
				{
					// Conversion type maps to the MAC signal path mode: Local to LowNoise, Mixer
					// to LowDistortion, Presel to LowSpur, Auto to Auto. A value not listed leaves
					// the mode unchanged.
					switch ((FreqConversionType)m_freqConversion.Value)
					{
						case FreqConversionType.Local:
							m_macMeas.SignalPathOptMode = SignalPathOptimizationMode.LowNoise;
							break;
						case FreqConversionType.Mixer:
							m_macMeas.SignalPathOptMode = SignalPathOptimizationMode.LowDistortion;
							break;
						case FreqConversionType.Presel:
							m_macMeas.SignalPathOptMode = SignalPathOptimizationMode.LowSpur;
							break;
						case FreqConversionType.Auto:
							m_macMeas.SignalPathOptMode = SignalPathOptimizationMode.Auto;
							break;
					}
				}

				if (m_phaseNoiseOption != null)
				{
					// Full maps to LowNoise and Reduced to LowSpur; other values leave the LO mode
					// unchanged.
					switch ((PhaseNoiseOption)m_phaseNoiseOption.Value)
					{
						case PhaseNoiseOption.Full:
							m_macMeas.LOMode = LOMode.LowNoise;
							break;
						case PhaseNoiseOption.Reduced:
							m_macMeas.LOMode = LOMode.LowSpur;
							break;
					}
				}

                // Noise corrections are on only when the parameter is On.
                if (m_noiseFloorExtension != null)
                    m_macMeas.NoiseCorrections = m_noiseFloorExtension.Value.Equals( OnOffValue.On );

			    // Preselector use, low-band bypass, preselector offset, attenuations and
			    // second-input attenuation are read fresh from the dictionary on every setup.
			    m_macMeas.UsePreselector = MicrowavePathStateUtility.SetupUsePreselector(DataDictionary);
			    m_macMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(DataDictionary);
				m_macMeas.PreSelectorOffset = DataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust").Value;
                m_macMeas.MechanicalAttenuation = DataDictionary.SafeGet<IDoubleParameter>("Mechanical Atten").Value;
                m_macMeas.ElectricalAttenuationBypass = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten Bypass").Value;
                m_macMeas.ElectricalAttenuation = DataDictionary.SafeGet<IDoubleParameter>("Electrical Atten").Value;
                m_macMeas.SecondInputAttenuation = DataDictionary.SafeGet<IDoubleParameter>("SecondInputAtten").Value;

                // The amplitude adjustment comes from the shared I/O utility, not from
                // GetExtGainValue, which feeds only the auto attenuator.
                m_macMeas.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(DataDictionary, m_useExtGainBtsMs);
                
                // detector setup
				IEnumParameterArray<Detector> detParameter = DataDictionary.SafeGet<IEnumParameterArray<Detector>>(NameStrings.DetectorArray);

				// Detectors for traces 1 to 3 are set one by one; the MAC object is told there are
				// TRACE_NUM of them.
				m_macMeas.DetectorMode = ConvertDetectorMode(detParameter[0]);
				m_macMeas.Detector2Mode = ConvertDetectorMode(detParameter[1]);
				m_macMeas.Detector3Mode = ConvertDetectorMode(detParameter[2]);
				m_macMeas.NumberOfDetectors = TRACE_NUM;
				// Preamp on with band Full gives Wide, preamp on with any other band gives Bypass,
				// and preamp off gives NoPreAmplifier.
				if (m_internalPreampOnOff.Value == true)
				{
					if (((PreampBand)m_internalPreampBand.Value).Equals(PreampBand.Full))
					{
						m_macMeas.PreAmpMode = PreAmpMode.Wide;
					}
					else
					{
						m_macMeas.PreAmpMode = PreAmpMode.Bypass;
					}
				}
				else
				{
					m_macMeas.PreAmpMode = PreAmpMode.NoPreAmplifier;
				}

				// Set the rest of the trigger parameters
                TriggerUtils.SetMacParameters(m_macMeas, DataDictionary);

				//Zero Span
				m_macMeas.NeedZeroSpanTrace = m_gateView.Value;
				// Gate view asks for the zero-span trace, using the gate-view sweep time and start
				// time.
				m_macMeas.ZeroSpanSweepTime = m_gateSweepTime.Value;
                m_macMeas.ZeroSpanStartTime = DataDictionary.SafeGet<IDoubleParameter>("GateViewStartTime").Value;
                // Gate Setup
				m_macMeas.GateState = m_gateState.Value;
				m_macMeas.GateMethod = EnumMappingUtils.ToMac((GateMethod)m_gateMethod.Value);
				m_macMeas.GateDelay = m_gateDelay.Value;
				m_macMeas.GateLength = m_gateLength.Value;
                // Gate holdoff and its auto flag are sent only when those parameters exist with
                // the expected types.
                ITimeParameter gateHoldoff = DataDictionary.SafeGet("GateHoldoff") as ITimeParameter;
                if (gateHoldoff != null)
				    m_macMeas.GateHoldoff = gateHoldoff.Value;
                IBooleanParameter gateHoldoffAuto = DataDictionary.SafeGet("GateHoldoffAuto") as IBooleanParameter;
				if (gateHoldoffAuto != null)
                    m_macMeas.GateHoldoffAuto = gateHoldoffAuto.Value;

                // Compensation is mapped enum to enum; when the parameter is missing, the MAC
                // value is left unchanged.
                IEnumParameter gateDelayCompensation = DataDictionary.SafeGet("GateDelayCompensation") as IEnumParameter;
                if (gateDelayCompensation != null)
                {
                    switch ((GateDelayCompensation)gateDelayCompensation.Value)
                    {
                        case GateDelayCompensation.Off:
                            m_macMeas.GateDelayCompensation = MAC.PhysicsEnums.PhysicsGateDelayCompensation.Off;
                            break;

                        case GateDelayCompensation.PreampOnly:
                            m_macMeas.GateDelayCompensation = MAC.PhysicsEnums.PhysicsGateDelayCompensation.PreampOnly;
                            break;

                        case GateDelayCompensation.On:
                            m_macMeas.GateDelayCompensation = MAC.PhysicsEnums.PhysicsGateDelayCompensation.On;
                            break;
                    }
                }

                // Gate source sets the gate level to match: external aux uses the level of
                // external array entry 1, external front entry 0, RF burst and video their own
                // levels; Free, ExternalArray and the protocol event sources send no level.
                TriggerSource gateSource = (TriggerSource)m_gateSource.Value;
				switch (gateSource)
				{
					case TriggerSource.ExternalAuxiliary:
						m_macMeas.GateSource = GateSource.ExternalAuxiliary;
                        m_macMeas.GateLevel = DataDictionary.SafeGet<IAmplitudeParameterArray>("External Array Trigger Level")[1].Value;
						break;

					case TriggerSource.ExternalFront:
						m_macMeas.GateSource = GateSource.ExternalFront;
                        m_macMeas.GateLevel = DataDictionary.SafeGet<IAmplitudeParameterArray>("External Array Trigger Level")[0].Value;
						break;

					case TriggerSource.Free:
						m_macMeas.GateSource = GateSource.Free;
						break;

					case TriggerSource.Protocol:
						// The protocol gate source runs from the periodic timer; its sync source
						// chooses which trigger level, if any, becomes the gate level.
						m_macMeas.GateSource = GateSource.PeriodicTimerPulsedRfBurst;
                        IEnumParameter periodicSyncSource = DataDictionary.SafeGet<IEnumParameter>("Periodic Timer Sync Source");
                        switch ((Types.PeriodTrigSyncSource)periodicSyncSource.Value)
                        {
                            case Types.PeriodTrigSyncSource.Internal:
						m_macMeas.FrameTriggerSyncSource = Types.PeriodTrigSyncSource.Internal;
                                break;
                            case Types.PeriodTrigSyncSource.Ext1:
						m_macMeas.FrameTriggerSyncSource = Types.PeriodTrigSyncSource.Ext1;
                        m_macMeas.GateLevel = DataDictionary.SafeGet<IDoubleParameter>("External1 Trigger Level").Value;
                                break;
                            case Types.PeriodTrigSyncSource.Ext2:
						m_macMeas.FrameTriggerSyncSource = Types.PeriodTrigSyncSource.Ext2;
                        m_macMeas.GateLevel = DataDictionary.SafeGet<IDoubleParameter>("External2 Trigger Level").Value;
                                break;
                            case Types.PeriodTrigSyncSource.RFBurst:
                                m_macMeas.FrameTriggerSyncSource = Types.PeriodTrigSyncSource.RFBurst;
                                m_macMeas.GateLevel = DataDictionary.SafeGet<IDoubleParameter>("RFBurst Trigger Level Abs").Value;
                                break;
                            default:
                                m_macMeas.FrameTriggerSyncSource = Types.PeriodTrigSyncSource.Internal;
                                break;
                        }
						m_macMeas.FrameTriggerPeriod = DataDictionary.SafeGet<ITimeParameter>("Periodic Timer Period").Value; 
                        ITimeParameter offMUISave = DataDictionary.SafeGet<ITimeParameter>("Periodic Timer Offset MUI Save");  
                        ITimeParameter offMUI = DataDictionary.SafeGet<ITimeParameter>("Periodic Timer Offset MUI");
						// The offset sent is the sum of the two offset parameters, for example
						// 1e-3 plus 2e-4 gives 1.2e-3. SetParametersToZeroSpan sends the same sum
						// again.
						m_macMeas.FrameTriggerOffsetOnce = offMUI.Value + offMUISave.Value;
						break;

					case TriggerSource.ExternalRFBurst:
						m_macMeas.GateSource = GateSource.ExternalRFBurst;
                        m_macMeas.GateLevel = DataDictionary.SafeGet<IAmplitudeParameter>("RFBurst Trigger Level Abs").Value;
						break;

					case TriggerSource.Video:
						m_macMeas.GateSource = GateSource.Video;
                        m_macMeas.GateLevel = DataDictionary.SafeGet<IAmplitudeParameter>("Video Trigger Level").Value;
						break;

                    case TriggerSource.ExternalArray:
                        m_macMeas.GateSource = GateSource.ExternalArray;
                        break;
                    case TriggerSource.ProtocolEvent:
                        m_macMeas.GateSource = GateSource.ProtocolEvent;
                        break;
                    case TriggerSource.ProtocolFrameTFAGate:
                        m_macMeas.GateSource = GateSource.ProtocolFrameTFAGate;
                        break;
				}
				

				// Edge and level control are passed through; other values leave the MAC setting
				// unchanged.
				switch ((Types.GateControl)m_gateControl.Value)
				{
					case Types.GateControl.Edge:
						m_macMeas.GateControl = Types.GateControl.Edge;
						break;

					case Types.GateControl.Level:
						m_macMeas.GateControl = Types.GateControl.Level;
						break;
				}

				// A positive slope gives positive gate polarity and a negative slope negative
				// polarity.
				switch ((Slope)m_gatePolarity.Value)
				{
					case Slope.Positive:
						m_macMeas.GatePolarity = GatePolarity.Positive;
						break;

					case Slope.Negative:
						m_macMeas.GatePolarity = GatePolarity.Negative;
						break;
				}

				// Signal ID is active only when the input port is RFOnInput and SigID is on.
				bool rfOnInput = ((Types.SignalInput) DataDictionary.SafeGet<IEnumParameter>("Input Port").Value).Equals(Types.SignalInput.RFOnInput);
                bool idActive = DataDictionary.SafeGet<IBooleanParameter>("SigID").Value;
                m_macMeas.SignalIdActive = rfOnInput && idActive;
			}
		}

		private DetectorMode ConvertDetectorMode(IEnumParameter<Detector> detectorParameter)
		{
			// Maps each known detector to the MAC detector mode of the same name; an unknown value
			// raises a debug assertion and falls back to Positive.
			switch (detectorParameter.Value)
			{
				case Detector.Negative:
					return DetectorMode.Negative;
				case Detector.Rms:
					return DetectorMode.Rms;
				case Detector.Positive:
					return DetectorMode.Positive;
				case Detector.Sample:
					return DetectorMode.Sample;
				case Detector.Uncalibrated:
					return DetectorMode.Uncalibrated;
				default:
					// This is an error condition
					AssertUtil.DebugAssert("MonitorSpecMeasurement", false, "Unknown Detector Type", "", null);
					return DetectorMode.Positive;
			}
		}

		private void SetParametersToZeroSpan()
		{
			// The position array is reallocated only when the sweep-point count has changed,
			// otherwise it is reused.
			if (m_zeroSpanXPos == null || m_zeroSpanXPos.Length != m_sweepPoints.Value)
			{
				m_zeroSpanXPos = new double[m_sweepPoints.Value];
			}

            ITimeParameter startTime = DataDictionary.SafeGet<ITimeParameter>("GateViewStartTime");
            for (int index = 0; index < m_sweepPoints.Value; ++index)
            {
                // Position i is start + i·T/(N−1), where N is the sweep-point count and T the
                // gate-view sweep time. With N = 5, T = 1e-3 and start 0 this gives 0, 2.5e-4,
                // 5e-4, 7.5e-4 and 1e-3, so the last point falls at start + T.
                m_zeroSpanXPos[index] = index * (m_gateSweepTime.Value / (m_sweepPoints.Value - 1)) + startTime.Value;
            }

			// The diagnostic data source values are copied in on every setup, overwriting any
			// values DiagDataAcqParamGroup_UpdateDiagAcqData set directly.
			m_macMeas.DataSourceLocation = m_diagDataAcqEventHandlers.PhysicsSourceLocation;
			m_macMeas.DataSourceLocationType = m_diagDataAcqEventHandlers.PhysicsSourceLocationType;
			m_macMeas.DataSourceSimulationType = m_diagDataAcqEventHandlers.SimulationType;
			// The RBW filter type for the zero-span path is always set to "Gaussian" here.
			m_macMeas.ResolutionBWType = "Gaussian";
			
            // The frame sync holdoff is sent only when its state is on; otherwise 0 is sent.
            if (DataDictionary.SafeGet<IBooleanParameter>("GateFrameSyncHoldoffState").Value)
            {
                m_macMeas.FrameTrigSyncHoldoff = DataDictionary.SafeGet<ITimeParameter>("GateFrameSyncHoldoff").Value;
            }
			else
			{
				m_macMeas.FrameTrigSyncHoldoff = 0;
			}

			m_macMeas.FrameTriggerPeriod = DataDictionary.SafeGet<ITimeParameter>("Periodic Timer Period").Value;

			ITimeParameter offMUISave = DataDictionary.SafeGet<ITimeParameter>("Periodic Timer Offset MUI Save");  
            ITimeParameter offMUI = DataDictionary.SafeGet<ITimeParameter>("Periodic Timer Offset MUI");
			m_macMeas.FrameTriggerOffsetOnce = offMUI.Value + offMUISave.Value;
			// Trigger holdoff value and state are passed to the MAC object on every setup.
			m_macMeas.TriggerHoldoff = DataDictionary.SafeGet<ITimeParameter>("Trigger Holdoff").Value;
            m_macMeas.TriggerHoldoffMode = DataDictionary.SafeGet<IBooleanParameter>("Trigger Holdoff State").Value;
		}

		private void OnMacNewData(object sender, EventArgs args)
		{
			// Partial pass: the combined result goes to the scratch buffers only, leaving the
			// committed buffers for the end of the sweep.
			ExecuteTraceMathAll(true);

			lock (SyncRoot)
			{
				// During a sweep only the buckets measured so far are valid, so the MAC object's
				// NumValidBuckets is used as the valid count.
				UpdateAllDisplayTraces(m_macMeas.NumValidBuckets);
				UpdateDisplaySyncRootTimeStamp();
			}
		}

		private void OnMacCompleted(object sender, EventArgs args)
		{
			// Send notification of completion.
            SignalMeasControlEv(MeasControlEv.DataAcquired);
		}


		/// <summary>
		/// Called when the state machine transition to the prepared state.
		/// Add any code to be executed in preparation for a measurement.
		/// Preallocate any memory buffers.  Allocate any resources usch
		/// file or hardware handles.
		/// </summary>
		public override void PrepareResources()
		{
			// Base preparation runs first, then the buffers are allocated.
			base.PrepareResources();

            // Each buffer is allocated for the largest possible sweep-point count and then set to
            // length 0. ExecuteTraceMath and ConvertWattToDBm resize them to the actual trace
            // length later, and a length of 0 makes the first ExecuteTraceMath resize.
            for (int index = 0; index < TRACE_NUM; ++index)
		    {
                AllocSegment(_averagedTraceArray[index], m_sweepPoints.MaxValue);
		        _averagedTraceArray[index].Resize(0);

                AllocSegment(_displayTraceArray[index], m_sweepPoints.MaxValue);
		        _displayTraceArray[index].Resize(0);
                
                AllocSegment(_tempOutputArray[index], m_sweepPoints.MaxValue);
		        _tempOutputArray[index].Resize(0);
		    }
            AllocSegment(_tempInputInWattArray, m_sweepPoints.MaxValue);
		    _tempInputInWattArray.Resize(0);
            AllocSegment(_clearedTraceReference, m_sweepPoints.MaxValue);
		    _clearedTraceReference.Resize(0);

		    // The MAC object is enabled only once buffers exist, and disabled first in
		    // ReleaseResources.
		    m_macMeas.Enabled = true;

			_triggerParamEvents.PrepareResources();

		}
		/// <summary>
		/// Called when the state machine leave the prepared state.
		/// Resources allocated in PreparedToRun should deallocated here.
		/// Release all optional resources.  This would allow some background tasks
		/// for example to be performance by the CPU
		/// </summary>
		public override void ReleaseResources()
		{
			m_macMeas.Enabled = false;

			// Drops the result traces from the holders so the display no longer refers to them.
			for (int index = 0; index < m_resultTraceHolders.Length; ++index)
			{
				m_resultTraceHolders[index].ResultTrace = null;
			}

			// Clears any alert raised by the compensated gate length dependency.
			var dep = DependencyResolver.GetDependencyInfo(typeof (CompensatedGateLengthDepInfo));
			((CompensatedGateLengthDepInfo)dep).ClearSettingAlert();
			
			base.ReleaseResources();
		}

		public override void Start()
        {
            // Looks the dependency up by its name string; the compensated gate length is computed
            // before base.Start starts the MAC object.
            var dep = (CompensatedGateLengthDepInfo) DependencyResolver.GetDependencyInfo("CompensatedGateLengthDepInfo");
            dep.CalculateCompensatedGateLength(); // The resulting compensated gate must be set prior to the MAC being running (typically as a result of base.Start())
            base.Start();
        }


		/// <summary>
		/// Update Measurement Display Traces
		/// find the minimum number of points across the bucket array
		/// </summary>
		/// <param name="newPoints"></param>
		private void UpdateAllDisplayTraces(int newPoints)
		{
			// Traces with update off keep their last displayed values.
			for (int traceNum = 0; traceNum < TRACE_NUM; traceNum++)
			{
                if (!m_traceUpdateArray[traceNum].Value) {continue;}
				

                // The valid-bucket count comes from the MAC object even for a full-sweep update,
                // where newPoints is the sweep-point count.
                m_numValidBucketArray[traceNum].Value = m_macMeas.NumValidBuckets;
				m_resultTraceHolders[traceNum].NumberOfPoints = m_sweepPoints.Value;
                m_resultTraceHolders[traceNum].ValidNumberOfPoints = newPoints;
                // Start frequency is center minus half the span; for a 1 GHz center and 20 MHz
                // span it is 990 MHz.
                m_resultTraceHolders[traceNum].StartFrequency = m_centerFrequency.Value - m_span.Value / 2;
				m_resultTraceHolders[traceNum].Span = m_span.Value;
                // If a MAC trace is shorter than the valid count, the flag is cleared and the
                // method returns, so later traces are not refreshed in this pass.
                if(m_macMeas.ResultTrace[traceNum].Length >= newPoints)
                {
				    UpdateDisplayTrace(traceNum, GetResultTrace(traceNum));
                    m_resultsUpdated = true;
                }
                else
                {
					m_resultsUpdated = false;
					return;
                }
			}
		}

        /// <summary>
        /// A Write trace displays the trace it is passed, which is the MAC result, copied into
        /// the display buffer. Average, max and min hold traces display the linear output of
        /// ExecuteTraceMath converted back to dBm. For those, the trace argument is not read.
        /// </summary>
        private void UpdateDisplayTrace(int traceNum, ArraySegmentEx<float> trace)
		{
			if (GetTraceType(traceNum) == TraceType.Write)
			{
                // A Write trace copies the MAC result straight into the display buffer.
                m_traceArray[traceNum].Value = ListValueUtil.CopyAndGetSAListValue(trace, _displayTraceArray[traceNum]);
				return;
			}
			// ConvertWattToDBm resizes the display buffer to the scratch length before filling it.
			ConvertWattToDBm(_tempOutputArray[traceNum], _displayTraceArray[traceNum]);
            m_traceArray[traceNum].Value = ListValueUtil.GetSAListValue(_displayTraceArray[traceNum]);
		}

		private TraceType GetTraceType(int traceNum)
		{
			// The enum parameter value is cast to TraceType.
			return (TraceType)m_traceTypeArray[traceNum].Value;
		}
		
		private Averaging.AverageType GetAverageType(TraceType traceType)
		{
			// Types missing from the map fall back to Scalar.
			if (AverageTypeMap.ContainsKey(traceType))
			{
				return AverageTypeMap[traceType];
			}

			return Averaging.AverageType.Scalar;
		}

		/// <summary>
		/// srcTrace is the displayed dBm buffer and tgtTrace the committed linear buffer. Max hold
		/// starts at 0 so any power exceeds it, min hold at +Infinity so any power is below it, and
		/// average continues from the displayed trace converted to linear.
		/// </summary>
		private static void InitializeTraceValues(TraceType traceType, ArraySegmentEx<float> srcTrace, ArraySegmentEx<float> tgtTrace)
		{
			if (traceType == TraceType.MaxHold)
			{
				MathUtilities.Memset(tgtTrace, 0f);
				return;
			}

			if (traceType == TraceType.MinHold)
			{
				MathUtilities.Memset(tgtTrace, float.PositiveInfinity);
				return;
			}

			if (traceType == TraceType.Average)
			{
				ConvertDbmToWatt(srcTrace, tgtTrace);
			}

			return;
		}

		private void ExecuteTraceMathAll(bool isPartialUpdate)
		{
			// Only traces with update on are combined; the others keep their committed buffers.
			for (int i = 0; i < TRACE_NUM; ++i)
			{
				if (m_traceUpdateArray[i].Value)
				{
					ExecuteTraceMath(i, isPartialUpdate);
				}
			}
		}

		private ArraySegmentEx<float> GetResultTrace(int traceNum)
		{
			// Unwraps the MAC result trace for trace traceNum.
			return m_macMeas.ResultTrace[traceNum].InnerObject;
		}

		private void ExecuteTraceMath(int traceNum, bool isPartialUpdate)
		{
		    // Write traces, and MAC traces shorter than the valid-bucket count, are skipped.
		    if (m_macMeas.ResultTrace[traceNum].Length >= m_macMeas.NumValidBuckets && (!(GetTraceType(traceNum).Equals(TraceType.Write))))
            {
                var totalNumPnts = GetResultTrace(traceNum).Length;
                // During a partial update the sweep in progress is counted as one more, so with 3
                // completed averages it is combined as the 4th.
                int numberAverageCount = AverageCounter.Value;
				// Partial update happens in NewDataEvent, the unseen trace should be counted.
				if(isPartialUpdate)
					numberAverageCount += 1;
			    // A changed point count, for example after a sweep-points change, resizes the
			    // committed, scratch and input buffers together.
			    if (_averagedTraceArray[traceNum].Length != totalNumPnts)
			    {
                    _averagedTraceArray[traceNum].Resize(totalNumPnts);
                    _tempOutputArray[traceNum].Resize(totalNumPnts);
                    _tempInputInWattArray.Resize(totalNumPnts);
			    }

                // The committed buffer is copied into scratch so the combine can run without
                // touching the committed values.
                _averagedTraceArray[traceNum].CopyTo(_tempOutputArray[traceNum], 0, 0, totalNumPnts);
                ConvertDbmToWatt(GetResultTrace(traceNum), _tempInputInWattArray);
                // Only the first NumValidBuckets points are combined, using the rule mapped from
                // the trace type.
                Averaging.DoAverage(_tempInputInWattArray, _tempOutputArray[traceNum],
					m_macMeas.NumValidBuckets, numberAverageCount, GetAverageType(GetTraceType(traceNum)));
                
				// Only the end-of-sweep pass commits the combined result.
				if (!isPartialUpdate)
				{
					_tempOutputArray[traceNum].CopyTo(_averagedTraceArray[traceNum], 0);
				}
			}
		}

		private ListValue UpdateMeasReadFetchData(int index)
		{
			// Read/fetch result n (1..3) returns trace n; any other index, including the fourth
			// result the constructor declares, returns null.
			if (index > 0 && index <= TRACE_NUM)
			{
				return m_traceArray[index - 1].Value;
			}

			return null;
		}

		protected override bool GetCalcDataParameters(CalcDataCommandType commandType, int index, out double xMagnifier, out bool isComplex)
		{
			xMagnifier = 1d;
			isComplex = false;
			bool validTrace;

			// Trace indexes 0..2 are valid, except that index 0 is rejected for Flatness and
			// LimitFailTrace commands.
			if (index >= 0 && index < TRACE_NUM)
			{
				validTrace = true;
			}
			else
			{
				validTrace = false;
			}
			
			if(commandType == CalcDataCommandType.Flatness && index == 0)
			{
                validTrace = false;
			}
            if (commandType == CalcDataCommandType.LimitFailTrace && index == 0)
            {
                validTrace = false;
            }
			return validTrace;
		}

		public override void DoAutoCouple(CoupleType option)
		{
			bool autoCoupled = option == CoupleType.Auto;

            // Resolving is deferred so all auto flags change before a single Resolve pass.
            DependencyResolver.DeferResolve();

            // The center frequency step auto flag exists only when UseCFStep bound it.
            if (m_centerFreqStepAuto != null)
                m_centerFreqStepAuto.Value = autoCoupled;
			m_detectorAuto.Value = autoCoupled;
			m_resBwAuto.Value = autoCoupled;
			m_videoBwAuto.Value = autoCoupled;
			m_vBwRbwAuto.Value = autoCoupled;
			m_spanRbwAuto.Value = autoCoupled;
			m_sweepTimeAuto.Value = autoCoupled;

            IBooleanParameterArray detAutoArray = DataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.DetectorAutoArray);
            // Every detector auto entry is set, not just the single detector auto parameter.
            for (int index = 0; index < detAutoArray.Size; ++index)
			{
                detAutoArray[index].Value = autoCoupled;
			}

            DependencyResolver.Resolve();

			// Auto coupling posts an advisory message; manual coupling clears the message line.
			if (m_messageService != null)
			{
				if (autoCoupled)
				{
                    m_messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.AdvisorUserCoupling));
				}
				else
				{
					m_messageService.ClearMsgLine();
				}
			}
		}

		/// <summary>
		/// Make a MarkerPeakSearch
		/// </summary>
		private void MarkerPeakSearch(int scpiMarkerIndex)
		{
			// The SCPI marker suffix is passed straight to the marker handler.
			MarkerDataHandler.PeakSearch(scpiMarkerIndex);
		}

        public void MarkerPeakSearch()
        {
            // The UI form runs a peak search on the currently selected marker.
            int markerIndex = DataDictionary.SafeGet<IIntParameter>("SelectedMarker").Value;
            MarkerDataHandler.PeakSearch(markerIndex);
        }

		#region Span Event Handlers

		public void FullSpan()
		{
			// Sets the span to the span parameter's maximum.
			m_span.Value = m_span.MaxValue;
		}

		public void LastSpan()
		{
			// Goes back to the span value the parameter held before its last change.
			m_span.Value = m_span.PreviousValue;
		}

		#endregion

		public void ClearTrace(int num)
		{
			// The trace number is 1-based; numbers above TRACE_NUM post an error and return.
			if (num > TRACE_NUM)
			{
				m_messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, "Invalid trace number");
				return;
			}

			lock (SyncRoot)
			{
                // An empty trace is left as it is. Otherwise every point becomes float.MinValue,
                // or float.MaxValue for min hold, and only the displayed trace parameter is
                // replaced; the committed linear buffers are not touched.
                if (m_traceArray[num - 1].Value.Length != 0)
				{
                    float defaultRefValue = float.MinValue;
					if(GetTraceType(num - 1).Equals(TraceType.MinHold))
					{
                        defaultRefValue = float.MaxValue;
					}

                    _clearedTraceReference.Resize(m_traceArray[num - 1].Value.Length);
                    for (int i = 0; i < m_traceArray[num-1].Value.Length; i++)
                    {
                        _clearedTraceReference[i] = defaultRefValue;
                    }
                    m_traceArray[num - 1].Value = ListValueUtil.GetSAListValue(_clearedTraceReference);
					m_resultsUpdated = true;
				}

				// The display timestamp is updated even when nothing was cleared.
				UpdateDisplaySyncRootTimeStamp();
			}
		}
		private void ClearTrace(ClearTraceNum num)
		{
			// The enum value is used as the 1-based trace number.
			ClearTrace((int)num);
		}

		public void ClearAllTraces()
		{
			// Clears traces 1 to TRACE_NUM in order.
			for (int num = 1; num <= TRACE_NUM; ++num)
			{
				ClearTrace(num);
			}
		}

        private void EventHandle_AbortAndRestart(object sender, EventArgs e)
		{
			// Shared handler for parameter changes that need a new sweep.
			AbortAndRestart();
		}

		private void DiagDataAcqParamGroup_UpdateDiagAcqData(object sender, EventArgs e)
		{
			// The source values go into the MAC object at once, and the restart makes them take
			// effect.
			EventArgsDiagAcq diagDataAcqEventArgs = e as EventArgsDiagAcq;
			// get diagnostic physic source live or recorded parameters
			m_macMeas.DataSourceLocationType = diagDataAcqEventArgs.PhysicsSourceLocationType;
			m_macMeas.DataSourceLocation = diagDataAcqEventArgs.PhysicsSourceLocation;
			m_macMeas.DataSourceSimulationType = diagDataAcqEventArgs.SimulationType;

			AbortAndRestart();
		}

		private void OnTraceUpdateChanged(object sender, EventArgs e)
		{
			var trace = (IBooleanParameter)sender;
			// Switching a trace off only stops its updates; switching it on restarts so it fills
			// from a fresh sweep.
			if (trace.Value)
			{
				AbortAndRestart();
			}
		}

		protected override void OnAppPresetting(object sender, EventArgs e)
		{
			base.OnAppPresetting(sender, e);
            var elecAtt = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            // After the base preset, the electrical attenuation state is enabled again.
            elecAtt.Enabled = true;
		}

		/// <summary>
		/// Power conversion from dBm to Watt
		/// </summary>
		/// <param name="input"></param>
		/// <param name="output"></param>
		private static void ConvertDbmToWatt(ArraySegmentEx<float> input, ArraySegmentEx<float> output)
		{
			// Computes 10^(x/10) for each input point: -30 gives 1e-3, 0 gives 1 and 10 gives 10.
			// It writes input.Length values and does not resize output.
			for (int i = 0; i < input.Length; ++i)
			{
				output[i] = (float)Math.Pow(10, Convert.ToDouble(input[i] / 10d));
			}
		}
		/// <summary>
		/// Power conversion from Watt to dBm
		/// </summary>
		/// <param name="input"></param>
		/// <param name="output"></param>
		private static void ConvertWattToDBm(ArraySegmentEx<float> input, ArraySegmentEx<float> output)
		{
			// Resizes output to the input length, then writes 10·log10 of each point: 100 gives 20
			// and 1e-3 gives -30; an infinite result is clamped to ±1000.
			if(input.Length != output.Length)
				output.Resize(input.Length);
			for (int i = 0; i < input.Length; ++i)
			{
				float res = (float)(10 * Math.Log10(Convert.ToDouble(input[i])));

				if (float.IsPositiveInfinity(res))
					res = MaxPowerValue;
				else if (float.IsNegativeInfinity(res))
					res = MinPowerValue;
				output[i] = res;
			}
		}

		private void AutoScaling()
		{
			float max = float.MinValue;
			float min = float.MaxValue;

			// Only visible, non-empty traces count towards the range.
			for (int traceNum = 0; traceNum < m_traceArray.Size; ++traceNum)
			{
                if (m_traceArray[traceNum].Value.Length != 0 && m_traceVisibleArray[traceNum].Value)
                {
                    max = Math.Max(max, FindPeak(m_traceArray[traceNum].Value));
                    min = Math.Min(min, FindNegativePeak(m_traceArray[traceNum].Value));
                }
			}

			// In gate view the zero-span trace also counts towards the range.
			if (m_gateView.Value)
			{
				float gateMax = float.MinValue;
				float gateMin = float.MaxValue;

				foreach (double pt in m_zeroSpanTraceHolder.Trace)
				{
                    gateMax = (float)Math.Max(Convert.ToDouble(gateMax), pt);
                    gateMin = (float)Math.Min(Convert.ToDouble(gateMin), pt);
				}
				max = Math.Max(gateMax, max);
				min = Math.Min(gateMin, min);
			}

			// Defaults of 10 per division and reference 0 are used when no finite range was found.
			int divisionsNumber = 10;
			float scaling = 10;
			float refLevel = 0;

			if(max != float.MinValue && min != float.MaxValue 
                && !float.IsInfinity(max) && !float.IsNegativeInfinity(min))
			{
				if (max != float.MaxValue)
				{
					// Scale grows by 5 until the range fits in 9 of the 10 divisions or reaches
					// the parameter maximum. For max 25 and min -90 the range of 115 gives 15 per
					// division, and the reference then rises in steps of 15 to 30, covering 30
					// down to -120.
					while (max - min > (scaling * (divisionsNumber - 1)) && scaling < m_yScalePerDiv.MaxValue)
					{
						scaling += 5;
					}

					// The last step can go past the maximum, so the scale is clamped back to it.
					if (scaling > m_yScalePerDiv.MaxValue)
						scaling = (float)m_yScalePerDiv.MaxValue;

					while (refLevel - scaling * divisionsNumber > min)
					{
						refLevel -= scaling;
					}

					while (refLevel < max)
					{
						refLevel += scaling;
					}
				}
			}

			m_yScalePerDiv.Value = scaling;
			// The reference value depends on the reference position: bottom uses the computed top
			// level, center subtracts half of the 10 divisions and top subtracts the full 10
			// divisions.
			switch ((YRefPosition)m_yRefPosition.Value)
			{
				case YRefPosition.BottomPosition:
					m_yRefValue.Value = refLevel;
					break;
				case YRefPosition.CentrePosition:
					m_yRefValue.Value = refLevel - (scaling * divisionsNumber) / 2d;
					break;
				case YRefPosition.TopPosition:
					m_yRefValue.Value = refLevel - (scaling * divisionsNumber);
					break;
			}
		}

		private float FindPeak(SAListValue<float> trace)
		{
			// Returns float.MinValue for an empty trace; AutoScaling only calls it for non-empty
			// traces.
			float peak = float.MinValue;
			foreach (float i in (ListValue)trace)
			{
				if (i > peak)
				{
					peak = i;
				}
			}
			return peak;
		}

		private float FindNegativePeak(SAListValue<float> trace)
		{
			// Returns float.MaxValue for an empty trace.
			float negPeak = float.MaxValue;
			foreach (float i in (ListValue)trace)
			{
				if (i < negPeak)
				{
					negPeak = i;
				}
			}
			return negPeak;
		}

		protected virtual void SetSupportedTriggerSource()
		{
			// In WCDMA mode the protocol event source is hidden and disabled, and the external
			// array source stays visible but disabled.
			if (MeasurementMode.Equals(MeasMode.WCDMA))
			{
				TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary,
                                                                TriggerSource.ProtocolEvent,
                                                                TriggerUtils.MeasurementSupportLevel.DisabledAndInvisible);
				TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary,
                                                                TriggerSource.ExternalArray,
                                                                TriggerUtils.MeasurementSupportLevel.DisabledButVisible);
			}
		}

        protected override void SwappedIn()
        {
            // Each time the measurement is swapped in, the microwave path settings are checked
            // again against the implemented paths.
            base.SwappedIn();
            var Microwavepath = _dataDictionary.SafeGet<System.Collections.Hashtable>("Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, Microwavepath);
        }


        #region Extenal Gain related Operations

        private void GetReferenceOfExtGains()
        {
            // Each external gain field is null if its key is missing or holds another parameter
            // type.
            m_extGainPreamp = DataDictionary["ExtGainPreampDb"] as IRelativeAmplitudeParameter;
            m_extGainMS = DataDictionary["ExtGainMsDb"] as IRelativeAmplitudeParameter;
            m_extGainBTS = DataDictionary["ExtGainBtsDb"] as IRelativeAmplitudeParameter;
            m_extGainValueSelection = DataDictionary["ExternalGainValueSelection"] as IEnumParameter;
        }

        /// <summary>
        /// return in dB which selected by user.
        /// </summary>
        /// <returns></returns>
        protected double GetExtGainValue()
        {
            // PreAmp returns the preamp gain, Bts the BTS gain and any other selection the MS
            // gain; 0 is returned when the selection or the chosen gain is missing.
            if (m_extGainValueSelection != null)
            {
                if ((ExtGain)m_extGainValueSelection.Value == ExtGain.PreAmp)
                {
                    if (m_extGainPreamp == null)
                        return 0;

                    return m_extGainPreamp.Value;
                }
                else if ((ExtGain)m_extGainValueSelection.Value == ExtGain.Bts)
                {
                    if (m_extGainBTS == null)
                        return 0;

                    return m_extGainBTS.Value;
                }

                if (m_extGainMS == null)
                    return 0;

                return m_extGainMS.Value;
            }

            return 0;
        }


        private void InitializeExtGainEvents()
        {
            if (m_extGainValueSelection != null)
            {
                if (m_extGainPreamp != null)
                    m_extGainPreamp.ValueChanged += ExtGainPreamp_ValueChanged;

                if (m_extGainMS != null)
                    m_extGainMS.ValueChanged += ExtGainMs_ValueChanged;

                if (m_extGainBTS != null)
                    m_extGainBTS.ValueChanged += ExtGainBts_ValueChanged;
            }
        }

        private void ExtGainPreamp_ValueChanged(object sender, EventArgs e)
        {
            if ((ExtGain)m_extGainValueSelection.Value == ExtGain.PreAmp)
                AbortAndRestart();
        }

        private void ExtGainMs_ValueChanged(object sender, EventArgs e)
        {
            if ((ExtGain)m_extGainValueSelection.Value == ExtGain.MS)
                AbortAndRestart();
        }

        private void ExtGainBts_ValueChanged(object sender, EventArgs e)
        {
            if ((ExtGain)m_extGainValueSelection.Value == ExtGain.Bts)
                AbortAndRestart();
        }

        #endregion
    }
}
