// Stand-in for the host platform's data model: DigitalBusLvdsOutDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class DigitalBusLvdsOutDepInfo : global::Common.DR.DependencyInfo
    {
        public DigitalBusLvdsOutDepInfo(global::BriroDor.InstInterfaces.IDataDictionary dataDictionary) { _dic = _data = dataDictionary; }
    }
}
