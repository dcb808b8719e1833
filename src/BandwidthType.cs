namespace BriroDor.Measurements.Lte;

public class BandwidthType
{
}
