// Stand-in for the host platform's services: DetectorCoupling (Acme.SA.Application).
namespace Acme.SA.Application
{
    public class DetectorCoupling
    {
    }
}
