namespace BriroDor.Measurements.Rtsa;

public class PhaseNoiseOptimization
{
}
