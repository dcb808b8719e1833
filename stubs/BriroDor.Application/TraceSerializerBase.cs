// Stand-in for the host platform's services: TraceSerializerBase (BriroDor.Application).
namespace BriroDor.Application
{
    public class TraceSerializerBase : global::BriroDor.Serialize.IDataSerializer
    {
        protected global::BriroDor.InstInterfaces.IDataDictionary _dataDictionary;
        protected virtual void AddResults(string path, int index) { }
        protected virtual string[] CreateHeaders() => default;
        protected virtual global::System.Collections.SortedList GetSortedList(global::System.Collections.Hashtable src) => default;
        protected readonly global::System.Collections.Generic.SortedDictionary<int, double[]> _traces = new global::System.Collections.Generic.SortedDictionary<int, double[]>();
        public void AddMeasResult(int index, double[] trace) { _traces[index] = trace; }
        public void AddMeasResult<T>(int index, global::Agilent.Common.MemoryManager.ArraySegmentEx<T> trace) { _traces[index] = global::System.Array.ConvertAll(trace.ToArray(), v => global::System.Convert.ToDouble(v)); }
        protected bool _useCustomResultString;
        protected string _measResultString;
        protected object _measSyncRoot;
        protected string[] _keys;
        public TraceSerializerBase(object measSyncObject, string[] keys, object dataDictionary, string appName, string measName)
        {
            _measSyncRoot = measSyncObject; _keys = keys; _dataDictionary = dataDictionary as global::BriroDor.InstInterfaces.IDataDictionary;
        }
        public TraceSerializerBase() { }
    }
}
