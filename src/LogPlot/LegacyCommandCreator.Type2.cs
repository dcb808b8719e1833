namespace BriroDor.Measurements.StateFactories;

public class LegacyCommandCreator
{
}
