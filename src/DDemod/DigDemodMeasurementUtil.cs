namespace BriroDor.Measurements.Vsa;

/// <summary>
/// Imported by DDemod/CenterFreqStepDepInfo.cs, DDemod/IfFilterBandwidthDepInfo.cs,
/// DDemod/IfFilterStateDepInfo.cs, DDemod/InfoBandwidthDepInfo.cs under a name that none of its
/// code uses; no member is called.
/// </summary>
public class DigDemodMeasurementUtil
{
}
