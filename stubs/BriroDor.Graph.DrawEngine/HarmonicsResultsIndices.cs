// Stand-in for the host platform's graphs and drawing engine: HarmonicsResultsIndices (BriroDor.Graph.DrawEngine),
// numbered as the harmonics queries index their results: FETCh:HARMonics[n] (1, 2), AMPLitude[n] (2 + n),
// AMPLitude:ALL (13), DISTortion (14), FREQuency[n] (14 + n), FREQuency:ALL (25), FUNDamental (26).
namespace BriroDor.Graph.DrawEngine
{
    public enum HarmonicsResultsIndices
    {
        THDPercent = 1,
        THDdBc = 2,
        FundamentalAmplitude = 3,
        SecondHarmonicDbc = 4,
        TenthHarmonicDbc = 12,
        AllHarmonicSweepResults = 13,
        Frequency1 = 15,
        FrequencyTenth = 24,
        AllHarmonicSweepResultsWithARR = 25,
        FundamentalFrequencyWithARR = 26,
    }
}
