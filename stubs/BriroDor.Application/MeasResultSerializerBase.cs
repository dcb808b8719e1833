// Stand-in for the host platform's services: MeasResultSerializerBase (BriroDor.Application).
namespace BriroDor.Application
{
    public class MeasResultSerializerBase
    {
    }
}
