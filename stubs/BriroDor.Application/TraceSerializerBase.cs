// Stand-in for the host platform's services: TraceSerializerBase (BriroDor.Application).
namespace BriroDor.Application
{
    public class TraceSerializerBase
    {
    }
}
