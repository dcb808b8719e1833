// Stand-in for the host platform's physics and hardware layer: ExternalReferenceLockBWType (Agilent.Physics).
namespace Agilent.Physics
{
    public class ExternalReferenceLockBWType
    {
    }
}
