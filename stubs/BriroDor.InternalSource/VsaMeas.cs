// Stand-in for the host platform's physics and hardware layer: VsaMeas (BriroDor.InternalSource).
namespace BriroDor.InternalSource
{
    public class VsaMeas
    {
    }
}
