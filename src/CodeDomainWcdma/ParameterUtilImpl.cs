namespace BriroDor.Measurements.VSA;

/// <summary>
/// Imported by CodeDomainWcdma/CdpWcdmaMeasurement.cs under a name that none of its code uses;
/// no member is called.
/// </summary>
public class ParameterUtilImpl
{
}
