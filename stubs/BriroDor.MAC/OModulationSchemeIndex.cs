// Stand-in for the host platform's measurement engines and signal processing: OModulationSchemeIndex (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class OModulationSchemeIndex
    {
    }
}
