// Stand-in for the host platform's physics and hardware layer: DataModFmt (Agilent.SAPhysics.Interfaces13).
namespace Agilent.SAPhysics.Interfaces13
{
    public class DataModFmt
    {
    }
}
