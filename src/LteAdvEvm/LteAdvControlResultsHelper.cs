namespace BriroDor.Measurements.LteAdvCommon;

/// <summary>
/// Imported by LteAdvEvm/LteAdvEvmMeasurement.7.cs under a name that none of its code uses; no
/// member is called.
/// </summary>
public class LteAdvControlResultsHelper
{
}
