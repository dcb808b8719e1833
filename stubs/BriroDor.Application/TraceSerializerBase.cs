// Stand-in for the host platform's services: TraceSerializerBase (BriroDor.Application).
namespace BriroDor.Application
{
    public class TraceSerializerBase : global::BriroDor.Serialize.DataSerializerBase
    {
        protected global::BriroDor.InstInterfaces.IDataDictionary _dataDictionary;
        protected virtual void AddResults(string path, int index) { }
        protected virtual string[] CreateHeaders() => default;
        protected virtual global::System.Collections.SortedList GetSortedList(global::System.Collections.Hashtable src) => default;
        protected readonly global::System.Collections.Generic.SortedDictionary<int, object> _traces = new global::System.Collections.Generic.SortedDictionary<int, object>();
        public void AddMeasResult(int index, double[] trace) { _traces[index] = trace; }
        // A trace kept as it is handed in: a list value or an array of values.
        public void AddMeasResult(int index, object trace) { _traces[index] = trace; }
        protected bool _useCustomParams;
        protected global::System.Collections.Hashtable _customParams;
        // X values spread evenly over the span, edge to edge, one per point.
        protected double[] CreateLinearXArray(double center, double span, int points)
        {
            var x = new double[global::System.Math.Max(0, points)];
            double step = points > 1 ? span / (points - 1) : 0;
            for (int i = 0; i < x.Length; i++) x[i] = center - span / 2 + i * step;
            return x;
        }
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
