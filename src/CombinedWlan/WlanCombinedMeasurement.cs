/*
 * Runs a combined WLAN analyzer measurement inside the instrument framework. Construction
 * registers state factories, builds a fixed, ordered list of result rows in a SAMManager, caches
 * parameters from the data dictionary, wires dependency rules and events, and sets up a result
 * serializer. ConstructRelationWithMac then creates the MAC engines and the SetupMac and
 * ResultsGenerator helpers, which OnSetup, OnAcquisition and OnProcessResults drive in that order.
 * The MAC's Completed event, subscribed in PrepareResources, sets m_didAcquisition and signals
 * DataReady, and after new data UpdateSamManager re-points each row's Appendix slot into the
 * OutputPwr, OutputSemPwr and modulation result arrays. m_isAborted and the dirty marker gate
 * recalculation, while m_lock serialises result processing.
 */
using Common.DR;
using BriroDor.Instrument.Shared.Utils;
using Keysight.Ccl.Api;
namespace BriroDor.Measurements.CombinedWlan
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Windows.Forms;

    using Agilent.Common.MemoryManager;
    using BriroDor.Application;
    using BriroDor.Data;
    using BriroDor.Dsp;
    using BriroDor.GpsaTypes;
    using BriroDor.InstInterfaces;
    using BriroDor.MAC;
    using BriroDor.Measurements;
    using BriroDor.Measurements.MeasurementOperation;
    using BriroDor.Measurements.Misc;
    using BriroDor.Serialize;
    using BriroDor.StateMachine;
    using BriroDor.Types;
    using BriroDor.Utils;
    using Keysight.Ccl.Api.UI;
    using Keysight.Ccl.Api.UI.Scpi;
    using Keysight.Ccl.Api.UI.UIAdapters;
    using Keysight.SA.Data;
    using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;
    using IDataObject = Keysight.SA.Data.IDataObject;
    using DataObject = Keysight.SA.Data.DataObject;
    using ListParameter = Keysight.Ccl.Api.UI.Scpi.ListParameter;

    /// <summary>
    ///  Wlan_Combined measurement application class 
    /// </summary>
    public class WlanCombinedMeasurement : MeasurementBase, ISAMMeasurement
    {
        #region Fields
        /// <summary>
        /// Held while results are generated, rows are re-pointed and pass/fail is evaluated. It is
        /// exposed as SyncRoot and handed to the result serializer, so all three use one object.
        /// </summary>
        private readonly object m_lock = new object();
        /// <summary>
        /// Message service used by OnSetup to post the option and data-length errors found after
        /// the MAC setup.
        /// </summary>
        private IMessageService m_messageService;
        /// <summary>
        /// Platform database read once in the constructor and handed to SetupMac. The frequency
        /// SCPI node builders read FreqMin and FreqMax from the dictionary entry again instead of
        /// from this field.
        /// </summary>
        private Hashtable m_platformDB = null;
        /// <summary>
        /// Owns the ordered result rows built by CreateSamManager. UpdateSamManager addresses them
        /// by list position, so their order is part of this class's contract.
        /// </summary>
        private SAMManager m_manager;

        /// <summary>
        /// MAC measurement engine created by ConstructRelationWithMac. OnSetup, OnAcquisition,
        /// OnAbort, PrepareResources and ReleaseResources all dereference it, so that method must
        /// run before any of them.
        /// </summary>
        private CombinedWlan m_macMeas;
        /// <summary>
        /// Pushes dictionary settings into the MAC; created in ConstructRelationWithMac and called
        /// at the start of OnSetup.
        /// </summary>
        private SetupMac m_SetupMac;
        /// <summary>
        /// Turns MAC output into dictionary results; OnSetup clears it, OnProcessResults runs it
        /// and pass/fail, and it has its own prepare and release steps.
        /// </summary>
        private ResultsGenerator m_ResultsGenerator;
        /// <summary>
        /// Set by OnMacCompleted when the capture succeeded. Cleared after OnProcessResults has
        /// used the new data, and on abort. It decides whether results are regenerated or only
        /// pass/fail is run again.
        /// </summary>
        private bool m_didAcquisition = false;

        /// <summary>
        /// Float buffer reserved for 8,000,000 elements in PrepareResources.
        /// UpdateMeasReadFetchData reuses it to copy the raw IQ data into the float trace array
        /// without allocating on every query.
        /// </summary>
        private Agilent.Common.MemoryManager.ArraySegmentEx<float> m_IQRawDataTrace_Copy = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();

        /// <summary>
        /// Sync IQ acquisition engine. It may be null, in which case no AutoAttenuator is built and
        /// IsAutoAttenEquipped becomes false.
        /// </summary>
        private IMacSyncEngine m_commonIQAcq;
        /// <summary>
        /// Source of the UpdateDiagAcqData event that InitializeEvents hooks to abort and restart.
        /// </summary>
        private DiagAcqParamEventHandlers m_diagAcqParamsEvents;
        /// <summary>
        /// Radio device parameter. If the dictionary has none, GetObjectReference builds a local
        /// one defaulting to XSA.
        /// </summary>
        private IEnumParameter<RadioDevice> m_radioDevice;
        private IFrequencyParameter m_centerFreq;
        private IFrequencyParameter m_infoBw;
        private SAListParameterArray<double> m_traceArray;
        private SAListParameterArray<float> m_traceArrayFloat;
        private IBooleanParameter m_ifGainState;
        private IBooleanParameter m_ifGainAutoState;
        /// <summary>
        /// Auto attenuator built on the sync engine. It stays null when ConstructRelationWithMac
        /// gets no sync engine, and is passed to SetupMac as it is.
        /// </summary>
        private AutoAttenuator m_autoAttenMop;
        /// <summary>
        /// Starts true and is set false only when ConstructRelationWithMac gets no sync engine.
        /// </summary>
        private bool m_isAutoAttenEquipped = true;
        private IRelativeAmplitudeParameter m_totalAttenuation;
        /// <summary>
        /// Mixer attenuation range option. GetObjectReference supplies a local fallback when the
        /// dictionary lacks one, so InitializeEvents has a target for its DataTouched hook.
        /// </summary>
        private IEnumParameter m_optAttenMinClip;
        /// <summary>
        /// Set to true by OptAttenMinClip_DataTouched before it forces a restart.
        /// </summary>
        private IBooleanParameter m_enforceAutoAtten;
        /// <summary>
        /// Volatile because it is written on abort and setup and read by result processing and
        /// ReprocessCalc. It starts true in the constructor, so nothing is recalculated before the
        /// first OnSetup.
        /// </summary>
        private volatile bool m_isAborted;
        /// <summary>
        /// One-shot flag raised by SetStatusForUpdate, for example on a view switch or after
        /// results are shown, and consumed by GetStatusForUpdate.
        /// </summary>
        private volatile bool m_statusForUpdate;
        private IEnumParameter m_viewSwitch;
        /// <summary>
        /// Y scale reference level, written by AutoScaling from the computed top value and the
        /// reference position.
        /// </summary>
        private IDoubleParameter m_YScaleRefLevel;
        private IEnumParameter m_YScaleRefPos;
        /// <summary>
        /// Y scale per division, written by AutoScaling; its MaxValue caps the division size.
        /// </summary>
        private IRelativeAmplitudeParameter m_YScaleDiv;
        private IBooleanParameter m_internalPreampState;
        private IFrequencyParameter m_preselAdjust;
        /// <summary>
        /// When true, OnProcessResults calls AutoScaling on every pass, whether or not there was
        /// new data.
        /// </summary>
        private IBooleanParameter m_autoScaling;
        /// <summary>
        /// RF envelope trace scanned by AutoScaling for its highest and lowest points.
        /// </summary>
        private SAListParameter<float> m_rfEnvelopeTrace;
        private IEnumParameter m_signalInput;
        /// <summary>
        /// Signal input and input coupling are wrapped as instigation rules in InitializeDR, and
        /// both names are in the restart list.
        /// </summary>
        private IEnumParameter m_inputCoupling;
        /// <summary>
        /// The event helper objects created in CreateStateFactories are kept in fields so they stay
        /// referenced for the measurement's lifetime.
        /// </summary>
        private PreselectorParamEvents _preselectorEvents;
        private TriggerParamEvents _triggerParamEvents;

        #endregion

        #region Properties
        /// <summary>
        /// Lock object used while processing results
        /// </summary>
        public object SyncRoot
        {
            // While a caller holds this object, OnProcessResults cannot regenerate results or
            // re-point rows.
            get { return m_lock; }
        }

        /// <summary>
        /// Manager holding the measurement result information
        /// </summary>
        public SAMManager SAMManager
        {
            // Set during construction by CreateSamManager. UpdateSamManager relies on the row
            // order it creates.
            get { return m_manager; }
        }

        /// <summary>
        /// True when an auto attenuator is available
        /// </summary>
        public bool IsAutoAttenEquipped
        {
            // Reports whether ConstructRelationWithMac obtained a sync IQ engine; before that call
            // it reports true.
            get { return m_isAutoAttenEquipped; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">measurement name</param>
        /// <param name="parent">application specific implementation of IApplication</param>
        /// <param name="measConfig">measurement configuration</param>
        public WlanCombinedMeasurement(string name, IApplication parent, Xsa.Measurement.Core.IMeasConfig measConfig)
            : base(name, parent, measConfig)
        {
            // The message service is looked up once and used later by OnSetup.
            this.m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
            this.ScpiName = "CWLan";
            this.DisplayName = "Combined|WLAN";

            // The entry is cast to Hashtable, so an entry of another type throws
            // InvalidCastException during construction.
            this.m_platformDB = (Hashtable)this.DataDictionary.SafeGet(DataDictionaryKeyName.PlatformDatabase);

            // Starting in the aborted state keeps ReprocessCalc and OnProcessResults idle until
            // OnSetup clears the flag.
            m_isAborted = true;

            // Initialize needs ScpiName, set just above, because the state factories and event
            // helpers are created with it.
            this.Initialize();

            // MeasReadFetch is built after Initialize. It answers list queries through
            // UpdateMeasReadFetchData, which reads the trace arrays cached by GetObjectReference.
            this._measReadFetch = new MeasReadFetch(
                this.ScpiName,
                7,
                true,
                new MeasReadFetch.ListValueQueryDelagate(this.UpdateMeasReadFetchData));

            // The serializer is set up last. It takes the parent application's SCPI name and
            // SyncRoot.
            InitializeMeasResultSerializer();
        }

        #endregion

        /// <summary>
        /// Order matters. CreateStateFactories runs before anything reads parameters from the data
        /// dictionary. InitializeDR and InitializeEvents use fields such as m_ifGainAutoState and
        /// m_viewSwitch, so GetObjectReference must run before them.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            this._viewAdapter.InitializeDisplayTitle("Combined WLAN", MeasurementViewAdapter.DisplayTitleScpi.Supported);
            // Factories come before CreateSamManager, which binds every row's enable data to
            // dictionary parameters as it builds them.
            CreateStateFactories();
            CreateSamManager();
            GetObjectReference();
            InitializeDR();
            InitializeEvents();
        }

        /// <summary>
        /// Create state factories to initalize measurements
        /// </summary>
        private void CreateStateFactories()
        {
            // Every factory below is added with true as the second argument. The manager works on
            // the same DataDictionary and ScpiExtender as the rest of the measurement.
            StateFactoryManager factoryManager = new StateFactoryManager(this.DataDictionary, this.ScpiExtender);

            // Diagnostic Analysis Params
            factoryManager.Add(new DiagAcqParamFactory(_dataDictionary, this.ScpiName, null), true);
            // Its UpdateDiagAcqData event is hooked in InitializeEvents to abort and restart the
            // measurement.
            this.m_diagAcqParamsEvents = new DiagAcqParamEventHandlers(this.DataDictionary, this.ScpiName);

            // Trigger params
            factoryManager.Add(new TriggerParamFactory(
                this.DataDictionary,
                this.ScpiName,
                true, 
                true,
                this.MeasConfig.SupportBBIQ,
                TriggerUtils.StandardRFBurstTriggerSources,
                PeriodTrigSyncSource.RFBurst,
                false,
                true,
                false), 
                true);

            // Add Wlan trigger params events
            _triggerParamEvents = new TriggerParamEvents(this.DataDictionary, this.EventsManager);

            //Optimize Midxer Auto Attenuation
            factoryManager.Add(new AttenParamFactory(this.DataDictionary), true);
            ((IParameter<bool>)this.DataDictionary.SafeGet<IBooleanParameter>(DD.UseMechAttenAuto)).DefaultValue = false;
            ((IParameter<bool>)this.DataDictionary.SafeGet<IBooleanParameter>(DD.UseMechAttenAuto)).Value = false;

            // Just above, the mechanical attenuator auto setting is forced off, both its default
            // and its current value, before the preselector factory is added.
            factoryManager.Add(new PreselectorParamStateFactory(this.DataDictionary), true);
            // The preselector event helper is created after its factory has been added, with the
            // measurement's EventsManager.
            _preselectorEvents = new PreselectorParamEvents(this.DataDictionary, this.EventsManager);
            
            // Add WLAN mode parameters such as Center Freq, info bw, radio std, etc
            factoryManager.Add(new WlanModeParamFactory(this), true);
            
            // The remaining factories register sense, calc, display, result, internal data object
            // and capture state; of these, only SenseStateFactory and CaptureStateFactory are
            // given the data dictionary.
            factoryManager.Add(new SenseStateFactory(this.DataDictionary), true);
            factoryManager.Add(new CalcStateFactory(), true);
            factoryManager.Add(new DisplayStateFactory(), true);
            factoryManager.Add(new ResultStateFactory(), true);
            factoryManager.Add(new InternalDataObjStateFactory(), true);
            factoryManager.Add(new CaptureStateFactory(this.DataDictionary), true);

            // ActiveIFDB is set directly on the dictionary, with the normal IF path selection and
            // false as its last argument, instead of through a factory.
            this._dataDictionary[DD.ActiveIFDB] = new ActiveIFDatabase(this._dataDictionary, BriroDor.Types.IFPathSelection.Normal, false);
        }

        /// <summary>
        /// Dispose resource
        /// </summary>
        /// <param name="disposing"> Resouces desired to dispose</param>
        protected override void Dispose(bool disposing)
        {
            // The MAC objects are disposed only on Dispose(true). The references are cleared in
            // both cases.
            if (disposing)
            {
                if (m_macMeas != null)
                {
                    m_macMeas.Dispose();
                }

                if (m_commonIQAcq != null)
                {
                    m_commonIQAcq.Dispose();
                }
            }

            m_macMeas = null;
            m_commonIQAcq = null;

            // Base disposal runs after the MAC engines have been released.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Shared result handler for every Pass/Fail row of the transmit output spectrum. Appendix
        /// holds the slot in OutputSemPwr; the value 1 shows "Fail", 0 shows "Pass", and anything
        /// else, such as -1, shows "Not Tested". For example, a row whose Appendix is block start +
        /// 7 reads the negative offset A verdict for that burst.
        /// </summary>
        private string UDTH_PassFail(MeasurementInfo info)
        {
            string PassFail;
            // Appendix is boxed as object, so the unboxing cast needs it to hold an int; rows set
            // it from int arithmetic.
            int idx = (int)info.Appendix;
            double judgement = DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value;
            // The comparisons are exact, so a value such as 0.5 falls through to Not Tested.
            if (judgement == 1)
            {
                PassFail = "Fail";
            }
            else if (judgement == 0)
            {
                PassFail = "Pass";
            }
            else
            {
                PassFail = "Not Tested"; // -1
            }
            return PassFail;
        }

        /// <summary>
        /// Create single SAManager instance to provde WLAN measurement information and configuration
        /// </summary>
        private void CreateSamManager()
        {
            // Rows are added in a fixed order that UpdateSamManager later addresses by position
            // (start 78, 43 rows per burst). Inserting, removing or reordering any AddMeasInfo
            // call here shifts those positions.
            this.m_manager = new SAMManager(this.DataDictionary);
            MeasurementInfo info;

            #region Tx Power
            IBooleanParameterArray stateArr = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxPowerBurstStateArray);
            IBooleanParameterArray stateArr2 = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray);

            // Section header with an empty measurement name. Both enable bindings use
            // TXpowerEnable, so the heading follows the transmit power switch.
            info = new MeasurementInfo("------------TX Power------------", "");
            info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TXpowerEnable);
            info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TXpowerEnable);
            // This header is row 0 of the list; the per-burst rows follow from row 1.
            this.m_manager.AddMeasInfo(info);
            
            // Two rows per burst: total power reads OutputPwr slot 2*burst and peak PSD reads slot
            // 2*burst+1. For the third burst (burst = 2) these are slots 4 and 5, and rows 5 and 6
            // of the list.
            for (int burst = 0; burst < Constants.MAX_NUM_OF_BURSTS; burst++)
            {
                info = new MeasurementInfo("Burst" + (burst + 1), "Total Power");
                // The category and measurement enables both bind to the same per-burst state
                // element, so turning a burst off hides both of its rows.
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxPowerBurstStateArray)[burst];
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxPowerBurstStateArray)[burst];
                info.Appendix = 2 * burst;
                // The handler reads Appendix when it runs instead of the loop variable. A delegate
                // that captured burst directly would share the single for-loop variable and see
                // its final value.
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    // Three decimals, then the reference channel bandwidth's display text as the
                    // per-bandwidth unit, giving text such as "-12.345 dBm/" followed by that
                    // bandwidth.
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputPwr")[idx].Value.ToString("F3") + " dBm/"
                         + DataDictionary.SafeGet<IFrequencyParameter>(DD.RefChannelBandwodth).FormattedValue;
                };
                this.m_manager.AddMeasInfo(info);

                info = new MeasurementInfo("Burst" + (burst + 1), "Peak PSD");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxPowerBurstStateArray)[burst];
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxPowerBurstStateArray)[burst];
                info.Appendix = (2 * burst) + 1;
                // Peak PSD always reads the odd slot right after the burst's total power and is
                // labelled per MHz.
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputPwr")[idx].Value.ToString("F3") + " dBm/MHz";
                };
                this.m_manager.AddMeasInfo(info);
            }

            // Add Average and peak for Tx power
            info = new MeasurementInfo("Average", "Total Power");
            // The summary rows after the burst rows start at slot 2*MAX_NUM_OF_BURSTS. Average
            // total power, average peak PSD, peak total power and peak of peak PSD take that slot
            // plus 0, 1, 2 and 3.
            info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxPowerAverageState);
            info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxPowerAverageState);
            info.Appendix = 2 * Constants.MAX_NUM_OF_BURSTS;
            info.UpdateResultHandler = delegate(MeasurementInfo item)
            {
                int idx = (int)item.Appendix;
                return DataDictionary.SafeGet<IDoubleParameterArray>("OutputPwr")[idx].Value.ToString("F3") + " dBm/"
                        + DataDictionary.SafeGet<IFrequencyParameter>(DD.RefChannelBandwodth).FormattedValue;
            };
            this.m_manager.AddMeasInfo(info);

            info = new MeasurementInfo("Average", "Peak PSD");
            info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxPowerAverageState);
            info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxPowerAverageState);
            // Average peak PSD reads the slot right after average total power, 2*MAX_NUM_OF_BURSTS
            // + 1.
            info.Appendix = (2 * Constants.MAX_NUM_OF_BURSTS) + 1;
            info.UpdateResultHandler = delegate(MeasurementInfo item)
            {
                int idx = (int)item.Appendix;
                return DataDictionary.SafeGet<IDoubleParameterArray>("OutputPwr")[idx].Value.ToString("F3") + " dBm/MHz";
            };
            this.m_manager.AddMeasInfo(info);

            info = new MeasurementInfo("Peak", "Total Power");
            // The peak rows are enabled by the same TxPowerAverageState parameter as the average
            // rows, so all four summary rows show or hide together.
            info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxPowerAverageState);
            info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxPowerAverageState);
            info.Appendix = (2 * Constants.MAX_NUM_OF_BURSTS) + 2;
            info.UpdateResultHandler = delegate(MeasurementInfo item)
            {
                int idx = (int)item.Appendix;
                return DataDictionary.SafeGet<IDoubleParameterArray>("OutputPwr")[idx].Value.ToString("F3") + " dBm/"
                        + DataDictionary.SafeGet<IFrequencyParameter>(DD.RefChannelBandwodth).FormattedValue;
            };
            this.m_manager.AddMeasInfo(info);

            info = new MeasurementInfo("Peak", "Peak PSD");
            info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxPowerAverageState);
            info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxPowerAverageState);
            // The last summary slot is 2*MAX_NUM_OF_BURSTS + 3, the highest OutputPwr slot read by
            // any row here.
            info.Appendix = (2 * Constants.MAX_NUM_OF_BURSTS) + 3;
            info.UpdateResultHandler = delegate(MeasurementInfo item)
            {
                int idx = (int)item.Appendix;
                return DataDictionary.SafeGet<IDoubleParameterArray>("OutputPwr")[idx].Value.ToString("F3") + " dBm/MHz";
            };
            this.m_manager.AddMeasInfo(info);
#endregion

            #region Tx Output Spectrum
            // Header for the transmit output spectrum section, enabled by TxOutputSpecOn. It sits
            // at position 5 + 2*MAX_NUM_OF_BURSTS: after one Tx Power header, two rows per burst
            // and four summary rows.
            info = new MeasurementInfo("------TX Output Spectrum-----", "");
            info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
            info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
            this.m_manager.AddMeasInfo(info);

            // Each burst adds 43 rows: a reference header with two values, then eight offset
            // groups (negative and positive A, B, C, D) of one header and four values. That gives
            // 3 + 8 * 5 = 43, the interval UpdateSamManager uses.
            for (int num = 0; num < Constants.MAX_NUM_OF_BURSTS; num++)
            {
                // The block start read here is whatever TxOutputSegStartIndexArray holds at
                // construction. UpdateSamManager recomputes these starts and rewrites every
                // Appendix after each successful acquisition.
                int index = DataDictionary.SafeGet<IIntParameterArray>(DD.TxOutputSegStartIndexArray)[num].Value;

                // Reference
                info = new MeasurementInfo("Burst" + (num + 1), "------Reference Channel------");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                // Header rows carry no Appendix or handler and only take part in the enable
                // bindings. Every row of the burst's reference and A and B groups follows
                // TxOutputBurstStateArray.
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                m_manager.AddMeasInfo(info);

                info = new MeasurementInfo("Burst" + (num + 1), "Total Power");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                // Within a burst's OutputSemPwr block, slot 0 is reference total power and slot 1
                // is reference peak PSD. No row built here reads slots 2 and 3, and the offset
                // groups start at slot 4.
                info.Appendix = index;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    // Total power is labelled per reference channel bandwidth, like the Tx Power
                    // rows.
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dBm/"
                            + DataDictionary.SafeGet<IFrequencyParameter>(DD.RefChannelBandwodth).FormattedValue;
                };
                this.m_manager.AddMeasInfo(info);

                info = new MeasurementInfo("Burst" + (num + 1), "Peak PSD ");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                info.Appendix = index + 1;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    // Peak PSD uses the resolution bandwidth's display text as its per-bandwidth
                    // unit, unlike total power, which uses the reference channel bandwidth.
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dBm/"
                    + DataDictionary.SafeGet<IFrequencyParameter>(DD.ResolutionBandwodth).FormattedValue;
                };
                this.m_manager.AddMeasInfo(info);

                // Negative Offset A
                info = new MeasurementInfo("Burst" + (num + 1), "------Negative Offset A------");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                m_manager.AddMeasInfo(info);

                info = new MeasurementInfo("Burst" + (num + 1), "Min Margin Level");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                // Each offset group uses four consecutive slots: level, margin from the limit
                // line, offset frequency and pass/fail. Negative offset A starts at block + 4, so
                // with a block start of 0 its slots are 4, 5, 6 and 7.
                info.Appendix = index + 4;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dBm/"
                    + DataDictionary.SafeGet<IFrequencyParameter>(DD.ResolutionBandwodth).FormattedValue;
                };
                this.m_manager.AddMeasInfo(info);

                info = new MeasurementInfo("Burst" + (num + 1), "Min Margin from Limit Line");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                // Margin is block + 5. It is labelled in dB per resolution bandwidth, while the
                // level above is labelled in dBm.
                info.Appendix = index + 4 + 1;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    // The same three-decimal format as the level; only the unit text differs.
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dB/"
                    + DataDictionary.SafeGet<IFrequencyParameter>(DD.ResolutionBandwodth).FormattedValue;
                };
                this.m_manager.AddMeasInfo(info);

                info = new MeasurementInfo("Burst" + (num + 1), "Minimum margin offset frequency");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                // Offset frequency is block + 6. With a block start of 0 this row reads slot 6.
                info.Appendix = index + 4 + 2;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    // The value is printed as a plain number with " MHz" appended; no unit
                    // conversion is done here.
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " MHz";
                };                    
                this.m_manager.AddMeasInfo(info);

                info = new MeasurementInfo("Burst" + (num + 1), "Pass/Fail");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                // Verdict at block + 7, read by UDTH_PassFail.
                info.Appendix = index + 4 + 3;
                // A method group is used instead of an anonymous delegate; UDTH_PassFail reads the
                // slot from the row's Appendix in the same way.
                info.UpdateResultHandler = UDTH_PassFail;
                m_manager.AddMeasInfo(info);

                // Positve Offset A
                info = new MeasurementInfo("Burst" + (num + 1), "------Positve Offset A------");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                m_manager.AddMeasInfo(info);

                info = new MeasurementInfo("Burst" + (num + 1), "Min Margin Level");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                // Positive offset A follows at block + 8 through + 11. With a block start of 0 its
                // level is slot 8.
                info.Appendix = index + 8;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dBm/"
                    + DataDictionary.SafeGet<IFrequencyParameter>(DD.ResolutionBandwodth).FormattedValue;
                };
                this.m_manager.AddMeasInfo(info);

                info = new MeasurementInfo("Burst" + (num + 1), "Min Margin from Limit Line");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                // Positive offset A margin, block + 9.
                info.Appendix = index + 8 + 1;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dB/"
                    + DataDictionary.SafeGet<IFrequencyParameter>(DD.ResolutionBandwodth).FormattedValue;
                };
                this.m_manager.AddMeasInfo(info);

                info = new MeasurementInfo("Burst" + (num + 1), "Minimum margin offset frequency");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                // Positive offset A frequency, block + 10.
                info.Appendix = index + 8 + 2;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " MHz";
                };                    
                this.m_manager.AddMeasInfo(info);

                info = new MeasurementInfo("Burst" + (num + 1), "Pass/Fail");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                // Positive offset A verdict, block + 11.
                info.Appendix = index + 8 + 3;
                info.UpdateResultHandler = UDTH_PassFail;
                m_manager.AddMeasInfo(info);

                // Negative Offset B
                info = new MeasurementInfo("Burst" + (num + 1), "------Negative Offset B------");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                m_manager.AddMeasInfo(info);

                info = new MeasurementInfo("Burst" + (num + 1), "Min Margin Level");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                // Negative offset B covers block + 12 to + 15. With a block start of 0, its
                // verdict is slot 15.
                info.Appendix = index + 12;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dBm/"
                    + DataDictionary.SafeGet<IFrequencyParameter>(DD.ResolutionBandwodth).FormattedValue;
                };
                this.m_manager.AddMeasInfo(info);

                info = new MeasurementInfo("Burst" + (num + 1), "Min Margin from Limit Line");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                // Negative offset B margin, block + 13.
                info.Appendix = index + 12 + 1;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dB/"
                    + DataDictionary.SafeGet<IFrequencyParameter>(DD.ResolutionBandwodth).FormattedValue;
                };
                this.m_manager.AddMeasInfo(info);

                info = new MeasurementInfo("Burst" + (num + 1), "Minimum margin offset frequency");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                // Negative offset B frequency, block + 14.
                info.Appendix = index + 12 + 2;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " MHz";
                };
                this.m_manager.AddMeasInfo(info);

                info = new MeasurementInfo("Burst" + (num + 1), "Pass/Fail");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                // Negative offset B verdict, block + 15.
                info.Appendix = index + 12 + 3;
                info.UpdateResultHandler = UDTH_PassFail;
                m_manager.AddMeasInfo(info);

                // Positve Offset B
                info = new MeasurementInfo("Burst" + (num + 1), "------Positve Offset B------");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                m_manager.AddMeasInfo(info);

                info = new MeasurementInfo("Burst" + (num + 1), "Min Margin Level");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                // Positive offset B covers block + 16 to + 19.
                info.Appendix = index + 16;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dBm/"
                    + DataDictionary.SafeGet<IFrequencyParameter>(DD.ResolutionBandwodth).FormattedValue;
                };
                this.m_manager.AddMeasInfo(info);

                info = new MeasurementInfo("Burst" + (num + 1), "Min Margin from Limit Line");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                // Positive offset B margin, block + 17.
                info.Appendix = index + 16 + 1;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dB/"
                    + DataDictionary.SafeGet<IFrequencyParameter>(DD.ResolutionBandwodth).FormattedValue;
                };
                this.m_manager.AddMeasInfo(info);

                info = new MeasurementInfo("Burst" + (num + 1), "Minimum margin offset frequency");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                // Positive offset B frequency, block + 18.
                info.Appendix = index + 16 + 2;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " MHz";
                };
                this.m_manager.AddMeasInfo(info);

                info = new MeasurementInfo("Burst" + (num + 1), "Pass/Fail");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                // Positive offset B verdict, block + 19. This is the last group bound to
                // TxOutputBurstStateArray.
                info.Appendix = index + 16 + 3;
                info.UpdateResultHandler = UDTH_PassFail;
                m_manager.AddMeasInfo(info);

                // Negative Offset C
                info = new MeasurementInfo("Burst" + (num + 1), "------Negative Offset C------");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                // From offset C on, the measurement enable switches from TxOutputBurstStateArray
                // to TxOutputOffsetCStateArray. These rows can therefore be hidden per burst
                // independently of that burst's A and B groups, while the category still follows
                // TxOutputSpecOn.
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetCStateArray)[num];
                m_manager.AddMeasInfo(info);

                info = new MeasurementInfo("Burst" + (num + 1), "Min Margin Level");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetCStateArray)[num];
                // Negative offset C starts at block + 20; positive offset C follows at + 24.
                info.Appendix = index + 20;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dBm/"
                    + DataDictionary.SafeGet<IFrequencyParameter>(DD.ResolutionBandwodth).FormattedValue;
                };
                this.m_manager.AddMeasInfo(info);

                info = new MeasurementInfo("Burst" + (num + 1), "Min Margin from Limit Line");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetCStateArray)[num];
                // Negative offset C margin, block + 21.
                info.Appendix = index + 20 + 1;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dB/"
                    + DataDictionary.SafeGet<IFrequencyParameter>(DD.ResolutionBandwodth).FormattedValue;
                };
                this.m_manager.AddMeasInfo(info);

                info = new MeasurementInfo("Burst" + (num + 1), "Minimum margin offset frequency");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetCStateArray)[num];
                // Negative offset C frequency, block + 22.
                info.Appendix = index + 20 + 2;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " MHz";
                };
                this.m_manager.AddMeasInfo(info);

                info = new MeasurementInfo("Burst" + (num + 1), "Pass/Fail");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetCStateArray)[num];
                // Negative offset C verdict, block + 23.
                info.Appendix = index + 20 + 3;
                info.UpdateResultHandler = UDTH_PassFail;
                m_manager.AddMeasInfo(info);

                // Positve Offset C
                info = new MeasurementInfo("Burst" + (num + 1), "------Positive Offset C------");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetCStateArray)[num];
                m_manager.AddMeasInfo(info);

                info = new MeasurementInfo("Burst" + (num + 1), "Min Margin Level");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetCStateArray)[num];
                // Positive offset C level, block + 24.
                info.Appendix = index + 24;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dBm/"
                    + DataDictionary.SafeGet<IFrequencyParameter>(DD.ResolutionBandwodth).FormattedValue;
                };
                this.m_manager.AddMeasInfo(info);

                info = new MeasurementInfo("Burst" + (num + 1), "Min Margin from Limit Line");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetCStateArray)[num];
                // Positive offset C margin, block + 25.
                info.Appendix = index + 24 + 1;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dB/"
                    + DataDictionary.SafeGet<IFrequencyParameter>(DD.ResolutionBandwodth).FormattedValue;
                };
                this.m_manager.AddMeasInfo(info);

                info = new MeasurementInfo("Burst" + (num + 1), "Minimum margin offset frequency");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetCStateArray)[num];
                // Positive offset C frequency, block + 26.
                info.Appendix = index + 24 + 2;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " MHz";
                };
                this.m_manager.AddMeasInfo(info);

                info = new MeasurementInfo("Burst" + (num + 1), "Pass/Fail");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetCStateArray)[num];
                // Positive offset C verdict, block + 27.
                info.Appendix = index + 24 + 3;
                info.UpdateResultHandler = UDTH_PassFail;
                m_manager.AddMeasInfo(info);

                // Negative Offset D
                info = new MeasurementInfo("Burst" + (num + 1), "------Negative Offset D------");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                // Offset D rows bind to TxOutputOffsetDStateArray in the same way that offset C
                // rows bind to their own array.
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetDStateArray)[num];
                m_manager.AddMeasInfo(info);

                info = new MeasurementInfo("Burst" + (num + 1), "Min Margin Level");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetDStateArray)[num];
                // Negative offset D covers block + 28 to + 31.
                info.Appendix = index + 28;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dBm/"
                    + DataDictionary.SafeGet<IFrequencyParameter>(DD.ResolutionBandwodth).FormattedValue;
                };
                this.m_manager.AddMeasInfo(info);

                info = new MeasurementInfo("Burst" + (num + 1), "Min Margin from Limit Line");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetDStateArray)[num];
                // Negative offset D margin, block + 29.
                info.Appendix = index + 28 + 1;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dB/"
                    + DataDictionary.SafeGet<IFrequencyParameter>(DD.ResolutionBandwodth).FormattedValue;
                };
                this.m_manager.AddMeasInfo(info);

                info = new MeasurementInfo("Burst" + (num + 1), "Minimum margin offset frequency");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetDStateArray)[num];
                // Negative offset D frequency, block + 30.
                info.Appendix = index + 28 + 2;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " MHz";
                };
                this.m_manager.AddMeasInfo(info);

                info = new MeasurementInfo("Burst" + (num + 1), "Pass/Fail");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetDStateArray)[num];
                // Negative offset D verdict, block + 31.
                info.Appendix = index + 28 + 3;
                info.UpdateResultHandler = UDTH_PassFail;
                m_manager.AddMeasInfo(info);

                // Positve Offset D
                info = new MeasurementInfo("Burst" + (num + 1), "------Positive Offset D------");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetDStateArray)[num];
                m_manager.AddMeasInfo(info);

                info = new MeasurementInfo("Burst" + (num + 1), "Min Margin Level");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetDStateArray)[num];
                // Positive offset D ends the block at slot + 35, so one burst's rows read 36 slots
                // starting at its block start. With a block start of 0 these are slots 0 to 35.
                info.Appendix = index + 32;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dBm/"
                    + DataDictionary.SafeGet<IFrequencyParameter>(DD.ResolutionBandwodth).FormattedValue;
                };
                this.m_manager.AddMeasInfo(info);

                info = new MeasurementInfo("Burst" + (num + 1), "Min Margin from Limit Line");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetDStateArray)[num];
                // Positive offset D margin, block + 33.
                info.Appendix = index + 32 + 1;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dB/"
                    + DataDictionary.SafeGet<IFrequencyParameter>(DD.ResolutionBandwodth).FormattedValue;
                };
                this.m_manager.AddMeasInfo(info);

                info = new MeasurementInfo("Burst" + (num + 1), "Minimum margin offset frequency");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetDStateArray)[num];
                // Positive offset D frequency, block + 34.
                info.Appendix = index + 32 + 2;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " MHz";
                };
                this.m_manager.AddMeasInfo(info);

                info = new MeasurementInfo("Burst" + (num + 1), "Pass/Fail");
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetDStateArray)[num];
                // Positive offset D verdict, block + 35, the highest slot any burst row reads.
                info.Appendix = index + 32 + 3;
                info.UpdateResultHandler = UDTH_PassFail;
                m_manager.AddMeasInfo(info);
            }
            #endregion

            #region Mod Accuracy
            // Mod accuracy header, enabled by ModAccuracyOn. It follows the last burst's 43
            // spectrum rows.
            info = new MeasurementInfo("------------Mod Accuracy------------", "");
            info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.ModAccuracyOn);
            info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.ModAccuracyOn);
            m_manager.AddMeasInfo(info);

            // Eleven rows per burst, read from ModScalerReslutsArray at slot 11 * burst +
            // position. For the second burst (burstNum = 1), RMS EVM at position 6 reads slot 17.
            for (int burstNum = 0; burstNum < Constants.MAX_NUM_OF_BURSTS; burstNum++)
            {
                // Frequency error is built with AddModMeasInfo, which has no -999 check, so a -999
                // in its slot is printed as a number.
                AddModMeasInfo(m_manager, burstNum, 0, "Frequency Error", " Hz");
                AddModMeasInfo2(m_manager, burstNum, 1, "Symbol Clock Error", " ppm");
                AddModMeasInfo2(m_manager, burstNum, 2, "Chip Clock Error", " ppm");
                AddModMeasInfo2(m_manager, burstNum, 3, "Center Freq Leakage(IQ Offset)", " dB");
                // Spectral flatness is shown as a verdict instead of a value.
                AddSpecInfo(m_manager, burstNum, 4, "Spectral Flatness");
                AddModMeasInfo2(m_manager, burstNum, 5, "Carrier Suppression", " dB");
                // Rows given two units print the first for STD_A, G_OFDM and STD_N, and the second
                // for every other radio standard.
                AddModMeasInfo2(m_manager, burstNum, 6, "RMS EVM", " dB", "% rms");
                AddModMeasInfo2(m_manager, burstNum, 7, "Peak EVM", " dB", "% rms");
                AddModMeasInfo2(m_manager, burstNum, 8, "802.11b 1000 chips Peak EVM", " dB", "% rms");//Peak EVM(measured on first 1000 chips)
                AddModMeasInfo2(m_manager, burstNum, 9, "IQ Gain Imbalance", " ");
                AddModMeasInfo2(m_manager, burstNum, 10, "IQ Quad Error", " degree");
            }
            #endregion

            // add Scpi
            this.m_manager.AddScpiCommands(this.DataDictionary, ScpiExtender);
        }
        #region EVM
        /// <summary>
        /// Builds one modulation row that prints its slot with four decimals followed by the given
        /// unit. The category follows ModAccuracyOn, and the row follows the burst's element of
        /// EvmBurstStateArray.
        /// </summary>
        private void AddModMeasInfo(SAMManager manager, int burstNum, int index, string measName, string unit)
        {
            MeasurementInfo info = new MeasurementInfo("Burst" + (burstNum + 1), measName);
            info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.ModAccuracyOn);
            info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.EvmBurstStateArray)[burstNum];
            // Positions 0 to 10 fill each burst's 11-slot stride without overlap; burst 3
            // (burstNum = 2) uses slots 22 to 32.
            info.Appendix = 11 * burstNum + index;
            info.UpdateResultHandler = delegate(MeasurementInfo item)
            {
                int idx = (int)item.Appendix;
                // The array is looked up on every refresh, so the row shows whatever
                // ModScalerReslutsArray holds at that moment.
                IDoubleParameterArray pdataArr = DataDictionary.SafeGet<IDoubleParameterArray>(DD.ModScalerReslutsArray);
                return pdataArr[idx].Value.ToString("F4") + unit;
            };
            manager.AddMeasInfo(info);
        }

        /// <summary>
        /// Turns the slot into a verdict: 1 shows PASS, 0 shows FAIL and any other value shows ---.
        /// The mapping differs from UDTH_PassFail, where 1 shows Fail, so keep each handler with
        /// the array it reads.
        /// </summary>
        private void AddSpecInfo(SAMManager manager, int burstNum, int index, string measName)
        {
            MeasurementInfo info = new MeasurementInfo("Burst" + (burstNum + 1), measName);
            info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.ModAccuracyOn);
            info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.EvmBurstStateArray)[burstNum];
            info.Appendix = 11 * burstNum + index;
            // The local is captured by the delegate, but every branch assigns it before it is
            // returned, so no earlier result leaks into a later call.
            string PassFail = "";
            info.UpdateResultHandler = delegate(MeasurementInfo item)
            {
                int idx = (int)item.Appendix;
                IDoubleParameterArray pdataArr = DataDictionary.SafeGet<IDoubleParameterArray>(DD.ModScalerReslutsArray);
                if (pdataArr[idx].Value == 1)
                {
                    PassFail = "PASS";
                }
                else if (pdataArr[idx].Value == 0)
                {
                    PassFail = "FAIL";
                }
                else
                {
                    PassFail = "---";
                }
                
                return PassFail;
            };
            manager.AddMeasInfo(info);
        }

        /// <summary>
        /// Like AddModMeasInfo, except that a value of exactly -999 is shown as --- instead of a
        /// number.
        /// </summary>
        private void AddModMeasInfo2(SAMManager manager, int burstNum, int index, string measName, string unit)
        {
            MeasurementInfo info = new MeasurementInfo("Burst" + (burstNum + 1), measName);
            info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.ModAccuracyOn);
            info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.EvmBurstStateArray)[burstNum];
            info.Appendix = 11 * burstNum + index;
            info.UpdateResultHandler = delegate(MeasurementInfo item)
            {
                int idx = (int)item.Appendix;
                IDoubleParameterArray pdataArr = DataDictionary.SafeGet<IDoubleParameterArray>(DD.ModScalerReslutsArray);
                // -999 marks a slot with no result. The check is exact, so -999.0001 would be
                // printed as a value.
                if (pdataArr[idx].Value == -999)
                {
                    return "---";
                }
                return pdataArr[idx].Value.ToString("F4") + unit;
            };
            manager.AddMeasInfo(info);
        }

        /// <summary>
        /// Two-unit variant. The radio standard parameter is fetched once here, but its Value is
        /// read each time the row refreshes, so changing the standard changes the unit without
        /// rebuilding the rows.
        /// </summary>
        private void AddModMeasInfo2(SAMManager manager, int burstNum, int index, string measName, string unit1, string unit2)
        {
            MeasurementInfo info = new MeasurementInfo("Burst" + (burstNum + 1), measName);
            info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.ModAccuracyOn);
            info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.EvmBurstStateArray)[burstNum];
            info.Appendix = 11 * burstNum + index;
            IEnumParameter radioStd = DataDictionary.SafeGet<IEnumParameter>(DD.RadioStd);
            info.UpdateResultHandler = delegate(MeasurementInfo item)
            {
                int idx = (int)item.Appendix;
                IDoubleParameterArray pdataArr = DataDictionary.SafeGet<IDoubleParameterArray>(DD.ModScalerReslutsArray);
                if (pdataArr[idx].Value == -999)
                {
                    return "---";
                }
                // For example, RMS EVM prints with " dB" for STD_A, G_OFDM and STD_N, and with "%
                // rms" for any other standard; the number itself is printed the same way in both
                // cases.
                if (((WlanModeParamFactory.RadioStd)radioStd.Value) == (WlanModeParamFactory.RadioStd.STD_A) || ((WlanModeParamFactory.RadioStd)radioStd.Value) == (WlanModeParamFactory.RadioStd.G_OFDM) || ((WlanModeParamFactory.RadioStd)radioStd.Value) == (WlanModeParamFactory.RadioStd.STD_N))
                {
                    return pdataArr[idx].Value.ToString("F4") + unit1;
                }
                return pdataArr[idx].Value.ToString("F4") + unit2;
            };
            manager.AddMeasInfo(info);
        }
        #endregion

        /// <summary>
        /// Runs under m_lock after each successful acquisition. It first recomputes each burst's
        /// block start in OutputSemPwr from FartherOffsetEnable, then walks the rows built by
        /// CreateSamManager by position and rewrites their enables, Appendix slots and handlers for
        /// the new starts.
        /// </summary>
        private void UpdateSamManager()
        {
            MeasurementInfo info;
            
            #region Tx Output Spectrum measurment setting
            // 78 is the position of the first burst's reference header. In CreateSamManager's
            // order that position is 6 + 2 * MAX_NUM_OF_BURSTS (one Tx Power header, two rows per
            // burst, four summary rows, one spectrum header), and 43 is the row count per burst.
            int startidx = 78;
            int interval = 43;
            IBooleanParameter FartherOffsetEnable = (IBooleanParameter)DataDictionary.SafeGet(DD.FartherOffsetEnable);
            IIntParameterArray outputSegStartIndexArray = (IIntParameterArray)DataDictionary.SafeGet(DD.TxOutputSegStartIndexArray);
            // Number of bursts that share one block of TOSP_BLOCK_LENGTH slots: 5 when farther
            // offsets are enabled, otherwise 3.
            int segsNumPerPlot = 3;
            if (FartherOffsetEnable.Value)
            {
                segsNumPerPlot = 5;
            }
            else
            {
                segsNumPerPlot = 3;
            }
            for (int num = 0; num < Constants.MAX_NUM_OF_BURSTS; num++)
            {
                // Integer division groups the bursts. With 3 per block, bursts 0 to 2 start at 0
                // and burst 4 gets 4 / 3 = 1 block, that is TOSP_BLOCK_LENGTH. With 5 per block,
                // burst 4 gets 4 / 5 = 0, so it shares block 0 with bursts 0 to 3.
                outputSegStartIndexArray[num].Value = num / segsNumPerPlot * Constants.TOSP_BLOCK_LENGTH;
            }
            // A second pass, so every start is written before any row is re-pointed. The start is
            // read back from the dictionary instead of through the local array reference.
            for (int num = 0; num < Constants.MAX_NUM_OF_BURSTS; num++)
            {
                int index = DataDictionary.SafeGet<IIntParameterArray>(DD.TxOutputSegStartIndexArray)[num].Value;
                // Update Reference
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 0];
                // Enable bindings are reassigned to the same parameters CreateSamManager used;
                // only Appendix depends on the new block start.
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];

                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 1];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                // Appendix is overwritten with the new block start. Handlers read it on each
                // refresh, so the displayed value moves to the new slot.
                info.Appendix = index;
                // The handler is reassigned with the same formatting as in CreateSamManager.
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dBm/"
                    + DataDictionary.SafeGet<IFrequencyParameter>(DD.RefChannelBandwodth).FormattedValue;
                };

                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 2];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                // Reference peak PSD, block + 1, labelled per resolution bandwidth.
                info.Appendix = index + 1;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dBm/"
                    + DataDictionary.SafeGet<IFrequencyParameter>(DD.ResolutionBandwodth).FormattedValue;
                };

                // Update negative offset A
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 3];
                // k = 3 is the negative offset A header; like every header it gets only its
                // enables.
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];

                // Offset group rows follow the same slot pattern as in CreateSamManager: rows k =
                // 4 to 7 map to slots block + 4 to + 7.
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 4];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                info.Appendix = index + 4;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dBm/"
                    + DataDictionary.SafeGet<IFrequencyParameter>(DD.ResolutionBandwodth).FormattedValue;
                };

                // k = 5, margin at block + 5.
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 5];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                info.Appendix = index + 4 + 1;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dB/"
                    + DataDictionary.SafeGet<IFrequencyParameter>(DD.ResolutionBandwodth).FormattedValue;
                };

                // k = 6, offset frequency at block + 6.
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 6];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                info.Appendix = index + 4 + 2;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " MHz";
                };
                
                // k = 7, verdict at block + 7. For burst 0 with a block start of 0 this is row 85
                // and slot 7.
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 7];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                info.Appendix = index + 4 + 3;
                // Pass/fail rows keep using UDTH_PassFail with the new slot.
                info.UpdateResultHandler = UDTH_PassFail;

                // Update positive offset A
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 8];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];

                // Positive offset A rows k = 9 to 12 map to slots block + 8 to + 11; k = 8 above
                // is its header.
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 9];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                info.Appendix = index + 8;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dBm/"
                    + DataDictionary.SafeGet<IFrequencyParameter>(DD.ResolutionBandwodth).FormattedValue;
                };

                // k = 10, margin at block + 9.
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 10];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                info.Appendix = index + 8 + 1;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dB/"
                    + DataDictionary.SafeGet<IFrequencyParameter>(DD.ResolutionBandwodth).FormattedValue;
                };

                // k = 11, frequency at block + 10.
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 11];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                info.Appendix = index + 8 + 2;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " MHz";
                };

                // k = 12, verdict at block + 11.
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 12];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                info.Appendix = index + 8 + 3;
                info.UpdateResultHandler = UDTH_PassFail;

                // Update Negetive offset B
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 13];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];

                // Negative offset B rows k = 14 to 17 map to slots block + 12 to + 15.
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 14];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                info.Appendix = index + 12;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dBm/"
                    + DataDictionary.SafeGet<IFrequencyParameter>(DD.ResolutionBandwodth).FormattedValue;
                };

                // k = 15, margin at block + 13.
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 15];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                info.Appendix = index + 12 + 1;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dB/"
                    + DataDictionary.SafeGet<IFrequencyParameter>(DD.ResolutionBandwodth).FormattedValue;
                };

                // k = 16, frequency at block + 14.
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 16];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                info.Appendix = index + 12 + 2;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " MHz";
                };
                
                // k = 17, verdict at block + 15.
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 17];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                info.Appendix = index + 12 + 3;
                info.UpdateResultHandler = UDTH_PassFail;

                // Update Positve offset B
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 18];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];

                // Positive offset B rows k = 19 to 22 map to slots block + 16 to + 19.
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 19];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                info.Appendix = index + 16;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dBm/"
                    + DataDictionary.SafeGet<IFrequencyParameter>(DD.ResolutionBandwodth).FormattedValue;
                };

                // k = 20, margin at block + 17.
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 20];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                info.Appendix = index + 16 + 1;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dB/"
                    + DataDictionary.SafeGet<IFrequencyParameter>(DD.ResolutionBandwodth).FormattedValue;
                };

                // k = 21, frequency at block + 18.
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 21];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                info.Appendix = index + 16 + 2;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " MHz";
                };

                // k = 22, verdict at block + 19; it is the last row bound to
                // TxOutputBurstStateArray.
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 22];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputBurstStateArray)[num];
                info.Appendix = index + 16 + 3;
                info.UpdateResultHandler = UDTH_PassFail;

                // Update negative offset C
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 23];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                // From k = 23 the enables switch to the offset C state array, matching
                // CreateSamManager.
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetCStateArray)[num];

                // Negative offset C rows k = 24 to 27 map to slots block + 20 to + 23.
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 24];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetCStateArray)[num];
                info.Appendix = index + 20;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dBm/"
                    + DataDictionary.SafeGet<IFrequencyParameter>(DD.ResolutionBandwodth).FormattedValue;
                };

                // k = 25, margin at block + 21.
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 25];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetCStateArray)[num];
                info.Appendix = index + 20 + 1;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dB/"
                    + DataDictionary.SafeGet<IFrequencyParameter>(DD.ResolutionBandwodth).FormattedValue;
                };
                
                // k = 26, frequency at block + 22.
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 26];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetCStateArray)[num];
                info.Appendix = index + 20 + 2;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " MHz";
                };

                // k = 27, verdict at block + 23.
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 27];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetCStateArray)[num];
                info.Appendix = index + 20 + 3;
                info.UpdateResultHandler = UDTH_PassFail;

                // Update positive offset C
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 28];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetCStateArray)[num];

                // Positive offset C rows k = 29 to 32 map to slots block + 24 to + 27.
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 29];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetCStateArray)[num];
                info.Appendix = index + 24;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dBm/"
                    + DataDictionary.SafeGet<IFrequencyParameter>(DD.ResolutionBandwodth).FormattedValue;
                };

                // k = 30, margin at block + 25.
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 30];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetCStateArray)[num];
                info.Appendix = index + 24 + 1;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dB/"
                    + DataDictionary.SafeGet<IFrequencyParameter>(DD.ResolutionBandwodth).FormattedValue;
                };

                // k = 31, frequency at block + 26.
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 31];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetCStateArray)[num];
                info.Appendix = index + 24 + 2;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " MHz";
                };

                // k = 32, verdict at block + 27.
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 32];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetCStateArray)[num];
                info.Appendix = index + 24 + 3;
                info.UpdateResultHandler = UDTH_PassFail;

                // Update negative offset D
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 33];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                // Offset D rows, from k = 33, bind to TxOutputOffsetDStateArray.
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetDStateArray)[num];

                // Negative offset D rows k = 34 to 37 map to slots block + 28 to + 31.
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 34];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetDStateArray)[num];
                info.Appendix = index + 28;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dBm/"
                    + DataDictionary.SafeGet<IFrequencyParameter>(DD.ResolutionBandwodth).FormattedValue;
                };

                // k = 35, margin at block + 29.
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 35];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetDStateArray)[num];
                info.Appendix = index + 28 + 1;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dB/"
                    + DataDictionary.SafeGet<IFrequencyParameter>(DD.ResolutionBandwodth).FormattedValue;
                };

                // k = 36, frequency at block + 30.
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 36];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetDStateArray)[num];
                info.Appendix = index + 28 + 2;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " MHz";
                };
                
                // k = 37, verdict at block + 31.
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 37];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetDStateArray)[num];
                info.Appendix = index + 28 + 3;
                info.UpdateResultHandler = UDTH_PassFail;
                
                // Update positive offset D
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 38];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetDStateArray)[num];

                // Positive offset D rows k = 39 to 42 map to the last slots, block + 32 to + 35. k
                // = 43 would already be the next burst's reference header.
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 39];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetDStateArray)[num];
                info.Appendix = index + 32;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dBm/"
                    + DataDictionary.SafeGet<IFrequencyParameter>(DD.ResolutionBandwodth).FormattedValue;
                };
                
                // k = 40, margin at block + 33.
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 40];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetDStateArray)[num];
                info.Appendix = index + 32 + 1;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " dB/"
                    + DataDictionary.SafeGet<IFrequencyParameter>(DD.ResolutionBandwodth).FormattedValue;
                };
                
                // k = 41, frequency at block + 34.
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 41];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetDStateArray)[num];
                info.Appendix = index + 32 + 2;
                info.UpdateResultHandler = delegate(MeasurementInfo item)
                {
                    int idx = (int)item.Appendix;
                    return DataDictionary.SafeGet<IDoubleParameterArray>("OutputSemPwr")[idx].Value.ToString("F3") + " MHz";
                };
                
                // k = 42, the final row of the burst: verdict at block + 35. Elements are cast to
                // MeasurementInfo, so a position past the end of the list throws.
                info = (MeasurementInfo)m_manager.MeasurementInfoList[startidx + num * interval + 42];
                info.CategoryEnableData = DataDictionary.SafeGet<IBooleanParameter>(DD.TxOutputSpecOn);
                info.MeasEnableData = DataDictionary.SafeGet<IBooleanParameterArray>(DD.TxOutputOffsetDStateArray)[num];
                info.Appendix = index + 32 + 3;
                info.UpdateResultHandler = UDTH_PassFail;
            }

            #endregion
        }

        /// <summary>
        /// Get DataObject references
        /// </summary>
        private void GetObjectReference()
        {
            // as yields null if the entry is missing or has another type. In that case a new
            // parameter defaulting to XSA is built and kept only in this field; this method does
            // not add it to the dictionary.
            this.m_radioDevice = this.DataDictionary[DD.RadioDevice] as IEnumParameter<RadioDevice>;
            if (m_radioDevice == null)
            {
                m_radioDevice = new EnumParameter<RadioDevice>(true, null);
                m_radioDevice.Key = DD.RadioDevice;
                m_radioDevice.DefaultValue = RadioDevice.XSA;
                m_radioDevice.Value = m_radioDevice.DefaultValue;
                m_radioDevice.SaveRecallType = (SaveRecallType)22;
            }
            // The remaining lookups use direct casts, so an entry of the wrong type throws
            // InvalidCastException during construction.
            this.m_infoBw = (IFrequencyParameter)DataDictionary.SafeGet(DD.CwlanInfoBw);
            this.m_viewSwitch = (IEnumParameter)DataDictionary.SafeGet(DD.MeasMode);
            this.m_centerFreq = (IFrequencyParameter)DataDictionary.SafeGet(DD.CenterFrequency);
            this.m_totalAttenuation = (IRelativeAmplitudeParameter)DataDictionary.SafeGet(DD.TotalAtten);
            this.m_enforceAutoAtten = (IBooleanParameter)DataDictionary.SafeGet(DD.EnforceAutoAtten);
            this.m_optAttenMinClip = (IEnumParameter)DataDictionary.SafeGet(DD.OptimizeMixerAutoAttenRange);
            // When the dictionary has no mixer attenuation range option, a local one is created so
            // the DataTouched hook in InitializeEvents has a target.
            if (this.m_optAttenMinClip == null)
            {
                this.m_optAttenMinClip = CreatePowRagneOptCommand();
            }
            
            // Preamp state and centre frequency, read here, feed IfGainStateDepInfo in
            // InitializeDR; preselector adjust, signal input and coupling become instigation rules
            // there.
            this.m_internalPreampState = (IBooleanParameter)DataDictionary.SafeGet(DD.InternalPreamp);
            this.m_preselAdjust = (IFrequencyParameter)DataDictionary.SafeGet(DD.PreselAdjust);
            this.m_signalInput = (IEnumParameter)DataDictionary.SafeGet(DD.SignalInput);
            this.m_inputCoupling = (IEnumParameter)DataDictionary.SafeGet(DD.InputCoupling);

            this.m_ifGainState = (IBooleanParameter)DataDictionary.SafeGet(DD.IfGainState);
            this.m_ifGainAutoState = (IBooleanParameter)DataDictionary.SafeGet(DD.IfGainAutoState);
            this.m_YScaleRefLevel = (IDoubleParameter)DataDictionary.SafeGet(DD.YScaleRef);
            this.m_YScaleDiv = (IRelativeAmplitudeParameter)DataDictionary.SafeGet(DD.YScaleDiv);
            this.m_YScaleRefPos = (IEnumParameter)DataDictionary.SafeGet(DD.YScaleRefPos);
            this.m_autoScaling = (IBooleanParameter)DataDictionary.SafeGet(DD.YScaleAutoScale);
            // The trace arrays are used by UpdateMeasReadFetchData, and the envelope trace by
            // AutoScaling.
            this.m_rfEnvelopeTrace = DataDictionary.SafeGet<SAListParameter<float>>(DataDictionaryKeyName.RFEnvelopeTrace);
            this.m_traceArray = DataDictionary.SafeGet<SAListParameterArray<double>>(DataDictionaryKeyName.ResultTraceArray);
            this.m_traceArrayFloat = this.DataDictionary.SafeGet<SAListParameterArray<float>>(DD.ResultTraceArrayFloat);
        }

        /// <summary>
        /// Builds a stand-alone option parameter under the OptimizeMixerAutoAttenRange key,
        /// defaulting to SingleOpt, with its value set to that default and its save/recall type set
        /// to None.
        /// </summary>
        private IEnumParameter CreatePowRagneOptCommand()
        {
            EnumParameter<PowRfRangeOptCommandType> optAttenMinClip = new EnumParameter<PowRfRangeOptCommandType>(true, null);
            optAttenMinClip.DefaultValue = PowRfRangeOptCommandType.SingleOpt;
            optAttenMinClip.Key = DD.OptimizeMixerAutoAttenRange;
            optAttenMinClip.Value = optAttenMinClip.DefaultValue;
            optAttenMinClip.SaveRecallType = SaveRecallType.None;
            return optAttenMinClip;
        }

        /// <summary>
        /// Registers every dependency rule and then initialises the resolver once; Init runs only
        /// after all rules have been added.
        /// </summary>
        private void InitializeDR()
        {
            // The resolver locks DataObject.SyncRoot, the lock shared by data objects, not m_lock.
            this._dependencyResolver.StateLock = DataObject.SyncRoot;
            this._dependencyResolver.TracingOff();
            TriggerDepFactory.AddDeps(this.DependencyResolver, this.DataDictionary, false, true, true, true);
            this._dependencyResolver.Add(new InternalPreampOnOffDepInfo(this.DataDictionary));
            this._dependencyResolver.Add(new InternalPreampBandDepInfo(this.DataDictionary));
            this._dependencyResolver.Add(new IfGainAutoManDepInfo(this.m_ifGainAutoState));
            // IF gain state depends on attenuation, preamp, centre frequency and information
            // bandwidth, so these fields must already have been set by GetObjectReference.
            this._dependencyResolver.Add(new IfGainStateDepInfo(this.m_ifGainState, this.m_ifGainAutoState, this.m_totalAttenuation, this.m_internalPreampState, this.m_centerFreq, this.m_infoBw));
            // The attenuation rules get the information bandwidth and two type lists, each naming
            // CwlanCenterFreqDepInfo together with the preamp or electrical attenuation rule.
            AttenParamFactory.AddAttenDepInfos(
                this.DataDictionary, this.DependencyResolver, this.m_infoBw,
                new Type[] { typeof(CwlanCenterFreqDepInfo), typeof(InternalPreampOnOffDepInfo) },
                new Type[] { typeof(CwlanCenterFreqDepInfo), typeof(ElecAttenOnDepInfo) });

            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(this.DataDictionary, this.DependencyResolver, this.m_infoBw);
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(this.DataDictionary, this.DependencyResolver, this, true);
            this._dependencyResolver.Add(new IsBandZeroDepInfo(this.DataDictionary, this.m_infoBw, new Type[] { typeof(CwlanCenterFreqDepInfo) }));
            // InstigationDepInfo wraps a single parameter under a string name. preDepNameList
            // below refers to that name, so the two must stay identical.
            this._dependencyResolver.Add(new InstigationDepInfo(this.m_preselAdjust, "PreselAdjustDepInfo"));
            this._dependencyResolver.Add(new RefOscDepInfo(this.DataDictionary));
            this._dependencyResolver.Add(new ExtFreqRefDepInfo(this.DataDictionary));
            this._dependencyResolver.Add(new InstigationDepInfo(this.m_signalInput, "SignalInputDepInfo"));
            this._dependencyResolver.Add(new InstigationDepInfo(this.m_inputCoupling, "InputCouplingDepInfo"));
            this._dependencyResolver.Add(new ExtGainPreampDepInfo(this.DataDictionary));
            this._dependencyResolver.Add(new ExtGainAbortAndRestartDepInfo(this, true, new Type[] { typeof(ExtGainPreampDepInfo) }));
            this._dependencyResolver.Add(new XScaleRefLevelRfEnvDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new XScaleDivRfEnvDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new XScaleRefPosRfEnvDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new XAutoScalingRfEnvDepInfo(this._dataDictionary));
            #region EVM
            // The rules from here to the end of the region handle the WLAN-specific burst, limit
            // and modulation settings; most are typed rules built on the dictionary.
            this._dependencyResolver.Add(new ActualAcqTimeDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new RefChannelBandWidthDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new BurstsNumDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new BurstAttenDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new TxPowerStopBurstDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new TxPowerStartBurstDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new TxPowerBurstStateDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new TOSpecStopBurstDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new TOSpecStartBurstDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new TxOutputBurstStateDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new TxOutputOffsetCStateDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new TxOutputOffsetDStateDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new TxOutputSegStartIndexDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new ModStartBurstDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new ModStopBurstDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new ModBurstStateDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new RadioFormatDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new MeasIntervalDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new MeasOffsetDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new MaxResultLengthDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new ResultLengthInDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new TrkPhaseDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new RefFilterDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new AlphaBtDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new FFTLengthDepInfo(this._dataDictionary));
            // Burst type and capture offset are wrapped as instigation rules named
            // BurstTypeDepInfo and CaptureOffsetDepInfo, both of which appear in the restart list.
            IEnumParameter burstType = (IEnumParameter)DataDictionary.SafeGet(DD.BurstType);
            ITimeParameter captureOffsetType = (ITimeParameter)DataDictionary.SafeGet(DD.CaptureOffset);
            this._dependencyResolver.Add(new InstigationDepInfo(burstType, "BurstTypeDepInfo"));
            this._dependencyResolver.Add(new InstigationDepInfo(captureOffsetType, "CaptureOffsetDepInfo"));
            this._dependencyResolver.Add(new BurstCenterFreqArrayDepInfo(this._dataDictionary));
            // Array parameters each get a ParameterArraySupDepInfo, again named by a string.
            this._dependencyResolver.Add(new ParameterArraySupDepInfo(this.DataDictionary, DD.BurstAttenuationArray, "BurstAttenuationArrayDepInfo"));
            this._dependencyResolver.Add(new ParameterArraySupDepInfo(this.DataDictionary, DD.BurstPrefixArray, "BurstPrefixArrayDepInfo"));
            this._dependencyResolver.Add(new ParameterArraySupDepInfo(this.DataDictionary, DD.BurstLengthArray, "BurstLengthArrayDepInfo"));
            this._dependencyResolver.Add(new ParameterArraySupDepInfo(this.DataDictionary, DD.BurstSuffixArray, "BurstSuffixArrayDepInfo"));
            this._dependencyResolver.Add(new ParameterArraySupDepInfo(this.DataDictionary, DD.TxOutputOffsetLimitArray, "TxOutputOffsetLimitDepInfo"));            
            this._dependencyResolver.Add(new CwlanCenterFreqDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new RadioStdDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new TxOutputOffsetALimitDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new TxOutputOffsetBLimitDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new TxOutputOffsetCLimitDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new TxOutputOffsetDLimitDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new TxOutputOffsetELimitDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new TxOutputOffsetLimitArrayDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new MeasMethodDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new ResolutionBandWidthDepInfo(this._dataDictionary));
            this._dependencyResolver.Add(new MinBurstLengthArrayDepInfo(this._dataDictionary));
            // TxOutputLimitFailClearDepInfo and TxOutputOffsetLimitDepInfo are registered but are
            // not in preDepNameList, nor are the offset limit rules A to E and several other typed
            // rules, so they are not among the names handed to the general abort-and-restart rule.
            IBooleanParameter txOutputLimitState = (IBooleanParameter)DataDictionary.SafeGet(DD.TxOutputLimitState);
            IBooleanParameter txOutputLimitFailClear = (IBooleanParameter)DataDictionary.SafeGet(DD.TxOutputLimitFailClear);
            IBooleanParameter txPowerAverageState = (IBooleanParameter)DataDictionary.SafeGet(DD.TxPowerAverageState);
            IBooleanParameter FartherOffsetEnable = (IBooleanParameter)DataDictionary.SafeGet(DD.FartherOffsetEnable);
            this._dependencyResolver.Add(new InstigationDepInfo(txOutputLimitState, "TxOutputLimitStateDepInfo"));
            this._dependencyResolver.Add(new InstigationDepInfo(txPowerAverageState, "TxPowerAverageStateDepInfo"));
            this._dependencyResolver.Add(new InstigationDepInfo(txOutputLimitFailClear, "TxOutputLimitFailClearDepInfo"));
            this._dependencyResolver.Add(new FartherOffsetEnableDepInfo(this._dataDictionary));
            // Each of the following parameters is wrapped in an InstigationDepInfo below, except
            // the ones that already have typed rules above: interval, offset, result lengths and
            // phase tracking.
            IIntParameter measInterval = (IIntParameter)DataDictionary.SafeGet(DD.MeasInterval);
            IIntParameter measOffset = (IIntParameter)DataDictionary.SafeGet(DD.MeasOffset);
            IIntParameter maxResultLength = (IIntParameter)DataDictionary.SafeGet(DD.MaxResultLength);
            IIntParameter resultLengthIn = (IIntParameter)DataDictionary.SafeGet(DD.ResultLengthIn);
            IBooleanParameter trkPhase = (IBooleanParameter)DataDictionary.SafeGet(DD.TrkPhase);
            IBooleanParameter resultLengthInAuto = (IBooleanParameter)DataDictionary.SafeGet(DD.ResultLengthInAuto);
            IEnumParameter mirrorFreq = (IEnumParameter)DataDictionary.SafeGet(DD.MirrorFreq);
            IEnumParameter modFormat = (IEnumParameter)DataDictionary.SafeGet(DD.ModFormat);
            IEnumParameter subCarrierSel = (IEnumParameter)DataDictionary.SafeGet(DD.SubCarrierSel);
            IIntParameter subCarrierNum = (IIntParameter)DataDictionary.SafeGet(DD.SubCarrierNum);
            IDoubleParameter symbolTimeAdjust = (IDoubleParameter)DataDictionary.SafeGet(DD.SymbolTimeAdjust);
            IBooleanParameter trkAmplitude = (IBooleanParameter)DataDictionary.SafeGet(DD.TrkAmplitude);
            IBooleanParameter trkTiming = (IBooleanParameter)DataDictionary.SafeGet(DD.TrkTiming);
            IEnumParameter eqTraining = (IEnumParameter)DataDictionary.SafeGet(DD.EqTraining);
            IFrequencyParameter chipRate = (IFrequencyParameter)DataDictionary.SafeGet(DD.ChipRate);
            IDoubleParameter clockAdjust = (IDoubleParameter)DataDictionary.SafeGet(DD.ClockAdjust);
            IEnumParameter descramble = (IEnumParameter)DataDictionary.SafeGet(DD.Descramble);
            IBooleanParameter eqFilter = (IBooleanParameter)DataDictionary.SafeGet(DD.EqFilter);
            IIntParameter eqFiltLen = (IIntParameter)DataDictionary.SafeGet(DD.EqFiltLen);
            IDoubleParameter eqFilterAlpha = (IDoubleParameter)DataDictionary.SafeGet(DD.EqFilterAlpha);
            IEnumParameter measFilterType = (IEnumParameter)DataDictionary.SafeGet(DD.MeasFilterType);
            IEnumParameter refFilterType = (IEnumParameter)DataDictionary.SafeGet(DD.RefFilterType);
            this._dependencyResolver.Add(new InstigationDepInfo(resultLengthInAuto, "ResultLengthInAutoDepInfo"));
            this._dependencyResolver.Add(new InstigationDepInfo(mirrorFreq, "MirrorFreqDepInfo"));
            this._dependencyResolver.Add(new InstigationDepInfo(modFormat, "ModFormatDepInfo"));
            // The name string here and the entry in preDepNameList are spelled the same way,
            // "SubCarrierSelIDepnfo". Changing one without the other breaks the match.
            this._dependencyResolver.Add(new InstigationDepInfo(subCarrierSel, "SubCarrierSelIDepnfo"));
            this._dependencyResolver.Add(new InstigationDepInfo(subCarrierNum, "SubCarrierNumDepInfo"));
            this._dependencyResolver.Add(new InstigationDepInfo(symbolTimeAdjust, "SymbolTimeAdjustDepInfo"));
            this._dependencyResolver.Add(new InstigationDepInfo(trkAmplitude, "TrkAmplitudeDepInfo"));
            this._dependencyResolver.Add(new InstigationDepInfo(trkTiming, "TrkTimingDepInfo"));
            this._dependencyResolver.Add(new InstigationDepInfo(eqTraining, "EqTrainingDepInfo"));
            this._dependencyResolver.Add(new InstigationDepInfo(chipRate, "ChipRateDepInfo"));
            this._dependencyResolver.Add(new InstigationDepInfo(clockAdjust, "ClockAdjustDepInfo"));
            this._dependencyResolver.Add(new InstigationDepInfo(descramble, "DescrambleDepInfo"));
            this._dependencyResolver.Add(new InstigationDepInfo(eqFilter, "EqFilterDepInfo"));
            this._dependencyResolver.Add(new InstigationDepInfo(eqFiltLen, "EqFiltLenDepInfo"));
            this._dependencyResolver.Add(new InstigationDepInfo(eqFilterAlpha, "EqFilterAlphaDepInfo"));
            this._dependencyResolver.Add(new InstigationDepInfo(measFilterType, "MeasFilterTypeDepInfo"));
            this._dependencyResolver.Add(new InstigationDepInfo(refFilterType, "RefFilterTypeDepInfo"));
            this._dependencyResolver.Add(new ParameterArraySupDepInfo(this.DataDictionary, DD.EvmBurstStateArray, "EvmBurstStateArrayDepInfo"));
            this._dependencyResolver.Add(new ParameterArraySupDepInfo(this.DataDictionary, DD.EvmUpperLimitArray, "EvmUpperLimitArrayDepInfo"));
            this._dependencyResolver.Add(new ParameterArraySupDepInfo(this.DataDictionary, DD.EvmLowerLimitArray, "EvmLowerLimitArrayDepInfo"));
            #endregion
            // Names of the rules handed to GeneralAbortAndRestartDepInfo. Entries are either type
            // names through typeof(...).Name or the exact strings given to InstigationDepInfo and
            // ParameterArraySupDepInfo above.
            string[] preDepNameList = new string[]
                                          {
                                              typeof(TriggerRestartDepInfo).Name,
                                              typeof(IfGainAutoManDepInfo).Name,
                                              typeof(IfGainStateDepInfo).Name,
                                              typeof(InternalPreampOnOffDepInfo).Name,
                                              typeof(InternalPreampBandDepInfo).Name,
                                              "PreselAdjustDepInfo",
                                              typeof(RefOscDepInfo).Name,
                                              typeof(ExtFreqRefDepInfo).Name,
                                              typeof(ExtGainPreampDepInfo).Name,
                                              typeof(MeasMethodDepInfo).Name,
                                              typeof(TxOutputOffsetLimitArrayDepInfo).Name,
                                              typeof(RadioStdDepInfo).Name,
                                              typeof(BurstsNumDepInfo).Name,
                                              "BurstTypeDepInfo",
                                              "CaptureOffsetDepInfo",
                                              "BurstCenterFreqArrayDepInfo",
                                              "BurstAttenuationArrayDepInfo",
                                              "BurstPrefixArrayDepInfo",
                                              "BurstLengthArrayDepInfo",
                                              "BurstSuffixArrayDepInfo",
                                              typeof(TxPowerStopBurstDepInfo).Name,
                                              typeof(TxPowerStartBurstDepInfo).Name,
                                              typeof(TOSpecStopBurstDepInfo).Name,
                                              typeof(TOSpecStartBurstDepInfo).Name,
                                              typeof(ModStartBurstDepInfo).Name,
                                              typeof(ModStopBurstDepInfo).Name,
                                              typeof(ModBurstStateDepInfo).Name,
                                              "TxOutputLimitStateDepInfo",
                                              "TxPowerAverageStateDepInfo",
                                              "FartherOffsetEnableDepInfo",
                                              "MeasIntervalDepInfo",
                                              "MeasOffsetDepInfo",
                                              "MaxResultLengthDepInfo",
                                              "ResultLengthInDepInfo",
                                              "TrkPhaseDepInfo",
                                              "ResultLengthInAutoDepInfo",
                                              "MirrorFreqDepInfo",
                                              "ModFormatDepInfo",
                                              "SubCarrierSelIDepnfo",
                                              "SubCarrierNumDepInfo",
                                              "SymbolTimeAdjustDepInfo",
                                              "TrkAmplitudeDepInfo",
                                              "TrkTimingDepInfo",
                                              "EqTrainingDepInfo",
                                              "ChipRateDepInfo",
                                              "ClockAdjustDepInfo",
                                              "DescrambleDepInfo",
                                              "EqFilterDepInfo",
                                              "EqFiltLenDepInfo",
                                              "EqFilterAlphaDepInfo",
                                              "MeasFilterTypeDepInfo",
                                              "RefFilterTypeDepInfo",
                                              "EvmBurstStateArrayDepInfo",
                                              "EvmUpperLimitArrayDepInfo",
                                              "EvmLowerLimitArrayDepInfo"
                                          };
            // The WLAN mode factory's setup rule names are appended after the measurement's own
            // list.
            string[] setDepNameList = WlanModeParamFactory.WlanModeSetupRestartDepInfoNameList;
            string[] gadrDepInfoName = DepInfoUtility.ConcatStringArrays(new string[][] {preDepNameList, setDepNameList});

            // Added last before Init, so every rule it names is already registered.
            this._dependencyResolver.Add(new GeneralAbortAndRestartDepInfo(this, gadrDepInfoName));
            this._dependencyResolver.Init();
        }

        /// <summary>
        /// Initialize single SAM Events
        /// </summary>
        private void InitializeEvents()
        {
            // General call backs
            EventHandler doAbortAndRestart = new EventHandler(this.DoAbortAndRestart);
            // A change to the diagnostic acquisition parameters aborts and restarts through
            // DoAbortAndRestart.
            this.m_diagAcqParamsEvents.UpdateDiagAcqData += doAbortAndRestart;
            ((IDataObject)m_viewSwitch).ValueChanged += new EventHandler(ViewSwitch_ValueChanged);
            // The DataTouched hook goes to OptAttenMinClip_DataTouched, which forces auto
            // attenuation and a restart.
            if (this.m_optAttenMinClip != null)
            {
                ((IDataObject)this.m_optAttenMinClip).DataTouched += new EventHandler(this.OptAttenMinClip_DataTouched);
            }

            // Frequency change subscriptions cover the centre frequency and the information
            // bandwidth.
            this.SubscribeToFrequencyChangeEvents(this.m_centerFreq, this.m_infoBw);
        }

        /// <summary>
        /// Requests a recalculation from the existing data. It does nothing while aborted or while
        /// the dirty marker is set, which happens from AbortAndRestart until ExitProcessResults.
        /// </summary>
        internal void ReprocessCalc()
        {
            if (this.m_isAborted || ((IParameter<bool>)this._dirtyMarker).Value)
            {
                return;
            }

            SignalMeasControlEv(MeasControlEv.ReCalculate);
        }

        private void OptAttenMinClip_DataTouched(object sender, EventArgs e)
        {
            ((IParameter<bool>)this.m_enforceAutoAtten).Value = true;
            AbortAndRestart(true);
        }

        private void ViewSwitch_ValueChanged(object sender, EventArgs e)
        {
            // A measurement view change only raises the update flag; no data is reprocessed.
            this.SetStatusForUpdate();
        }

        public void FirePresetMask()
        {
        }

        /// <summary>
        /// Initialize the serializer 
        /// </summary>
        private void InitializeMeasResultSerializer()
        {
            // Keys whose values are saved with the measurement results: instrument setup such as
            // frequency, attenuation, preamp, trigger and IF gain, plus the burst enable states
            // and the farther offset setting. Most are literal strings, so they must match the
            // dictionary key names exactly.
            string[] measResultDataKeyList =
                new string[]   
                {  
                    DD.CenterFrequency,
                    DD.RadioDevice,
                    "TotalAtten",
                    "Electrical Atten Bypass",
                    "Electrical Atten",
                    "Electrical Atten Auto",
                    "Electrical Atten State",
                    "Mechanical Atten",
                    "Mechanical Atten Auto",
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
                    "IFGain",
                    "IFGainAuto",
                    "TxPowerAverageState",
                    "TxPowerStartBurst",
                    "TxPowerStopBurst",
                    "TxOutputLimitState",
                    "TxOutputBurstStateArray",
                    "FartherOffsetEnable",
                    "EvmBurstStateArray"
                };
            // The serializer shares SyncRoot with OnProcessResults and is registered under
            // MeasurementResults.
            CWlanMeasResultSerializer measResultSerializer =
                new CWlanMeasResultSerializer(this.SyncRoot, measResultDataKeyList, this.DataDictionary, this.ParentApplication.ApplicationInfo.ScpiName, "CWLan");
            base.DataSerializers.Add(DataContainerType.MeasurementResults, measResultSerializer);
        }

        /// <summary>
        /// Adds SCPI nodes required, including a path to the command object and the command object
        /// </summary>
        /// <param name="theTree">SCPI Tree</param>
        public override void AddScpi(ScpiTree theTree)
        {
            // Base commands are added first. The CWLan nodes below are found or created under
            // [:SENSe] and CALCulate by name.
            base.AddScpi(theTree);

            ScpiNode senseNode = ApplicationBase.FindOrCreateScpiNode(theTree.Root, "[:SENSe]");
            ScpiNode cwlanNode = ApplicationBase.FindOrCreateScpiNode(senseNode, "CWLan");
            ScpiNode captureNode = ApplicationBase.FindOrCreateScpiNode(cwlanNode, "CAPTure");
            ScpiNode burstNode = ApplicationBase.FindOrCreateScpiNode(captureNode, "BURSt");
            ScpiNode gateNode = ApplicationBase.FindOrCreateScpiNode(burstNode, "GATE");

            // Each leaf is built by a helper that also registers the same command with the
            // SAMManager under a display name. These helpers need m_manager, and the time and
            // absolute amplitude helpers also need a first array element to copy limits from.
            ScpiNode gateSourceNode = CreateGateSourceScpiNode("SOURce", DD.BurstGateSourceArray,
                    "[:SENSe]:CWLan:CAPTure:BURSt:GATe:SOURce", "Gate Source");
            gateNode.AddChild(gateSourceNode);

            // Burst centre frequencies are bounded by the platform database's FreqMin and FreqMax.
            ScpiNode freqArrayNode = CreateFreqArrayScpiNode("FREQuency", DD.BurstCenterFreqArray,
                    "[:SENSe]:CWLan:CAPTure:BURSt:FREQuency", "Burst Frequency");
            burstNode.AddChild(freqArrayNode);

            ScpiNode attenArrayNode = CreateRelAmpArrayScpiNode("ATTenuation", DD.BurstAttenuationArray,
                    "[:SENSe]:CWLan:CAPTure:BURSt:ATTenuation", "Burst Attenuation");
            burstNode.AddChild(attenArrayNode);

            ScpiNode prefixArrayNode = CreateTimeArrayScpiNode("PREFix", DD.BurstPrefixArray,
                    "[:SENSe]:CWLan:CAPTure:BURSt:PREFix", "Burst Prefix");
            burstNode.AddChild(prefixArrayNode);

            // The burst length node uses the mnemonic LOAD.
            ScpiNode burstLengthArrayNode = CreateTimeArrayScpiNode("LOAD", DD.BurstLengthArray,
                    "[:SENSe]:CWLan:CAPTure:BURSt:LOAD", "Burst Length");
            burstNode.AddChild(burstLengthArrayNode);

            ScpiNode suffixArrayNode = CreateTimeArrayScpiNode("SUFFix", DD.BurstSuffixArray,
                    "[:SENSe]:CWLan:CAPTure:BURSt:SUFFix", "Burst Suffix");
            burstNode.AddChild(suffixArrayNode);

            // Calculate/CWlan 
            ScpiNode calcNode = ApplicationBase.FindOrCreateScpiNode(theTree.Root, "CALCulate");
            ScpiNode cwlanNode2 = ApplicationBase.FindOrCreateScpiNode(calcNode, "CWLan");
            ScpiNode evmNode = ApplicationBase.FindOrCreateScpiNode(cwlanNode2, "EVM");
            ScpiNode evmBurstNode = ApplicationBase.FindOrCreateScpiNode(evmNode, "BURSt");
            ScpiNode thresholdNode = ApplicationBase.FindOrCreateScpiNode(evmBurstNode, "THReshold");

            // The upper and lower EVM thresholds use the absolute amplitude helper, which copies
            // display limits from element 0 of each array.
            ScpiNode upperLimitArrayNode = CreateAbsAmpArrayScpiNode("UPPer", DD.EvmUpperLimitArray,
                    ":CALCulate:CWLan:EVM:BURSt:THReshold:UPPer", "EVM Threshold Upper");
            thresholdNode.AddChild(upperLimitArrayNode);

            ScpiNode lowerLimitArrayNode = CreateAbsAmpArrayScpiNode("LOWer", DD.EvmLowerLimitArray,
                    ":CALCulate:CWLan:EVM:BURSt:THReshold:LOWer", "EVM Threshold Lower");
            thresholdNode.AddChild(lowerLimitArrayNode);

            // CALCulate and CWLan are looked up again by name before the TOSPectrum branch is
            // added.
            ScpiNode calcNode1 = ApplicationBase.FindOrCreateScpiNode(theTree.Root, "CALCulate");
            ScpiNode cwlanNode1 = ApplicationBase.FindOrCreateScpiNode(calcNode1, "CWLan");
            ScpiNode specNode = ApplicationBase.FindOrCreateScpiNode(cwlanNode1, "TOSPectrum");
            ScpiNode limitNode = ApplicationBase.FindOrCreateScpiNode(specNode, "LIMit");
            ScpiNode dataNode = CreateRelAmpArrayScpiNode("DATA", DD.TxOutputOffsetLimitArray,
                    ":CALCulate:CWLan:TOSPectrum:LIMit:DATA", "TOSP Limit Level");
            limitNode.AddChild(dataNode);
        }

        /// <summary>
        /// The lookup strips the optional-part brackets, so "[:SENSe]" is searched as "SENSe",
        /// while a new node is added with the mnemonic as given. -1 means no numeric suffix. An
        /// existing node must agree: with -1 it must have no suffix, otherwise its suffix maximum
        /// must equal maxNumericSuffix, or ArgumentException is thrown.
        /// </summary>
        private ScpiNode FindOrCreateScpiNode(ScpiNode parentScpiNode, string mnemonic, int maxNumericSuffix)
        {
            // If this node does not exist, then create it
            ScpiNode foundNode = parentScpiNode.FindChild(mnemonic.Replace("[:", string.Empty).Replace("[", string.Empty).Replace("]", string.Empty));
            if (foundNode == null)
            {
                foundNode = parentScpiNode.AddChild(mnemonic, null);
                if (maxNumericSuffix != -1)
                {
                    foundNode.NumericSuffix = new NumericSuffixDataElement(maxNumericSuffix);
                }
            }
            else	// If it exists, check that the numeric suffix is correct
            {
                if (maxNumericSuffix == -1)
                {
                    if (foundNode.NumericSuffix != null)
                    {
                        throw new ArgumentException("Inconsistant numeric suffix.");
                    }
                }
                else
                {
                    if (maxNumericSuffix != foundNode.NumericSuffix.MaxValue)
                    {
                        throw new ArgumentException("Inconsistant numeric suffix.");
                    }
                }
            }
            return foundNode;
        }

        #region UI ScpiNode and ScpiAgent
        /// <summary>
        /// Bool list node bound to a boolean array in the dictionary. The one-element list {true}
        /// is the template shared by command and query, and queries take an empty list of query
        /// values.
        /// </summary>
        private ScpiNode CreateBoolArrayScpiNode(string nodeName, string nameString)
        {
            BooleanParameterArrayScpiDelegates internalScpiDelegates = new BooleanParameterArrayScpiDelegates(this.DataDictionary, nameString);
            ListDataElement queryListDataElement = new ListDataElement(new QueryParameterValue[] { });
            ListDataElement boolListDataElement = new ListDataElement(new bool[] { true });
            CommandUIAction commandUIAction = new CommandUIAction(internalScpiDelegates.CommandDelegate, null, new IScpiSetting[] { boolListDataElement });
            QueryUIAction queryUIAction = new QueryUIAction(internalScpiDelegates.QueryDelegate, boolListDataElement, new IScpiSetting[] { queryListDataElement });

            return this.CreateBoolScpiNode(nodeName, commandUIAction, queryUIAction, boolListDataElement);
        }

        /// <summary>
        /// Same as above, with the numeric suffix placed before the list so the delegates receive
        /// it as their first setting.
        /// </summary>
        private ScpiNode CreateBoolArrayScpiNode(string nodeName, string nameString, NumericSuffixDataElement numericSuffix)
        {
            BooleanParameterArrayScpiDelegatesWithNumericSuffix internalScpiDelegates = new BooleanParameterArrayScpiDelegatesWithNumericSuffix(this.DataDictionary, nameString);
            ListDataElement queryListDataElement = new ListDataElement(new QueryParameterValue[] { });
            ListDataElement boolListDataElement = new ListDataElement(new bool[] { true });
            CommandUIAction commandUIAction = new CommandUIAction(internalScpiDelegates.CommandDelegate, null, new IScpiSetting[] { numericSuffix, boolListDataElement });
            QueryUIAction queryUIAction = new QueryUIAction(internalScpiDelegates.QueryDelegate, boolListDataElement, new IScpiSetting[] { numericSuffix, queryListDataElement });

            return this.CreateBoolScpiNode(nodeName, commandUIAction, queryUIAction, boolListDataElement);
        }

        /// <summary>
        /// Wraps a list parameter whose elements are parsed and printed as booleans. ASCII lists
        /// are accepted, block input is refused, responses are ASCII, and the same list parameter
        /// serves both command and query.
        /// </summary>
        private ScpiNode CreateBoolScpiNode(string nodeName, CommandUIAction commandUIAction, QueryUIAction queryUIAction, ListDataElement dummyDataElement)
        {
            BooleanDataElement boolDataStore = new BooleanDataElement(true);
            BoolParameter boolParameter = new BoolParameter(boolDataStore);

            ListParameter listParameter = new ListParameter(dummyDataElement);
            listParameter.EnableAsciiListInput = true;
            listParameter.EnableBlockInput = false;
            listParameter.InputParameter = boolParameter;
            listParameter.OutputFormat = ListResponseFormat.Asci;
            listParameter.OutputParameter = boolParameter;

            ScpiCommand command = new ScpiCommand(new ScpiParameter[] { listParameter }, commandUIAction);
            ScpiQuery query = new ScpiQuery(null, queryUIAction, new ScpiParameter[] { listParameter });

            return new ScpiNode(nodeName, command, query);
        }

        /// <summary>
        /// Frequency array node whose delegates read and write the named array. It is also
        /// registered with the SAMManager with a FrequencyParameter for display and single-zero
        /// default lists. The bounds come from FreqMin and FreqMax in the platform database; a
        /// missing key makes the unboxing to double throw.
        /// </summary>
        private ScpiNode CreateFreqArrayScpiNode(string nodeName, string nameString, string scpiMnemonic, string viewName)
        {
            ParameterArrayScpiDelegates internalScpiDelegates = new ParameterArrayScpiDelegates(this.DataDictionary, nameString);
            Hashtable hTbl = this.DataDictionary[DataDictionaryKeyName.PlatformDatabase] as Hashtable;

            FrequencyParameter outputParm = new FrequencyParameter();
            this.m_manager.AddNonDataObjectScpi(viewName, scpiMnemonic, internalScpiDelegates.CommandDelegate, internalScpiDelegates.QueryDelegate,
                new object[] { new ListValue(new double[] { 0 }) }, new object[] { new ListValue(new double[] { 0 }) }, outputParm, null);

            return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(nodeName, ScpiNodeUtility.DataElementType.FrequencyParameter, 1E9,
                    (double)hTbl["FreqMin"], (double)hTbl["FreqMax"], null, internalScpiDelegates.CommandDelegate, internalScpiDelegates.QueryDelegate, null);
        }

        /// <summary>
        /// Same frequency node without SAMManager registration.
        /// </summary>
        private ScpiNode CreateFreqArrayScpiNode(string nodeName, string nameString)
        {
            ParameterArrayScpiDelegates internalScpiDelegates = new ParameterArrayScpiDelegates(this.DataDictionary, nameString);
            Hashtable hTbl = this.DataDictionary[DataDictionaryKeyName.PlatformDatabase] as Hashtable;

            return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(nodeName, ScpiNodeUtility.DataElementType.FrequencyParameter, 1E9,
                    (double)hTbl["FreqMin"], (double)hTbl["FreqMax"], null, internalScpiDelegates.CommandDelegate, internalScpiDelegates.QueryDelegate, null);
        }

        /// <summary>
        /// Frequency node with a numeric suffix; it uses the suffix-aware delegates and is not
        /// registered with the SAMManager.
        /// </summary>
        private ScpiNode CreateFreqArrayScpiNode(string nodeName, string nameString, NumericSuffixDataElement numericSuffix)
        {
            ParameterArrayScpiDelegatesWithNumericSuffix internalScpiDelegates = new ParameterArrayScpiDelegatesWithNumericSuffix(this.DataDictionary, nameString);
            Hashtable hTbl = this.DataDictionary[DataDictionaryKeyName.PlatformDatabase] as Hashtable;

            return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(nodeName, ScpiNodeUtility.DataElementType.FrequencyParameter, numericSuffix, 1E9,
                    (double)hTbl["FreqMin"], (double)hTbl["FreqMax"], null, internalScpiDelegates.CommandDelegate, internalScpiDelegates.QueryDelegate, null);
        }

        /// <summary>
        /// Relative amplitude arrays pass -200 and 200 in the same positions where the frequency
        /// helper passes FreqMin and FreqMax.
        /// </summary>
        private ScpiNode CreateRelAmpArrayScpiNode(string nodeName, string nameString)
        {
            ParameterArrayScpiDelegates internalScpiDelegates = new ParameterArrayScpiDelegates(this.DataDictionary, nameString);

            return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(nodeName, ScpiNodeUtility.DataElementType.RelativeAmplitudeParameter, 0, -200, 200, null,
                internalScpiDelegates.CommandDelegate, internalScpiDelegates.QueryDelegate, null);
        }

        /// <summary>
        /// Registered variant: a RelativeAmplitudeParameter is used for display in the SAMManager,
        /// with the same node bounds.
        /// </summary>
        private ScpiNode CreateRelAmpArrayScpiNode(string nodeName, string nameString, string scpiMnemonic, string viewName)
        {
            ParameterArrayScpiDelegates internalScpiDelegates = new ParameterArrayScpiDelegates(this.DataDictionary, nameString);

            RelativeAmplitudeParameter outputParm = new RelativeAmplitudeParameter();
            this.m_manager.AddNonDataObjectScpi(viewName, scpiMnemonic, internalScpiDelegates.CommandDelegate, internalScpiDelegates.QueryDelegate,
                new object[] { new ListValue(new double[] { 0 }) }, new object[] { new ListValue(new double[] { 0 }) }, outputParm, null);

            return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(nodeName, ScpiNodeUtility.DataElementType.RelativeAmplitudeParameter, 0, -200, 200, null,
                internalScpiDelegates.CommandDelegate, internalScpiDelegates.QueryDelegate, null);
        }

        private ScpiNode CreateRelAmpArrayScpiNode(string nodeName, string nameString, NumericSuffixDataElement numericSuffix)
        {
            ParameterArrayScpiDelegatesWithNumericSuffix internalScpiDelegates = new ParameterArrayScpiDelegatesWithNumericSuffix(this.DataDictionary, nameString);

            return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(nodeName, ScpiNodeUtility.DataElementType.RelativeAmplitudeParameter, numericSuffix, 0, -200, 200, null,
                internalScpiDelegates.CommandDelegate, internalScpiDelegates.QueryDelegate, null);
        }

        /// <summary>
        /// Absolute amplitude array node with the -200 and 200 bounds and no SAMManager
        /// registration.
        /// </summary>
        private ScpiNode CreateAbsAmpArrayScpiNode(string nodeName, string nameString)
        {
            ParameterArrayScpiDelegates internalScpiDelegates = new ParameterArrayScpiDelegates(this.DataDictionary, nameString);

            return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(nodeName, ScpiNodeUtility.DataElementType.AmplitudeParameter, 0, -200, 200, null,
                internalScpiDelegates.CommandDelegate, internalScpiDelegates.QueryDelegate, null);
        }

        /// <summary>
        /// Copies the range, accuracy, format and step providers from element 0 of the named array
        /// into the display parameter, so the array must have at least one element. The SCPI node
        /// itself still uses the fixed -200 and 200 bounds.
        /// </summary>
        private ScpiNode CreateAbsAmpArrayScpiNode(string nodeName, string nameString, string scpiMnemonic, string viewName)
        {
            ParameterArrayScpiDelegates internalScpiDelegates = new ParameterArrayScpiDelegates(this.DataDictionary, nameString);

            AmplitudeParameter outputParm = new AmplitudeParameter();
            IAmplitudeParameterArray stateArr = this.DataDictionary.SafeGet<IAmplitudeParameterArray>(nameString);
            outputParm.MaxValue = stateArr[0].MaxValue;
            outputParm.MinValue = stateArr[0].MinValue;
            outputParm.Accuracy = stateArr[0].Accuracy;
            outputParm.FormatString = stateArr[0].FormatString;
            outputParm.StepProvider = stateArr[0].StepProvider;
            outputParm.RpgProvider = stateArr[0].RpgProvider;
            this.m_manager.AddNonDataObjectScpi(viewName, scpiMnemonic, internalScpiDelegates.CommandDelegate, internalScpiDelegates.QueryDelegate,
                new object[] { new ListValue(new double[] { 0 }) }, new object[] { new ListValue(new double[] { 0 }) }, outputParm, null);

            return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(nodeName, ScpiNodeUtility.DataElementType.AmplitudeParameter, 0, -200, 200, null,
                internalScpiDelegates.CommandDelegate, internalScpiDelegates.QueryDelegate, null);
        }

        /// <summary>
        /// Gate source list node. Values are ListSweepGateSource, with None as both the template
        /// and the SAMManager default, and it uses the generic enum ParameterArrayScpiDelegate.
        /// </summary>
        private ScpiNode CreateGateSourceScpiNode(string nodeName, string nameString, string scpiStr, string titleStr)
        {
            ParameterArrayScpiDelegate<IEnumParameterArray> internalScpiDelegates = new ParameterArrayScpiDelegate<IEnumParameterArray>(this.DataDictionary, nameString);

            ListDataElement queryListDataElement = new ListDataElement(new QueryParameterValue[] { });
            ListDataElement enumValueArray = new ListDataElement(new ListSweepGateSource[] { ListSweepGateSource.None });

            CommandUIAction commandUIAction = new CommandUIAction(internalScpiDelegates.CommandDelegate, null, new IScpiSetting[] { enumValueArray });
            QueryUIAction queryUIAction = new QueryUIAction(internalScpiDelegates.QueryDelegate, enumValueArray, new IScpiSetting[] { queryListDataElement });
            EnumDataElement enumDataElement = new EnumDataElement(ListSweepGateSource.None);
            EnumParameter enumParameter = new EnumParameter(enumDataElement);

            IEnumParameter outputEnumParameter = new EnumParameter<ListSweepGateSource>(false, null);
            this.m_manager.AddNonDataObjectScpi(titleStr, scpiStr, internalScpiDelegates.CommandDelegate, internalScpiDelegates.QueryDelegate,
                new object[] { new ListValue(new ListSweepGateSource[] { ListSweepGateSource.None }) }, 
                new object[] { new ListValue(new ListSweepGateSource[] { ListSweepGateSource.None }) },
                outputEnumParameter, null);
                
            return this.CreateScpiNode(nodeName, enumParameter, commandUIAction, queryUIAction, enumValueArray);
        }

        /// <summary>
        /// Generic form of CreateBoolScpiNode for any element parameter: ASCII list input, no block
        /// input, ASCII output, one list parameter shared by command and query.
        /// </summary>
        private ScpiNode CreateScpiNode(string nodeName, ScpiParameter scpiParameter, CommandUIAction commandUIAction, QueryUIAction queryUIAction, ListDataElement dummyDataElement)
        {
            ListParameter listParameter = new ListParameter(dummyDataElement);
            listParameter.EnableAsciiListInput = true;
            listParameter.EnableBlockInput = false;
            listParameter.InputParameter = scpiParameter;
            listParameter.OutputFormat = ListResponseFormat.Asci;
            listParameter.OutputParameter = scpiParameter;

            ScpiCommand command = new ScpiCommand(new ScpiParameter[] { listParameter }, commandUIAction);
            ScpiQuery query = new ScpiQuery(null, queryUIAction, new ScpiParameter[] { listParameter });

            return new ScpiNode(nodeName, command, query);
        }

        /// <summary>
        /// Time arrays copy their display limits from element 0, like the absolute amplitude
        /// variant; the node passes -1 and 1 in the bound positions.
        /// </summary>
        private ScpiNode CreateTimeArrayScpiNode(string nodeName, string nameString, string scpiMnemonic, string viewName)
        {
            ParameterArrayScpiDelegates internalScpiDelegates = new ParameterArrayScpiDelegates(this.DataDictionary, nameString);

            TimeParameter outputParm = new TimeParameter();
            ITimeParameterArray stateArr = this.DataDictionary.SafeGet<ITimeParameterArray>(nameString);
            outputParm.MaxValue = stateArr[0].MaxValue;
            outputParm.MinValue = stateArr[0].MinValue;
            outputParm.Accuracy = stateArr[0].Accuracy;
            outputParm.FormatString = stateArr[0].FormatString;
            outputParm.StepProvider = stateArr[0].StepProvider;
            outputParm.RpgProvider = stateArr[0].RpgProvider;
            this.m_manager.AddNonDataObjectScpi(viewName, scpiMnemonic, internalScpiDelegates.CommandDelegate, internalScpiDelegates.QueryDelegate,
                new object[] { new ListValue(new double[] { 0 }) }, new object[] { new ListValue(new double[] { 0 }) }, outputParm, null);

            return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(nodeName, ScpiNodeUtility.DataElementType.TimeParameter, 0, -1, 1, null,
                internalScpiDelegates.CommandDelegate, internalScpiDelegates.QueryDelegate, null);
        }

        /// <summary>
        /// Time node without SAMManager registration or limit copying.
        /// </summary>
        private ScpiNode CreateTimeArrayScpiNode(string nodeName, string nameString)
        {
            ParameterArrayScpiDelegates internalScpiDelegates = new ParameterArrayScpiDelegates(this.DataDictionary, nameString);

            return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(nodeName, ScpiNodeUtility.DataElementType.TimeParameter, 0, -1, 1, null,
                internalScpiDelegates.CommandDelegate, internalScpiDelegates.QueryDelegate, null);
        }

        private ScpiNode CreateTimeArrayScpiNode(string nodeName, string nameString, NumericSuffixDataElement numericSuffix)
        {
            ParameterArrayScpiDelegatesWithNumericSuffix internalScpiDelegates = new ParameterArrayScpiDelegatesWithNumericSuffix(this.DataDictionary, nameString);

            return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(nodeName, ScpiNodeUtility.DataElementType.TimeParameter, numericSuffix, 0, -1, 1, null,
                internalScpiDelegates.CommandDelegate, internalScpiDelegates.QueryDelegate, null);
        }

        /// <summary>
        /// Enum array nodes use AbsRelAndOrType, with Relative as the template, and take the
        /// numeric suffix as their first setting.
        /// </summary>
        private ScpiNode CreateEnumArrayScpiNode(string nodeName, string nameString, NumericSuffixDataElement numericSuffix)
        {
            EnumParameterArrayScpiDelegatesWithNumericSuffix internalScpiDelegates = new EnumParameterArrayScpiDelegatesWithNumericSuffix(this.DataDictionary, nameString);

            ListDataElement queryListDataElement = new ListDataElement(new QueryParameterValue[] { });
            ListDataElement enumValueArray = new ListDataElement(new AbsRelAndOrType[] { AbsRelAndOrType.Relative });

            CommandUIAction commandUIAction = new CommandUIAction(internalScpiDelegates.CommandDelegate, null, new IScpiSetting[] { numericSuffix, enumValueArray });
            QueryUIAction queryUIAction = new QueryUIAction(internalScpiDelegates.QueryDelegate, enumValueArray, new IScpiSetting[] { numericSuffix, queryListDataElement });

            return this.CreateEnumScpiNode(nodeName, commandUIAction, queryUIAction, enumValueArray);
        }

        private ScpiNode CreateEnumScpiNode(string nodeName, CommandUIAction commandUIAction, QueryUIAction queryUIAction, ListDataElement dummyDataElement)
        {
            // The element parameter starts at Relative, matching the list template passed in.
            EnumDataElement enumDataElement = new EnumDataElement(AbsRelAndOrType.Relative);
            EnumParameter enumParameter = new EnumParameter(enumDataElement);

            ListParameter listParameter = new ListParameter(dummyDataElement);
            listParameter.EnableAsciiListInput = true;
            listParameter.EnableBlockInput = false;
            listParameter.InputParameter = enumParameter;
            listParameter.OutputFormat = ListResponseFormat.Asci;
            listParameter.OutputParameter = enumParameter;

            ScpiCommand command = new ScpiCommand(new ScpiParameter[] { listParameter }, commandUIAction);
            ScpiQuery query = new ScpiQuery(null, queryUIAction, new ScpiParameter[] { listParameter });

            return new ScpiNode(nodeName, command, query);
        }
        #endregion
        #region ISAMMeasurement members
        /// <summary>
        /// Initliazed SetupMechAndElecAtten, dataDic
        /// </summary>
        protected override void OnSetup()
        {
            // Clearing the abort flag first lets result processing run for this cycle.
            this.m_isAborted = false;
            // MAC parameters are pushed before the MAC is set up and previous results are cleared
            // afterwards, so the validity flags checked below are read after this Setup call.
            this.m_SetupMac.SetMacParametersOnSetup();
            this.m_macMeas.Setup();
            this.m_ResultsGenerator.ClearResults();
            if(this.m_macMeas.IsOptionInvalid)
            {
                m_messageService.PostErrorMsg(ScpiStatusNumber.INVALID_OPTION, "Option B25 is not available");
            }
            // Checks the first BurstCount bursts, so IsPowerInvalid and IsEvmInvalid must have at
            // least BurstCount entries. Messages use one-based burst numbers, so i = 0 is reported
            // as Burst 1; errors are posted, but setup is not stopped.
            for (int i = 0; i < this.DataDictionary.SafeGet<IIntParameter>("BurstCount").Value; i++)
            {
                if (this.m_macMeas.IsPowerInvalid[i])
                {
                    m_messageService.PostErrorMsg(ScpiStatusNumber.INVALID_OPTION, "Burst " + (i + 1) + " data length is not enough to do power measurement");
                }
                if (this.m_macMeas.IsEvmInvalid[i])
                {
                    m_messageService.PostErrorMsg(ScpiStatusNumber.INVALID_OPTION, "Burst " + (i + 1) + " data length is not enough to do EVM measurement");
                }
            }
            this.LogTimeToFile("OnSetup: ");
        }

        protected override void OnAcquisition()
        {
            this.LogTimeToFile("OnAcquisition Start: ");
            // Execute starts the MAC. Completion arrives through OnMacCompleted, which is
            // subscribed in PrepareResources.
            this.m_macMeas.Execute();
        }

        protected override void OnProcessResults()
        {
            this.LogTimeToFile("OnProcessResults Start: ");
            // An abort between acquisition and processing skips all result work, including auto
            // scaling and pass/fail.
            if (this.m_isAborted)
            {
                return;
            }

            // Everything below runs under m_lock, the same object exposed as SyncRoot and given to
            // the result serializer.
            lock (this.m_lock)
            {
                // Only a successful capture regenerates results and re-points the rows. Go runs
                // before UpdateSamManager, and the flag is cleared so a later pass without new
                // data skips both.
                if (this.m_didAcquisition)
                {
                    this.m_ResultsGenerator.Go();
                    this.UpdateSamManager();
                    this.m_didAcquisition = false;
                }
                // Auto scaling and the pass/fail test run even without new data, so a later pass
                // re-evaluates the last results.
                if (((IParameter<bool>)this.m_autoScaling).Value)
                {
                    this.AutoScaling();
                }
                this.m_ResultsGenerator.PassFailTest();
            }
        }

        protected override void ExitProcessResults()
        {
            ((IParameter<bool>)base._dirtyMarker).Value = false;
            // Clearing the dirty marker just above re-enables ReprocessCalc. The status flag tells
            // the next GetStatusForUpdate caller that results were refreshed.
            this.SetStatusForUpdate();
            this.LogTimeToFile("OnProcessResults Finish: ");
        }

        /// <summary>
        /// Answers MeasReadFetch list queries. Index 0 also copies the MAC's raw IQ data into
        /// element 0 of the float trace array through the preallocated m_IQRawDataTrace_Copy
        /// buffer. The result is the double trace at that index, or a one-element list holding 0.0
        /// when that trace is null or empty.
        /// </summary>
        private ListValue UpdateMeasReadFetchData(int index)
        {
            if (index == 0)
            {
                this.m_traceArrayFloat[0].Value = ListValueUtil.CopyAndGetSAListValue(this.m_macMeas.IqRawDataAllVr, this.m_IQRawDataTrace_Copy);
            }
            // The cast to ListValue requires the stored value to be one, and index must lie within
            // the trace array.
            if (this.m_traceArray[index].Value != null && ((ListValue)this.m_traceArray[index].Value).Length != 0)
            {
                return this.m_traceArray[index].Value;
            }
            else
            {
                return new ListValue(0.0);
            }
        }

        /// <summary>
        /// Wraps IqAcqDataDouble in an SAListValue, or returns a single 0.0 when it is null.
        /// </summary>
        private ListValue CopyFloatToDoubleArray()
        {
            if (this.m_macMeas.IqAcqDataDouble == null)
            {
                return new ListValue(0.0);
            }
            else
            {
                return new SAListValue(this.m_macMeas.IqAcqDataDouble);
            }
        }
        
        /// <summary>
        /// Creates the MAC measurement engines and the setup and result helpers
        /// </summary>
        /// <param name="appName">main code name</param>
        public void ConstructRelationWithMac(string appName)
        {
            MacFactory xsaMeasFact = MacMetaFactory.Create();

            IPhysicsRequestFactories factories = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            // The cast to CombinedWlan throws if the factory returns another type.
            this.m_macMeas = (CombinedWlan)xsaMeasFact.CreateMeasurement("BriroDor.MAC.CombinedWlan", appName, "MeasScience");
            this.m_macMeas.AddParentArrayManagerObserver(this.ArrayManagerObserver);
            // The sync engine is given the physics host name. A null result is allowed and handled
            // below.
            this.m_commonIQAcq = (IMacSyncEngine)xsaMeasFact.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience", new object[] { factories.HostName });
             
            if (this.m_commonIQAcq != null)
            {
                // The auto attenuator and the array manager observer are set up only for a real
                // sync engine.
                this.m_autoAttenMop = new AutoAttenuator(this.m_commonIQAcq, this.DataDictionary);
                this.m_isAutoAttenEquipped = true;
                this.m_commonIQAcq.AddParentArrayManagerObserver(this.ArrayManagerObserver);
            }
            else
            {
                this.m_isAutoAttenEquipped = false;
            }

            // The MAC gets its server location and Bebop service before Initialize(null).
            this.m_macMeas.PhysicsServerLocation = factories.HostName;
            this.m_macMeas.BebopServer = InstrumentServiceProvider.GetService<IBebopServer>();
            this.m_macMeas.Initialize(null);

            // SetupMac receives m_autoAttenMop, which is still null when there is no sync engine.
            m_SetupMac = new SetupMac(m_macMeas, m_commonIQAcq, m_autoAttenMop, this.DataDictionary, this.m_platformDB);
            // ResultsGenerator shares the status bits manager and the double and float array
            // managers with this measurement.
            m_ResultsGenerator = new ResultsGenerator(m_macMeas, this.DataDictionary, this._statusBitsManager,
                this.GetArrayManagerMeas<double>(), this.GetArrayManagerMeas<float>());
        }

        private void OnMacCompleted(object sender, EventArgs args)
        {
            // Status bits from the MAC are published first, whether or not the capture succeeded.
            this._statusBitsManager.SetStatusBits(this.m_macMeas.StatusBits);
            if (this.m_macMeas.CaptureSuccess)
            {
                this.m_didAcquisition = true;
            }
            else
            {
                // no new data for pass fail test
                this.m_didAcquisition = false;
            }
            // DataReady is signalled even when the capture failed, so OnProcessResults still runs
            // auto scaling and pass/fail on the previous results.
            this.SignalMeasControlEv(MeasControlEv.DataReady);
            this.LogTimeToFile("Mac Finish: ");
        }

        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            // Both flags are cleared before the MAC is told to abort, so OnProcessResults returns
            // early afterwards.
            this.m_isAborted = true;
            this.m_didAcquisition = false;
            this.m_macMeas.Abort();
        }
        #endregion

        #region Helper function
        /// <summary>
        /// Restarting mesurement when diagnostic acquisition parameters changed
        /// </summary>
        /// <param name="sender">parameter sender</param>
        /// <param name="e"> empty eventargs</param>
        private void DoAbortAndRestart(object sender, EventArgs e)
        {
            // Calls the base overload without a force argument.
            this.AbortAndRestart();
        }

        /// <summary>
        /// overridden
        /// </summary>
        /// <param name="forceRestart"> </param>
        public override void AbortAndRestart(bool forceRestart)
        {
            ((IParameter<bool>)this._dirtyMarker).Value = true;
            // The dirty marker is set before the base restart, so ReprocessCalc ignores requests
            // until ExitProcessResults clears it.
            base.AbortAndRestart(forceRestart);
        }

        protected override void OnPresetting(object sender, EventArgs e)
        {
            base.OnPresetting(sender, e);

            IBooleanParameter unitOn = this.DataDictionary.SafeGet<IBooleanParameter>(DD.ElectricalAttenuationState);
            // The electrical attenuator state is made enabled again after every preset.
            unitOn.Enabled = true;
            IIntParameter measIntervalSymbol = this.DataDictionary.SafeGet<IIntParameter>(DD.MeasInterval);
            IIntParameter measOffsetSymbol = this.DataDictionary.SafeGet<IIntParameter>(DD.MeasOffset);
            IIntParameter resultLengthSymbol = this.DataDictionary.SafeGet<IIntParameter>(DD.ResultLengthIn);
            IIntParameter resultMaxLengthSymbol = this.DataDictionary.SafeGet<IIntParameter>(DD.MaxResultLength);

            // Measurement interval, result length and maximum result length default to 60 symbols
            // and the offset to 0. Setting Value to DefaultValue applies them at once.
            measIntervalSymbol.FormattedValueSuffix = "symbols";
            measIntervalSymbol.DefaultValue = 60;
            measIntervalSymbol.Value = measIntervalSymbol.DefaultValue;

            measOffsetSymbol.FormattedValueSuffix = "symbols";
            measOffsetSymbol.DefaultValue = 0;
            measOffsetSymbol.Value = measOffsetSymbol.DefaultValue;

            resultLengthSymbol.FormattedValueSuffix = "symbols";
            resultLengthSymbol.DefaultValue = 60;
            resultLengthSymbol.Value = resultLengthSymbol.DefaultValue;

            resultMaxLengthSymbol.FormattedValueSuffix = "symbols";
            resultMaxLengthSymbol.DefaultValue = 60;
            resultMaxLengthSymbol.Value = resultMaxLengthSymbol.DefaultValue;
        }

        public override void PrepareResources()
        {
            base.PrepareResources();
            // Reserves 8,000,000 floats on each prepare. Resize(0) at the end sets the length back
            // to zero, so UpdateMeasReadFetchData starts from an empty copy.
            this.AllocSegment<float>(this.m_IQRawDataTrace_Copy, 8000000);
            // Subscribing here pairs with the unsubscribe in ReleaseResources; calling
            // PrepareResources twice without a release adds the handler twice.
            this.m_macMeas.Completed += new EventHandler(this.OnMacCompleted);
            this.m_macMeas.Enabled = true;
        
            // The results generator is prepared after the MAC is enabled.
            this.m_ResultsGenerator.PrepareResources();
            this.m_IQRawDataTrace_Copy.Resize(0);
        }

        public override void ReleaseResources()
        {
            // Teardown starts with the results generator and the copy buffer, then disables the
            // MAC and detaches its handler.
            this.m_ResultsGenerator.ReleaseResources();
            this.m_IQRawDataTrace_Copy.Resize(0);

            this.m_macMeas.Enabled = false;
            // Removing with a new delegate instance works because delegates compare equal by
            // target and method.
            this.m_macMeas.Completed -= new EventHandler(this.OnMacCompleted);
            this._triggerParamEvents.PrepareResources();
            base.ReleaseResources();
        }

        public void SetStatusForUpdate()
        {
            // Raised on view switches and after each result pass.
            this.m_statusForUpdate = true;
        }

        public bool GetStatusForUpdate()
        {
            // Read-and-clear: returns true once after SetStatusForUpdate, then false until the
            // flag is set again.
            bool tempStatus = this.m_statusForUpdate;
            this.m_statusForUpdate = false;
            return tempStatus;
        }

        private void LogTimeToFile(string title)
        {
        }
        #region AutoScaling

        private void AutoScaling()
        {
            // Finds the envelope's highest and lowest values. On an empty trace they stay
            // double.MinValue and double.MaxValue; the guard below still passes, both loops do
            // nothing, and the result is 10 per division with a top value of 0, unless the
            // division maximum is below 10.
            double peak = double.MinValue, negativePeak = double.MaxValue;

            peak = Math.Max(peak, this.FindPeak(this.m_rfEnvelopeTrace.Value));
            negativePeak = Math.Min(negativePeak, this.FindNegativePeak(this.m_rfEnvelopeTrace.Value));

            double yScalePerDiv = 10.0;
            double yPeakValue = 0.0;

            if (peak != double.MaxValue && negativePeak != double.MinValue && !double.IsInfinity(peak) &&
                !double.IsNegativeInfinity(negativePeak))
            {
                // Widens the division in steps of 5 until nine divisions cover the span. For
                // example, a peak of 20 and a low of -100 give a span of 120: 10 per division
                // covers 90 and 15 covers 135, so 15 is chosen.
                while ((peak - negativePeak) > (yScalePerDiv * 9) && yScalePerDiv < this.m_YScaleDiv.MaxValue)
                {
                    yScalePerDiv += 5;
                }

                // The loop can step past the maximum, for example from 45 to 50 when the maximum
                // is 48, so the value is clamped back.
                if (yScalePerDiv > this.m_YScaleDiv.MaxValue)
                {
                    yScalePerDiv = this.m_YScaleDiv.MaxValue;
                }

                // Starting from 0, the top value is lowered one division at a time while ten
                // divisions below it still lie above the low point, then raised until it reaches
                // the peak. With 15 per division and the example above, 0 - 150 is not above -100,
                // so 0 rises to 15 and then 30.
                while (yPeakValue - yScalePerDiv * 10 > negativePeak)
                {
                    yPeakValue -= yScalePerDiv;
                }

                while (yPeakValue < peak)
                {
                    yPeakValue += yScalePerDiv;
                }
            }

            // The reference level depends on the reference position: BottomLine takes the top
            // value itself, Middle is five divisions lower and TopLine ten. In the example, Middle
            // gives 30 - 75 = -45; any other position leaves the level unchanged.
            this.m_YScaleDiv.Value = yScalePerDiv;
            switch ((BriroDor.Types.YRefPosition)this.m_YScaleRefPos.Value)
            {
                case BriroDor.Types.YRefPosition.BottomLine:
                    this.m_YScaleRefLevel.Value = yPeakValue;
                    break;
                case BriroDor.Types.YRefPosition.Middle:
                    this.m_YScaleRefLevel.Value = yPeakValue - yScalePerDiv * 5;
                    break;
                case BriroDor.Types.YRefPosition.TopLine:
                    this.m_YScaleRefLevel.Value = yPeakValue - yScalePerDiv * 10;
                    break;
            }

        }

        private double FindPeak(ListValue trace)
        {
            double peak = double.MinValue;

            foreach (ValueType y in trace)
            {
                if (Convert.ToDouble(y) > peak)
                {
                    peak = Convert.ToDouble(y);
                }
            }
            return peak;
        }

        /// <summary>
        /// Mirror of FindPeak; an empty trace returns double.MaxValue.
        /// </summary>
        private double FindNegativePeak(ListValue trace)
        {
            double negativePeak = double.MaxValue;

            foreach (ValueType ndouble in trace)
            {
                if (Convert.ToDouble(ndouble) < negativePeak)
                {
                    negativePeak = Convert.ToDouble(ndouble);
                }
            }
            return negativePeak;
        }

        delegate void ImmediateActionCallBack();
        #endregion
        /// <summary>
        /// An empty path is replaced by a fixed default directory before the MAC writes its
        /// parameters; a null path is passed on unchanged.
        /// </summary>
        private void StoreBebopParams(string filePath)
        {
            if (filePath == string.Empty)
            {
                filePath = "C:\\temp";
            }
            this.m_macMeas.StoreBebopParams(filePath);
        }

        /// <summary>
        /// Same fallback as StoreBebopParams, used for the MAC's outputs.
        /// </summary>
        public void StoreBebopOutputs(string filePath)
        {
            if (filePath == string.Empty)
            {
                filePath = "C:\\temp";
            }
            this.m_macMeas.StoreBebopOutputs(filePath);
        }
        
        #endregion
        
    }
}
