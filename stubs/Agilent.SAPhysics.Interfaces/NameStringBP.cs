// Stand-in for the host platform's physics and hardware layer: NameStringBP (Agilent.SAPhysics.Interfaces).
namespace Agilent.SAPhysics.Interfaces
{
    public class NameStringBP
    {
    }
}
