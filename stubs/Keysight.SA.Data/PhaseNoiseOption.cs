// Stand-in for the host platform's data model: PhaseNoiseOption (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum PhaseNoiseOption
    {
        Full,
        HigherPhaseNoise,
        MedPhaseNoise,
        Off,
        Reduced,
    }
}
