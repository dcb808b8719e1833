// Stand-in for the host platform's physics and hardware layer: UIFrequencyDepInfo (BriroDor.InternalSource).
namespace BriroDor.InternalSource
{
    public class UIFrequencyDepInfo : global::Common.DR.DependencyInfo
    {
        public UIFrequencyDepInfo(object p0, object p1) { }
        public UIFrequencyDepInfo() { }
        public UIFrequencyDepInfo(BriroDor.InstInterfaces.IDataDictionary p0, Keysight.SA.Data.IInternalSourceCtrl p1) { }
    }
}
