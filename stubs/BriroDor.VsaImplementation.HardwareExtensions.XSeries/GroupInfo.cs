// Stand-in for the host platform's VSA engine: GroupInfo (BriroDor.VsaImplementation.HardwareExtensions.XSeries).
namespace BriroDor.VsaImplementation.HardwareExtensions.XSeries
{
    public class GroupInfo
    {
        public GroupInfo() { }
        public GroupInfo(Agilent.Physics.PhysicsRequestFactory p0) { }
    }
}
