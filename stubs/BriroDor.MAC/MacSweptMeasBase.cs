// Stand-in for the host platform's measurement engines and signal processing: MacSweptMeasBase (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class MacSweptMeasBase
    {
    }
}
