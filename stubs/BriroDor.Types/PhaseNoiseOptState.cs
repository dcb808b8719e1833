// Stand-in for the host platform's data model: PhaseNoiseOptState (BriroDor.Types).
namespace BriroDor.Types
{
    public enum PhaseNoiseOptState
    {
        LowerTuned,
        UpperTuned,
    }
}
