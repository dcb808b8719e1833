// Stand-in for the host platform's VSA engine: InstrumentModelId (BriroDor.VsaInternal).
namespace BriroDor.VsaInternal
{
    public class InstrumentModelId
    {
    }
}
