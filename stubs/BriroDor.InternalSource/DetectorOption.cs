// Stand-in for the host platform's physics and hardware layer: DetectorOption (BriroDor.InternalSource).
namespace BriroDor.InternalSource
{
    public enum DetectorOption
    {
        NORMAL,
    }
}
