namespace BriroDor.Measurements.CodeDomainWcdma;

/// <summary>
/// Imported by CodeDomainWcdma/CdpWcdmaMeasurement.cs under a name that none of its code uses;
/// no member is called.
/// </summary>
public class CommonParameters
{
}
