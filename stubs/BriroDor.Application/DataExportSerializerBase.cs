// Stand-in for the host platform's services: DataExportSerializerBase (BriroDor.Application).
namespace BriroDor.Application
{
    public class DataExportSerializerBase
    {
        protected global::BriroDor.InstInterfaces.IDataDictionary _dataDictionary;
        protected virtual void ConvertCollectionToString(global::System.IO.TextWriter tw, global::System.Collections.IDictionary d, string header) { }
        protected virtual bool DoExport(string path, int index) => default;
        protected virtual bool DoImport(string path, int index, global::System.Collections.Generic.List<global::BriroDor.Serialize.IRecallWarning> warnings) => default;
        protected virtual void WriteFileHeaders(global::System.IO.TextWriter tw) { }
        public void ConvertCollectionToStringRaw(global::System.IO.TextWriter a0, global::System.Collections.SortedList a1, string[] a2) { }
        public static object ConvertDoubleToScpiEquivalent(double a0) => default;
        public static object ConvertFloatToScpiEquivalent(float a0) => default;
        public bool _importable { get; set; }
        public object _measSyncRoot { get; set; }
        public DataExportSerializerBase(object a0, string[] a1, global::Keysight.SA.Data.DataDictionary a2) { }
        public DataExportSerializerBase() { }
    }
}
