// Stand-in for the host platform's measurement engines and signal processing: EvmMimoFetchContents (BriroDor.MacUtilities).
namespace BriroDor.MacUtilities
{
    public class EvmMimoFetchContents
    {
    }
}
