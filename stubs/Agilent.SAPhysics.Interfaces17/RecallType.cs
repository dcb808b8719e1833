// Stand-in for the host platform's physics and hardware layer: RecallType (Agilent.SAPhysics.Interfaces17).
namespace Agilent.SAPhysics.Interfaces17
{
    public enum RecallType
    {
        None,
        Measurement,
    }
}
