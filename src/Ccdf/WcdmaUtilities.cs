namespace BriroDor.Measurements.WCDMA;

/// <summary>
/// W-CDMA helpers that the W-CDMA CCDF imports under aliases that no code of it uses.
/// </summary>
public class WcdmaUtilities
{
    public enum EnumWCDMAAnalysisTimeslots
    {
    }
}
