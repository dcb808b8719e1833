namespace BriroDor.Measurements.VSA;

public enum DemodulationType
{
}
