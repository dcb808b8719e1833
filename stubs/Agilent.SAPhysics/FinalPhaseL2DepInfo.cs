// Stand-in for the host platform's physics and hardware layer: FinalPhaseL2DepInfo (Agilent.SAPhysics).
namespace Agilent.SAPhysics
{
    public class FinalPhaseL2DepInfo : global::Common.DR.DependencyInfo
    {
        public FinalPhaseL2DepInfo(Keysight.SA.Data.DataDictionary p0) { }
        public FinalPhaseL2DepInfo() { }
        public FinalPhaseL2DepInfo(BriroDor.InstInterfaces.IDataDictionary p0) { }
    }
}
