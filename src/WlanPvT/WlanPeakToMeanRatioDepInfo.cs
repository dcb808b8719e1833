namespace BriroDor.Measurements.WlanPvT;

public class WlanPeakToMeanRatioDepInfo
{
}
