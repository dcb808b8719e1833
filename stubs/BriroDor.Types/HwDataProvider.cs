// Stand-in for the host platform's data model: HwDataProvider (BriroDor.Types).
namespace BriroDor.Types
{
    public class HwDataProvider
    {
        public HwDataProvider(global::Agilent.Physics.PhysicsRequestFactory p0) { }
        public HwDataProvider() { }
    }
}
