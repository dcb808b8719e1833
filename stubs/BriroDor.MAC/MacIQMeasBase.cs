// Stand-in for the host platform's measurement engines and signal processing: MacIQMeasBase (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class MacIQMeasBase
    {
    }
}
