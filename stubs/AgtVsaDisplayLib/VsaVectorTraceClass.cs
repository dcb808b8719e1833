// Stand-in for the host platform's VSA engine: VsaVectorTraceClass (AgtVsaDisplayLib).
namespace AgtVsaDisplayLib
{
    public class VsaVectorTraceClass : VsaVectorTrace
    {
    }
}
