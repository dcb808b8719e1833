namespace BriroDor.Measurements;

public enum DetectionThresholdReference
{
}
