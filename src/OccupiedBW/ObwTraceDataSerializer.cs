/*
 * Writes the occupied-bandwidth trace as two results: first an x axis built from center frequency,
 * span and point count, then the trace values themselves. CreateHeaders and GetSortedList shape
 * the header section, adding an x-axis unit of Hz.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Measurements.OccupiedBW;

namespace BriroDor.Measurements.OccupiedBW
{
    public class ObwTraceDataSerializer : TraceSerializerBase
    {
        /// <summary>
        /// This array is static and returned as is by CreateHeaders, so every instance of this
        /// serializer shares the same array object.
        /// </summary>
        private static readonly string[] TraceHeader = new string[] { "DATA", "" };
        private object _sync;

        public ObwTraceDataSerializer(object measSyncObject, string[] keys, DataDictionary data, string appName, string measName)
            : base(measSyncObject, keys, data, appName, measName)
        {
            _sync = measSyncObject;
        }

        protected override void AddResults(string path, int index)
        {
            SAListParameter<float> traceData = _dataDictionary.SafeGet<SAListParameterArray<float>>("ResultTraceArray")[0];            
            double centerFreq = _dataDictionary.SafeGet<IDoubleParameter>("Center Frequency UI").Value;
            double span = _dataDictionary.SafeGet<IDoubleParameter>("Span").Value;

            // The x array is sized to the trace length so that both results have one entry per
            // trace point.
            AddMeasResult(1, CreateLinearXArray(centerFreq, span, traceData.Value.Length));
            AddMeasResult(2, traceData.Value);
        }

        protected override string[] CreateHeaders()
        {
            return TraceHeader;
        }

        protected override SortedList GetSortedList(Hashtable src)
        {
            SortedList headers = base.GetSortedList(src);

            // SortedList.Add throws if the list from the base class already holds this key.
            headers.Add("X Axis Unit", "Hz");
            return headers;
        }
    }
}
