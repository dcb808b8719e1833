// Stand-in for the host platform's physics and hardware layer: ListMapping (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class ListMapping
    {
        public void AddScpi(global::Keysight.Ccl.Api.UI.Scpi.ScpiTree theTree) { }
        public ListMapping(global::BriroDor.InstInterfaces.IDataDictionary dataDictionary) { }
        public ListMapping() { }
    }
}
