// Stand-in for the host platform's data model: CorrectionRestartDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class CorrectionRestartDepInfo
    {
        public CorrectionRestartDepInfo(global::BriroDor.InstInterfaces.IDataDictionary p0) { }
    }
}
