namespace BriroDor.Measurements;

/// <summary>
/// Imported by DVBTHShoulderOffsetStartFreqDepInfo.cs, DVBTHShoulderOffsetStopFreqDepInfo.cs
/// under a name that none of its code uses; no member is called.
/// </summary>
public class ShoulderAttenMeasurement
{
}
