// Stand-in for the host platform's services: MeasResultSerializerBase (BriroDor.Application).
namespace BriroDor.Application
{
    public class MeasResultSerializerBase
    {
        protected global::BriroDor.InstInterfaces.IDataDictionary _dataDictionary;
        protected global::BriroDor.Application.DataFileHeader _fileHeader;
        protected virtual void AddResults() { }
        protected virtual bool CheckResultsList() => default;
        protected virtual string CreateHeaderName(int i) => default;
        protected virtual bool DoExport(string path, int index) => default;
        protected virtual bool DoImport(string path, int index, global::System.Collections.Generic.List<global::BriroDor.Serialize.IRecallWarning> warnings) => default;
        protected virtual void WriteFileHeaders(global::System.IO.TextWriter tw) { }
        protected virtual void WritePreParamHeaders(global::System.IO.TextWriter tw) { }
        public void AddMeasResult(int a0, double[] a1) { }
        public void ConstructJustHeadersAndParams(global::System.IO.StreamWriter a0) { }
        public string FilePrefix { get; set; }
        public object NameConversionTable { get; set; }
        public string _fileExtension { get; set; }
        public string _fileNameFilter { get; set; }
        public string _filePrefix { get; set; }
        public bool _importable { get; set; }
        public string _initialDirectory { get; set; }
        public object _measSyncRoot { get; set; }
        public MeasResultSerializerBase(object a0, string[] a1, global::Keysight.SA.Data.DataDictionary a2, string a3, string a4) { }
        public MeasResultSerializerBase() { }
    }
}
