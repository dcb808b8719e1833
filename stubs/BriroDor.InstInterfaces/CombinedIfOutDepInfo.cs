// Stand-in for the host platform's data model: CombinedIfOutDepInfo (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class CombinedIfOutDepInfo : global::Common.DR.DependencyInfo
    {
        public CombinedIfOutDepInfo(global::BriroDor.Application.IMeasurement p0) { }
        public void FirstChange() { }
    }
}
