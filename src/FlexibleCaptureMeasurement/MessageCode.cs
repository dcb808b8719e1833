namespace BriroDor.Measurements.CodeDomainWcdma;

/// <summary>
/// Message codes; the W-CDMA code domain group is imported under an alias that no code uses.
/// </summary>
public class MessageCode
{
    public static class CodeDomainWcdma
    {
    }
}
