// Stand-in for the host platform's physics and hardware layer: DigitalBusMark1StateDepInfo (Agilent.SAPhysics).
namespace Agilent.SAPhysics
{
    public class DigitalBusMark1StateDepInfo : global::Common.DR.DependencyInfo
    {
        public DigitalBusMark1StateDepInfo(object dataDictionary) { }
        public DigitalBusMark1StateDepInfo() { }
        public DigitalBusMark1StateDepInfo(BriroDor.InstInterfaces.IDataDictionary dataDictionary) { }
    }
}
