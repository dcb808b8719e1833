namespace BriroDor.Measurements.WLAN;

/// <summary>
/// Imported by Ccdf/WlanCcdf.cs under a name that none of its code uses; no member is called.
/// </summary>
public class WlanUtilities
{
}
