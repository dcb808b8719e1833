// Stand-in for the host platform's measurement engines and signal processing: AutoManual (BriroDor.MAC.PhysicsEnums).
namespace BriroDor.MAC.PhysicsEnums
{
    public enum AutoManual
    {
        Auto,
        MANUAL,
        Manual,
        Off,
        manual,
    }
}
