// Stand-in for the host platform's physics and hardware layer: AnalogOutType (Agilent.Physics).
namespace Agilent.Physics
{
    public class AnalogOutType
    {
    }
}
