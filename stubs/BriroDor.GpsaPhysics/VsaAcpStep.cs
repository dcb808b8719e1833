// Stand-in for the host platform's services: VsaAcpStep (BriroDor.GpsaPhysics).
namespace BriroDor.GpsaPhysics
{
    public class VsaAcpStep
    {
    }
}
