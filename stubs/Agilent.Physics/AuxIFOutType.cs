// Stand-in for the host platform's physics and hardware layer: AuxIFOutType (Agilent.Physics).
namespace Agilent.Physics
{
    public class AuxIFOutType
    {
    }
}
