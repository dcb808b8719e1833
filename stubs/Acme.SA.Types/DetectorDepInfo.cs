// Stand-in for the host platform's services: DetectorDepInfo (Acme.SA.Types).
namespace Acme.SA.Types
{
    public class DetectorDepInfo
    {
    }
}
