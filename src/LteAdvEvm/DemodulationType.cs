namespace BriroDor.Measurements.VSA;

/// <summary>
/// The demodulation type a trace's data state records for its data; a trace that holds a result
/// summary rather than demodulated data is marked dmResults.
/// </summary>
public enum DemodulationType
{
    dmResults,
}
