// Stand-in for the host platform's services: DemodParams (Keysight.SA.Infra.Licensing.Interop).
namespace Keysight.SA.Infra.Licensing.Interop
{
    public class DemodParams
    {
    }
}
