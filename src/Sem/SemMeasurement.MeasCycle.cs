/*
 * Runs the measurement cycle of the SEMask measurement on top of a MAC measurement engine.
 * ConstructRelationWithMac creates the engine and its IQ and sweep sync engines, registers the
 * event handlers and builds the setup assistant, so it must run before OnSetup, OnAcquisition or
 * any result handler uses m_MacMeas or m_setupAssistant. OnSetup resets the state flags, runs
 * auto-ranging, runs the assistant under DataObject.SyncRoot and calls Setup on the engine, and
 * OnAcquisition calls Execute. The engine's events feed the zero-span, sync and partial traces,
 * while OnProcessResults publishes traces, metrics and pass/fail under SyncRoot.
 * OnMeasInvalidProcessResults fills the same outputs with placeholder values, and
 * UpdateMeasReadFetchData serves SCPI queries by index from that stored state.
 */
using System;
using System.Threading.Tasks;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Graph;
using BriroDor.Graph.DrawEngine;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Physics;
using BriroDor.SmiTools;
using BriroDor.StateMachine;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Vsa.Interfaces;
using Agilent.TMFramework.InstrumentIO;
using Agilent.TMFrameworkInternal.InstrumentIO;
using DataHandler = BriroDor.Data.DataHandler;
using MacFactory = BriroDor.MAC.MacFactory;
using MacMetaFactory = BriroDor.MAC.MacMetaFactory;
using Sem = BriroDor.MAC.Sem;
using IService = BriroDor.Application.IService;
using SmiLoggingUtilities = Agilent.TMFrameworkInternal.DataAnalysis.SmiLoggingUtilities;
using System.Linq;

using BriroDor.MAC.PhysicsEnums;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
namespace BriroDor.Measurements.Sem
{
    public partial class SemMeasurement : MeasurementBase
    {
        public MeasMode MeasurementMode
        {
            get { return _measMode; }
        }

        public IEnumParameter RadioStandardType
        {
            get { return m_radioStandard; }
        }

        public ZeroSpanTraceHolder ZeroSpanTrace
        {
            get { return m_zeroSpanTraceHolder; }
        }

        public DeltaTraceHolder ResultTraceHolder
        {
            get { return m_resultTraceHolders; }
        }

        public MarkerDataHandlerSpectrum MarkerDataHandler
        {
            get { return m_markerDataHandler; }
        }

        /// <summary>
        /// Looks the parameter up by its "Center Frequency" key on every get instead of caching it;
        /// being virtual, a derived measurement can return a different parameter.
        /// </summary>
        protected virtual IFrequencyParameter CenterFrequencyDataObject
        {
            get
            {
                return DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            }
        }

        #region Parameters

        public IBooleanParameter LimitLine
        {
            get { return m_LimitLine; }
            set { m_LimitLine = value; }
        }

        public IEnumParameter OffsetSelection
        {
            get { return m_OffsetSelection; }
            set { m_OffsetSelection = value; }
        }

        

        public IEnumParameter ViewSelection
        {
            get { return m_ViewSelection; }
            set { m_ViewSelection = value; }
        }

        public IEnumParameter MeasType
        {
            get { return m_MeasType; }
            set { m_MeasType = value; }
        }

        public IBooleanParameter RrcFilter
        {
            get { return m_RrcFilter; }
            set { m_RrcFilter = value; }
        }

        public IDoubleParameter FilterAlpha
        {
            get { return m_FilterAlpha; }
            set { m_FilterAlpha = value; }
        }



        /// <summary>
        /// Reads and writes the same m_OffsetSelection field as OffsetSelection, so an assignment
        /// through either property changes both.
        /// </summary>
        public IEnumParameter OffsetSelectionData
        {
            get { return m_OffsetSelection; }
            set { m_OffsetSelection = value; }
        }

        /// <summary>
        /// Returns the NUM_OF_OFFSETS constant; the offset ratio and pass/fail loops in
        /// OnMeasInvalidProcessResults cover NUM_OF_OFFSETS * 2 + 2 entries derived from it.
        /// </summary>
        public int NumOfOffset
        {
            get { return NUM_OF_OFFSETS; }
        }

        

        public IRelativeAmplitudeParameter MechAttenuation
        {
            get { return m_MechAttenuation; }
            set { m_MechAttenuation = value; }
        }

        public IBooleanParameter MechAttenAuto
        {
            get { return m_MechAttenAuto; }
            set { m_MechAttenAuto = value; }
        }

        public IBooleanParameter ElecAttenOn
        {
            get { return m_ElecAttenOn; }
            set { m_ElecAttenOn = value; }
        }

        public IRelativeAmplitudeParameter ElecAttenuation
        {
            get { return m_ElecAttenuation; }
            set { m_ElecAttenuation = value; }
        }

        #endregion //Parameters

        public IBooleanParameter Gate
        {
            get
            {
                return m_GateState;
            }
            set
            {
                m_GateState = value;
            }
        }

        public IEnumParameter GateMethod
        {
            get { return m_GateMethod; }
            set { m_GateMethod = value; }
        }

        public IBooleanParameter GateView
        {
            get { return m_GateView; }
            set { m_GateView = value; }
        }

        public ITimeParameter GateViewSweepTime
        {
            get { return m_GateSweepTime; }
            set { m_GateSweepTime = value; }
        }

        public ITimeParameter GateDelay
        {
            get { return m_GateDelay; }
            set { m_GateDelay = value; }
        }

        public ITimeParameter GateLength
        {
            get { return m_GateLength; }
            set { m_GateLength = value; }
        }

        public IEnumParameter GateSource
        {
            get { return m_GateSource; }
            set { m_GateSource = value; }
        }

        public IEnumParameter GateControl
        {
            get { return m_GateControl; }
            set { m_GateControl = value; }
        }

        public IEnumParameter GatePolarity
        {
            get { return m_GatePolarity; }
            set { m_GatePolarity = value; }
        }

        public IEnumParameter ChannelDetector
        {
            get { return m_ChannelDetector; }
            set { m_ChannelDetector = value; }
        }

        public IEnumParameter OffsetDetector
        {
            get { return m_OffsetDetector; }
            set { m_OffsetDetector = value; }
        }

        public IBooleanParameter ChannelDetectorState
        {
            get { return m_ChannelDetectorState; }
            set { m_ChannelDetectorState = value; }
        }

        public IBooleanParameter OffsetDetectorState
        {
            get { return m_OffsetDetectorState; }
            set { m_OffsetDetectorState = value; }
        }

        /// <summary>
        /// Sets the MAC of the measurement by starting the measurement engine
        /// </summary>
        /// <param name="appName"></param>
        public virtual void ConstructRelationWithMac(string appName)
        {
            // The host name from this service is used twice: for both sync acquisition engines and
            // as the engine's PhysicsServerLocation further down.
            var svcPR = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();

            var macFactory = MacMetaFactory.Create();

            // The explicit cast throws InvalidCastException if the factory returns an object of
            // another type, so the measurement fails here rather than later.
            m_MacMeas = (BriroDor.MAC.Sem)macFactory.CreateMeasurement("BriroDor.MAC.Sem", appName, "MeasScience");

            m_MacMeas.AddParentArrayManagerObserver(ArrayManagerObserver);
            // Copied from the measurement configuration before Initialize is called below.
            m_MacMeas.SupportSteppedBucket = MeasConfig.SupportSteppedBuckets;

            // Both sync engines are optional: an explicit cast lets a null result through, and the
            // null checks below decide which helpers can be built.
            m_commonIQAcq = (IMacSyncEngine)macFactory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience", svcPR.HostName);
            m_commonSweepAcq = (IMacSyncEngine)macFactory.CreateSyncMeasurement("BriroDor.MAC.SASweepAcqHandler", appName, "MeasScience", svcPR.HostName);

            if (null != m_commonIQAcq)
            {
                m_commonIQAcq.AddParentArrayManagerObserver(ArrayManagerObserver);
            }

            // When the sweep engine exists, its presence decides which auto-ranging helpers are
            // built; when it is missing, auto attenuation is switched off through the data
            // dictionary key instead.
            if (m_commonSweepAcq != null)
            {
                m_commonSweepAcq.AddParentArrayManagerObserver(ArrayManagerObserver);

                // Each available auto-ranging helper is created: front-end gain, input power
                // ranging and attenuator; when none is available, auto attenuation
                // is reported as disabled.
                if (IoUtils.AutoFeGainAvailable())
                {
                    m_AutoFeGainMop = new AutoFeGain(m_commonSweepAcq, DataDictionary);
                }
                if (IoUtils.RFInputPowerRangingAvailable)
                {
                    // Unlike the other two helpers, power ranging is built on the IQ acquisition
                    // engine, even though it sits inside the sweep engine check.
                    m_AutoPowerRangingMop = new AutoPowerRanging(m_commonIQAcq, DataDictionary);
                    AssertUtil.DebugAssert("Unable to create m_AutoPowerRangingMop in ChpMeas.", m_AutoPowerRangingMop != null);
                }
                if (IoUtils.AttenIsAvailable)
                {
                    m_autoAttenMop = new AutoAttenuator(m_commonSweepAcq, DataDictionary);
                    AssertUtil.DebugAssert("Unable to create m_autoAttenMop in SemMeas.", m_autoAttenMop != null);
                }
                else if (!IoUtils.AutoFeGainAvailable() && !IoUtils.RFInputPowerRangingAvailable)
                {
                    m_isAutoAttenEnabled.Value = false;
                }
            }
            else
            {
                _dataDictionary.SafeGet<IBooleanParameter>("SEMask_IsAutoAttenEnabled").Value = false;
            }

            #region Assigment of attributes for diag ParamGroup
            // Fills the group assigned by CreateStandardParameterGroups, so the parameter groups
            // must exist before this method runs; DiagAcqParameterAssignOperation later reads this
            // group.
            m_DiagDataAcqParamGroup.PhysicsSourceLocationType = BriroDor.MAC.PhysicsEnums.LocationType.TcpIp;
            m_DiagDataAcqParamGroup.SignalInput = Types.SignalInput.Rf;
            m_DiagDataAcqParamGroup.SimulationType = BriroDor.MAC.PhysicsEnums.SimulationType.FileReplay;
            #endregion

            // The location and the platform database are set before Initialize so the engine has
            // them when it initializes.
            m_MacMeas.PhysicsServerLocation = svcPR.HostName;

            m_MacMeas.PlatformDatabase = _platformDatabase;

            m_MacMeas.Initialize(null);
            
            // Handlers are stored in fields, not passed as lambdas, so the same delegate instances
            // stay available to unsubscribe from the engine events.
            m_macCompletedEventHandler = EventHandlerFactory.Create(OnMacCompleted, true);
            m_partialSpectrumUpdateEventHandler = EventHandlerFactory.Create(PartialSpectrumUpdate, true);
            m_preExecuteCompletedEventHandler = EventHandlerFactory.Create(OnPreExecuteCompleted, true);
            m_zeroSpanCompletedEventHandler = EventHandlerFactory.Create(OnZeroSpanCompleted, true);
            
            // Completed drives OnMacCompleted, PartialUpdate drives the background trace refresh,
            // SyncTraceReady fills the sync trace and ZeroSpanTraceReady fills the zero-span
            // trace.
            m_MacMeas.Completed += m_macCompletedEventHandler;
            m_MacMeas.PartialUpdate += m_partialSpectrumUpdateEventHandler;
            m_MacMeas.SyncTraceReady += m_preExecuteCompletedEventHandler;
            m_MacMeas.ZeroSpanTraceReady += m_zeroSpanCompletedEventHandler;

            // Runs last because the assistant and the amplitude correction operations take
            // m_MacMeas and its handlers, which only exist after the engine has been created and
            // initialized.
            ConfigureSetupAssistant();
        }

        protected virtual void ConfigureSetupAssistant()
        {
            // Operations are added in a fixed order; those for amplitude correction, power ranging
            // and stepped buckets are added only when their condition holds when this method runs.
            m_setupAssistant = new SetupAssistant(this, m_MacMeas);
            m_setupAssistant.AddOperation(new SystemParameterAssignOperation());
            m_setupAssistant.AddOperation(new DiagAcqParameterAssignOperation(m_DiagDataAcqParamGroup));
            m_setupAssistant.AddOperation(new GateParameterAssignOperation());
            m_setupAssistant.AddOperation(new SemAssignOperation());

            //New Amp ECorrection or amplitude correction Operation has been turned on. Create an operation and assign parameters.
            if (AmplitudeCorrectionUtilities.IsAmplitudeCorrectionEnabled(MeasConfig) || MeasurementMode == m_ampcorEnabledMeasMode)
            {
                m_setupAssistant.AddOperation(new AmpcorAssignOperation(m_setupAssistant, m_MacMeas.AmpcorHandler));
            }

            //Old Amp Correction (MPAdapter). Create operation and assign paramters.
            if (AmplitudeCorrectionUtilities.IsMPAdapterAmplitudeCorrectionEnabled(MeasConfig) || MeasurementMode == m_ampcorEnabledMeasMode)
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

        protected override void OnSetup()
        {
            // Each flag is written only when it differs from its target: data not ready, no
            // partial update pending, Y reference update requested.
            if (m_isDataReady.Value)
                m_isDataReady.Value = false;

            if (m_partialUpdate.Value)
                m_partialUpdate.Value = false;

            if (!m_yRefUpdate.Value)
                m_yRefUpdate.Value = true;

            // Convert output power to allow calibrating actual power
            InputOutputUtility.SetOutputValues(_dataDictionary, m_MacMeas);

            // Auto-ranging runs only when the hardware allows the receiver frequency and power
            // range to be set.
            if (IoUtils.HwRxCFreqAndPwrRangeSettable())
            {
                // The front-end gain mode picks the path: Auto runs AutoAtten; any value other
                // than Auto or Off runs power ranging and front-end gain, each only if available;
                // Off runs neither.
                if ((ManualAutoOff)m_FeGainMode.Value == ManualAutoOff.Auto)
                {
                    //New auto atten. Run AutoAtten and compile into setup assistant.
                    AutoAtten();
                }
                else if ((ManualAutoOff)m_FeGainMode.Value != ManualAutoOff.Off)
                {
                    //Old Atten. Run AutoPowerRanging and AutoFeGain.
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

            // The lock keeps the assistant run and the engine parameter writes together, so the
            // data objects are not changed while they are copied into the engine.
            lock (DataObject.SyncRoot)
            {
                m_setupAssistant.Run();
                // Averaging state and count are copied into the engine on every setup rather than
                // through an assign operation.
                m_MacMeas.AverageState = m_semAverageState.Value;
                m_MacMeas.AverageCounter = m_semAverageCounter.Value;
                SetupZeroSpanEngine();
                ResetMacParametersOnSetup();
                CalcOffsetIntegBW();
                // The unseen trace stays off until OnPreExecuteCompleted receives a non-empty sync
                // trace.
                m_zeroSpanTraceHolder.EnableUnseenTrace = false;
                //We should only enable Ampcor measurement if amp correction is enabled. 
                //Otherwise, if we're in tune&Listen, we should disable Ampcor corrections since we may be in Ampcor Disabled
                //in another application.
                if (!AmplitudeCorrectionUtilities.IsAmplitudeCorrectionEnabled(MeasConfig)
                    && (MeasMode)m_measMode.Value != m_ampcorEnabledMeasMode)
                {
                    m_MacMeas.AmpcorHandler.ApplyCorrections = false;
                }
            }


            // Clears the local result region copy before the engine sets up, so stale start and
            // stop values are not shown during the new run.
            _resultRegionTraceCollection.SetStartStopNaN();
            // Called outside the lock, after every parameter has been pushed into the engine.
            m_MacMeas.Setup();
        }

        protected override void OnReady()
        {
            // Only when the average counter is zero, which marks a fresh start, is every SCPI
            // pass/fail entry cleared to 0; OnMeasInvalidProcessResults sets them to 1 instead.
            if (m_semAverageCounter.Value == 0)
            {
                if (m_PassFailSCPI != null)
                {
                    for (int index = 0; index < m_PassFailSCPI.Size; index++)
                    {
                        m_PassFailSCPI[index].Value = 0;
                    }
                }
            }
        }

        protected override void OnAcquisition()
        {
            // Starts the engine; results come back through the Completed, PartialUpdate,
            // SyncTraceReady and ZeroSpanTraceReady handlers subscribed in
            // ConstructRelationWithMac.
            m_MacMeas.Execute();
        }




        /// <summary>
        /// Update Pre-Execute (SyncTrace) Trace
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPreExecuteCompleted(object sender, EventArgs e)
        {
            // The engine's sync trace is copied into the reusable segment before it is published,
            // so later engine updates do not change the published value.
            m_zeroSpanSyncTrace.Value = ListValueUtil.CopyAndGetSAListValue(
                source:m_MacMeas.SyncTrace,
                dest:m_zeroSpanSyncTraceSegment);

            // A null or empty sync trace hides the unseen trace; any sample turns it on again.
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
        /// Update zero span trace
        /// </summary>
        /// <param name="source"></param>
        /// <param name="args"></param>
        private void OnZeroSpanCompleted(object source, EventArgs args)
        {
            // Both the data amount and the valid point count come from the engine's DataAmount, so
            // every received point counts as valid.
            m_zeroSpanTraceHolder.DataAmount = m_MacMeas.DataAmount;
            m_zeroSpanTraceHolder.NumberOfValidPoints = m_MacMeas.DataAmount;

            m_zeroSpanTrace.Value = ListValueUtil.CopyAndGetSAListValue(
                source: m_MacMeas.ZeroSpanTrace,
                dest: m_zeroSpanTraceSegment);

            // The sweep time is set after the trace value, so both describe the same acquisition.
            m_zeroSpanTraceHolder.SweepTime = m_MacMeas.ZeroSpanSweepTime;
        }

        protected override void OnProcessResults()
        {
            // The overload preview runs before the new status bits are stored, so it works with
            // the manager's state from before this result.
            InputOverloadMessageUtil.PreviewInputOverload(m_MacMeas.StatusBits,
                                                _statusBitsManager,
                                                m_messageService);

            _statusBitsManager.SetStatusBits(m_MacMeas.StatusBits);
            lock (SyncRoot)
            {
                // Inside the lock the order matters: traces first, then metrics from them, then
                // the hook that may reset limit masks, the reference check and finally pass/fail,
                // which uses the masks and metrics.
                UpdateTraces();

                UpdateMetrics();

                ResetLimitMaskBasedOnChannelPower();

                CheckRefPowerLevelForVideoApps();

                CheckPassFail();

                // Skipped when the key does not resolve to a boolean parameter. Example:
                // m_PassFailTotal true gives a fail flag of false.
                var climitsFail = this.DataDictionary["Calculate Climits Fail"] as IBooleanParameter;
                if (climitsFail != null)
                {
                    climitsFail.Value = !m_PassFailTotal.Value;
                }

                if (!m_isDataReady.Value)
                    m_isDataReady.Value = true;
            }
            //We create a copy to prevent MAT live CC from manipulating the data.
            _resultRegionTraceCollection.CopyTrace(m_MacMeas.ResultRegionTraceCollection) ;
           
        }

        /// <summary>
        /// Hook for derived measurements to reset the limit masks based on the channel power.
        /// </summary>
        protected virtual void ResetLimitMaskBasedOnChannelPower()
        {
            // Base implementation does nothing; a derived measurement overrides it and runs inside
            // the OnProcessResults lock.
            return;
        }

        protected override void OnMeasInvalidProcessResults()
        {
            lock (SyncRoot)
            {
                // The placeholder length is chosen in this order: segment 0, the holder's point
                // count if above zero, the displayed total trace, segments 1 to 3, then 1001.
                // Example: segment 0 null, zero holder points, no displayed trace, segment 1 of
                // 601 points gives 601.
                int length = 0;

                if (m_traceSegmentArray[0] != null)
                {
                    // get the previous length as a template since we do not have measurement result yet
                    length = m_traceSegmentArray[0].Length;
                }
                else
                {
                    if (m_resultTraceHolders.NumberOfPoints > 0)
                    {
                        //get the number of points from the grid view, since loading the measurement won't have any trace yet.
                        length = (int)m_resultTraceHolders.NumberOfPoints;
                    }
                    else if (m_ResultTraceArray[0].Value != null)
                    {
                        //If we have loaded a measurement, we can get the trace length from the displayed result.
                        length = m_ResultTraceArray[0].Value.Length;
                    }
                    else if (m_traceSegmentArray[1] != null)
                    {
                        length = m_traceSegmentArray[1].Length;
                    }
                    else if (m_traceSegmentArray[2] != null)
                    {
                        length = m_traceSegmentArray[2].Length;
                    }
                    else if (m_traceSegmentArray[3] != null)	
                    {	
                        length = m_traceSegmentArray[3].Length;	
                    }
                    else
                    {
                        // Fixed default used when no segment, holder or displayed trace gives a
                        // length.
                        length = 1001;
                    }
                }

                #region fill in First trace
                // A segment that has not been allocated yet is skipped; the other three segments
                // below are handled the same way.
                if (m_traceSegmentArray[0] != null)
                {
                    // Resized only when the length differs, so an existing segment of the right
                    // size is reused.
                    if (m_traceSegmentArray[0].Length != length)
                    {
                        m_traceSegmentArray[0].Resize(length);
                    }
                    // Set trace to -999 when measurement invalid.
                    ListValueUtil.Fill(m_traceSegmentArray[0], -999f); 
                }

                #endregion

                #region fill in Peak (2nd) trace
                if (m_traceSegmentArray[1] != null)
                {
                    if (m_traceSegmentArray[1].Length != length)
                    {
                        m_traceSegmentArray[1].Resize(length);
                    }
                    // The peak traces are filled with -40, not the -999 used for the first trace.
                    ListValueUtil.Fill(m_traceSegmentArray[1], -40f);   
                }
                #endregion

                #region fill in Positive Peak (3rd) trace
                if (m_traceSegmentArray[2] != null)
                {
                    if (m_traceSegmentArray[2].Length != length)
                    {
                        m_traceSegmentArray[2].Resize(length);
                    }
                    ListValueUtil.Fill(m_traceSegmentArray[2], -40f);   
                }
                #endregion

                #region fill in Negative Peak (4th) trace
                if (m_traceSegmentArray[3] != null)
                {
                    if (m_traceSegmentArray[3].Length != length)
                    {

                        m_traceSegmentArray[3].Resize(length);
                    }
                    ListValueUtil.Fill(m_traceSegmentArray[3], -40f);
                }
                #endregion

                // set trace value in data objects
                if (m_traceSegmentArray[0] != null)
                    m_ResultTraceArray[0].Value = ListValueUtil.GetSAListValue(m_traceSegmentArray[0]);
                if (m_traceSegmentArray[1] != null)
                    m_ResultTraceArray[1].Value = ListValueUtil.GetSAListValue(m_traceSegmentArray[1]);
                if (m_traceSegmentArray[2] != null)
                    m_ResultTraceArray[2].Value = ListValueUtil.GetSAListValue(m_traceSegmentArray[2]);
                if (m_traceSegmentArray[3] != null)
                    m_ResultTraceArray[3].Value = ListValueUtil.GetSAListValue(m_traceSegmentArray[3]);

                // update number of points in trace holders
                m_resultTraceHolders.NumberOfPoints = length;
                m_resultTraceHolders.ValidNumberOfPoints = length;

                // Only automatic references are reset. Each write to -999 is wrapped by raising
                // the matching PreventResolve flag and lowering it afterwards, so the value is
                // stored while that flag is set.
                if (m_ChanPwrRefAuto.Value)
                {
                    TpRefDepInfo.PreventResolve = true;
                    m_ChanPwrRef.Value = -999;
                    TpRefDepInfo.PreventResolve = false;

                    PsdRefDepInfo.PreventResolve = true;
                    m_ChanPSDRef.Value = -999;
                    PsdRefDepInfo.PreventResolve = false;

                    SpectrumPeakDepInfo.PreventResolve = true;
                    m_ChanPeakRef.Value = -999;
                    SpectrumPeakDepInfo.PreventResolve = false;
                }

                double invalid = -999;
                // The loop covers two entries per offset plus two more; with 5 offsets, for
                // example, it writes 12 entries in each of the three arrays.
                for (int index = 0; index < (NUM_OF_OFFSETS * 2 + 2); index++)
                {
                    m_OffsetMinMarginLevelRatio[index].Value = invalid;
                    m_OffsetIntegRatio[index].Value = invalid;
                    m_OffsetPSDRatio[index].Value = invalid;
                }

                // With the total set to fail and every SCPI entry set to 1, the Climits fail flag
                // below always becomes true on this path.
                m_PassFailTotal.Value = false;
                for (int index = 0; index < (NUM_OF_OFFSETS * 2 + 2); index++)
                {
                    m_PassFailStatus[index].Value = false;
                    m_PassFailSCPI[index].Value = 1;
                }

                var climitsFail = this.DataDictionary["Calculate Climits Fail"] as IBooleanParameter;
                if (climitsFail != null)
                {
                    climitsFail.Value = !m_PassFailTotal.Value;
                }

                // Data is marked ready even for an invalid result, so readers get the placeholder
                // values instead of waiting.
                if (!m_isDataReady.Value)
                    m_isDataReady.Value = true;
            }
            #region clean cached marker
                // Cleared outside the lock, which lets RecalcTrace refresh traces again.
                _dirtyMarker.Value = false;
            #endregion
            // The base class runs last, after every placeholder value has been written.
            base.OnMeasInvalidProcessResults();
        }

        /// <summary>
        /// Update the calculations on partial results from Pseudo-mac
        /// </summary>
        /// <param name="source"></param>
        /// <param name="args"></param>
        private void PartialSpectrumUpdate(object source, EventArgs args)
        {
            // The work runs on a thread pool task, so the engine's event returns at once; the
            // SyncRoot lock inside keeps it from interleaving with OnProcessResults and the SCPI
            // reader.
            Task.Factory.StartNew(()=>
            {
                lock (SyncRoot)
                {
                    m_semAveragePercentage.Value = m_MacMeas.AveragePercentage;

                    UpdateTraces();

                    m_partialUpdate.Value = true;

                    // The flag and timestamp are updated after the traces, so the display sees the
                    // new data when it notices the change.
                    UpdateDisplaySyncRootTimeStamp();
                }
            });
        }

        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            // Data ready is cleared before the engine is aborted, so no reader treats a
            // half-finished result as ready.
            m_isDataReady.Value = false;
            m_MacMeas.Abort();
        }

        /// <summary>
        ///	This function is used to refresh the amplitude correction for the entire trace
        ///	while trace is idle.
        /// </summary>
        internal void RecalcTrace()
        {
            // Refreshes only for the active measurement and only while no marker is dirty, using
            // the view's center frequency and span rather than the measurement settings.
            if (this.IsActive && !_dirtyMarker.Value)
            {
                UpdateTraces(DataDictionary.SafeGet<IFrequencyParameter>("ViewCenterFreq").Value,
                             DataDictionary.SafeGet<IFrequencyParameter>("ViewSpan").Value,
                             GetFrequencyOffset());
                m_partialUpdate.Value = true;
                UpdateDisplaySyncRootTimeStamp();
            }
        }


        private double CalcMarkerYValue(double markerX)
        {
            // Reads the local copy made at the end of OnProcessResults, not the engine's live
            // collection.
            return _resultRegionTraceCollection.CalcMarkerYValue(markerX);
        }

        /// <summary>
        /// Returns the correct query parameter. Only scpi results has to communicate 
        /// with presentation and can update the result data on request. For SEMask
        /// the results are stored in data objects.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        protected virtual ListValue UpdateMeasReadFetchData(int index)
        {
            // The lock makes every SCPI read see a consistent state relative to OnProcessResults
            // and the partial updates.
            lock (SyncRoot)
            {
                // Indexes 1 to 15 map to SCPI results; index 13 always returns NaN, traces 2 to 4
                // return a one-element 0.0 list before data exists, and any other index, including
                // 0, returns null.
                switch (index)
                {
                    case 1://"RESult1:SEMask:DATA",
                            // Segment_Number1,n, Rel_Freq1, Abs_Freq1, Pwr1...Rel_Freqn, Abs_Freqn, Pwrn,
                            // Segment_Number1+1, m, Rel_Freq1, Abs_Freq1, Pwr1....Rel_Freqm, Abs_Freqm, Pwrm, ...
                        return new ListValue(ScpiIndex1Results());

                    case 2://"RESult1:SEMask:TRACE:TOTal"
                        if (m_ResultTraceArray[0].Value != null)
                        {
                            //the x axis name will be changed in the measurement guard physics updater if HeasAssistant has loaded a measurement.
                            //Since the m_ResultTraceArray is a static data object, it will always return the correct result
                            return m_ResultTraceArray[0].Value;
                        }
                        else
                        {
                            return new ListValue(0.0);
                        }

                    case 3://"RESult1:SEMask:TRACE:PEAK"
                        if (m_ResultTraceArray[1].Value != null)
                        {
                            return m_ResultTraceArray[1].Value;
                        }
                        else
                        {
                            return new ListValue(0.0);
                        }
                    case 4://"RESult1:SEMask:TRACE:PPEak"
                        if (m_ResultTraceArray[2].Value != null)
                        {
                            return m_ResultTraceArray[2].Value;
                        }
                        else
                        {
                            return new ListValue(0.0);
                        }

                    case 5://"RESult1:SEMask:METR"
                        return new ListValue(ScpiIndex5Results());

                    case 6://"RESult1:SEMask:CLim:MARGin:DATA?",
                        {
                            return new ListValue(ScpiIndex6Results());
                        }

                    case 7://"RESult1:SEMask:CLim:MMRatio:DATA?",
                        {

                            return new ListValue(ScpiIndex7Results());
                        }

                    case 8://"SPECtrum:SEMask:CLim:MML:DATA?",
                        {
                            return new ListValue(ScpiIndex8Results());
                        }

                    case 9://"RESult1:SEMask:CLim:IARatio:DATA?",
                        {
                            return new ListValue(ScpiIndex9Results());
                        }

                    case 10://"RESult1:SEMask:CLim:PARatio:DATA?",
                        {
                            return new ListValue(ScpiIndex10Results());
                        }

                    case 11://"RESult1:SEMask:CLim:PSDRatio:DATA?",
                        {
                            return new ListValue(ScpiIndex11Results());
                        }

                    case 12://"RESult1:SEMask:LEVel:TOTal",
                        {
                            return new ListValue(ScpiIndex12Results());
                        }

                    case 13://"RESult1:SEMask:LEVel:IBWidth",
                        {
                            return new ListValue(double.NaN);
                        }

                    case 14://"RESult1:SEMask:LEVel:PEAK:TRACE",
                        {
                            return new ListValue(ScpiIndex14Results());
                        }

                    case 15://"RESult1:SEMask:LEVel:PSDensity",
                        {
                            return new ListValue(ScpiIndex15Results());
                        }

                    default:
                        {
                            return null;
                        }
                }
            }
        }

        protected override bool GetCalcDataParameters(CalcDataCommandType commandType, int index, out double xMagnifier, out bool isComplex)
        {
            xMagnifier = 1.0; // in some cases x axis need to adjusted by a magnitude
            isComplex = false;
            bool ret;

            // An index is valid only in the range from 0 to NUM_OF_SCPI_TRACES minus 1; the checks
            // below can only turn a valid index into false, never the other way round.
            if (index >= 0 && index < NUM_OF_SCPI_TRACES)
            {
                ret = true;
            }
            else
            {
                ret = false;
            }

            // Example: ARead with index 1 is rejected, and AView rejects 0 and 1; AView with index
            // 3 passes only if NUM_OF_SCPI_TRACES is above 3.
            if (( commandType == CalcDataCommandType.ARead ) && index == 1)
            {
                ret = false;
            }
            if(commandType == CalcDataCommandType.AView)
            {
                if(index == 0 || index ==1)
                {
                    ret = false;
                }
            }

            return ret;
        }

        protected virtual void CreateOtherDataObjects()
        {
            // Registers UpdateMeasReadFetchData as the callback, so every SCPI read or fetch for
            // the NUM_OF_SCPI_TRACES results goes through that switch.
            _measReadFetch = new MeasReadFetch(ScpiName, NUM_OF_SCPI_TRACES, false, UpdateMeasReadFetchData);
        }

        protected virtual void CreateParameterGroups()
        {
            // The standard groups are created before they are added to the table; then every group
            // in m_paramGroups is connected to SCPI and recall.
            CreateStandardParameterGroups();

            AddGroupsToTable();

            foreach(DataGroup dg in this.m_paramGroups.Values)
            {
                dg.ConnectScpi(ScpiExtender);
                dg.ConnectRecall();
            }
        }

        /// <summary>
        /// Create the diag acq param group for sem
        /// </summary>
        protected virtual void CreateStandardParameterGroups()
        {
            // A derived class that overrides this must still assign m_DiagDataAcqParamGroup,
            // because ConstructRelationWithMac and ConfigureSetupAssistant use it.
            m_DiagDataAcqParamGroup = new ParamGroupDiagAcq(ScpiName);
        }
    }
}
