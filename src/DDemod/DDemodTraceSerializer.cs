/*
 * Holds a trace serializer that switches on custom result strings but adds nothing per path. It
 * also holds a small type that pairs a trace data type with a trace format.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DDemod
{
    public class DDemodTraceSerializer : TraceSerializerBase
    {
        IDataDictionary _data;
        public DDemodTraceSerializer(object measSyncObject, string[] keys, DataDictionary data, string appName, string measName)  : base(measSyncObject, keys, data, appName, measName)
        {
            _data = data;
            _useCustomResultString = true;
        }

        /// <summary>
        /// This is empty, so no trace results are added for any path or index.
        /// </summary>
        protected override void AddResults(string path, int index)
        {
        }
    }

    public class WindowTraceType
    {
        public TraceDataType TraceDataType;
        public TraceFormatType TraceFormatType;
    }

}
