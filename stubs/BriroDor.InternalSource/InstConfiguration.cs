// Stand-in for the host platform's physics and hardware layer: InstConfiguration (BriroDor.InternalSource).
namespace BriroDor.InternalSource
{
    public class InstConfiguration
    {
    }
}
