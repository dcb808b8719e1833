// Stand-in for the host platform's measurement engines and signal processing: GsmDefs (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class GsmDefs
    {
    }
}
