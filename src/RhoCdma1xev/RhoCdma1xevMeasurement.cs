/*
 * Runs a forward-link modulation-accuracy (rho) measurement for the CDMA1XEVDO mode by connecting
 * framework parameters to a demodulating MAC object and a results generator. The constructor reads
 * parameters from the data dictionary, subscribes change handlers and builds the dependency
 * resolver. ConstructRelationWithMac must then create the MAC, the results generator and the IQ
 * acquisition helpers before the framework calls the state methods. In each cycle, OnSetup copies
 * the parameters into the MAC and takes a snapshot of the post-processing settings, and
 * OnAcquisition starts the MAC on one slot index. OnMacCompleted then signals that data is ready,
 * and OnProcessResults re-runs the MAC until the snapshot matches the live parameters before it
 * generates results. A parameter change either aborts and restarts the measurement, or only asks
 * for the data already acquired to be processed again.
 */
using System;using System.Collections;using System.Runtime.InteropServices;using System.Text;using Agilent.Common.MemoryManager;using BriroDor.Application;using BriroDor.Application.CDMA1XEVDO;using BriroDor.Framework.Internal;using BriroDor.Instrument.Shared;using BriroDor.Instrument.Shared.Utils;using BriroDor.InstInterfaces;using BriroDor.MAC;using BriroDor.MAC.CaptureBufferEnums;using BriroDor.MAC.EVDO;using BriroDor.MAC.MiscEnums;using BriroDor.MAC.PhysicsEnums;using BriroDor.Measurements;using BriroDor.Measurements.MeasurementOperation;using BriroDor.Measurements.Misc;using BriroDor.Serialize;using BriroDor.StateMachine;using BriroDor.Types;using BriroDor.Utils;using Common.DR;using Keysight.Ccl.Api;using Keysight.Ccl.Api.UI;using Keysight.Ccl.Api.UI.Scpi;using Keysight.Ccl.Api.UI.UIAdapters;using Keysight.NativeMemory.Arrays;using Keysight.SA.Data;using Xsa.Measurement.Core;
using Agilent.SAPhysics.SweptBuckets;
using BriroDor.Data;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;

namespace BriroDor.Measurements.RhoCdma1xev
{
    /// <summary>
    /// Rho Measurement.
    /// </summary>
    public class RhoCdma1xevMeasurement : MeasurementBase,IIQCaptureMeasurement
    {
        #region class members

        //variables used for viewswitch
        object m_lock = new Object();
        /// <summary>
        /// Boxed flag that OnMacCompleted sets to true after each MAC completion. That method also
        /// uses this object as its lock target while it sets the completion flags. The constructor
        /// sets it to false again.
        /// </summary>
        object m_JustDidAcq = (Boolean)false;

        /// <summary>
        /// Demodulating MAC object, created in ConstructRelationWithMac and cleared in Dispose.
        /// Setup, acquisition, abort, processing and several handlers use it without a null check.
        /// It is therefore unusable until ConstructRelationWithMac has run, and again after
        /// Dispose.
        /// </summary>
        private MAC.RhoCdma1xevMac m_MacMeas;
        /// <summary>
        /// Turns MAC output into result vectors. OnReady calls RestartGo on it, and
        /// OnProcessResults calls FirstSlotGo and ResultsGo. ExitProcessResults reads its
        /// IsSyncError flag to decide whether the next pass must reset results.
        /// </summary>
        private RhoCdma1xevResultsGenerator m_ResultsGenerator;
        /// <summary>
        /// Copy of every parameter that affects post-processing. TakePostprocessParamGroupSnapShot
        /// fills it, and IsPostprocessParamGroupConsistent compares it field by field with the live
        /// parameters. This shows whether any setting changed after the MAC was configured for the
        /// data being processed.
        /// </summary>
        private PostProcessParameterGroup m_PostProcessParameterGroup;
        /// <summary>
        /// OnMacCompleted sets this to true. It is passed to ResultsGo and then cleared after every
        /// processing pass, and OnSetup also clears it, so each completion is reported to the
        /// generator once.
        /// </summary>
        private bool m_MacCompleted;
        /// <summary>
        /// Fetched from the service provider in the constructor and used only by DoAutoCouple,
        /// which checks it for null before posting or clearing messages.
        /// </summary>
        private IMessageService m_messageService;

        /// <summary>
        /// Runs extra setup operations just before the MAC's own Setup in
        /// ResetMacParametersOnSetup. An RF input power range assignment operation is added only
        /// when RF power ranging is available.
        /// </summary>
        private SetupAssistant m_setupAssistant;
        /// <summary>
        /// Serializer for saved measurement results. ConstructMeasResult builds it with this
        /// measurement's SyncRoot and a list of parameter keys to leave out.
        /// </summary>
        private RhoCdma1xevMeasResultSerializer m_xsb;

        //Preseletor events
        private PreselectorParamEvents _preselectorEvents;
        //Trigger events
        private TriggerParamEvents _triggerParamEvents;

        /// <summary>
        /// Data dictionary of the parent application, separate from this measurement's own
        /// DataDictionary. Here it is only used to read the platform hashtable.
        /// </summary>
        private IDataDictionary m_AppDataDictionary;
        /// <summary>
        /// Platform database hashtable loaded by GetAppDatabase. CreateStateFactories passes it to
        /// several factories, and DoAutoAttenation reads MaxIFBW from it, so it must be loaded
        /// before CreateStateFactories runs.
        /// </summary>
        private Hashtable m_Platform;
        /// <summary>
        /// Diagnostic acquisition parameter group under the measurement's SCPI root. Its
        /// UpdateDiagAcqData event moves the data source of the MAC and of the IQ engine, then
        /// restarts.
        /// </summary>
        private ParamGroupDiagAcq m_diagDataAcqParamGroup;

        /// <summary>
        /// Cent Freq
        /// </summary>
        IFrequencyParameter m_CenterFreq;
        /// <summary>
        /// Center frequency step. InitializeDataObjectHandlers reads its value once to build the
        /// constant step provider of the center frequency, and it is registered for restart.
        /// </summary>
        IFrequencyParameter m_CenterFreqStep;
        /// <summary>
        /// DoAutoCouple writes this flag: true for SLOW coupling and false for every other coupling
        /// type.
        /// </summary>
        IBooleanParameter m_CenterFreqStepState;
        /// <summary>
        /// InfoBw 
        /// </summary>
        IFrequencyParameter m_InfoBw;
        /// <summary>
        /// Sample rate shown to the user. StoreRawdataToCaptureBuffer sets it to 1 / SampleInterval
        /// of the last stored acquisition, so an interval of 1e-7 gives 1e7.
        /// </summary>
        IDoubleParameter m_sampleRate;

        //Electronial atten
        IRelativeAmplitudeParameter m_ElectricalAtten;
        /// <summary>
        /// Receives the electrical attenuation that the auto-attenuation operator computes in
        /// DoAutoAttenation; user code does not write it.
        /// </summary>
        IDoubleParameter m_autoCalcElecAtten; //internally updated by DoAutoCalcAtten
        /// <summary>
        /// Electrical attenuator on/off state. It is one input of AutoAttenRequired and also picks
        /// the attenuator combination type passed to the operator.
        /// </summary>
        IBooleanParameter m_EnableElectricalAtten;
        /// <summary>
        /// Mechanical attenuation copied to the MAC in AcquisitionSetup. DoAutoAttenation also uses
        /// it as the starting value of the auto-attenuation search.
        /// </summary>
        IRelativeAmplitudeParameter m_MechanicalAtten;
        /// <summary>
        /// Receives the mechanical attenuation computed by the auto-attenuation operator. It is
        /// written alongside m_autoCalcElecAtten after each operator run.
        /// </summary>
        IDoubleParameter m_autoCalcMechAtten; //internally updated by DoAutoCalcAtten
        /// <summary>
        /// Copied unchanged to the MAC's ElecAttBypass in AcquisitionSetup on every setup.
        /// </summary>
        IBooleanParameter m_ElecAttBypass;

        //Preamp
        IBooleanParameter m_InternalPreamp;
        /// <summary>
        /// Internal preamp band. It is registered for restart, so a change starts a new acquisition
        /// rather than only a reprocess.
        /// </summary>
        IEnumParameter m_InternalPreampBand;
        /// <summary>
        /// Pre-adjust attenuation method. It may be missing from the dictionary, in which case
        /// CreateStateFactories creates a detached parameter so that later casts to
        /// PreAdjustAttenMethod always have an object to read.
        /// </summary>
        IEnumParameter m_PreAdjustAtten;
        /// <summary>
        /// Optional attenuation-range parameter. When it exists, touching it sets the enforce flag
        /// and restarts, which forces auto attenuation on the next setup.
        /// </summary>
        IEnumParameter m_OptAttenMinClip;
        /// <summary>
        /// One-shot request for auto attenuation. OptAttenMinClipDataTouched sets it, and AutoAtten
        /// clears it after the operator runs, so one request causes at most one forced run.
        /// </summary>
        IBooleanParameter m_EnforceAutoAtten;
        /// <summary>
        /// Peak-to-mean ratio passed to the auto-attenuation operator. If this key or the range
        /// parameter is missing, CreateStateFactories switches auto ranging off.
        /// </summary>
        IRelativeAmplitudeParameter m_PeakToMeanRatio;
        /// <summary>
        /// Tells whether an electrical attenuator exists. It feeds both AutoAttenRequired and
        /// GetAttenCombinationType.
        /// </summary>
        IBooleanParameter m_ElecAttenAvailable;

        //Reference Osc
        IEnumParameter m_refOscSrc;
        /// <summary>
        /// External frequency reference value. Any change aborts and restarts the measurement
        /// through AbortAndRestartMeas.
        /// </summary>
        IFrequencyParameter m_refFreq;

        //Input Control
        IEnumParameter m_rfSignalInput;
        /// <summary>
        /// Input coupling. A change aborts and restarts, just like the RF signal input.
        /// </summary>
        IEnumParameter m_inputCoupling;

        //Aux and Periodic Timer control
        IEnumParameter m_trigger1OutMode;
        /// <summary>
        /// These trigger output modes and polarities, together with the one just above, each abort
        /// and restart the measurement on any value change.
        /// </summary>
        IEnumParameter m_trigger1OutPolarity;
        IEnumParameter m_trigger2OutMode;
        IEnumParameter m_trigger2OutPolarity;

        //External Gains
        IRelativeAmplitudeParameter m_extGainPreamp;
        /// <summary>
        /// External gains in dB. GetExtGainValue returns the one chosen by m_extGainValueSelection,
        /// and a change restarts the measurement only when the changed gain is the selected one.
        /// </summary>
        IRelativeAmplitudeParameter m_extGainMS;
        IRelativeAmplitudeParameter m_extGainBTS;
        /// <summary>
        /// Chooses between the Preamp, BTS and MS external gains. If this parameter is null,
        /// external gain counts as 0 dB and no gain handlers are subscribed.
        /// </summary>
        IEnumParameter m_extGainValueSelection;

        /// <summary>
        /// Input switch
        /// </summary>
        IEnumParameter m_dataSource;

        //Modes
        IEnumParameter m_PlSubType; // m_subTypeDef 0:" Sub-Type 0+1", 1:" Sub-Type 2", 2:" Sub-Type 3"
        /// <summary>
        /// ResetMacParametersOnSetup copies this to the MAC's MeasSlotType: the Active value maps
        /// to ACTIVE, and every other value maps to IDLE.
        /// </summary>
        IEnumParameter m_MeasSlotType; // 0:"Active Set", 1:"Idle Set", 

        /// <summary>
        /// The Number of Captured Slots
        /// </summary>
        IIntParameter m_CapInterval;
        /// <summary>
        /// Measurement Offset
        /// </summary>
        IIntParameter m_measOffset;
        /// <summary>
        /// PN Offset
        /// </summary>
        IIntParameter m_pnOffset;
        /// <summary>
        /// Sync Start Slot
        /// </summary>
        IIntParameter m_syncStartSlot;
        /// <summary>
        /// When true, ResetMacParametersOnSetup puts the MAC in set-start mode and passes
        /// m_syncStartSlot as the desired slot index. When false, the MAC runs in averaging mode
        /// and the slot value is ignored.
        /// </summary>
        IBooleanParameter m_syncStartSlotState;

        /// <summary>
        /// Measurement Type
        /// </summary>
        IEnumParameter m_measType;

        /// <summary>
        /// Modulation Format
        /// </summary>
        IEnumParameter m_dataModScheme;

        /// <summary>
        /// Preamble Length (0-1024)
        /// </summary>
        IIntParameter m_preambleLength;
        /// <summary>
        /// Sent to the MAC as the preamble auto-detect flag, next to the preamble length value.
        /// Both are registered for restart and are part of the post-processing snapshot.
        /// </summary>
        IBooleanParameter m_preambleLengthState;

        ///<summary>
        /// Select Active Data Channel
        ///</summary>
        IEnumParameter m_activeDataChan;

        ///<summary>
        /// MAC Position
        ///</summary>
        IEnumParameter m_macPosition;

        //Limits
        IDoubleParameter m_rhoPilotLimit;
        /// <summary>
        /// Pass/fail limits. Each one only reprocesses results on change and is part of the
        /// post-processing snapshot. PresetLimits overwrites them, through the same dictionary
        /// keys, when a preset other than DefaultNormal is chosen.
        /// </summary>
        IDoubleParameter m_rhoMACLimit;
        IDoubleParameter m_rhoDataLimit;
        IDoubleParameter m_freqErrorLimit;
        IDoubleParameter m_pilotOffsetLimit;
        /// <summary>
        /// The MAC inactive power limit and the two data power limits switch between dB and linear
        /// values in UpdateLimitsForMeasTypeChanged. How to read their stored number therefore
        /// depends on the current Meas Type.
        /// </summary>
        IDoubleParameter m_maxMACInactivePwrLimit;
        IDoubleParameter m_maxDataActivePwrLimit;
        IDoubleParameter m_minDataActivePwrLimit;
        IDoubleParameter m_rhoOverallLimit;
        IDoubleParameter m_rhoPreambleLimit;
        IDoubleParameter m_rmsEVMLimit;
        IDoubleParameter m_peakEVMLimit;
        /// <summary>
        /// Timing error limit as a time value. PresetLimits sets it to 5e-8, which is 50 ns.
        /// </summary>
        ITimeParameter m_timingLimit;
        IDoubleParameter m_phaseLimit;

        /// <summary>
        /// Spectrum Inversion
        /// </summary>
        IEnumParameter m_spectrumInversion;

        /// <summary>
        /// Copied to the MAC's EvmIncludingIQOffset flag on every setup.
        /// </summary>
        IBooleanParameter m_evmResultIQOffset;
        /// <summary>
        /// Copied to the MAC's PreambleInclude flag, which the chip view uses.
        /// </summary>
        IBooleanParameter m_resultPreamble;

        /// <summary>
        /// Filter Alpha
        /// </summary>
        IDoubleParameter m_filterAlpha;
        /// <summary>
        /// Chip Rate
        /// </summary>
        IFrequencyParameter m_chipRate;

        /// <summary>
        /// Overall rho on/off. ResetMacParametersOnSetup maps ON to true for the MAC's OverallOnOff
        /// and every other value to false.
        /// </summary>
        IOnOffParameter m_RhoOverallState;

        /// <summary>
        /// set ifgain to AUTO/MAN, rho used it
        /// </summary>
        IBooleanParameter m_IfGainAutoMan;
        /// <summary>
        /// IF gain state. When it is true, AcquisitionSetup uses the platform's MaxIfGainInDb, and
        /// otherwise 0 dB. The auto-attenuation operator also receives it as IfGainHigh.
        /// </summary>
        IBooleanParameter m_IfGainState;

        /// <summary>
        /// ON turns on the MAC's multi-channel estimator; any other value turns it off.
        /// </summary>
        IOnOffParameter m_multiChannelEstimator;
        /// <summary>
        /// Only the Channel value turns on multi-channel timing compensation in the MAC.
        /// </summary>
        IEnumParameter m_timingEstination;

        /// <summary>
        /// Active-set power threshold in dB. It is always sent to the MAC, while m_activeSetChState
        /// tells the MAC whether to use it or its built-in rule.
        /// </summary>
        IRelativeAmplitudeParameter m_activeSetCh;
        IBooleanParameter m_activeSetChState;
        /// <summary>
        /// Idle slot threshold, sent as the MAC's RhoIdleSlotThreshold.
        /// </summary>
        IRelativeAmplitudeParameter m_idlSlotTh;

        /// <summary>
        /// Measurement interval. CreateStateFactories sets its default to 2048. It backs the chip
        /// step providers of the marker-in-chip parameters and bounds the X scale dependency infos
        /// of the non-CDP traces.
        /// </summary>
        IIntParameter m_MeasInterval;

        /// <summary>
        /// Radio device selector. CreateStateFactories uses the shared dictionary parameter when it
        /// exists and otherwise builds a standalone one with the enum default and instrument-setup
        /// save/recall.
        /// </summary>
        IEnumParameter<RadioDevice> m_RadioDevice;
        /// <summary>
        /// Preselector adjust, passed to the MAC as PreSelectorOffset and registered for restart.
        /// </summary>
        IFrequencyParameter m_PreselAdjust;

        //DIAG_ACQ
        /// <summary>
        /// Results for Trace 0-5 : IqPolarTrace,  MagTrace,  MagErrTrace,  PhaseTrace,  PhaseErrTrace,  IqWaveformTrace
        /// </summary>
        SAListParameterArray<double> m_ResultsVectors;
        /// <summary>
        /// List parameter that returns the IQ polar trace to SCPI. UpdateMeasReadFetchData rebuilds
        /// it from the MAC's raw IQ data on every query of that index.
        /// </summary>
        IListParameter m_vresIqTrace;
        /// <summary>
        /// The View Switch
        /// </summary>
        IEnumParameter m_ViewSwitch;
        /// <summary>
        /// The View Switch Number
        /// </summary>
        IIntParameter m_ViewSwitchNum;

        /// <summary>
        /// Y scale division for each trace view. UpdateScaleForMeasTypeChanged converts the CDP
        /// division and reference between dB and linear.
        /// </summary>
        IDoubleParameter m_yScaleDivMag;
        IDoubleParameter m_yScaleDivPhase;
        IDoubleParameter m_yScaleDivEvm;
        IDoubleParameter m_yScaleDivIQWF;
        IDoubleParameter m_yScaleDivChipPower;
        IDoubleParameter m_yScaleDivCdp;
        IDoubleParameter m_yScaleRefMag;
        IDoubleParameter m_yScaleRefPhase;
        IDoubleParameter m_yScaleRefEvm;
        IDoubleParameter m_yScaleRefIQWF;
        IDoubleParameter m_yScaleRefChipPower;
        IDoubleParameter m_yScaleRefCdp;
        
        /// <summary>
        /// Y reference positions for each trace view. Only the CDP one has a dependency info of its
        /// own in InitDependencyResolver.
        /// </summary>
        IEnumParameter m_yScaleRefPosMag;
        IEnumParameter m_yScaleRefPosPhase;
        IEnumParameter m_yScaleRefPosEvm;
        IEnumParameter m_yScaleRefPosIQWF;
        IEnumParameter m_yScaleRefPosChipPower;
        IEnumParameter m_yScaleRefPosCdp;

        /// <summary>
        /// Y auto-scale flags. The CDP flag blocks the dB/linear rescaling in
        /// UpdateScaleForMeasTypeChanged while it is set.
        /// </summary>
        IBooleanParameter m_yScaleAutoMag;
        IBooleanParameter m_yScaleAutoPhase;
        IBooleanParameter m_yScaleAutoEvm;
        IBooleanParameter m_yScaleAutoIQWF;
        IBooleanParameter m_yScaleAutoChipPower;
        IBooleanParameter m_yScaleAutoCdp;
        /// <summary>
        /// These changeable flags are passed, together with m_isPresetting, to the Y auto-scaling
        /// dependency infos of each view.
        /// </summary>
        IBooleanParameter m_yScaleAutoChangeableMag;
        IBooleanParameter m_yScaleAutoChangeablePhase;
        IBooleanParameter m_yScaleAutoChangeableEvm;
        IBooleanParameter m_yScaleAutoChangeableIQWF;
        IBooleanParameter m_yScaleAutoChangeableChipPower;
        IBooleanParameter m_yScaleAutoChangeableCdp;

        /// <summary>
        /// X scale parameters. Dependency infos check the divisions and references of the non-CDP
        /// views against m_MeasInterval.
        /// </summary>
        IDoubleParameter m_xScaleDivMag;
        IDoubleParameter m_xScaleDivPhase;
        IDoubleParameter m_xScaleDivEvm;
        IDoubleParameter m_xScaleDivIQWF;
        IDoubleParameter m_xScaleDivChipPower;
        /// <summary>
        /// CDP X division. It is an integer, set to 16, 32, 64 or 128 from the channel type and
        /// sub-type in the two UpdateScale methods.
        /// </summary>
        IIntParameter m_xScaleDivCDP;
        IDoubleParameter m_xScaleRefMag;
        IDoubleParameter m_xScaleRefPhase;
        IDoubleParameter m_xScaleRefEvm;
        IDoubleParameter m_xScaleRefIQWF;
        IDoubleParameter m_xScaleRefChipPower;
        IIntParameter m_xScaleRefCDP;

        IEnumParameter m_xScaleRefPosMag;
        IEnumParameter m_xScaleRefPosPhase;
        IEnumParameter m_xScaleRefPosEvm;
        IEnumParameter m_xScaleRefPosIQWF;
        IEnumParameter m_xScaleRefPosChipPower;
        IEnumParameter m_xScaleRefPosCDP;

        /// <summary>
        /// X auto-scale flags. Each one is passed to the division and reference infos of its view.
        /// </summary>
        IBooleanParameter m_xScaleAutoMag;
        IBooleanParameter m_xScaleAutoPhase;
        IBooleanParameter m_xScaleAutoEvm;
        IBooleanParameter m_xScaleAutoIQWF;
        IBooleanParameter m_xScaleAutoChipPower;

        /// <summary>
        /// Display channel type. A change resets the CDP X division and reprocesses results, and
        /// CodeOrderValueChanged also uses it to pick the code level.
        /// </summary>
        IEnumParameter m_DisplayChannelType;
        /// <summary>
        /// Chip offset and the display options below only reprocess the existing data on change; no
        /// new acquisition starts.
        /// </summary>
        IIntParameter m_ChipOffset;
        IIntParameter m_IqChips;
        IOnOffParameter m_Interpolation;
        IOnOffParameter m_FortyfiveDegRot;
        IOnOffParameter m_FullVector;
        IOnOffParameter m_ChipDescrambling;
        IEnumParameter m_VecConstln;
        /// <summary>
        /// I/Q combined power bar. Besides reprocessing, it is passed to several marker dependency
        /// infos.
        /// </summary>
        IOnOffParameter m_IQCombined;
        /// <summary>
        /// Code order. A change bit-reverses the X position of markers on the CD power trace
        /// through ReverseOrder.
        /// </summary>
        IEnumParameter m_CodeOrder;

        /// <summary>
        /// Default should be 'false' meaning this is "not presetting"
        /// </summary>
        IBooleanParameter m_isPresetting;

        ///<summary>
        /// Selected Marker
        /// </summary>
        IIntParameter m_selectedMarker;
        ///<summary>
        /// Marker Type
        /// </summary>
        IEnumParameterArray m_markerType;
        /// <summary>A parameter which determines the trace to be marked</summary>
        IEnumParameterArray m_markerTrace;
        ///<summary>
        /// Marker Reference
        /// </summary>
        IIntParameterArray m_markerRefArray;
        ///<summary>
        /// Marker Y
        /// </summary>
        IDoubleParameterArray m_markerYArray;
        ///<summary>
        /// Marker X
        /// </summary>
        IDoubleParameterArray m_markerXArray;
        ///<summary>
        /// Marker State
        /// </summary>
        IBooleanParameterArray m_markerStateArray;
        ///<summary>
        /// Marker X value
        /// </summary>
        IDoubleParameterArray m_markerXIndexArray;
        ///<summary>
        /// Indicate if markers are coupled or not.
        /// </summary>
        IBooleanParameter m_markerCoupling;
        ///<summary>
        /// Marker chip
        /// </summary>
        IDoubleParameterArray m_markerInChip;
        ///<summary>
        /// Marker AbsX value
        /// </summary>
        IDoubleParameterArray m_markerAbsXArray;
        ///<summary>
        /// Marker function open or not.
        /// </summary>
        IBooleanParameterArray m_isMarkerFctnOnArray;
        ///<summary>
        /// Any markers are on.
        /// </summary>
        IBooleanParameter m_isAnyMarkerOn;

        /// <summary>
        /// Indicate the cent freq changed by user.
        /// </summary>
        IDoubleParameter m_fakeCenterFreq;
        /// <summary>
        /// Indicate the span changed by user.
        /// </summary>
        IDoubleParameter m_fakeSpan;
        /// <summary>
        /// Indicate the active measure result trace for marker determination.
        /// </summary>
        IIntParameterArray m_fakeMarkerTraceArray;
    
        /// <summary>
        /// Slot index for the next OnAcquisition. It cycles from 0 to m_CapInterval - 1, OnSetup
        /// resets it to 0, and only index 0 selects the Full demodulation pass.
        /// </summary>
        int m_measSlotIndex;
        /// <summary>
        /// Tells ResultsGo whether this pass analysed the desired slot. It is set at slot 0 and by
        /// MeasOffsetValueChanged, and cleared after every processing pass and on a reset in
        /// OnReady.
        /// </summary>
        bool m_measDesiredSlot;
        /// <summary>
        /// When true, OnProcessResults calls FirstSlotGo before ResultsGo. It is set for slot 0 and
        /// after a reset in OnReady, and cleared for later slots.
        /// </summary>
        bool m_capturedFirstSlot;
        /// <summary>
        /// Mark for reseting results.
        /// </summary>
        bool m_needResetResults = false;
        /// <summary>
        /// IQ acquisition engine used by the auto-attenuation or power-ranging operator. It stays
        /// null when the factory cannot create it, and then auto ranging is switched off.
        /// </summary>
        IMacSyncEngine m_CommonIqAcq;

        // Auto Range ON/OFF flag parameter.
        IBooleanParameter m_isAutoRangingEnabled;
        /// <summary>
        /// Peak power used to set the trigger levels. AutoAtten writes -999 when the operator did
        /// not run, and AutoPowerRanging writes the ranged peak power.
        /// </summary>
        private IDoubleParameter m_peakPowerHolder;
        /// <summary>
        /// Front-end gain mode. Auto runs AutoAtten, Manual only sets the trigger levels, and any
        /// other value tries power ranging before setting them.
        /// </summary>
        IEnumParameter m_FeGainMode; //AutoMan Off
        /// <summary>
        /// Created only when RF input power ranging is not available.
        /// </summary>
        private AutoAttenuator m_AutoAttenMop;
        /// <summary>
        /// Created only when RF input power ranging is available, so at most one of the two
        /// operators exists.
        /// </summary>
        private AutoPowerRanging m_autoPowerRangingMop;
        private AutoPowerRanging.AutoRangeResults m_autoPowerRangingResults;
        /// <summary>
        /// CALC:DATA queries accept only trace indices 0 through 5.
        /// </summary>
        private const int NUM_OF_MEAS_TRACES = 6;
        /// <summary>
        /// Latest auto-attenuation result. Its PeakPower sets the trigger levels, and its
        /// attenuation values go to the auto-calc parameters.
        /// </summary>
        private AutoAttenuator.AttenAndMaxPowerValueResult m_AttenAndMaxPower;

        protected Double[] m_iqPolarTrace;

        /// <summary>
        /// Scratch buffer for the IQ polar trace. OnAllocateArraySegments reserves its space, and
        /// PutDoubleResultToListArrayManager resizes it on each query.
        /// </summary>
        ArraySegmentEx<double> m_IqRawDataArray = new ArraySegmentEx<double>();
        #endregion

        /// <summary>
		/// SyncRoot for multiple threads.
		/// </summary>
		public object SyncRoot
		{
			// Same object that OnProcessResults locks and that the result serializer receives, so
			// a holder of SyncRoot keeps result processing out.
			get { return m_lock; }
		}

        #region Props
        #endregion

        #region events
        /// <summary>Informing CaptureBufferDepInfo something has changed for capture buffer.</summary>
        public event EventHandler CaptureBufferDepInfoOnChangedEvent;
        #endregion




        #region IPeakSearchable Events
        /// <summary>
        /// Peak search event declared for use by Marker&IPeakSearchable.
        /// </summary>
        /// <param name="markerNum">markerNum</param>
        internal event MarkerStateFactory.PeakSearchDelegate OnMarkerMax;
        internal event MarkerStateFactory.PeakSearchDelegate OnMarkerNextLower;
        internal event MarkerStateFactory.PeakSearchDelegate OnMarkerNextHigher;
        internal event MarkerStateFactory.PeakSearchDelegate OnMarkerNextLeft;
        internal event MarkerStateFactory.PeakSearchDelegate OnMarkerNextRight;
        internal event MarkerStateFactory.PeakSearchDelegate OnMarkerMin;
        internal event MarkerStateFactory.PeakSearchDelegate OnMarkerPkToPk;
        #endregion

        /// <summary>
        /// The View Switch Property to be used by modules that dynamically switch the display
        /// </summary>
        public IEnumParameter ViewSwitch
        {
            get { return m_ViewSwitch; }
        }

        /// <summary>
        ///Rho Message Service.
        /// </summary>
        public IMessageService MessageService
        {
            // Returns the base class's message service reference, not m_messageService fetched in
            // the constructor.
            get { return _messageServiceRef; }
        }

        #region ISource implementation

        /// <summary>
        /// Prepares the resources of the measurement.
        /// </summary>
        public override void PrepareResources()
        {
            // Base resources come first, then the results generator. Enabling the MAC is what
            // allows its Completed event, and so OnMacCompleted, to fire.
            base.PrepareResources();
            m_ResultsGenerator.PrepareResources();

            m_MacMeas.Enabled = true;
            // Binds the trigger-level step providers to the Y scale per division again each time
            // the measurement becomes active, not only at construction.
            BindTriggerLevelsToScalePerDiv();

            // Saves the BBIQ range auto state so that ReleaseResources can restore it when the
            // measurement is swapped out.
            BBIQRangeParamFactory.SaveRangeAutoShadow(DataDictionary);

            // Trigger parameter events are prepared last, after the bindings are in place.
            _triggerParamEvents.PrepareResources();
        }

        /// <summary>
        /// Releases the resources of the measurement.
        /// </summary>
        public override void ReleaseResources()
        {
            
            // The MAC is disabled first so that no completion callback arrives while the generator
            // releases its resources. The BBIQ range auto state saved in PrepareResources is
            // restored before the base release.
            m_MacMeas.Enabled = false;
            m_ResultsGenerator.ReleaseResources();

            BBIQRangeParamFactory.RestoreRangeAutoFromShadow(DataDictionary);

            base.ReleaseResources();
        }
        #endregion

        #region Constructor/Dispose

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Name of the code module.</param>
        /// <param name="parent">instance of a MeasurementFactory</param>
        /// <param name="measConfig">instance of a MeasConfig class</param>
        public RhoCdma1xevMeasurement(string name, IApplication parent, MeasConfig measConfig)
        : base(name, parent, measConfig)
        {
            // The message service may be null here; DoAutoCouple checks for that before use.
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
            // RHO is the SCPI root of this measurement, and RHO:BTS is registered as an alias.
            this.ScpiName = "RHO";
            this._scpiAliasNames.Add("RHO:BTS");
            this.DisplayName = "Forward Link|Mod Accuracy|(Waveform Quality)";
            this.HelpContext = 28375;

            //Initializations for ViewSwitch
            m_JustDidAcq = false;
            m_needResetResults = false;

            // The call order matters. GetAppDatabase loads m_Platform for the state factories,
            // CreateStateFactories fetches the fields that InitializeRefs and
            // InitializeDataObjectHandlers use, and the latter builds the dependency resolver at
            // its end.
            GetAppDatabase();
            ConnectWithScpiAndSaveRecall();
            Initialize();
            CreateStateFactories();
            InitializeRefs();
            InitializeDataObjectHandlers();
            CreateMeasReadFetch();
            // The snapshot group must exist before the first OnSetup. The MAC and results
            // generator are not created here, so ConstructRelationWithMac still has to run first.
            m_PostProcessParameterGroup = new PostProcessParameterGroup();
        }


        /// <summary>
        /// Class destructor.
        /// Releases any resources.
        /// </summary>
        /// <param name="disposing">Specifies if this is called from the Dispose or the destructor</param>
        protected override void Dispose(bool disposing)
        {
            // Managed cleanup happens only when disposing. The completion handler is removed
            // before the MAC is disposed, so a late Completed event cannot reach this object. Both
            // references are cleared on either path.
            if (disposing)
            {
                if (m_MacMeas != null)
                {
                    m_MacMeas.Completed -= new EventHandler(OnMacCompleted);
                    m_MacMeas.Dispose();
                }
                if (m_CommonIqAcq != null)
                {
                    m_CommonIqAcq.Dispose();
                }
            }
            m_MacMeas = null;
            m_CommonIqAcq = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Bind Scale Parameter to Trigger Levels to have a "what you see is what you get" view.
        /// </summary>
        protected void BindTriggerLevelsToScalePerDiv()
        {
            // Keep the 6 signalInputs in sync with their respective scale parameters
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary,
                "BBIQ Mag Trigger Level", "YScalePerDivisionMag", true);

            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary,
                "BBIQ I Trigger Level", "YScalePerDivisionIQ", false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary,
                "BBIQ Q Trigger Level", "YScalePerDivisionIQ", false);

            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary,
                "BBIQ I Input Trigger Level", "YScalePerDivisionIQ", false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary,
                "BBIQ Q Input Trigger Level", "YScalePerDivisionIQ", false);

            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary,
                "BBIQ Aux Mag Trigger Level", "YScalePerDivisionMag", true);
        }

        /// <summary>
        /// Get all needed data from application database, creat some members of this measurement.
        /// </summary>
        private void GetAppDatabase()
        {
            // The parent application must expose a data dictionary; otherwise construction stops
            // with an exception from the else branch.
            IDataContainer specAppRef = _parentApp as IDataContainer;
            if (specAppRef != null)
            {
                m_AppDataDictionary = specAppRef.DataDictionary;
                m_Platform = m_AppDataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            }
            else
            {
                throw new Exception("Could not cast m_parentApp into IDataContainer");
            }
        }
        #endregion

        #region SA Framework methods
        /// <summary>
        /// SA framework method for allocation array segments.
        /// </summary>
        /// <param name="sender">The Sender.</param>
        /// <param name="args">Event Args.</param>
        protected override void OnAllocateArraySegments(object sender, EventArgs args)
        {
            base.OnAllocateArraySegments(sender, args);
            // Reserves room for 900200 doubles, then sets the visible length to 0 until a query of
            // the IQ polar trace fills it.
            AllocSegment(m_IqRawDataArray, 900200).Resize(0);
        }

        #endregion

        #region Create Parameters

        /// <summary>
        /// Adds every state factory through one helper and caches parameter references from the
        /// dictionary. The fetches for each group follow the Add of the factory named for that
        /// group, and the helper is disposed at the end.
        /// </summary>
        void CreateStateFactories()
        {
            StateFactoryManager helper = new StateFactoryManager(DataDictionary, this.ScpiExtender);
            
            // Mode-level physical layer sub-type. It selects preset limits, CDP X divisions, code
            // levels and the MAC sub-type number.
            m_PlSubType = DataDictionary.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Physical Layer SubType");

            // The diagnostic group uses the same SCPI root and alias form as the measurement.
            m_diagDataAcqParamGroup = new ParamGroupDiagAcq("RHO[:BTS]");
            m_diagDataAcqParamGroup.ConnectScpi(this.ScpiExtender);
            m_diagDataAcqParamGroup.UpdateDiagAcqData += new EventHandler(DiagDataAcqParamGroupUpdateDiagAcqData);

            // Trigger
            helper.Add(new TriggerParamFactory(DataDictionary, "RHO[:BTS]",
                                    true, true, this.MeasConfig.SupportBBIQ, new BriroDor.Types.TriggerSource[1],
                                    (BriroDor.Types.PeriodTrigSyncSource)3, false, true, false), true);
            
            // Trigger events are created here once and prepared again in every PrepareResources.
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, base.EventsManager);

            // keep Scales in sync with Trigger Levels
            BindTriggerLevelsToScalePerDiv();


            //Modulation Analysis(?) - Trigger SOURCE
            IEnumParameter triggerSourceIoRef = DataDictionary.SafeGet<IEnumParameter>("TriggerSource");
            TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary,
                                      true,
                                      true,
                                      true,
                                      true);

            // add sync to Slot A
            // PeriodTrigOffset Property.
            ITimeParameter timeRef = _dataDictionary.SafeGet<ITimeParameter>("Periodic Timer Period");
            // Periodic timer period of 1 / 37.5 s, about 26.67 ms. It is set as both default and
            // value, so a preset goes back to the same period.
            timeRef.DefaultValue = 1 / 37.5;
            timeRef.Value = 1 / 37.5;

            IEnumParameter syncSrcRef = _dataDictionary.SafeGet<IEnumParameter>("Periodic Timer Sync Source");
            // Periodic timer sync source defaults to, and starts at, the trigger position.
            syncSrcRef.DefaultValue = BriroDor.Types.PeriodTrigSyncSource.SyncToTriggerPosition;
            syncSrcRef.Value = BriroDor.Types.PeriodTrigSyncSource.SyncToTriggerPosition;

            // Add InputStateFactory
            helper.Add(new InputStateFactory(m_Platform, this.ScpiName, DataDictionary), true);

            m_sampleRate = DataDictionary.SafeGet<IDoubleParameter>("SampleRate");


            // The measurement factory is added before the RhoCdma1xev_Meas_ keys are fetched
            // below.
            helper.Add(new StateFactory_RhoCdma1xev_Meas(DataDictionary, this), true);
            
            //Capture Interval
            m_CapInterval = DataDictionary.SafeGet<IIntParameter>("RhoCdma1xev_Meas_Capture Interval");
            //measured offset
            m_measOffset = DataDictionary.SafeGet<IIntParameter>("RhoCdma1xev_Meas_Meas Offset");

            m_MeasSlotType = DataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_Meas Slot Type");

            //PN Offset(0-152)
            m_pnOffset = DataDictionary.SafeGet<IIntParameter>("RhoCdma1xev_Meas_PN Offset");

            //Sync Start Slot
            m_syncStartSlot = DataDictionary.SafeGet<IIntParameter>("RhoCdma1xev_Meas_Sync Start Slot");
            m_syncStartSlotState = DataDictionary.SafeGet<IBooleanParameter>("RhoCdma1xev_Meas_Sync Start Slot State");
            //meas type
            m_measType = DataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_Meas Type");
            //Modulation Format
            m_dataModScheme = DataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_Data Mod Scheme");
            //Preamble Length (0-1024)
            m_preambleLength = DataDictionary.SafeGet<IIntParameter>("RhoCdma1xev_Meas_Preamble Length");
            m_preambleLengthState = DataDictionary.SafeGet<IBooleanParameter>("RhoCdma1xev_Meas_Preamble Length State");
            //Select Active Data Channel
            m_activeDataChan = DataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_Active Data Chan");
            //2nd or 1st burst inj slot
            m_macPosition = DataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_MacPosition");

            //Limits
            m_rhoPilotLimit = DataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Rho Pilot");
            m_rhoMACLimit = DataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Rho MAC");
            m_rhoDataLimit = DataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Rho Data");
            m_freqErrorLimit = DataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Freq Error");
            m_pilotOffsetLimit = DataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Pilot Offset");
            m_maxMACInactivePwrLimit = DataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Max MAC Inactive Pwr");
            // The key for the max data active limit reads Inactive, and the min key has two
            // spaces. They are fetched exactly as spelled, and PresetLimits uses the same
            // spelling.
            m_maxDataActivePwrLimit = DataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Max Data Inactive Pwr");
            m_minDataActivePwrLimit = DataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Min Data  Active Pwr");
            m_rhoOverallLimit = DataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Rho Overall");
            m_rhoPreambleLimit = DataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Rho Preamble");
            m_rmsEVMLimit = DataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_RMS EVM");
            m_peakEVMLimit = DataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Peak EVM");
            m_timingLimit = DataDictionary.SafeGet<ITimeParameter>("RhoCdma1xev_Meas_Timing");
            m_phaseLimit = DataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Phase");
            //sectrum
            m_spectrumInversion = DataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_Spectrum");
            m_evmResultIQOffset = DataDictionary.SafeGet<IBooleanParameter>("RhoCdma1xev_Meas_EVM Result I/Q Offset");
            m_resultPreamble = DataDictionary.SafeGet<IBooleanParameter>("RhoCdma1xev_Meas_Result Preamble");
            m_filterAlpha = DataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Filter Alpha");
            m_chipRate = DataDictionary.SafeGet<IFrequencyParameter>("RhoCdma1xev_Meas_Chip Rate");
            m_RhoOverallState = DataDictionary.SafeGet<IOnOffParameter>("RhoCdma1xev_Meas_Rho Overall State");

            //Gain
            m_IfGainAutoMan = DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            m_IfGainState = DataDictionary.SafeGet<IBooleanParameter>("IFGain");

            m_multiChannelEstimator = DataDictionary.SafeGet<IOnOffParameter>("RhoCdma1xev_Meas_Multi Channel Estimator");
            m_timingEstination = DataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_Timing Estination");
            m_activeSetCh = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("RhoCdma1xev_Meas_Active Set Ch");
            m_activeSetChState = DataDictionary.SafeGet<IBooleanParameter>("RhoCdma1xev_Meas_Active Set Ch State");
            m_idlSlotTh = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("RhoCdma1xev_Meas_Idl Slot Th");

            //Add the FeGain State Factory

            helper.Add(new FeGainStateFactory(DataDictionary), true);

            // Front-end gain dependency and abort-restart infos are added only when the hardware
            // reports front-end gain.
            if (IoUtils.FeGainAvailable())
            {
                FeGainStateFactory.AddFeGainDepInfo(_dataDictionary, base.DependencyResolver);
                FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(_dataDictionary, base.DependencyResolver, this);
            }



            //Attenuator
            helper.Add(new AttenParamFactory(DataDictionary), true);

            // Mode Settings
            IBooleanParameter enumTemp = DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto");
            // The mechanical-attenuation auto-use flag is forced off as both default and current
            // value.
            enumTemp.DefaultValue = false;
            enumTemp.Value = false;

            m_ElectricalAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
            m_autoCalcElecAtten = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue");
            m_EnableElectricalAtten = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            m_ElecAttBypass = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten Bypass");
            m_MechanicalAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            m_autoCalcMechAtten = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue");
            // These four fetches keep no reference; their results are discarded.
            DataDictionary.SafeGet<IBooleanParameter>("Mechanical Atten Auto");
            DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten Step Size");
            DataDictionary.SafeGet<IEnumParameter>("MechanicalAttenStepEnum");
            DataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");


            // Internal enforce flag for auto attenuation, shared with AutoPowerRanging, which
            // reads it through its own dictionary fetch.
            m_EnforceAutoAtten = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");

            //Preamp
            m_ElecAttenAvailable = DataDictionary.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
            m_PreAdjustAtten = DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            // Some targets do not contain IPreAdjustAttenModeConfigSunit implementation and PreAdjustAtten parameter could be
            // not created. We need to create it for further usage.
            if (null == m_PreAdjustAtten)
            {
                // The detached parameter starts at the enum default and is never added to the
                // dictionary, so only this class reads it.
                m_PreAdjustAtten = new EnumParameter<PreAdjustAttenMethod>(true, null);
            }
            m_PeakToMeanRatio = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Peak To Mean Ratio For Standard");
            m_OptAttenMinClip = DataDictionary.SafeGet<IEnumParameter>("Optimize Mechanical Atten Range");

            // if m_PeakToMeanRatio or m_OptAttenMinClip is null, m_OptAttenMinClip wont get set, so we set the flag that we use for control of the behavior to false.
            if (null == m_PeakToMeanRatio || null == m_OptAttenMinClip)
            {
                // SafeGetIfExists may return null, so the auto-ranging flag is cleared only when
                // it exists; ConstructRelationWithMac fetches it again with SafeGet.
                m_isAutoRangingEnabled = DataDictionary.SafeGetIfExists<IBooleanParameter>("_IsAutoAttenEnabled");
                if (m_isAutoRangingEnabled != null)
                {
                    m_isAutoRangingEnabled.Value = false;
                }
            }	

            m_FeGainMode = DataDictionary.SafeGet<IEnumParameter>("FrontEnd Gain Mode");

            // Detected RF burst peak level. Manual gain mode and power ranging pass its value to
            // the trigger setup.
            m_peakPowerHolder = DataDictionary.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");
            m_MeasInterval = DataDictionary.SafeGet<IIntParameter>("MeasInterval");

            // Retrieve the radio device parameter if it was created. In the future, there will be a central place to create
            // this T/R switch radio device parameter.
            m_RadioDevice = _dataDictionary.SafeGetIfExists<IEnumParameter<RadioDevice>>("Radio Device");
            // When no shared Radio Device parameter exists, a standalone one is built with
            // wrap-around, customer visibility and instrument-setup save/recall.
            if (m_RadioDevice == null)
            {
                m_RadioDevice = new EnumParameter<RadioDevice>(true, null);
                m_RadioDevice.AllowReentrantCalls = false;
                m_RadioDevice.CustomerVisible = true;
                m_RadioDevice.DefaultValue = default(RadioDevice);
                m_RadioDevice.DisabledErrorMessage = "";
                m_RadioDevice.FormatProvider = null;
                m_RadioDevice.Key = "Radio Device";
                m_RadioDevice.Value = default(RadioDevice);
                m_RadioDevice.WrapAround = true;
                m_RadioDevice.SaveRecallType = SaveRecallTypes.InstrumentSetup;
            }

            //Frequency Settings
            m_CenterFreq    = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            // The step value and step state are both registered for restart in
            // InitializeDataObjectHandlers.
            m_CenterFreqStep = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency Step");
            m_CenterFreqStepState = DataDictionary.SafeGet<IBooleanParameter>("Center Frequency Step State");

            //Info B/W
            m_InfoBw = DataDictionary.SafeGet<IFrequencyParameter>("InfoBw");

            m_InternalPreamp = DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
            m_InternalPreampBand = DataDictionary.SafeGet<IEnumParameter>("Internal Preamp Band");

            // The preselector factory is added before the Preselector Adjust key is fetched.
            helper.Add(new PreselectorParamStateFactory(DataDictionary), true);

            m_PreselAdjust = DataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");

            _preselectorEvents = new PreselectorParamEvents(DataDictionary, base.EventsManager);


            helper.Add(new DisplayStateFactory(m_Platform, this.ScpiName), true);
            // The Disp factory is added before the RhoCdma1xev_Disp_ keys and the scale keys are
            // fetched below.
            helper.Add(new StateFactory_RhoCdma1xev_Disp(DataDictionary, this), true);

            // The View Switch
            m_DisplayChannelType = DataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_Diaplay Channel Type");
            // ViewEnumDepInfo and ViewNumDepInfo keep the view enum and view number consistent
            // with each other.
            m_ViewSwitch = DataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_View Display");
            m_ViewSwitchNum = DataDictionary.SafeGet<IIntParameter>("RhoCdma1xev_Disp_View Display Number");
            m_IqChips = DataDictionary.SafeGet<IIntParameter>("RhoCdma1xev_Disp_IQ Chips");
            m_ChipOffset = DataDictionary.SafeGet<IIntParameter>("RhoCdma1xev_Disp_Chip Offset");
            m_Interpolation = DataDictionary.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_Interpolation");
            m_FortyfiveDegRot = DataDictionary.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_Rot 45 degree");
            m_FullVector = DataDictionary.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_Full Vector");
            m_ChipDescrambling = DataDictionary.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_Chip Descrambling");
            m_VecConstln = DataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_IQ Polar Vec Constln");
            m_IQCombined = DataDictionary.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_I/Q Combined Power Bar");
            m_CodeOrder = DataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_Code Order");

            m_yScaleDivMag = DataDictionary.SafeGet<IDoubleParameter>("YScaleDivMag");
            m_yScaleDivPhase = DataDictionary.SafeGet<IDoubleParameter>("YScaleDivPhase");
            m_yScaleDivEvm = DataDictionary.SafeGet<IDoubleParameter>("YScaleDivEvm");
            m_yScaleDivIQWF = DataDictionary.SafeGet<IDoubleParameter>("YScaleDivIQWF");
            m_yScaleDivChipPower = DataDictionary.SafeGet<IDoubleParameter>("YScaleDivChipPower");
            m_yScaleDivCdp = DataDictionary.SafeGet<IDoubleParameter>("YScaleDivCDP");
            m_yScaleRefMag = DataDictionary.SafeGet<IDoubleParameter>("YScaleRefMag");
            m_yScaleRefPhase = DataDictionary.SafeGet<IDoubleParameter>("YScaleRefPhase");
            m_yScaleRefEvm = DataDictionary.SafeGet<IDoubleParameter>("YScaleRefEvm");
            m_yScaleRefIQWF = DataDictionary.SafeGet<IDoubleParameter>("YScaleRefIQWF");
            m_yScaleRefChipPower = DataDictionary.SafeGet<IDoubleParameter>("YScaleRefChipPower");
            m_yScaleRefCdp = DataDictionary.SafeGet<IDoubleParameter>("YScaleRefCDP");
            m_yScaleRefPosMag = DataDictionary.SafeGet<IEnumParameter>("YScaleRefPosMag");
            m_yScaleRefPosCdp = DataDictionary.SafeGet<IEnumParameter>("YScaleRefPosCDP");
            m_yScaleRefPosPhase = DataDictionary.SafeGet<IEnumParameter>("YScaleRefPosPhase");
            m_yScaleRefPosEvm = DataDictionary.SafeGet<IEnumParameter>("YScaleRefPosEvm");
            m_yScaleRefPosIQWF = DataDictionary.SafeGet<IEnumParameter>("YScaleRefPosIQWF");
            m_yScaleRefPosChipPower = DataDictionary.SafeGet<IEnumParameter>("YScaleRefPosChipPower");
            m_yScaleAutoMag = DataDictionary.SafeGet<IBooleanParameter>("YScaleAutoMag");
            m_yScaleAutoPhase = DataDictionary.SafeGet<IBooleanParameter>("YScaleAutoPhase");
            m_yScaleAutoEvm = DataDictionary.SafeGet<IBooleanParameter>("YScaleAutoEvm");
            m_yScaleAutoCdp = DataDictionary.SafeGet<IBooleanParameter>("YScaleAutoCDP");
            m_yScaleAutoIQWF = DataDictionary.SafeGet<IBooleanParameter>("YScaleAutoIQWF");
            m_yScaleAutoChipPower = DataDictionary.SafeGet<IBooleanParameter>("YScaleAutoChipPower");
            m_yScaleAutoChangeableMag = DataDictionary.SafeGet<IBooleanParameter>("YScaleAutoChangeableMag");
            m_yScaleAutoChangeablePhase = DataDictionary.SafeGet<IBooleanParameter>("YScaleAutoChangeablePhase");
            m_yScaleAutoChangeableEvm = DataDictionary.SafeGet<IBooleanParameter>("YScaleAutoChangeableEvm");
            m_yScaleAutoChangeableChipPower = DataDictionary.SafeGet<IBooleanParameter>("YScaleAutoChangeableChipPower");
            m_yScaleAutoChangeableCdp = DataDictionary.SafeGet<IBooleanParameter>("YScaleAutoChangeableCDP");
            m_yScaleAutoChangeableIQWF = DataDictionary.SafeGet<IBooleanParameter>("YScaleAutoChangeableIQWF");
            m_xScaleDivMag = DataDictionary.SafeGet<IDoubleParameter>("XScaleDivMag");
            m_xScaleDivPhase = DataDictionary.SafeGet<IDoubleParameter>("XScaleDivPhase");
            m_xScaleDivEvm = DataDictionary.SafeGet<IDoubleParameter>("XScaleDivEvm");
            m_xScaleRefMag = DataDictionary.SafeGet<IDoubleParameter>("XScaleRefMag");
            m_xScaleRefPhase = DataDictionary.SafeGet<IDoubleParameter>("XScaleRefPhase");
            m_xScaleRefEvm = DataDictionary.SafeGet<IDoubleParameter>("XScaleRefEvm");
            m_xScaleRefPosMag = DataDictionary.SafeGet<IEnumParameter>("XScaleRefPosMag");
            m_xScaleRefPosPhase = DataDictionary.SafeGet<IEnumParameter>("XScaleRefPosPhase");
            m_xScaleRefPosEvm = DataDictionary.SafeGet<IEnumParameter>("XScaleRefPosEvm");
            m_xScaleAutoMag = DataDictionary.SafeGet<IBooleanParameter>("XScaleAutoMag");
            m_xScaleAutoPhase = DataDictionary.SafeGet<IBooleanParameter>("XScaleAutoPhase");
            m_xScaleAutoEvm = DataDictionary.SafeGet<IBooleanParameter>("XScaleAutoEvm");
            m_xScaleDivIQWF = DataDictionary.SafeGet<IDoubleParameter>("XScaleDivIQWF");
            m_xScaleDivChipPower = DataDictionary.SafeGet<IDoubleParameter>("XScaleDivChipPower");
            m_xScaleDivCDP = DataDictionary.SafeGet<IIntParameter>("XScaleDivCDP");
            m_xScaleRefIQWF = DataDictionary.SafeGet<IDoubleParameter>("XScaleRefIQWF");
            m_xScaleRefChipPower = DataDictionary.SafeGet<IDoubleParameter>("XScaleRefChipPower");
            m_xScaleRefCDP = DataDictionary.SafeGet<IIntParameter>("XScaleRefCDP");
            m_xScaleRefPosIQWF = DataDictionary.SafeGet<IEnumParameter>("XScaleRefPosIQWF");
            m_xScaleRefPosChipPower = DataDictionary.SafeGet<IEnumParameter>("XScaleRefPosChipPower");
            m_xScaleRefPosCDP = DataDictionary.SafeGet<IEnumParameter>("XScaleRefPosCDP");
            m_xScaleAutoIQWF = DataDictionary.SafeGet<IBooleanParameter>("XScaleAutoIQWF");
            m_xScaleAutoChipPower = DataDictionary.SafeGet<IBooleanParameter>("XScaleAutoChipPower");

            // The marker factory is registered under both RHO and RHO:BTS, and the marker keys are
            // fetched after it.
            helper.Add(new MarkerStateFactory(this, "RHO", "RHO:BTS"), true);

            m_markerInChip = DataDictionary.SafeGet<IDoubleParameterArray>("MarkerChip");
            // Several marker keys carry RhoWcdma names and are fetched as stored.
            m_isMarkerFctnOnArray = DataDictionary.SafeGet<IBooleanParameterArray>("RhoWcdmaIsMarkerFctnOn");
            m_fakeCenterFreq = DataDictionary.SafeGet<IDoubleParameter>("RhoWcdmaFakeCenterFreq");
            m_fakeSpan = DataDictionary.SafeGet<IDoubleParameter>("RhoWcdmaFakeSpan");
            m_markerXArray = DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue");
            m_markerAbsXArray = DataDictionary.SafeGet<IDoubleParameterArray>("MarkerAbsX");
            m_markerXIndexArray = DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXPosition");
            m_markerYArray = DataDictionary.SafeGet<IDoubleParameterArray>("MarkerYValue");
            m_selectedMarker = DataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            m_markerType = DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            m_markerTrace = DataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_fakeMarkerTraceArray = DataDictionary.SafeGet<IIntParameterArray>("FakeMarkerTrace");
            m_markerRefArray = DataDictionary.SafeGet<IIntParameterArray>("ReferenceTo");
            m_markerStateArray = DataDictionary.SafeGet<IBooleanParameterArray>("MarkerState");
            m_markerCoupling = DataDictionary.SafeGet<IBooleanParameter>("CoupleMarkers");
            m_isAnyMarkerOn = DataDictionary.SafeGet<IBooleanParameter>("IsAnyMarkerOn");

            // Each marker-in-chip parameter steps through a chip step provider tied to
            // m_MeasInterval, so changing the interval changes its step.
            foreach (IDoubleParameter paraRef in m_markerInChip)
            {
                paraRef.StepProvider = new ChipStepProvider(m_MeasInterval);
            }

            helper.Add(new ResultStateFactory(m_Platform), true);
            // Result vectors indexed by the result enum. UpdateMeasReadFetchData returns entries
            // from this array for every index except the IQ polar trace.
            m_ResultsVectors = DataDictionary.SafeGet<SAListParameterArray<double>>("MeasReadFetchResults");
            // This key has a leading and a trailing space and must be used as written.
            m_vresIqTrace = _dataDictionary.SafeGet<IListParameter>(" IqTrace ");

            // Default measurement interval and default IQ chip count are both 2048.
            m_MeasInterval.DefaultValue = 1024 * 2;
            m_IqChips.DefaultValue = 1024 * 2;

            //DataSource
            m_dataSource = DataDictionary.SafeGet<IEnumParameter>("DataSource");

            // The microwave path factory supplies the settings that the preselector and low-band
            // bypass setup read.
            helper.Add(new MicrowavePathStateFactory(DataDictionary), true);

            //Compression percentage
            helper.Add(new BBIQRangeParamFactory(_dataDictionary, false, this.ScpiName), true);

            // Local presetting flag that is not registered in the dictionary. OnPresetting sets
            // it, OnPresetted clears it, and the Y auto-scaling dependency infos read it.
            m_isPresetting = new BooleanParameter();
            m_isPresetting.Value = false;

            // The helper is disposed only after every factory has been added.
            helper.Dispose();
        }

        #endregion

        #region SCPI

        /// <summary>
        /// Requirements for the Scpi strings of the measurement result commands are stated in 11.5.8
        /// SCPI Commands Mapped Directly to UI Items of the DOH for the MXA S/W Rev A.08 . 
        /// The requirements are not related to these specific SCPI strings but to the data flow throough the code,
        /// but are already implemented in the framework.
        /// In RhoWcdmaMeasurement the resulsts are delivered via the parameter FetchReadResults,
        /// in RhoCdma1xevMeasurement by the parameter MeasReadFetchResults.
        ///  </summary>
        private void ConnectWithScpiAndSaveRecall()
        {
            //Number of Set Points
            _numSetPoints.SaveRecallType = SaveRecallTypes.InstrumentState;
            // The set point count is saved with the instrument state but gets no SCPI command or
            // query.
            ScpiExtender.SetScpiCommand(_numSetPoints, null);
            ScpiExtender.SetScpiQuery(_numSetPoints, null);
            _numSetPoints.Key = "Number of Set Points";

            //Set Point Counter
            _setPointCounter.SaveRecallType = SaveRecallTypes.InstrumentState;
            // The set point counter is handled like the count: saved with state, with no SCPI
            // access.
            ScpiExtender.SetScpiCommand(_setPointCounter, null);
            ScpiExtender.SetScpiQuery(_setPointCounter, null);
            _setPointCounter.Key = "Set Point Counter";
        }

        /// <summary>
        /// Delegate types that match LimitPresetCommand and LimitPresetQuery, so the SCPI actions
        /// can call these private methods.
        /// </summary>
        private delegate void LimitPresetCommandDelegate(Enum_RhoCdma1xev_Meas_LimitsPreset limitPreset);
        private delegate Enum_RhoCdma1xev_Meas_LimitsPreset LimitPresetQueryDelegate();

        /// <summary>
        /// Scpi parameter example
        /// </summary>
        /// <param name="theTree">the scpi tree</param>
        public override void AddScpi(ScpiTree theTree)
        {
            // Adds a limit preset command and query under two paths, CALCulate:RHO:BTS and
            // CALCulate:RHO, both backed by the same command and query objects.
            base.AddScpi(theTree);

            //CALCulate:RHO:BTS:LIMit:PRESet
            EnumDataElement limitPresetElement = new EnumDataElement(Enum_RhoCdma1xev_Meas_LimitsPreset.ActiveSevere);
            // The command takes one required enum argument, whose data element is created with
            // ActiveSevere.
            CommandUIAction limitPresetCommandAction
                                = new CommandUIAction(
                                        new LimitPresetCommandDelegate(this.LimitPresetCommand),
                                        (IScpiSetting)null,
                                        new DataElement[] { limitPresetElement });
            EnumParameter limitPresetCommandParameter = new EnumParameter(limitPresetElement);
            limitPresetCommandParameter.IsOptional = false;
            ScpiCommand limitPresetCommand
                                = new ScpiCommand(new ScpiParameter[] { limitPresetCommandParameter }, limitPresetCommandAction);

            // The query takes no arguments and returns one enum, taken from LimitPresetQuery.
            EnumParameter limitPresetQueryParameter
                                = new EnumParameter(new EnumDataElement(Enum_RhoCdma1xev_Meas_LimitsPreset.ActiveSevere));
            QueryUIAction limitPresetQueryAction
                                = new QueryUIAction(
                                        new LimitPresetQueryDelegate(this.LimitPresetQuery),
                                        limitPresetQueryParameter.DataElement,
                                        new DataElement[0]);
            ScpiQuery limitPresetQuery
                                = new ScpiQuery(
                                    new ScpiParameter[0],
                                    limitPresetQueryAction,
                                    new ScpiParameter[] { limitPresetQueryParameter });

            ScpiNode calculateRhoBtsLimitNode = ApplicationBase.FindOrCreateScpiNode(theTree.Root, "CALCulate");
            ScpiNode calculateRhoNodeRef = ApplicationBase.FindOrCreateScpiNode(calculateRhoBtsLimitNode, "RHO");
            ScpiNode calculateRhoBtsNodeRef = ApplicationBase.FindOrCreateScpiNode(calculateRhoNodeRef, "BTS");
            ScpiNode calculateRhoBtsLimitNodeRef = ApplicationBase.FindOrCreateScpiNode(calculateRhoBtsNodeRef, "Limit");
            calculateRhoBtsLimitNodeRef.AddChild(new ScpiNode("PRESet", limitPresetCommand, limitPresetQuery));

            //CALCulate:RHO:Limit:PRESet
            ScpiNode calculateRhoLimitNode = ApplicationBase.FindOrCreateScpiNode(calculateRhoNodeRef, "Limit");
            // The second path hangs directly under the RHO node and skips BTS, but calls the same
            // handlers.
            calculateRhoLimitNode.AddChild(new ScpiNode("PRESet", limitPresetCommand, limitPresetQuery));
        }

        /// <summary>
        /// LimitPresetCommand
        /// </summary>
        /// <param name="limitPreset">The Rho Limit Type</param>
        void LimitPresetCommand(Enum_RhoCdma1xev_Meas_LimitsPreset limitPreset)
        {

            // The chosen preset is stored before PresetLimits runs, because that method reads it
            // back from the dictionary.
            IEnumParameter limitPresetRef = DataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_Limits Preset");
            limitPresetRef.Value = limitPreset;

            PresetLimits();
        }

        /// <summary>
        /// Writes the limits for the stored preset. DefaultNormal returns at once and leaves every
        /// limit unchanged; otherwise the shared values are written first and pilot and data rho
        /// depend on the preset.
        /// </summary>
        private void PresetLimits()
        {
            IEnumParameter subTypeRef = DataDictionary.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Physical Layer SubType");
            IEnumParameter limitPresetRef = DataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_Limits Preset");
            if ((Enum_RhoCdma1xev_Meas_LimitsPreset)limitPresetRef.Value == Enum_RhoCdma1xev_Meas_LimitsPreset.DefaultNormal)
            {
                return;
            }
            IDoubleParameter rhoPilotLimitRef = DataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Rho Pilot");
            IDoubleParameter rhoMACLimitRef = DataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Rho MAC");
            IDoubleParameter rhoDataLimitRef = DataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Rho Data");
            IDoubleParameter freqErrorLimitRef = DataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Freq Error");
            ITimeParameter pilotOffsetLimitRef = DataDictionary.SafeGet<ITimeParameter>("RhoCdma1xev_Meas_Pilot Offset");
            IDoubleParameter maxMACInactivePwrLimitRef = DataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Max MAC Inactive Pwr");
            IDoubleParameter maxDataActivePwrLimitRef = DataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Max Data Inactive Pwr");
            IDoubleParameter minDataActivePwrLimitRef = DataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Min Data  Active Pwr");
            IDoubleParameter rhoOverallLimitRef = DataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Rho Overall");
            IDoubleParameter rhoPreambleLimitRef = DataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Rho Preamble");
            IDoubleParameter rmsEVMLimitRef = DataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_RMS EVM");
            IDoubleParameter peakEVMLimitRef = DataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Peak EVM");
            ITimeParameter timingLimitRef = DataDictionary.SafeGet<ITimeParameter>("RhoCdma1xev_Meas_Timing");
            IDoubleParameter phaseLimitRef = DataDictionary.SafeGet<IDoubleParameter>("RhoCdma1xev_Meas_Phase");

            //free
            rhoMACLimitRef.Value = 0.912;
            freqErrorLimitRef.Value = 0.05;
            pilotOffsetLimitRef.Value = 0.00001;
            // Only the MAC inactive power limit depends on the sub-type: -27 for Sub-Type 0+1 and
            // -29.5 for any other sub-type.
            if (((Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType)subTypeRef.Value) == Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType01)
            {
                maxMACInactivePwrLimitRef.Value = -27;
            }
            else
            {
                maxMACInactivePwrLimitRef.Value = -29.5;
            }
            maxDataActivePwrLimitRef.Value = -14.56;
            minDataActivePwrLimitRef.Value = -15.55;
            rhoOverallLimitRef.Value = 0.9;
            rhoPreambleLimitRef.Value = 0.9;
            rmsEVMLimitRef.Value = 50;
            peakEVMLimitRef.Value = 200;
            timingLimitRef.Value = 0.00000005;
            phaseLimitRef.Value = 0.05;

            // Pilot rho is 0.97 for the Active presets and 0.954 for the Idle ones; data rho is
            // 0.97 for Normal and 0.985 for Severe. For example, IdleSevere writes 0.954 and
            // 0.985. Any other value leaves both unchanged.
            switch ((Enum_RhoCdma1xev_Meas_LimitsPreset)limitPresetRef.Value)
            {
                case Enum_RhoCdma1xev_Meas_LimitsPreset.ActiveNormal:
                    rhoPilotLimitRef.Value = 0.97;
                    rhoDataLimitRef.Value = 0.97;
                    break;

                case Enum_RhoCdma1xev_Meas_LimitsPreset.ActiveSevere:
                    rhoPilotLimitRef.Value = 0.97;
                    rhoDataLimitRef.Value = 0.985;
                    break;

                case Enum_RhoCdma1xev_Meas_LimitsPreset.IdleNormal:
                    rhoPilotLimitRef.Value = 0.954;
                    rhoDataLimitRef.Value = 0.97;
                    break;

                case Enum_RhoCdma1xev_Meas_LimitsPreset.IdleSevere:
                    rhoPilotLimitRef.Value = 0.954;
                    rhoDataLimitRef.Value = 0.985;
                    break;
            }
        }

        /// <summary>
        /// LimitPresetQuery
        /// </summary>
        /// <returns>The Rho Limit Type</returns>
        Enum_RhoCdma1xev_Meas_LimitsPreset LimitPresetQuery()
        {
            IEnumParameter limitPresetRef = DataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_Limits Preset");
            // DefaultNormal is reported as ActiveSevere, so the query never returns DefaultNormal.
            if ((Enum_RhoCdma1xev_Meas_LimitsPreset)limitPresetRef.Value == Enum_RhoCdma1xev_Meas_LimitsPreset.DefaultNormal)
            {
                return Enum_RhoCdma1xev_Meas_LimitsPreset.ActiveSevere;
            }

            return (Enum_RhoCdma1xev_Meas_LimitsPreset)limitPresetRef.Value;
        }

        /// <summary>
        /// Create Scpi meas read fetch structure.
        /// MeasRead/MeasFetch etc.
        /// </summary>
        private void CreateMeasReadFetch()
        {
            // 2nd constructor; this is the new way.
            _measReadFetch = new RhoMeasReadFetch(
                this.ScpiName,
                "BTS",
                (int)
                    Enum_RhoCdma1xev_Meas_Results.PheError + 1, //Total number of individual results ( plus multi results )
                true, // Does this measurement have multiple results.
                new MeasReadFetch.ListValueQueryDelagate(UpdateMeasReadFetchData)); // This is a delegate to UpdateMeasReadFetchData method.

            // The result count is PheError + 1, so indices 0 to PheError are valid and
            // UpdateMeasReadFetchData serves each one. The alias events send measure, read and
            // fetch queries to the matching command handlers.
            RhoMeasReadFetch rhoMeasReadFetch = _measReadFetch as RhoMeasReadFetch;
            rhoMeasReadFetch.OnMeasureQueryAlias += MeasCommand;
            rhoMeasReadFetch.OnReadQueryAlias += ReadCommand;
            rhoMeasReadFetch.OnFetchQueryAlias += FetchCommand;
        }

        /// <summary>
        /// For the CALC:DATA? :DATA1? and :DATA2? to be efficient the result vectors needs to be marked as complex,
        /// which is not the case by default in the Spectrum Framework. This function tells the application that
        /// the result vecotors are complex. This should be expanded to include any SA traces that are show
        /// as complex when calling CALC:DATAn?
        /// </summary>
        /// <param name="index">the vector the Data1? or Data2? query corresponds to</param>
        /// <param name="commandType">the CALC:DATA command type</param>
        /// <param name="xMagnifier">magnifier of x to return, set to 0 when points/start/stop scaling is wanted (usually for freq/time domains)</param>
        /// <param name="isComplex">is this a complex vector, this function overrides the MeasResults:IsComplex function just for Calc:Data:Data1? & Calc:Data:Data2?</param>
        /// <returns>True if the index is a valid vector for this algoritm</returns>
        protected override bool GetCalcDataParameters(
            CalcDataCommandType commandType,
            int index,
            out double xMagnifier,
            out bool isComplex)
        {
            // Returns true only for a trace index from 0 to 5 that suits the query. DATA1 accepts
            // only the Q power trace, and DATA2 accepts that trace or the IQ chip trace. Both out
            // values are filled for any index, even when the result is false.
            xMagnifier = GetXMagnifierOfTrace(index);
            isComplex = IsComplexTrace(index);

            bool returnValue = (index >= 0 && index < NUM_OF_MEAS_TRACES);
            bool data1Idx = index == (int)Enum_RhoCdma1xev_Disp_DiaplayXAxis.QPowerXAxis;
            // data2Idx includes data1Idx, so every trace valid for DATA1 is also valid for DATA2.
            bool data2Idx = data1Idx || index == (int)Enum_RhoCdma1xev_Disp_DiaplayXAxis.IQChipXAxis;


            returnValue &= (commandType == CalcDataCommandType.Data1 && data1Idx)
                        || (commandType == CalcDataCommandType.Data2 && data2Idx);

            return returnValue;
        }

        /// <summary>
        /// GetXMagnifierOfTrace
        /// </summary>
        /// <param name="index">index</param>
        /// <returns>X mag factor</returns>
        protected double GetXMagnifierOfTrace(int index)
        {
            // The IQ chip trace scales its x values by 1 / SampleTime, so a sample time of 1e-6
            // gives 1e6. Every other trace uses 1.
            double xMag;
            if (index == (int)Enum_RhoCdma1xev_Disp_DiaplayXAxis.IQChipXAxis)
            {
                xMag = 1 / m_MacMeas.SampleTime;
            }
            else
            {
                xMag = 1;
            }

            return xMag;
        }

        /// <summary>
        /// IsComplexTrace
        /// </summary>
        /// <param name="index">index</param>
        /// <returns>True if complext</returns>
        protected bool IsComplexTrace(int index)
        {
            // Only the IQ chip and sample-number traces are complex. Every other listed index, and
            // any index not listed, counts as real.
            bool isComplex;
            switch (index)
            {
                case (int)Enum_RhoCdma1xev_Disp_DiaplayXAxis.IQChipXAxis:
                    isComplex = true;
                    break;

                case (int)Enum_RhoCdma1xev_Disp_DiaplayXAxis.QPowerXAxis:
                    isComplex = false;
                    break;

                case (int)Enum_RhoCdma1xev_Disp_DiaplayXAxis.HData:
                    isComplex = false;
                    break;

                case (int)Enum_RhoCdma1xev_Disp_DiaplayXAxis.HPilot:
                    isComplex = false;
                    break;

                case (int)Enum_RhoCdma1xev_Disp_DiaplayXAxis.TService:
                    isComplex = false;
                    break;

                case (int)Enum_RhoCdma1xev_Disp_DiaplayXAxis.SampleNumber:
                    isComplex = true;
                    break;

                default:
                    isComplex = false;
                    break;
            }
            return isComplex;
        }
        #endregion

        #region Initializers
        /// <summary>
        /// Registers every dependency info with the resolver, which shares the data object's lock.
        /// All Add calls come before TracingOff and Init at the end, so the resolver starts with
        /// the full set.
        /// </summary>
        private void InitDependencyResolver()
        {
            DependencyResolver.StateLock = DataObject.SyncRoot;
            // May be null when the parent is not an IQ capture application; it is passed to
            // CaptureIntervalScpiDepInfo as it is.
            IIQCaptureApplication iqApp = this.ParentApplication as IIQCaptureApplication;


            // StartCondition
            DependencyResolver.Add(new DataSourceDepInfo(this.m_dataSource));
            // CaptureBufferDepInfo receives this measurement, which raises
            // CaptureBufferDepInfoOnChangedEvent after StoreRawdataToCaptureBuffer runs.
            DependencyResolver.Add(new CaptureBufferDepInfo(this));


            //Capture Interval
            DependencyResolver.Add(new CaptureIntervalScpiDepInfo(m_CapInterval, m_measOffset, m_dataSource, iqApp, m_sampleRate, this.m_syncStartSlotState));
            // measured offset
            DependencyResolver.Add(new MeasOffsetDepInfo(this.m_measOffset, this.m_CapInterval));


            // PreambleLength
            DependencyResolver.Add(new RhoCdma1xev_Meas_PreambleLengthDepInfo(DataDictionary));

            // IQChips
            DependencyResolver.Add(new RhoCdma1xev_Disp_IQChipsDepInfo(DataDictionary));

            // ChipOffset
            DependencyResolver.Add(new RhoCdma1xev_Disp_ChipOffsetDepInfo(DataDictionary));

            //  Sub-Type
            DependencyResolver.Add(new RhoCdma1xev_Meas_SubTypeDepInfo(DataDictionary));

            // Data Mod Scheme
            DependencyResolver.Add(new RhoCdma1xev_Meas_DataModSchemeDepInfo(DataDictionary));
            // Interpolation
            DependencyResolver.Add(new RhoCdma1xev_Disp_InterpolationDepInfo(DataDictionary));

            // xDeltaScale
            DependencyResolver.Add(new RhoCdma1xev_Disp_xDeltaDepInfo(DataDictionary));

            // IQ Combine
            DependencyResolver.Add(new RhoCdma1xev_Disp_IQCombineDepInfo(DataDictionary));
            // Create a dummyy Span Parameter
            IFrequencyParameter dummySpan = new FrequencyParameter();
            // Placeholder span for the center-frequency dependency. It has its own key and is
            // never saved or recalled.
            dummySpan.Key = "dummySpan";
            dummySpan.SaveRecallType = SaveRecallTypes.None;

            //CenterFreq
            DependencyResolver.Add(new CenterFreqIqMeasDepInfo(this.m_CenterFreq, this.m_CenterFreqStep, dummySpan));

            // InfoBw
            DependencyResolver.Add(new InfoBwDepInfo(this.m_InfoBw, this.m_CenterFreq));

            DependencyResolver.Add(new RefOscDepInfo(DataDictionary));
            DependencyResolver.Add(new ExtFreqRefDepInfo(DataDictionary));

            //IF Gain
            DependencyResolver.Add(new IfGainAutoManDepInfo(this.m_IfGainAutoMan));

            // disables if gain if state is off
            DependencyResolver.Add(new IfGainStateDepInfo(this.m_IfGainState, this.m_IfGainAutoMan, DataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten"), this.m_InternalPreamp, m_CenterFreq, m_InfoBw));

            // MeasInterval
            DependencyResolver.Add(new MeasIntervalDepInfo(m_MeasInterval));

            // Mag
            DependencyResolver.Add(new XAutoScalingMagErrorDepInfo(m_xScaleAutoMag));
            // Each non-CDP trace view gets X auto, division, reference and reference-position
            // infos, and the division and reference infos are tied to m_MeasInterval.
            DependencyResolver.Add(new XScaleDivMagErrorDepInfo(m_xScaleDivMag, m_xScaleAutoMag, m_MeasInterval));
            DependencyResolver.Add(new XScaleRefMagErrorDepInfo(m_xScaleRefMag, m_xScaleRefPosMag, m_xScaleAutoMag, m_MeasInterval));
            DependencyResolver.Add(new XScaleRefPosMagErrorDepInfo(m_xScaleRefPosMag));

            // Phase
            DependencyResolver.Add(new XAutoScalingPhaseErrorDepInfo(m_xScaleAutoPhase));
            DependencyResolver.Add(new XScaleDivPhaseErrorDepInfo(m_xScaleDivPhase, m_xScaleAutoPhase, m_MeasInterval));
            DependencyResolver.Add(new XScaleRefPhaseErrorDepInfo(m_xScaleRefPhase, m_xScaleRefPosPhase, m_xScaleAutoPhase, m_MeasInterval));
            DependencyResolver.Add(new XScaleRefPosPhaseErrorDepInfo(m_xScaleRefPosPhase));

            // EVM
            DependencyResolver.Add(new XAutoScalingEvmDepInfo(m_xScaleAutoEvm));
            DependencyResolver.Add(new XScaleDivEvmDepInfo(m_xScaleDivEvm, m_xScaleAutoEvm, m_MeasInterval));
            DependencyResolver.Add(new XScaleRefEvmDepInfo(m_xScaleRefEvm, m_xScaleRefPosEvm, m_xScaleAutoEvm, m_MeasInterval));
            DependencyResolver.Add(new XScaleRefPosEvmDepInfo(m_xScaleRefPosEvm));

            // IQWf
            DependencyResolver.Add(new XAutoScalingIQWFErrorDepInfo(m_xScaleAutoIQWF));
            DependencyResolver.Add(new XScaleDivIQWFErrorDepInfo(m_xScaleDivIQWF, m_xScaleAutoIQWF, m_MeasInterval));
            DependencyResolver.Add(new XScaleRefIQWFErrorDepInfo(m_xScaleRefIQWF, m_xScaleRefPosIQWF, m_xScaleAutoIQWF, m_MeasInterval));
            DependencyResolver.Add(new XScaleRefPosIQWFErrorDepInfo(m_xScaleRefPosIQWF));

            // ChipPower
            DependencyResolver.Add(new XAutoScalingChipPowerDepInfo(m_xScaleAutoChipPower));
            DependencyResolver.Add(new XScaleDivChipPowerDepInfo(m_xScaleDivChipPower, m_xScaleAutoChipPower, m_MeasInterval));
            DependencyResolver.Add(new XScaleRefChipPowerDepInfo(m_xScaleRefChipPower, m_xScaleRefPosChipPower, m_xScaleAutoChipPower, m_MeasInterval));
            DependencyResolver.Add(new XScaleRefPosChipPowerDepInfo(m_xScaleRefPosChipPower));

            // CDP
            DependencyResolver.Add(new XScaleDivCDPDepInfo(m_xScaleDivCDP));
            // The CDP X scale works from its own division and reference position, without the
            // measurement interval.
            DependencyResolver.Add(new XScaleRefPosCDPDepInfo(m_xScaleRefPosCDP));
            DependencyResolver.Add(new XScaleRefCDPDepInfo(m_xScaleRefCDP, m_xScaleDivCDP, m_xScaleRefPosCDP));

            //View
            DependencyResolver.Add(new ViewEnumDepInfo(m_ViewSwitch, m_ViewSwitchNum));
            // Enum and number infos are both added, so a change to either view parameter updates
            // the other.
            DependencyResolver.Add(new ViewNumDepInfo(m_ViewSwitchNum, m_ViewSwitch));

            // Add State Machine for the Result Trace list, m_ResultsVectors

            DependencyResolver.Add(new Measurements.MarkerDepInfos.ResultTraceDepInfo(m_ResultsVectors));

            // Marker Coupling
            DependencyResolver.Add(new Measurements.MarkerDepInfos.MarkerCouplingDepInfo(m_markerAbsXArray, m_markerStateArray, m_markerCoupling));

            //FakeMarkerTraceArray dependency
            DependencyResolver.Add(new FakeMarkerTraceArrayDepInfo(m_markerTrace,
                                    m_fakeMarkerTraceArray,
                                    m_markerXArray,
                                    m_IQCombined));

            // MarkerTraceArray dependency
            DependencyResolver.Add(new Measurements.MarkerDepInfos.MarkerTraceArrayDepInfo(m_fakeMarkerTraceArray));

            // MarkerStateArray Dependency
            DependencyResolver.Add(new Measurements.MarkerDepInfos.MarkerStateArrayDepInfo(m_markerStateArray,
                                                         m_markerYArray,
                                                         m_markerXIndexArray,
                                                         m_markerType));

            // IsAnyMarkerOn dependency
            DependencyResolver.Add(new Measurements.MarkerDepInfos.IsAnyMarkerOnDepInfo(m_isAnyMarkerOn,
                                                         m_markerStateArray));

            //MarkerY -- HiFunction/LowFunction/TrackMin/TrackMax
            DependencyResolver.Add(new RhoMarkerYDepInfo(m_ResultsVectors,
                                                         m_markerYArray,
                                                         m_markerAbsXArray,
                                                         m_fakeMarkerTraceArray,
                                                         m_markerStateArray,
                                                         m_markerType,
                                                         m_markerRefArray,
                                                         m_isMarkerFctnOnArray,
                                                         m_isAnyMarkerOn,
                                                         m_fakeCenterFreq,
                                                         m_fakeSpan,
                                                         m_IQCombined));


            // The rho-specific marker infos use the fake center frequency, span and marker trace
            // arrays, together with the I/Q combined flag.
            DependencyResolver.Add(new RhoMarkerTypeArrayDepInfo(m_markerType,
                                                    m_markerAbsXArray,
                                                    m_markerXArray,
                                                    m_markerRefArray,
                                                    m_markerStateArray,
                                                    m_markerCoupling,
                                                    m_fakeCenterFreq,
                                                    m_markerTrace));

            // Calculate markerAbsXArray.
            DependencyResolver.Add(new RhoMarkerAbsXArrayDepInfo(m_markerAbsXArray,
                                                           m_markerXArray,
                                                           m_markerXIndexArray,
                                                           m_markerStateArray,
                                                           m_fakeMarkerTraceArray,
                                                           m_markerType,
                                                           m_ResultsVectors,
                                                           m_markerRefArray,
                                                           m_fakeCenterFreq,
                                                           m_fakeSpan,
                                                           m_IQCombined));

            // Calculate markerYRelXArray.
            DependencyResolver.Add(new Measurements.MarkerDepInfos.MarkerRelXArrayDepInfo(m_markerXArray,
                                                                                     m_markerAbsXArray,
                                                                                     m_markerType,
                                                                                     m_markerRefArray));

            // Resolves m_markerAbsXArray and m_markerXArray if one of them is changed.
            DependencyResolver.Add(new Measurements.MarkerDepInfos.MarkerRelAbsResolveDepInfo(m_markerAbsXArray,
                                                                                    m_markerXArray,
                                                                                    m_markerType,
                                                                                    m_markerRefArray));

            // Calculate markerXIndexArray.
            DependencyResolver.Add(new RhoMarkerXIndexArrayDepInfo(m_markerXIndexArray,
                                                             m_markerAbsXArray,
                                                             m_markerStateArray,
                                                             m_fakeMarkerTraceArray,
                                                             m_ResultsVectors,
                                                             m_isAnyMarkerOn,
                                                             m_fakeCenterFreq,
                                                             m_fakeSpan,
                                                             m_IQCombined));

            //MakerRelateTo -- all modes
            DependencyResolver.Add(new Measurements.MarkerDepInfos.RelativeToArrayDepInfo(m_markerRefArray));

            // MarkerChip value calculation.
            DependencyResolver.Add(new MarkerInChipDepInfo(m_markerInChip, m_fakeMarkerTraceArray));

            // Rho marker state and X infos are added after the shared marker infos.
            DependencyResolver.Add(new RhoMarkerStateArrayDepInfo(m_markerStateArray));

            DependencyResolver.Add(new RhoMarkerXArrayDepInfo(m_markerStateArray, m_markerXArray));

            // mag -----
            // AutoScalingMag Error handler.
            DependencyResolver.Add(new YAutoScalingMagErrorDepInfo(m_yScaleAutoMag, m_yScaleAutoChangeableMag, m_isPresetting));
            //YScaleDiv Mag
            DependencyResolver.Add(new YScaleDivMagErrorDepInfo(m_yScaleDivMag));

            //YScaleRef Mag Error handler
            DependencyResolver.Add(new YScaleRefMagErrorDepInfo(m_yScaleRefMag));


            // phase ----
            // AutoScalingPhase Error handler.
            DependencyResolver.Add(new YAutoScalingPhaseErrorDepInfo(m_yScaleAutoPhase, m_yScaleAutoChangeablePhase, m_isPresetting));

            //YScaleDiv phase Error handler
            DependencyResolver.Add(new YScaleDivPhaseErrorDepInfo(m_yScaleDivPhase));

            //YScaleRef phase Error handler
            DependencyResolver.Add(new YScaleRefPhaseErrorDepInfo(m_yScaleRefPhase));


            // EVM ----
            // AutoScalingEvm Error handler.
            DependencyResolver.Add(new YAutoScalingEvmDepInfo(m_yScaleAutoEvm, m_yScaleAutoChangeableEvm, m_isPresetting));

            //YScaleDiv EVM Error handler
            DependencyResolver.Add(new YScaleDivEvmDepInfo(m_yScaleDivEvm));

            //YScaleRef EVM Error handler
            DependencyResolver.Add(new YScaleRefEvmDepInfo(m_yScaleRefEvm));


            // IQWF----
            // AutoScalingIQWF Error handler.
            DependencyResolver.Add(new YAutoScalingIqwfErrorDepInfo(m_yScaleAutoIQWF, m_yScaleAutoChangeableIQWF, m_isPresetting));

            //YScaleDiv IQWF Error handler
            DependencyResolver.Add(new YScaleDivIqwfErrorDepInfo(m_yScaleDivIQWF));

            //YScaleRef IQWF Error handler
            DependencyResolver.Add(new YScaleRefIqwfErrorDepInfo(m_yScaleRefIQWF));


            // ChipPower ----
            // AutoScalingChipPower Error handler.
            DependencyResolver.Add(new YAutoScalingChipPowerDepInfo(m_yScaleAutoChipPower, m_yScaleAutoChangeableChipPower, m_isPresetting));

            //YScaleDiv ChipPower Error handler
            DependencyResolver.Add(new YScaleDivChipPowerDepInfo(m_yScaleDivChipPower));

            //YScaleRef ChipPower Error handler
            DependencyResolver.Add(new YScaleRefChipPowerDepInfo(m_yScaleRefChipPower));


            // CDP ----
            // AutoScaling CDP Error handler

            DependencyResolver.Add(new YAutoScalingCDPDepInfo(m_yScaleAutoCdp, m_yScaleAutoChangeableCdp, m_isPresetting));

            //YScaleDiv CDP Error handler
            DependencyResolver.Add(new YScaleDivCDPDepInfo(m_yScaleDivCdp));

            //YScaleRef CDP Error handler
            DependencyResolver.Add(new YScaleRefCDPDepInfo(m_yScaleRefCdp));

            //YScaleRefPos Error handler
            DependencyResolver.Add(new YScaleRefPosCDPDepInfo(m_yScaleRefPosCdp));

            // IsBand Zero
            _dependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary, m_InfoBw,
                                                         new Type[] { typeof(CenterFreqIqMeasDepInfo) }));

            // Adc Dither
            _dependencyResolver.Add(new AdcDitherStateDepInfo(DataDictionary));
            // Signal input, BBIQ input and IF bandwidth infos read their parameters straight from
            // the dictionary.
            _dependencyResolver.Add(new SignalInputPortDepInfo(DataDictionary));
            _dependencyResolver.Add(new BbiqSignalInputDepInfo(DataDictionary));
            _dependencyResolver.Add(new IfBwDepInfo(DataDictionary));

            // Compression percentage
            BBIQRangeParamFactory.AddBbiqRangeDepInfos(_dataDictionary, _dependencyResolver);
            // Compression percentage abort and restart
            BBIQRangeParamFactory.AddBbiqRangeAbortAndRestartDepInfos(_dataDictionary, _dependencyResolver, this);

            // Internal Preamp, used to be called Low NF in PXA
            DependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));
            DependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));
            DependencyResolver.Add(new ExtGainPreampDepInfo(DataDictionary));

            // Attenuators and power ranging for Input 1 (RF).
            AttenParamFactory.AddAttenDepInfos(DataDictionary, DependencyResolver, m_InfoBw, new Type[] {
			typeof(CenterFreqIqMeasDepInfo),
			typeof(InfoBwDepInfo), typeof(InternalPreampOnOffDepInfo)},
			new Type[] { typeof(CenterFreqIqMeasDepInfo),typeof(InfoBwDepInfo), typeof(ElecAttenOnDepInfo) });

            // The pre-adjust auto-atten infos depend on the information bandwidth.
            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, DependencyResolver, m_InfoBw);

            // Changes to attenuator parameters abort and restart this measurement through these
            // infos.
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, DependencyResolver, this, true);

            //Add Preset CDMA1XEVST parameters dependencyInfo from Mode panel.
            CDMA1XEVDO_Mode_DepInfo_Helper.AddModeDependencyInfo(DependencyResolver, DataDictionary, this, false);

            // The general abort-restart info lists TriggerRestartDepInfo as a type it depends on.
            DependencyResolver.Add(new GeneralAbortAndRestartDepInfo(this, new Type[] { typeof(TriggerRestartDepInfo) }));

            // The low-band switch bypass info depends on the preamp on/off, preamp band and
            // center-frequency infos.
            System.Type[] preName1Types = new System.Type[] { typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo), typeof(CenterFreqIqMeasDepInfo) };
            MicrowavePathStateUtility.AddMACSpecificDepInfos(this.DependencyResolver, this, null,
                true /* UsePreselector */,
                true /* AddLowBandSwitchBypass */,
                new LowBandSwitchBypassDepInfo(DataDictionary, preName1Types));

            // Tracing is turned off and Init runs only after all Add calls.
            DependencyResolver.TracingOff();
            DependencyResolver.Init();
        }

        #endregion

        #region MAC interaction

        /// <summary>
        /// Connect IQAcque and RhoMac to SA Framework.
        /// </summary>
        /// <param name="appName">Application name. Which Application is used.</param>
        public void ConstructRelationWithMac(String appName)
        {

            // Creates the MAC, results generator, IQ acquisition engine and one auto-ranging
            // operator for the given application. It must run before PrepareResources, OnSetup or
            // any handler that touches m_MacMeas.
            MacFactory factoryC = MacMetaFactory.Create();
            IPhysicsRequestFactories _physicsRequestFactories = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            // The factory result is cast directly, so an object of another type makes this line
            // throw.
            m_MacMeas = (MAC.RhoCdma1xevMac)factoryC.CreateMeasurement("BriroDor.MAC.RhoCdma1xevMac", appName, "MeasScience");
            m_MacMeas.AddParentArrayManagerObserver(ArrayManagerObserver);
			
            //We'll only get a callback when enabled is on.
            m_MacMeas.Completed += new EventHandler(OnMacCompleted);


            // The results generator reads from this MAC instance and this measurement's
            // dictionary, so it is created after the MAC.
            m_ResultsGenerator = new RhoCdma1xevResultsGenerator(m_MacMeas, _dataDictionary);
            m_ResultsGenerator.AddParentArrayManagerObserver(ArrayManagerObserver);


            // Create the AutoAtten Mop Object
            m_isAutoRangingEnabled = DataDictionary.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled");
            // The IQ acquisition engine is created with the physics server host name and may come
            // back null.
            m_CommonIqAcq = (IMacSyncEngine)factoryC.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience", new object[] { _physicsRequestFactories.HostName });
            // Without the engine neither operator is created, and the auto-ranging flag is cleared
            // so AutoAtten and AutoPowerRanging treat auto ranging as off.
            if (m_CommonIqAcq != null)
            {
                m_CommonIqAcq.AddParentArrayManagerObserver(ArrayManagerObserver);
                
                //Check if firmware is compatible with RF power ranging 
                if (IoUtils.RFInputPowerRangingAvailable)
                {
                    // RF power ranging replaces ADC-based auto attenuation when the firmware
                    // supports it; only one of the two operators is created.
                    m_autoPowerRangingMop = new AutoPowerRanging(m_CommonIqAcq, DataDictionary);

                } else  // do ADC power ranging
                {

                    m_AutoAttenMop = new AutoAttenuator(m_CommonIqAcq, DataDictionary);
                    AssertUtil.DebugAssert(
                        "Unable to create m_AutoAttenMop in RhoCdma1xevMeas.",
                        m_AutoAttenMop != null);
                }

            }
            else
            {
                m_isAutoRangingEnabled.Value = false;
            }

            m_MacMeas.PhysicsServerLocation = _physicsRequestFactories.HostName;
            // The MAC receives the platform database from this measurement's dictionary.
            m_MacMeas.PlatformDatabase = _dataDictionary.SafeGet("PlatformDatabase") as Hashtable;

            // Initialize runs after the server location and platform database are assigned.
            m_MacMeas.Initialize(null);


            //setup assistant:
            m_setupAssistant = new SetupAssistant(this, m_MacMeas);
            // The RF range assignment operation is added only when RF power ranging is available,
            // matching the operator choice above.
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
            }

            // The result serializer is created after the MAC is set up.
            ConstructMeasResult();

            // Set up capture buffer
            IIQCaptureApplication iqApp = ParentApplication as IIQCaptureApplication;
            // The capture buffer serializer is added only for IQ capture applications and reads
            // the DataFloat entry.
            if (iqApp != null)
            {
                CaptureBufferSerializerBase cbSerializer = new CaptureBufferSerializerBase
                        (ParentApplication.ApplicationInfo.ScpiName, iqApp, "DataFloat");

                DataSerializers.Add((DataContainerType)MeasurementRecordType.ReadBuffer, cbSerializer);
            }

        }

        private void ConstructMeasResult()
        {
            // Parameter keys that the result serializer leaves out of saved measurement results.
            String[] ignoredItems = new String[]
            {
                "Center Frequency",
                "Radio Device",
                "TotalAtten",
                "Electrical Atten Bypass",
                "Electrical Atten",
                "Electrical Atten Auto",
                "Electrical Atten State",
                "Mechanical Atten",
                "Mechanical Atten Auto",
                "IFGain",
                "IFGainAuto",
                "Internal Preamp",
                "Internal Preamp Band",
                "Internal Preamp Mode",
                "PreampHighBandGainDb",
                "PreampLowBandGainDb",
                "TriggerSource",
                "Video Trigger Delay",
                "Video Trigger Delay State",
                "Video Trigger Level",
                "Video Trigger Slope",
                "Line Trigger Delay",
                "Line Trigger Delay State",
                "Line Trigger Level",
                "Line Trigger Slope",
                "External1 Trigger Delay",
                "External1 Trigger Delay State",
                "External1 Trigger Level",
                "External1 Trigger Slope",
                "External2 Trigger Delay",
                "External2 Trigger Delay State",
                "External2 Trigger Level",
                "External2 Trigger Slope",
                "RFBurst Trigger Delay",
                "RFBurst Trigger Delay State",
                "RFBurst Trigger Level Abs",
                "RFBurst Trigger Level Rel",
                "RFBurst Trigger Level Type",
                "RFBurst Trigger Slope",
                "Periodic Timer Offset",
                "Periodic Timer Period",
                "Periodic Timer Sync Source",
                "Periodic Timer Trigger Delay",
                "Periodic Timer Trigger Delay State",
                "Automatic Trigger Time",
                "Automatic Trigger Time State",
                "Trigger Holdoff",
                "Trigger Holdoff State",
                "Trigger Holdoff Type",
                "MeasInterval",
                "InfoBw",
                "IFGain",
                "IFGainAuto"
            };

            // The serializer gets SyncRoot, which is the same object OnProcessResults locks.
            m_xsb = new RhoCdma1xevMeasResultSerializer(this.SyncRoot, ignoredItems, DataDictionary, ParentApplication.ApplicationInfo.ScpiName, "RHO");
            // Call the setup with the trigger output paramter and attenuator class
            DataSerializers.Add((DataContainerType)MeasurementRecordType.MeasurementResults, m_xsb);
        }

        /// <summary>
        /// Overrides MeasurementBase Initialize to change display title.
        /// </summary>
        protected override void Initialize()
        {
            // The display title is set after base initialization.
            base.Initialize();
            //Initialize result view title(left-upper cornor)
            _viewAdapter.InitializeDisplayTitle("Forward Link Mod Accuracy",
                                                MeasurementViewAdapter.DisplayTitleScpi.CAlc);
        }
        /// <summary>
        /// Initialize all displayed refrence levels.
        /// </summary>
        private void InitializeRefs()
        {
            // Fetches the I/O, reference and trigger output parameters that
            // InitializeDataObjectHandlers subscribes to, so the constructor calls it before that
            // method.
            IDataDictionary ddRef = this.DataDictionary;

            //Create references to all the display resfs
            m_refOscSrc = ddRef.SafeGet<IEnumParameter>("Reference Oscillator");
            m_refFreq = ddRef.SafeGet<IFrequencyParameter>("Ext. FreqRef");

            //These are the enums for the Main/I/O menu
            m_rfSignalInput = ddRef.SafeGet<IEnumParameter>("RF Signal Input");

            //These are the enums for the EachKeyRunsModule RFIN
            m_inputCoupling = ddRef.SafeGet<IEnumParameter>("Input Coupling");

            //Aux Control and Periodic Timer outputs
            m_trigger1OutMode = ddRef.SafeGet<IEnumParameter>("Trig1Out");
            m_trigger1OutPolarity = ddRef.SafeGet<IEnumParameter>("Trig1OutPolarity");
            m_trigger2OutMode = ddRef.SafeGet<IEnumParameter>("Trig2Out");
            m_trigger2OutPolarity = ddRef.SafeGet<IEnumParameter>("Trig2OutPolarity");

            // External gain references must be loaded before InitializeExtGainEvents and
            // GetExtGainValue run.
            GetReferenceOfExtGains();
        }

        /// <summary>
        /// Initialize all DataObject handlers.
        /// </summary>
        private void InitializeDataObjectHandlers()
        {
            // Parameters registered here restart the measurement when they change. Parameters
            // using restartProcessResultsRef further down only reprocess the current data, and the
            // AbortAndRestartMeas handlers abort and restart.
            RegisterWithRestartHandler(m_CenterFreq);
            RegisterWithRestartHandler(m_CenterFreqStep);
            RegisterWithRestartHandler(m_CenterFreqStepState);
            RegisterWithRestartHandler(_averageMode);
            RegisterWithRestartHandler(_averageState);
            RegisterWithRestartHandler(_averageNumber);
            RegisterWithRestartHandler(m_CapInterval);
            RegisterWithRestartHandler(m_MeasSlotType);
            RegisterWithRestartHandler(m_pnOffset);
            RegisterWithRestartHandler(m_syncStartSlot);
            RegisterWithRestartHandler(m_syncStartSlotState);
            RegisterWithRestartHandler(m_dataModScheme);
            RegisterWithRestartHandler(m_preambleLength);
            RegisterWithRestartHandler(m_preambleLengthState);
            RegisterWithRestartHandler(m_activeDataChan);
            RegisterWithRestartHandler(m_macPosition);
            RegisterWithRestartHandler(m_spectrumInversion);
            RegisterWithRestartHandler(m_evmResultIQOffset);
            RegisterWithRestartHandler(m_resultPreamble);
            RegisterWithRestartHandler(m_filterAlpha);
            RegisterWithRestartHandler(m_chipRate);
            RegisterWithRestartHandler(m_RhoOverallState);

            RegisterWithRestartHandler(m_IfGainAutoMan);
            RegisterWithRestartHandler(m_IfGainState);

            RegisterWithRestartHandler(m_multiChannelEstimator);
            RegisterWithRestartHandler(m_timingEstination);
            RegisterWithRestartHandler(m_activeSetChState);
            RegisterWithRestartHandler(m_activeSetCh);
            RegisterWithRestartHandler(m_idlSlotTh);
            RegisterWithRestartHandler(m_InternalPreamp);
            RegisterWithRestartHandler(m_InternalPreampBand);
            RegisterWithRestartHandler(m_PreselAdjust);

            // Meas Type and sub-type changes update the scales and then restart; a Meas Type
            // change also converts the power limits.
            m_measType.ValueChanged += new EventHandler(MeasTypeValueChanged);
            m_PlSubType.ValueChanged += new EventHandler(SubtypeValueChanged);
            // One shared handler instance serves all the parameters that only need reprocessing.
            EventHandler restartProcessResultsRef = new EventHandler(RestartProcessResults);


            //When these change the display updates
            m_DisplayChannelType.ValueChanged += new EventHandler(DisplayTypeValueChanged);
            m_ChipOffset.ValueChanged += restartProcessResultsRef;
            m_IqChips.ValueChanged += restartProcessResultsRef;
            m_Interpolation.ValueChanged += restartProcessResultsRef;
            m_VecConstln.ValueChanged += restartProcessResultsRef;
            m_FortyfiveDegRot.ValueChanged += restartProcessResultsRef;
            m_FullVector.ValueChanged += restartProcessResultsRef;
            m_ChipDescrambling.ValueChanged += restartProcessResultsRef;
            m_IQCombined.ValueChanged += restartProcessResultsRef;
            EventHandler codeOrderValueChanged = new EventHandler(CodeOrderValueChanged);
            // Code order has its own handler because it also moves markers before reprocessing.
            m_CodeOrder.ValueChanged += codeOrderValueChanged;

            //Pass/Fail Limits
            m_rhoPilotLimit.ValueChanged += restartProcessResultsRef;      //Rho Downlink Pilot
            // Every limit only triggers reprocessing, since limits apply to results that already
            // exist.
            m_rhoMACLimit.ValueChanged += restartProcessResultsRef;      //Rho Downlink MAC
            m_rhoDataLimit.ValueChanged += restartProcessResultsRef;      //Rho Downlink data
            m_freqErrorLimit.ValueChanged += restartProcessResultsRef; //Freq Error stored as ppm
            m_pilotOffsetLimit.ValueChanged += restartProcessResultsRef;//Pilot offset
            m_maxMACInactivePwrLimit.ValueChanged += restartProcessResultsRef;//Max MAC Inactive power
            m_maxDataActivePwrLimit.ValueChanged += restartProcessResultsRef;//Max Data Active Power
            m_minDataActivePwrLimit.ValueChanged += restartProcessResultsRef;//Min Data Active Power
            m_rhoOverallLimit.ValueChanged += restartProcessResultsRef;//Rho Downlink Overall
            m_rhoPreambleLimit.ValueChanged += restartProcessResultsRef;//Rho Downlink Preamble
            m_rmsEVMLimit.ValueChanged += restartProcessResultsRef;//RMS EVM
            m_peakEVMLimit.ValueChanged += restartProcessResultsRef;//Peak EVM
            m_timingLimit.ValueChanged += restartProcessResultsRef;//Timing error
            m_phaseLimit.ValueChanged += restartProcessResultsRef;//Phase error

            // A meas offset change reprocesses and also marks the desired slot.
            m_measOffset.ValueChanged += new EventHandler(MeasOffsetValueChanged);

            if (m_OptAttenMinClip != null)
            {
                // This handler subscribes to DataTouched rather than ValueChanged.
                m_OptAttenMinClip.DataTouched += new EventHandler(OptAttenMinClipDataTouched);
            }


            //Events from Attenuator
            AttenParamFactory.RestartAttenParameterValueChanged += new EventHandler(AbortAndRestartMeas);
            // Attenuator events abort and restart through AbortAndRestartMeas.
            AttenParamFactory.InitializeEvents(this);

            // Inputs
            m_rfSignalInput.ValueChanged += new EventHandler(AbortAndRestartMeas);
            m_inputCoupling.ValueChanged += new EventHandler(AbortAndRestartMeas);

            m_trigger1OutMode.ValueChanged += new EventHandler(AbortAndRestartMeas);
            m_trigger1OutPolarity.ValueChanged += new EventHandler(AbortAndRestartMeas);
            m_trigger2OutMode.ValueChanged += new EventHandler(AbortAndRestartMeas);
            m_trigger2OutPolarity.ValueChanged += new EventHandler(AbortAndRestartMeas);

            m_refOscSrc.ValueChanged += new EventHandler(AbortAndRestartMeas);

            // A data source change restarts the measurement.
            RegisterWithRestartHandler(m_dataSource);

            //External Gains
            InitializeExtGainEvents();
            // Changing the external frequency reference aborts and restarts.
            m_refFreq.ValueChanged += new EventHandler(AbortAndRestartMeas);

            // Frequency change events are subscribed for the center frequency and the information
            // bandwidth.
            SubscribeToFrequencyChangeEvents(m_CenterFreq, m_InfoBw);

            // The center frequency step is taken once from the current step value; a later step
            // change does not update this provider here.
            m_CenterFreq.StepProvider = new ConstantStepProvider(m_CenterFreqStep.Value);
            // Dependency infos are added last, after all fields and handlers exist.
            InitDependencyResolver();
        }

        #endregion

        #region States
        /// <summary>
        /// Wrapper around the internal "default" behavior - do NOT call base.Setup
        /// </summary>
        protected override void OnSetup()
        {
            // When the external radio device is selected and a message service exists, an error
            // message is posted and setup continues.
            IEnumParameter<RadioDevice> radioDeviceRef = DataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            if (radioDeviceRef.Value == RadioDevice.EXTERNAL && MessageService != null)
            {
                MessageService.PostErrorMsg(ScpiStatusNumber.SydneyExternalRadioLoadedPresetChanged,
                    ApplicationResourceHelper.GetResourceManager(Application.ResourceCatalog.files.Common.CommonResources.CommonRadioDeviceLoadedPresetChanged),
                    Application.ResourceCatalog.files.Common.CommonResources.CommonRadioDeviceLoadedPresetChanged);
            }
          
            // Each setup starts a new slot cycle and clears the MAC completion flag.
            m_MacCompleted = false;
            m_measSlotIndex = 0;
            // The CDP X and Y scales are refreshed before the MAC is configured.
            UpdateScaleForDispTypeChanged();
            UpdateScaleForSubTypeChanged();
            UpdateScaleForMeasTypeChanged();
            //Set Output Values
            InputOutputUtility.SetOutputValues(_dataDictionary, m_MacMeas);
            //AutoAtten Section
            if ((ManualAutoOff)m_FeGainMode.Value == ManualAutoOff.Auto)
            {
                // Auto gain mode runs auto attenuation, which also sets the trigger levels itself.
                AutoAtten();
            }
            else if ((ManualAutoOff)m_FeGainMode.Value == ManualAutoOff.Manual)// Manual mode selected
            {
                // Manual gain mode skips auto attenuation and sets the trigger levels from the
                // held peak power.
                TriggerUtils.SetMacParameters(m_MacMeas, DataDictionary, m_peakPowerHolder.Value);
            }
            else   // Power ranging case: Rangmode == Off or Rangmode == Power Sweeping
            {
                // Power ranging runs only where the RF input supports it, but the trigger levels
                // are set in both cases.
                if (IoUtils.RFInputPowerRangingAvailable)
                {
                    AutoPowerRanging();
                }
                TriggerUtils.SetMacParameters(m_MacMeas, DataDictionary, m_peakPowerHolder.Value); // Trigger level attribute need to be updated even if auto/man atten is off yet.

            }
            // The snapshot must be taken after this call, so that the MAC settings and the
            // snapshot describe the same parameter values.
            ResetMacParametersOnSetup(); // Put parameter settings code to this method for the purpose of calling at result process side when glitch type is detected. 
            // Take a snapshot of the post-processing parameters.
            TakePostprocessParamGroupSnapShot();

        }

        /// <summary>
        /// Copies each post-processing parameter into the snapshot group. Every field written here
        /// must also be compared in IsPostprocessParamGroupConsistent, or a change to it will never
        /// cause the MAC to run again.
        /// </summary>
        private void TakePostprocessParamGroupSnapShot()
        {
            m_PostProcessParameterGroup.ActiveDataChan.Value = m_activeDataChan.Value;
            m_PostProcessParameterGroup.ActiveSetThresold.Value = m_activeSetCh.Value;
            m_PostProcessParameterGroup.ActiveSetThresoldFlag.Value = m_activeSetChState.Value;
            
            // Average mode, number and state are read from the dictionary by key, each through
            // DDUtil.NullCheck, rather than from cached fields.
            IExpRepeatParameter m_averageModeRef = (IExpRepeatParameter)DDUtil.NullCheck(DataDictionary, "Average Mode");
            m_PostProcessParameterGroup.AverageMode.Value = m_averageModeRef.Value;

            IIntParameter m_averageNumberRef = (IIntParameter)DDUtil.NullCheck(DataDictionary, "Average Number");
            m_PostProcessParameterGroup.AverageNumber.Value = m_averageNumberRef.Value;

            IBooleanParameter m_averageStateRef = (IBooleanParameter)DDUtil.NullCheck(DataDictionary, "Average State");
            m_PostProcessParameterGroup.AverageState.Value = m_averageStateRef.Value;

            // Capture interval is in the snapshot, so a change during processing makes
            // OnProcessResults run the MAC again.
            m_PostProcessParameterGroup.CapInterval.Value = m_CapInterval.Value;
            m_PostProcessParameterGroup.ChipDescrambling.Value = m_ChipDescrambling.Value;
            m_PostProcessParameterGroup.ChipOffset.Value = m_ChipOffset.Value;
            m_PostProcessParameterGroup.ChipRate.Value = m_chipRate.Value;
            m_PostProcessParameterGroup.DataModScheme.Value = m_dataModScheme.Value;
            m_PostProcessParameterGroup.DisplayChannelType.Value = m_DisplayChannelType.Value;
            m_PostProcessParameterGroup.EvmResultIqOffset.Value = m_evmResultIQOffset.Value;
            m_PostProcessParameterGroup.FilterAlpha.Value = m_filterAlpha.Value;
            m_PostProcessParameterGroup.FortyfiveDegRot.Value = m_FortyfiveDegRot.Value;
            m_PostProcessParameterGroup.FullVector.Value = m_FullVector.Value;
            m_PostProcessParameterGroup.IdleSlotThresold.Value = m_idlSlotTh.Value;
            m_PostProcessParameterGroup.IfGainAuto.Value = m_IfGainAutoMan.Value;
            m_PostProcessParameterGroup.IfGainState.Value = m_IfGainState.Value;
            m_PostProcessParameterGroup.Interpolation.Value = m_Interpolation.Value;
            m_PostProcessParameterGroup.IqChips.Value = m_IqChips.Value;
            m_PostProcessParameterGroup.IqPolarVecConstln.Value = m_VecConstln.Value;
            m_PostProcessParameterGroup.MacPosition.Value = m_macPosition.Value;
            m_PostProcessParameterGroup.MaxDataActivePwrLimit.Value = m_maxDataActivePwrLimit.Value;
            m_PostProcessParameterGroup.MaxMacInactivePwrLimit.Value = m_maxMACInactivePwrLimit.Value;
            m_PostProcessParameterGroup.MeasOffset.Value = m_measOffset.Value;
            m_PostProcessParameterGroup.MeasSlotType.Value = m_MeasSlotType.Value;
            // Meas Type is both registered for restart through its handler and included in the
            // snapshot.
            m_PostProcessParameterGroup.MeasType.Value = m_measType.Value;
            m_PostProcessParameterGroup.MinDataActivePwrLimit.Value = m_minDataActivePwrLimit.Value;
            m_PostProcessParameterGroup.MultiChannelEstimator.Value = m_multiChannelEstimator.Value;
            m_PostProcessParameterGroup.PeakEvmLimit.Value = m_peakEVMLimit.Value;
            m_PostProcessParameterGroup.PhaseLimit.Value = m_phaseLimit.Value;
            m_PostProcessParameterGroup.PilotOffsetLimit.Value = m_pilotOffsetLimit.Value;
            m_PostProcessParameterGroup.PnOffset.Value = m_pnOffset.Value;
            m_PostProcessParameterGroup.PreambleLength.Value = m_preambleLength.Value;
            m_PostProcessParameterGroup.PreambleLengthFlag.Value = m_preambleLengthState.Value;
            m_PostProcessParameterGroup.ResultPreamble.Value = m_resultPreamble.Value;
            m_PostProcessParameterGroup.RhoDataLimit.Value = m_rhoDataLimit.Value;
            m_PostProcessParameterGroup.RhoMacLimit.Value = m_rhoMACLimit.Value;
            m_PostProcessParameterGroup.RhoOverall.Value = m_RhoOverallState.Value;
            m_PostProcessParameterGroup.RhoOverallLimit.Value = m_rhoOverallLimit.Value;
            m_PostProcessParameterGroup.RhoPilotLimit.Value = m_rhoPilotLimit.Value;
            m_PostProcessParameterGroup.RhoPreambleLimit.Value = m_rhoPreambleLimit.Value;
            m_PostProcessParameterGroup.RmsEvmLimit.Value = m_rmsEVMLimit.Value;
            m_PostProcessParameterGroup.FreqErrorLimit.Value = m_freqErrorLimit.Value;
            m_PostProcessParameterGroup.Spectrum.Value = m_spectrumInversion.Value;
            m_PostProcessParameterGroup.SyncStartSlot.Value = m_syncStartSlot.Value;
            m_PostProcessParameterGroup.SyncStartSlotFlag.Value = m_syncStartSlotState.Value;
            m_PostProcessParameterGroup.TimingEstination.Value = m_timingEstination.Value;
            m_PostProcessParameterGroup.TimingLimit.Value = m_timingLimit.Value;
        }

        /// <summary>
        /// ResetMacParametersOnSetup
        /// </summary>
        private void ResetMacParametersOnSetup()
        {
            // Copies the measurement parameters into the MAC. OnSetup calls it, and
            // OnProcessResults calls it again under the data object lock when the parameters
            // change during processing.
            m_MacMeas.DataSource = GetDataSourceTypeValue((DataSourceSoapp)m_dataSource.Value);
            // For the memory source, the capture buffer and sampling frequency come from the IQ
            // capture application only when the buffer and its SampleInterval entry exist. For
            // example, an interval of 1e-7 gives a sampling frequency of 1e7.
            if (((DataSourceSoapp)m_dataSource.Value == DataSourceSoapp.Memory) &&
                 (ParentApplication as IIQCaptureApplication).CaptureBuffer != null &&
                 (ParentApplication as IIQCaptureApplication).IQDataTable["SampleInterval"] != null)
            {
                (m_MacMeas as FwdDemodMacBase).CaptureBuffer = (ParentApplication as IIQCaptureApplication).CaptureBuffer;
                Double sampleInterval =
                        (double)(ParentApplication as IIQCaptureApplication).IQDataTable["SampleInterval"];
                (m_MacMeas as FwdDemodMacBase).SamplingFrequency = 1 / sampleInterval;
            }

            // Filter delay truncation is always disabled, and the chip rate is passed as a float.
            m_MacMeas.DisableFilterDelayTruncation = true;
            (m_MacMeas as FwdDemodMacBase).SignalChipRate = (float)(m_chipRate.Value);
            if ((Enum_RhoCdma1xev_Meas_Spectrum)m_spectrumInversion.Value == Enum_RhoCdma1xev_Meas_Spectrum.Normal)
            {
                (m_MacMeas as FwdDemodMacBase).SpectralInversion = true;
            }

            else
            {
                (m_MacMeas as FwdDemodMacBase).SpectralInversion = false;
            }
            (m_MacMeas as FwdDemodMacBase).UseMultiChannelEstimator = m_multiChannelEstimator.Value == OnOffValue.ON ? true : false;
            (m_MacMeas as FwdDemodMacBase).EnableMultiChannelTimingCompensation = ((Enum_RhoCdma1xev_Meas_TimingEstination)m_timingEstination.Value == Enum_RhoCdma1xev_Meas_TimingEstination.Channel) ? true : false;
            (m_MacMeas as FwdDemodMacBase).EvmIncludingIQOffset = m_evmResultIQOffset.Value;

            // Auto data modulation leaves the MAC in mode 0 with type 0. Any other scheme uses
            // mode 9 with a type code for that scheme, and a scheme that is not listed keeps type
            // 0.
            int modFormatIDMode = 0;
            int modFormatType = 0;

            if ((int)m_dataModScheme.Value == (int)Enum_RhoCdma1xev_Meas_DataModScheme.Auto)
            {
                modFormatIDMode = 0; // Manual Mode
                modFormatType = 0; // "Unknown"
            }
            else
            {
                modFormatIDMode = 9; // Reduced Blind Mode
                switch ((Enum_RhoCdma1xev_Meas_DataModScheme)m_dataModScheme.Value)
                {
                    case Enum_RhoCdma1xev_Meas_DataModScheme.QPSK:
                        modFormatType = 0x14;//"DataQPSK / PilotQPSK / MACBPSK"
                        break;

                    case Enum_RhoCdma1xev_Meas_DataModScheme.OPSK:
                        modFormatType = 0x16;//"DataQPSK / PilotQPSK / MAC8PSK"
                        break;

                    case Enum_RhoCdma1xev_Meas_DataModScheme.QAM:
                        modFormatType = 0x20;//"DataQAM16 / PilotQPSK / MACBPSK"
                        break;

                    case Enum_RhoCdma1xev_Meas_DataModScheme.QAM64:
                        modFormatType = 0x22;
                        break;

                    default:
                        break;
                }
            }

            // Both mode and type are written on every setup, so switching back to Auto resets them
            // to 0.
            m_MacMeas.ModFormatIDMode = modFormatIDMode;
            m_MacMeas.ModFormatType = modFormatType;
            // The Auto active data channel sets ActiveAutoMan to true, and every other value sets
            // it to false.
            if ((int)m_activeDataChan.Value == (int)Enum_RhoCdma1xev_Meas_ActiveDataChan.Auto)
            {
                m_MacMeas.ActiveAutoMan = true;
            }
            else
            {
                m_MacMeas.ActiveAutoMan = false;
            }

            if (m_activeSetChState.Value == true)
            {
                m_MacMeas.ActiveIDThresholdSettingMode = true; //Accept the ID Threshold Parameter Set at Acquisition 
            }
            else
            {
                m_MacMeas.ActiveIDThresholdSettingMode = false; //Use the AES-36 Requirement 
            }
            // The threshold is sent whether or not the threshold mode flag is set.
            m_MacMeas.ActiveIDPowerThresholdInDB = (float)m_activeSetCh.Value;

            // 2nd macPosition
            m_MacMeas.HalfslotFlag = (int)m_macPosition.Value;

            // PnOffset
            (m_MacMeas as FwdDemodMacBase).PnOffset = m_pnOffset.Value;

            // PreambleLength
            (m_MacMeas as FwdDemodMacBase).EVDOPreambleLength = m_preambleLength.Value;

            // PreambleLength
            (m_MacMeas as FwdDemodMacBase).EVDOPreambleAutoDetect = m_preambleLengthState.Value;

            // overalOnOff
            m_MacMeas.OverallOnOff = (m_RhoOverallState.Value == OnOffValue.ON ? true : false);

            // Sub-Type 0+1 maps to 0, Sub-Type 2 to 2 and Sub-Type 3 to 3; any other value keeps
            // 0.
            int evdoDownSubtype = 0;

            switch ((Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType)m_PlSubType.Value) // m_subTypeDef 0:" Sub-Type 0+1", 1:" Sub-Type 2", 2:" Sub-Type 3"
            {
                case Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType01:
                    evdoDownSubtype = 0;
                    break;

                case Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType2:
                    evdoDownSubtype = 2;
                    break;

                case Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType3:
                    evdoDownSubtype = 3;
                    break;
            }

            (m_MacMeas as FwdDemodMacBase).EVDODownSubtype = evdoDownSubtype;

            // TotalNumSlots
            (m_MacMeas as FwdDemodMacBase).TotalNumSlots = m_CapInterval.Value;

            //MeasOffset
            (m_MacMeas as FwdDemodMacBase).MeasOffset = m_measOffset.Value;

            //filter rolloff factor
            (m_MacMeas as FwdDemodMacBase).Alpha = (float)m_filterAlpha.Value;

            //mode
            if (m_syncStartSlotState.Value)
            {
                (m_MacMeas as FwdDemodMacBase).AnalysisMode = (int)Enum_RhoCdma1xev_Meas_Mode.MODE_SET_START;
                (m_MacMeas as FwdDemodMacBase).DesiredSlotIndex = m_syncStartSlot.Value;
            }
            else
            {
                (m_MacMeas as FwdDemodMacBase).AnalysisMode = (int)Enum_RhoCdma1xev_Meas_Mode.MODE_AVERAGING;
            }

            //setIDLSlotTH
            m_MacMeas.RhoIdleSlotThreshold = (float)m_idlSlotTh.Value;

            //setMeasSlotType, //set measured slot type: 0:"Active Set", 1:"Idle Set",
            if ((int)m_MeasSlotType.Value == (int)Enum_RhoCdma1xev_Meas_MeasSlotType.Active)
            {
                // Active slot type: the MAC measures active slots.
                m_MacMeas.MeasSlotType = MeasSlotType.ACTIVE;
            }
            else
            {
                m_MacMeas.MeasSlotType = MeasSlotType.IDLE;
            }

            //setIncludePreamble, in all mode the preamble is included
            m_MacMeas.PreambleInclude = m_resultPreamble.Value; // for chip view.

            // start measurement
            AcquisitionSetup();

            // setup Preselector
            m_MacMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(this.DataDictionary);
            // Preselector use and low-band bypass come from the microwave path settings after
            // AcquisitionSetup.
            m_MacMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(this.DataDictionary);


            IEnumParameter enumParIQ = _dataDictionary.SafeGet<IEnumParameter>("BBIQ I Range");
            IEnumParameter enumParQ = _dataDictionary.SafeGet<IEnumParameter>("BBIQ Q Range");

            m_MacMeas.BbiqIRange = (BbiqGainRange)enumParIQ.Value;
            m_MacMeas.BbiqQRange = (BbiqGainRange)enumParQ.Value;

            // The ADC dither state is read by key on every setup and mapped to ON or OFF.
            bool adcDitherBool = _dataDictionary.SafeGet<IBooleanParameter>("EVDO Rho AdcDitherState").Value;
            m_MacMeas.ADCDither = adcDitherBool == true ? AdcDither.ON : AdcDither.OFF;

            // Setup assistant operations run before the MAC's Setup, which is the last step.
            m_setupAssistant.Run();

            // Call the Duo base class .Setup() method.
            m_MacMeas.Setup();

        }

        /// <summary>
        /// Constructor for the aqcuisition parameters.
        /// </summary>
        private void AcquisitionSetup()
        {
            // Config the MAC and start EVDOFWDMAC
            AssignOperationUtility.SetupCenterFrequency(m_MacMeas, DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency"));

            //Set the acquisition data format, APX needs real format! 20090710
            m_MacMeas.DataFormat = DataFormat.IQinRealFormat;
            // IQ data in real format and automatic IF type are set on every setup.
            m_MacMeas.IFTypeAuto = IFAutomationType.Auto; // auto

            // The MAC's IF bandwidth is the information bandwidth.
            m_MacMeas.IFBW = m_InfoBw.Value;

            ///////////////////////////////// preFilter ///////////////////////////////
            m_MacMeas.PreFilterBW = 6.7e6;

            // The pre-filter bandwidth is fixed at 6.7e6 with the autoOff enable setting.
            m_MacMeas.PreFilterEnable = PreFilterEnable.autoOff;
            //////////////////////////////////////////////////////////////////////////

            // Filtershape of if-filter
            m_MacMeas.FilterShape = RBWType.gaussian;

            // Set IF Gain
            if (m_IfGainState.Value == true)
            {
                // With IF gain on, the MAC gets the platform maximum IF gain; with it off, 0 dB.
                Hashtable specREf = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
                m_MacMeas.IFGain = specREf.SafeGet<double>("MaxIfGainInDb");
            }
            else
            {
                m_MacMeas.IFGain = 0;
            }

            m_MacMeas.ElecAttBypass = m_ElecAttBypass.Value;

            ////////// Attenuator  //////////

            // Mechanical Attenuation
            m_MacMeas.MechAttenuation = m_MechanicalAtten.Value;
            m_MacMeas.ElecAttenuation = m_ElectricalAtten.Value;
            // External attenuation is the negative of the selected external gain, so a 10 dB
            // external gain becomes -10.
            m_MacMeas.ExternalAtten = -GetExtGainValue();

            // PreAmp Mode
            if (m_InternalPreamp.Value == true)
            {
                // Internal preamp on selects the Low preamp mode, and off selects Off.
                m_MacMeas.PreAmpMode = PreAmpMode.Low;
            }
            else
            {
                m_MacMeas.PreAmpMode = PreAmpMode.Off;
            }

            m_MacMeas.PreSelectorOffset = m_PreselAdjust.Value;
            // LO mode is chosen by the demodulation LO helper from the dictionary.
            m_MacMeas.LOMode = LOModeUtilities.LOModeForDemodMeas(_dataDictionary);
        }

        /// <summary>
        /// Invokes auto attenuation and sets mac parameters
        /// </summary>
        private void AutoAtten()
        {
            // check if should we do auto atten
            bool bAutoAttenRequired = AttenParamFactory.AutoAttenRequired(m_Platform,
                    m_ElecAttenAvailable.Value,
                    m_EnableElectricalAtten.Value,
                    m_EnforceAutoAtten.Value,
                    (PreAdjustAttenMethod)m_PreAdjustAtten.Value,m_InternalPreamp.Value,m_isAutoRangingEnabled.Value);

            // AutoAttenRequired decides from the platform, the attenuator flags, the pre-adjust
            // method, the preamp and the auto-ranging state whether the operator runs.
            if (bAutoAttenRequired == true)
            {
                AttenCombinationType attCombType = AttenParamFactory.GetAttenCombinationType(
                    m_ElecAttenAvailable.Value,
                    m_EnableElectricalAtten.Value,
                    m_EnforceAutoAtten.Value,
                    (PreAdjustAttenMethod)m_PreAdjustAtten.Value);

                // After the operator runs, the enforce flag is cleared so that one request causes
                // one run, and the operator's peak power sets the trigger levels.
                DoAutoAttenation(attCombType);
                m_EnforceAutoAtten.Value = false; // Prevent auto compression in the zppsr process result.

                // Set trigger levels
                m_peakPowerHolder.Value = m_AttenAndMaxPower.PeakPower;
                TriggerUtils.SetMacParameters(m_MacMeas, DataDictionary, m_peakPowerHolder.Value);
            }
            else // user defined atten mode, not do auto atten calc
            {
                // -999 marks the held peak power as not measured. The trigger levels use the
                // stored RF burst peak level instead.
                m_peakPowerHolder.Value = -999;
                double detectedPeakPowerLevelRFBurstRel = DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");

                // use detectedPeakPowerLevelRFBurstRel to set levels
                TriggerUtils.SetMacParameters(m_MacMeas, DataDictionary, detectedPeakPowerLevelRFBurstRel);
            }
        }

        /// <summary>
        /// Prepare Auto atten mop, libparam then call the operator
        /// </summary>
        /// <param name="attCombType"></param>
        private void DoAutoAttenation(AttenCombinationType attCombType)
        {
            // fill in params needed by the autoAttenMop
            m_AutoAttenMop.AcqDataType = Measurements.MeasurementOperation.AcquisitionDataType.IQPairs;
            m_AutoAttenMop.PowerSearchMode = PowerSearchModeType.modeAVG;

            // The center frequency is first the plain value, then replaced by the RF input
            // frequency when the parameter holds per-input frequencies.
            m_AutoAttenMop.CentFreq = m_CenterFreq.Value;

            InputFreqSetParameter inputFreqSetParameter = m_CenterFreq as InputFreqSetParameter;

            if (null == inputFreqSetParameter)
            {
                m_AutoAttenMop.CentFreq = m_CenterFreq.Value;
            }
            else
            {
                m_AutoAttenMop.CentFreq = inputFreqSetParameter.GetFreqParm(SignalInput.RF).Value;
            }


            // The search uses the platform maximum IF bandwidth and a 2 ms acquisition time.
            m_AutoAttenMop.IfBw = (Double)this.m_Platform["MaxIFBW"];
            m_AutoAttenMop.IqAcqTime = 0.002; // change to "double AcquisitionTime { get; set; }" in RhoCdma1xevResultsGenerator
            m_AutoAttenMop.MAttenInitValue = m_MechanicalAtten.Value;
            m_AutoAttenMop.IfGainHigh = m_IfGainState.Value;
            m_AutoAttenMop.InfoBw = m_InfoBw.Value;
            m_AutoAttenMop.AttenCombination = attCombType;
            // Dither off, no external attenuation, a full calculation and a measured peak-to-mean
            // ratio are fixed inputs.
            m_AutoAttenMop.IsDitherOn = false;
            m_AutoAttenMop.ExtAttenValue = 0;
            m_AutoAttenMop.IsPartialCalc = false;
            m_AutoAttenMop.PeakToMeanMode = PeakToMeanType.Measured;
            m_AutoAttenMop.PeakToMeanRatio = m_PeakToMeanRatio.Value;

            // Add the External Gain into the calc calculation as one value
            m_AutoAttenMop.AmplitudeAdjustment = GetExtGainValue();

            // call the operate method
            m_AttenAndMaxPower = m_AutoAttenMop.Operate();

            // set maxpower & attenvaleus
            m_autoCalcElecAtten.Value = m_AttenAndMaxPower.EAttenValue; // internally updated by DoAutoCalcAtten()
            // Operator results go to the auto-calc parameters, not to the user attenuation values.
            m_autoCalcMechAtten.Value = m_AttenAndMaxPower.MAttenValue; // internally updated by DoAutoCalcAtten()
        }

        /// <summary>
        /// Runs power ranging only when AutoPowerRangingRequired agrees. It then clears the enforce
        /// flag and stores the ranged peak power for the trigger levels.
        /// </summary>
        private void AutoPowerRanging()
        {
            Hashtable specREf = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            IBooleanParameter enforceAutoAttenRef = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            IEnumParameter preAdjustAttenRef = DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            bool bPowerRangingRequired = AttenParamFactory.AutoPowerRangingRequired(
                                        specREf, enforceAutoAttenRef.Value,
                                        (PreAdjustAttenMethod)preAdjustAttenRef.Value, m_isAutoRangingEnabled.Value);

            if (bPowerRangingRequired == true)
            {
                DoPowerRanging();
                enforceAutoAttenRef.Value = false;
                m_peakPowerHolder.Value = m_autoPowerRangingResults.PeakPower;
            }
        }

        /// <summary>
        /// Sets up the ranging operator under the data object lock, runs it outside the lock, and
        /// publishes the peak power to AutoCalcRFInputPowerRange.
        /// </summary>
        private void DoPowerRanging()
        {
            lock (DataObject.SyncRoot)
            {
                //Constructing nHop                
                double centFreq = 0.0;
                InputFreqSetParameter inputFreqSetParameter = m_CenterFreq as InputFreqSetParameter;
                if (null == inputFreqSetParameter)
                {
                    centFreq = m_CenterFreq.Value;
                }
                else
                {
                    centFreq = inputFreqSetParameter.GetFreqParm(SignalInput.RF).Value;
                }

                m_autoPowerRangingMop.GeneralSetup(MeasMode.CDMA1XEVDO, centFreq, false, this.m_InfoBw.Value);
                m_autoPowerRangingMop.AcquisitionTime = 0.002;
                // The starting peak power comes from RangeInDbm.
                m_autoPowerRangingMop.PeakPower = this.DataDictionary.SafeGetValue<double>("RangeInDbm");
            }

            m_autoPowerRangingResults = m_autoPowerRangingMop.Operate();

            IDoubleParameter measRidPowerRangeRef = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
            measRidPowerRangeRef.Value = m_autoPowerRangingResults.PeakPower;
        }

        /// <summary>
        /// Perform Abort.
        /// </summary>
        /// 
        /// <param name="lastState">state</param>
        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            // Abort is forwarded to the MAC whatever the last state was.
            m_MacMeas.Abort();
        }

        /// <summary>
        /// Non-Blocking method to execute measurement.
        /// </summary>
        protected override void OnAcquisition()
        {
            // Slot cycle: slot 0 runs Full demodulation and marks the desired and first slot,
            // while later slots run Simple. With a capture interval of 3, slots 0, 1 and 2 run
            // Full, Simple and Simple, then the cycle wraps to 0.
            if (m_measSlotIndex == 0) // Only this time use Full mode. cause fwd maconly use DataModeType 1
            {
                (m_MacMeas as FwdDemodMacBase).DemodExecutionMode = DemodExecutionMode.Full;
                m_MacMeas.EvmSlotIndex = m_measSlotIndex;
                m_measDesiredSlot = true;
                m_capturedFirstSlot = true;
            }
            else if (m_measSlotIndex < m_CapInterval.Value)
            {
                (m_MacMeas as FwdDemodMacBase).DemodExecutionMode = DemodExecutionMode.Simple;
                m_MacMeas.EvmSlotIndex = m_measSlotIndex;
                m_measDesiredSlot = false;
                m_capturedFirstSlot = false;
            }

            // With a capture interval of 1 the index wraps to 0 every time, so every acquisition
            // is Full.
            m_measSlotIndex++;
            if (m_measSlotIndex >= m_CapInterval.Value)
            {
                m_measSlotIndex = 0;
            }

            // The flow mode is set after the slot choice. OnProcessResults switches to EVDO1x for
            // its re-runs.
            m_MacMeas.DemodFlowMode = DemodFlowModeType.EVDO1xSimple;

            // Completion is reported through the MAC's Completed event, which reaches
            // OnMacCompleted.
            m_MacMeas.Execute();

        }

        /// <summary>
        /// OnReady
        /// </summary>
        protected override void OnReady()
        {
            // The pending reset flag goes to the generator. A zero average count or a reset
            // restarts the first-slot logic.
            m_ResultsGenerator.RestartGo(m_needResetResults);
            if (_averageCounter.Value == 0 || m_needResetResults)
            {
                m_measDesiredSlot = false;
                m_capturedFirstSlot = true;
            }

            // The reset flag is consumed here; ExitProcessResults sets it on a sync error.
            m_needResetResults = false;
        }



        /// <summary>
        /// Perform Processing of Measurement Results.
        /// </summary>
        protected override void OnProcessResults()
        {

            // Processing holds m_lock, which SyncRoot also exposes.
            lock (m_lock)
            {
                // If any post-processing parameter changed since the snapshot, this loop posts
                // status bits, marks results dirty, refreshes the MAC parameters and snapshot
                // under the data object lock, and runs the MAC again. It repeats until nothing
                // changes between runs.
                while (!IsPostprocessParamGroupConsistent())
                {
                    _statusBitsManager.SetStatusBitsWithCustomMessage(m_MacMeas.StatusBits);
                    _dirtyMarker.Value = true;
                    // Update post processing parameters.
                    lock (DataObject.SyncRoot)
                    {
                        this.ResetMacParametersOnSetup();
                        TakePostprocessParamGroupSnapShot();
                    }
                    (m_MacMeas as FwdDemodMacBase).DemodExecutionMode = DemodExecutionMode.Simple;
                    // Re-runs use Simple demodulation in EVDO1x flow mode, unlike the EVDO1xSimple
                    // flow mode used in acquisition.
                    m_MacMeas.DemodFlowMode = DemodFlowModeType.EVDO1x;
                    m_MacMeas.Execute();
                }
                _statusBitsManager.SetStatusBitsWithCustomMessage(m_MacMeas.StatusBits);
                // First-slot processing runs before the regular results for the same pass.
                if (m_capturedFirstSlot)
                {
                    m_ResultsGenerator.FirstSlotGo();
                }
                //Produces Geneated Result Vectors that are all the same length
                m_ResultsGenerator.ResultsGo(m_measDesiredSlot, m_MacCompleted);
                // Both flags are used once per pass.
                m_measDesiredSlot = false;
                m_MacCompleted = false;
            }
            // The dirty marker is cleared outside the lock once results are produced.
            _dirtyMarker.Value = false;
        }

        /// <summary>
        /// Check if the Postprocessing parameter group is consistent
        /// </summary>
        /// <returns>true if consistent, false or early return if inconsistent</returns>
        private bool IsPostprocessParamGroupConsistent()
        {
            // Check Post Process Parameters
            if (m_PostProcessParameterGroup.ActiveDataChan.Value != m_activeDataChan.Value)
            {
                // Returns false at the first difference. The fields compared are exactly those
                // written by TakePostprocessParamGroupSnapShot.
                return false;
            }

            if (m_PostProcessParameterGroup.ActiveSetThresold.Value != m_activeSetCh.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.ActiveSetThresoldFlag.Value != m_activeSetChState.Value)
            {
                return false;
            }

            // Average settings are compared against the dictionary values, read through the same
            // NullCheck as in the snapshot.
            IExpRepeatParameter m_averageModeRef = (IExpRepeatParameter)DDUtil.NullCheck(DataDictionary, "Average Mode");
            if ((ExpRepeatParameter.ExpRepeat)m_PostProcessParameterGroup.AverageMode.Value != m_averageModeRef.Value)
            {
                return false;
            }

            IIntParameter m_averageNumberRef = (IIntParameter)DDUtil.NullCheck(DataDictionary, "Average Number");
            if (m_PostProcessParameterGroup.AverageNumber.Value != m_averageNumberRef.Value)
            {
                return false;
            }

            IBooleanParameter m_averageStateRef = (IBooleanParameter)DDUtil.NullCheck(DataDictionary, "Average State");
            if (m_PostProcessParameterGroup.AverageState.Value != m_averageStateRef.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.CapInterval.Value != m_CapInterval.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.ChipDescrambling.Value != m_ChipDescrambling.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.ChipOffset.Value != m_ChipOffset.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.ChipRate.Value != m_chipRate.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.DataModScheme.Value != m_dataModScheme.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.DisplayChannelType.Value != m_DisplayChannelType.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.EvmResultIqOffset.Value != m_evmResultIQOffset.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.FilterAlpha.Value != m_filterAlpha.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.FortyfiveDegRot.Value != m_FortyfiveDegRot.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.FullVector.Value != m_FullVector.Value)
            {
                return false;
            }

            // Double thresholds are compared for exact equality.
            if (m_PostProcessParameterGroup.IdleSlotThresold.Value != m_idlSlotTh.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.IfGainAuto.Value != m_IfGainAutoMan.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.IfGainState.Value != m_IfGainState.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.Interpolation.Value != m_Interpolation.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.IqChips.Value != m_IqChips.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.IqPolarVecConstln.Value != m_VecConstln.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.MacPosition.Value != m_macPosition.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.MaxDataActivePwrLimit.Value != m_maxDataActivePwrLimit.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.MaxMacInactivePwrLimit.Value != m_maxMACInactivePwrLimit.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.MeasOffset.Value != m_measOffset.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.MeasSlotType.Value != m_MeasSlotType.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.MeasType.Value != m_measType.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.MinDataActivePwrLimit.Value != m_minDataActivePwrLimit.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.MultiChannelEstimator.Value != m_multiChannelEstimator.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.PeakEvmLimit.Value != m_peakEVMLimit.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.PhaseLimit.Value != m_phaseLimit.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.PilotOffsetLimit.Value != m_pilotOffsetLimit.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.PnOffset.Value != m_pnOffset.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.PreambleLength.Value != m_preambleLength.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.PreambleLengthFlag.Value != m_preambleLengthState.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.ResultPreamble.Value != m_resultPreamble.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.RhoDataLimit.Value != m_rhoDataLimit.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.RhoMacLimit.Value != m_rhoMACLimit.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.RhoOverall.Value != m_RhoOverallState.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.RhoOverallLimit.Value != m_rhoOverallLimit.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.RhoPilotLimit.Value != m_rhoPilotLimit.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.RhoPreambleLimit.Value != m_rhoPreambleLimit.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.RmsEvmLimit.Value != m_rmsEVMLimit.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.FreqErrorLimit.Value != m_freqErrorLimit.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.Spectrum.Value != m_spectrumInversion.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.SyncStartSlot.Value != m_syncStartSlot.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.SyncStartSlotFlag.Value != m_syncStartSlotState.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.TimingEstination.Value != m_timingEstination.Value)
            {
                return false;
            }

            if (m_PostProcessParameterGroup.TimingLimit.Value != m_timingLimit.Value)
            {
                return false;
            }

            // Reached only when every snapshot field matches its live parameter.
            return true;
        }

        protected override void ExitProcessResults()
        {
            // On a sync error, the average counter jumps to the average number, and the next
            // OnReady resets the results.
            if (m_ResultsGenerator.IsSyncError)
            {
                AverageCounter.Value = AverageNumber.Value;
                m_needResetResults = true;

            }



        }
        //Auto Couple Params
        /// <summary>
        /// Does any autocoupling necessary, must be overridden for Each measurement
        /// </summary>
        /// <param name="option">option parmeter to determine coupling</param>
        public override void DoAutoCouple(CoupleType option)
        {
            // Batches both changes between DeferResolve and Resolve so that dependencies resolve
            // once. SLOW turns on center frequency step auto and IF gain auto and posts an
            // advisory; any other type turns both off and clears the message line.
            bool slowCouple = (option == CoupleType.SLOW);

            DependencyResolver.DeferResolve();


            m_CenterFreqStepState.Value = slowCouple;
            m_IfGainAutoMan.Value = slowCouple;

            DependencyResolver.Resolve();

            if (m_messageService != null)
            {
                if (slowCouple)
                {
                    m_messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.CommonSlowAutocoupleEnabled));
                }
                else
                {
                    m_messageService.ClearMsgLine();
                }
            }
        }

        private void OnMacCompleted(object sender, EventArgs e)
        {
            lock (m_JustDidAcq)
            {
                m_JustDidAcq = true;
                // m_MacCompleted is consumed by the next OnProcessResults.
                m_MacCompleted = true;
                // DataReady is signalled after both flags are set.
                SignalMeasControlEv(MeasControlEv.DataReady);
            }
        }
        /// <summary>
        /// 'presetting' flag to indicate preset is currently happening
        /// </summary>
        /// <param name="sender">The Sender.</param>
        /// <param name="e">Event Args.</param>
        protected override void OnPresetting(Object sender, EventArgs e)
        {
            base.OnPresetting(sender, e);
            //This value must be false before measurement preset completes
            m_isPresetting.Value = true;
            // The electrical attenuation state is enabled at the start of every preset.
            IBooleanParameter electAttState = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            electAttState.Enabled = true;
        }

        /// <summary>
        /// 'presetedd' flag to indicate preset is done and "not in progress.
        /// </summary>
        /// <param name="sender">The Sender.</param>
        /// <param name="e">Event Args.</param>
        protected override void OnPresetted(Object sender, EventArgs e)
        {
            base.OnPresetted(sender, e);
            // The flag goes back to false once the base preset has finished.
            m_isPresetting.Value = false;
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Handles a change to the Mode subtype
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event args</param>
        private void SubtypeValueChanged(object sender, EventArgs e)
        {
            UpdateScaleForSubTypeChanged();
            // A sub-type change recomputes the CDP X division and then restarts.
            AbortAndRestart();
        }


        /// <summary>
        /// Unit family of the last applied Meas Type, used to decide whether a dB/linear conversion
        /// is needed.
        /// </summary>
        private enum MeasureType
        {
            Log,
            Linear
        };
        /// <summary>
        /// Starts as Log and is updated only in UpdateLimitsForMeasTypeChanged.
        /// </summary>
        private MeasureType m_lastMeasType = MeasureType.Log;

        /// <summary>
        /// Handles a change to the Meas Type
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event args</param>
        void MeasTypeValueChanged(object sender, EventArgs e)
        {
            // Order matters: the scale conversion reads m_lastMeasType before
            // UpdateLimitsForMeasTypeChanged updates it.
            UpdateScaleForMeasTypeChanged();
            UpdateLimitsForMeasTypeChanged();
            AbortAndRestart();
        }

        void DisplayTypeValueChanged(object sender, EventArgs e)
        {
            UpdateScaleForDispTypeChanged();
            // A display type change only needs the data reprocessed, not a new acquisition.
            SignalMeasControlEv(MeasControlEv.ReProcessResults);
        }

        void DiagDataAcqParamGroupUpdateDiagAcqData(object sender, EventArgs e)
        {
            // Copies the diagnostic source settings to the MAC and, when it exists, the IQ engine,
            // then restarts.
            var diagAcqArgs = e as DiagAcqEventArgs;
            m_MacMeas.DataSourceLocationType = diagAcqArgs.PhysicsSourceLocationType;
            m_MacMeas.DataSourceLocation = diagAcqArgs.PhysicsSourceLocation;
            m_MacMeas.DataSourceSimulationType = diagAcqArgs.SimulationType;

            if (m_CommonIqAcq != null)
            {
                m_CommonIqAcq.Variables["DataSourceLocation"].Value = diagAcqArgs.PhysicsSourceLocation;
                m_CommonIqAcq.Variables["DataSourceLocationType"].Value = diagAcqArgs.PhysicsSourceLocationType;
                m_CommonIqAcq.Variables["DataSourceSimulationType"].Value = diagAcqArgs.SimulationType;
            }

            AbortAndRestart();
        }

        /// <summary>
        /// Handles a change to Display Type
        /// </summary>
        private void UpdateScaleForDispTypeChanged()
        {
            // CDP X division by channel type: Pilot 32; MAC 64 for Sub-Type 0+1, else 128; Data
            // 16; Preamble 32, 64 or 128 for Sub-Type 0+1, Sub-Type 2 or another sub-type; every
            // other type 32.
            switch ((Enum_RhoCdma1xev_Disp_DiaplayChannelType)m_DisplayChannelType.Value)
            {
                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Pilot:
                    m_xScaleDivCDP.Value = 32;
                    break;

                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.MAC:
                    if ((int)m_PlSubType.Value == (int)Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType01)//  0:" Sub-Type 0+1"
                    {
                        m_xScaleDivCDP.Value = 64;
                    }
                    else
                    {
                        m_xScaleDivCDP.Value = 128;
                    }

                    break;

                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Data:
                    m_xScaleDivCDP.Value = 16;
                    break;

                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Preamble:
                    if ((int)m_PlSubType.Value == (int)Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType01)//  0:" Sub-Type 0+1"
                    {
                        m_xScaleDivCDP.Value = 32;
                    }
                    else if ((int)m_PlSubType.Value == (int)Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType2)//  1:" Sub-Type 2"
                    {
                        m_xScaleDivCDP.Value = 64;
                    }
                    else
                    {
                        m_xScaleDivCDP.Value = 128;
                    }
                    break;

                default:
                    m_xScaleDivCDP.Value = 32;
                    break;
            }
        }

        /// <summary>
        /// UpdateScaleForSubTypeChanged
        /// </summary>
        private void UpdateScaleForSubTypeChanged()
        {
            // Uses the same channel-type and sub-type mapping, so a sub-type change recomputes the
            // division, for example MAC with Sub-Type 2 gives 128.
            switch ((Enum_RhoCdma1xev_Disp_DiaplayChannelType)m_DisplayChannelType.Value)
            {
                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Pilot:
                    m_xScaleDivCDP.Value = 32;
                    break;

                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.MAC:
                    if ((int)m_PlSubType.Value == (int)Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType01)//  0:" Sub-Type 0+1"
                    {
                        m_xScaleDivCDP.Value = 64;
                    }
                    else
                    {
                        m_xScaleDivCDP.Value = 128;
                    }

                    break;

                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Data:
                    m_xScaleDivCDP.Value = 16;
                    break;

                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Preamble:
                    if ((int)m_PlSubType.Value == (int)Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType01)//  0:" Sub-Type 0+1"
                    {
                        m_xScaleDivCDP.Value = 32;
                    }
                    else if ((int)m_PlSubType.Value == (int)Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType2)//  1:" Sub-Type 2"
                    {
                        m_xScaleDivCDP.Value = 64;
                    }
                    else
                    {
                        m_xScaleDivCDP.Value = 128;
                    }
                    break;

                default:
                    m_xScaleDivCDP.Value = 32;
                    break;
            }
        }

        /// <summary>
        /// UpdateScaleForMeasTypeChanged
        /// </summary>
        private void UpdateScaleForMeasTypeChanged()
        {
            // Sets the CDP Y formats for each Meas Type. The division and reference are converted
            // between dB and linear only when the unit family changes and CDP Y auto scale is off.
            m_yScaleDivCdp.FormatString = "{0:F7}";
            m_yScaleDivCdp.Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(7);

            if ((Enum_RhoCdma1xev_Meas_MeasType)m_measType.Value == Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLinear)
            {
                m_yScaleDivCdp.FormattedValueSuffix = "mW";
                m_yScaleRefCdp.FormatString = "{0:F2}";
                m_yScaleRefCdp.FormattedValueSuffix = "mW";
                m_yScaleRefCdp.Accuracy = new FixedAccuracy(2);

                if (m_lastMeasType == MeasureType.Log && !m_yScaleAutoCdp.Value)
                {
                    // Log to linear: a reference of -10 becomes 10^(-1) = 0.1, and a division of
                    // 10 becomes 10^(-1) = 0.1 as well.
                    m_yScaleDivCdp.Value = Math.Pow(10, -1 * m_yScaleDivCdp.Value / 10);
                    m_yScaleRefCdp.Value = Math.Pow(10, m_yScaleRefCdp.Value / 10);
                }
            }
            else if ((Enum_RhoCdma1xev_Meas_MeasType)m_measType.Value == Enum_RhoCdma1xev_Meas_MeasType.RelativeLinear)
            {
                m_yScaleDivCdp.FormattedValueSuffix = "";
                m_yScaleRefCdp.FormatString = "{0:F4}";
                m_yScaleRefCdp.FormattedValueSuffix = "";
                m_yScaleRefCdp.Accuracy = new FixedAccuracy(4);

                if (m_lastMeasType == MeasureType.Log && !m_yScaleAutoCdp.Value)
                {
                    m_yScaleDivCdp.Value = Math.Pow(10, -1 * m_yScaleDivCdp.Value / 10);
                    m_yScaleRefCdp.Value = Math.Pow(10, m_yScaleRefCdp.Value / 10);
                }
            }

            else if ((Enum_RhoCdma1xev_Meas_MeasType)m_measType.Value == Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLog)
            {
                m_yScaleDivCdp.FormattedValueSuffix = "dBm";
                m_yScaleRefCdp.FormatString = "{0:F2}";
                m_yScaleRefCdp.FormattedValueSuffix = "dBm";
                m_yScaleRefCdp.Accuracy = new FixedAccuracy(2);

                if (m_lastMeasType == MeasureType.Linear && !m_yScaleAutoCdp.Value)
                {
                    // Linear to log passes the reciprocal of the division, and the reference as it
                    // is, to TranslateVoltSqrToDb.
                    m_yScaleDivCdp.Value = BriroDor.MAC.Utilities.TranslateVoltSqrToDb(1 / m_yScaleDivCdp.Value, true);
                    m_yScaleRefCdp.Value = BriroDor.MAC.Utilities.TranslateVoltSqrToDb(m_yScaleRefCdp.Value, true);
                }
            }
            else if ((Enum_RhoCdma1xev_Meas_MeasType)m_measType.Value == Enum_RhoCdma1xev_Meas_MeasType.RelativeLog)
            {
                m_yScaleDivCdp.FormattedValueSuffix = "dB";
                m_yScaleRefCdp.FormatString = "{0:F2}";
                m_yScaleRefCdp.FormattedValueSuffix = "dB";
                m_yScaleRefCdp.Accuracy = new FixedAccuracy(2);

                if (m_lastMeasType == MeasureType.Linear && !m_yScaleAutoCdp.Value)
                {
                    m_yScaleDivCdp.Value = BriroDor.MAC.Utilities.TranslateVoltSqrToDb(1 / m_yScaleDivCdp.Value, true);
                    m_yScaleRefCdp.Value = BriroDor.MAC.Utilities.TranslateVoltSqrToDb(m_yScaleRefCdp.Value, true);
                }
            }
            else
            {
                // Any other type only clears the suffixes and changes the reference format, and
                // keeps the values.
                m_yScaleDivCdp.FormattedValueSuffix = "";
                m_yScaleRefCdp.FormatString = "{0:A2}";
                m_yScaleRefCdp.FormattedValueSuffix = "";
            }
        }

        /// <summary>
        /// UpdateLimitsForMeasTypeChanged
        ///    Recalculate Limit parameters
        /// </summary>
        private void UpdateLimitsForMeasTypeChanged()
        {
            // Converts the three power limits to linear based on m_lastMeasType, then writes the
            // ranges, defaults, formats and value in the new units and records the new family. For
            // example, -27 becomes 10^(-2.7), about 0.001995, which is the linear default.
            double maxMACInactivePwrLimitInLin;
            double maxDataActivePwrLimitInLin;
            double minDataActivePwrLimitInLin;

            //Save the current limit value in internal format => linear in 6.1
            if (m_lastMeasType == MeasureType.Log)
            {
                maxMACInactivePwrLimitInLin = Math.Pow(10, (m_maxMACInactivePwrLimit.Value / 10));
                maxDataActivePwrLimitInLin = Math.Pow(10, (m_maxDataActivePwrLimit.Value / 10));
                minDataActivePwrLimitInLin = Math.Pow(10, (m_minDataActivePwrLimit.Value / 10));
            }
            else
            {
                maxMACInactivePwrLimitInLin = m_maxMACInactivePwrLimit.Value;
                maxDataActivePwrLimitInLin = m_maxDataActivePwrLimit.Value;
                minDataActivePwrLimitInLin = m_minDataActivePwrLimit.Value;
            }

            // Absolute linear allows up to 1000 and relative linear up to 1, both with a minimum
            // of 1e-10.
            if ((Enum_RhoCdma1xev_Meas_MeasType)m_measType.Value == Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLinear)
            {
                m_lastMeasType = MeasureType.Linear;

                m_maxMACInactivePwrLimit.MaxValue = 1000;
                m_maxMACInactivePwrLimit.MinValue = 0.0000000001;
                m_maxMACInactivePwrLimit.DefaultValue = 0.001995;
                m_maxMACInactivePwrLimit.FormatString = "{0:F9}";
                m_maxMACInactivePwrLimit.FormattedValueSuffix = "mW";
                m_maxMACInactivePwrLimit.Value = maxMACInactivePwrLimitInLin;
                m_maxMACInactivePwrLimit.Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(9);

                m_maxDataActivePwrLimit.MaxValue = 1000;
                m_maxDataActivePwrLimit.MinValue = 0.0000000001;
                m_maxDataActivePwrLimit.DefaultValue = 0.034995;
                m_maxDataActivePwrLimit.FormatString = "{0:F9}";
                m_maxDataActivePwrLimit.FormattedValueSuffix = "mW";
                m_maxDataActivePwrLimit.Value = maxDataActivePwrLimitInLin;
                m_maxDataActivePwrLimit.Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(9);

                m_minDataActivePwrLimit.MaxValue = 1000;
                m_minDataActivePwrLimit.MinValue = 0.0000000001;
                m_minDataActivePwrLimit.DefaultValue = 0.027861;
                m_minDataActivePwrLimit.FormatString = "{0:F9}";
                m_minDataActivePwrLimit.FormattedValueSuffix = "mW";
                m_minDataActivePwrLimit.Value = minDataActivePwrLimitInLin;
                m_minDataActivePwrLimit.Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(9);
            }

            if ((Enum_RhoCdma1xev_Meas_MeasType)m_measType.Value == Enum_RhoCdma1xev_Meas_MeasType.RelativeLinear)
            {
                m_lastMeasType = MeasureType.Linear;
                m_maxMACInactivePwrLimit.MaxValue = 1;
                m_maxMACInactivePwrLimit.MinValue = 0.0000000001;
                m_maxMACInactivePwrLimit.DefaultValue = 0.001995;
                m_maxMACInactivePwrLimit.FormatString = "{0:F9}";
                m_maxMACInactivePwrLimit.FormattedValueSuffix = "";
                m_maxMACInactivePwrLimit.Value = maxMACInactivePwrLimitInLin;
                m_maxMACInactivePwrLimit.Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(9);

                m_maxDataActivePwrLimit.MaxValue = 1;
                m_maxDataActivePwrLimit.MinValue = 0.0000000001;
                m_maxDataActivePwrLimit.DefaultValue = 0.034995;
                m_maxDataActivePwrLimit.FormatString = "{0:F9}";
                m_maxDataActivePwrLimit.FormattedValueSuffix = "";
                m_maxDataActivePwrLimit.Value = maxDataActivePwrLimitInLin;
                m_maxDataActivePwrLimit.Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(9);

                m_minDataActivePwrLimit.MaxValue = 1;
                m_minDataActivePwrLimit.MinValue = 0.0000000001;
                m_minDataActivePwrLimit.DefaultValue = 0.027861;
                m_minDataActivePwrLimit.FormatString = "{0:F9}";
                m_minDataActivePwrLimit.FormattedValueSuffix = "";
                m_minDataActivePwrLimit.Value = minDataActivePwrLimitInLin;
                m_minDataActivePwrLimit.Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(9);
            }

            else if ((Enum_RhoCdma1xev_Meas_MeasType)m_measType.Value == Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLog)
            {
                m_lastMeasType = MeasureType.Log;
                m_maxMACInactivePwrLimit.MinValue = -100;
                m_maxMACInactivePwrLimit.MaxValue = 30;
                m_maxMACInactivePwrLimit.DefaultValue = -27.0;
                m_maxMACInactivePwrLimit.FormatString = "{0:F2}";
                m_maxMACInactivePwrLimit.FormattedValueSuffix = "dBm";
                // Back to dB: 0.001995 gives 10 × log10, about -27.
                m_maxMACInactivePwrLimit.Value = Math.Log10(maxMACInactivePwrLimitInLin) * 10d;
                m_maxMACInactivePwrLimit.Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(2);

                m_maxDataActivePwrLimit.MinValue = -100;
                m_maxDataActivePwrLimit.MaxValue = 30;
                m_maxDataActivePwrLimit.DefaultValue = -14.56;
                m_maxDataActivePwrLimit.FormatString = "{0:F2}";
                m_maxDataActivePwrLimit.FormattedValueSuffix = "dBm";
                m_maxDataActivePwrLimit.Value = Math.Log10(maxDataActivePwrLimitInLin) * 10d;
                m_maxDataActivePwrLimit.Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(2);

                m_minDataActivePwrLimit.MinValue = -100;
                m_minDataActivePwrLimit.MaxValue = 30;
                m_minDataActivePwrLimit.DefaultValue = -15.55;
                m_minDataActivePwrLimit.FormatString = "{0:F2}";
                m_minDataActivePwrLimit.FormattedValueSuffix = "dBm";
                m_minDataActivePwrLimit.Value = Math.Log10(minDataActivePwrLimitInLin) * 10d;
                m_minDataActivePwrLimit.Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(2);
            }

            else if ((Enum_RhoCdma1xev_Meas_MeasType)m_measType.Value == Enum_RhoCdma1xev_Meas_MeasType.RelativeLog)
            {
                m_lastMeasType = MeasureType.Log;
                m_maxMACInactivePwrLimit.MinValue = -100;
                // Relative log caps each limit at 0, and absolute log caps them at 30.
                m_maxMACInactivePwrLimit.MaxValue = 0;
                m_maxMACInactivePwrLimit.DefaultValue = -27.0;
                m_maxMACInactivePwrLimit.FormatString = "{0:F2}";
                m_maxMACInactivePwrLimit.FormattedValueSuffix = "dB";
                m_maxMACInactivePwrLimit.Value = Math.Log10(maxMACInactivePwrLimitInLin) * 10d;
                m_maxMACInactivePwrLimit.Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(2);

                m_maxDataActivePwrLimit.MinValue = -100;
                m_maxDataActivePwrLimit.MaxValue = 0;
                m_maxDataActivePwrLimit.DefaultValue = -14.56;
                m_maxDataActivePwrLimit.FormatString = "{0:F2}";
                m_maxDataActivePwrLimit.FormattedValueSuffix = "dB";
                m_maxDataActivePwrLimit.Value = Math.Log10(maxDataActivePwrLimitInLin) * 10d;
                m_maxDataActivePwrLimit.Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(2);

                m_minDataActivePwrLimit.MinValue = -100;
                m_minDataActivePwrLimit.MaxValue = 0;
                m_minDataActivePwrLimit.DefaultValue = -15.55;
                m_minDataActivePwrLimit.FormatString = "{0:F2}";
                m_minDataActivePwrLimit.FormattedValueSuffix = "dB";
                m_minDataActivePwrLimit.Value = Math.Log10(minDataActivePwrLimitInLin) * 10d;
                m_minDataActivePwrLimit.Accuracy = new Keysight.Ccl.Api.UI.FixedAccuracy(2);
            }
        }

        private DataSourceType GetDataSourceTypeValue(DataSourceSoapp dataSourceUi)
        {
            // Only the hardware source maps to hardware; every other setting maps to memory or
            // file.
            if (dataSourceUi == DataSourceSoapp.SourceHw)
            {
                return DataSourceType.DataSourceHardware;
            }

            return DataSourceType.DataSourceMemoryOrFile;
        }

        /// <summary>
        /// GetReferenceOfExtGains
        /// </summary>
        private void GetReferenceOfExtGains()
        {
            // Each of these may be null; GetExtGainValue and InitializeExtGainEvents check for
            // that.
            m_extGainPreamp = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb");
            m_extGainMS = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainMsDb");
            m_extGainBTS = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainBtsDb");
            m_extGainValueSelection = DataDictionary.SafeGet<IEnumParameter>("ExternalGainValueSelection");
        }

        /// <summary>
        /// GetExtGainValue
        /// </summary>
        /// <returns>GetExtGainValue</returns>
        private double GetExtGainValue()
        {
            // Returns the selected external gain in dB: Preamp, BTS, or MS for any other
            // selection. A missing selector or gain parameter gives 0.
            if (m_extGainValueSelection != null)
            {
                if ((ExtGain)(int)m_extGainValueSelection.Value == ExtGain.Preamp)
                {
                    if (m_extGainPreamp == null)
                    {
                        return 0;
                    }
                    return m_extGainPreamp.Value;
                }
                else if ((ExtGain)(int)m_extGainValueSelection.Value == ExtGain.BTS)
                {
                    if (m_extGainBTS == null)
                    {
                        return 0;
                    }
                    return m_extGainBTS.Value;
                }
                else
                {
                    if (m_extGainMS == null)
                    {
                        return 0;
                    }
                    return m_extGainMS.Value;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// InitializeExtGainEvents
        /// </summary>
        private void InitializeExtGainEvents()
        {
            // Handlers are subscribed only when the selector exists, so they can read it safely.
            if (m_extGainValueSelection != null)
            {
                if (m_extGainPreamp != null)
                {
                    m_extGainPreamp.ValueChanged += new EventHandler(ExtGainPreampValueChanged);
                }
                if (m_extGainMS != null)
                {
                    m_extGainMS.ValueChanged += new EventHandler(ExtGainMsValueChanged);
                }
                if (m_extGainBTS != null)
                {
                    m_extGainBTS.ValueChanged += new EventHandler(ExtGainBtsValueChanged);
                }
            }
        }

        private void ExtGainPreampValueChanged(object sender, EventArgs e)
        {
            // Restarts only when the changed gain is the selected one; the MS and BTS handlers
            // below follow the same rule.
            if ((ExtGain)(int)m_extGainValueSelection.Value == ExtGain.Preamp)
            {
                AbortAndRestart();
            }
        }

        private void ExtGainMsValueChanged(object sender, EventArgs e)
        {
            if ((ExtGain)(int)m_extGainValueSelection.Value == ExtGain.MS)
            {
                AbortAndRestart();
            }
        }

        private void ExtGainBtsValueChanged(object sender, EventArgs e)
        {
            if ((ExtGain)(int)m_extGainValueSelection.Value == ExtGain.BTS)
            {
                AbortAndRestart();
            }
        }

        /// <summary>
        /// abort and restart the measurement
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event args</param>
        private void AbortAndRestartMeas(object sender, EventArgs e)
        {
            AbortAndRestart();
        }

        /// <summary>
        /// Reprocess results
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event args</param>
        private void RestartProcessResults(object sender, EventArgs e)
        {
            SignalMeasControlEv(MeasControlEv.ReProcessResults);
        }

        /// <summary>
        /// Handle when the meas offset changed
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event args</param>
        private void MeasOffsetValueChanged(object sender, EventArgs e)
        {
            // The flag is set before reprocessing so that ResultsGo treats this pass as the
            // desired slot.
            m_measDesiredSlot = true;
            SignalMeasControlEv(MeasControlEv.ReProcessResults);
        }

        /// <summary>
        /// Handle when the code order changed
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event args</param>
        private void CodeOrderValueChanged(object sender, EventArgs e)
        {
            // Code level by channel type: Pilot 5; MAC 6 for Sub-Type 0+1, else 7; Data 4;
            // Preamble 5, 6 or 7 for Sub-Type 0+1, 2 or 3; Overall 1. Any other type keeps 0.
            double baseValue;
            int baseCodeLevel = 0;

            Enum_RhoCdma1xev_Disp_DiaplayChannelType displayChannelType =
                (Enum_RhoCdma1xev_Disp_DiaplayChannelType)m_DisplayChannelType.Value;
            switch (displayChannelType)
            {
                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Pilot:
                    baseCodeLevel = 5;
                    break;

                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.MAC:
                    baseCodeLevel = 7;
                    if ((int)m_PlSubType.Value == (int)Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType01)
                    {
                        baseCodeLevel = 6;
                    }
                    break;

                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Data:
                    baseCodeLevel = 4;
                    break;

                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Preamble:
                    baseCodeLevel = 5;
                    if ((int)m_PlSubType.Value == (int)Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType2)
                    {
                        baseCodeLevel = 6;
                    }
                    else if ((int)m_PlSubType.Value == (int)Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType3)
                    {
                        baseCodeLevel = 7;
                    }
                    break;

                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Overall1:
                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Overall2:
                    baseCodeLevel = 1;
                    break;

            }

            // Goes through 12 markers, and each marker that is on is remapped when the selected
            // marker's trace is CD power. The integer part is bit-reversed and the fraction kept:
            // at level 5, x = 6.25 gives 12 + 0.25 = 12.25.
            for (int i = 0; i < 12; i++)
            {

                if (m_markerStateArray[i].Value == true && (MarkerTrace)m_markerTrace[m_selectedMarker.Value - 1].Value == MarkerTrace.CDPower)
                {
                    baseValue = Math.Abs(m_markerXArray[i].Value - Math.Floor(m_markerXArray[i].Value));
                    m_markerXArray[i].Value = ReverseOrder(baseCodeLevel, (int)m_markerXArray[i].Value) + baseValue;
                }
            }
            SignalMeasControlEv(MeasControlEv.ReProcessResults);
        }

        /// <summary>
        /// Reverses the low baseCodeLevel bits of codeIndex, and level 1 returns the index
        /// unchanged. For example, level 5 and index 6 (00110) give 01100, which is 12.
        /// </summary>
        private int ReverseOrder(int baseCodeLevel, int codeIndex)
        {
            int codeIndexResult = 0;
            int[] codeIndexDivisor = new int[baseCodeLevel];
            int tempCodeIndex = codeIndex;

            if (baseCodeLevel == 1)
            {
                codeIndexResult = codeIndex;
            }
            else
            {
                for (int i = 0; i < baseCodeLevel; i++)
                {
                    int remainder;
                    // Bits are collected least significant first. The loop stops once the quotient
                    // is 0 or 1 and stores that quotient as the next bit.
                    int quotient = Math.DivRem(tempCodeIndex, 2, out remainder);
                    if (quotient <= 1)
                    {
                        codeIndexDivisor[i] = remainder;
                        codeIndexDivisor[i + 1] = quotient;
                        break;
                    }
                    else
                    {
                        codeIndexDivisor[i] = remainder;
                        tempCodeIndex = quotient;
                    }
                }

                // Bit i gets weight 2^(level - 1 - i), so index 1 at level 5 becomes 16.
                for (int i = 0; i < baseCodeLevel; i++)
                {
                    codeIndexResult += codeIndexDivisor[i] * (int)Math.Pow(2, baseCodeLevel - i - 1);
                }
            }
            return codeIndexResult;
        }

        private void OptAttenMinClipDataTouched(object sender, EventArgs e)
        {
            // Forces auto attenuation for the next setup and restarts with the true option.
            m_EnforceAutoAtten.Value = true;
            AbortAndRestart(true);
        }

        private ListValue UpdateMeasReadFetchData(int index)
        {
            // Indices up to PheError return result vectors, and the IQ polar trace is built on
            // demand from raw IQ data. Larger indices return one NaN.
            if (index <= (int)Enum_RhoCdma1xev_Meas_Results.PheError)
            {
                if (index == (int)Enum_RhoCdma1xev_Meas_Results.IqPolarTrace)
                {
                    // 25000 is the minimum length; a shorter acquisition gives a trace filled with
                    // NaN.
                    PutDoubleResultToListArrayManager(m_vresIqTrace, m_IqRawDataArray, (m_MacMeas as FwdDemodMacBase).IqRawDataVr, 25000);
                    return m_vresIqTrace.Value;
                }
                return m_ResultsVectors[index].Value;
            }
            return new ListValue(Double.NaN);
        }

        /// <summary>
        /// Copies the acquired IQ data into the list parameter, or fills it with NaN when too few points were acquired.
        /// </summary>
        /// <param name="list">list</param>
        /// <param name="doubleArray">doubleArray</param>
        /// <param name="floatArray">floatArray</param>
        /// <param name="invalidLen">invalidLen</param>
        private void PutDoubleResultToListArrayManager(IListParameter list,
            ArraySegmentEx<double> doubleArray, ArraySegmentEx<float> floatArray, int invalidLen)
        {
            int validResultLen = m_MacMeas.ActualAcquisitionPointsSr * 2;
            if (validResultLen >= invalidLen)
            {
                doubleArray.Resize(validResultLen);
                for (int i = 0; i < validResultLen; i++)
                {
                    doubleArray[i] = floatArray[i];
                }
            }
            else
            {
                doubleArray.Resize(invalidLen);
                for (int i = 0; i < invalidLen; i++)
                {
                    doubleArray[i] = double.NaN;
                }
            }
            list.Value = (ListValue)ListValueUtil.GetSAListValue(doubleArray);
        }

        /// <summary>
        /// StoreRawdataToCaptureBuffer
        /// </summary>
        public void StoreRawdataToCaptureBuffer()
        {
            // The measurement is paused for the whole copy, and every early return resumes first.
            // Nothing is stored when there is no IQ capture application, no acquisition table, a
            // missing key or a zero sample interval.
            Pause();
            IIQCaptureApplication iqApp = ParentApplication as IIQCaptureApplication;
            if (iqApp == null)
            {
                Resume();
                return;
            }
            if ((m_MacMeas as FwdDemodMacBase).IqAcquisitionTable == null)
            {
                Resume();
                return;
            }

            // The application's table is replaced before the key check, so it changes even when
            // the copy is skipped.
            iqApp.IQDataTable = (m_MacMeas as FwdDemodMacBase).IqAcquisitionTable;
            if (!(m_MacMeas as FwdDemodMacBase).IqAcquisitionTable.Contains("DataFloat") ||
                !(m_MacMeas as FwdDemodMacBase).IqAcquisitionTable.Contains("ActualAcquisitionPoints") ||
                !(m_MacMeas as FwdDemodMacBase).IqAcquisitionTable.Contains("SampleInterval"))
            {
                Resume();
                return;
            }

            double sampleInterval =
                (double)(m_MacMeas as FwdDemodMacBase).IqAcquisitionTable["SampleInterval"];
            if (sampleInterval == 0)
            {
                Resume();
                return;
            }
            // The sample rate is the inverse of the interval, so 1e-7 gives 1e7.
            m_sampleRate.Value = 1 / sampleInterval;

            float[] data = (m_MacMeas as FwdDemodMacBase).IqAcquisitionTable["DataFloat"] as float[];
            int actualAcquisitionPoint =
                (int)
                    (m_MacMeas as FwdDemodMacBase).IqAcquisitionTable[
                        "ActualAcquisitionPoints"];
            // Copies only when the float data holds at least twice the point count; 1000 points
            // need 2000 values. The buffer is created or resized to that length and stored back
            // under DataFloat.
            if (data != null && data.Length >= actualAcquisitionPoint * 2)
            {
                if (iqApp.CaptureBuffer == null)
                {
                    iqApp.CaptureBuffer = new SingleArray(actualAcquisitionPoint * 2);
                }
                iqApp.CaptureBuffer.Resize(actualAcquisitionPoint * 2);
                NativeArray.CopyFrom(iqApp.CaptureBuffer, data, 0, 0, actualAcquisitionPoint * 2);
                iqApp.IQDataTable["DataFloat"] = iqApp.CaptureBuffer;
            }
            // Listeners are notified even when no data was copied.
            if (CaptureBufferDepInfoOnChangedEvent != null)
            {
                CaptureBufferDepInfoOnChangedEvent(this, null);
            }
            Resume();
        }

        /// <summary>
        /// Calls the registered delegate
        /// only control will get this message, do not move to model update
        /// </summary>
        /// <param name="markerNum">The marker number</param>
        public void MarkerMax(int markerNum)
        {
            // Raised only when a handler is subscribed; the other marker search methods below work
            // the same way.
            if (OnMarkerMax != null)
            {
                OnMarkerMax(markerNum);
            }
        }


        /// <summary>
        /// Calls the registered delegate.
        /// only control will get this message, do not move to model update
        /// </summary>
        /// <param name="markerNum">The marker number</param>
        public void MarkerNextLower(int markerNum)
        {
            if (OnMarkerNextLower != null)
            {
                OnMarkerNextLower(markerNum);
            }
        }

        /// <summary>
        /// Calls the registered delegate.
        /// only control will get this message, do not move to model update
        /// </summary>
        /// <param name="markerNum">The marker number</param>
        public void MarkerNextHigher(int markerNum)
        {
            if (OnMarkerNextHigher != null)
            {
                OnMarkerNextHigher(markerNum);
            }
        }
        /// <summary>
        /// Calls the registered delegate.
        /// only control will get this message, do not move to model update
        /// </summary>
        /// <param name="markerNum">The marker number</param>
        public void MarkerNextLeft(int markerNum)
        {
            if (OnMarkerNextLeft != null)
            {
                OnMarkerNextLeft(markerNum);
            }
        }
        /// <summary>
        /// Calls the registered delegate.
        /// only control will get this message, do not move to model update
        /// </summary>
        /// <param name="markerNum">The marker number</param>
        public void MarkerNextRight(int markerNum)
        {
            if (OnMarkerNextRight != null)
            {
                OnMarkerNextRight(markerNum);
            }
        }
        /// <summary>
        /// Calls the registered delegate.
        /// only control will get this message, do not move to model update
        /// </summary>
        /// <param name="markerNum">The marker number</param>
        public void MarkerMin(int markerNum)
        {
            if (OnMarkerMin != null)
            {
                OnMarkerMin(markerNum);
            }
        }

        /// <summary>
        /// Calls the registered delegate.
        /// only control will get this message, do not move to model update
        /// </summary>
        /// <param name="markerNum">The marker number</param>
        public void MarkerPkToPk(int markerNum)
        {
            if (OnMarkerPkToPk != null)
            {
                OnMarkerPkToPk(markerNum);
            }
        }

        /// <summary>
        /// SwappedIn
        /// </summary>
        protected override void SwappedIn()
        {
            // On swap-in, the valid microwave path settings are refreshed from the table of
            // implemented paths.
            base.SwappedIn();

            Hashtable mpIsImplementedRef = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, mpIsImplementedRef);
        }
        #endregion
    }
}
