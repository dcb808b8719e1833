/*
 * Abstract base for VSA measurements that builds their display side: state factories, trace and
 * marker view lists for WPF or Windows Forms, data registers, SCPI subtrees and the routing of
 * each trace's input. Initialize sets up the state factories, serializers and per-trace OBW/ACP
 * visibility handlers. ConstructTracesViewEx or ConnectDisplay then creates Traces, Markers and
 * DataRegisters, which SetTraceDataName and ConnectDataRegWithTrace depend on. A trace is fed
 * either from a data register or from its own data vector through its Limit step. Derived classes
 * supply trace-name translation, the operation pool and trace clearing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Keysight.SA.Data;
using BriroDor.Serialize;
using AgtVsaDataLib;
using BriroDor.MacUtilities;
using AgtVsaStepsLib;
using AgtVsaDisplayLib;
using System.Diagnostics;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Dsp;
using Agilent.SAPhysics;
using BriroDor.Application;
using BriroDor.GpsaEngine;
using BriroDor.GpsaTypes;
using BriroDor.Graph;
using System.ComponentModel;
using Agilent.SAPhysics.Interfaces;
using Keysight.NativeMemory.Arrays;
using BriroDor.BackusDsp;
using Common.DR;
using BriroDor.Application.Controls;
using BriroDor.InstInterfaces;
using Agilent.Physics;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.VSA
{
    public abstract class VsaMeasurementBaseEx : VsaMeasurementSuper
    {
        private const char CH_NAME_SPACE = '_';
        /// <summary>
        /// Translated data types whose trace also feeds the OBW and ACP steps in SetTraceDataName.
        /// </summary>
        private const string Spectrum1 = "Spectrum1";
        private const string InstSpectrum1 = "Inst Spectrum1";

        /// <summary>
        /// Keyed by translated data type name, with TraceOperation values. SetTraceDataName reads
        /// it to pick a default Y coordinate, so it must be filled (ConstructTraceOperationPool)
        /// before any trace is renamed.
        /// </summary>
        protected Hashtable TraceOperationPool;

        public DrawEngineStatus[] DrawEngineStates { get; set; }
        public DrawEngineStatus DrawEngineStateDemod { get; set; }

        //Measurement Parameter State and
        public AgtVsaDataLib.IState MeasStateEx { get; private set; }
        /// <summary>
        /// Set by ConstructTracesViewEx or ConnectDisplay. MeasStateEx refers to this same adapter,
        /// seen through the IState interface.
        /// </summary>
        public DataDictionaryAdapter MeasDictionary { get; private set; }


        private MeasStatus _measOpStatus = new MeasStatus();

        public VsaMeasurementBaseEx(string name, IApplication parent,
            MeasConfig measConfig = null) :
            base(name, parent, measConfig)
        {
            // The message service comes from the instrument service provider, not from a
            // constructor argument. A measurement starts outside any recall.
            _messageService = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<IMessageService>();
            IsRecalling = false;
        }

        /// <summary>
        /// Order matters: the state factories are created before events are hooked, and the trace
        /// count is read from DataDictionary after base initialization.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            CreateDisplayStateFactory();

            InitializeApplicationEvents();

            DataSerializers.Add(DataContainerType.GpsaTraceData, new TraceDataSerializer(this));
            DataSerializers.Add(DataContainerType.GpsaRegisterData, new RegisterDataSerializer(this));

            // A single handler instance of each kind is shared by every trace's visibility
            // parameter, so the handlers tell traces apart only through the sender.
            EventHandler xValueChangedObwVisble = new EventHandler(ObwVisible_ValueChanged);
            EventHandler xValueChangedAcpVisble = new EventHandler(AcpVisible_ValueChanged);
            int iNumTraces = (int)DataDictionary[NameStringTrace.NumTraces];
            for (int i = 0; i < iNumTraces; i++)
            {
                (DataDictionary[NameStringMeas.ObwVisibleArray[i]] as IParameter).ValueChanged += xValueChangedObwVisble;
                (DataDictionary[NameStringAcp.AcpVisibleArray[i]] as IParameter).ValueChanged += xValueChangedAcpVisble;
            }
        }

        protected override void ConnectRelatedDataObjects()
        {
            ConnectXScale();
            ConnectYScale();
            ConnectTrace();
            ConnectMarker();
            ConnectStartStop();
        }

        /// <summary>
        /// For each trace, registers two superior/dependent pairs with the resolver: YRefPos
        /// depends on YRefPosEnum, and YLogRatio depends on YCoordinate. Keys are built per trace
        /// index with MeasUtil.KeyArray.
        /// </summary>
        protected override void ConnectYScale()
        {
            int iNumTraces = (int)DataDictionary[NameStringTrace.NumTraces];
            for (int i = 0; i < iNumTraces; i++)
            {
                DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, MeasUtil.KeyArray(NameStringTrace.YRefPosEnum, i)));
                DependencyResolver.Add(new YRefPosDepInfo(DataDictionary, MeasUtil.KeyArray(NameStringTrace.YRefPos, i),
                    new string[] { MeasUtil.KeyArray(NameStringTrace.YRefPosEnum, i) }, i));

                DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, MeasUtil.KeyArray(NameStringTrace.YCoordinate, i)));
                DependencyResolver.Add(new YScaleLogLinDepInfo(DataDictionary, MeasUtil.KeyArray(NameStringTrace.YLogRatio, i),
                    MeasUtil.KeyArray(NameStringTrace.YCoordinate, i)));
            }
        }

        protected virtual void CreateDisplayStateFactory()
        {
            // All factories below share this manager, so they share the measurement's
            // DataDictionary and SCPI extender.
            StateFactoryManager factManager = new StateFactoryManager(DataDictionary, ScpiExtender);
            // Create the trace state factories for all relevant traces.
            for (int curTrace = 0; curTrace < MAX_NUM_TRACE_COUNT; ++curTrace)
                factManager.Add(new TraceInxStateFactory(this, curTrace + 1, true, ""), true);
            // Trace index factories use 1-based numbers (curTrace + 1). This general trace factory
            // is created with -1 instead of a trace number.
            factManager.Add(new TraceStateFactory(this, "TraceStateFactory", true, -1, ""), true);

            factManager.Add(new MeasStateFactoryEx(this), true);
            factManager.Add(new AcpStateFactory(this), true);
            factManager.Add(new TracesStateFactory(this), true);

            factManager.Add(new MarkerStateFactory(this, IsWpfPresentation()), true);

            // Runs only after every factory has been added, so the array element entries cover all
            // of them.
            CreateArrayElementEntries();
        }

        /// <summary>
        /// WPF variant of display setup. It creates Traces and Markers without controls, then data
        /// registers and the state adapter over the existing DataDictionary. ConnectDisplayOnly
        /// attaches controls later.
        /// </summary>
        protected virtual void ConstructTracesViewEx()
        {
            int iMarkers = (int)DataDictionary[NameStringMarker.NumMarkers];
            int iTraces = (int)DataDictionary[NameStringTrace.NumTraces];

            // we need to create this so all the leaf classes can just assume it exists
            Traces = new TraceViewListWpf(this, iTraces);
            Markers = new LteMarkerViewListWpf(this, iMarkers);

            CreateDataRegistersStep();

            IDataDictionary dataDict = DataDictionary;
            MeasDictionary = new DataDictionaryAdapter(dataDict, this);
            // Writes through MeasStateEx go into the same adapter that MeasDictionary exposes.
            MeasStateEx = MeasDictionary;
            // Turn off summary lines on LED presets
            MeasStateEx["DisplayAllLines"] = false;
            MeasStateEx["DemodShow2DAvgLine"] = 1;
            MeasStateEx["DemodOFDMSubcarStrt"] = -600;


            // Each trace's data state is emptied and left with only the bit saying the measurement
            // display is needed.
            for (int index = 0; index < Traces.Length; index++)
            {
                Traces[index].DataState.RemoveAll();
                Traces[index].DataState["TrcLedBits"] = (int)TraceData.NEED_MEAS_DISPLAY_BIT;
            }
        }

        /// <summary>
        /// Requires Traces to be a TraceViewListWpf, as built by ConstructTracesViewEx. Any other
        /// list type makes the cast yield null.
        /// </summary>
        public virtual void ConnectDisplayOnly(List<BriroDor.Graph.DrawEngine.Wpf.DrawEngineCtl> traceCtlList)
        {
            TraceViewListWpf tvList = (Traces as TraceViewListWpf);
            tvList.ConnectDrawEngineCtl(traceCtlList, false);     
        }

        /// <summary>
        /// Compares hash codes, not references. When the trace at index has no control, the result
        /// is true only if traceCtl's hash code is 0.
        /// </summary>
        public virtual bool CheckConnection(BriroDor.Graph.DrawEngine.Wpf.DrawEngineCtl traceCtl, int index = 0)
        {
            int name = traceCtl.GetHashCode();
            int chName = 0;
            if (Traces[index].Control != null)
                chName = Traces[index].Control.GetHashCode();
            return chName == name;          
        }

        /// <summary>
        /// Windows Forms variant of display setup. It stores the UI synchronizer, builds Forms
        /// trace and marker lists bound to the given controls, then sets up data registers and the
        /// state adapter.
        /// </summary>
        public virtual void ConnectDisplay(ResultControl[] resultCtls,
            Graph.DrawEngine.DrawEngineCtl[] traceCtlsForm, ISynchronizeInvoke uiSync, bool bForced = false)
        {
            int N = (int)DataDictionary[NameStringMarker.NumMarkers];

            _uiSync = uiSync;

            Traces = new TraceViewListForm(this, resultCtls, traceCtlsForm);
            Markers = new LteMarkerViewListForm(this, N);

            CreateDataRegistersStep();

            IDataDictionary dataDict = DataDictionary;
            // A fresh "State" dictionary is used when bForced is set or DataDictionary is null;
            // otherwise the adapter wraps the measurement's own dictionary.
            if (bForced || (!bForced && dataDict == null))
                dataDict = new DataDictionary("State");
            MeasDictionary = new DataDictionaryAdapter(dataDict, this);
            MeasStateEx = MeasDictionary;
            // Turn off summary lines on LED presets
            MeasStateEx["DisplayAllLines"] = false;
            MeasStateEx["DemodShow2DAvgLine"] = 1;
            MeasStateEx["DemodOFDMSubcarStrt"] = -600;


            for (int index = 0; index < Traces.Length; index++)
            {
                Traces[index].DataState.RemoveAll();
                Traces[index].DataState["TrcLedBits"] = (int)TraceData.NEED_MEAS_DISPLAY_BIT;
            }
        }

        protected abstract void ConstructTraceOperationPool();

        protected abstract void ConstructTraceDisplayNamePool();

        /// <summary>
        /// Maps a result display name to the data type key compared against Spectrum1/InstSpectrum1
        /// and looked up in TraceOperationPool.
        /// </summary>
        protected abstract string TranslateTraceName(string sName);

        /// <summary>
        /// True between the recalling and recalled events, and between presetting and presetted.
        /// </summary>
        public override bool IsRecalling
        {
            get;
            set; 
        }

        protected override void OnApplicationStateSaving(object sender, EventArgs e)
        {
            DebugPrint(String.Format("Save State, before Save"));
        }

        protected override void OnApplicationStateRecalling(object sender, EventArgs e)
        {
            IsRecalling = true;
        }

        protected override void OnApplicationStateRecalled(object sender, EventArgs e)
        {
            IsRecalling = false;
        }

        protected override void OnApplicationPresetting(object sender, EventArgs e)
        {
            IsRecalling = true;
        }

        protected override void OnApplicationPresetted(object sender, EventArgs e)
        {
            IsRecalling = false;
        }

        /// <summary>
        /// A mode preset does not touch IsRecalling.
        /// </summary>
        protected override void OnModePresetting(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reuses a DataRegistersStep already stored in the dictionary under StepDataRegisters.
        /// Only when none is there (or the stored item is another type) is a new one made, sized by
        /// NumDataRegisters.
        /// </summary>
        private void CreateDataRegistersStep()
        {
            int N = (int)DataDictionary[NameStringApp.NumDataRegisters];
            DataRegistersStep step = null;
            if (DataDictionary.Contains(NameStringApp.StepDataRegisters))
            {
                step = DataDictionary[NameStringApp.StepDataRegisters] as DataRegistersStep;
            }
            if (step == null)
            {
                step = new DataRegistersStep(N);
            }
            DataRegisters = new DataRegisters(this, step);
        }

        public override void AddScpi(ScpiTree theTree)
        {
            base.AddScpi(theTree);

            // The four SCPI helpers are recreated on every call and each registers its commands on
            // theTree.
            _calcData = new CalcData();
            _calcData.AddScpi(theTree, this);
            _calcMarker = new CalcMarker();
            _calcMarker.AddScpi(theTree, this);
            _dispTrace = new DispTrace();
            _dispTrace.AddScpi(theTree, this, true);
            _calcTrace = new CalcTrace();
            _calcTrace.AddScpi(theTree, this);

            // mass storage class
            IApplication app = ParentApplication;
            // MassMemory is shared at application level. The first measurement to get here creates
            // it, registers its SCPI on the application tree and stores it; later measurements
            // find it and skip registration.
            MassMemory step = null;
            if (app.DataDictionary.Contains(NameStringApp.MassMemory))
            {
                step = app.DataDictionary[NameStringApp.MassMemory] as MassMemory;
            }
            if (step == null)
            {
                step = new MassMemory();
                step.AddScpi(app.ApplicationTree, this);
                app.DataDictionary[NameStringApp.MassMemory] = step;
            }
        }

        public override bool IsDigitalDemod
        {
            get
            {
                return false;
            }
        }

        public override bool IsFskMod
        {
            get
            {
                return false;
            }
        }

        public override bool UWPathControlEnabled
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Takes the state from the step's own first input. Nothing happens when that input is
        /// missing or not an IState.
        /// </summary>
        protected void MeasEng_UpdateFromState(IMeasStep step)
        {
            IState state = step.get_InputItem(0) as IState;
            if (state != null)
            {
                step.UpdateFromState(state);
            }
        }

        /// <summary>
        /// Reads the state from traceView.Step's first input but applies it to step, so a
        /// post-processing step can follow the trace's main input. These three helpers differ only
        /// in which step method they call.
        /// </summary>
        protected void MeasEng_UpdateFromState(ITraceView traceView, IMeasStep step)
        {
            IState state = traceView.Step.get_InputItem(0) as IState;
            if (state != null)
            {
                step.UpdateFromState(state);
            }
        }

        protected void MeasEng_UpdatePass1(ITraceView traceView, IMeasStep step)
        {
            IState state = traceView.Step.get_InputItem(0) as IState;
            if (state != null)
            {
                step.UpdatePass1(state);
            }
        }

        protected void MeasEng_LimitState(ITraceView traceView, IMeasStep step)
        {
            IState state = traceView.Step.get_InputItem(0) as IState;
            if (state != null)
            {
                step.LimitState(state);
            }
        }

        /// <summary>
        /// Holds _ctrlSync for the whole rewiring so a trace's inputs are never seen half changed.
        /// Every path ends by flagging the trace as changed and refreshing changed traces.
        /// </summary>
        public override void SetTraceDataName(ITraceView trace, string sResult)
        {
            lock (_ctrlSync)
            {
                // Empty names and "No Data" in any case, with spaces or underscores, take this
                // path.
                if (DataNameNoData(sResult))
                {
                    // Remove the link between DataStep and trace.Step
                    // to decouple the postprocessing chain
                    trace.Obw.set_InputItem(0, null);
                    trace.Acp.set_InputItem(0, null);
                    trace.Limit.set_InputItem(0, null);
                    trace.MultiScanStep.set_InputItem(0, null);
                    ((IDisplayTrace)trace.Custom).DataState = null;
                    trace.Name = "No Data";
                    trace.Clear();
                }
                else
                {
                    // A name matching a data register wins over a measurement result of the same
                    // name.
                    int iReg = DataRegisters.IndexName(sResult);
                    object objDataStep = null;
                    if (iReg > -1)
                    {
                        objDataStep = DataRegisters[iReg].Data;
                        // Switch DisplayPropertyPage - 
                        // disable Measurement control
                        ConnectDataRegWithOneTrace(trace, iReg);
                        // Needs to let UI know there is no Measurement.
                        (base.DataDictionary.SafeGet<IEnumParameterArray>(NameStringTrace.YCoordinate)[trace.Index0]).Value = trace.YCoordinate;
                    }
                    else
                    {
                        // Measurement path: the restored DataVectorB passes through the Limit
                        // step, and Limit's output becomes the input of trace.Step and of the
                        // display state. For example, a name that translates to "Spectrum1" also
                        // feeds the raw DataVector to OBW and ACP, while other types leave those
                        // inputs as they were.
                        string sDataType = TranslateTraceName(sResult);
                        trace.RestoreDataVector();
                        object objDataVector = trace.DataVectorB;
                        object dv = trace.DataVector;
                        trace.Limit.set_InputItem(0, objDataVector);
                        objDataStep = trace.Limit.get_OutputItem(0);
                        if (sDataType == Spectrum1 || sDataType == InstSpectrum1)
                        {
                            trace.Obw.set_InputItem(0, dv);
                            trace.Acp.set_InputItem(0, dv);
                        }
                        trace.Step.set_InputItem(0, objDataStep);

                        ((IDisplayTrace)trace.Custom).DataState   = objDataStep;
                        trace.Name = sResult;
                        // Data types without a pool entry keep their current Y coordinate.
                        if (TraceOperationPool.ContainsKey(sDataType))
                        {
                            (base.DataDictionary.SafeGet<IEnumParameterArray>(NameStringTrace.YCoordinate)[trace.Index0]).Value = ((TraceOperation)TraceOperationPool[sDataType]).DefaultYCoordinate;
                        }
                    }
                }
                trace.IsChanged = true;
                Traces.RefreshChanged();
            }
        }

        /// <summary>
        /// Re-links every trace whose DataName names a data register, then runs that trace's step.
        /// The loop walks traces 1 through 6, converting to a 0-based index into Traces.
        /// </summary>
        public override void ConnectDataRegWithTrace()
        {
            int N;
            N = 6;
            for (int curTrace = 1; curTrace <= N; curTrace++)
            {
                string sData = DataDictionary.SafeGet<IStringParameter>(TraceStateFactory.KeyTrc(NameStringTrace.DataName, curTrace)).Value;
                if (!TraceStateFactory.DataNameNoData(sData))
                {
                    int iIndex = DataRegisters.IndexName(sData);
                    if (iIndex >= 0)
                    {
                        int Idx0 = curTrace - 1;
                        ITraceView traceView = Traces[Idx0];
                        object objDataStep = (DataRegisters[iIndex].Data);
                        IDataVector dv = objDataStep as IDataVector;
                        // Inputs are replaced only when the register data is not already the
                        // trace's own data vector. The step is updated and executed either way.
                        if (dv != Traces[Idx0].DataVector)
                        {
                            Traces[Idx0].Step.set_InputItem(0, objDataStep);
                            ((IDisplayTrace)Traces[Idx0].Custom).DataState = objDataStep;
                        }
                        MeasEng_UpdateFromState(traceView.Step);
                        MeasEng_Execute(traceView.Step);
                    }
                }
            }
        }

        /// <summary>
        /// Negative register indexes are ignored. Exceptions from updating or executing the step
        /// are discarded, so SetTraceDataName still marks the trace changed and refreshes.
        /// </summary>
        private void ConnectDataRegWithOneTrace(ITraceView trace, int iReg)
        {
            if (iReg < 0)
                return;
            ITraceView traceView = trace;
            object objDataStep = (DataRegisters[iReg].Data);
            IDataVector dv = objDataStep as IDataVector;
            if (dv != traceView.DataVector)
            {
                traceView.Step.set_InputItem(0, objDataStep);
                ((IDisplayTrace)trace.Custom).DataState = objDataStep;
            }

            try
            {
                MeasEng_UpdateFromState(traceView.Step);
                MeasEng_Execute(traceView.Step);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Empties the trace's data vector and the index arrays in its state, then executes the
        /// trace step so the emptied data propagates. Either part is skipped when missing.
        /// </summary>
        protected void ClearTrace(ITraceView trace)
        {

            IDataVector dataVector = trace.DataVector;
            IState state = trace.DataState;

            if (dataVector != null)
            {
                dataVector.DataSet(0, 0, false);
            }

            if (state != null)
            {
                object obj;
                // Must clear these before other states in order not to confuse other traces
                if (state.TryGetItem("DemodOFDMSubcarType", out obj))
                    state.ItemArrayDataSet("DemodOFDMSubcarType", 0, 0);
                if (state.TryGetItem("DataLabelIdxs", out obj))
                    state.ItemArrayDataSet("DataLabelIdxs", (short)0, 0);
            }
            MeasEng_Execute(trace.Step);
        }

        protected abstract void ClearTraces();

        /// <summary>
        /// Finds how many summary index subkeys may exist by probing index 3, then 43, 83 and so
        /// on, until a probe is absent. For example, if index 3 exists but 43 does not, maxVal is
        /// 43 and subkeys 2 through 42 are removed. If index 3 is absent, only index 2 is removed.
        /// </summary>
        protected void ClearSummaryTraceState(ITraceView trace)
        {
            IState state = trace.DataState;
            if (state == null)
                return;

            int maxVal = 3;
            int idx = maxVal;
            string str = state.get_SubKey("SummaryValueAttrib", "Idx", idx);
            while (state.Exists(str))
            {
                maxVal += 40;
                idx = maxVal;
                str = state.get_SubKey("SummaryValueAttrib", "Idx", idx);
            }
            for (int ii = maxVal, jj = 2; jj < ii; jj++)
            {
                state.RemoveSubkey("SummaryValueAttrib", "Idx", jj);
                state.RemoveSubkey("SummaryValueLblWidth", "Idx", jj);
                state.RemoveSubkey("SummaryValueDataWidth", "Idx", jj);
                state.RemoveSubkey("SummaryValue", "Idx", jj);
            }
            state.Remove("SummaryHasSymbols");
            state.Remove("SummaryRowsWide");
            state.Remove("SummaryRowsNarrow");
            // These parameters don't get restored in this mode,
            state.Remove("SummaryValue");
            state.Remove("SummaryValueAttrib");
            state.Remove("SummaryValueIdxs");
            state.Remove("SummaryValueNames");
            state.Remove("SummaryValueUnits");
            // these are only used for the summary line, so get rid of them.
            state.Remove("DemodBitsPerSymbol");
            state.Remove("DemodType");
        }

        /// <summary>
        /// Clears the whole state first, then runs the summary cleanup on the same state object.
        /// The data vector itself is left untouched.
        /// </summary>
        protected void ClearTraceState(ITraceView trace)
        {
            IDataVector dataVector = trace.DataVector;
            IState state = trace.DataState;
            if (state != null)
                state.RemoveAll();
            ClearSummaryTraceState(trace);
        }

        public abstract void RecallVsaState(string fileName);

        /// <summary>
        /// Spaces are turned into underscores before comparing, so "No Data", "no_data" and "" all
        /// count as no data. The string must not be null, since Replace is called on it.
        /// </summary>
        public static bool DataNameNoData(string sMeasData)
        {
            sMeasData = sMeasData.Replace(' ', '_');
            return (sMeasData == string.Empty || sMeasData.ToUpperInvariant() == "NO_DATA");
        }
    }
}
