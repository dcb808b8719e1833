// Stand-in for the host platform's physics and hardware layer: TVTriggerField (Agilent.Physics).
namespace Agilent.Physics
{
    public enum TVTriggerField
    {
        Both,
        Field1,
        One,
        Two,
    }
}
