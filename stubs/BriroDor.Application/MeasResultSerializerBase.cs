// Stand-in for the host platform's services: MeasResultSerializerBase (BriroDor.Application).
namespace BriroDor.Application
{
    /// <summary>
    /// Stores results by index in a sorted dictionary, a later result at an index replacing the
    /// earlier; segment and single-array results become double arrays first. Of the writers here,
    /// only the pre-parameter header writes anything, when set.
    /// </summary>
    public class MeasResultSerializerBase : global::BriroDor.Instrument.TrackingResultsSerializer
    {
        protected global::BriroDor.InstInterfaces.IDataDictionary _dataDictionary;
        protected global::BriroDor.Application.DataFileHeader _header = new global::BriroDor.Application.DataFileHeader();
        protected virtual void AddResults() { }
        protected virtual bool CheckResultsList() => default;
        protected virtual string CreateHeaderName(int i) => default;
        protected virtual void WriteFileHeaders(global::System.IO.TextWriter tw) { }
        protected string _preParamHeader;
        protected virtual void WritePreParamHeaders(global::System.IO.TextWriter tw) { if (_preParamHeader != null) tw.WriteLine(_preParamHeader); }
        protected readonly global::System.Collections.Generic.SortedDictionary<int, object> _measResults = new global::System.Collections.Generic.SortedDictionary<int, object>();
        public void AddMeasResult(int index, double[] results) { _measResults[index] = results; }
        // A result kept as it is handed in: a list value, an array of rows or values, a scalar.
        public void AddMeasResult(int index, object results) { _measResults[index] = results; }
        public void AddMeasResult<T>(int index, global::Agilent.Common.MemoryManager.ArraySegmentEx<T> results) => AddMeasResult(index, global::System.Array.ConvertAll(results.ToArray(), v => global::System.Convert.ToDouble(v)));
        public void AddMeasResult(int index, global::Keysight.NativeMemory.Arrays.SingleArray results) { var a = new double[results.Length]; for (int i = 0; i < a.Length; i++) a[i] = results[i]; AddMeasResult(index, a); }
        public void ConstructJustHeadersAndParams(global::System.IO.StreamWriter writer) { }
        public global::System.Collections.Generic.Dictionary<string, string> NameConversionTable { get; } = new global::System.Collections.Generic.Dictionary<string, string>();
        protected object _measSyncRoot;
        protected string[] _keys;
        protected string _appName;
        protected string _measName;
        public MeasResultSerializerBase(object measSyncObject, string[] keys, object dataDictionary, string measNode, string measName)
        {
            _measSyncRoot = measSyncObject; _keys = keys; _dataDictionary = dataDictionary as global::BriroDor.InstInterfaces.IDataDictionary; _appName = measNode; _measName = measName;
        }
        public MeasResultSerializerBase() { }
    }
}
