// Stand-in for the host platform's physics and hardware layer: LastOverload (Agilent.Physics).
namespace Agilent.Physics
{
    public class LastOverload
    {
    }
}
