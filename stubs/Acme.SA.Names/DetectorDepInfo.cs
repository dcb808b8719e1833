// Stand-in for the host platform's services: DetectorDepInfo (Acme.SA.Names).
namespace Acme.SA.Names
{
    public class DetectorDepInfo
    {
    }
}
