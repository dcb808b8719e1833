/*
 * Creates the trace state for a three-trace monitor measurement and publishes part of it over
 * SCPI. InitializeDataObjects builds the selected-trace index and three per-trace arrays for type,
 * display and update, plus a second display array keyed for FS. It also creates a per-trace "new
 * results" flag array, copy-from and copy-to selectors with an immediate TraceCopy action, and a
 * detector preset. SetSCPIs then binds the type, display and update arrays to
 * :TRACe<>:<measNode>:... commands. The constructor must fetch the resource manager before
 * InitializeDataObjects, because the per-trace disabled messages are read from it. Running the
 * TraceCopy action calls DoCopyNow, which asks the measurement to copy one trace to another.
 */
using System;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.IFMonitorSpectrum
{
    using TraceType = BriroDor.Types.TraceType;
    [System.ComponentModel.DesignerCategory("")]
    public class TraceDetStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Sets the array sizes, loop bounds and the maximum selected trace; the default arrays
        /// below must have this many entries.
        /// </summary>
        private const int TRACE_COUNT = 3;
        // Trace commands take the trace number in the "<>", e.g. ":TRACe2:IFMonitor:TYPE".
        private const string TRACE = ":TRACe<>";

        /// <summary>
        /// Constructor-supplied dictionary; IsNewTraceResults goes here, while TraceCopy goes into
        /// the inherited DataDictionary.
        /// </summary>
        private IDataDictionary m_data;
        private MonitorSpectrumMeasurement m_meas;

        private ISAResourceManagerFactory m_factory;
        private ISAResourceManager m_resources;
        private string m_measNode;

        /// RT Data objects
        private IIntParameter m_selectedTrace;
        private IEnumParameterArray m_traceTypeArray;
        private IBooleanParameterArray m_traceDisplayState;
        private IBooleanParameterArray m_traceUpdateState;
        private IBooleanParameterArray m_traceDisplayStateFS;

        private IEnumParameter _copyFromTrace;
        private IEnumParameter _copyToTrace;
        private ImmediateAction _traceCopy;
        private IEnumParameter _detector;

        /// <summary>
        /// By default only trace 1 is shown and updating; traces 2 and 3 start off.
        /// </summary>
        private static readonly bool[] DefaultTraceDisplayStateArray = { true, false, false };
        private static readonly bool[] DefaultTraceUpdateStateArray = { true, false, false };
        /// <summary>
        /// One flag per trace, all set to true at creation.
        /// </summary>
        private bool[] m_isNewRes;

        /// <summary>
        /// The base name is measNode plus "TraceStateFactory"; the cast throws unless theMeas is a
        /// MonitorSpectrumMeasurement.
        /// </summary>
        public TraceDetStateFactory(IDataDictionary data, IMeasurement theMeas, string measNode)
            : base(measNode + "TraceStateFactory")
        {
            m_data = data;
            m_meas = (MonitorSpectrumMeasurement)theMeas;

            m_factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = m_factory.GetResourceManager("EMIReceiver");

            m_measNode = measNode;

            InitializeDataObjects();
            SetSCPIs();
        }

        private void InitializeDataObjects()
        {
            m_selectedTrace = new IntParameter();
            m_selectedTrace.Key = "SelectedTrace";
            // Trace selection is 1-based, 1 to 3, while the arrays below are indexed 0 to 2.
            m_selectedTrace.MinValue = 1;
            m_selectedTrace.MaxValue = TRACE_COUNT;
            m_selectedTrace.Value = m_selectedTrace.DefaultValue = 1;
            m_selectedTrace.SaveRecallType = (int)SaveRecallType.View;

            // Trace Type
            m_traceTypeArray = EnumParameterArray<TraceType>.EasyCreateEnumParameterArray(TraceType.Clear_Write, true);
            m_traceTypeArray.Key = "Trace Type";
            m_traceTypeArray.CustomerVisible = true;
            m_traceTypeArray.DisabledErrorMessage = "";
            m_traceTypeArray.SaveRecallType = (int)SaveRecallType.View;
            // Size is set before the loop so that entries 0 to 2 exist when the loop configures
            // them.
            m_traceTypeArray.Size = TRACE_COUNT;
            for (int i = 0; i < TRACE_COUNT; i++)
            {
                m_traceTypeArray[i].CustomerVisible = true;
                m_traceTypeArray[i].FormatProvider = null;
                // Each trace type entry shows the localized "measurement running" message when it
                // is disabled.
                m_traceTypeArray[i].DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.MeasurementRunning");
                m_traceTypeArray[i].DefaultValue
                    = m_traceTypeArray[i].Value
                    = TraceType.Clear_Write;
            }

            // Trace Diplay State
            m_traceDisplayState = new BooleanParameterArray();
            m_traceDisplayState.Key = "Trace Display";
            m_traceDisplayState.CustomerVisible = true;
            m_traceDisplayState.DisabledErrorMessage = "";
            m_traceDisplayState.DefaultValue = false;
            m_traceDisplayState.SaveRecallType = (int)SaveRecallType.View;
            m_traceDisplayState.Size = TRACE_COUNT;
            for (int i = 0; i < TRACE_COUNT; i++)
            {
                m_traceDisplayState[i].CustomerVisible = true;
                m_traceDisplayState[i].DisabledErrorMessage = "";
                m_traceDisplayState[i].DisplayName = "";
                m_traceDisplayState[i].Value
                    = m_traceDisplayState[i].DefaultValue
                    = DefaultTraceDisplayStateArray[i];
                m_traceDisplayState[i].FormatProvider = null;
                // Entry keys are the 0-based index as text: "0", "1" and "2".
                m_traceDisplayState[i].Key = i.ToString();
                m_traceDisplayState[i].WrapAround = true;
            }

            m_traceUpdateState = new BooleanParameterArray();
            m_traceUpdateState.CustomerVisible = true;
            m_traceUpdateState.DefaultValue = false;
            m_traceUpdateState.DisabledErrorMessage = "";
            m_traceUpdateState.Key = "Trace Update";
            m_traceUpdateState.SaveRecallType = (int)SaveRecallType.View;
            m_traceUpdateState.Size = TRACE_COUNT;
            for (int i = 0; i < TRACE_COUNT; i++)
            {
                m_traceUpdateState[i].CustomerVisible = true;
                m_traceUpdateState[i].DisabledErrorMessage = "";
                m_traceUpdateState[i].DisplayName = "";
                m_traceUpdateState[i].Value
                    = m_traceUpdateState[i].DefaultValue
                    = DefaultTraceUpdateStateArray[i];
                m_traceUpdateState[i].FormatProvider = null;
                m_traceUpdateState[i].Key = i.ToString();
                m_traceUpdateState[i].WrapAround = true;
            }

            // Trace Diplay State
            m_traceDisplayStateFS = new BooleanParameterArray();
            // The FS display array takes the same defaults as the main display array, but it is
            // not part of the SCPI bindings in SetSCPIs.
            m_traceDisplayStateFS.Key = NameStrings.TraceDisplayFS;
            m_traceDisplayStateFS.CustomerVisible = true;
            m_traceDisplayStateFS.DisabledErrorMessage = "";
            m_traceDisplayStateFS.DefaultValue = false;
            m_traceDisplayStateFS.SaveRecallType = (int)SaveRecallType.View;
            m_traceDisplayStateFS.Size = TRACE_COUNT;
            for (int i = 0; i < TRACE_COUNT; i++)
            {
                m_traceDisplayStateFS[i].CustomerVisible = true;
                m_traceDisplayStateFS[i].DisabledErrorMessage = "";
                m_traceDisplayStateFS[i].DisplayName = "";
                m_traceDisplayStateFS[i].Value
                    = m_traceDisplayStateFS[i].DefaultValue
                    = DefaultTraceDisplayStateArray[i];
                m_traceDisplayStateFS[i].FormatProvider = null;
                m_traceDisplayStateFS[i].Key = i.ToString();
                m_traceDisplayStateFS[i].WrapAround = true;
            }

            m_isNewRes = new bool[TRACE_COUNT];
            for (int i = 0; i < m_isNewRes.Length; i++)
            {
                m_isNewRes[i] = true;
            }
            // The flag array is registered under "IsNewTraceResults" in m_data.
            m_data.Add("IsNewTraceResults", m_isNewRes);

            _copyFromTrace = new EnumParameter<WhichTrace>(true, null);
            _copyFromTrace.Key = "CopyFromTrace";
            // The copy defaults are trace 1 into trace 2.
            _copyFromTrace.DefaultValue = WhichTrace.Trace1;
            _copyFromTrace.SaveRecallType = (int)(SaveRecallType.View);

            _copyToTrace = new EnumParameter<WhichTrace>(true, null);
            _copyToTrace.Key = "CopyToTrace";
            _copyToTrace.DefaultValue = WhichTrace.Trace2;
            _copyToTrace.SaveRecallType = (int)(SaveRecallType.View);

            _traceCopy = new ImmediateAction();
            DataDictionary.Add("TraceCopy", _traceCopy);
            // The callback is attached after the action is added to the dictionary; triggering the
            // action runs DoCopyNow.
            _traceCopy.CallbackDelegate = new Action(DoCopyNow);

            var specialMembers = new EnumMemberInfoHashtable();
            specialMembers.Add(new EnumMemberInfo(BriroDor.Types.Detector.Sample, "Sample", "SAMple", (int)BriroDor.Types.Detector.Sample, true, true));
            _detector = new EnumParameter<BriroDor.Types.Detector>(true, null);
            _detector.Key = "DetectorSamplePreset";
            // The detector preset's value and default are both Sample.
            _detector.Value = _detector.DefaultValue = BriroDor.Types.Detector.Sample;
        }

        private void SetSCPIs()
        {
            // With measNode "IFMonitor" the header becomes ":TRACe<>:IFMonitor:TYPE", and the
            // trace number fills the "<>".
            SetScpiCommand(m_traceTypeArray, TRACE + ":" + m_measNode + ":TYPE", true, true, false);
            SetScpiCommand(m_traceDisplayState, TRACE + ":" + m_measNode + ":DISPlay[:STATe]", true, true, false);
            SetScpiCommand(m_traceUpdateState, TRACE + ":" + m_measNode + ":UPDate[:STATe]", true, true, false);
        }

        private void DoCopyNow()
        {
            // The cast expects WhichTrace and MarkerTraceEnum to use the same numeric value for
            // the same trace.
            m_meas.CopyTrace((MarkerTraceEnum)_copyFromTrace.Value, (MarkerTraceEnum)_copyToTrace.Value);
        }
    }
}
