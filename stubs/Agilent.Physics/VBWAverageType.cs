// Stand-in for the host platform's physics and hardware layer: VBWAverageType (Agilent.Physics).
namespace Agilent.Physics
{
    public class VBWAverageType
    {
    }
}
