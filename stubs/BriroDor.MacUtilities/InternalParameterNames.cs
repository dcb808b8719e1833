// Stand-in for the host platform's measurement engines and signal processing: InternalParameterNames (BriroDor.MacUtilities).
namespace BriroDor.MacUtilities
{
    public class InternalParameterNames
    {
    }
}
