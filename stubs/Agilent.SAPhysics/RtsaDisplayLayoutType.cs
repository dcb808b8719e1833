// Stand-in for the host platform's physics and hardware layer: RtsaDisplayLayoutType (Agilent.SAPhysics).
namespace Agilent.SAPhysics
{
    public enum RtsaDisplayLayoutType
    {
        PvtOnly,
    }
}
