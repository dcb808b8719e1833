// Stand-in for the host platform's physics and hardware layer: Matlab (Agilent.Physics).
namespace Agilent.Physics
{
    public class Matlab
    {
    }
}
