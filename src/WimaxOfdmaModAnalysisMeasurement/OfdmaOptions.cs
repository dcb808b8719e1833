namespace BriroDor.Measurements.DemodOfdma;

/// <summary>
/// OFDMA demodulation options; the burst analysis options are imported by the WiMAX measurement
/// under an alias that no code of it uses.
/// </summary>
public class OfdmaOptions
{
    public class BurstAnalysisOptions
    {
    }
}
