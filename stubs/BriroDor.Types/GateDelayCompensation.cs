// Stand-in for the host platform's data model: GateDelayCompensation (BriroDor.Types).
namespace BriroDor.Types
{
    public enum GateDelayCompensation
    {
        Off,
        CompensationOff,
        CompensationCenter,
        CompensationEdge,
        Sweep,
        RBW,
        Span,
        Auto,
        Manual,
        Disabled,
        Linear,
        RfFrontEnd,
        PartialCompensation,
        FullCompensation,
        On,
        PreampOnly,
        Compensated,
        Fast,
        Fine,
        GateDelay,
        LcF1,
        DataLength,
    }
}
