// Stand-in for the host platform's data model: GateDelayCompensation (BriroDor.Types), the enum into which the
// platform's gate delay compensation types were merged; each caller's values keep their meaning.
namespace BriroDor.Types
{
    public enum GateDelayCompensation
    {
        Off,
        CompensationCenter,
        CompensationEdge,
        Sweep,
        Auto,
        Manual,
        Linear,
        RfFrontEnd,
        PartialCompensation,
        FullCompensation,
        On,
        PreampOnly,
        Compensated,
        GateDelay,
        LcF1,
        DataLength,
        // The gate parameter factory's span-dependent compensation, its default: the automatic choice of the
        // gate utilities and assign operations that read the setting (Auto, Fast, Fine; Auto, Manual, Off; Auto, On, Off).
        Span = Auto,
        // The gate utility's compensation modes (Auto, Fast, Fine) for the settings of the measurements that hand it theirs:
        // no compensation is the fast mode; compensation on, and the RBW-dependent compensation, the fine mode.
        Fast = Off,
        Fine = On,
        RBW = On,
        // The adjacent channel measurement's and the in-band emission's 'no compensation' (their defaults): the others' Off.
        CompensationOff = Off,
        Disabled = Off,
    }
}
