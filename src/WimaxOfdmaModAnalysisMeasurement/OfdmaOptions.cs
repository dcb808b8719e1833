namespace BriroDor.Measurements.DemodOfdma;

public enum OfdmaOptions
{
}
