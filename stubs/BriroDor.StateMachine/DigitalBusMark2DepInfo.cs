// Stand-in for the host platform's services: DigitalBusMark2DepInfo (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class DigitalBusMark2DepInfo : global::Common.DR.DependencyInfo
    {
        public DigitalBusMark2DepInfo(global::BriroDor.InstInterfaces.IDataDictionary dataDictionary) { _data = _dic = dataDictionary; }
        public DigitalBusMark2DepInfo() { }
    }
}
