// Stand-in for the host platform's services: MeterStateDepInfo (Acme.SA.InstInterfaces).
namespace Acme.SA.InstInterfaces
{
    public class MeterStateDepInfo
    {
    }
}
