namespace BriroDor.Measurements;

/// <summary>
/// Imported by ADemod/ADemodMeasurement.cs under a name that none of its code uses; no member
/// is called.
/// </summary>
public class SweepType
{
}
