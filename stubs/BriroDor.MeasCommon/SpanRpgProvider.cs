// Stand-in for the host platform's services: SpanRpgProvider (BriroDor.MeasCommon).
namespace BriroDor.MeasCommon
{
    public class SpanRpgProvider
    {
    }
}
