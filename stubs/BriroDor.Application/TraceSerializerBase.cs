// Stand-in for the host platform's services: TraceSerializerBase (BriroDor.Application).
namespace BriroDor.Application
{
    public class TraceSerializerBase
    {
        protected global::BriroDor.InstInterfaces.IDataDictionary _dataDictionary;
        protected virtual void AddResults(string path, int index) { }
        protected virtual string[] CreateHeaders() => default;
        protected virtual global::System.Collections.SortedList GetSortedList(global::System.Collections.Hashtable src) => default;
        public void AddMeasResult(int a0, global::Agilent.Common.MemoryManager.ArraySegmentEx<double> a1) { }
        public void AddMeasResult(int a0, double[] a1) { }
        public void AddMeasResult(int a0, global::Agilent.Common.MemoryManager.ArraySegmentEx<float> a1) { }
        public bool _useCustomResultString { get; set; }
        public TraceSerializerBase(object a0, string[] a1, global::Keysight.SA.Data.DataDictionary a2, string a3, string a4) { }
        public TraceSerializerBase() { }
    }
}
