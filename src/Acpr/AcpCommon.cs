namespace BriroDor.Measurements.Common;

/// <summary>
/// Helpers shared by the ACP measurements. The ACP measurement imports its licence access class
/// under an alias that no code of it uses.
/// </summary>
public class AcpCommon
{
    public class AcpLicenseAccess
    {
    }
}
