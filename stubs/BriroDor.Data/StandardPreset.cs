// Stand-in for the host platform's data model: StandardPreset (BriroDor.Data).
namespace BriroDor.Data
{
    public class StandardPreset
    {
        public static global::System.Collections.Hashtable LoadStandardData(global::BriroDor.Application.MeasurementBase measurement) { return default; }
    }
}
