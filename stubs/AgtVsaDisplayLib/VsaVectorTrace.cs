// Stand-in for the host platform's VSA engine: VsaVectorTrace (AgtVsaDisplayLib).
namespace AgtVsaDisplayLib
{
    public class VsaVectorTrace
    {
    }
}
