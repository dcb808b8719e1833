// Stand-in for the host platform's physics and hardware layer: UIFrequencyDepInfo (BriroDor.InternalSource).
namespace BriroDor.InternalSource
{
    public class UIFrequencyDepInfo : global::Common.DR.DependencyInfo
    {
        public UIFrequencyDepInfo(object dataDictionary, object internalSourceCtrl) { }
        public UIFrequencyDepInfo() { }
        public UIFrequencyDepInfo(BriroDor.InstInterfaces.IDataDictionary dataDictionary, Keysight.SA.Data.IInternalSourceCtrl internalSourceCtrl) { }
    }
}
