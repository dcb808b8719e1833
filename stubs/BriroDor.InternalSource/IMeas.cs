// Stand-in for the host platform's physics and hardware layer: IMeas (BriroDor.InternalSource).
namespace BriroDor.InternalSource
{
    public interface IMeas
    {
    }
}
