namespace BriroDor.Measurements.EVMDigitalVideoMeasurement;

/// <summary>
/// Imported by EVMDigitalVideoMeasurement/DigVidModSetup.cs under a name that none of its code
/// uses; no member is called.
/// </summary>
public class DigVidModAnalysis
{
}
