// Stand-in for the host platform's measurement engines and signal processing: DigitalDemod (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class DigitalDemod
    {
    }
}
