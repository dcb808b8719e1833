namespace BriroDor.Measurements;

public enum SpectrumDetectorType
{
}
