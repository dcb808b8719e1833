// Stand-in for the host platform's physics and hardware layer: FinalPhaseNDepInfo (BriroDor.InternalSource).
namespace BriroDor.InternalSource
{
    public class FinalPhaseNDepInfo : global::Common.DR.DependencyInfo
    {
        public FinalPhaseNDepInfo(Keysight.SA.Data.DataDictionary p0) { }
        public FinalPhaseNDepInfo() { }
        public FinalPhaseNDepInfo(BriroDor.InstInterfaces.IDataDictionary p0) { }
    }
}
