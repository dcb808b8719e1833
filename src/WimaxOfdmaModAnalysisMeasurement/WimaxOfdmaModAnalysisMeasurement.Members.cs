/*
 * Holds the state and lifecycle of the WiMAX OFDMA modulation analysis measurement: size limits,
 * instrument and result parameters, two MAC engines, result buffers, running averages and map
 * burst containers. The constructor sets the averaging limits and the SCPI identity, then runs a
 * fixed chain of setup calls, resets the OFDMA map and raises the map-updated handler.
 * PrepareResources hooks the map serializer events, enables both MAC engines, empties the result
 * buffers and saves the range-auto shadow. ReleaseResources reverses these steps, nulls every
 * array field through reflection and restores the shadow. Dispose unhooks the MAC events and
 * disposes the MAC and acquisition engines.
 */
using System;
using System.Collections;
using System.Reflection;

using Agilent.Common.MemoryManager;

using Agilent.Physics;
using BriroDor.Application;
using BriroDor.Common;
using BriroDor.Data;
using BriroDor.Graph;


using BriroDor.Dsp;


using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.MAC;
using BriroDor.Measurements;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Serialize;
using BriroDor.Types;


using Grid = TallalorTrace.Grid;
using AttenAndMaxPowerValueResult = BriroDor.Measurements.MeasurementOperation.AutoAttenuator.AttenAndMaxPowerValueResult;


using BriroDor.GpsaEngine;

using BriroDor.PlatformDatabase;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    namespace WimaxOfdmaModAnalysisMeasurement
    {
        /// <summary>
        /// This class is WiMAX analyser
        /// </summary>
        public partial class WimaxOfdmaModAnalysisMeasurement : MeasurementBase, IOfdmaMapChanger
        {
            #region Constants

            private const double RSMP_OFFSET = 12;     // based on STI. can reduce to 8
            private const double RSMP_SETTLE = 12;     //  

            private const int MaxBurstNumber = 32;              // maximum number of burst
            private const int MaxSymbolNumber = 70000;            // maximum number of symbols
            private const int MaxTimeSymbolNumber = 200;         // maximum number of time-domain symbols
            private const int MaxSubchNumber = 350;              // maximum number of subchannels
            private const int MaxSubCarrierNumber = 2048;       // maximum number of subcarriers
            /// <summary>
            /// The value is a literal equal to 2048 × 200 = 409600, the product of
            /// MaxSubCarrierNumber and MaxTimeSymbolNumber, so it must be updated by hand if either
            /// factor changes.
            /// </summary>
            private const int MaxSubCarrierSymbolNumber = 409600;   // MaxSubCarrierNumber*MaxTimeSymboltNumber        

            private const int NumOfSpectralFlatnessOffsets = 6; //maximum number of offsets for spectral flatness

            #endregion
            #region Data

            /// <summary>
            /// Fetched once in the constructor from InstrumentServiceProvider.GetService.
            /// </summary>
            private IMessageService m_messageService;

            // Burst Helper Object for the whole Measurement
            private SetupAssistant m_setupAssistant;

            // Mac Object for the whole Measurement
            private WiMaxOfdmaModAccMac m_OfdmaModAccMacMeas;
            /// <summary>
            /// Second MAC engine, paired with AcqMacCompleted and AcqMacAborted. PrepareResources
            /// and ReleaseResources toggle its Enabled flag, and Dispose unhooks it and disposes
            /// it.
            /// </summary>
            private WiMaxOfdmaModAccMac m_OfdmaAcquitionMacMeas;

            /// <summary>
            /// Assigned a new object once in the constructor. The setter is private, so only this
            /// class can replace it.
            /// </summary>
            public object SyncRoot { get; private set; }

            /// <summary>
            /// Marked volatile so a write on one thread is seen by reads on other threads without a
            /// lock. The IsResultsUpdated property reads and writes it directly, with no extra
            /// logic.
            /// </summary>
            private volatile bool m_IsResultsUpdated; // controls trace-data update-flow in service/GT_558
            public bool IsResultsUpdated
            {
                get { return m_IsResultsUpdated; }
                set { m_IsResultsUpdated = value; }
            }

            //  EventHandlers
            private PreselectorParamEvents _preselectorEvents;          // Event handler for Device revision changed.

            /// <summary>
            /// Its PrepareResources is called at the end of this class's PrepareResources.
            /// </summary>
            private TriggerParamEvents _triggerParamEvents;

            /// <summary>
            /// Taken from the parent application's IDataContainer in GetAppDatabase. m_Platform is
            /// the "PlatformDatabase" Hashtable fetched from it with SafeGet.
            /// </summary>
            private IDataDictionary m_AppDataDictionary;
            private Hashtable m_Platform;
            private DiagAcqParamEventHandlers m_diagAcqParamsEvents;

            //-------------------------------------------------------------------
            //--------------- Common Measurement Parameters ---------------------
            //-------------------------------------------------------------------
            private InputFreqSetParameter m_CenterFreq;

            #region Attenuation
            protected IRelativeAmplitudeParameter m_MechAtten;
            protected IBooleanParameter m_ElecAttenOnOff;

            protected IRelativeAmplitudeParameter m_ElecAtten;
            protected IBooleanParameter m_ElecAttBypass;

            protected IEnumParameter m_PreAdjustAtten;
            protected IEnumParameter m_OptAttenMinClip;
            protected IRelativeAmplitudeParameter m_TotalAttenuation;
            protected IBooleanParameter m_ElecAttenAvailable;

            protected IRelativeAmplitudeParameter m_PeakToMeanRatio;
            protected IBooleanParameter m_EnforceAutoAtten;
            /// <summary>
            /// Result type of the AutoAttenuator measurement operation, brought in by the alias at
            /// the top of the file.
            /// </summary>
            protected AttenAndMaxPowerValueResult m_AttenAndMaxPower;

            protected IDoubleParameter m_AutoCalcElecAtten;
            protected IDoubleParameter m_AutoCalcMechAtten;
            #endregion

            private IBooleanParameter m_RFInputRange;
            private IEnumParameter m_refOscSrc;
            private IFrequencyParameter m_refFreq;

            private IEnumParameter m_rfSignalInput;
            private IEnumParameter m_inputCoupling;

            // External gain settings
            private IRelativeAmplitudeParameter m_extGainPreamp;
            private IRelativeAmplitudeParameter m_extGainMS;  // the external Mobile Station p/f design for power
            private IRelativeAmplitudeParameter m_extGainBTS;
            private IEnumParameter m_extGainValueSelection;

            // MeasAdjust
            private IFrequencyParameter m_PreselAdjust;

            // Results Arrays or Lists        
            private SAListParameterArray<float> m_ResultsVectors;
            private SAListParameter<float> m_IqTraceVector;
            private SAListParameter<float> m_SymbolErrorVec;
            private SAListParameter<float> m_SymbolPowerVec;
            private SAListParameter<float> m_SymbolErrorInDBVec;
            private SAListParameter<float> m_SymbolPowerInDBMVec;

            private SAListParameter<float> m_RmsSymbolErrorInDBVec;
            private SAListParameter<float> m_RmsSymbolErrorSymbolInDBVec;
            private SAListParameter<float> m_RmsSymbolPowerInDBMVec;
            private SAListParameter<float> m_RmsSymbolPowerSymbolInDBMVec;

            private SAListParameter<float> m_AbsSpecFlatnessVec;
            private SAListParameter<float> m_DiffSpecFlatnessVec;

            private SAListParameter<float> m_IPolarVector;
            private SAListParameter<float> m_QPolarVector;

            private SAListParameter<float> m_SpectrumTrace;
            private SAListParameter<float> m_WaveformTrace;

            private IBooleanParameter m_MPAdapterPreamp;
            private IBooleanParameter m_isAutoRangingEnabled;

            private IDoubleParameter m_peakPowerHolder;
            #region ••► Fields

            /// <summary>
            /// Both engines are disposed and set to null in Dispose.
            /// </summary>
            private IMacSyncEngine m_commonSweptAcq;      // Comon between measurement and service
            private IMacSyncEngine m_commonIqAcq;         // Comon between measurement and service
            /// <summary>
            /// 1024 × 1024 = 1,048,576 points. It is a readonly instance field rather than a const.
            /// </summary>
            private readonly int WAVE_RESULTS_CONDUCTOR_MAX_POINTS = (1024 * 1024);

            /// <summary>
            /// ArraySegmentEx is not an Array subclass, so the reflection pass in ReleaseResources
            /// leaves these buffers alone. PrepareResources empties most of them with Resize(0)
            /// instead.
            /// </summary>
            private ArraySegmentEx<float> m_WaveformTrace_Copy = new ArraySegmentEx<float>();
            private ArraySegmentEx<float> m_SpectrumTrace_Copy = new ArraySegmentEx<float>();

            private ArraySegmentEx<float> m_SpectralFlatnessOffsetResults = new ArraySegmentEx<float>();
            private ArraySegmentEx<float> m_SpectralFlatnessOffsetResultsDigest = new ArraySegmentEx<float>();
            private ArraySegmentEx<float> m_BurstPower_Copy = new ArraySegmentEx<float>();
            private ArraySegmentEx<float> m_BurstPilotPower_Copy = new ArraySegmentEx<float>();
            private ArraySegmentEx<float> m_AbsSpecUpperMaskDoubleArray = new ArraySegmentEx<float>();
            private ArraySegmentEx<float> m_AbsSpecLowerMaskDoubleArray = new ArraySegmentEx<float>();
            private ArraySegmentEx<float> m_DiffSpecUpperMaskDoubleArray = new ArraySegmentEx<float>();
            private ArraySegmentEx<float> m_DiffSpecLowerMaskDoubleArray = new ArraySegmentEx<float>();
            private ArraySegmentEx<float> m_negMaskArray = new ArraySegmentEx<float>();
            private ArraySegmentEx<float> m_posMaskArray = new ArraySegmentEx<float>();
            private ArraySegmentEx<float> m_waveformData = new ArraySegmentEx<float>();


            // Auto Attenuator MOP
            private AutoAttenuator m_AutoAttenMop;
            /// <summary>
            /// These flags are declared as object and hold boxed bools, so any reader must unbox
            /// them. The constructor sets m_MapUpdated and m_ZoneUpdated to true, which overrides
            /// the false given here.
            /// </summary>
            private object m_JustDidAcq = false;
            private object m_MapUpdated = false;
            private object m_ZoneUpdated = false;
            private object m_AutoDetectActive = false;

            // Auto FEGain Range
            protected IRelativeAmplitudeParameter m_FeGain;
            protected IEnumParameter m_FeGainMode;

            private AutoFeGain m_AutoFeGainMop;
            private AutoFeGain.AutoRangeResults m_AutoRangeResults;

            private AutoPowerRanging m_autoPowerRangingMop;
            private AutoPowerRanging.AutoRangeResults m_autoPowerRangingResults;

            private WimaxOfdmaModAnalysisMarkerDataHandler m_markerDataHandler;
            public WimaxOfdmaModAnalysisMarkerDataHandler MarkerDataHandler
            {
                get { return m_markerDataHandler; }
            }

            #region Measurement Constants

            /// <summary>
            /// Used as the SaveRecallType of the averaging and set-point settings in
            /// InitializeComponent.
            /// </summary>
            private const int NUM_OF_MEAS_TRACES = 22;

            #endregion Measurement Constants


            // General use
            private WiMaxOfdmaMap m_OfdmaMap = new WiMaxOfdmaMap();

            private WiMaxOfdmaDownlinkZone m_SingleBurstDLZone = new WiMaxOfdmaDownlinkZone();
            private WiMaxOfdmaUplinkZone m_SingleBurstULZone = new WiMaxOfdmaUplinkZone();
            private WiMaxOfdmaDownlinkZone m_SingleDLZone = new WiMaxOfdmaDownlinkZone();
            private WiMaxOfdmaUplinkZone m_SingleULZone = new WiMaxOfdmaUplinkZone();
            /// <summary>
            /// Fixed sizes of 81 scalar results and 11 burst-info values. As plain arrays, both are
            /// set to null by ReleaseResources.
            /// </summary>
            private float[] m_ScalarResultsArray = new float[81];
            private float[] m_BurstInfo = new float[11];

            private bool m_MapNeedAutoDetect = false;

            // Channelized Results
            private ArraySegmentEx<float> m_SymbolRceArray = new ArraySegmentEx<float>();
            private ArraySegmentEx<float> m_SymbolEvmArray = new ArraySegmentEx<float>();
            private ArraySegmentEx<float> m_IqChipsArray = new ArraySegmentEx<float>();
            private ArraySegmentEx<float> m_iqRefArray = new ArraySegmentEx<float>();
            private ArraySegmentEx<float> m_AbsSpecFlatnessArray = new ArraySegmentEx<float>();
            private ArraySegmentEx<float> m_DiffSpecFlatnessArray = new ArraySegmentEx<float>();

            private ArraySegmentEx<float> m_EvmPerBurstArray = new ArraySegmentEx<float>();
            private ArraySegmentEx<float> m_StatePosArray = new ArraySegmentEx<float>();

            private ArraySegmentEx<float> m_SymbolPowerInDBMArray = new ArraySegmentEx<float>();
            private ArraySegmentEx<float> m_SymbolPowerArray = new ArraySegmentEx<float>();

            private int[] m_RmsEvmVsSubcarrCounterIntArray;
            private int[] m_RmsEvmVsSymbolCounterIntArray;
            private int[] m_RmsPowerVsSubcarrCounterIntArray;
            private int[] m_RmsPowerVsSymbolCounterIntArray;

            private ArraySegmentEx<float> m_RmsEvmVsSubcarrArray = new ArraySegmentEx<float>();
            private ArraySegmentEx<float> m_RmsEvmVsSymboArray = new ArraySegmentEx<float>();
            private ArraySegmentEx<float> m_RmsPowerVsSubcarrArray = new ArraySegmentEx<float>();
            private ArraySegmentEx<float> m_RmsPowerVsSymbolArray = new ArraySegmentEx<float>();

            // Unchannelized Results
            private ArraySegmentEx<float> m_DemodBitV = new ArraySegmentEx<float>();
            private int[] m_DataBurstVIntArray;

            private ArraySegmentEx<float> m_IqDispTrace = new ArraySegmentEx<float>();
            private ArraySegmentEx<float> m_ITrace = new ArraySegmentEx<float>();
            private ArraySegmentEx<float> m_QTrace = new ArraySegmentEx<float>();
            private Agilent.TMFrameworkInternal.Complex[] m_IqTraceComplex;

            //ScalarResults:
            private double m_IqOffsetLinMax = -999;
            // Average model
            private double m_RmsEvmScalarAvg = 0;
            private double m_PkEvmScalarAvg = 0;
            private double m_RmsPilotEvmScalarAvg = 0;
            private double m_RmsUnmodEvmScalarAvg = 0;
            private double m_IqOffsetLinAvg = 0;
            private double m_IqOffsetSDLin = 0;
            private double m_IqTimingSkewMax = 0;
            private double m_IqTimingSkewAvg = 0;
            private double m_IqQuadErrorAvg = 0;
            private double m_IqQuadErrorMax = 0;
            private double m_IqGainImbalanceAvg = 0;
            private double m_IqGainImbalanceMax = -999;
            private double m_RssiInWattAvg = 0;
            private double m_RssiInWattMax = -999;
            private double m_RssiInWattRms = 0;
            private double m_TotalPowerInWattAvg = 0;
            private double m_TotalPowerInWattMax = -999;
            private double m_TotalPowerInWattRms = 0;
            private double m_PreambleRceScalarAvg = 0;
            private double m_PreamblePcinrR1Avg = 0;
            private double m_PreamblePcinrR1Max = -999;
            private double m_PreamblePcinrR1Rms = 0;
            private double m_PreamblePcinrR3Avg = 0;
            private double m_PreamblePcinrR3Max = -999;
            private double m_PreamblePcinrR3Rms = 0;
            private double m_PreambleBoostingAvg = 0;
            private double m_PreambleBoostingMax = -999;
            private double m_PreambleNumOfErrorsAvg = 0;
            /// <summary>
            /// Declared as int, unlike the double-typed statistics around it.
            /// </summary>
            private int m_PreambleNumOfErrorsMax = -999;

            private ArraySegmentEx<float> m_PmblFreqErrorD = new ArraySegmentEx<float>();
            private ArraySegmentEx<float> m_CpeD = new ArraySegmentEx<float>();
            /// <summary>
            /// The raw map decoding strings start empty rather than null.
            /// </summary>
            private string m_DlMapDecodingInfoRawString = string.Empty;
            private string m_UlMapDecodingInfoRawString = string.Empty;

            //For 1.0.0.2 integration:
            private bool m_OfdmaMapUpdatingAlreadyRaised;

            public bool m_Requested;

            #region Unused items

            private int[] m_pairCountAllV;
            private int[] m_gridAllV;

            #endregion Unused items

            #region Map Burst Object Containers

            /// <summary>
            /// Each container starts as a one-element array. Being arrays, they are nulled by
            /// ReleaseResources and not reallocated by PrepareResources.
            /// </summary>
            private int[] mapBurstLength = new int[1];
            private int[] mapBurstSymbolList = new int[1];
            private int[] mapBurstSubchList = new int[1];
            private int[] mapBurstIndexList = new int[1];

            private int[] mapBurstCollidedSymbolList = new int[1];
            private int[] mapBurstCollidedSubchList = new int[1];

            private bool m_Collision = false;
            /// <summary>
            /// 100-element arrays. PrepareResources allocates fresh copies of these three, because
            /// ReleaseResources sets them to null.
            /// </summary>
            private double[] m_RceLimit = new double[100];
            private double[] m_RceLimitSingle = new double[100];
            private int[] m_BurstCheck = new int[100];
            /// <summary>
            /// These ArrayLists are not Array subclasses, so they keep their contents across
            /// ReleaseResources. Their elements are stored as object.
            /// </summary>
            private ArrayList m_symListAll = new ArrayList();
            private ArrayList m_subchListAll = new ArrayList();
            private ArrayList m_burstNumberAll = new ArrayList();

            private ArrayList m_CollisionArraySym = new ArrayList();
            private ArrayList m_CollisionArraySubch = new ArrayList();

            private ArrayList m_FchSymAllV = new ArrayList();
            private ArrayList m_FchSubchAllV = new ArrayList();
            private ArrayList m_FchBurstNumberAll = new ArrayList();

            private ArrayList m_DlmapSymAllV = new ArrayList();
            private ArrayList m_DlmapSubchAllV = new ArrayList();
            private ArrayList m_DlmapBurstNumberAll = new ArrayList();

            #endregion Map Burst Object Containers


            #endregion ••• Fields

            #endregion

            #region ••► Constructors

            //-----------------------------------------------------------------
            public WimaxOfdmaModAnalysisMeasurement(string name, IApplication parent, Xsa.Measurement.Core.MeasConfig measConfig)
                : base(name, parent, measConfig)
            {
                //------------------------------------------------------------------------
                InitializeComponent();
                // Created before any other setup, so it exists before the Initialize chain runs.
                this.SyncRoot = new Object();
                // Averaging count is limited to 1 through 10000 with a default of 10.
                _averageNumber.MaxValue = 10000;
                _averageNumber.MinValue = 1;
                _averageNumber.DefaultValue = 10;
                // The counter's maximum mirrors the count's maximum, so the counter can reach any
                // allowed average count.
                _averageCounter.MaxValue = _averageNumber.MaxValue;
                this.m_messageService = (InstrumentServiceProvider.GetService<IMessageService>());
                // Matches the [:SENSe]:EVM prefix of the SCPI commands registered in
                // InitializeComponent.
                this.ScpiName = "EVM";
                this.DisplayName = "Modulation|Analysis";
                this.HelpContext = 20029;

                // Starting flags: no acquisition done yet, map and zone marked as updated, and
                // auto-detect inactive.
                m_JustDidAcq = false; // init
                m_MapUpdated = true;
                m_ZoneUpdated = true;
                m_AutoDetectActive = false;

                // Throws if the parent application is not an IDataContainer, so construction stops
                // before any SCPI or data objects are created.
                GetAppDatabase();

                //------------------------------------------------------------------------
                //** Scpi and SaveRecall handling for entill measurement
                ConnectWithScpiAndSaveRecall();

                //Create Data Objects Now in Post Construction Sec
                CreateDataObjects();

                // The calls that follow run in a fixed order: SCPI and save/recall wiring, data
                // object creation, Initialize, references, data object handlers, read/fetch, then
                // the measurement result.
                Initialize();

                InitializeRefs();
                InitializeDataObjectHandlers();
                CreateMeasReadFetch();
                ConstructMeasResult();

                // The map is reset before EnableMapUpdated runs, so the handler sees an empty map.
                // The handler is called directly with this and EventArgs.Empty.
                m_OfdmaMap.Reset();

                EnableMapUpdated(this, EventArgs.Empty);
            }

            #endregion
            /// <summary>
            /// Engine teardown happens only when disposing is true. The four references are cleared
            /// on both paths, and base.Dispose runs last.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    if (m_OfdmaModAccMacMeas != null)
                    {
                        // Each handler is removed before Dispose, so a disposed engine keeps no
                        // delegate pointing back at this measurement. Removing with a new
                        // EventHandler works because delegates with the same target and method
                        // compare as equal.
                        m_OfdmaModAccMacMeas.Completed -= new EventHandler(this.ModAccMacCompleted);
                        m_OfdmaModAccMacMeas.Aborted -= new EventHandler(this.ModAccMacAborted);
                        m_OfdmaModAccMacMeas.Dispose();
                    }

                    if (m_OfdmaAcquitionMacMeas != null)
                    {
                        m_OfdmaAcquitionMacMeas.Completed -= new EventHandler(this.AcqMacCompleted);
                        m_OfdmaAcquitionMacMeas.Aborted -= new EventHandler(this.AcqMacAborted);
                        m_OfdmaAcquitionMacMeas.Dispose();
                    }

                    if (m_commonIqAcq != null)
                        m_commonIqAcq.Dispose();

                    if (m_commonSweptAcq != null)
                        m_commonSweptAcq.Dispose();
                }
                // These fields are cleared outside the disposing branch, so the finalizer path
                // also drops the references.
                m_OfdmaModAccMacMeas = null;
                m_OfdmaAcquitionMacMeas = null;
                m_commonIqAcq = null;
                m_commonSweptAcq = null;

                // Called last, after this class has released its own engines.
                base.Dispose(disposing);
            }

            /// <summary>
            /// Sets the defaults for averaging: REPEAT mode and averaging off. It also registers
            /// the [:SENSe]:EVM:AVERage SCPI command and query for mode, state and count. The
            /// average and set-point counters get SaveRecallType 2 and null SCPI command and query,
            /// while the other settings use NUM_OF_MEAS_TRACES.
            /// </summary>
            private void InitializeComponent()
            {
                ((ISetting)_averageMode).SaveRecallType = NUM_OF_MEAS_TRACES;
                _averageMode.DefaultValue = ExpRepeatParameter.ExpRepeat.REPEAT;
                _averageMode.Value = ExpRepeatParameter.ExpRepeat.REPEAT;
                this.ScpiExtender.SetScpiCommand(_averageMode, ("[:SENSe]:EVM:AVERage:TCONtrol"));
                this.ScpiExtender.SetScpiQuery(_averageMode, ("[:SENSe]:EVM:AVERage:TCONtrol"));

                ((ISetting)_averageState).SaveRecallType = NUM_OF_MEAS_TRACES;
                this._averageState.DefaultValue = false; //setting false as a default.
                this._averageState.Value = false; //setting false as a default.
                this.ScpiExtender.SetScpiCommand(_averageState, ("[:SENSe]:EVM:AVERage[:STATe]"));
                this.ScpiExtender.SetScpiQuery(_averageState, ("[:SENSe]:EVM:AVERage[:STATe]"));

                ((ISetting)_averageNumber).SaveRecallType = NUM_OF_MEAS_TRACES;
                this.ScpiExtender.SetScpiCommand(_averageNumber, ("[:SENSe]:EVM:AVERage:COUNt"));
                this.ScpiExtender.SetScpiQuery(_averageNumber, ("[:SENSe]:EVM:AVERage:COUNt"));

                ((ISetting)_averageCounter).SaveRecallType = 2;
                this.ScpiExtender.SetScpiCommand(_averageCounter, null);
                this.ScpiExtender.SetScpiQuery(_averageCounter, null);

                ((ISetting)_numSetPoints).SaveRecallType = NUM_OF_MEAS_TRACES;
                this.ScpiExtender.SetScpiCommand(_numSetPoints, null);
                this.ScpiExtender.SetScpiQuery(_numSetPoints, null);

                ((ISetting)_setPointCounter).SaveRecallType = 2;
                this.ScpiExtender.SetScpiCommand(_setPointCounter, null);
                this.ScpiExtender.SetScpiQuery(_setPointCounter, null);
            }

            /// <summary>
            /// Requires the parent application to implement IDataContainer; otherwise it throws a
            /// plain Exception from inside the constructor.
            /// </summary>
            private void GetAppDatabase()
            {
                IDataContainer appContainer = this._parentApp as IDataContainer;
                if (appContainer != null)
                {
                    this.m_AppDataDictionary = appContainer.DataDictionary;
                    this.m_Platform = this.m_AppDataDictionary.SafeGet<Hashtable>("PlatformDatabase");
                }
                else
                {
                    throw new Exception("Could not cast m_parentApp into IDataContainer");
                }
            }

            #region Application

            /// <summary>
            /// base.PrepareResources runs before anything else. If the parent is not an
            /// IOfdmaMapContainer, the serializer hooks and UpdateMap are skipped, but the
            /// remaining steps still run.
            /// </summary>
            public override void PrepareResources()
            {
                IOfdmaMapContainer container = _parentApp as IOfdmaMapContainer;

                base.PrepareResources();

                if (container != null)
                {
                    // Enable OfdmaMapSerializers
                    foreach (object o in container.OfdmaMapSerializerTable.Values)
                    {
                        IDataSerializer serializer = o as IDataSerializer;
                        // Only table values that are OfdmaMapSerializer instances are hooked.
                        // Other entries and nulls are skipped.
                        if ((serializer != null) && (serializer is OfdmaMapSerializer))
                        {
                            serializer.Imported += new DataSerializerEvent(OfdmaMapSerializer_Imported);
                            serializer.Importing += new DataSerializerEvent(OfdmaMapSerializer_Importing);
                        }
                    }

                    // Called only when the container cast succeeded, after the serializer events
                    // are attached.
                    UpdateMap(this, EventArgs.Empty);
                }

                // Both MAC engines are enabled only if they exist. ReleaseResources disables them
                // again.
                if (this.m_OfdmaAcquitionMacMeas != null)
                {
                    m_OfdmaAcquitionMacMeas.Enabled = true;
                }

                if (this.m_OfdmaModAccMacMeas != null)
                {
                    m_OfdmaModAccMacMeas.Enabled = true;
                }

                m_RceLimit = new double[100];
                m_RceLimitSingle = new double[100];
                m_BurstCheck = new int[100];

                // Every channelized, unchannelized, trace and mask buffer is emptied with
                // Resize(0), so results from an earlier session cannot carry over. The spectral
                // flatness offset buffers and m_waveformData are not resized here.
                m_SymbolRceArray.Resize(0);
                m_SymbolEvmArray.Resize(0);
                m_IqChipsArray.Resize(0);
                m_iqRefArray.Resize(0);
                m_AbsSpecFlatnessArray.Resize(0);
                m_DiffSpecFlatnessArray.Resize(0);
                m_EvmPerBurstArray.Resize(0);
                m_StatePosArray.Resize(0);
                m_SymbolPowerInDBMArray.Resize(0);
                m_SymbolPowerArray.Resize(0);
                m_RmsEvmVsSubcarrArray.Resize(0);
                m_RmsEvmVsSymboArray.Resize(0);
                m_RmsPowerVsSubcarrArray.Resize(0);
                m_RmsPowerVsSymbolArray.Resize(0);
                m_BurstPower_Copy.Resize(0);
                m_BurstPilotPower_Copy.Resize(0);
                m_DemodBitV.Resize(0);
                m_IqDispTrace.Resize(0);
                m_ITrace.Resize(0);
                m_QTrace.Resize(0);
                m_PmblFreqErrorD.Resize(0);
                m_CpeD.Resize(0);
                m_WaveformTrace_Copy.Resize(0);
                m_SpectrumTrace_Copy.Resize(0);
                m_AbsSpecLowerMaskDoubleArray.Resize(0);
                m_AbsSpecUpperMaskDoubleArray.Resize(0);
                m_DiffSpecLowerMaskDoubleArray.Resize(0);
                m_DiffSpecUpperMaskDoubleArray.Resize(0);
                m_posMaskArray.Resize(0);
                m_negMaskArray.Resize(0);

                // Saves the range-auto state into a shadow. RestoreRangeAutoFromShadow in
                // ReleaseResources puts it back.
                BBIQRangeParamFactory.SaveRangeAutoShadow(_dataDictionary);

                _triggerParamEvents.PrepareResources();

            }

            /// <summary>
            /// Runs in reverse of PrepareResources: disable the engines, drop the arrays, unhook
            /// the serializers, empty two trace copies, restore the shadow, and call base last.
            /// </summary>
            public override void ReleaseResources()
            {
                if (this.m_OfdmaAcquitionMacMeas != null)
                {
                    m_OfdmaAcquitionMacMeas.Enabled = false;
                }

                if (this.m_OfdmaModAccMacMeas != null)
                {
                    m_OfdmaModAccMacMeas.Enabled = false;
                }

                // The reflection pass finds instance fields of the runtime type, public or not. It
                // sets to null each one whose declared type derives from Array, such as float[],
                // int[], double[] and the Complex[] trace. Any array field that is needed again
                // must be reallocated before use.
                foreach (FieldInfo field in this.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                {
                    if (field.FieldType.IsSubclassOf(typeof(Array)))
                    {
                        field.SetValue(this, null);
                    }
                }

                // Unhooks exactly the OfdmaMapSerializer handlers that PrepareResources attached.
                // If the container cast fails, this step is skipped.
                IOfdmaMapContainer container = _parentApp as IOfdmaMapContainer;
                if (container != null)
                {
                    // Disable OfdmaMapSerializers
                    foreach (object o in container.OfdmaMapSerializerTable.Values)
                    {
                        IDataSerializer serializer = o as IDataSerializer;
                        if ((serializer != null) && (serializer is OfdmaMapSerializer))
                        {
                            serializer.Imported -= new DataSerializerEvent(OfdmaMapSerializer_Imported);
                            serializer.Importing -= new DataSerializerEvent(OfdmaMapSerializer_Importing);
                        }
                    }
                }

                // Only these two ArraySegmentEx copies are emptied on release. The other buffers
                // keep their contents until the next PrepareResources.
                m_WaveformTrace_Copy.Resize(0);
                m_SpectrumTrace_Copy.Resize(0);

                // Restores the range-auto state saved in PrepareResources before
                // base.ReleaseResources runs.
                BBIQRangeParamFactory.RestoreRangeAutoFromShadow(_dataDictionary);
                base.ReleaseResources();
            }
            #endregion
        }
    }
}
