namespace BriroDor.Measurements.StateFactories;

public class SharedFreqStateFactory
{
}
