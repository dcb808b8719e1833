namespace BriroDor.Measurements.SpuriousEmission;

public class RangeParameters
{
}
