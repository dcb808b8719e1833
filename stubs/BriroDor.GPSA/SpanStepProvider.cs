// Stand-in for the host platform's services: SpanStepProvider (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class SpanStepProvider
    {
    }
}
