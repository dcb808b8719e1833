namespace BriroDor.Measurements.FrequencyScan;

/// <summary>
/// Axis conversion helpers that the frequency scan imports; none is named by its code yet.
/// </summary>
public static class AxisConversionUtilities
{
}
