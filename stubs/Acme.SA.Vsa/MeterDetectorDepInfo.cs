// Stand-in for the host platform's services: MeterDetectorDepInfo (Acme.SA.Vsa).
namespace Acme.SA.Vsa
{
    public class MeterDetectorDepInfo
    {
    }
}
