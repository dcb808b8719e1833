// Stand-in for the host platform's services: GsmHsrPulseShape (Keysight.SA.InstConfHooks).
namespace Keysight.SA.InstConfHooks
{
    public class GsmHsrPulseShape
    {
    }
}
