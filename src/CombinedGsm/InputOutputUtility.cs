namespace BriroDor.Measurements.CombinedGsm;

public class InputOutputUtility
{
}
