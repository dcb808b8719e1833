// Stand-in for the host platform's physics and hardware layer: EvdoPvtBebopReturnErrors (BriroDor.InternalSource).
namespace BriroDor.InternalSource
{
    public class EvdoPvtBebopReturnErrors
    {
    }
}
