// Stand-in for the host platform's measurement engines and signal processing: PhysicsGateDelayCompensation (BriroDor.MAC.PhysicsEnums).
namespace BriroDor.MAC.PhysicsEnums
{
    public enum PhysicsGateDelayCompensation
    {
        Auto,
        Center,
        DataLength,
        Edge,
        FullCompensation,
        LcF1,
        Manual,
        Off,
        On,
        PartialCompensation,
        PreampOnly,
        disabled,
        linearDelay,
        rfFrontEndDelay,
    }
}
