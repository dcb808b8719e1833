namespace BriroDor.Measurements.Common;

/// <summary>
/// Imported by Ccdf/TdscdmaCcdfMeasurement.cs under a name that none of its code uses; no
/// member is called.
/// </summary>
public class ParameterSettings
{
}
