// Stand-in for the host platform's physics and hardware layer: MCC (BriroDor.Physics).
namespace BriroDor.Physics
{
    public class MCC
    {
    }
}
