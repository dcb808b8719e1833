namespace BriroDor.Measurements.SpuriousEmission
{
    /// <summary>
    /// How the spurious emission engine averages its traces, chosen from the measurement's
    /// average type.
    /// </summary>
    public enum TraceAverageType
    {
        Log,
        RMS,
        Maximum,
    }
}
