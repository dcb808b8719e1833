// Stand-in for the host platform's measurement engines and signal processing: MacEngineBase (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class MacEngineBase
    {
    }
}
