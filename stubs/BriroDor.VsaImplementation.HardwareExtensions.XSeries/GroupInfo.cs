// Stand-in for the host platform's VSA engine: GroupInfo (BriroDor.VsaImplementation.HardwareExtensions.XSeries).
namespace BriroDor.VsaImplementation.HardwareExtensions.XSeries
{
    public class GroupInfo : Keysight.SA.Data.HardwareGroupInfo
    {
        public GroupInfo() { }
        public GroupInfo(Agilent.Physics.PhysicsRequestFactory physics) { Physics = physics; }
        public Agilent.Physics.PhysicsRequestFactory Physics { get; }
    }
}
