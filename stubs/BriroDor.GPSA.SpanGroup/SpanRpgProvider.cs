// Stand-in for the host platform's services: SpanRpgProvider (BriroDor.GPSA.SpanGroup).
namespace BriroDor.GPSA.SpanGroup
{
    public class SpanRpgProvider
    {
    }
}
