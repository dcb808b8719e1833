/*
 * Builds the per-trace state of an APD measurement in its constructor, which casts its argument to
 * ApdMeasurement. Boolean arrays sized to the measurement's trace count are filled with defaults.
 * Two of them get SCPI command patterns built from the measurement's SCPI name. A reset action is
 * added to the measurement's data dictionary, and its callback reinitializes results on the
 * measurement. A per-trace new-results flag array is also placed in that dictionary.
 */
using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using System.ComponentModel;

namespace BriroDor.Measurements.Apd
{
    [DesignerCategory("")]
    public class TraceStateFactory : StateFactoryBase
    {
        private IEnumParameter m_selectTrace;
        private IBooleanParameterArray m_traceDisplay;
        private IBooleanParameterArray m_traceUpdate;
        private IBooleanParameterArray m_forceUpdate;
        private IBooleanParameterArray m_forceDirtyMarker;
        private ImmediateAction m_resetExceededLimit;
        private IDataDictionary m_data;
        private string m_measNode;
        private ApdMeasurement m_apdMeas;

        /// <summary>
        /// Defaults are indexed by trace number, so at start only the first trace is displayed and
        /// updated.
        /// </summary>
        private static readonly bool[] DefaultTraceDisplay = { true, false, false };
        private static readonly bool[] DefaultTraceUpdate = { true, false, false };

        /// <summary>
        /// One flag per trace, all set to true at construction; the same array object is stored in
        /// the data dictionary, so a write through either reference is seen by both.
        /// </summary>
        private bool[] m_isNewRes;

        /// <summary>
        /// Constructor to instantiate the object
        /// </summary>
        public TraceStateFactory(IMeasurement meas)
            : base("TraceStateFactory")
        {
            m_data = meas.DataDictionary;
            m_measNode = meas.ScpiName;
            // The cast throws InvalidCastException if the measurement is not an ApdMeasurement;
            // the data dictionary and SCPI name are read before it.
            m_apdMeas = (ApdMeasurement)meas;

            #region selectTrace
            m_selectTrace = new EnumParameter<TraceType>(false, null);
            m_selectTrace.Key = "Selected Trace";

            m_selectTrace.DefaultValue = TraceType.Measured;
            m_selectTrace.Value = TraceType.Measured;
            #endregion

            #region traceDisplay

            m_traceDisplay = new BooleanParameterArray();
            m_traceDisplay.Key = "Trace Display";
            m_traceDisplay.SaveRecallType = SaveRecallType.Measurement;
            m_traceDisplay.Size = ApdMeasurement.TRACE_NUM;

            for (int i = 0; i < ApdMeasurement.TRACE_NUM; i++)
            {
                // The chained assignment gives each element the same default and current value,
                // taken from the default table at the same trace index.
                m_traceDisplay[i].DefaultValue = m_traceDisplay[i].Value = DefaultTraceDisplay[i];
                m_traceDisplay[i].WrapAround = true;
            }

            // For example, with a SCPI name of APD and a trace count of 3, the pattern becomes
            // ":TRACe<3>:APD:DISPlay[:STATe]".
            SetScpiCommand(m_traceDisplay, ":TRACe<" + ApdMeasurement.TRACE_NUM + ">:" + this.m_measNode + ":DISPlay[:STATe]");

            #endregion

            #region traceUpdate

            m_traceUpdate = new BooleanParameterArray();
            m_traceUpdate.Key = "Trace Update";
            m_traceUpdate.SaveRecallType = SaveRecallType.Measurement;
            m_traceUpdate.Size = ApdMeasurement.TRACE_NUM;

            for (int i = 0; i < ApdMeasurement.TRACE_NUM; i++)
            {
                m_traceUpdate[i].DefaultValue = m_traceUpdate[i].Value = DefaultTraceUpdate[i];
                m_traceUpdate[i].WrapAround = true;
            }

            SetScpiCommand(m_traceUpdate, ":TRACe<" + ApdMeasurement.TRACE_NUM + ">:" + this.m_measNode + ":UPDate[:STATe]");

            #endregion

            #region reset

            m_resetExceededLimit = new ImmediateAction();
            m_data.Add("Reset Exceeded Limit", m_resetExceededLimit);
            // The callback is set after the action is added to the dictionary, and firing the
            // action runs ResetExceededLimit.
            m_resetExceededLimit.CallbackDelegate = new ImmediateActionDelegate(ResetExceededLimit);
            SetScpiCommand(m_resetExceededLimit, "[:SENSe]:" + m_measNode + ":TRACe:ELIMit:RESet");

            #endregion
            // The force-update and force-dirty-marker arrays get no SCPI command here, and every
            // element starts false.
            m_forceUpdate = new BooleanParameterArray();
            m_forceUpdate.Key = "Force Update";
            m_forceUpdate.SaveRecallType = SaveRecallType.Measurement;
            m_forceUpdate.Size = ApdMeasurement.TRACE_NUM;

            for (int i = 0; i < ApdMeasurement.TRACE_NUM; i++)
            {
                m_forceUpdate[i].DefaultValue = m_forceUpdate[i].Value = false;
                m_forceUpdate[i].WrapAround = true;
            }

            m_forceDirtyMarker = new BooleanParameterArray();
            m_forceDirtyMarker.Key = "Force Dirty Marker";
            m_forceDirtyMarker.SaveRecallType = SaveRecallType.Measurement;
            m_forceDirtyMarker.Size = ApdMeasurement.TRACE_NUM;

            for (int i = 0; i < ApdMeasurement.TRACE_NUM; i++)
            {
                m_forceDirtyMarker[i].DefaultValue = m_forceDirtyMarker[i].Value = false;
                m_forceDirtyMarker[i].WrapAround = true;
            }

            m_isNewRes = new bool[ApdMeasurement.TRACE_NUM];
            for (int i = 0; i < m_isNewRes.Length; i++)
            {
                m_isNewRes[i] = true;
            }
            m_data.Add("IsNewTraceResults", m_isNewRes);

        }

        /// <summary>
        /// Delegate for immediate action - Reset
        /// </summary>
        public delegate void ImmediateActionDelegate();

        /// <summary>
        /// Reset the "Exceeded limits" traces
        /// </summary>
        public void ResetExceededLimit()
        {
            // Passes the fixed argument 2 to the measurement's InitializeResults.
            m_apdMeas.InitializeResults(2);
        }
    }
}
