// Stand-in for the host platform's physics and hardware layer: DigitalBusMark1DepInfo (BriroDor.InternalSource).
namespace BriroDor.InternalSource
{
    public class DigitalBusMark1DepInfo : global::Common.DR.DependencyInfo
    {
        public DigitalBusMark1DepInfo(object dataDictionary) { }
        public DigitalBusMark1DepInfo() { }
        public DigitalBusMark1DepInfo(BriroDor.InstInterfaces.IDataDictionary dataDictionary) { }
    }
}
