namespace BriroDor.Measurements.SpuriousEmission;

public enum TraceAverageType
{
}
