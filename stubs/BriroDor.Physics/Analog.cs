// Stand-in for the host platform's physics and hardware layer: Analog (BriroDor.Physics).
namespace BriroDor.Physics
{
    public class Analog
    {
    }
}
