// Stand-in for the host platform's graphs and drawing engine: HarmonicsResultsIndices (BriroDor.Graph.DrawEngine).
namespace BriroDor.Graph.DrawEngine
{
    public enum HarmonicsResultsIndices
    {
        FundamentalFrequencyWithARR,
        AllHarmonicSweepResultsWithARR,
        FrequencyTenth,
        Frequency1,
        AllHarmonicSweepResults,
        TenthHarmonicDbc,
        SecondHarmonicDbc,
        FundamentalAmplitude,
        THDdBc,
        THDPercent,
    }
}
