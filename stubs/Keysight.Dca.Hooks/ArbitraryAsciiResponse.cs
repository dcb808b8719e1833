// Stand-in for the host platform's services: ArbitraryAsciiResponse (Keysight.Dca.Hooks).
namespace Keysight.Dca.Hooks
{
    public class ArbitraryAsciiResponse
    {
    }
}
