namespace BriroDor.Measurements.FrequencyScan;

/// <summary>
/// Application constants that the frequency scan imports; none is named by its code yet.
/// </summary>
public static class ApplicationConstants
{
}
