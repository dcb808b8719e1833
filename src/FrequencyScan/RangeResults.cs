namespace BriroDor.Measurements.SpuriousEmission;

public class RangeResults
{
}
