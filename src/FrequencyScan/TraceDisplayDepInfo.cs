using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using System;
using System.Diagnostics;
using MeasCoreCommon;
using Common.DR;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// Records a trace that is turned on for display while it is not updating, so its stored data
    /// can be sent without a sweep.
    /// </summary>
    public class TraceDisplayDepInfo : ParameterArrayDepInfo
    {
        private readonly IBooleanParameterArray m_traceDisplay;
        private readonly IBooleanParameterArray m_traceUpdate;
        private readonly IIntParameter m_dirtyInactiveTrace;
        private readonly IBooleanParameter m_dirtyMarker;

        private static Type[] m_sups = { };

        public TraceDisplayDepInfo(IDataDictionary data) :
            base(data.SafeGet<IBooleanParameterArray>("Trace Display"), data, m_sups)
        {
            m_traceDisplay = (IBooleanParameterArray)_externalObj;
            m_traceUpdate = data.SafeGet<IBooleanParameterArray>("Trace Update");
            m_dirtyInactiveTrace = data.SafeGet<IIntParameter>("DirtyInactiveTrace");
            m_dirtyMarker = data.SafeGet<IBooleanParameter>("DirtyMarker");
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);

            bool newDisplayState = (bool)_externalObj[indexThatChanged].Value;
            bool prevDisplayState = (bool)_externalObj[indexThatChanged].PreviousValue;

            // Traces that are updating need no special handling, because their data comes from the
            // sweep.
            if (!m_traceUpdate[indexThatChanged].Value) // if trace was OFF and we're changing it
            {
                if (newDisplayState && !prevDisplayState) // if turning it ON
                {
                    // During a peak search the marker flag is set; the index is not recorded then,
                    // and DirtyInactiveTrace keeps its old value.
                    if (!m_dirtyMarker.Value) // not during a peak search
                    {
                        m_dirtyInactiveTrace.Value = indexThatChanged; // remember the 0-based index of the trace that was turned ON;
                                                                        // its data has to go to server's memory even though we won't take a sweep.
                    }
                }
                else if (!newDisplayState && prevDisplayState)
                {
                    // turning it OFF
                    if (m_dirtyMarker.Value)// during peak search
                        m_dirtyMarker.Value = false;
                }
            }
        }
    }
}
