// Stand-in for the host platform's services: GpibDrv (Keysight.SA.Scpi).
namespace Keysight.SA.Scpi
{
    public class GpibDrv
    {
    }
}
