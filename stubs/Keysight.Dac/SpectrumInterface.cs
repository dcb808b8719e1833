// Stand-in for the host platform's services: SpectrumInterface (Keysight.Dac).
namespace Keysight.Dac
{
    public class SpectrumInterface
    {
    }
}
