namespace BriroDor.Measurements.VSA;

public enum TraceState
{
}
