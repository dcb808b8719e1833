// Stand-in for the host platform's services: DataExportSerializerBase (BriroDor.Application).
namespace BriroDor.Application
{
    /// <summary>
    /// The export and import hooks here do nothing and return false; only ConstructCsvResults
    /// writes anything, and it writes just headers when keys or a dictionary are missing, as when
    /// the parameterless constructor is used or the dictionary argument is not an IDataDictionary.
    /// </summary>
    public class DataExportSerializerBase : global::BriroDor.Serialize.IDataSerializer
    {
        public event global::BriroDor.Serialize.DataSerializerEvent Importing;
        public event global::BriroDor.Serialize.DataSerializerEvent Imported;
        protected global::BriroDor.InstInterfaces.IDataDictionary _dataDictionary;
        protected global::BriroDor.Application.DataFileHeader _header = new global::BriroDor.Application.DataFileHeader();
        protected virtual void ConvertCollectionToString(global::System.IO.TextWriter tw, global::System.Collections.IDictionary d, string header) { }
        protected virtual bool DoExport(string path, int index) => default;
        protected virtual bool DoImport(string path, int index, global::System.Collections.Generic.List<global::BriroDor.Serialize.IRecallWarning> warnings) => default;
        protected virtual void WriteFileHeaders(global::System.IO.TextWriter tw) { }
        public void ConvertCollectionToStringRaw(global::System.IO.TextWriter writer, global::System.Collections.SortedList collection, string[] headers) { }
        public static string ConvertDoubleToScpiEquivalent(double value) => double.IsNaN(value) ? "9.91E+37" : value.ToString("R", global::System.Globalization.CultureInfo.InvariantCulture);
        public static string ConvertFloatToScpiEquivalent(float value) => ConvertDoubleToScpiEquivalent(value);
        protected bool _importable;
        public string FileExtension { get; set; }
        public string FileNameFilter { get; set; }
        public string FilePrefix { get; set; }
        public string InitialDirectory { get; set; }
        // The file headers, then one "key,value" line for each key of the measurement's results.
        protected void ConstructCsvResults(global::System.IO.TextWriter tw)
        {
            WriteFileHeaders(tw);
            if (_keys == null || _dataDictionary == null) return;
            foreach (var key in _keys)
            {
                var item = _dataDictionary[key];
                var text = item is global::Keysight.SA.Data.IParameter p ? p.FormattedValue : global::System.Convert.ToString(item, global::System.Globalization.CultureInfo.InvariantCulture);
                tw.WriteLine(key + "," + text);
            }
        }
        protected object _measSyncRoot;
        protected string[] _keys;
        public DataExportSerializerBase(object measSyncObject, string[] keys, object dataDictionary)
        {
            _measSyncRoot = measSyncObject; _keys = keys; _dataDictionary = dataDictionary as global::BriroDor.InstInterfaces.IDataDictionary;
        }
        public DataExportSerializerBase() { }
        public global::System.Collections.Hashtable NameConversionTable { get; } = new global::System.Collections.Hashtable();
    }
}
