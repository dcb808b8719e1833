namespace BriroDor.Measurements.SpuriousEmission;

public enum DetectorSelection
{
}
