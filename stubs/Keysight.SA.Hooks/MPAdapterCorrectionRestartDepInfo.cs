// Stand-in for the host platform's services: MPAdapterCorrectionRestartDepInfo (Keysight.SA.Hooks).
namespace Keysight.SA.Hooks
{
    public class MPAdapterCorrectionRestartDepInfo
    {
    }
}
