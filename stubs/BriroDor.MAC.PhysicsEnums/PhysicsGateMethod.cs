// Stand-in for the host platform's measurement engines and signal processing: PhysicsGateMethod (BriroDor.MAC.PhysicsEnums).
namespace BriroDor.MAC.PhysicsEnums
{
    public enum PhysicsGateMethod
    {
        IFGate,
        IQListMode,
        BucketAligned,
        Trigger,
        ListTrigger,
    }
}
