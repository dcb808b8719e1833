// Stand-in for the host platform's data model: DigitalBusLvdsOutDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class DigitalBusLvdsOutDepInfo
    {
        public DigitalBusLvdsOutDepInfo(global::BriroDor.InstInterfaces.IDataDictionary p0) { }
    }
}
