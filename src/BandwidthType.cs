namespace BriroDor.Measurements.Lte;

/// <summary>
/// Imported by LteSyncTypeConverter.cs under a name that none of its code uses; no member is
/// called.
/// </summary>
public class BandwidthType
{
}
