// Stand-in for the host platform's physics and hardware layer: Version (Agilent.Physics).
namespace Agilent.Physics
{
    public class Version
    {
    }
}
