namespace BriroDor.Measurements.LteFdd;

/// <summary>
/// Imported by LtePvT/NameStringMeasSetup.cs under a name that none of its code uses; no member
/// is called.
/// </summary>
public class ValueIntParameters
{
}
