/*
 * Supplies the Trace Name metadata by generating names from trace indexes instead of storing them.
 * The number of names is limited by the NUM_TRACES count read from the state container when the
 * object is created.
 */
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BriroDor.Measurements
{
    public class TraceNameMetaData:MetaData
    {
        protected int _numOfTraces;

        public TraceNameMetaData(IDataDictionary stateContainer) : base("Trace Name", new string[] { "Trace1" })
        {
            _numOfTraces = (int)stateContainer["NUM_TRACES"];
        }

        protected override Array GetArrayValue(IEnumerable<int> indexes = null)
        {
            // Without indexes, every trace is named. Otherwise indexes at or above the trace count
            // are dropped, so with 4 traces the indexes {1, 5} give ["Trace2"].
            IEnumerable<int> validIndexes = (indexes == null) ? Enumerable.Range(0, _numOfTraces) : indexes.Where(item => item < _numOfTraces);//not include index which is big than _numOfTraces
                        
            var values = validIndexes.Select(index =>  GetTraceName(index)); 

            return values.ToArray();
        }

        protected virtual string GetTraceName(int traceIndex)
        {
            // Names are one-based, so index 0 gives "Trace1".
            return string.Format("Trace{0}", traceIndex + 1);
        }
    }
}
